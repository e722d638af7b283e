/*
 * Defines two protobuf messages for game-play notifications. One carries a player's last-word
 * state: seat, uid, an end timestamp, refresh time, cost, time-card count, the possessed player
 * and a close flag. The other pairs an attacker's uid with a skill id. Both classes work the same
 * way: Parser makes an empty instance and MergeFrom(CodedInputStream) fills it tag by tag.
 * CalculateSize and WriteTo emit only fields that differ from their zero default, followed by any
 * preserved unknown fields. Each class reads its schema from the shared GamePlayReflection
 * descriptor by a fixed index, so that index must match the position of the message type there.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
///玩家上线临终遗言当前剩余时间
/// </summary>
public sealed class SCLastWordNotice : pb::IMessage<SCLastWordNotice> {
  /// <summary>
  /// One static parser is shared by all callers; its factory creates a fresh empty instance for
  /// every parse, so parsed messages never share state.
  /// </summary>
  private static readonly pb::MessageParser<SCLastWordNotice> _parser = new pb::MessageParser<SCLastWordNotice>(() => new SCLastWordNotice());
  /// <summary>
  /// Holds any fields whose tags this class does not recognise; stays null until such a field is
  /// read or merged in. WriteTo writes these fields back out, so data from a newer schema survives
  /// a parse-and-write round trip.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SCLastWordNotice> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 47 into the shared descriptor's message list; if message types there are reordered,
    // this points at the wrong schema.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[47]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCLastWordNotice() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCLastWordNotice(SCLastWordNotice other) : this() {
    // Every known field is a value type, so plain assignment already gives an independent copy;
    // only the unknown-field set needs an explicit clone.
    seatID_ = other.seatID_;
    uid_ = other.uid_;
    endTimeStamp_ = other.endTimeStamp_;
    incrTimes_ = other.incrTimes_;
    costType_ = other.costType_;
    costNum_ = other.costNum_;
    timeCardCount_ = other.timeCardCount_;
    possessUid_ = other.possessUid_;
    possessSeatId_ = other.possessSeatId_;
    closePopUp_ = other.closePopUp_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCLastWordNotice Clone() {
    return new SCLastWordNotice(this);
  }

  /// <summary>Field number for the "seatID" field.</summary>
  public const int SeatIDFieldNumber = 1;
  /// <summary>
  /// Zero doubles as "not present": WriteTo skips it, MergeFrom never copies it, and GetHashCode
  /// ignores it.
  /// </summary>
  private int seatID_;
  /// <summary>
  ///玩家座位id
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SeatID {
    get { return seatID_; }
    set {
      seatID_ = value;
    }
  }

  /// <summary>Field number for the "uid" field.</summary>
  public const int UidFieldNumber = 2;
  private int uid_;
  /// <summary>
  ///玩家uid
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Uid {
    get { return uid_; }
    set {
      uid_ = value;
    }
  }

  /// <summary>Field number for the "endTimeStamp" field.</summary>
  public const int EndTimeStampFieldNumber = 3;
  /// <summary>
  /// The only 64-bit field, which is why it is written with WriteInt64 and sized with
  /// ComputeInt64Size instead of the Int32 variants.
  /// </summary>
  private long endTimeStamp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long EndTimeStamp {
    get { return endTimeStamp_; }
    set {
      endTimeStamp_ = value;
    }
  }

  /// <summary>Field number for the "incrTimes" field.</summary>
  public const int IncrTimesFieldNumber = 4;
  private int incrTimes_;
  /// <summary>
  ///遗言刷新时间   单位：秒
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int IncrTimes {
    get { return incrTimes_; }
    set {
      incrTimes_ = value;
    }
  }

  /// <summary>Field number for the "costType" field.</summary>
  public const int CostTypeFieldNumber = 5;
  /// <summary>
  /// Stored as a plain int, and nothing in this class checks it against an enum, so any number is
  /// accepted and sent.
  /// </summary>
  private int costType_;
  /// <summary>
  ///消耗类型 属于Enum(LastWordCostType)
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CostType {
    get { return costType_; }
    set {
      costType_ = value;
    }
  }

  /// <summary>Field number for the "costNum" field.</summary>
  public const int CostNumFieldNumber = 6;
  private int costNum_;
  /// <summary>
  ///消耗数量
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CostNum {
    get { return costNum_; }
    set {
      costNum_ = value;
    }
  }

  /// <summary>Field number for the "timeCardCount" field.</summary>
  public const int TimeCardCountFieldNumber = 7;
  private int timeCardCount_;
  /// <summary>
  ///限时卡数量
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int TimeCardCount {
    get { return timeCardCount_; }
    set {
      timeCardCount_ = value;
    }
  }

  /// <summary>Field number for the "possessUid" field.</summary>
  public const int PossessUidFieldNumber = 8;
  private int possessUid_;
  /// <summary>
  ///遗言附身玩家uid
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int PossessUid {
    get { return possessUid_; }
    set {
      possessUid_ = value;
    }
  }

  /// <summary>Field number for the "possessSeatId" field.</summary>
  public const int PossessSeatIdFieldNumber = 9;
  private int possessSeatId_;
  /// <summary>
  ///遗言附身玩家座位
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int PossessSeatId {
    get { return possessSeatId_; }
    set {
      possessSeatId_ = value;
    }
  }

  /// <summary>Field number for the "closePopUp" field.</summary>
  public const int ClosePopUpFieldNumber = 10;
  /// <summary>
  /// False is the default, so the flag is only written to the wire when it is true.
  /// </summary>
  private bool closePopUp_;
  /// <summary>
  ///是否关闭界面   服务器使用字段
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool ClosePopUp {
    get { return closePopUp_; }
    set {
      closePopUp_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SCLastWordNotice);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCLastWordNotice other) {
    // A null argument, including an object of another type cast through the object overload, is
    // never equal.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared in declaration order and the first mismatch returns false; unknown
    // fields are compared last, so two messages with equal known fields can still differ.
    if (SeatID != other.SeatID) return false;
    if (Uid != other.Uid) return false;
    if (EndTimeStamp != other.EndTimeStamp) return false;
    if (IncrTimes != other.IncrTimes) return false;
    if (CostType != other.CostType) return false;
    if (CostNum != other.CostNum) return false;
    if (TimeCardCount != other.TimeCardCount) return false;
    if (PossessUid != other.PossessUid) return false;
    if (PossessSeatId != other.PossessSeatId) return false;
    if (ClosePopUp != other.ClosePopUp) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, so a message with every field at zero and
    // no unknown fields hashes to 1. This stays consistent with Equals because equal messages skip
    // the same fields.
    int hash = 1;
    if (SeatID != 0) hash ^= SeatID.GetHashCode();
    if (Uid != 0) hash ^= Uid.GetHashCode();
    if (EndTimeStamp != 0L) hash ^= EndTimeStamp.GetHashCode();
    if (IncrTimes != 0) hash ^= IncrTimes.GetHashCode();
    if (CostType != 0) hash ^= CostType.GetHashCode();
    if (CostNum != 0) hash ^= CostNum.GetHashCode();
    if (TimeCardCount != 0) hash ^= TimeCardCount.GetHashCode();
    if (PossessUid != 0) hash ^= PossessUid.GetHashCode();
    if (PossessSeatId != 0) hash ^= PossessSeatId.GetHashCode();
    if (ClosePopUp != false) hash ^= ClosePopUp.GetHashCode();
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
    // Tag 8 is (field 1 << 3) | wire type 0 (varint). Each later tag follows the same rule, e.g.
    // 24 for field 3 and 80 for field 10.
    if (SeatID != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(SeatID);
    }
    if (Uid != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Uid);
    }
    if (EndTimeStamp != 0L) {
      output.WriteRawTag(24);
      output.WriteInt64(EndTimeStamp);
    }
    if (IncrTimes != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(IncrTimes);
    }
    if (CostType != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(CostType);
    }
    if (CostNum != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(CostNum);
    }
    if (TimeCardCount != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(TimeCardCount);
    }
    if (PossessUid != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(PossessUid);
    }
    if (PossessSeatId != 0) {
      output.WriteRawTag(72);
      output.WriteInt32(PossessSeatId);
    }
    if (ClosePopUp != false) {
      output.WriteRawTag(80);
      output.WriteBool(ClosePopUp);
    }
    // Unknown fields are appended after all known fields, so their original position relative to
    // known fields is not kept.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // Each field costs one tag byte plus its varint length, because field numbers up to 15 fit a
    // one-byte tag. For example, SeatID 5 adds 1+1 = 2 bytes and 300 adds 1+2 = 3; a negative
    // int32 is sign-extended and adds 1+10 = 11.
    if (SeatID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SeatID);
    }
    if (Uid != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Uid);
    }
    if (EndTimeStamp != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTimeStamp);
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
    if (PossessUid != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PossessUid);
    }
    if (PossessSeatId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PossessSeatId);
    }
    if (ClosePopUp != false) {
      // One tag byte plus one byte for the encoded true value.
      size += 1 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    // This total must agree with what WriteTo emits, because the library uses it to size the
    // output buffer; adding a field means changing both methods together.
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCLastWordNotice other) {
    // Merging null leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Only non-zero values overwrite, so a merge can set a field but can never reset it to zero;
    // to clear a field, assign it directly.
    if (other.SeatID != 0) {
      SeatID = other.SeatID;
    }
    if (other.Uid != 0) {
      Uid = other.Uid;
    }
    if (other.EndTimeStamp != 0L) {
      EndTimeStamp = other.EndTimeStamp;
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
    if (other.PossessUid != 0) {
      PossessUid = other.PossessUid;
    }
    if (other.PossessSeatId != 0) {
      PossessSeatId = other.PossessSeatId;
    }
    if (other.ClosePopUp != false) {
      ClosePopUp = other.ClosePopUp;
    }
    // Unknown fields from both messages are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop; fields may arrive in any
    // order.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // An unrecognised tag has its value read and kept in _unknownFields instead of being
          // dropped, so the stream stays aligned on the next tag.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // If the same field appears more than once, each read overwrites the previous value, so
          // the last one wins. Unlike the object overload of MergeFrom, a zero read from the wire
          // is still assigned.
          SeatID = input.ReadInt32();
          break;
        }
        case 16: {
          Uid = input.ReadInt32();
          break;
        }
        case 24: {
          EndTimeStamp = input.ReadInt64();
          break;
        }
        case 32: {
          IncrTimes = input.ReadInt32();
          break;
        }
        case 40: {
          CostType = input.ReadInt32();
          break;
        }
        case 48: {
          CostNum = input.ReadInt32();
          break;
        }
        case 56: {
          TimeCardCount = input.ReadInt32();
          break;
        }
        case 64: {
          PossessUid = input.ReadInt32();
          break;
        }
        case 72: {
          PossessSeatId = input.ReadInt32();
          break;
        }
        case 80: {
          // Any nonzero varint is read as true.
          ClosePopUp = input.ReadBool();
          break;
        }
      }
    }
  }

}

/// <summary>
///角色死亡后角色技能ID通知
/// </summary>
public sealed class RoleDeathSkillIDForIcon : pb::IMessage<RoleDeathSkillIDForIcon> {
  /// <summary>
  /// Same shared-parser pattern as the first message: a new empty instance is created for each
  /// parse.
  /// </summary>
  private static readonly pb::MessageParser<RoleDeathSkillIDForIcon> _parser = new pb::MessageParser<RoleDeathSkillIDForIcon>(() => new RoleDeathSkillIDForIcon());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<RoleDeathSkillIDForIcon> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 48 in the same descriptor list, the position directly after the last-word notice.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[48]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RoleDeathSkillIDForIcon() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RoleDeathSkillIDForIcon(RoleDeathSkillIDForIcon other) : this() {
    // Both fields are ints, so assignment copies them; only the unknown-field set is cloned.
    attackUid_ = other.attackUid_;
    skillID_ = other.skillID_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RoleDeathSkillIDForIcon Clone() {
    return new RoleDeathSkillIDForIcon(this);
  }

  /// <summary>Field number for the "attackUid" field.</summary>
  public const int AttackUidFieldNumber = 1;
  /// <summary>
  /// Zero means absent, as with every scalar field in this file.
  /// </summary>
  private int attackUid_;
  /// <summary>
  ///攻击者的Uid
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AttackUid {
    get { return attackUid_; }
    set {
      attackUid_ = value;
    }
  }

  /// <summary>Field number for the "skillID" field.</summary>
  public const int SkillIDFieldNumber = 2;
  private int skillID_;
  /// <summary>
  ///攻击者的ID
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SkillID {
    get { return skillID_; }
    set {
      skillID_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as RoleDeathSkillIDForIcon);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(RoleDeathSkillIDForIcon other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Both known fields must match, and then the unknown-field sets must also be equal.
    if (AttackUid != other.AttackUid) return false;
    if (SkillID != other.SkillID) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Two fields holding the same non-zero value XOR to nothing, so AttackUid 7 with SkillID 7
    // hashes the same as both zero (hash 1). This is allowed because Equals still tells such
    // messages apart.
    if (AttackUid != 0) hash ^= AttackUid.GetHashCode();
    if (SkillID != 0) hash ^= SkillID.GetHashCode();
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
    // Tag 8 is field 1 as a varint and tag 16 is field 2; a message with both fields zero and no
    // unknown fields writes zero bytes.
    if (AttackUid != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(AttackUid);
    }
    if (SkillID != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(SkillID);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (AttackUid != 0) {
      // For example, AttackUid 1000 and SkillID 3 give (1+2)+(1+1) = 5 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackUid);
    }
    if (SkillID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillID);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(RoleDeathSkillIDForIcon other) {
    if (other == null) {
      return;
    }
    // As in the other message, zero in the source never overwrites an existing value.
    if (other.AttackUid != 0) {
      AttackUid = other.AttackUid;
    }
    if (other.SkillID != 0) {
      SkillID = other.SkillID;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads tags until the end of the input; tags other than 8 and 16 fall through to the default
    // branch.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unknown data is kept and written back by WriteTo after the two known fields.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          AttackUid = input.ReadInt32();
          break;
        }
        case 16: {
          SkillID = input.ReadInt32();
          break;
        }
      }
    }
  }

}

#endregion


#endregion Designer generated code
