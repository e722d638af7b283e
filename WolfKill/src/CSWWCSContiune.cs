/*
 * Carries four int32 fields, RoomId, UserId, GameType and MatchType, as a protobuf message with
 * wire-format reading and writing. MergeFrom(CodedInputStream) decodes into an instance that
 * Parser creates. WriteTo writes only the non-zero fields, in the order 1 to 4, followed by any
 * preserved unknown fields. CalculateSize must mirror WriteTo exactly, because callers size
 * buffers from it. Equals, GetHashCode and the copy constructor each cover all four fields plus
 * the unknown-field set, so adding a field means updating every one of them.
 */
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;


public sealed class CSWWCSContiune : Google.Protobuf.IMessage<CSWWCSContiune>, Google.Protobuf.IMessage, IEquatable<CSWWCSContiune>, Google.Protobuf.IDeepCloneable<CSWWCSContiune>
{
  /// <summary>
  /// Null until unrecognised data arrives, either through parsing or through merging another
  /// message.
  /// </summary>
  private Google.Protobuf.UnknownFieldSet _unknownFields;
  
  [DebuggerNonUserCode]
  public static Google.Protobuf.MessageParser<CSWWCSContiune> Parser => CSWWCSContiune._parser;

  private static readonly Google.Protobuf.MessageParser<CSWWCSContiune> _parser = new Google.Protobuf.MessageParser<CSWWCSContiune>((Func<CSWWCSContiune>) (() => new CSWWCSContiune()));

  [DebuggerNonUserCode]
  public static MessageDescriptor Descriptor => PlatformReflection.Descriptor.MessageTypes[154];

  [DebuggerNonUserCode]
  MessageDescriptor Google.Protobuf.IMessage.Descriptor => CSWWCSContiune.Descriptor;

  [DebuggerNonUserCode]
  public CSWWCSContiune()
  {
  }

  [DebuggerNonUserCode]
  public CSWWCSContiune(CSWWCSContiune other)
    : this()
  {
    this.roomId_ = other.roomId_;
    this.userId_ = other.userId_;
    this.gameType_ = other.gameType_;
    this.matchType_ = other.matchType_;
    // The four ints are copied by value; only the unknown-field set needs an explicit clone.
    this._unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [DebuggerNonUserCode]
  public CSWWCSContiune Clone() => new CSWWCSContiune(this);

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

  public const int MatchTypeFieldNumber = 4;
  private int matchType_;

  [DebuggerNonUserCode]
  public int MatchType
  {
    get => this.matchType_;
    set => this.matchType_ = value;
  }

  [DebuggerNonUserCode]
  public override bool Equals(object other) => this.Equals(other as CSWWCSContiune);

  [DebuggerNonUserCode]
  public bool Equals(CSWWCSContiune other)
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
    if (this.MatchType != other.MatchType)
      return false;
    // Equality compares the unknown fields too, so data this class cannot interpret still affects
    // the result.
    return object.Equals(this._unknownFields, other._unknownFields);
  }

  [DebuggerNonUserCode]
  public override int GetHashCode()
  {
    // XOR of the non-zero fields seeded with 1. For example, RoomId 5 and UserId 3 with everything
    // else zero give 1 ^ 5 ^ 3 = 7.
    int hash = 1;
    if (this.RoomId != 0)
      hash ^= this.RoomId.GetHashCode();
    if (this.UserId != 0)
      hash ^= this.UserId.GetHashCode();
    if (this.GameType != 0)
      hash ^= this.GameType.GetHashCode();
    if (this.MatchType != 0)
      hash ^= this.MatchType.GetHashCode();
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
      // Each field is skipped at 0, so an all-default message serialises to zero bytes plus any
      // unknown fields.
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
    if (this.MatchType != 0)
    {
      // Tag 32 encodes field 4 as a varint (4 << 3 | 0 = 32).
      output.WriteRawTag(32);
      output.WriteInt32(this.MatchType);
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
    // A MatchType of 1 adds 1 tag byte + 1 value byte = 2; values from 128 to 16383 need a second
    // value byte.
    if (this.MatchType != 0)
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(this.MatchType);
    if (this._unknownFields != null)
      size += this._unknownFields.CalculateSize();
    return size;
  }

  [DebuggerNonUserCode]
  public void MergeFrom(CSWWCSContiune other)
  {
    if (other == null)
      return;
    // Merge treats 0 as "not set", so only non-zero fields from other replace the current values.
    if (other.RoomId != 0)
      this.RoomId = other.RoomId;
    if (other.UserId != 0)
      this.UserId = other.UserId;
    if (other.GameType != 0)
      this.GameType = other.GameType;
    if (other.MatchType != 0)
      this.MatchType = other.MatchType;
    this._unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(this._unknownFields, other._unknownFields);
  }

  [DebuggerNonUserCode]
  public void MergeFrom(Google.Protobuf.CodedInputStream input)
  {
    uint tag;
    // The loop runs until ReadTag reports the end of input with 0; each case reads exactly one
    // value.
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
        case 32:
          this.MatchType = input.ReadInt32();
          continue;
        default:
          // Any tag outside 8, 16, 24 and 32, including a known field number sent with another
          // wire type, is kept as unknown.
          this._unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(this._unknownFields, input);
          continue;
      }
    }
  }
}
