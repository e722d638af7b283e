#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using System;
#region Messages
public sealed partial class SCSpeakNotice : pb::IMessage<SCSpeakNotice>
{
  /// <summary>
  /// Shared parser whose factory makes an empty SCSpeakNotice, which the parser then fills through
  /// MergeFrom(CodedInputStream), so each parse yields a fresh instance.
  /// </summary>
  private static readonly pb::MessageParser<SCSpeakNotice> _parser = new pb::MessageParser<SCSpeakNotice>(() => new SCSpeakNotice());
  /// <summary>
  /// Holds fields read from the wire whose tags this class does not handle; it stays null until
  /// such a field arrives, and every method below checks for null before using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SCSpeakNotice> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::Reflection.MessageDescriptor Descriptor {
    // The descriptor is looked up by position 40 in GamePlayReflection's message list, so this
    // index must stay in step with the order of messages there.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[40]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCSpeakNotice() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCSpeakNotice(SCSpeakNotice other) : this() {
    speakerSeatID_ = other.speakerSeatID_;
    endTime_ = other.endTime_;
    incrTimes_ = other.incrTimes_;
    costType_ = other.costType_;
    costNum_ = other.costNum_;
    timeCardCount_ = other.timeCardCount_;
    possessSeatID_ = other.possessSeatID_;
    closePopUp_ = other.closePopUp_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCSpeakNotice Clone() {
    return new SCSpeakNotice(this);
  }

  /// <summary>Field number for the "SpeakerSeatID" field.</summary>
  public const int SpeakerSeatIDFieldNumber = 1;
  /// <summary>
  /// Proto3 scalar: 0 is the default and is never sent, so on the wire a seat ID of 0 cannot be
  /// told apart from an unset one.
  /// </summary>
  private int speakerSeatID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SpeakerSeatID {
    get { return speakerSeatID_; }
    set {
      speakerSeatID_ = value;
    }
  }

  /// <summary>Field number for the "EndTime" field.</summary>
  public const int EndTimeFieldNumber = 2;
  /// <summary>
  /// Held as a 64-bit value and encoded as an int64 varint under tag 16, field 2 with wire type 0.
  /// </summary>
  private long endTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long EndTime {
    get { return endTime_; }
    set {
      endTime_ = value;
    }
  }

  /// <summary>Field number for the "IncrTimes" field.</summary>
  public const int IncrTimesFieldNumber = 3;
  private int incrTimes_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int IncrTimes {
    get { return incrTimes_; }
    set {
      incrTimes_ = value;
    }
  }

  /// <summary>Field number for the "CostType" field.</summary>
  public const int CostTypeFieldNumber = 4;
  private int costType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CostType {
    get { return costType_; }
    set {
      costType_ = value;
    }
  }

  /// <summary>Field number for the "CostNum" field.</summary>
  public const int CostNumFieldNumber = 5;
  private int costNum_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CostNum {
    get { return costNum_; }
    set {
      costNum_ = value;
    }
  }

  /// <summary>Field number for the "TimeCardCount" field.</summary>
  public const int TimeCardCountFieldNumber = 6;
  private int timeCardCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int TimeCardCount {
    get { return timeCardCount_; }
    set {
      timeCardCount_ = value;
    }
  }

  /// <summary>Field number for the "PossessSeatID" field.</summary>
  public const int PossessSeatIDFieldNumber = 7;
  private int possessSeatID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int PossessSeatID {
    get { return possessSeatID_; }
    set {
      possessSeatID_ = value;
    }
  }

