/*
 * Defines three protobuf message types on top of Google.Protobuf and suppresses the warnings for
 * missing XML docs, obsolete members and CLS attributes. SCStrDictionaryHintInfo wraps a single
 * optional StrDictionaryInfo as field 1. StrDictionaryInfo carries 18 fields: int, long and string
 * scalars plus repeated int and string lists. CSCouncilInfo declares no fields and only keeps
 * unknown ones. Each type is parsed by its static Parser, which creates an empty instance and
 * fills it through MergeFrom(CodedInputStream). Each is written by WriteTo, whose byte count
 * CalculateSize must reproduce exactly, because outer messages use it as a length prefix.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// Envelope message whose only payload is an optional StrDictionaryInfo. A null Info means field 1
/// is absent on the wire.
/// </summary>
public sealed class SCStrDictionaryHintInfo : pb::IMessage<SCStrDictionaryHintInfo>
{
  /// <summary>
  /// Collects tags the MergeFrom switch does not recognise so they are written back unchanged by
  /// WriteTo. It stays null until the first unknown field arrives, and it takes part in Equals,
  /// GetHashCode and CalculateSize.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SCStrDictionaryHintInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // The descriptor is looked up by position 56 in GamePlayReflection's message list, so this
    // index has to stay in step with the order of that list.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[56]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCStrDictionaryHintInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCStrDictionaryHintInfo(SCStrDictionaryHintInfo other) : this() {
    // Info is cloned rather than shared, so editing the copy's nested message cannot change the
    // source. A null Info stays null.
    info_ = other.info_ != null ? other.info_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCStrDictionaryHintInfo Clone() {
    return new SCStrDictionaryHintInfo(this);
  }

  public const int InfoFieldNumber = 1;
  private global::StrDictionaryInfo info_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::StrDictionaryInfo Info {
    get { return info_; }
    // Assigning null is allowed and clears the field; WriteTo and CalculateSize then skip it.
    set
    {
      info_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SCStrDictionaryHintInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCStrDictionaryHintInfo other)
  {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals copes with null on either side and otherwise defers to
    // StrDictionaryInfo.Equals, so nested messages compare by value, not by reference.
    if (!object.Equals(Info, other.Info)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // An absent Info adds nothing, so an instance with no Info and no unknown fields hashes to 1.
    if (info_ != null) hash ^= Info.GetHashCode();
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
    if (info_ != null) {
      // Tag 10 is field 1 shifted left by three bits with wire type 2 (length-delimited);
      // WriteMessage then writes the nested size as a varint followed by its bytes.
      output.WriteRawTag(10);
      output.WriteMessage(Info);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (info_ != null) {
      // One byte for tag 10, plus ComputeMessageSize, which covers both the length varint and the
      // nested body; this must match what WriteTo emits.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Info);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCStrDictionaryHintInfo other) {
    // Merging from null is a no-op rather than an error.
    if (other == null) {
      return;
    }
    // The nested message is merged, not replaced: fields that are default in other.Info leave this
    // Info's values alone, and its repeated lists are appended.
    if (other.info_ != null) {
      if (info_ == null) {
        // Info is created on demand so that merging into an empty envelope still yields a copy of
        // the source contents.
        Info = new global::StrDictionaryInfo();
      }
      Info.MergeFrom(other.Info);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
    // loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag other than 10 is kept in _unknownFields instead of being dropped, so relaying
          // a message parsed here loses nothing.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          if (info_ == null) {
            Info = new global::StrDictionaryInfo();
          }
          // ReadMessage merges into the existing Info, so a stream that repeats field 1 combines
          // the occurrences instead of keeping only the last.
          input.ReadMessage(Info);
          break;
        }
      }
    }
  }

  /// <summary>
  /// The factory yields a fresh empty instance for each parse; the parser then drives
  /// MergeFrom(CodedInputStream) on it.
  /// </summary>
  private static readonly pb::MessageParser<SCStrDictionaryHintInfo> _parser = new pb::MessageParser<SCStrDictionaryHintInfo>(() => new SCStrDictionaryHintInfo());

}

/// <summary>
/// Flat record of 18 fields. Scalars and strings follow proto3 rules: zero or "" counts as unset,
/// is never written and never overwrites on merge. The eight repeated lists are read-only
/// references that callers fill in place.
/// </summary>
public sealed class StrDictionaryInfo : pb::IMessage<StrDictionaryInfo>
{
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<StrDictionaryInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::GamePlayReflection.Descriptor.MessageTypes[57]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public StrDictionaryInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public StrDictionaryInfo(StrDictionaryInfo other) : this() {
    // Scalars and strings are copied by assignment; each repeated list is cloned so the two
    // instances never share a list.
    actSeatId_ = other.actSeatId_;
    actorName_ = other.actorName_;
    aimSeatId_ = other.aimSeatId_;
    aimCamp_ = other.aimCamp_;
    showTime_ = other.showTime_;
    strSn_ = other.strSn_;
    endTime_ = other.endTime_;
    outSeatID_ = other.outSeatID_.Clone();
    actorRoleName_ = other.actorRoleName_.Clone();
    strType_ = other.strType_;
    boardName_ = other.boardName_;
    dayNum_ = other.dayNum_;
    policeSeatID_ = other.policeSeatID_.Clone();
    showType_ = other.showType_;
    roleIds_ = other.roleIds_.Clone();
    aimSeatsId_ = other.aimSeatsId_.Clone();
    aimCamps_ = other.aimCamps_.Clone();
    showRoleName_ = other.showRoleName_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public StrDictionaryInfo Clone() {
    return new StrDictionaryInfo(this);
  }

  /// <summary>Field number for the "ActSeatId" field.</summary>
  public const int ActSeatIdFieldNumber = 1;
  /// <summary>
  /// Plain proto3 int32: 0 is both the default and "not present", so a real value of 0 cannot be
  /// told apart from an absent one.
  /// </summary>
  private int actSeatId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ActSeatId {
    get { return actSeatId_; }
    set
    {
      actSeatId_ = value;
    }
  }

  /// <summary>Field number for the "ActorName" field.</summary>
  public const int ActorNameFieldNumber = 2;
  private string actorName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ActorName
  {
    get { return actorName_; }
    set
    {
      // CheckNotNull throws ArgumentNullException on null, so ActorName is never null;
      // GetHashCode, WriteTo and CalculateSize call ActorName.Length on that basis.
      actorName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "AimSeatId" field.</summary>
  public const int AimSeatIdFieldNumber = 3;
  private int aimSeatId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AimSeatId {
    get { return aimSeatId_; }
    set
    {
      aimSeatId_ = value;
    }
  }

  /// <summary>Field number for the "AimCamp" field.</summary>
  public const int AimCampFieldNumber = 4;
  private int aimCamp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AimCamp {
    get { return aimCamp_; }
    set
    {
      aimCamp_ = value;
    }
  }

  /// <summary>Field number for the "ShowTime" field.</summary>
  public const int ShowTimeFieldNumber = 5;
  private int showTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ShowTime {
    get { return showTime_; }
    set
    {
      showTime_ = value;
    }
  }

  /// <summary>Field number for the "StrSn" field.</summary>
  public const int StrSnFieldNumber = 6;
  private int strSn_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int StrSn {
    get { return strSn_; }
    set
    {
      strSn_ = value;
    }
  }

  /// <summary>Field number for the "EndTime" field.</summary>
  public const int EndTimeFieldNumber = 7;
  private long endTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long EndTime {
    get { return endTime_; }
    set
    {
      endTime_ = value;
    }
  }

  /// <summary>Field number for the "OutSeatID" field.</summary>
  public const int OutSeatIDFieldNumber = 8;
  private static readonly pb::FieldCodec<int> _repeated_outSeatID_codec
      = pb::FieldCodec.ForInt32(66);
  /// <summary>
  /// Readonly, so callers change the contents through the OutSeatID getter but can never replace or
  /// null the list itself.
  /// </summary>
  private readonly pbc::RepeatedField<int> outSeatID_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> OutSeatID {
    get { return outSeatID_; }
  }

  /// <summary>Field number for the "ActorRoleName" field.</summary>
  public const int ActorRoleNameFieldNumber = 9;
  private static readonly pb::FieldCodec<string> _repeated_actorRoleName_codec
      = pb::FieldCodec.ForString(74);
  private readonly pbc::RepeatedField<string> actorRoleName_ = new pbc::RepeatedField<string>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<string> ActorRoleName {
    get { return actorRoleName_; }
  }

  /// <summary>Field number for the "StrType" field.</summary>
  public const int StrTypeFieldNumber = 10;
  /// <summary>
  /// Stored as a 64-bit varint under tag 80 ((10 &lt;&lt; 3) | 0) when nonzero.
  /// </summary>
  private long strType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long StrType {
    get { return strType_; }
    set
    {
      strType_ = value;
    }
  }

  /// <summary>Field number for the "BoardName" field.</summary>
  public const int BoardNameFieldNumber = 11;
  private string boardName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string BoardName
  {
    get { return boardName_; }
    set
    {
      // Same null guard as ActorName, so BoardName.Length is always safe to read.
      boardName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "DayNum" field.</summary>
  public const int DayNumFieldNumber = 12;
  private int dayNum_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int DayNum {
    get { return dayNum_; }
    set
    {
      dayNum_ = value;
    }
  }

  /// <summary>Field number for the "PoliceSeatID" field.</summary>
  public const int PoliceSeatIDFieldNumber = 13;
  private static readonly pb::FieldCodec<int> _repeated_policeSeatID_codec
      = pb::FieldCodec.ForInt32(106);
  private readonly pbc::RepeatedField<int> policeSeatID_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> PoliceSeatID {
    get { return policeSeatID_; }
  }

  /// <summary>Field number for the "ShowType" field.</summary>
  public const int ShowTypeFieldNumber = 14;
  private int showType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ShowType {
    get { return showType_; }
    set
    {
      showType_ = value;
    }
  }

  /// <summary>Field number for the "RoleIds" field.</summary>
  public const int RoleIdsFieldNumber = 15;
  private static readonly pb::FieldCodec<int> _repeated_roleIds_codec
      = pb::FieldCodec.ForInt32(122);
  private readonly pbc::RepeatedField<int> roleIds_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> RoleIds {
    get { return roleIds_; }
  }

  /// <summary>Field number for the "AimSeatsId" field.</summary>
  public const int AimSeatsIdFieldNumber = 16;
  private static readonly pb::FieldCodec<int> _repeated_aimSeatsId_codec
      = pb::FieldCodec.ForInt32(130);
  private readonly pbc::RepeatedField<int> aimSeatsId_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> AimSeatsId {
    get { return aimSeatsId_; }
  }

  /// <summary>Field number for the "AimCamps" field.</summary>
  public const int AimCampsFieldNumber = 17;
  private static readonly pb::FieldCodec<int> _repeated_aimCamps_codec
      = pb::FieldCodec.ForInt32(138);
  private readonly pbc::RepeatedField<int> aimCamps_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> AimCamps {
    get { return aimCamps_; }
  }

  /// <summary>Field number for the "ShowRoleName" field.</summary>
  public const int ShowRoleNameFieldNumber = 18;
  private static readonly pb::FieldCodec<string> _repeated_showRoleName_codec
      = pb::FieldCodec.ForString(146);
  private readonly pbc::RepeatedField<string> showRoleName_ = new pbc::RepeatedField<string>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<string> ShowRoleName {
    get { return showRoleName_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as StrDictionaryInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(StrDictionaryInfo other)
  {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared in field-number order and the first difference returns false.
    if (ActSeatId != other.ActSeatId) return false;
    // String inequality here is an ordinal value comparison, so case differences count.
    if (ActorName != other.ActorName) return false;
    if (AimSeatId != other.AimSeatId) return false;
    if (AimCamp != other.AimCamp) return false;
    if (ShowTime != other.ShowTime) return false;
    if (StrSn != other.StrSn) return false;
    if (EndTime != other.EndTime) return false;
    // RepeatedField.Equals compares element by element, so the same values in a different order
    // are unequal.
    if(!outSeatID_.Equals(other.outSeatID_)) return false;
    if(!actorRoleName_.Equals(other.actorRoleName_)) return false;
    if (StrType != other.StrType) return false;
    if (BoardName != other.BoardName) return false;
    if (DayNum != other.DayNum) return false;
    if(!policeSeatID_.Equals(other.policeSeatID_)) return false;
    if (ShowType != other.ShowType) return false;
    if(!roleIds_.Equals(other.roleIds_)) return false;
    if(!aimSeatsId_.Equals(other.aimSeatsId_)) return false;
    if(!aimCamps_.Equals(other.aimCamps_)) return false;
    if(!showRoleName_.Equals(other.showRoleName_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Default scalars and empty strings are skipped, so an unset field and an explicit 0 or ""
    // hash the same, which agrees with Equals.
    if (ActSeatId != 0) hash ^= ActSeatId.GetHashCode();
    if (ActorName.Length != 0) hash ^= ActorName.GetHashCode();
    if (AimSeatId != 0) hash ^= AimSeatId.GetHashCode();
    if (AimCamp != 0) hash ^= AimCamp.GetHashCode();
    if (ShowTime != 0) hash ^= ShowTime.GetHashCode();
    if (StrSn != 0) hash ^= StrSn.GetHashCode();
    if (EndTime != 0L) hash ^= EndTime.GetHashCode();
    // Repeated fields are always mixed in; an empty list still contributes its own hash value.
    hash ^= outSeatID_.GetHashCode();
    hash ^= actorRoleName_.GetHashCode();
    if (StrType != 0L) hash ^= StrType.GetHashCode();
    if (BoardName.Length != 0) hash ^= BoardName.GetHashCode();
    if (DayNum != 0) hash ^= DayNum.GetHashCode();
    hash ^= policeSeatID_.GetHashCode();
    if (ShowType != 0) hash ^= ShowType.GetHashCode();
    hash ^= roleIds_.GetHashCode();
    hash ^= aimSeatsId_.GetHashCode();
    hash ^= aimCamps_.GetHashCode();
    hash ^= showRoleName_.GetHashCode();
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
    // Fields are written in ascending field-number order, and only non-default scalars are
    // written.
    if (ActSeatId != 0) {
      // Tag 8 is (1 << 3) | 0, a varint.
      output.WriteRawTag(8);
      output.WriteInt32(ActSeatId);
    }
    if (ActorName.Length != 0) {
      // Tag 18 is (2 << 3) | 2: a length-prefixed UTF-8 string.
      output.WriteRawTag(18);
      output.WriteString(ActorName);
    }
    if (AimSeatId != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(AimSeatId);
    }
    if (AimCamp != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(AimCamp);
    }
    if (ShowTime != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(ShowTime);
    }
    if (StrSn != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(StrSn);
    }
    if (EndTime != 0L) {
      output.WriteRawTag(56);
      // Tag 56 is (7 << 3) | 0; EndTime is written as a 64-bit varint.
      output.WriteInt64(EndTime);
    }
    // RepeatedField.WriteTo emits nothing for an empty list; otherwise it writes tag 66, the byte
    // length, and then the values.
    outSeatID_.WriteTo(output, _repeated_outSeatID_codec);
    actorRoleName_.WriteTo(output, _repeated_actorRoleName_codec);
    if (StrType != 0L) {
      // Tag 80 is (10 << 3) | 0.
      output.WriteRawTag(80);
      output.WriteInt64(StrType);
    }
    if (BoardName.Length != 0) {
      // Tag 90 is (11 << 3) | 2.
      output.WriteRawTag(90);
      output.WriteString(BoardName);
    }
    if (DayNum != 0) {
      // Tag 96 is (12 << 3) | 0.
      output.WriteRawTag(96);
      output.WriteInt32(DayNum);
    }
    policeSeatID_.WriteTo(output, _repeated_policeSeatID_codec);
    if (ShowType != 0) {
      // Tag 112 is (14 << 3) | 0, still a one-byte tag.
      output.WriteRawTag(112);
      output.WriteInt32(ShowType);
    }
    roleIds_.WriteTo(output, _repeated_roleIds_codec);
    aimSeatsId_.WriteTo(output, _repeated_aimSeatsId_codec);
    aimCamps_.WriteTo(output, _repeated_aimCamps_codec);
    // Unknown fields follow the known ones, so their relative position is not preserved.
    showRoleName_.WriteTo(output, _repeated_showRoleName_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Mirrors WriteTo branch for branch. If a field is added to or removed from one method and not
    // the other, the length prefixes written by enclosing messages become wrong.
    int size = 0;
    if (ActSeatId != 0) {
      // One tag byte plus the varint size. For example, ActSeatId 5 costs 1 + 1 = 2 bytes, and a
      // negative int32 is sign-extended to 10 varint bytes, giving 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActSeatId);
    }
    if (ActorName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ActorName);
    }
    if (AimSeatId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AimSeatId);
    }
    if (AimCamp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AimCamp);
    }
    if (ShowTime != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShowTime);
    }
    if (StrSn != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(StrSn);
    }
    if (EndTime != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
    }
    // The codec's size includes the tag, the packed length prefix and every element; it is 0 for
    // an empty list.
    size += outSeatID_.CalculateSize(_repeated_outSeatID_codec);
    size += actorRoleName_.CalculateSize(_repeated_actorRoleName_codec);
    if (StrType != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(StrType);
    }
    if (BoardName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(BoardName);
    }
    if (DayNum != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(DayNum);
    }
    size += policeSeatID_.CalculateSize(_repeated_policeSeatID_codec);
    if (ShowType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShowType);
    }
    size += roleIds_.CalculateSize(_repeated_roleIds_codec);
    size += aimSeatsId_.CalculateSize(_repeated_aimSeatsId_codec);
    size += aimCamps_.CalculateSize(_repeated_aimCamps_codec);
    size += showRoleName_.CalculateSize(_repeated_showRoleName_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(StrDictionaryInfo other) {
    // A null source leaves this instance untouched.
    if (other == null) {
      return;
    }
    // Only non-default values overwrite. If this.ActSeatId is 3 and other.ActSeatId is 0, the
    // result stays 3; merging cannot reset a field to 0.
    if (other.ActSeatId != 0) {
      ActSeatId = other.ActSeatId;
    }
    if (other.ActorName.Length != 0) {
      ActorName = other.ActorName;
    }
    if (other.AimSeatId != 0) {
      AimSeatId = other.AimSeatId;
    }
    if (other.AimCamp != 0) {
      AimCamp = other.AimCamp;
    }
    if (other.ShowTime != 0) {
      ShowTime = other.ShowTime;
    }
    if (other.StrSn != 0) {
      StrSn = other.StrSn;
    }
    if (other.EndTime != 0L) {
      EndTime = other.EndTime;
    }
    // Repeated fields are appended, not replaced, and duplicates are kept. For example, [1, 2]
    // merged with [2] gives [1, 2, 2].
    outSeatID_.Add(other.outSeatID_);
    actorRoleName_.Add(other.actorRoleName_);
    if (other.StrType != 0L) {
      StrType = other.StrType;
    }
    if (other.BoardName.Length != 0) {
      BoardName = other.BoardName;
    }
    if (other.DayNum != 0) {
      DayNum = other.DayNum;
    }
    policeSeatID_.Add(other.policeSeatID_);
    if (other.ShowType != 0) {
      ShowType = other.ShowType;
    }
    roleIds_.Add(other.roleIds_);
    aimSeatsId_.Add(other.aimSeatsId_);
    aimCamps_.Add(other.aimCamps_);
    showRoleName_.Add(other.showRoleName_);
    // Unknown fields from both sides are combined rather than one replacing the other.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads tag by tag until ReadTag returns 0; a scalar seen twice keeps its last value.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          ActSeatId = input.ReadInt32();
          break;
        }
        case 18: {
          ActorName = input.ReadString();
          break;
        }
        case 24: {
          AimSeatId = input.ReadInt32();
          break;
        }
        case 32: {
          AimCamp = input.ReadInt32();
          break;
        }
        case 40: {
          ShowTime = input.ReadInt32();
          break;
        }
        case 48: {
          StrSn = input.ReadInt32();
          break;
        }
        case 56: {
          EndTime = input.ReadInt64();
          break;
        }
        // Both the packed tag 66 and the unpacked tag 64 ((8 << 3) | 0) are accepted, and
        // AddEntriesFrom handles either form, so lists written either way parse. Values are
        // appended to whatever the list already holds.
        case 66:
        case 64: {
          outSeatID_.AddEntriesFrom(input, _repeated_outSeatID_codec);
          break;
        }
        // Only tag 74 is handled, since strings have no packed form.
        case 74: {
          actorRoleName_.AddEntriesFrom(input, _repeated_actorRoleName_codec);
          break;
        }
        case 80: {
          StrType = input.ReadInt64();
          break;
        }
        case 90: {
          BoardName = input.ReadString();
          break;
        }
        case 96: {
          DayNum = input.ReadInt32();
          break;
        }
        // Packed 106 and unpacked 104 both feed PoliceSeatID.
        case 106:
        case 104: {
          policeSeatID_.AddEntriesFrom(input, _repeated_policeSeatID_codec);
          break;
        }
        case 112: {
          ShowType = input.ReadInt32();
          break;
        }
        // Packed 122 and unpacked 120 both feed RoleIds.
        case 122:
        case 120: {
          roleIds_.AddEntriesFrom(input, _repeated_roleIds_codec);
          break;
        }
        // Packed 130 and unpacked 128 both feed AimSeatsId; both are two-byte tags.
        case 130:
        case 128: {
          aimSeatsId_.AddEntriesFrom(input, _repeated_aimSeatsId_codec);
          break;
        }
        // Packed 138 and unpacked 136 both feed AimCamps.
        case 138:
        case 136: {
          aimCamps_.AddEntriesFrom(input, _repeated_aimCamps_codec);
          break;
        }
        // ShowRoleName accepts only tag 146; each occurrence appends one string.
        case 146: {
          showRoleName_.AddEntriesFrom(input, _repeated_showRoleName_codec);
          break;
        }
      }
    }
  }

  /// <summary>
  /// Shared parser that builds an empty StrDictionaryInfo and fills it from the stream.
  /// </summary>
  private static readonly pb::MessageParser<StrDictionaryInfo> _parser = new pb::MessageParser<StrDictionaryInfo>(() => new StrDictionaryInfo());

}

/// <summary>
/// Message with no declared fields. An empty instance serialises to zero bytes, and anything read
/// into it ends up in _unknownFields.
/// </summary>
public sealed class CSCouncilInfo : pb::IMessage<CSCouncilInfo>
{
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<CSCouncilInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looked up at position 58 in the same descriptor list, right after StrDictionaryInfo.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[58]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CSCouncilInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CSCouncilInfo(CSCouncilInfo other) : this() {
    // Unknown fields are the only state, so copying them is the whole copy.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CSCouncilInfo Clone() {
    return new CSCouncilInfo(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as CSCouncilInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(CSCouncilInfo other)
  {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Two instances without unknown fields compare equal, because Equals(null, null) is true.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // An instance without unknown fields always hashes to 1.
    int hash = 1;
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
    // With no unknown fields nothing is written, which gives an empty payload.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Returns 0 unless unknown fields were read in, matching WriteTo.
    int size = 0;
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(CSCouncilInfo other) {
    if (other == null) {
      return;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // The switch has only a default case, so every tag read is kept as an unknown field.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
      }
    }
  }

  /// <summary>
  /// Parser for CSCouncilInfo; parsing an empty input yields an instance equal to a new one.
  /// </summary>
  private static readonly pb::MessageParser<CSCouncilInfo> _parser = new pb::MessageParser<CSCouncilInfo>(() => new CSCouncilInfo());

}

#endregion


#endregion Designer generated code
