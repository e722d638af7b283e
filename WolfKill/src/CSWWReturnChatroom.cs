/*
 * Represents a protobuf message with three int32 fields (RoomId, UserId, GameType) and an embedded
 * RoomChatInfo message, along with its wire-format encoding. The int fields follow proto3 rules,
 * where 0 means absent. RoomChatInfo instead uses null for absence, so an empty but non-null
 * sub-message is still sent. Both merges combine the nested message into any existing instance
 * instead of replacing it. Cloning copies RoomChatInfo deeply, so the clone and the source never
 * share the sub-message.
 */
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;


public sealed class CSWWReturnChatroom : Google.Protobuf.IMessage<CSWWReturnChatroom>, Google.Protobuf.IMessage, IEquatable<CSWWReturnChatroom>, Google.Protobuf.IDeepCloneable<CSWWReturnChatroom>
{
  /// <summary>
  /// Null until unrecognised tags are read or merged in; the methods below skip it while it is
  /// null.
  /// </summary>
  private Google.Protobuf.UnknownFieldSet _unknownFields;
  
  [DebuggerNonUserCode]
  public static Google.Protobuf.MessageParser<CSWWReturnChatroom> Parser => CSWWReturnChatroom._parser;

  private static readonly Google.Protobuf.MessageParser<CSWWReturnChatroom> _parser = new Google.Protobuf.MessageParser<CSWWReturnChatroom>((Func<CSWWReturnChatroom>) (() => new CSWWReturnChatroom()));

  [DebuggerNonUserCode]
  public static MessageDescriptor Descriptor => PlatformReflection.Descriptor.MessageTypes[155];

  [DebuggerNonUserCode]
  MessageDescriptor Google.Protobuf.IMessage.Descriptor => CSWWReturnChatroom.Descriptor;

  [DebuggerNonUserCode]
  public CSWWReturnChatroom()
  {
  }

