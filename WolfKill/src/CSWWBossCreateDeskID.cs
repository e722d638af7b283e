/*
 * Holds a protobuf message with three int32 fields, RoomId, UserId and GameType, and converts it
 * to and from the protobuf wire format. Parser creates empty instances, and
 * MergeFrom(CodedInputStream) fills them tag by tag. WriteTo emits the non-zero fields in
 * field-number order, and CalculateSize predicts the byte count of that same output. Tags it does
 * not recognise are kept in _unknownFields, so a parse followed by a write passes them through.
 */
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;


public sealed class CSWWBossCreateDeskID : Google.Protobuf.IMessage<CSWWBossCreateDeskID>, Google.Protobuf.IMessage, IEquatable<CSWWBossCreateDeskID>, Google.Protobuf.IDeepCloneable<CSWWBossCreateDeskID>
{
  /// <summary>
  /// Stays null until a parse or merge meets an unrecognised tag; WriteTo, CalculateSize and
  /// GetHashCode skip it while it is null.
  /// </summary>
  private Google.Protobuf.UnknownFieldSet _unknownFields;
  
  [DebuggerNonUserCode]
  public static Google.Protobuf.MessageParser<CSWWBossCreateDeskID> Parser => CSWWBossCreateDeskID._parser;

  private static readonly Google.Protobuf.MessageParser<CSWWBossCreateDeskID> _parser = new Google.Protobuf.MessageParser<CSWWBossCreateDeskID>((Func<CSWWBossCreateDeskID>) (() => new CSWWBossCreateDeskID()));

  [DebuggerNonUserCode]
  public static MessageDescriptor Descriptor => PlatformReflection.Descriptor.MessageTypes[156];

  [DebuggerNonUserCode]
  MessageDescriptor Google.Protobuf.IMessage.Descriptor => CSWWBossCreateDeskID.Descriptor;

  [DebuggerNonUserCode]
  public CSWWBossCreateDeskID()
  {
  }

  [DebuggerNonUserCode]
  public CSWWBossCreateDeskID(CSWWBossCreateDeskID other)
    : this()
  {
    this.roomId_ = other.roomId_;
    this.userId_ = other.userId_;
    this.gameType_ = other.gameType_;
    // The unknown-field set is cloned rather than shared, so later changes to the copy leave the
    // source untouched.
    this._unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [DebuggerNonUserCode]
  public CSWWBossCreateDeskID Clone() => new CSWWBossCreateDeskID(this);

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

  [DebuggerNonUserCode]
  public override bool Equals(object other) => this.Equals(other as CSWWBossCreateDeskID);

  [DebuggerNonUserCode]
  public bool Equals(CSWWBossCreateDeskID other)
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
    // Unknown fields count toward equality, so two messages with the same three values but
    // different unrecognised data are unequal.
    return object.Equals(this._unknownFields, other._unknownFields);
  }

  [DebuggerNonUserCode]
  public override int GetHashCode()
  {
    // Starts at 1 and XORs in only non-zero fields, so a default message hashes to 1 and equal
    // messages get equal hashes.
    int hash = 1;
    if (this.RoomId != 0)
      hash ^= this.RoomId.GetHashCode();
    if (this.UserId != 0)
      hash ^= this.UserId.GetHashCode();
    if (this.GameType != 0)
      hash ^= this.GameType.GetHashCode();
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
      // Tag 8 is field 1 with varint wire type (1 << 3 | 0). A zero value is the proto3 default
      // and is not written, so a reader that finds no field keeps 0.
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
    if (this._unknownFields != null)
      size += this._unknownFields.CalculateSize();
    return size;
  }

  [DebuggerNonUserCode]
  public void MergeFrom(CSWWBossCreateDeskID other)
  {
    // Only non-zero values overwrite, so a field left at 0 in other cannot clear a value already
    // set here.
    if (other == null)
      return;
    if (other.RoomId != 0)
      this.RoomId = other.RoomId;
    if (other.UserId != 0)
      this.UserId = other.UserId;
    if (other.GameType != 0)
      this.GameType = other.GameType;
    this._unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(this._unknownFields, other._unknownFields);
  }

  [DebuggerNonUserCode]
  public void MergeFrom(Google.Protobuf.CodedInputStream input)
  {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop; a field that appears twice keeps
    // its last value.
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
        default:
          // Unrecognised tags are stored rather than dropped, so WriteTo re-emits them after the
          // known fields.
          this._unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(this._unknownFields, input);
          continue;
      }
    }
  }
}
