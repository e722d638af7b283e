/*
 * Holds a game table's state as one Protocol Buffers snapshot message, made of nested submessages,
 * repeated lists, two ints and a string, and supplies the reading, writing, merging, copying and
 * comparison the protobuf runtime calls. Bytes come in through Parser or
 * MergeFrom(CodedInputStream), which routes each wire tag to its field and keeps unrecognized tags
 * in _unknownFields. Output goes through CalculateSize and WriteTo, which must apply identical
 * presence conditions and emit fields in ascending field-number order. MergeFrom(SCSnapshotData),
 * the copy constructor and Clone share one rule: submessages are merged or deep-cloned, and
 * repeated fields are appended or copied. PoliceSeatId is the only field that tracks explicit
 * presence, through bit 1 of _hasBits0; GameId and OwnerId treat their default values as absent.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// Implements IMessage&lt;SCSnapshotData&gt;, so the runtime's generic parsing, merging and
/// equality work with this type. Every submessage field starts null. Every repeated field starts as
/// an empty list that is never replaced; callers fill or clear it through its getter.
/// </summary>
public sealed class SCSnapshotData : pb::IMessage<SCSnapshotData> {
  /// <summary>
  /// Shared parser. Its factory lambda creates an empty instance, which the parser then fills from
  /// the input.
  /// </summary>
  private static readonly pb::MessageParser<SCSnapshotData> _parser = new pb::MessageParser<SCSnapshotData>(() => new SCSnapshotData());
  /// <summary>
  /// Collects fields whose tags this type does not recognize, so they survive a parse-then-write
  /// round trip. It stays null until the first unknown tag is read or a merge brings one in.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>
  /// Presence bits for scalars with explicit presence. Only bit 1 is used, for PoliceSeatId: its
  /// setter sets it, ClearPoliceSeatId clears it, and the copy constructor copies it verbatim.
  /// </summary>
  private int _hasBits0;

  /// <summary>
  /// Static parser shared by all callers; for example SCSnapshotData.Parser.ParseFrom(bytes) builds
  /// a new snapshot from a byte array.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SCSnapshotData> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Finds this message's schema by position: entry 3 among the message types of
    // GamePlayReflection's descriptor. The index must match this message's position in that
    // schema.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Explicit interface implementation, so code holding the non-generic IMessage gets the same
    // static descriptor.
    get { return Descriptor; }
  }

  /// <summary>
  /// Leaves every field at its default: submessages null, lists empty, GameId empty, OwnerId zero
  /// and PoliceSeatId unset.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCSnapshotData() {
  }

  /// <summary>
  /// Builds a deep copy. Each non-null submessage is cloned and a null one stays null. Each
  /// repeated field is cloned into this instance's own readonly list. The presence bits come across
  /// unchanged, so HasPoliceSeatId matches the source.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCSnapshotData(SCSnapshotData other) : this() {
    // Copying the bits keeps a field that is unset in the source unset here, even though its
    // stored int is copied as well.
    _hasBits0 = other._hasBits0;
    // Cloning instead of sharing keeps the copy independent: changing copy.TableInfo afterwards
    // leaves the source's TableInfo unchanged.
    tableInfo_ = other.tableInfo_ != null ? other.tableInfo_.Clone() : null;
    timeStageInfo_ = other.timeStageInfo_ != null ? other.timeStageInfo_.Clone() : null;
    allowUseSkillNotice_ = other.allowUseSkillNotice_ != null ? other.allowUseSkillNotice_.Clone() : null;
    roleBuffInfo_ = other.roleBuffInfo_ != null ? other.roleBuffInfo_.Clone() : null;
    skillResponse_ = other.skillResponse_ != null ? other.skillResponse_.Clone() : null;
    skillSelectSHow_ = other.skillSelectSHow_ != null ? other.skillSelectSHow_.Clone() : null;
    // Repeated fields need no null check. They are created with each instance and are readonly, so
    // the source always has a list to clone.
    speechChannel_ = other.speechChannel_.Clone();
    voteShow_ = other.voteShow_ != null ? other.voteShow_.Clone() : null;
    strInfo_ = other.strInfo_ != null ? other.strInfo_.Clone() : null;
    deathNotice_ = other.deathNotice_.Clone();
    drawRoleInfo_ = other.drawRoleInfo_ != null ? other.drawRoleInfo_.Clone() : null;
    // Reads the raw field, not the getter, so the stored number travels together with the presence
    // bit copied above.
    policeSeatId_ = other.policeSeatId_;
    scSpeakNotice_ = other.scSpeakNotice_ != null ? other.scSpeakNotice_.Clone() : null;
    voteSeatIDs_ = other.voteSeatIDs_ != null ? other.voteSeatIDs_.Clone() : null;
    giveUpSkill_ = other.giveUpSkill_ != null ? other.giveUpSkill_.Clone() : null;
    joinPoliceSeatIds_ = other.joinPoliceSeatIds_.Clone();
    waterBreakSeatIds_ = other.waterBreakSeatIds_.Clone();
    scTableRoleInfoToWolf_ = other.scTableRoleInfoToWolf_ != null ? other.scTableRoleInfoToWolf_.Clone() : null;
    optType_ = other.optType_.Clone();
    trialVotableSeatIds_ = other.trialVotableSeatIds_ != null ? other.trialVotableSeatIds_.Clone() : null;
    gameId_ = other.gameId_;
    privateChat_ = other.privateChat_ != null ? other.privateChat_.Clone() : null;
    notifyFreeSpeech_ = other.notifyFreeSpeech_ != null ? other.notifyFreeSpeech_.Clone() : null;
    nominateInfo_ = other.nominateInfo_.Clone();
    xunfeiInfo_ = other.xunfeiInfo_ != null ? other.xunfeiInfo_.Clone() : null;
    scQuickGameOverResponse_ = other.scQuickGameOverResponse_ != null ? other.scQuickGameOverResponse_.Clone() : null;
    scRestartGameResponse_ = other.scRestartGameResponse_ != null ? other.scRestartGameResponse_.Clone() : null;
    ownerId_ = other.ownerId_;
    goodRoleNoSelect_ = other.goodRoleNoSelect_ != null ? other.goodRoleNoSelect_.Clone() : null;
    muteUser_ = other.muteUser_.Clone();
    chestSkill_ = other.chestSkill_ != null ? other.chestSkill_.Clone() : null;
    inviteInfo_ = other.inviteInfo_.Clone();
    // Unknown fields are copied as well, so a copy writes the same unrecognized data as its
    // source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCSnapshotData Clone() {
    // Returns a fresh deep copy built by the copy constructor; later edits to the copy, including
    // its lists, leave this instance alone.
    return new SCSnapshotData(this);
  }

  /// <summary>Field number for the "TableInfo" field.</summary>
  public const int TableInfoFieldNumber = 1;
  /// <summary>
  /// Submessage fields such as this one use null to mean absent. WriteTo and CalculateSize skip a
  /// null field, and the setter accepts null to clear it.
  /// </summary>
  private SCTableInfo tableInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCTableInfo TableInfo {
    get { return tableInfo_; }
    set {
      tableInfo_ = value;
    }
  }

  /// <summary>Field number for the "TimeStageInfo" field.</summary>
  public const int TimeStageInfoFieldNumber = 2;
  private SCTimeStageInfo timeStageInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCTimeStageInfo TimeStageInfo {
    get { return timeStageInfo_; }
    set {
      timeStageInfo_ = value;
    }
  }

  /// <summary>Field number for the "AllowUseSkillNotice" field.</summary>
  public const int AllowUseSkillNoticeFieldNumber = 3;
  private SCAllowUseSkillNotice allowUseSkillNotice_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCAllowUseSkillNotice AllowUseSkillNotice {
    get { return allowUseSkillNotice_; }
    set {
      allowUseSkillNotice_ = value;
    }
  }

  /// <summary>Field number for the "RoleBuffInfo" field.</summary>
  public const int RoleBuffInfoFieldNumber = 4;
  private SCRoleBuffInfo roleBuffInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCRoleBuffInfo RoleBuffInfo {
    get { return roleBuffInfo_; }
    set {
      roleBuffInfo_ = value;
    }
  }

  /// <summary>Field number for the "SkillResponse" field.</summary>
  public const int SkillResponseFieldNumber = 5;
  private SCUseSkillResponse skillResponse_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCUseSkillResponse SkillResponse {
    get { return skillResponse_; }
    set {
      skillResponse_ = value;
    }
  }

  /// <summary>Field number for the "SkillSelectSHow" field.</summary>
  public const int SkillSelectSHowFieldNumber = 6;
  private SCSkillSelectTargetSHow skillSelectSHow_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCSkillSelectTargetSHow SkillSelectSHow {
    get { return skillSelectSHow_; }
    set {
      skillSelectSHow_ = value;
    }
  }

  /// <summary>Field number for the "SpeechChannel" field.</summary>
  public const int SpeechChannelFieldNumber = 7;
  /// <summary>
  /// Codec for field 7. Its tag 58 is (7 &lt;&lt; 3) | 2, meaning field 7 with the length-delimited
  /// wire type. Each list element is written as that tag, then its length, then its bytes.
  /// </summary>
  private static readonly pb::FieldCodec<global::SCSpeechChannel> _repeated_speechChannel_codec
      = pb::FieldCodec.ForMessage(58, global::SCSpeechChannel.Parser);
  /// <summary>
  /// Readonly and exposed without a setter, so callers change the contents through the returned
  /// list, and every instance always has one.
  /// </summary>
  private readonly pbc::RepeatedField<global::SCSpeechChannel> speechChannel_ = new pbc::RepeatedField<global::SCSpeechChannel>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::SCSpeechChannel> SpeechChannel {
    get { return speechChannel_; }
  }

  /// <summary>Field number for the "VoteShow" field.</summary>
  public const int VoteShowFieldNumber = 8;
  private SCVoteTicketTypeShow voteShow_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCVoteTicketTypeShow VoteShow {
    get { return voteShow_; }
    set {
      voteShow_ = value;
    }
  }

  /// <summary>Field number for the "StrInfo" field.</summary>
  public const int StrInfoFieldNumber = 9;
  private SCPhaseStrDictionaryInfo strInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCPhaseStrDictionaryInfo StrInfo {
    get { return strInfo_; }
    set {
      strInfo_ = value;
    }
  }

  /// <summary>Field number for the "DeathNotice" field.</summary>
  public const int DeathNoticeFieldNumber = 10;
  /// <summary>
  /// Tag 82 is (10 &lt;&lt; 3) | 2: each death notice entry is written length-delimited under field
  /// 10.
  /// </summary>
  private static readonly pb::FieldCodec<global::SCRoleDeathNotice> _repeated_deathNotice_codec
      = pb::FieldCodec.ForMessage(82, global::SCRoleDeathNotice.Parser);
  private readonly pbc::RepeatedField<global::SCRoleDeathNotice> deathNotice_ = new pbc::RepeatedField<global::SCRoleDeathNotice>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::SCRoleDeathNotice> DeathNotice {
    get { return deathNotice_; }
  }

  /// <summary>Field number for the "DrawRoleInfo" field.</summary>
  public const int DrawRoleInfoFieldNumber = 11;
  private SCDrawRoleInfo drawRoleInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCDrawRoleInfo DrawRoleInfo {
    get { return drawRoleInfo_; }
    set {
      drawRoleInfo_ = value;
    }
  }

  /// <summary>Field number for the "PoliceSeatId" field.</summary>
  public const int PoliceSeatIdFieldNumber = 12;
  /// <summary>
  /// Backing value for PoliceSeatId. It only counts while bit 1 of _hasBits0 is set;
  /// ClearPoliceSeatId leaves the old number here but hides it.
  /// </summary>
  private int policeSeatId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int PoliceSeatId {
    // Returns 0 whenever the presence bit is clear, whatever number is stored, so a cleared field
    // reads the same as a never-set one.
    get { if ((_hasBits0 & 1) != 0) { return policeSeatId_; } else { return 0; } }
    set {
      // Setting any value, including 0, marks the field present, so WriteTo will emit it. For
      // example, assigning 0 writes tag 96 followed by a single zero byte.
      _hasBits0 |= 1;
      policeSeatId_ = value;
    }
  }
  /// <summary>Gets whether the PoliceSeatId field is set</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasPoliceSeatId {
    // True only after the setter, or a parse of tag 96, has run and no ClearPoliceSeatId has
    // followed.
    get { return (_hasBits0 & 1) != 0; }
  }
  /// <summary>Clears the value of the PoliceSeatId field</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void ClearPoliceSeatId() {
    // Clears bit 1 only; policeSeatId_ keeps its number. The getter, Equals, GetHashCode, WriteTo
    // and MergeFrom all read the field through this bit or the getter, so they treat it as 0 or
    // absent.
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "ScSpeakNotice" field.</summary>
  public const int ScSpeakNoticeFieldNumber = 13;
  private SCSpeakNotice scSpeakNotice_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCSpeakNotice ScSpeakNotice {
    get { return scSpeakNotice_; }
    set {
      scSpeakNotice_ = value;
    }
  }

  /// <summary>Field number for the "VoteSeatIDs" field.</summary>
  public const int VoteSeatIDsFieldNumber = 14;
  private SCVotableSeatIDs voteSeatIDs_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCVotableSeatIDs VoteSeatIDs {
    get { return voteSeatIDs_; }
    set {
      voteSeatIDs_ = value;
    }
  }

  /// <summary>Field number for the "GiveUpSkill" field.</summary>
  public const int GiveUpSkillFieldNumber = 15;
  private AllGiveUpSkillInfo giveUpSkill_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllGiveUpSkillInfo GiveUpSkill {
    get { return giveUpSkill_; }
    set {
      giveUpSkill_ = value;
    }
  }

  /// <summary>Field number for the "JoinPoliceSeatIds" field.</summary>
  public const int JoinPoliceSeatIdsFieldNumber = 16;
  /// <summary>
  /// Int32 list codec with tag 130, which is (16 &lt;&lt; 3) | 2, the length-delimited form. The
  /// list is therefore written packed: all values sit inside one length-prefixed block.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_joinPoliceSeatIds_codec
      = pb::FieldCodec.ForInt32(130);
  private readonly pbc::RepeatedField<int> joinPoliceSeatIds_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> JoinPoliceSeatIds {
    get { return joinPoliceSeatIds_; }
  }

  /// <summary>Field number for the "WaterBreakSeatIds" field.</summary>
  public const int WaterBreakSeatIdsFieldNumber = 17;
  /// <summary>
  /// Same layout as JoinPoliceSeatIds, for field 17. Tag 138 is (17 &lt;&lt; 3) | 2, so these
  /// values are also written packed.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_waterBreakSeatIds_codec
      = pb::FieldCodec.ForInt32(138);
  private readonly pbc::RepeatedField<int> waterBreakSeatIds_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> WaterBreakSeatIds {
    get { return waterBreakSeatIds_; }
  }

  /// <summary>Field number for the "ScTableRoleInfoToWolf" field.</summary>
  public const int ScTableRoleInfoToWolfFieldNumber = 18;
  private SCTableRoleInfoToWolf scTableRoleInfoToWolf_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCTableRoleInfoToWolf ScTableRoleInfoToWolf {
    get { return scTableRoleInfoToWolf_; }
    set {
      scTableRoleInfoToWolf_ = value;
    }
  }

  /// <summary>Field number for the "OptType" field.</summary>
  public const int OptTypeFieldNumber = 19;
  /// <summary>
  /// String list codec with tag 154, which is (19 &lt;&lt; 3) | 2. Strings cannot be packed, so
  /// each string gets its own tag and length prefix.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_optType_codec
      = pb::FieldCodec.ForString(154);
  private readonly pbc::RepeatedField<string> optType_ = new pbc::RepeatedField<string>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<string> OptType {
    get { return optType_; }
  }

  /// <summary>Field number for the "TrialVotableSeatIds" field.</summary>
  public const int TrialVotableSeatIdsFieldNumber = 21;
  /// <summary>
  /// Declared here ahead of field 20. WriteTo still emits fields in number order, so GameId (20) is
  /// written before this field (21).
  /// </summary>
  private SCTrialVotableSeatIDs trialVotableSeatIds_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCTrialVotableSeatIDs TrialVotableSeatIds {
    get { return trialVotableSeatIds_; }
    set {
      trialVotableSeatIds_ = value;
    }
  }

  /// <summary>Field number for the "GameId" field.</summary>
  public const int GameIdFieldNumber = 20;
  /// <summary>
  /// Defaults to the empty string, never null. The empty string counts as absent, so it is not
  /// written, hashed or merged.
  /// </summary>
  private string gameId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GameId {
    get { return gameId_; }
    set {
      // Null is rejected with an ArgumentNullException from ProtoPreconditions, which lets
      // GameId.Length be read elsewhere without a null check.
      gameId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "PrivateChat" field.</summary>
  public const int PrivateChatFieldNumber = 22;
  private SCPrivateChat privateChat_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCPrivateChat PrivateChat {
    get { return privateChat_; }
    set {
      privateChat_ = value;
    }
  }

  /// <summary>Field number for the "NotifyFreeSpeech" field.</summary>
  public const int NotifyFreeSpeechFieldNumber = 23;
  private SCNotifyFreeSpeech notifyFreeSpeech_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCNotifyFreeSpeech NotifyFreeSpeech {
    get { return notifyFreeSpeech_; }
    set {
      notifyFreeSpeech_ = value;
    }
  }

  /// <summary>Field number for the "NominateInfo" field.</summary>
  public const int NominateInfoFieldNumber = 24;
  /// <summary>
  /// Tag 194 is (24 &lt;&lt; 3) | 2. It exceeds 127, so it takes two bytes on the wire.
  /// </summary>
  private static readonly pb::FieldCodec<global::NominateInfo> _repeated_nominateInfo_codec
      = pb::FieldCodec.ForMessage(194, global::NominateInfo.Parser);
  private readonly pbc::RepeatedField<global::NominateInfo> nominateInfo_ = new pbc::RepeatedField<global::NominateInfo>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::NominateInfo> NominateInfo {
    get { return nominateInfo_; }
  }

  /// <summary>Field number for the "XunfeiInfo" field.</summary>
  public const int XunfeiInfoFieldNumber = 25;
  private SCXunfeiInfo xunfeiInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCXunfeiInfo XunfeiInfo {
    get { return xunfeiInfo_; }
    set {
      xunfeiInfo_ = value;
    }
  }

  /// <summary>Field number for the "ScQuickGameOverResponse" field.</summary>
  public const int ScQuickGameOverResponseFieldNumber = 26;
  private SCQuickGameOverResponse scQuickGameOverResponse_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCQuickGameOverResponse ScQuickGameOverResponse {
    get { return scQuickGameOverResponse_; }
    set {
      scQuickGameOverResponse_ = value;
    }
  }

  /// <summary>Field number for the "ScRestartGameResponse" field.</summary>
  public const int ScRestartGameResponseFieldNumber = 27;
  private SCRestartGameResponse scRestartGameResponse_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCRestartGameResponse ScRestartGameResponse {
    get { return scRestartGameResponse_; }
    set {
      scRestartGameResponse_ = value;
    }
  }

  /// <summary>Field number for the "OwnerId" field.</summary>
  public const int OwnerIdFieldNumber = 28;
  /// <summary>
  /// Plain int with no presence bit. Zero is the default and counts as absent: an OwnerId of 0 is
  /// not written and cannot overwrite a non-zero value in MergeFrom(SCSnapshotData).
  /// </summary>
  private int ownerId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int OwnerId {
    get { return ownerId_; }
    set {
      ownerId_ = value;
    }
  }

  /// <summary>Field number for the "GoodRoleNoSelect" field.</summary>
  public const int GoodRoleNoSelectFieldNumber = 29;
  private SCTableGoodRoleNoSelect goodRoleNoSelect_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCTableGoodRoleNoSelect GoodRoleNoSelect {
    get { return goodRoleNoSelect_; }
    set {
      goodRoleNoSelect_ = value;
    }
  }

  /// <summary>Field number for the "MuteUser" field.</summary>
  public const int MuteUserFieldNumber = 30;
  /// <summary>
  /// Tag 242 is (30 &lt;&lt; 3) | 2, one length-delimited entry per muted user.
  /// </summary>
  private static readonly pb::FieldCodec<global::SCMuteUser> _repeated_muteUser_codec
      = pb::FieldCodec.ForMessage(242, global::SCMuteUser.Parser);
  private readonly pbc::RepeatedField<global::SCMuteUser> muteUser_ = new pbc::RepeatedField<global::SCMuteUser>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::SCMuteUser> MuteUser {
    get { return muteUser_; }
  }

  /// <summary>Field number for the "ChestSkill" field.</summary>
  public const int ChestSkillFieldNumber = 31;
  private SCGetChestSkill chestSkill_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCGetChestSkill ChestSkill {
    get { return chestSkill_; }
    set {
      chestSkill_ = value;
    }
  }

  /// <summary>Field number for the "InviteInfo" field.</summary>
  public const int InviteInfoFieldNumber = 32;
  /// <summary>
  /// Tag 258 is (32 &lt;&lt; 3) | 2. Field 32 is the highest field number in this message.
  /// </summary>
  private static readonly pb::FieldCodec<global::SCRoleInviteResponse> _repeated_inviteInfo_codec
      = pb::FieldCodec.ForMessage(258, global::SCRoleInviteResponse.Parser);
  private readonly pbc::RepeatedField<global::SCRoleInviteResponse> inviteInfo_ = new pbc::RepeatedField<global::SCRoleInviteResponse>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::SCRoleInviteResponse> InviteInfo {
    get { return inviteInfo_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as cast turns null or any other type into null, which the typed overload then rejects.
    return Equals(other as SCSnapshotData);
  }

  /// <summary>
  /// Value equality, checked field by field. Submessages are compared with object.Equals, where two
  /// nulls are equal and null against an instance is not. Repeated fields are compared through
  /// RepeatedField.Equals, which checks count and elements in order. The unknown fields are
  /// compared last, and the method returns at the first difference.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCSnapshotData other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // The same reference is equal to itself, which skips the field-by-field walk.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!object.Equals(TableInfo, other.TableInfo)) return false;
    if (!object.Equals(TimeStageInfo, other.TimeStageInfo)) return false;
    if (!object.Equals(AllowUseSkillNotice, other.AllowUseSkillNotice)) return false;
    if (!object.Equals(RoleBuffInfo, other.RoleBuffInfo)) return false;
    if (!object.Equals(SkillResponse, other.SkillResponse)) return false;
    if (!object.Equals(SkillSelectSHow, other.SkillSelectSHow)) return false;
    if(!speechChannel_.Equals(other.speechChannel_)) return false;
    if (!object.Equals(VoteShow, other.VoteShow)) return false;
    if (!object.Equals(StrInfo, other.StrInfo)) return false;
    if(!deathNotice_.Equals(other.deathNotice_)) return false;
    if (!object.Equals(DrawRoleInfo, other.DrawRoleInfo)) return false;
    // Compares through the getter. An unset field and one explicitly set to 0 therefore compare
    // equal here, although only the second is written by WriteTo.
    if (PoliceSeatId != other.PoliceSeatId) return false;
    if (!object.Equals(ScSpeakNotice, other.ScSpeakNotice)) return false;
    if (!object.Equals(VoteSeatIDs, other.VoteSeatIDs)) return false;
    if (!object.Equals(GiveUpSkill, other.GiveUpSkill)) return false;
    if(!joinPoliceSeatIds_.Equals(other.joinPoliceSeatIds_)) return false;
    if(!waterBreakSeatIds_.Equals(other.waterBreakSeatIds_)) return false;
    if (!object.Equals(ScTableRoleInfoToWolf, other.ScTableRoleInfoToWolf)) return false;
    if(!optType_.Equals(other.optType_)) return false;
    if (!object.Equals(TrialVotableSeatIds, other.TrialVotableSeatIds)) return false;
    // Compares strings by value. Neither side can be null, because the setter rejects null.
    if (GameId != other.GameId) return false;
    if (!object.Equals(PrivateChat, other.PrivateChat)) return false;
    if (!object.Equals(NotifyFreeSpeech, other.NotifyFreeSpeech)) return false;
    if(!nominateInfo_.Equals(other.nominateInfo_)) return false;
    if (!object.Equals(XunfeiInfo, other.XunfeiInfo)) return false;
    if (!object.Equals(ScQuickGameOverResponse, other.ScQuickGameOverResponse)) return false;
    if (!object.Equals(ScRestartGameResponse, other.ScRestartGameResponse)) return false;
    if (OwnerId != other.OwnerId) return false;
    if (!object.Equals(GoodRoleNoSelect, other.GoodRoleNoSelect)) return false;
    if(!muteUser_.Equals(other.muteUser_)) return false;
    if (!object.Equals(ChestSkill, other.ChestSkill)) return false;
    if(!inviteInfo_.Equals(other.inviteInfo_)) return false;
    // object.Equals treats two null unknown-field sets as equal, so two messages with no unknown
    // data pass this check.
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Starts at 1 and XORs in the hash of each field that counts as present, so equal messages get
  /// equal hashes. An absent submessage, an empty GameId, a zero OwnerId and an unset PoliceSeatId
  /// add nothing.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (tableInfo_ != null) hash ^= TableInfo.GetHashCode();
    if (timeStageInfo_ != null) hash ^= TimeStageInfo.GetHashCode();
    if (allowUseSkillNotice_ != null) hash ^= AllowUseSkillNotice.GetHashCode();
    if (roleBuffInfo_ != null) hash ^= RoleBuffInfo.GetHashCode();
    if (skillResponse_ != null) hash ^= SkillResponse.GetHashCode();
    if (skillSelectSHow_ != null) hash ^= SkillSelectSHow.GetHashCode();
    // Repeated fields are always folded in, because even an empty list has a hash.
    hash ^= speechChannel_.GetHashCode();
    if (voteShow_ != null) hash ^= VoteShow.GetHashCode();
    if (strInfo_ != null) hash ^= StrInfo.GetHashCode();
    hash ^= deathNotice_.GetHashCode();
    if (drawRoleInfo_ != null) hash ^= DrawRoleInfo.GetHashCode();
    // Keyed on presence, as in WriteTo. A PoliceSeatId explicitly set to 0 XORs in
    // 0.GetHashCode(), which is 0, so it leaves the hash unchanged and matches an unset field, as
    // Equals does.
    if (HasPoliceSeatId) hash ^= PoliceSeatId.GetHashCode();
    if (scSpeakNotice_ != null) hash ^= ScSpeakNotice.GetHashCode();
    if (voteSeatIDs_ != null) hash ^= VoteSeatIDs.GetHashCode();
    if (giveUpSkill_ != null) hash ^= GiveUpSkill.GetHashCode();
    hash ^= joinPoliceSeatIds_.GetHashCode();
    hash ^= waterBreakSeatIds_.GetHashCode();
    if (scTableRoleInfoToWolf_ != null) hash ^= ScTableRoleInfoToWolf.GetHashCode();
    hash ^= optType_.GetHashCode();
    if (trialVotableSeatIds_ != null) hash ^= TrialVotableSeatIds.GetHashCode();
    // Keyed on length because the empty string means absent; this matches the check in WriteTo.
    if (GameId.Length != 0) hash ^= GameId.GetHashCode();
    if (privateChat_ != null) hash ^= PrivateChat.GetHashCode();
    if (notifyFreeSpeech_ != null) hash ^= NotifyFreeSpeech.GetHashCode();
    hash ^= nominateInfo_.GetHashCode();
    if (xunfeiInfo_ != null) hash ^= XunfeiInfo.GetHashCode();
    if (scQuickGameOverResponse_ != null) hash ^= ScQuickGameOverResponse.GetHashCode();
    if (scRestartGameResponse_ != null) hash ^= ScRestartGameResponse.GetHashCode();
    if (OwnerId != 0) hash ^= OwnerId.GetHashCode();
    if (goodRoleNoSelect_ != null) hash ^= GoodRoleNoSelect.GetHashCode();
    hash ^= muteUser_.GetHashCode();
    if (chestSkill_ != null) hash ^= ChestSkill.GetHashCode();
    hash ^= inviteInfo_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Formats the message as JSON through the diagnostic formatter, meant for logs and debugging,
    // not as a wire format.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Serializes each present field in ascending field-number order, as a tag followed by its value,
  /// and appends unknown fields last. The byte count must equal CalculateSize, because length
  /// prefixes for this message are computed from it.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (tableInfo_ != null) {
      // Tag 10 is (1 << 3) | 2: field 1, length-delimited. WriteMessage then writes the
      // submessage's length and its bytes.
      output.WriteRawTag(10);
      output.WriteMessage(TableInfo);
    }
    if (timeStageInfo_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(TimeStageInfo);
    }
    if (allowUseSkillNotice_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(AllowUseSkillNotice);
    }
    if (roleBuffInfo_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(RoleBuffInfo);
    }
    if (skillResponse_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(SkillResponse);
    }
    if (skillSelectSHow_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(SkillSelectSHow);
    }
    // Writes one tag-58 entry per element; an empty list writes nothing.
    speechChannel_.WriteTo(output, _repeated_speechChannel_codec);
    if (voteShow_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(VoteShow);
    }
    if (strInfo_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(StrInfo);
    }
    deathNotice_.WriteTo(output, _repeated_deathNotice_codec);
    if (drawRoleInfo_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(DrawRoleInfo);
    }
    if (HasPoliceSeatId) {
      // Tag 96 is (12 << 3) | 0, the varint wire type. It is written whenever the presence bit is
      // set, even for the value 0.
      output.WriteRawTag(96);
      output.WriteInt32(PoliceSeatId);
    }
    if (scSpeakNotice_ != null) {
      output.WriteRawTag(106);
      output.WriteMessage(ScSpeakNotice);
    }
    if (voteSeatIDs_ != null) {
      output.WriteRawTag(114);
      output.WriteMessage(VoteSeatIDs);
    }
    if (giveUpSkill_ != null) {
      output.WriteRawTag(122);
      output.WriteMessage(GiveUpSkill);
    }
    joinPoliceSeatIds_.WriteTo(output, _repeated_joinPoliceSeatIds_codec);
    waterBreakSeatIds_.WriteTo(output, _repeated_waterBreakSeatIds_codec);
    if (scTableRoleInfoToWolf_ != null) {
      // Field numbers from 16 up need two tag bytes. For field 18, (18 << 3) | 2 is 146, which as
      // a varint becomes 0x92 0x01, passed here as 146 and 1.
      output.WriteRawTag(146, 1);
      output.WriteMessage(ScTableRoleInfoToWolf);
    }
    optType_.WriteTo(output, _repeated_optType_codec);
    // An empty GameId is skipped, so an empty id round-trips as absent and no zero-length string
    // is written.
    if (GameId.Length != 0) {
      // Field 20, length-delimited: (20 << 3) | 2 is 162, encoded as the bytes 162 and 1.
      output.WriteRawTag(162, 1);
      output.WriteString(GameId);
    }
    if (trialVotableSeatIds_ != null) {
      output.WriteRawTag(170, 1);
      output.WriteMessage(TrialVotableSeatIds);
    }
    if (privateChat_ != null) {
      output.WriteRawTag(178, 1);
      output.WriteMessage(PrivateChat);
    }
    if (notifyFreeSpeech_ != null) {
      output.WriteRawTag(186, 1);
      output.WriteMessage(NotifyFreeSpeech);
    }
    // Written between fields 23 and 25, which keeps the output in field-number order.
    nominateInfo_.WriteTo(output, _repeated_nominateInfo_codec);
    if (xunfeiInfo_ != null) {
      output.WriteRawTag(202, 1);
      output.WriteMessage(XunfeiInfo);
    }
    if (scQuickGameOverResponse_ != null) {
      output.WriteRawTag(210, 1);
      output.WriteMessage(ScQuickGameOverResponse);
    }
    if (scRestartGameResponse_ != null) {
      output.WriteRawTag(218, 1);
      output.WriteMessage(ScRestartGameResponse);
    }
    if (OwnerId != 0) {
      // Field 28 as a varint: 28 << 3 is 224, sent as the bytes 224 and 1.
      output.WriteRawTag(224, 1);
      output.WriteInt32(OwnerId);
    }
    if (goodRoleNoSelect_ != null) {
      output.WriteRawTag(234, 1);
      output.WriteMessage(GoodRoleNoSelect);
    }
    muteUser_.WriteTo(output, _repeated_muteUser_codec);
    if (chestSkill_ != null) {
      output.WriteRawTag(250, 1);
      output.WriteMessage(ChestSkill);
    }
    // Field 32 is the last known field; unknown fields follow it.
    inviteInfo_.WriteTo(output, _repeated_inviteInfo_codec);
    // Unknown fields gathered by parsing or merging are written back unchanged after the known
    // ones.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Returns the exact number of bytes WriteTo will produce by adding, for each present field, its
  /// tag size and its encoded value. It repeats WriteTo's conditions field by field, so a change to
  /// either method needs the same change in the other.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (tableInfo_ != null) {
      // The 1 is the one-byte tag; ComputeMessageSize adds the length prefix and the submessage's
      // own size.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(TableInfo);
    }
    if (timeStageInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(TimeStageInfo);
    }
    if (allowUseSkillNotice_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AllowUseSkillNotice);
    }
    if (roleBuffInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(RoleBuffInfo);
    }
    if (skillResponse_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SkillResponse);
    }
    if (skillSelectSHow_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SkillSelectSHow);
    }
    // The repeated codec counts the tags, any packed length prefix and every element.
    size += speechChannel_.CalculateSize(_repeated_speechChannel_codec);
    if (voteShow_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(VoteShow);
    }
    if (strInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(StrInfo);
    }
    size += deathNotice_.CalculateSize(_repeated_deathNotice_codec);
    if (drawRoleInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DrawRoleInfo);
    }
    if (HasPoliceSeatId) {
      // ComputeInt32Size measures a varint. A negative int takes ten bytes, so, for example,
      // PoliceSeatId = -1 costs 1 + 10 bytes here.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PoliceSeatId);
    }
    if (scSpeakNotice_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ScSpeakNotice);
    }
    if (voteSeatIDs_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(VoteSeatIDs);
    }
    if (giveUpSkill_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(GiveUpSkill);
    }
    size += joinPoliceSeatIds_.CalculateSize(_repeated_joinPoliceSeatIds_codec);
    size += waterBreakSeatIds_.CalculateSize(_repeated_waterBreakSeatIds_codec);
    if (scTableRoleInfoToWolf_ != null) {
      // The tag for field 18 takes two bytes, as in WriteTo; every field from 16 up adds 2 here.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ScTableRoleInfoToWolf);
    }
    size += optType_.CalculateSize(_repeated_optType_codec);
    if (trialVotableSeatIds_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(TrialVotableSeatIds);
    }
    if (GameId.Length != 0) {
      // Adds 2 tag bytes plus ComputeStringSize, which counts the length prefix and the UTF-8
      // bytes. A three-character ASCII id costs 2 + 1 + 3 = 6 bytes.
      size += 2 + pb::CodedOutputStream.ComputeStringSize(GameId);
    }
    if (privateChat_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PrivateChat);
    }
    if (notifyFreeSpeech_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(NotifyFreeSpeech);
    }
    size += nominateInfo_.CalculateSize(_repeated_nominateInfo_codec);
    if (xunfeiInfo_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(XunfeiInfo);
    }
    if (scQuickGameOverResponse_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ScQuickGameOverResponse);
    }
    if (scRestartGameResponse_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ScRestartGameResponse);
    }
    if (OwnerId != 0) {
      // OwnerId uses the same nonzero test as WriteTo, so a zero OwnerId adds no bytes.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(OwnerId);
    }
    if (goodRoleNoSelect_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(GoodRoleNoSelect);
    }
    size += muteUser_.CalculateSize(_repeated_muteUser_codec);
    if (chestSkill_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ChestSkill);
    }
    size += inviteInfo_.CalculateSize(_repeated_inviteInfo_codec);
    if (_unknownFields != null) {
      // Unknown fields add their own recorded size, so the total still matches what WriteTo emits.
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Folds another snapshot into this one. A present submessage is merged into this instance's
  /// submessage, which is created first if null. Repeated fields get the other's elements appended
  /// after this one's. GameId and OwnerId are overwritten only when the other's value is
  /// non-default, and PoliceSeatId only when it is set. A null argument leaves this instance
  /// unchanged.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCSnapshotData other) {
    if (other == null) {
      return;
    }
    if (other.tableInfo_ != null) {
      // Creating an empty instance first means merging into an absent field acts like a copy,
      // while merging into a present field keeps any values the other side does not set.
      if (tableInfo_ == null) {
        TableInfo = new global::SCTableInfo();
      }
      // Merging instead of assigning keeps this instance from holding the other's submessage
      // object.
      TableInfo.MergeFrom(other.TableInfo);
    }
    if (other.timeStageInfo_ != null) {
      if (timeStageInfo_ == null) {
        TimeStageInfo = new global::SCTimeStageInfo();
      }
      TimeStageInfo.MergeFrom(other.TimeStageInfo);
    }
    if (other.allowUseSkillNotice_ != null) {
      if (allowUseSkillNotice_ == null) {
        AllowUseSkillNotice = new global::SCAllowUseSkillNotice();
      }
      AllowUseSkillNotice.MergeFrom(other.AllowUseSkillNotice);
    }
    if (other.roleBuffInfo_ != null) {
      if (roleBuffInfo_ == null) {
        RoleBuffInfo = new global::SCRoleBuffInfo();
      }
      RoleBuffInfo.MergeFrom(other.RoleBuffInfo);
    }
    if (other.skillResponse_ != null) {
      if (skillResponse_ == null) {
        SkillResponse = new global::SCUseSkillResponse();
      }
      SkillResponse.MergeFrom(other.SkillResponse);
    }
    if (other.skillSelectSHow_ != null) {
      if (skillSelectSHow_ == null) {
        SkillSelectSHow = new global::SCSkillSelectTargetSHow();
      }
      SkillSelectSHow.MergeFrom(other.SkillSelectSHow);
    }
    // Appends instead of replacing: merging list [a] with [b] gives [a, b], so merging the same
    // snapshot twice duplicates its entries.
    speechChannel_.Add(other.speechChannel_);
    if (other.voteShow_ != null) {
      if (voteShow_ == null) {
        VoteShow = new global::SCVoteTicketTypeShow();
      }
      VoteShow.MergeFrom(other.VoteShow);
    }
    if (other.strInfo_ != null) {
      if (strInfo_ == null) {
        StrInfo = new global::SCPhaseStrDictionaryInfo();
      }
      StrInfo.MergeFrom(other.StrInfo);
    }
    deathNotice_.Add(other.deathNotice_);
    if (other.drawRoleInfo_ != null) {
      if (drawRoleInfo_ == null) {
        DrawRoleInfo = new global::SCDrawRoleInfo();
      }
      DrawRoleInfo.MergeFrom(other.DrawRoleInfo);
    }
    // Presence decides, not value: a PoliceSeatId explicitly set to 0 in the other overwrites this
    // one's value and marks it set.
    if (other.HasPoliceSeatId) {
      PoliceSeatId = other.PoliceSeatId;
    }
    if (other.scSpeakNotice_ != null) {
      if (scSpeakNotice_ == null) {
        ScSpeakNotice = new global::SCSpeakNotice();
      }
      ScSpeakNotice.MergeFrom(other.ScSpeakNotice);
    }
    if (other.voteSeatIDs_ != null) {
      if (voteSeatIDs_ == null) {
        VoteSeatIDs = new global::SCVotableSeatIDs();
      }
      VoteSeatIDs.MergeFrom(other.VoteSeatIDs);
    }
    if (other.giveUpSkill_ != null) {
      if (giveUpSkill_ == null) {
        GiveUpSkill = new global::AllGiveUpSkillInfo();
      }
      GiveUpSkill.MergeFrom(other.GiveUpSkill);
    }
    joinPoliceSeatIds_.Add(other.joinPoliceSeatIds_);
    waterBreakSeatIds_.Add(other.waterBreakSeatIds_);
    if (other.scTableRoleInfoToWolf_ != null) {
      if (scTableRoleInfoToWolf_ == null) {
        ScTableRoleInfoToWolf = new global::SCTableRoleInfoToWolf();
      }
      ScTableRoleInfoToWolf.MergeFrom(other.ScTableRoleInfoToWolf);
    }
    optType_.Add(other.optType_);
    if (other.trialVotableSeatIds_ != null) {
      if (trialVotableSeatIds_ == null) {
        TrialVotableSeatIds = new global::SCTrialVotableSeatIDs();
      }
      TrialVotableSeatIds.MergeFrom(other.TrialVotableSeatIds);
    }
    // Empty means absent, so an empty GameId in the other keeps this one's id. For example,
    // merging "" into "g1" leaves "g1".
    if (other.GameId.Length != 0) {
      GameId = other.GameId;
    }
    if (other.privateChat_ != null) {
      if (privateChat_ == null) {
        PrivateChat = new global::SCPrivateChat();
      }
      PrivateChat.MergeFrom(other.PrivateChat);
    }
    if (other.notifyFreeSpeech_ != null) {
      if (notifyFreeSpeech_ == null) {
        NotifyFreeSpeech = new global::SCNotifyFreeSpeech();
      }
      NotifyFreeSpeech.MergeFrom(other.NotifyFreeSpeech);
    }
    nominateInfo_.Add(other.nominateInfo_);
    if (other.xunfeiInfo_ != null) {
      if (xunfeiInfo_ == null) {
        XunfeiInfo = new global::SCXunfeiInfo();
      }
      XunfeiInfo.MergeFrom(other.XunfeiInfo);
    }
    if (other.scQuickGameOverResponse_ != null) {
      if (scQuickGameOverResponse_ == null) {
        ScQuickGameOverResponse = new global::SCQuickGameOverResponse();
      }
      ScQuickGameOverResponse.MergeFrom(other.ScQuickGameOverResponse);
    }
    if (other.scRestartGameResponse_ != null) {
      if (scRestartGameResponse_ == null) {
        ScRestartGameResponse = new global::SCRestartGameResponse();
      }
      ScRestartGameResponse.MergeFrom(other.ScRestartGameResponse);
    }
    // Zero counts as absent, so an OwnerId of 0 in the other never replaces, for example, a 7
    // here.
    if (other.OwnerId != 0) {
      OwnerId = other.OwnerId;
    }
    if (other.goodRoleNoSelect_ != null) {
      if (goodRoleNoSelect_ == null) {
        GoodRoleNoSelect = new global::SCTableGoodRoleNoSelect();
      }
      GoodRoleNoSelect.MergeFrom(other.GoodRoleNoSelect);
    }
    muteUser_.Add(other.muteUser_);
    if (other.chestSkill_ != null) {
      if (chestSkill_ == null) {
        ChestSkill = new global::SCGetChestSkill();
      }
      ChestSkill.MergeFrom(other.ChestSkill);
    }
    inviteInfo_.Add(other.inviteInfo_);
    // Combines both unknown-field sets, so unrecognized data from either side is written out
    // later.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tag-value pairs until ReadTag returns 0, which marks the end of the input, and routes
  /// each pair by its full tag (field number and wire type). Because it merges, parsing into a
  /// non-empty instance adds to it: repeated fields grow and submessages are merged.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Tags this message does not know are kept in _unknownFields instead of being dropped.
          // This includes a known field number that arrives with an unexpected wire type.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // A second occurrence of field 1 merges into the existing TableInfo instead of replacing
          // it, which is the protobuf rule for repeated singular message fields.
          if (tableInfo_ == null) {
            TableInfo = new global::SCTableInfo();
          }
          input.ReadMessage(TableInfo);
          break;
        }
        case 18: {
          if (timeStageInfo_ == null) {
            TimeStageInfo = new global::SCTimeStageInfo();
          }
          input.ReadMessage(TimeStageInfo);
          break;
        }
        case 26: {
          if (allowUseSkillNotice_ == null) {
            AllowUseSkillNotice = new global::SCAllowUseSkillNotice();
          }
          input.ReadMessage(AllowUseSkillNotice);
          break;
        }
        case 34: {
          if (roleBuffInfo_ == null) {
            RoleBuffInfo = new global::SCRoleBuffInfo();
          }
          input.ReadMessage(RoleBuffInfo);
          break;
        }
        case 42: {
          if (skillResponse_ == null) {
            SkillResponse = new global::SCUseSkillResponse();
          }
          input.ReadMessage(SkillResponse);
          break;
        }
        case 50: {
          if (skillSelectSHow_ == null) {
            SkillSelectSHow = new global::SCSkillSelectTargetSHow();
          }
          input.ReadMessage(SkillSelectSHow);
          break;
        }
        case 58: {
          // AddEntriesFrom reads the element behind this tag-58 occurrence and appends it to the
          // list.
          speechChannel_.AddEntriesFrom(input, _repeated_speechChannel_codec);
          break;
        }
        case 66: {
          if (voteShow_ == null) {
            VoteShow = new global::SCVoteTicketTypeShow();
          }
          input.ReadMessage(VoteShow);
          break;
        }
        case 74: {
          if (strInfo_ == null) {
            StrInfo = new global::SCPhaseStrDictionaryInfo();
          }
          input.ReadMessage(StrInfo);
          break;
        }
        case 82: {
          deathNotice_.AddEntriesFrom(input, _repeated_deathNotice_codec);
          break;
        }
        case 90: {
          if (drawRoleInfo_ == null) {
            DrawRoleInfo = new global::SCDrawRoleInfo();
          }
          input.ReadMessage(DrawRoleInfo);
          break;
        }
        case 96: {
          // Goes through the setter, so PoliceSeatId is marked present even when the value read is
          // 0.
          PoliceSeatId = input.ReadInt32();
          break;
        }
        case 106: {
          if (scSpeakNotice_ == null) {
            ScSpeakNotice = new global::SCSpeakNotice();
          }
          input.ReadMessage(ScSpeakNotice);
          break;
        }
        case 114: {
          if (voteSeatIDs_ == null) {
            VoteSeatIDs = new global::SCVotableSeatIDs();
          }
          input.ReadMessage(VoteSeatIDs);
          break;
        }
        case 122: {
          if (giveUpSkill_ == null) {
            GiveUpSkill = new global::AllGiveUpSkillInfo();
          }
          input.ReadMessage(GiveUpSkill);
          break;
        }
        // Accepts both tags for field 16: 130 for the packed form and 128, which is (16 << 3) | 0,
        // for values sent one varint per tag. AddEntriesFrom reads either form into the same list.
        case 130:
        case 128: {
          joinPoliceSeatIds_.AddEntriesFrom(input, _repeated_joinPoliceSeatIds_codec);
          break;
        }
        // Same pair for field 17: 138 for packed input and 136 for one varint per tag.
        case 138:
        case 136: {
          waterBreakSeatIds_.AddEntriesFrom(input, _repeated_waterBreakSeatIds_codec);
          break;
        }
        // ReadTag returns the whole decoded tag, so the two wire bytes 146 and 1 arrive here as
        // the single value 146.
        case 146: {
          if (scTableRoleInfoToWolf_ == null) {
            ScTableRoleInfoToWolf = new global::SCTableRoleInfoToWolf();
          }
          input.ReadMessage(ScTableRoleInfoToWolf);
          break;
        }
        case 154: {
          optType_.AddEntriesFrom(input, _repeated_optType_codec);
          break;
        }
        case 162: {
          // A later occurrence of tag 162 replaces any earlier GameId, so the last one wins.
          GameId = input.ReadString();
          break;
        }
        case 170: {
          if (trialVotableSeatIds_ == null) {
            TrialVotableSeatIds = new global::SCTrialVotableSeatIDs();
          }
          input.ReadMessage(TrialVotableSeatIds);
          break;
        }
        case 178: {
          if (privateChat_ == null) {
            PrivateChat = new global::SCPrivateChat();
          }
          input.ReadMessage(PrivateChat);
          break;
        }
        case 186: {
          if (notifyFreeSpeech_ == null) {
            NotifyFreeSpeech = new global::SCNotifyFreeSpeech();
          }
          input.ReadMessage(NotifyFreeSpeech);
          break;
        }
        case 194: {
          nominateInfo_.AddEntriesFrom(input, _repeated_nominateInfo_codec);
          break;
        }
        case 202: {
          if (xunfeiInfo_ == null) {
            XunfeiInfo = new global::SCXunfeiInfo();
          }
          input.ReadMessage(XunfeiInfo);
          break;
        }
        case 210: {
          if (scQuickGameOverResponse_ == null) {
            ScQuickGameOverResponse = new global::SCQuickGameOverResponse();
          }
          input.ReadMessage(ScQuickGameOverResponse);
          break;
        }
        case 218: {
          if (scRestartGameResponse_ == null) {
            ScRestartGameResponse = new global::SCRestartGameResponse();
          }
          input.ReadMessage(ScRestartGameResponse);
          break;
        }
        case 224: {
          // The last occurrence wins, and a 0 read here does replace an earlier value, unlike
          // MergeFrom(SCSnapshotData), which skips zero.
          OwnerId = input.ReadInt32();
          break;
        }
        case 234: {
          if (goodRoleNoSelect_ == null) {
            GoodRoleNoSelect = new global::SCTableGoodRoleNoSelect();
          }
          input.ReadMessage(GoodRoleNoSelect);
          break;
        }
        case 242: {
          muteUser_.AddEntriesFrom(input, _repeated_muteUser_codec);
          break;
        }
        case 250: {
          if (chestSkill_ == null) {
            ChestSkill = new global::SCGetChestSkill();
          }
          input.ReadMessage(ChestSkill);
          break;
        }
        case 258: {
          // Tag 258 is the highest tag this switch handles; any other tag falls through to the
          // default case and is kept as unknown.
          inviteInfo_.AddEntriesFrom(input, _repeated_inviteInfo_codec);
          break;
        }
      }
    }
  }
}

#endregion


#endregion Designer generated code