  /// <summary>Field number for the "ClosePopUp" field.</summary>
  public const int ClosePopUpFieldNumber = 8;
  /// <summary>
  /// Only true is ever written; false is the default and is left off the wire.
  /// </summary>
  private bool closePopUp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool ClosePopUp {
    get { return closePopUp_; }
    set {
      closePopUp_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SCSpeakNotice);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCSpeakNotice other) {
    // A null argument, including an object of another type passed through Equals(object), compares
    // unequal.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared one by one in field-number order, and the first difference returns
    // false.
    if (SpeakerSeatID != other.SpeakerSeatID) return false;
    if (EndTime != other.EndTime) return false;
    if (IncrTimes != other.IncrTimes) return false;
    if (CostType != other.CostType) return false;
    if (CostNum != other.CostNum) return false;
    if (TimeCardCount != other.TimeCardCount) return false;
    if (PossessSeatID != other.PossessSeatID) return false;
    if (ClosePopUp != other.ClosePopUp) return false;
    // Unknown fields count toward equality, so two messages with identical known fields but
    // different unknown fields are unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, so an empty message with no unknown fields
    // hashes to 1; because Equals compares the same fields, equal messages always give equal
    // hashes.
    int hash = 1;
    if (SpeakerSeatID != 0) hash ^= SpeakerSeatID.GetHashCode();
    if (EndTime != 0L) hash ^= EndTime.GetHashCode();
    if (IncrTimes != 0) hash ^= IncrTimes.GetHashCode();
    if (CostType != 0) hash ^= CostType.GetHashCode();
    if (CostNum != 0) hash ^= CostNum.GetHashCode();
    if (TimeCardCount != 0) hash ^= TimeCardCount.GetHashCode();
    if (PossessSeatID != 0) hash ^= PossessSeatID.GetHashCode();
    if (ClosePopUp != false) hash ^= ClosePopUp.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON for logs and debugging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Each field is written only when it differs from its default, as a one-byte tag followed by
    // the value. The tag is the field number times 8 plus wire type 0, so 8 is field 1, 16 is
    // field 2 and so on up to 64 for field 8.
    if (SpeakerSeatID != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(SpeakerSeatID);
    }
    if (EndTime != 0L) {
      output.WriteRawTag(16);
      output.WriteInt64(EndTime);
    }
    if (IncrTimes != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(IncrTimes);
    }
    if (CostType != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(CostType);
    }
    if (CostNum != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(CostNum);
    }
    if (TimeCardCount != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(TimeCardCount);
    }
    if (PossessSeatID != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(PossessSeatID);
    }
    if (ClosePopUp != false) {
      output.WriteRawTag(64);
      output.WriteBool(ClosePopUp);
    }
    // Unknown fields go out after the known ones, so fields this class does not handle pass
    // through a decode and re-encode unchanged.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must match WriteTo byte for byte. Every field number here is below 16, so each tag takes one
    // byte, plus the varint length of the value. For example, SpeakerSeatID 5 adds 1+1 = 2 bytes,
    // EndTime 1000 adds 1+2 = 3 bytes, and a negative int32 takes 10 value bytes because it is
    // sign-extended.
    int size = 0;
    if (SpeakerSeatID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SpeakerSeatID);
    }
    if (EndTime != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
    }
    if (IncrTimes != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(IncrTimes);
    }
    if (CostType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CostType);
    }
    if (CostNum != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CostNum);
    }
    if (TimeCardCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(TimeCardCount);
    }
    if (PossessSeatID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PossessSeatID);
    }
    if (ClosePopUp != false) {
      // One byte for the tag and one for the bool value.
      size += 1 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCSpeakNotice other) {
    // Merging from null leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Only non-default values are copied from other, so a merge can never reset a field to 0 or
    // false; to clear a field, assign it directly.
    if (other.SpeakerSeatID != 0) {
      SpeakerSeatID = other.SpeakerSeatID;
    }
    if (other.EndTime != 0L) {
      EndTime = other.EndTime;
    }
    if (other.IncrTimes != 0) {
      IncrTimes = other.IncrTimes;
    }
    if (other.CostType != 0) {
      CostType = other.CostType;
    }
    if (other.CostNum != 0) {
      CostNum = other.CostNum;
    }
    if (other.TimeCardCount != 0) {
      TimeCardCount = other.TimeCardCount;
    }
    if (other.PossessSeatID != 0) {
      PossessSeatID = other.PossessSeatID;
    }
    if (other.ClosePopUp != false) {
      ClosePopUp = other.ClosePopUp;
    }
    // Combines the unknown fields of both messages so that neither side's extra data is lost.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. If a tag appears twice, the
    // later value overwrites the earlier one.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not matched below is stored as an unknown field. This includes a known field
          // number sent with an unexpected wire type, such as tag 10 for field 1 as
          // length-delimited data.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          SpeakerSeatID = input.ReadInt32();
          break;
        }
        case 16: {
          EndTime = input.ReadInt64();
          break;
        }
        case 24: {
          IncrTimes = input.ReadInt32();
          break;
        }
        case 32: {
          CostType = input.ReadInt32();
          break;
        }
        case 40: {
          CostNum = input.ReadInt32();
          break;
        }
        case 48: {
          TimeCardCount = input.ReadInt32();
          break;
        }
        case 56: {
          PossessSeatID = input.ReadInt32();
          break;
        }
        case 64: {
          ClosePopUp = input.ReadBool();
          break;
        }
      }
    }
  }

}

