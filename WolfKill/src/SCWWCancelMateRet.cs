/*
 * Wraps a single int32, MatchType, as a protobuf message and handles its encoding, decoding,
 * copying and comparison. A value of 0 is the proto3 default and is never written, so an instance
 * that holds only MatchType 0 encodes to an empty payload. Tags other than field 1 as a varint are
 * kept in _unknownFields and written back after MatchType.
 */
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;


public sealed class SCWWCancelMateRet : Google.Protobuf.IMessage<SCWWCancelMateRet>, Google.Protobuf.IMessage, IEquatable<SCWWCancelMateRet>, Google.Protobuf.IDeepCloneable<SCWWCancelMateRet>
{
  /// <summary>
  /// Remains null until unrecognised data is read or merged in.
  /// </summary>
  private Google.Protobuf.UnknownFieldSet _unknownFields;
  
  [DebuggerNonUserCode]
  public static Google.Protobuf.MessageParser<SCWWCancelMateRet> Parser => SCWWCancelMateRet._parser;

  private static readonly Google.Protobuf.MessageParser<SCWWCancelMateRet> _parser = new Google.Protobuf.MessageParser<SCWWCancelMateRet>((Func<SCWWCancelMateRet>) (() => new SCWWCancelMateRet()));

  [DebuggerNonUserCode]
  public static MessageDescriptor Descriptor => PlatformReflection.Descriptor.MessageTypes[153];

  [DebuggerNonUserCode]
  MessageDescriptor Google.Protobuf.IMessage.Descriptor => SCWWCancelMateRet.Descriptor;

  [DebuggerNonUserCode]
  public SCWWCancelMateRet()
  {
  }

  [DebuggerNonUserCode]
  public SCWWCancelMateRet(SCWWCancelMateRet other)
    : this()
  {
    this.matchType_ = other.matchType_;
    // Cloning the unknown-field set keeps the copy independent of the source.
    this._unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [DebuggerNonUserCode]
  public SCWWCancelMateRet Clone() => new SCWWCancelMateRet(this);

  public const int MatchTypeFieldNumber = 1;
  private int matchType_;

  [DebuggerNonUserCode]
  public int MatchType
  {
    get => this.matchType_;
    set => this.matchType_ = value;
  }

  [DebuggerNonUserCode]
  public override bool Equals(object other) => this.Equals(other as SCWWCancelMateRet);

  [DebuggerNonUserCode]
  public bool Equals(SCWWCancelMateRet other)
  {
    if (other == null)
      return false;
    if (other == this)
      return true;
    if (this.MatchType != other.MatchType)
      return false;
    // Messages with equal MatchType still differ if their preserved unknown data differs.
    return object.Equals(this._unknownFields, other._unknownFields);
  }

  [DebuggerNonUserCode]
  public override int GetHashCode()
  {
    // A default message hashes to 1; a MatchType of 6 gives 1 ^ 6 = 7.
    int hash = 1;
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
    if (this.MatchType != 0)
    {
      // Tag 8 marks field 1 as a varint (1 << 3 | 0).
      output.WriteRawTag(8);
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
    if (this.MatchType != 0)
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(this.MatchType);
    if (this._unknownFields != null)
      size += this._unknownFields.CalculateSize();
    return size;
  }

  [DebuggerNonUserCode]
  public void MergeFrom(SCWWCancelMateRet other)
  {
    if (other == null)
      return;
    // A 0 in other counts as unset and leaves the current MatchType as it is.
    if (other.MatchType != 0)
      this.MatchType = other.MatchType;
    this._unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(this._unknownFields, other._unknownFields);
  }

  [DebuggerNonUserCode]
  public void MergeFrom(Google.Protobuf.CodedInputStream input)
  {
    uint tag;
    while ((tag = input.ReadTag()) != 0U)
    {
      // With only one known tag, an if/else takes the place of a switch. Anything other than 8
      // goes to the unknown set, and a repeated field 1 keeps its last value.
      if (tag != 8U)
        this._unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(this._unknownFields, input);
      else
        this.MatchType = input.ReadInt32();
    }
  }
}
