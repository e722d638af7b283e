/*
 * Defines two protocol buffer message types. One holds match state and the other holds game
 * progress counters, and both convert to and from the binary wire format. Each class keeps its
 * values in private backing fields, writes them with WriteTo, and reads them back through the
 * static Parser or MergeFrom(CodedInputStream), which loops over tags until input ends.
 * CalculateSize must agree byte for byte with what WriteTo emits, since an enclosing message's
 * length prefix is computed from it. Fields left at zero, false or null are skipped on write, and
 * tags a class does not handle are kept in _unknownFields so they survive a read-write round trip.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

/// <summary>
/// Match state message with seven fields numbered 1 to 7: two nested messages, four int32 values
/// and one bool.
/// </summary>
public sealed class PBMatchInfo : pb::IMessage<PBMatchInfo> {
  /// <summary>
  /// Shared parser whose factory yields an empty instance, which parsing then fills through
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<PBMatchInfo> _parser = new pb::MessageParser<PBMatchInfo>(() => new PBMatchInfo());
  /// <summary>
  /// Holds input fields whose tags this class does not handle; it stays null until one appears, and
  /// it is then written back, compared and hashed along with the known fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBMatchInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PBMatchInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up the descriptor by position 43 in the file's message list, so the index must stay
    // aligned with the order of messages in that list.
    get { return global::PlatformReflection.Descriptor.MessageTypes[43]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBMatchInfo(PBMatchInfo other) : this() {
    // Deep copy: nested messages are cloned rather than shared, so changing the copy's nested
    // values leaves the source untouched, while scalars copy by value.
    matchWinningInfo_ = other.matchWinningInfo_ != null ? other.matchWinningInfo_.Clone() : null;
    matchType_ = other.matchType_;
    matchTypeId_ = other.matchTypeId_;
    matchId_ = other.matchId_;
    matchRoomLimit_ = other.matchRoomLimit_ != null ? other.matchRoomLimit_.Clone() : null;
    inMatch_ = other.inMatch_;
    matchStep_ = other.matchStep_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBMatchInfo Clone() {
    return new PBMatchInfo(this);
  }

  /// <summary>Field number for the "MatchWinningInfo" field.</summary>
  public const int MatchWinningInfoFieldNumber = 1;
  /// <summary>
  /// Null means the field is absent; the setter accepts null without checks, and WriteTo,
  /// CalculateSize, MergeFrom and GetHashCode all skip it when null.
  /// </summary>
  private PBMatchWinningInfo matchWinningInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBMatchWinningInfo MatchWinningInfo {
    get { return matchWinningInfo_; }
    set {
      matchWinningInfo_ = value;
    }
  }

  /// <summary>Field number for the "MatchType" field.</summary>
  public const int MatchTypeFieldNumber = 2;
  /// <summary>
  /// Zero is the default and is never written, so a reader cannot tell an explicit 0 from an unset
  /// field.
  /// </summary>
  private int matchType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MatchType {
    get { return matchType_; }
    set {
      matchType_ = value;
    }
  }

  /// <summary>Field number for the "MatchTypeId" field.</summary>
  public const int MatchTypeIdFieldNumber = 3;
  private int matchTypeId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MatchTypeId {
    get { return matchTypeId_; }
    set {
      matchTypeId_ = value;
    }
  }

  /// <summary>Field number for the "MatchId" field.</summary>
  public const int MatchIdFieldNumber = 4;
  private int matchId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MatchId {
    get { return matchId_; }
    set {
      matchId_ = value;
    }
  }

  /// <summary>Field number for the "MatchRoomLimit" field.</summary>
  public const int MatchRoomLimitFieldNumber = 5;
  private PBMatchRoomLimit matchRoomLimit_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBMatchRoomLimit MatchRoomLimit {
    get { return matchRoomLimit_; }
    set {
      matchRoomLimit_ = value;
    }
  }

  /// <summary>Field number for the "InMatch" field.</summary>
  public const int InMatchFieldNumber = 6;
  private bool inMatch_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool InMatch {
    get { return inMatch_; }
    set {
      inMatch_ = value;
    }
  }

  /// <summary>Field number for the "MatchStep" field.</summary>
  public const int MatchStepFieldNumber = 7;
  private int matchStep_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MatchStep {
    get { return matchStep_; }
    set {
      matchStep_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // Any object that is not a PBMatchInfo becomes null through the cast and compares unequal.
    return Equals(other as PBMatchInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PBMatchInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and otherwise defers to the nested message's own
    // Equals, giving a field-by-field comparison.
    if (!object.Equals(MatchWinningInfo, other.MatchWinningInfo)) return false;
    if (MatchType != other.MatchType) return false;
    if (MatchTypeId != other.MatchTypeId) return false;
    if (MatchId != other.MatchId) return false;
    if (!object.Equals(MatchRoomLimit, other.MatchRoomLimit)) return false;
    if (InMatch != other.InMatch) return false;
    if (MatchStep != other.MatchStep) return false;
    // Unknown fields take part, so two messages with equal known fields but different unhandled
    // tags are unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, so an empty message hashes to 1, and equal
    // messages hash alike because both skip the same defaults.
    int hash = 1;
    if (matchWinningInfo_ != null) hash ^= MatchWinningInfo.GetHashCode();
    if (MatchType != 0) hash ^= MatchType.GetHashCode();
    if (MatchTypeId != 0) hash ^= MatchTypeId.GetHashCode();
    if (MatchId != 0) hash ^= MatchId.GetHashCode();
    if (matchRoomLimit_ != null) hash ^= MatchRoomLimit.GetHashCode();
    if (InMatch != false) hash ^= InMatch.GetHashCode();
    if (MatchStep != 0) hash ^= MatchStep.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces a JSON rendering for debugging, not the binary wire format.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Each raw tag is the field number shifted left three bits, ORed with the wire type. For
    // example, 10 is field 1 with type 2 (length-delimited), 16 is field 2 with type 0 (varint),
    // and 42 is field 5 with type 2.
    if (matchWinningInfo_ != null) {
      output.WriteRawTag(10);
      // WriteMessage writes the nested message's size as a varint prefix before its bytes.
      output.WriteMessage(MatchWinningInfo);
    }
    if (MatchType != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(MatchType);
    }
    if (MatchTypeId != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(MatchTypeId);
    }
    if (MatchId != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(MatchId);
    }
    if (matchRoomLimit_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(MatchRoomLimit);
    }
    if (InMatch != false) {
      output.WriteRawTag(48);
      output.WriteBool(InMatch);
    }
    if (MatchStep != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(MatchStep);
    }
    // Unknown fields are written last, after the known fields in field-number order.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (matchWinningInfo_ != null) {
      // Each tag fits in one byte because every field number here is below 16; ComputeMessageSize
      // also counts the nested message's length prefix.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(MatchWinningInfo);
    }
    if (MatchType != 0) {
      // Example: MatchType 300 costs 1 tag byte plus 2 varint bytes, 3 in total; a negative value
      // costs 10 varint bytes because int32 is sign-extended to 64 bits.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MatchType);
    }
    if (MatchTypeId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MatchTypeId);
    }
    if (MatchId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MatchId);
    }
    if (matchRoomLimit_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(MatchRoomLimit);
    }
    if (InMatch != false) {
      // A bool varint is a single byte, so this is one tag byte plus one value byte.
      size += 1 + 1;
    }
    if (MatchStep != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MatchStep);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PBMatchInfo other) {
    // A null source leaves this instance unchanged.
    if (other == null) {
      return;
    }
    // Nested messages merge recursively instead of being replaced, and an empty target is created
    // first if needed, so fields set only in this instance's nested message survive.
    if (other.matchWinningInfo_ != null) {
      if (matchWinningInfo_ == null) {
        MatchWinningInfo = new PBMatchWinningInfo();
      }
      MatchWinningInfo.MergeFrom(other.MatchWinningInfo);
    }
    // Scalars overwrite only when the source holds a non-default value, so a source with MatchType
    // 0 leaves this MatchType unchanged and merging can never reset a field to zero.
    if (other.MatchType != 0) {
      MatchType = other.MatchType;
    }
    if (other.MatchTypeId != 0) {
      MatchTypeId = other.MatchTypeId;
    }
    if (other.MatchId != 0) {
      MatchId = other.MatchId;
    }
    if (other.matchRoomLimit_ != null) {
      if (matchRoomLimit_ == null) {
        MatchRoomLimit = new PBMatchRoomLimit();
      }
      MatchRoomLimit.MergeFrom(other.MatchRoomLimit);
    }
    if (other.InMatch != false) {
      InMatch = other.InMatch;
    }
    if (other.MatchStep != 0) {
      MatchStep = other.MatchStep;
    }
    // Unknown fields from both messages are combined.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at end of input, or at the end of an enclosing nested message's length,
    // which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Tags with no matching case are stored as unknown fields rather than rejected,
          // including known field numbers arriving with an unexpected wire type.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // Reuses an existing nested message, so repeated occurrences of field 1 in the stream
          // merge into one value, matching MergeFrom(PBMatchInfo).
          if (matchWinningInfo_ == null) {
            MatchWinningInfo = new PBMatchWinningInfo();
          }
          input.ReadMessage(MatchWinningInfo);
          break;
        }
        case 16: {
          // A later occurrence of the same scalar tag overwrites an earlier one, so the last value
          // in the stream wins, even a zero.
          MatchType = input.ReadInt32();
          break;
        }
        case 24: {
          MatchTypeId = input.ReadInt32();
          break;
        }
        case 32: {
          MatchId = input.ReadInt32();
          break;
        }
        case 42: {
          if (matchRoomLimit_ == null) {
            MatchRoomLimit = new PBMatchRoomLimit();
          }
          input.ReadMessage(MatchRoomLimit);
          break;
        }
        case 48: {
          InMatch = input.ReadBool();
          break;
        }
        case 56: {
          MatchStep = input.ReadInt32();
          break;
        }
      }
    }
  }

}
/// <summary>
/// Game progress message with three int32 fields numbered 1 to 3 and no nested messages.
/// </summary>
public sealed class PBGameProgressInfo : pb::IMessage<PBGameProgressInfo> {
  private static readonly pb::MessageParser<PBGameProgressInfo> _parser = new pb::MessageParser<PBGameProgressInfo>(() => new PBGameProgressInfo());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBGameProgressInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PBGameProgressInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Position 44 in the same descriptor list that gives PBMatchInfo position 43.
    get { return global::PlatformReflection.Descriptor.MessageTypes[44]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBGameProgressInfo(PBGameProgressInfo other) : this() {
    // Every known field is a value type, so only the unknown-field set needs a clone.
    daysCount_ = other.daysCount_;
    progressState_ = other.progressState_;
    remainTime_ = other.remainTime_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBGameProgressInfo Clone() {
    return new PBGameProgressInfo(this);
  }

  /// <summary>Field number for the "DaysCount" field.</summary>
  public const int DaysCountFieldNumber = 1;
  /// <summary>
  /// As with the other scalars here, zero means unset and is skipped on the wire.
  /// </summary>
  private int daysCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int DaysCount {
    get { return daysCount_; }
    set {
      daysCount_ = value;
    }
  }

  /// <summary>Field number for the "ProgressState" field.</summary>
  public const int ProgressStateFieldNumber = 2;
  private int progressState_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ProgressState {
    get { return progressState_; }
    set {
      progressState_ = value;
    }
  }

  /// <summary>Field number for the "RemainTime" field.</summary>
  public const int RemainTimeFieldNumber = 3;
  private int remainTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RemainTime {
    get { return remainTime_; }
    set {
      remainTime_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as PBGameProgressInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PBGameProgressInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (DaysCount != other.DaysCount) return false;
    if (ProgressState != other.ProgressState) return false;
    if (RemainTime != other.RemainTime) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Same XOR scheme as PBMatchInfo; an instance with all three values at zero and no unknown
    // fields hashes to 1.
    int hash = 1;
    if (DaysCount != 0) hash ^= DaysCount.GetHashCode();
    if (ProgressState != 0) hash ^= ProgressState.GetHashCode();
    if (RemainTime != 0) hash ^= RemainTime.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (DaysCount != 0) {
      // Tags 8, 16 and 24 are fields 1, 2 and 3 with varint wire type 0.
      output.WriteRawTag(8);
      output.WriteInt32(DaysCount);
    }
    if (ProgressState != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(ProgressState);
    }
    if (RemainTime != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(RemainTime);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (DaysCount != 0) {
      // Example: DaysCount 5 takes 1 tag byte plus 1 varint byte, 2 bytes in total; values from 1
      // to 127 each need one varint byte.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(DaysCount);
    }
    if (ProgressState != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ProgressState);
    }
    if (RemainTime != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RemainTime);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PBGameProgressInfo other) {
    if (other == null) {
      return;
    }
    // Only non-zero source values overwrite, so a zero RemainTime in other keeps the current
    // value.
    if (other.DaysCount != 0) {
      DaysCount = other.DaysCount;
    }
    if (other.ProgressState != 0) {
      ProgressState = other.ProgressState;
    }
    if (other.RemainTime != 0) {
      RemainTime = other.RemainTime;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads until ReadTag returns 0, and tags other than 8, 16 and 24 go to _unknownFields.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          DaysCount = input.ReadInt32();
          break;
        }
        case 16: {
          ProgressState = input.ReadInt32();
          break;
        }
        case 24: {
          RemainTime = input.ReadInt32();
          break;
        }
      }
    }
  }

}