public sealed partial class CSSkillSelectTargetSHow : pb::IMessage<CSSkillSelectTargetSHow>
{
  /// <summary>
  /// Same parser pattern as SCSpeakNotice: each parse fills a fresh empty instance.
  /// </summary>
  private static readonly pb::MessageParser<CSSkillSelectTargetSHow> _parser = new pb::MessageParser<CSSkillSelectTargetSHow>(() => new CSSkillSelectTargetSHow());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<CSSkillSelectTargetSHow> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::Reflection.MessageDescriptor Descriptor {
    // Looked up by position 41 in GamePlayReflection's message list.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[41]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CSSkillSelectTargetSHow() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CSSkillSelectTargetSHow(CSSkillSelectTargetSHow other) : this() {
    seatID_ = other.seatID_;
    skiilId_ = other.skiilId_;
    // The target list is cloned, so adding to or clearing the copy's list leaves the original's
    // list alone.
    targetSeatID_ = other.targetSeatID_.Clone();
    param_ = other.param_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CSSkillSelectTargetSHow Clone() {
    return new CSSkillSelectTargetSHow(this);
  }

  /// <summary>Field number for the "SeatID" field.</summary>
  public const int SeatIDFieldNumber = 1;
  private int seatID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SeatID {
    get { return seatID_; }
    set {
      seatID_ = value;
    }
  }

  /// <summary>Field number for the "SkiilId" field.</summary>
  public const int SkiilIdFieldNumber = 2;
  private int skiilId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SkiilId {
    get { return skiilId_; }
    set {
      skiilId_ = value;
    }
  }

  /// <summary>Field number for the "TargetSeatID" field.</summary>
  public const int TargetSeatIDFieldNumber = 3;
  /// <summary>
  /// Codec for tag 26, which is field 3 with wire type 2: the packed form, where all target IDs
  /// share one length-prefixed block.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_targetSeatID_codec
      = pb::FieldCodec.ForInt32(26);
  /// <summary>
  /// Readonly with no setter, so callers add or clear entries in place instead of replacing the
  /// list.
  /// </summary>
  private readonly pbc::RepeatedField<int> targetSeatID_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> TargetSeatID {
    get { return targetSeatID_; }
  }

  /// <summary>Field number for the "Param" field.</summary>
  public const int ParamFieldNumber = 4;
  /// <summary>
  /// Starts as the empty string and never holds null, which lets the methods below read
  /// Param.Length without a check.
  /// </summary>
  private string param_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Param {
    get { return param_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, which keeps the non-null rule for
      // param_.
      param_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as CSSkillSelectTargetSHow);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(CSSkillSelectTargetSHow other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (SeatID != other.SeatID) return false;
    if (SkiilId != other.SkiilId) return false;
    // The lists must hold the same IDs in the same order to be equal.
    if(!targetSeatID_.Equals(other.targetSeatID_)) return false;
    if (Param != other.Param) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (SeatID != 0) hash ^= SeatID.GetHashCode();
    if (SkiilId != 0) hash ^= SkiilId.GetHashCode();
    // The list's hash is always mixed in, even when the list is empty.
    hash ^= targetSeatID_.GetHashCode();
    if (Param.Length != 0) hash ^= Param.GetHashCode();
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
    if (SeatID != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(SeatID);
    }
    if (SkiilId != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(SkiilId);
    }
    // The list writes itself through the packed codec, and an empty list writes nothing. For
    // example, targets [2, 5] produce tag 26, length 2, then bytes 2 and 5, for 4 bytes in all.
    targetSeatID_.WriteTo(output, _repeated_targetSeatID_codec);
    // Tag 34 is field 4 with wire type 2: the string is written as a length prefix followed by its
    // UTF-8 bytes, and an empty string is skipped.
    if (Param.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(Param);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (SeatID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SeatID);
    }
    if (SkiilId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkiilId);
    }
    size += targetSeatID_.CalculateSize(_repeated_targetSeatID_codec);
    if (Param.Length != 0) {
      // ComputeStringSize counts both the length prefix and the UTF-8 bytes, so non-ASCII text
      // takes more bytes than it has characters.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Param);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(CSSkillSelectTargetSHow other) {
    if (other == null) {
      return;
    }
    if (other.SeatID != 0) {
      SeatID = other.SeatID;
    }
    if (other.SkiilId != 0) {
      SkiilId = other.SkiilId;
    }
    // The other message's targets are appended rather than replacing these, so merging the same
    // message twice repeats its IDs.
    targetSeatID_.Add(other.targetSeatID_);
    if (other.Param.Length != 0) {
      Param = other.Param;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          SeatID = input.ReadInt32();
          break;
        }
        case 16: {
          SkiilId = input.ReadInt32();
          break;
        }
        // Both the packed form (26) and the unpacked form (24, one varint per ID) are accepted,
        // and AddEntriesFrom appends the entries from either.
        case 26:
        case 24: {
          targetSeatID_.AddEntriesFrom(input, _repeated_targetSeatID_codec);
          break;
        }
        case 34: {
          Param = input.ReadString();
          break;
        }
      }
    }
  }

}

