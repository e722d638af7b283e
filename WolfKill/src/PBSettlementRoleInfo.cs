/*
 * Carries one player's entry for the settlement view as a protocol buffers message, with seat,
 * role, camp, score and an MVP flag. Data leaves through CalculateSize and WriteTo and comes back
 * through Parser or MergeFrom on a CodedInputStream, which loops over tags until the input ends.
 * Zero, empty and false values count as absent and are neither written nor merged. Reason and
 * SkillID instead track presence in _hasBits0, bits 1 and 2, so a zero set on purpose is still
 * sent. No field is a nested message, so copies never share mutable state, and unknown tags are
 * kept in _unknownFields and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

#region Messages
/// <summary>
/// 结算界面玩家信息
/// </summary>
public sealed class PBSettlementRoleInfo : pb::IMessage<PBSettlementRoleInfo> {
  /// <summary>
  /// Shared parser; its factory yields an empty message for the parser to fill.
  /// </summary>
  private static readonly pb::MessageParser<PBSettlementRoleInfo> _parser = new pb::MessageParser<PBSettlementRoleInfo>(() => new PBSettlementRoleInfo());
  /// <summary>
  /// Null until an unrecognised tag arrives; it is then carried through copies, merges, equality,
  /// hashing and serialisation.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Bit value 1 marks Reason as assigned and bit value 2 marks SkillID; each Clear method removes
  /// only its own bit.
  /// </summary>
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PBSettlementRoleInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Resolves the descriptor by its index in the reflection descriptor's message list; the index
    // has to match that list's order.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[7]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBSettlementRoleInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBSettlementRoleInfo(PBSettlementRoleInfo other) : this() {
    // Copying the mask with the raw fields keeps HasReason and HasSkillID the same on the copy;
    // every other field is a value type or an immutable string, so nothing is shared mutably.
    _hasBits0 = other._hasBits0;
    playerUID_ = other.playerUID_;
    seatID_ = other.seatID_;
    roleID_ = other.roleID_;
    isAlive_ = other.isAlive_;
    reason_ = other.reason_;
    skillID_ = other.skillID_;
    mvp_ = other.mvp_;
    headBoxIcon_ = other.headBoxIcon_;
    camp_ = other.camp_;
    nickName_ = other.nickName_;
    headIcon_ = other.headIcon_;
    score_ = other.score_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBSettlementRoleInfo Clone() {
    return new PBSettlementRoleInfo(this);
  }

  /// <summary>Field number for the "PlayerUID" field.</summary>
  public const int PlayerUIDFieldNumber = 1;
  private int playerUID_;
  /// <summary>
  /// 玩家唯一ID
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int PlayerUID {
    get { return playerUID_; }
    set {
      playerUID_ = value;
    }
  }

  /// <summary>Field number for the "SeatID" field.</summary>
  public const int SeatIDFieldNumber = 2;
  private int seatID_;
  /// <summary>
  /// 玩家座位号
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SeatID {
    get { return seatID_; }
    set {
      seatID_ = value;
    }
  }

  /// <summary>Field number for the "RoleID" field.</summary>
  public const int RoleIDFieldNumber = 3;
  private int roleID_;
  /// <summary>
  /// 本次游戏角色ID
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RoleID {
    get { return roleID_; }
    set {
      roleID_ = value;
    }
  }

  /// <summary>Field number for the "IsAlive" field.</summary>
  public const int IsAliveFieldNumber = 4;
  private bool isAlive_;
  /// <summary>
  /// 该玩家是否存活
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsAlive {
    get { return isAlive_; }
    set {
      isAlive_ = value;
    }
  }

  /// <summary>Field number for the "Reason" field.</summary>
  public const int ReasonFieldNumber = 5;
  private PBDeathReasonEnum reason_;
  /// <summary>
  /// 死亡原因
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBDeathReasonEnum Reason {
    // Returns None whenever bit 1 is clear, regardless of what reason_ still holds.
    get { if ((_hasBits0 & 1) != 0) { return reason_; } else { return global::PBDeathReasonEnum.None; } }
    set {
      _hasBits0 |= 1;
      reason_ = value;
    }
  }
  /// <summary>Gets whether the "Reason" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasReason {
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the "Reason" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearReason() {
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "SkillID" field.</summary>
  public const int SkillIDFieldNumber = 6;
  private int skillID_;
  /// <summary>
  ///预留死亡原因
  /// </summary>

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SkillID {
    // With bit 2 clear the getter returns 0 whatever skillID_ holds, so HasSkillID is the only way
    // to tell an unsent value from one set to 0.
    get { if ((_hasBits0 & 2) != 0) { return skillID_; } else { return 0; } }
    set {
      // Setting 0 still marks the field present, and WriteTo then writes it.
      _hasBits0 |= 2;
      skillID_ = value;
    }
  }
  /// <summary>Gets whether the "SkillID" field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasSkillID {
    get { return (_hasBits0 & 2) != 0; }
  }
  /// <summary>Clears the value of the "SkillID" field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearSkillID() {
    // Clears presence only; skillID_ keeps its old number, hidden by the getter until it is
    // assigned again.
    _hasBits0 &= ~2;
  }

  /// <summary>Field number for the "Mvp" field.</summary>
  public const int MvpFieldNumber = 7;
  private bool mvp_;
  /// <summary>
  /// 是否为MVP
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Mvp {
    get { return mvp_; }
    set {
      mvp_ = value;
    }
  }

  /// <summary>Field number for the "HeadBoxIcon" field.</summary>
  public const int HeadBoxIconFieldNumber = 8;
  private string headBoxIcon_ = "";
  /// <summary>
  /// 玩家头像框
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string HeadBoxIcon {
    get { return headBoxIcon_; }
    set {
      // Throws ArgumentNullException for null; the empty string is the unset value and is skipped
      // when writing.
      headBoxIcon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Camp" field.</summary>
  public const int CampFieldNumber = 9;
  private int camp_;
  /// <summary>
  /// 阵营
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Camp {
    get { return camp_; }
    set {
      camp_ = value;
    }
  }

  /// <summary>Field number for the "NickName" field.</summary>
  public const int NickNameFieldNumber = 10;
  private string nickName_ = "";
  /// <summary>
  /// 玩家昵称
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string NickName {
    get { return nickName_; }
    set {
      nickName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "HeadIcon" field.</summary>
  public const int HeadIconFieldNumber = 11;
  private string headIcon_ = "";
  /// <summary>
  /// 玩家头像
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string HeadIcon {
    get { return headIcon_; }
    set {
      headIcon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Score" field.</summary>
  public const int ScoreFieldNumber = 12;
  private int score_;
  /// <summary>
  /// 阵营得分
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Score {
    get { return score_; }
    set {
      score_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // Any argument that is not this type becomes null through the as cast and is reported unequal.
    return Equals(other as PBSettlementRoleInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PBSettlementRoleInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (PlayerUID != other.PlayerUID) return false;
    if (SeatID != other.SeatID) return false;
    if (RoleID != other.RoleID) return false;
    if (IsAlive != other.IsAlive) return false;
    // Reason and SkillID are compared by getter value, so an unset field and one explicitly set to
    // zero compare equal even though their presence bits differ.
    if (Reason != other.Reason) return false;
    if (SkillID != other.SkillID) return false;
    if (Mvp != other.Mvp) return false;
    if (HeadBoxIcon != other.HeadBoxIcon) return false;
    if (Camp != other.Camp) return false;
    if (NickName != other.NickName) return false;
    if (HeadIcon != other.HeadIcon) return false;
    if (Score != other.Score) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XOR of the hashes of non-default fields, seeded with 1; a message with every field at its
    // default and no unknown fields hashes to 1.
    int hash = 1;
    if (PlayerUID != 0) hash ^= PlayerUID.GetHashCode();
    if (SeatID != 0) hash ^= SeatID.GetHashCode();
    if (RoleID != 0) hash ^= RoleID.GetHashCode();
    if (IsAlive != false) hash ^= IsAlive.GetHashCode();
    // For these two fields presence, not value, decides whether they enter the hash.
    if (HasReason) hash ^= Reason.GetHashCode();
    if (HasSkillID) hash ^= SkillID.GetHashCode();
    if (Mvp != false) hash ^= Mvp.GetHashCode();
    if (HeadBoxIcon.Length != 0) hash ^= HeadBoxIcon.GetHashCode();
    if (Camp != 0) hash ^= Camp.GetHashCode();
    if (NickName.Length != 0) hash ^= NickName.GetHashCode();
    if (HeadIcon.Length != 0) hash ^= HeadIcon.GetHashCode();
    if (Score != 0) hash ^= Score.GetHashCode();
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
    // Written in ascending field-number order, each field as a one-byte tag then its value; the
    // tag is field number << 3 | wire type, e.g. SeatID 2<<3|0 = 16.
    if (PlayerUID != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(PlayerUID);
    }
    if (SeatID != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(SeatID);
    }
    if (RoleID != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(RoleID);
    }
    if (IsAlive != false) {
      output.WriteRawTag(32);
      output.WriteBool(IsAlive);
    }
    if (HasReason) {
      output.WriteRawTag(40);
      output.WriteEnum((int) Reason);
    }
    // Written whenever bit 2 is set, so a SkillID of 0 goes out as the two bytes 48 and 0.
    if (HasSkillID) {
      output.WriteRawTag(48);
      output.WriteInt32(SkillID);
    }
    if (Mvp != false) {
      output.WriteRawTag(56);
      output.WriteBool(Mvp);
    }
    if (HeadBoxIcon.Length != 0) {
      // Tag 66 is field 8 with wire type 2, the length-prefixed form used for strings.
      output.WriteRawTag(66);
      output.WriteString(HeadBoxIcon);
    }
    if (Camp != 0) {
      output.WriteRawTag(72);
      output.WriteInt32(Camp);
    }
    if (NickName.Length != 0) {
      output.WriteRawTag(82);
      output.WriteString(NickName);
    }
    if (HeadIcon.Length != 0) {
      output.WriteRawTag(90);
      output.WriteString(HeadIcon);
    }
    if (Score != 0) {
      output.WriteRawTag(96);
      output.WriteInt32(Score);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // The conditions below mirror those in WriteTo one for one; if either side changes alone, the
    // computed size no longer matches the bytes written.
    int size = 0;
    if (PlayerUID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PlayerUID);
    }
    if (SeatID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SeatID);
    }
    if (RoleID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoleID);
    }
    if (IsAlive != false) {
      // One tag byte plus one byte for the encoded true.
      size += 1 + 1;
    }
    if (HasReason) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Reason);
    }
    if (HasSkillID) {
      // ComputeInt32Size gives the varint length: SkillID 5 adds 1 + 1 = 2 bytes, and SkillID -1
      // adds 1 + 10 = 11 because negative int32 values are sign-extended.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillID);
    }
    if (Mvp != false) {
      size += 1 + 1;
    }
    if (HeadBoxIcon.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(HeadBoxIcon);
    }
    if (Camp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Camp);
    }
    if (NickName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(NickName);
    }
    if (HeadIcon.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(HeadIcon);
    }
    if (Score != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PBSettlementRoleInfo other) {
    // A null source leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Implicit-presence fields copy only non-default source values, so merging cannot clear a
    // field back to 0, empty or false.
    if (other.PlayerUID != 0) {
      PlayerUID = other.PlayerUID;
    }
    if (other.SeatID != 0) {
      SeatID = other.SeatID;
    }
    if (other.RoleID != 0) {
      RoleID = other.RoleID;
    }
    if (other.IsAlive != false) {
      IsAlive = other.IsAlive;
    }
    if (other.HasReason) {
      Reason = other.Reason;
    }
    // Presence-tracked fields merge whenever the source has them set, so a source SkillID of 0
    // does overwrite this one.
    if (other.HasSkillID) {
      SkillID = other.SkillID;
    }
    if (other.Mvp != false) {
      Mvp = other.Mvp;
    }
    if (other.HeadBoxIcon.Length != 0) {
      HeadBoxIcon = other.HeadBoxIcon;
    }
    if (other.Camp != 0) {
      Camp = other.Camp;
    }
    if (other.NickName.Length != 0) {
      NickName = other.NickName;
    }
    if (other.HeadIcon.Length != 0) {
      HeadIcon = other.HeadIcon;
    }
    if (other.Score != 0) {
      Score = other.Score;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag yields 0 once the input, or the enclosing length-limited message, is used up, which
    // stops the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unknown tags, or a known number with an unexpected wire type, are kept for later
          // writing rather than discarded.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          PlayerUID = input.ReadInt32();
          break;
        }
        case 16: {
          SeatID = input.ReadInt32();
          break;
        }
        case 24: {
          RoleID = input.ReadInt32();
          break;
        }
        case 32: {
          IsAlive = input.ReadBool();
          break;
        }
        case 40: {
          // The enum cast does no range check, so numbers outside PBDeathReasonEnum are kept as
          // they are.
          Reason = (global::PBDeathReasonEnum) input.ReadEnum();
          break;
        }
        case 48: {
          // Reading through the setter marks SkillID present, even when the value on the wire is
          // 0.
          SkillID = input.ReadInt32();
          break;
        }
        case 56: {
          Mvp = input.ReadBool();
          break;
        }
        case 66: {
          HeadBoxIcon = input.ReadString();
          break;
        }
        case 72: {
          Camp = input.ReadInt32();
          break;
        }
        case 82: {
          NickName = input.ReadString();
          break;
        }
        case 90: {
          HeadIcon = input.ReadString();
          break;
        }
        case 96: {
          Score = input.ReadInt32();
          break;
        }
      }
    }
  }
}
#endregion
#endregion Designer generated code
