/*
 * Defines three protobuf messages: a role death notice, a list that carries several death notices,
 * and a notice that changes a phase's end time. Each class follows the same cycle:
 * MergeFrom(CodedInputStream) reads tagged fields into private backing fields, and CalculateSize
 * and WriteTo walk the same fields in field-number order to produce bytes. Equals, GetHashCode,
 * Clone and MergeFrom(other) all work over that same set of fields. Fields left at their default
 * value are skipped on write and on merge, and tags a class does not handle are kept in
 * _unknownFields and written back out. The list message reads and writes its entries through
 * SCRoleDeathNotice.Parser, so a change to one class's encoding reaches the other.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// Nine fields, numbered 1 through 9; each field-number constant below must agree with the tags
/// used in WriteTo and MergeFrom, where a tag is the field number times 8 plus the wire type.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class SCRoleDeathNotice : pb::IMessage<SCRoleDeathNotice> {
  /// <summary>
  /// Parser whose factory creates an empty instance, which parsing then fills through
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<SCRoleDeathNotice> _parser = new pb::MessageParser<SCRoleDeathNotice>(() => new SCRoleDeathNotice());
  /// <summary>
  /// Holds any fields read with a tag this class does not handle; it stays null until one arrives,
  /// which is why each use either checks for null or goes through an UnknownFieldSet helper.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<SCRoleDeathNotice> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 49 into the message list of the GamePlayReflection file descriptor; this position must
    // match the message's place in that descriptor, or reflection and ToString's JSON output will
    // describe the wrong type.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[49]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SCRoleDeathNotice() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SCRoleDeathNotice(SCRoleDeathNotice other) : this() {
    deathSeatID_ = other.deathSeatID_;
    skillEffectID_ = other.skillEffectID_;
    skillID_ = other.skillID_;
    deathReason_ = other.deathReason_;
    attackUid_ = other.attackUid_;
    attackUids_ = other.attackUids_.Clone();
    deathMoment_ = other.deathMoment_;
    deathStateEnum_ = other.deathStateEnum_;
    iconDeathSkill_ = other.iconDeathSkill_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SCRoleDeathNotice Clone() {
    return new SCRoleDeathNotice(this);
  }

  /// <summary>Field number for the "DeathSeatID" field.</summary>
  public const int DeathSeatIDFieldNumber = 1;
  private int deathSeatID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int DeathSeatID {
    get { return deathSeatID_; }
    set {
      deathSeatID_ = value;
    }
  }

  /// <summary>Field number for the "SkillEffectID" field.</summary>
  public const int SkillEffectIDFieldNumber = 2;
  private int skillEffectID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int SkillEffectID {
    get { return skillEffectID_; }
    set {
      skillEffectID_ = value;
    }
  }

  /// <summary>Field number for the "SkillID" field.</summary>
  public const int SkillIDFieldNumber = 3;
  private int skillID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int SkillID {
    get { return skillID_; }
    set {
      skillID_ = value;
    }
  }

  /// <summary>Field number for the "DeathReason" field.</summary>
  public const int DeathReasonFieldNumber = 4;
  /// <summary>
  /// Default is None; a reason of None is never written, so a receiver cannot tell it apart from an
  /// unset field.
  /// </summary>
  private global::PBDeathReasonEnum deathReason_ = global::PBDeathReasonEnum.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::PBDeathReasonEnum DeathReason {
    get { return deathReason_; }
    set {
      deathReason_ = value;
    }
  }

  /// <summary>Field number for the "AttackUid" field.</summary>
  public const int AttackUidFieldNumber = 5;
  private int attackUid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int AttackUid {
    get { return attackUid_; }
    set {
      attackUid_ = value;
    }
  }

  /// <summary>Field number for the "AttackUids" field.</summary>
  public const int AttackUidsFieldNumber = 6;
  /// <summary>
  /// Tag 50 is field 6 with the length-delimited wire type, so WriteTo emits all AttackUids as one
  /// packed block: for example, [3, 7] becomes tag 50, length 2, then the bytes 3 and 7.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_attackUids_codec
      = pb::FieldCodec.ForInt32(50);
  /// <summary>
  /// Readonly and created up front, so AttackUids is never null; callers change its contents, not
  /// the reference.
  /// </summary>
  private readonly pbc::RepeatedField<int> attackUids_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<int> AttackUids {
    get { return attackUids_; }
  }

  /// <summary>Field number for the "DeathMoment" field.</summary>
  public const int DeathMomentFieldNumber = 7;
  private int deathMoment_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int DeathMoment {
    get { return deathMoment_; }
    set {
      deathMoment_ = value;
    }
  }

  /// <summary>Field number for the "DeathStateEnum" field.</summary>
  public const int DeathStateEnumFieldNumber = 8;
  /// <summary>
  /// Default is DeathStateDead, and Equals, GetHashCode, WriteTo, CalculateSize and MergeFrom all
  /// treat that value as unset and skip it.
  /// </summary>
  private global::PBDeathStateEnum deathStateEnum_ = global::PBDeathStateEnum.DeathStateDead;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::PBDeathStateEnum DeathStateEnum {
    get { return deathStateEnum_; }
    set {
      deathStateEnum_ = value;
    }
  }

  /// <summary>Field number for the "IconDeathSkill" field.</summary>
  public const int IconDeathSkillFieldNumber = 9;
  /// <summary>
  /// Tag 74 is field 9, length-delimited; each RoleDeathSkillIDForIcon is written as its own tag,
  /// length and body, and read back with that type's Parser.
  /// </summary>
  private static readonly pb::FieldCodec<global::RoleDeathSkillIDForIcon> _repeated_iconDeathSkill_codec
      = pb::FieldCodec.ForMessage(74, global::RoleDeathSkillIDForIcon.Parser);
  private readonly pbc::RepeatedField<global::RoleDeathSkillIDForIcon> iconDeathSkill_ = new pbc::RepeatedField<global::RoleDeathSkillIDForIcon>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::RoleDeathSkillIDForIcon> IconDeathSkill {
    get { return iconDeathSkill_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as SCRoleDeathNotice);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(SCRoleDeathNotice other) {
    // Null never equals, and the same reference returns true before any field is compared.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (DeathSeatID != other.DeathSeatID) return false;
    if (SkillEffectID != other.SkillEffectID) return false;
    if (SkillID != other.SkillID) return false;
    if (DeathReason != other.DeathReason) return false;
    if (AttackUid != other.AttackUid) return false;
    // RepeatedField equality compares element by element in order, so [1, 2] and [2, 1] are
    // unequal.
    if(!attackUids_.Equals(other.attackUids_)) return false;
    if (DeathMoment != other.DeathMoment) return false;
    if (DeathStateEnum != other.DeathStateEnum) return false;
    if(!iconDeathSkill_.Equals(other.iconDeathSkill_)) return false;
    // Unknown fields count too: two notices with identical known fields still differ if only one
    // of them kept an unrecognized tag.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // Starts at 1 and XORs in each field's hash; since XOR ignores order, two fields swapping
    // values can collide, which only affects bucket spread, not correctness.
    int hash = 1;
    if (DeathSeatID != 0) hash ^= DeathSeatID.GetHashCode();
    if (SkillEffectID != 0) hash ^= SkillEffectID.GetHashCode();
    if (SkillID != 0) hash ^= SkillID.GetHashCode();
    if (DeathReason != global::PBDeathReasonEnum.None) hash ^= DeathReason.GetHashCode();
    if (AttackUid != 0) hash ^= AttackUid.GetHashCode();
    hash ^= attackUids_.GetHashCode();
    if (DeathMoment != 0) hash ^= DeathMoment.GetHashCode();
    if (DeathStateEnum != global::PBDeathStateEnum.DeathStateDead) hash ^= DeathStateEnum.GetHashCode();
    hash ^= iconDeathSkill_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // Each scalar is written as a one-byte tag (field number shifted left three bits, wire type 0)
    // followed by a varint, and only when non-zero: DeathSeatID 4 writes the bytes 8 and 4.
    if (DeathSeatID != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(DeathSeatID);
    }
    if (SkillEffectID != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(SkillEffectID);
    }
    if (SkillID != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(SkillID);
    }
    if (DeathReason != global::PBDeathReasonEnum.None) {
      output.WriteRawTag(32);
      // The enum is written as its integer value; a number outside the declared members still
      // round-trips, because the cast in MergeFrom keeps any int.
      output.WriteEnum((int) DeathReason);
    }
    if (AttackUid != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(AttackUid);
    }
    // Writes nothing for an empty list, and otherwise the packed block described at the codec; it
    // sits between fields 5 and 7 so the output stays in field-number order.
    attackUids_.WriteTo(output, _repeated_attackUids_codec);
    if (DeathMoment != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(DeathMoment);
    }
    if (DeathStateEnum != global::PBDeathStateEnum.DeathStateDead) {
      output.WriteRawTag(64);
      output.WriteEnum((int) DeathStateEnum);
    }
    iconDeathSkill_.WriteTo(output, _repeated_iconDeathSkill_codec);
    // Unknown fields go last, after all known ones, so re-serializing a parsed message keeps the
    // bytes this class could not interpret.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    // Must mirror WriteTo condition for condition; a byte counted here but not written there, or
    // the reverse, makes any length prefix or buffer size built from this result wrong.
    int size = 0;
    if (DeathSeatID != 0) {
      // The 1 is the tag byte, which holds because field numbers up to 15 fit in one tag byte;
      // ComputeInt32Size gives the varint length, so 300 takes 2 bytes and the field costs 3,
      // while any negative value takes 10.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(DeathSeatID);
    }
    if (SkillEffectID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillEffectID);
    }
    if (SkillID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillID);
    }
    if (DeathReason != global::PBDeathReasonEnum.None) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DeathReason);
    }
    if (AttackUid != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackUid);
    }
    // Counts the tag, the length prefix and the packed payload together, and gives 0 for an empty
    // list.
    size += attackUids_.CalculateSize(_repeated_attackUids_codec);
    if (DeathMoment != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(DeathMoment);
    }
    if (DeathStateEnum != global::PBDeathStateEnum.DeathStateDead) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DeathStateEnum);
    }
    size += iconDeathSkill_.CalculateSize(_repeated_iconDeathSkill_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(SCRoleDeathNotice other) {
    if (other == null) {
      return;
    }
    if (other.DeathSeatID != 0) {
      DeathSeatID = other.DeathSeatID;
    }
    if (other.SkillEffectID != 0) {
      SkillEffectID = other.SkillEffectID;
    }
    if (other.SkillID != 0) {
      SkillID = other.SkillID;
    }
    if (other.DeathReason != global::PBDeathReasonEnum.None) {
      DeathReason = other.DeathReason;
    }
    if (other.AttackUid != 0) {
      AttackUid = other.AttackUid;
    }
    // Repeated fields append and keep duplicates: [3] merged with [3, 5] gives [3, 3, 5].
    attackUids_.Add(other.attackUids_);
    if (other.DeathMoment != 0) {
      DeathMoment = other.DeathMoment;
    }
    // DeathStateDead counts as unset here, so merging a notice whose state is DeathStateDead never
    // overwrites another state already set on this instance.
    if (other.DeathStateEnum != global::PBDeathStateEnum.DeathStateDead) {
      DeathStateEnum = other.DeathStateEnum;
    }
    iconDeathSkill_.Add(other.iconDeathSkill_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Tags not listed below are stored rather than dropped, which lets WriteTo emit them
          // again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          DeathSeatID = input.ReadInt32();
          break;
        }
        case 16: {
          SkillEffectID = input.ReadInt32();
          break;
        }
        case 24: {
          SkillID = input.ReadInt32();
          break;
        }
        case 32: {
          // Cast without a range check, so an enum number with no declared member is kept as its
          // raw int value.
          DeathReason = (global::PBDeathReasonEnum) input.ReadEnum();
          break;
        }
        case 40: {
          AttackUid = input.ReadInt32();
          break;
        }
        // Both forms of field 6 are accepted: 50 for a packed block and 48 for a single unpacked
        // varint, so either encoding appends to AttackUids.
        case 50:
        case 48: {
          attackUids_.AddEntriesFrom(input, _repeated_attackUids_codec);
          break;
        }
        case 56: {
          DeathMoment = input.ReadInt32();
          break;
        }
        case 64: {
          DeathStateEnum = (global::PBDeathStateEnum) input.ReadEnum();
          break;
        }
        case 74: {
          // Each occurrence of tag 74 parses one nested message and appends it, so entries
          // accumulate across the loop.
          iconDeathSkill_.AddEntriesFrom(input, _repeated_iconDeathSkill_codec);
          break;
        }
      }
    }
  }
}

/// <summary>
/// Wraps an ordered list of SCRoleDeathNotice messages under field 1, so several notices travel as
/// one message.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class SCRoleDeathNoticeList : pb::IMessage<SCRoleDeathNoticeList> {
  private static readonly pb::MessageParser<SCRoleDeathNoticeList> _parser = new pb::MessageParser<SCRoleDeathNoticeList>(() => new SCRoleDeathNoticeList());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<SCRoleDeathNoticeList> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 50 into the same GamePlayReflection message list; it must match this message's
    // position there.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[50]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SCRoleDeathNoticeList() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SCRoleDeathNoticeList(SCRoleDeathNoticeList other) : this() {
    // RepeatedField.Clone deep-clones message elements, so editing a notice in the copy leaves the
    // original's notice unchanged.
    list_ = other.list_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SCRoleDeathNoticeList Clone() {
    return new SCRoleDeathNoticeList(this);
  }

  /// <summary>Field number for the "List" field.</summary>
  public const int ListFieldNumber = 1;
  /// <summary>
  /// Tag 10 is field 1, length-delimited: each notice is written as the tag, its byte length, then
  /// its own encoding, so SCRoleDeathNotice.CalculateSize supplies the length prefix here.
  /// </summary>
  private static readonly pb::FieldCodec<global::SCRoleDeathNotice> _repeated_list_codec
      = pb::FieldCodec.ForMessage(10, global::SCRoleDeathNotice.Parser);
  private readonly pbc::RepeatedField<global::SCRoleDeathNotice> list_ = new pbc::RepeatedField<global::SCRoleDeathNotice>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::SCRoleDeathNotice> List {
    get { return list_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as SCRoleDeathNoticeList);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(SCRoleDeathNoticeList other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares the notices pairwise in order, each one through SCRoleDeathNotice.Equals.
    if(!list_.Equals(other.list_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    hash ^= list_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    list_.WriteTo(output, _repeated_list_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    size += list_.CalculateSize(_repeated_list_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(SCRoleDeathNoticeList other) {
    if (other == null) {
      return;
    }
    // Appends other's notices after this one's; entries are never merged with each other field by
    // field.
    list_.Add(other.list_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // Each tag 10 adds one notice parsed by SCRoleDeathNotice.Parser, and any unknown tags
          // inside it stay in that notice's own _unknownFields.
          list_.AddEntriesFrom(input, _repeated_list_codec);
          break;
        }
      }
    }
  }
}

/// <summary>
/// Three scalar fields: PhaseID (1), EndTime (2, a 64-bit value) and Id (3), all zero by default,
/// and zero is treated as unset.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class SCPhaseEndTimeModifyNotice : pb::IMessage<SCPhaseEndTimeModifyNotice> {
  private static readonly pb::MessageParser<SCPhaseEndTimeModifyNotice> _parser = new pb::MessageParser<SCPhaseEndTimeModifyNotice>(() => new SCPhaseEndTimeModifyNotice());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<SCPhaseEndTimeModifyNotice> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 51 into the GamePlayReflection message list; it must match this message's position
    // there.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[51]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SCPhaseEndTimeModifyNotice() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SCPhaseEndTimeModifyNotice(SCPhaseEndTimeModifyNotice other) : this() {
    phaseID_ = other.phaseID_;
    endTime_ = other.endTime_;
    id_ = other.id_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SCPhaseEndTimeModifyNotice Clone() {
    return new SCPhaseEndTimeModifyNotice(this);
  }

  /// <summary>Field number for the "PhaseID" field.</summary>
  public const int PhaseIDFieldNumber = 1;
  private int phaseID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int PhaseID {
    get { return phaseID_; }
    set {
      phaseID_ = value;
    }
  }

  /// <summary>Field number for the "EndTime" field.</summary>
  public const int EndTimeFieldNumber = 2;
  /// <summary>
  /// Stored as a long and written with WriteInt64; for example, 1,000,000 is a 3-byte varint, so
  /// the field costs 4 bytes in CalculateSize.
  /// </summary>
  private long endTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public long EndTime {
    get { return endTime_; }
    set {
      endTime_ = value;
    }
  }

  /// <summary>Field number for the "ID" field.</summary>
  public const int IdFieldNumber = 3;
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as SCPhaseEndTimeModifyNotice);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(SCPhaseEndTimeModifyNotice other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (PhaseID != other.PhaseID) return false;
    if (EndTime != other.EndTime) return false;
    if (Id != other.Id) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (PhaseID != 0) hash ^= PhaseID.GetHashCode();
    // Compared against 0L, which matches WriteTo's omission of a zero EndTime.
    if (EndTime != 0L) hash ^= EndTime.GetHashCode();
    if (Id != 0) hash ^= Id.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (PhaseID != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(PhaseID);
    }
    if (EndTime != 0L) {
      output.WriteRawTag(16);
      output.WriteInt64(EndTime);
    }
    if (Id != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(Id);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (PhaseID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PhaseID);
    }
    if (EndTime != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
    }
    if (Id != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// As in SCRoleDeathNotice, only non-zero values overwrite, so an EndTime of 0 in other cannot
  /// clear an end time already stored.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(SCPhaseEndTimeModifyNotice other) {
    if (other == null) {
      return;
    }
    if (other.PhaseID != 0) {
      PhaseID = other.PhaseID;
    }
    if (other.EndTime != 0L) {
      EndTime = other.EndTime;
    }
    if (other.Id != 0) {
      Id = other.Id;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          PhaseID = input.ReadInt32();
          break;
        }
        case 16: {
          // ReadInt64 reads the full 64-bit varint, so large end times arrive intact; reading the
          // field as int32 would truncate them.
          EndTime = input.ReadInt64();
          break;
        }
        case 24: {
          // If field 3 is absent from the input, Id stays at 0, which looks the same as an
          // explicit 0 once the message is written again.
          Id = input.ReadInt32();
          break;
        }
      }
    }
  }
}

#endregion


#endregion Designer generated code