public sealed partial class SCSkillSelectTargetSHow : pb::IMessage<SCSkillSelectTargetSHow>
{
  private static readonly pb::MessageParser<SCSkillSelectTargetSHow> _parser = new pb::MessageParser<SCSkillSelectTargetSHow>(() => new SCSkillSelectTargetSHow());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SCSkillSelectTargetSHow> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::Reflection.MessageDescriptor Descriptor {
    // Looked up by position 42 in GamePlayReflection's message list.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[42]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCSkillSelectTargetSHow() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCSkillSelectTargetSHow(SCSkillSelectTargetSHow other) : this() {
    // The copy gets its own list, so adding or removing entries in it leaves the original's list
    // alone.
    selectSHow_ = other.selectSHow_.Clone();
    selectType_ = other.selectType_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCSkillSelectTargetSHow Clone() {
    return new SCSkillSelectTargetSHow(this);
  }

  /// <summary>Field number for the "SelectSHow" field.</summary>
  public const int SelectSHowFieldNumber = 1;
  /// <summary>
  /// Codec for tag 10, which is field 1 with wire type 2. Message elements are never packed, so
  /// each SkillSelectSHow is written as its own length-prefixed record and decoded with
  /// SkillSelectSHow.Parser.
  /// </summary>
  private static readonly pb::FieldCodec<global::SkillSelectSHow> _repeated_selectSHow_codec
      = pb::FieldCodec.ForMessage(10, global::SkillSelectSHow.Parser);
  private readonly pbc::RepeatedField<global::SkillSelectSHow> selectSHow_ = new pbc::RepeatedField<global::SkillSelectSHow>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::SkillSelectSHow> SelectSHow {
    get { return selectSHow_; }
  }

  /// <summary>Field number for the "SelectType" field.</summary>
  public const int SelectTypeFieldNumber = 2;
  private int selectType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SelectType {
    get { return selectType_; }
    set {
      selectType_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SCSkillSelectTargetSHow);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCSkillSelectTargetSHow other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares the lists element by element, in order, using SkillSelectSHow.Equals.
    if(!selectSHow_.Equals(other.selectSHow_)) return false;
    if (SelectType != other.SelectType) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    hash ^= selectSHow_.GetHashCode();
    if (SelectType != 0) hash ^= SelectType.GetHashCode();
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
    // The list comes first because it is field 1. Each element is written as tag 10, its size from
    // its own CalculateSize, then its bytes.
    selectSHow_.WriteTo(output, _repeated_selectSHow_codec);
    if (SelectType != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(SelectType);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // For example, one element whose CalculateSize is 4 adds 1 tag byte, 1 length byte and 4 data
    // bytes, 6 bytes in all.
    size += selectSHow_.CalculateSize(_repeated_selectSHow_codec);
    if (SelectType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SelectType);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCSkillSelectTargetSHow other) {
    if (other == null) {
      return;
    }
    // The other message's elements are appended after the existing ones, not merged into them.
    selectSHow_.Add(other.selectSHow_);
    if (other.SelectType != 0) {
      SelectType = other.SelectType;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // Each occurrence of tag 10 reads one nested SkillSelectSHow and adds it to the list.
        case 10: {
          selectSHow_.AddEntriesFrom(input, _repeated_selectSHow_codec);
          break;
        }
        case 16: {
          SelectType = input.ReadInt32();
          break;
        }
      }
    }
  }

}

public sealed partial class SkillSelectSHow : pb::IMessage<SkillSelectSHow>
{
  private static readonly pb::MessageParser<SkillSelectSHow> _parser = new pb::MessageParser<SkillSelectSHow>(() => new SkillSelectSHow());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SkillSelectSHow> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::Reflection.MessageDescriptor Descriptor {
    // Looked up by position 43 in GamePlayReflection's message list.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[43]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SkillSelectSHow() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SkillSelectSHow(SkillSelectSHow other) : this() {
    seatID_ = other.seatID_;
    // The copy gets its own list of cast seat IDs.
    castSeatID_ = other.castSeatID_.Clone();
    skiilId_ = other.skiilId_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SkillSelectSHow Clone() {
    return new SkillSelectSHow(this);
  }

  /// <summary>Field number for the "SeatID" field.</summary>
  public const int SeatIDFieldNumber = 1;
  private int seatID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SeatID {
    get { return seatID_; }
    set {
      seatID_ = value;
    }
  }

  /// <summary>Field number for the "CastSeatID" field.</summary>
  public const int CastSeatIDFieldNumber = 2;
  /// <summary>
  /// Codec for tag 18, which is field 2 with wire type 2: the packed form of the int list.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_castSeatID_codec
      = pb::FieldCodec.ForInt32(18);
  private readonly pbc::RepeatedField<int> castSeatID_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> CastSeatID {
    get { return castSeatID_; }
  }

  /// <summary>Field number for the "SkiilId" field.</summary>
  public const int SkiilIdFieldNumber = 3;
  private int skiilId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SkiilId {
    get { return skiilId_; }
    set {
      skiilId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SkillSelectSHow);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SkillSelectSHow other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (SeatID != other.SeatID) return false;
    // Order matters here: [1, 2] and [2, 1] compare unequal.
    if(!castSeatID_.Equals(other.castSeatID_)) return false;
    if (SkiilId != other.SkiilId) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (SeatID != 0) hash ^= SeatID.GetHashCode();
    hash ^= castSeatID_.GetHashCode();
    if (SkiilId != 0) hash ^= SkiilId.GetHashCode();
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
    if (SeatID != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(SeatID);
    }
    // Output follows field-number order (SeatID, then the packed CastSeatID block, then SkiilId),
    // and an empty list adds no bytes.
    castSeatID_.WriteTo(output, _repeated_castSeatID_codec);
    if (SkiilId != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(SkiilId);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (SeatID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SeatID);
    }
    // For example, CastSeatID [3] adds 1 tag byte, 1 length byte and 1 value byte, 3 bytes in all.
    size += castSeatID_.CalculateSize(_repeated_castSeatID_codec);
    if (SkiilId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkiilId);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SkillSelectSHow other) {
    if (other == null) {
      return;
    }
    if (other.SeatID != 0) {
      SeatID = other.SeatID;
    }
    // The other message's IDs are appended after the existing ones, keeping any duplicates.
    castSeatID_.Add(other.castSeatID_);
    if (other.SkiilId != 0) {
      SkiilId = other.SkiilId;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          SeatID = input.ReadInt32();
          break;
        }
        // Both the packed form (18) and the unpacked form (16) are accepted, and either one
        // appends to the list.
        case 18:
        case 16: {
          castSeatID_.AddEntriesFrom(input, _repeated_castSeatID_codec);
          break;
        }
        case 24: {
          SkiilId = input.ReadInt32();
          break;
        }
      }
    }
  }

}

#endregion


#endregion Designer generated code
