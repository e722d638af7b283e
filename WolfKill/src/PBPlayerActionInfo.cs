/*
 * Holds one player's action state as a protobuf message and converts it to and from the protobuf
 * binary wire format through the Google.Protobuf runtime. Callers either build an instance and set
 * its properties, or parse bytes through Parser, which starts from an empty instance and fills it
 * with MergeFrom(CodedInputStream). Serializing uses CalculateSize and WriteTo, which walk the
 * same fields under the same presence checks so the computed length matches the bytes written.
 * Scalars and strings at their default value are left off the wire, sub-messages are written only
 * when non-null, and tags the reader does not recognise are kept in _unknownFields so they survive
 * a parse-and-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public sealed class PBPlayerActionInfo : pb::IMessage<PBPlayerActionInfo> {
  /// <summary>
  /// The factory gives the parser a fresh empty message for each parse, which MergeFrom then fills,
  /// so parsed instances never share state.
  /// </summary>
  private static readonly pb::MessageParser<PBPlayerActionInfo> _parser = new pb::MessageParser<PBPlayerActionInfo>(() => new PBPlayerActionInfo());
  /// <summary>
  /// Stays null until an unrecognised tag is read or merged in, so every use below checks for null
  /// first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PBPlayerActionInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // The descriptor is looked up by position in PlatformReflection's message list, so this index
    // depends on the order of that list.
    get { return global::PlatformReflection.Descriptor.MessageTypes[47]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBPlayerActionInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBPlayerActionInfo(PBPlayerActionInfo other) : this() {
    // Repeated fields and sub-messages are cloned so the copy gets its own containers, and edits
    // to the copy's lists or nested messages do not reach the original; strings are immutable and
    // can be shared.
    roleIds_ = other.roleIds_.Clone();
    remainActionTime_ = other.remainActionTime_;
    action_ = other.action_;
    seatNo_ = other.seatNo_;
    chosenSeatInfos_ = other.chosenSeatInfos_.Clone();
    // A null sub-message stays null in the copy rather than becoming an empty instance, which
    // keeps Equals and WriteTo treating it as absent.
    actionType_ = other.actionType_ != null ? other.actionType_.Clone() : null;
    overtimeInfo_ = other.overtimeInfo_ != null ? other.overtimeInfo_.Clone() : null;
    selectedSeatInfos_ = other.selectedSeatInfos_.Clone();
    ownRoleIds_ = other.ownRoleIds_.Clone();
    businessmanActionInfo_ = other.businessmanActionInfo_ != null ? other.businessmanActionInfo_.Clone() : null;
    astrologistActionInfo_ = other.astrologistActionInfo_ != null ? other.astrologistActionInfo_.Clone() : null;
    luckyAction_ = other.luckyAction_;
    enhanceAction_ = other.enhanceAction_;
    weakenAction_ = other.weakenAction_;
    freeWheat_ = other.freeWheat_;
    sealAction_ = other.sealAction_;
    magicSpine_ = other.magicSpine_;
    canSnipeRoleArr_ = other.canSnipeRoleArr_.Clone();
    snipeRole_ = other.snipeRole_;
    gunCount_ = other.gunCount_;
    timestamp_ = other.timestamp_;
    schedulerKey_ = other.schedulerKey_;
    // Unknown fields are copied too, so a cloned message writes back the same extra bytes as the
    // source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBPlayerActionInfo Clone() {
    return new PBPlayerActionInfo(this);
  }

  /// <summary>Field number for the "RoleIds" field.</summary>
  public const int RoleIdsFieldNumber = 1;
  /// <summary>
  /// Tag 10 is field 1 with wire type 2 (1 &lt;&lt; 3 | 2), so RoleIds is written in packed form as
  /// one length-prefixed block of varints.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_roleIds_codec
      = pb::FieldCodec.ForInt32(10);
  /// <summary>
  /// The list is readonly and never replaced; callers change RoleIds by adding to or clearing the
  /// returned collection, and there is no setter.
  /// </summary>
  private readonly pbc::RepeatedField<int> roleIds_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> RoleIds {
    get { return roleIds_; }
  }

  /// <summary>Field number for the "RemainActionTime" field.</summary>
  public const int RemainActionTimeFieldNumber = 2;
  private int remainActionTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RemainActionTime {
    get { return remainActionTime_; }
    set {
      remainActionTime_ = value;
    }
  }

  /// <summary>Field number for the "Action" field.</summary>
  public const int ActionFieldNumber = 3;
  private bool action_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Action {
    get { return action_; }
    set {
      action_ = value;
    }
  }

  /// <summary>Field number for the "SeatNo" field.</summary>
  public const int SeatNoFieldNumber = 4;
  private int seatNo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SeatNo {
    get { return seatNo_; }
    set {
      seatNo_ = value;
    }
  }

  /// <summary>Field number for the "ChosenSeatInfos" field.</summary>
  public const int ChosenSeatInfosFieldNumber = 5;
  /// <summary>
  /// Tag 42 is field 5 with wire type 2 (5 &lt;&lt; 3 | 2); each entry is written as its own
  /// length-delimited sub-message.
  /// </summary>
  private static readonly pb::FieldCodec<global::PBChosenSeatInfo> _repeated_chosenSeatInfos_codec
      = pb::FieldCodec.ForMessage(42, global::PBChosenSeatInfo.Parser);
  private readonly pbc::RepeatedField<global::PBChosenSeatInfo> chosenSeatInfos_ = new pbc::RepeatedField<global::PBChosenSeatInfo>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::PBChosenSeatInfo> ChosenSeatInfos {
    get { return chosenSeatInfos_; }
  }

  /// <summary>Field number for the "ActionType" field.</summary>
  public const int ActionTypeFieldNumber = 6;
  /// <summary>
  /// Null means the field is absent: it is skipped when writing and hashing, and MergeFrom creates
  /// an instance before merging into it.
  /// </summary>
  private global::PBActionType actionType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::PBActionType ActionType {
    get { return actionType_; }
    set {
      actionType_ = value;
    }
  }

  /// <summary>Field number for the "OvertimeInfo" field.</summary>
  public const int OvertimeInfoFieldNumber = 7;
  private global::PBOvertimeInfo overtimeInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::PBOvertimeInfo OvertimeInfo {
    get { return overtimeInfo_; }
    set {
      overtimeInfo_ = value;
    }
  }

  /// <summary>Field number for the "SelectedSeatInfos" field.</summary>
  public const int SelectedSeatInfosFieldNumber = 8;
  /// <summary>
  /// Tag 66 is field 8 with wire type 2 (8 &lt;&lt; 3 | 2), one length-delimited entry per seat.
  /// </summary>
  private static readonly pb::FieldCodec<global::PBBaseSeatInfo> _repeated_selectedSeatInfos_codec
      = pb::FieldCodec.ForMessage(66, global::PBBaseSeatInfo.Parser);
  private readonly pbc::RepeatedField<global::PBBaseSeatInfo> selectedSeatInfos_ = new pbc::RepeatedField<global::PBBaseSeatInfo>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::PBBaseSeatInfo> SelectedSeatInfos {
    get { return selectedSeatInfos_; }
  }

  /// <summary>Field number for the "OwnRoleIds" field.</summary>
  public const int OwnRoleIdsFieldNumber = 9;
  /// <summary>
  /// Tag 74 is field 9 with wire type 2 (9 &lt;&lt; 3 | 2), so OwnRoleIds is also written packed.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_ownRoleIds_codec
      = pb::FieldCodec.ForInt32(74);
  private readonly pbc::RepeatedField<int> ownRoleIds_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> OwnRoleIds {
    get { return ownRoleIds_; }
  }

  /// <summary>Field number for the "BusinessmanActionInfo" field.</summary>
  public const int BusinessmanActionInfoFieldNumber = 10;
  private global::PBBusinessmanActionInfo businessmanActionInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::PBBusinessmanActionInfo BusinessmanActionInfo {
    get { return businessmanActionInfo_; }
    set {
      businessmanActionInfo_ = value;
    }
  }

  /// <summary>Field number for the "AstrologistActionInfo" field.</summary>
  public const int AstrologistActionInfoFieldNumber = 11;
  private global::PBAstrologistActionInfo astrologistActionInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::PBAstrologistActionInfo AstrologistActionInfo {
    get { return astrologistActionInfo_; }
    set {
      astrologistActionInfo_ = value;
    }
  }

  /// <summary>Field number for the "LuckyAction" field.</summary>
  public const int LuckyActionFieldNumber = 12;
  private bool luckyAction_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool LuckyAction {
    get { return luckyAction_; }
    set {
      luckyAction_ = value;
    }
  }

  /// <summary>Field number for the "EnhanceAction" field.</summary>
  public const int EnhanceActionFieldNumber = 13;
  private bool enhanceAction_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool EnhanceAction {
    get { return enhanceAction_; }
    set {
      enhanceAction_ = value;
    }
  }

  /// <summary>Field number for the "WeakenAction" field.</summary>
  public const int WeakenActionFieldNumber = 14;
  private bool weakenAction_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool WeakenAction {
    get { return weakenAction_; }
    set {
      weakenAction_ = value;
    }
  }

  /// <summary>Field number for the "FreeWheat" field.</summary>
  public const int FreeWheatFieldNumber = 15;
  private bool freeWheat_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool FreeWheat {
    get { return freeWheat_; }
    set {
      freeWheat_ = value;
    }
  }

  /// <summary>Field number for the "SealAction" field.</summary>
  public const int SealActionFieldNumber = 16;
  private bool sealAction_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool SealAction {
    get { return sealAction_; }
    set {
      sealAction_ = value;
    }
  }

  /// <summary>Field number for the "MagicSpine" field.</summary>
  public const int MagicSpineFieldNumber = 17;
  /// <summary>
  /// Starts as the empty string rather than null, so the Length checks in WriteTo, CalculateSize,
  /// GetHashCode and MergeFrom never meet a null.
  /// </summary>
  private string magicSpine_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string MagicSpine {
    get { return magicSpine_; }
    set {
      // Assigning null throws an ArgumentNullException here, which keeps the non-null rule that
      // the Length checks depend on.
      magicSpine_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "CanSnipeRoleArr" field.</summary>
  public const int CanSnipeRoleArrFieldNumber = 18;
  /// <summary>
  /// Tag 146 is field 18 with wire type 2 (18 &lt;&lt; 3 | 2); since 146 is above 127 the codec
  /// writes it as two varint bytes.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_canSnipeRoleArr_codec
      = pb::FieldCodec.ForInt32(146);
  private readonly pbc::RepeatedField<int> canSnipeRoleArr_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> CanSnipeRoleArr {
    get { return canSnipeRoleArr_; }
  }

  /// <summary>Field number for the "SnipeRole" field.</summary>
  public const int SnipeRoleFieldNumber = 19;
  private int snipeRole_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SnipeRole {
    get { return snipeRole_; }
    set {
      snipeRole_ = value;
    }
  }

  /// <summary>Field number for the "GunCount" field.</summary>
  public const int GunCountFieldNumber = 20;
  private int gunCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int GunCount {
    get { return gunCount_; }
    set {
      gunCount_ = value;
    }
  }

  /// <summary>Field number for the "Timestamp" field.</summary>
  public const int TimestampFieldNumber = 21;
  /// <summary>
  /// The only 64-bit field; it is written with WriteInt64 and sized with ComputeInt64Size, unlike
  /// the int32 fields.
  /// </summary>
  private long timestamp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long Timestamp {
    get { return timestamp_; }
    set {
      timestamp_ = value;
    }
  }

  /// <summary>Field number for the "SchedulerKey" field.</summary>
  public const int SchedulerKeyFieldNumber = 22;
  /// <summary>
  /// Same empty-string default and non-null setter rule as MagicSpine.
  /// </summary>
  private string schedulerKey_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string SchedulerKey {
    get { return schedulerKey_; }
    set {
      schedulerKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The cast yields null for objects of any other type, so the typed overload returns false for
    // them.
    return Equals(other as PBPlayerActionInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PBPlayerActionInfo other) {
    // A null argument is never equal, and the same reference is equal without comparing any
    // fields.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // RepeatedField equality compares count and elements in order, so the same role ids in a
    // different order make the messages unequal.
    if(!roleIds_.Equals(other.roleIds_)) return false;
    if (RemainActionTime != other.RemainActionTime) return false;
    if (Action != other.Action) return false;
    if (SeatNo != other.SeatNo) return false;
    if(!chosenSeatInfos_.Equals(other.chosenSeatInfos_)) return false;
    // object.Equals counts two nulls as equal and null against a set sub-message as unequal, even
    // if that sub-message is empty.
    if (!object.Equals(ActionType, other.ActionType)) return false;
    if (!object.Equals(OvertimeInfo, other.OvertimeInfo)) return false;
    if(!selectedSeatInfos_.Equals(other.selectedSeatInfos_)) return false;
    if(!ownRoleIds_.Equals(other.ownRoleIds_)) return false;
    if (!object.Equals(BusinessmanActionInfo, other.BusinessmanActionInfo)) return false;
    if (!object.Equals(AstrologistActionInfo, other.AstrologistActionInfo)) return false;
    if (LuckyAction != other.LuckyAction) return false;
    if (EnhanceAction != other.EnhanceAction) return false;
    if (WeakenAction != other.WeakenAction) return false;
    if (FreeWheat != other.FreeWheat) return false;
    if (SealAction != other.SealAction) return false;
    if (MagicSpine != other.MagicSpine) return false;
    if(!canSnipeRoleArr_.Equals(other.canSnipeRoleArr_)) return false;
    if (SnipeRole != other.SnipeRole) return false;
    if (GunCount != other.GunCount) return false;
    if (Timestamp != other.Timestamp) return false;
    if (SchedulerKey != other.SchedulerKey) return false;
    // Unknown fields take part in equality, so two messages with the same known fields can still
    // differ if one carried extra tags.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Each field's hash is combined with XOR, and defaults are skipped so an unset scalar and one
    // set to its default give the same hash, matching Equals.
    int hash = 1;
    // Repeated fields are always mixed in; an empty list contributes its own fixed hash.
    hash ^= roleIds_.GetHashCode();
    if (RemainActionTime != 0) hash ^= RemainActionTime.GetHashCode();
    if (Action != false) hash ^= Action.GetHashCode();
    if (SeatNo != 0) hash ^= SeatNo.GetHashCode();
    hash ^= chosenSeatInfos_.GetHashCode();
    // Sub-messages add to the hash only when present, mirroring the null test in Equals.
    if (actionType_ != null) hash ^= ActionType.GetHashCode();
    if (overtimeInfo_ != null) hash ^= OvertimeInfo.GetHashCode();
    hash ^= selectedSeatInfos_.GetHashCode();
    hash ^= ownRoleIds_.GetHashCode();
    if (businessmanActionInfo_ != null) hash ^= BusinessmanActionInfo.GetHashCode();
    if (astrologistActionInfo_ != null) hash ^= AstrologistActionInfo.GetHashCode();
    if (LuckyAction != false) hash ^= LuckyAction.GetHashCode();
    if (EnhanceAction != false) hash ^= EnhanceAction.GetHashCode();
    if (WeakenAction != false) hash ^= WeakenAction.GetHashCode();
    if (FreeWheat != false) hash ^= FreeWheat.GetHashCode();
    if (SealAction != false) hash ^= SealAction.GetHashCode();
    if (MagicSpine.Length != 0) hash ^= MagicSpine.GetHashCode();
    hash ^= canSnipeRoleArr_.GetHashCode();
    if (SnipeRole != 0) hash ^= SnipeRole.GetHashCode();
    if (GunCount != 0) hash ^= GunCount.GetHashCode();
    if (Timestamp != 0L) hash ^= Timestamp.GetHashCode();
    if (SchedulerKey.Length != 0) hash ^= SchedulerKey.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Gives JSON text built by the protobuf formatter for logging and debugging rather than the
    // binary form.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // An empty RoleIds list writes nothing; otherwise the codec writes tag 10, the byte length,
    // and then the packed values.
    roleIds_.WriteTo(output, _repeated_roleIds_codec);
    if (RemainActionTime != 0) {
      // 16 is field 2 with wire type 0 (2 << 3 | 0); fields 1 to 15 fit their tag into a single
      // byte.
      output.WriteRawTag(16);
      output.WriteInt32(RemainActionTime);
    }
    // Only true is written; false is the default and is left off the wire, so a reader that finds
    // no tag sees false.
    if (Action != false) {
      output.WriteRawTag(24);
      output.WriteBool(Action);
    }
    if (SeatNo != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(SeatNo);
    }
    // Repeated and singular fields are written in field-number order, which is the order a
    // protobuf writer normally uses, though readers accept any order.
    chosenSeatInfos_.WriteTo(output, _repeated_chosenSeatInfos_codec);
    if (actionType_ != null) {
      output.WriteRawTag(50);
      // WriteMessage writes the sub-message's length before its bytes, which is why CalculateSize
      // counts it with ComputeMessageSize.
      output.WriteMessage(ActionType);
    }
    if (overtimeInfo_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(OvertimeInfo);
    }
    selectedSeatInfos_.WriteTo(output, _repeated_selectedSeatInfos_codec);
    ownRoleIds_.WriteTo(output, _repeated_ownRoleIds_codec);
    if (businessmanActionInfo_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(BusinessmanActionInfo);
    }
    if (astrologistActionInfo_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(AstrologistActionInfo);
    }
    if (LuckyAction != false) {
      output.WriteRawTag(96);
      output.WriteBool(LuckyAction);
    }
    if (EnhanceAction != false) {
      output.WriteRawTag(104);
      output.WriteBool(EnhanceAction);
    }
    if (WeakenAction != false) {
      output.WriteRawTag(112);
      output.WriteBool(WeakenAction);
    }
    if (FreeWheat != false) {
      output.WriteRawTag(120);
      output.WriteBool(FreeWheat);
    }
    if (SealAction != false) {
      // Field 16 gives 16 << 3 | 0 = 128, which needs two varint bytes: 128 with the continuation
      // bit, then 1; fields 16 and above all use two-byte tags.
      output.WriteRawTag(128, 1);
      output.WriteBool(SealAction);
    }
    if (MagicSpine.Length != 0) {
      // 138 is 17 << 3 | 2, a length-delimited string, so the value is written as UTF-8 with a
      // length prefix.
      output.WriteRawTag(138, 1);
      output.WriteString(MagicSpine);
    }
    // Like RoleIds, the codec writes this list only if it has entries, using packed tag 146.
    canSnipeRoleArr_.WriteTo(output, _repeated_canSnipeRoleArr_codec);
    if (SnipeRole != 0) {
      output.WriteRawTag(152, 1);
      output.WriteInt32(SnipeRole);
    }
    if (GunCount != 0) {
      output.WriteRawTag(160, 1);
      output.WriteInt32(GunCount);
    }
    if (Timestamp != 0L) {
      output.WriteRawTag(168, 1);
      output.WriteInt64(Timestamp);
    }
    if (SchedulerKey.Length != 0) {
      output.WriteRawTag(178, 1);
      // 178 is 22 << 3 | 2, the two-byte tag for the SchedulerKey string.
      output.WriteString(SchedulerKey);
    }
    // Unrecognised fields read earlier are written back last, after all known fields.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // Every branch here must match a branch in WriteTo; if one adds a field the other skips, the
    // length prefix that encloses this message will not match its bytes.
    size += roleIds_.CalculateSize(_repeated_roleIds_codec);
    if (RemainActionTime != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RemainActionTime);
    }
    if (Action != false) {
      // One byte for the tag plus one byte because a bool is always a single-byte varint.
      size += 1 + 1;
    }
    if (SeatNo != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SeatNo);
    }
    size += chosenSeatInfos_.CalculateSize(_repeated_chosenSeatInfos_codec);
    if (actionType_ != null) {
      // The 1 is the tag byte; ComputeMessageSize already includes the length prefix and the
      // nested message's size.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActionType);
    }
    if (overtimeInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(OvertimeInfo);
    }
    size += selectedSeatInfos_.CalculateSize(_repeated_selectedSeatInfos_codec);
    size += ownRoleIds_.CalculateSize(_repeated_ownRoleIds_codec);
    if (businessmanActionInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(BusinessmanActionInfo);
    }
    if (astrologistActionInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AstrologistActionInfo);
    }
    if (LuckyAction != false) {
      size += 1 + 1;
    }
    if (EnhanceAction != false) {
      size += 1 + 1;
    }
    if (WeakenAction != false) {
      size += 1 + 1;
    }
    if (FreeWheat != false) {
      size += 1 + 1;
    }
    if (SealAction != false) {
      // Two tag bytes for field 16 plus the one-byte bool, giving 3 bytes when SealAction is true.
      size += 2 + 1;
    }
    if (MagicSpine.Length != 0) {
      // Two tag bytes for field 17 plus the string's length prefix and UTF-8 bytes as counted by
      // ComputeStringSize.
      size += 2 + pb::CodedOutputStream.ComputeStringSize(MagicSpine);
    }
    size += canSnipeRoleArr_.CalculateSize(_repeated_canSnipeRoleArr_codec);
    if (SnipeRole != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(SnipeRole);
    }
    if (GunCount != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(GunCount);
    }
    if (Timestamp != 0L) {
      // For example, a Timestamp of 1 adds 2 + 1 = 3 bytes, while a negative value adds 2 + 10
      // because int64 varints of negative numbers take ten bytes.
      size += 2 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
    }
    if (SchedulerKey.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(SchedulerKey);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PBPlayerActionInfo other) {
    // Merging from null is a no-op rather than an error.
    if (other == null) {
      return;
    }
    // Repeated fields are appended, not replaced, so merging two messages that each hold role id 3
    // leaves 3 in the list twice.
    roleIds_.Add(other.roleIds_);
    if (other.RemainActionTime != 0) {
      // Scalars are overwritten only when the source holds a non-default value, so a merge can
      // never reset a field back to 0, false or an empty string.
      RemainActionTime = other.RemainActionTime;
    }
    if (other.Action != false) {
      Action = other.Action;
    }
    if (other.SeatNo != 0) {
      SeatNo = other.SeatNo;
    }
    chosenSeatInfos_.Add(other.chosenSeatInfos_);
    if (other.actionType_ != null) {
      // When this side has no sub-message an empty one is created first, so the source's fields
      // are merged into a new instance instead of sharing the source's object.
      if (actionType_ == null) {
        ActionType = new global::PBActionType();
      }
      // When both sides have the sub-message the two are merged field by field rather than this
      // one being replaced.
      ActionType.MergeFrom(other.ActionType);
    }
    if (other.overtimeInfo_ != null) {
      if (overtimeInfo_ == null) {
        OvertimeInfo = new global::PBOvertimeInfo();
      }
      OvertimeInfo.MergeFrom(other.OvertimeInfo);
    }
    selectedSeatInfos_.Add(other.selectedSeatInfos_);
    ownRoleIds_.Add(other.ownRoleIds_);
    if (other.businessmanActionInfo_ != null) {
      if (businessmanActionInfo_ == null) {
        BusinessmanActionInfo = new global::PBBusinessmanActionInfo();
      }
      BusinessmanActionInfo.MergeFrom(other.BusinessmanActionInfo);
    }
    if (other.astrologistActionInfo_ != null) {
      if (astrologistActionInfo_ == null) {
        AstrologistActionInfo = new global::PBAstrologistActionInfo();
      }
      AstrologistActionInfo.MergeFrom(other.AstrologistActionInfo);
    }
    if (other.LuckyAction != false) {
      LuckyAction = other.LuckyAction;
    }
    if (other.EnhanceAction != false) {
      EnhanceAction = other.EnhanceAction;
    }
    if (other.WeakenAction != false) {
      WeakenAction = other.WeakenAction;
    }
    if (other.FreeWheat != false) {
      FreeWheat = other.FreeWheat;
    }
    if (other.SealAction != false) {
      SealAction = other.SealAction;
    }
    if (other.MagicSpine.Length != 0) {
      // An empty source string is treated as unset and leaves the current MagicSpine in place.
      MagicSpine = other.MagicSpine;
    }
    canSnipeRoleArr_.Add(other.canSnipeRoleArr_);
    if (other.SnipeRole != 0) {
      SnipeRole = other.SnipeRole;
    }
    if (other.GunCount != 0) {
      GunCount = other.GunCount;
    }
    if (other.Timestamp != 0L) {
      Timestamp = other.Timestamp;
    }
    if (other.SchedulerKey.Length != 0) {
      SchedulerKey = other.SchedulerKey;
    }
    // Unknown fields from both messages are combined, with this message's own entries kept.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 when the input is exhausted, which ends the loop; each case reads exactly
    // one field value before the next tag.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag without a case, including ones from newer senders, is stored in _unknownFields
          // instead of being dropped, so it is written back by WriteTo.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10:
        // Both 10 (packed) and 8 (one varint per tag, 1 << 3 | 0) are accepted for field 1, so
        // input from senders using either encoding fills RoleIds.
        case 8: {
          roleIds_.AddEntriesFrom(input, _repeated_roleIds_codec);
          break;
        }
        case 16: {
          // A repeated occurrence of a scalar tag overwrites the earlier value, so the last one in
          // the input wins.
          RemainActionTime = input.ReadInt32();
          break;
        }
        case 24: {
          Action = input.ReadBool();
          break;
        }
        case 32: {
          SeatNo = input.ReadInt32();
          break;
        }
        case 42: {
          // Each occurrence of tag 42 adds one parsed PBChosenSeatInfo to the end of the list.
          chosenSeatInfos_.AddEntriesFrom(input, _repeated_chosenSeatInfos_codec);
          break;
        }
        case 50: {
          // The existing instance is reused if one is already set, so several occurrences of tag
          // 50 are merged into one sub-message rather than the last replacing the rest.
          if (actionType_ == null) {
            ActionType = new global::PBActionType();
          }
          input.ReadMessage(ActionType);
          break;
        }
        case 58: {
          if (overtimeInfo_ == null) {
            OvertimeInfo = new global::PBOvertimeInfo();
          }
          input.ReadMessage(OvertimeInfo);
          break;
        }
        case 66: {
          selectedSeatInfos_.AddEntriesFrom(input, _repeated_selectedSeatInfos_codec);
          break;
        }
        case 72:
        // 72 is the unpacked form (9 << 3 | 0) and 74 the packed form of field 9; both go to the
        // same list.
        case 74: {
          ownRoleIds_.AddEntriesFrom(input, _repeated_ownRoleIds_codec);
          break;
        }
        case 82: {
          if (businessmanActionInfo_ == null) {
            BusinessmanActionInfo = new global::PBBusinessmanActionInfo();
          }
          input.ReadMessage(BusinessmanActionInfo);
          break;
        }
        case 90: {
          if (astrologistActionInfo_ == null) {
            AstrologistActionInfo = new global::PBAstrologistActionInfo();
          }
          input.ReadMessage(AstrologistActionInfo);
          break;
        }
        case 96: {
          LuckyAction = input.ReadBool();
          break;
        }
        case 104: {
          EnhanceAction = input.ReadBool();
          break;
        }
        case 112: {
          WeakenAction = input.ReadBool();
          break;
        }
        case 120: {
          FreeWheat = input.ReadBool();
          break;
        }
        case 128: {
          // The switch compares the decoded tag value, so the two bytes 128, 1 written by WriteTo
          // arrive here as the single value 128.
          SealAction = input.ReadBool();
          break;
        }
        case 138: {
          MagicSpine = input.ReadString();
          break;
        }
        case 146:
        // 146 and 144 are the packed and unpacked forms of field 18 (18 << 3 | 2 and 18 << 3 | 0).
        case 144: {
          canSnipeRoleArr_.AddEntriesFrom(input, _repeated_canSnipeRoleArr_codec);
          break;
        }
        case 152: {
          SnipeRole = input.ReadInt32();
          break;
        }
        case 160: {
          GunCount = input.ReadInt32();
          break;
        }
        case 168: {
          // 168 is 21 << 3 | 0, a varint read back as a 64-bit value.
          Timestamp = input.ReadInt64();
          break;
        }
        case 178: {
          // ReadString goes through the SchedulerKey setter, so a decoded string is stored the
          // same way as an assigned one.
          SchedulerKey = input.ReadString();
          break;
        }
      }
    }
  }
}

#endregion Designer generated code