  [DebuggerNonUserCode]
  public CSWWReturnChatroom(CSWWReturnChatroom other)
    : this()
  {
    this.roomId_ = other.roomId_;
    this.userId_ = other.userId_;
    this.gameType_ = other.gameType_;
    // Calls RoomChatInfo.Clone so the copy owns its own nested message; a null source stays null.
    this.RoomChatInfo = other.roomChatInfo_ != null ? other.RoomChatInfo.Clone() : (RoomChatInfo) null;
    this._unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [DebuggerNonUserCode]
  public CSWWReturnChatroom Clone() => new CSWWReturnChatroom(this);

  public const int RoomIdFieldNumber = 1;
  private int roomId_;

  [DebuggerNonUserCode]
  public int RoomId
  {
    get => this.roomId_;
    set => this.roomId_ = value;
  }

  public const int UserIdFieldNumber = 2;
  private int userId_;

  [DebuggerNonUserCode]
  public int UserId
  {
    get => this.userId_;
    set => this.userId_ = value;
  }

  public const int GameTypeFieldNumber = 3;
  private int gameType_;

  [DebuggerNonUserCode]
  public int GameType
  {
    get => this.gameType_;
    set => this.gameType_ = value;
  }

  public const int RoomChatInfoFieldNumber = 4;
  /// <summary>
  /// Null means the embedded message is absent from the wire; a non-null empty instance is not the
  /// same as absent.
  /// </summary>
  private RoomChatInfo roomChatInfo_;

  [DebuggerNonUserCode]
  public RoomChatInfo RoomChatInfo
  {
    get => this.roomChatInfo_;
    set => this.roomChatInfo_ = value;
  }

  [DebuggerNonUserCode]
  public override bool Equals(object other) => this.Equals(other as CSWWReturnChatroom);

  [DebuggerNonUserCode]
  public bool Equals(CSWWReturnChatroom other)
  {
    if (other == null)
      return false;
    if (other == this)
      return true;
    if (this.RoomId != other.RoomId)
      return false;
    if (this.UserId != other.UserId)
      return false;
    if (this.GameType != other.GameType)
      return false;
    // object.Equals returns true when both are null, false when only one is, and otherwise calls
    // RoomChatInfo's own Equals.
    if (!object.Equals(this.RoomChatInfo, other.RoomChatInfo))
      return false;
    return object.Equals(this._unknownFields, other._unknownFields);
  }

  [DebuggerNonUserCode]
  public override int GetHashCode()
  {
    int hash = 1;
    if (this.RoomId != 0)
      hash ^= this.RoomId.GetHashCode();
    if (this.UserId != 0)
      hash ^= this.UserId.GetHashCode();
    if (this.GameType != 0)
      hash ^= this.GameType.GetHashCode();
    // An absent RoomChatInfo adds nothing to the hash, and a present one adds its own hash.
    if (this.roomChatInfo_ != null)
      hash ^= this.RoomChatInfo.GetHashCode();
    if (this._unknownFields != null)
      hash ^= this._unknownFields.GetHashCode();
    return hash;
  }

  [DebuggerNonUserCode]
  public override string ToString() => Google.Protobuf.JsonFormatter.ToDiagnosticString(this);

  [DebuggerNonUserCode]
  public void WriteTo(Google.Protobuf.CodedOutputStream output)
  {
    if (this.RoomId != 0)
    {
      output.WriteRawTag(8);
      output.WriteInt32(this.RoomId);
    }
    if (this.UserId != 0)
    {
      output.WriteRawTag(16);
      output.WriteInt32(this.UserId);
    }
    if (this.GameType != 0)
    {
      output.WriteRawTag(24);
      output.WriteInt32(this.GameType);
    }
    if (this.roomChatInfo_ != null)
    {
      // Tag 34 is field 4 with length-delimited wire type (4 << 3 | 2). WriteMessage writes the
      // sub-message length before its bytes, so an empty RoomChatInfo still produces a tag and a
      // zero length.
      output.WriteRawTag(34);
      output.WriteMessage(this.RoomChatInfo);
    }
    if (this._unknownFields == null)
      return;
    this._unknownFields.WriteTo(output);
  }

  [DebuggerNonUserCode]
  public int CalculateSize()
  {
    int size = 0;
    if (this.RoomId != 0)
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(this.RoomId);
    if (this.UserId != 0)
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(this.UserId);
    if (this.GameType != 0)
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(this.GameType);
    // ComputeMessageSize counts the length prefix and the body. A 5-byte RoomChatInfo therefore
    // adds 1 tag + 1 length + 5 = 7 bytes.
    if (this.roomChatInfo_ != null)
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(this.RoomChatInfo);
    if (this._unknownFields != null)
      size += this._unknownFields.CalculateSize();
    return size;
  }

  [DebuggerNonUserCode]
  public void MergeFrom(CSWWReturnChatroom other)
  {
    if (other == null)
      return;
    if (other.RoomId != 0)
      this.RoomId = other.RoomId;
    if (other.UserId != 0)
      this.UserId = other.UserId;
    if (other.GameType != 0)
      this.GameType = other.GameType;
    if (other.roomChatInfo_ != null)
    {
      // Creates a target only when one is missing, then merges into it, so nested fields that are
      // set here but not in other survive.
      if (this.roomChatInfo_ == null)
        this.RoomChatInfo = new RoomChatInfo();
      this.RoomChatInfo.MergeFrom(other.RoomChatInfo);
    }
    this._unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(this._unknownFields, other._unknownFields);
  }

  [DebuggerNonUserCode]
  public void MergeFrom(Google.Protobuf.CodedInputStream input)
  {
    uint tag;
    while ((tag = input.ReadTag()) != 0U)
    {
      switch (tag)
      {
        case 8:
          this.RoomId = input.ReadInt32();
          continue;
        case 16:
          this.UserId = input.ReadInt32();
          continue;
        case 24:
          this.GameType = input.ReadInt32();
          continue;
        case 34:
          // Decoding into the existing instance means that a field 4 repeated in the input is
          // merged, as protobuf requires for embedded messages.
          if (this.roomChatInfo_ == null)
            this.RoomChatInfo = new RoomChatInfo();
          input.ReadMessage(this.RoomChatInfo);
          continue;
        default:
          // Keeps every unhandled tag for re-emission by WriteTo.
          this._unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(this._unknownFields, input);
          continue;
      }
    }
  }
}
