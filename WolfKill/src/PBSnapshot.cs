/*
 * Holds one snapshot of room and game state as a protobuf message with 36 numbered fields (nested
 * messages, repeated lists, integers, booleans and strings) and converts it to and from the
 * protobuf binary wire format. Parser builds an empty instance and fills it through
 * MergeFrom(CodedInputStream). WriteTo emits the fields in field-number order, and CalculateSize
 * must report exactly the bytes WriteTo produces, because a parent message writes this one's
 * length prefix from it. Fields left at their default (0, false, empty string, null message, empty
 * list) are not written, and tags the reader does not recognise are kept in _unknownFields and
 * written back out. Clone, the copy constructor, MergeFrom, Equals and GetHashCode all walk the
 * same field list, so a field added to one of them must be added to all of them.
 */
using System;
using pb = global::Google.Protobuf;

/// <summary>
/// Implements the typed and untyped protobuf message interfaces, value equality and deep cloning;
/// being sealed, no subclass can add state that these serialization and equality methods would
/// miss.
/// </summary>
public sealed class PBSnapshot : global::Google.Protobuf.IMessage<PBSnapshot>, global::Google.Protobuf.IMessage, global::System.IEquatable<PBSnapshot>, global::Google.Protobuf.IDeepCloneable<PBSnapshot> {
    /// <summary>
    /// The factory lambda gives each parse a new empty PBSnapshot, which the parser then fills by
    /// merging from the input, so separately parsed messages do not share field objects.
    /// </summary>
    private static readonly global::Google.Protobuf.MessageParser<PBSnapshot> _parser = new global::Google.Protobuf.MessageParser<PBSnapshot>(() => new PBSnapshot());
    /// <summary>
    /// Keeps wire fields whose tags this class does not handle; it stays null until such a field is
    /// read or merged, and the methods below check for null before using it.
    /// </summary>
    private global::Google.Protobuf.UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static global::Google.Protobuf.MessageParser<PBSnapshot> Parser { get { return _parser; } }

    /// <summary>
    /// The index must match this message's position in PlatformReflection.Descriptor.MessageTypes,
    /// or reflection-based tools such as JsonFormatter in ToString will describe the wrong message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
        get { return global::PlatformReflection.Descriptor.MessageTypes[45]; }
    }

    /// <summary>
    /// The explicit interface form returns the same static descriptor, so callers holding only an
    /// IMessage reference still reach it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor {
        get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field at its declared default: empty repeated lists, empty strings, zero or
    /// false scalars and null sub-messages, which is the state WriteTo emits as zero bytes and
    /// CalculateSize reports as 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PBSnapshot() {
    }

    /// <summary>
    /// Deep copy: each non-null sub-message is cloned, and each repeated list is cloned
    /// (Google.Protobuf clones message elements individually), so later edits to the copy do not
    /// reach other. Null sub-messages stay null rather than becoming empty objects, which keeps
    /// "absent" distinct from "present but empty" on the wire.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PBSnapshot(PBSnapshot other) : this() {
      roomInfo_ = other.roomInfo_ != null ? other.roomInfo_.Clone() : null;
      agoraInfos_ = other.agoraInfos_.Clone();
      seatInfos_ = other.seatInfos_.Clone();
      playerActionInfo_ = other.playerActionInfo_ != null ? other.playerActionInfo_.Clone() : null;
      actionDone_ = other.actionDone_;
      gameProgressInfo_ = other.gameProgressInfo_ != null ? other.gameProgressInfo_.Clone() : null;
      gameLogs_ = other.gameLogs_.Clone();
      state_ = other.state_;
      roleId_ = other.roleId_;
      multiRoleIds_ = other.multiRoleIds_.Clone();
      exposes_ = other.exposes_;
      dropOutPolice_ = other.dropOutPolice_;
      bossInfo_ = other.bossInfo_ != null ? other.bossInfo_.Clone() : null;
      coins_ = other.coins_;
      cdTime_ = other.cdTime_;
      duel_ = other.duel_;
      mutiIdentiNum_ = other.mutiIdentiNum_;
      matchInfo_ = other.matchInfo_ != null ? other.matchInfo_.Clone() : null;
      teamId_ = other.teamId_;
      bossCreateDesk_ = other.bossCreateDesk_ != null ? other.bossCreateDesk_.Clone() : null;
      canLeaveMatch_ = other.canLeaveMatch_;
      gameStartTime_ = other.gameStartTime_;
      // Strings are immutable, so sharing the reference works as well as a copy.
      gameId_ = other.gameId_;
      recordScreenTime_ = other.recordScreenTime_;
      liveStatus_ = other.liveStatus_;
      gameMission_ = other.gameMission_;
      animationVersion_ = other.animationVersion_;
      playBgmUID_ = other.playBgmUID_;
      isAudience_ = other.isAudience_;
      audienceInfo_ = other.audienceInfo_ != null ? other.audienceInfo_.Clone() : null;
      sid_ = other.sid_;
      inGame_ = other.inGame_;
      gameRecordTimes_ = other.gameRecordTimes_;
      modeStatus_ = other.modeStatus_;
      sfv_ = other.sfv_;
      matchManageRole_ = other.matchManageRole_;
      // Copies the preserved foreign fields as well, so the clone re-serializes them just like the
      // source.
      _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Same deep copy as the copy constructor; satisfies IDeepCloneable&lt;PBSnapshot&gt;.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PBSnapshot Clone() {
      return new PBSnapshot(this);
    }

    /// <summary>Field number for the "roomInfo" field.</summary>
    public const int RoomInfoFieldNumber = 1;
    /// <summary>
    /// Optional sub-message: null means the field is absent and WriteTo skips it, while a non-null
    /// but empty instance is still written as tag 10 with length 0, costing 2 bytes.
    /// </summary>
    private PBRoomInfo roomInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PBRoomInfo RoomInfo {
      get { return roomInfo_; }
      // Stores the caller's instance as is, with no copy and no null check, so later changes to
      // that instance show up in this snapshot; the other message-typed setters behave the same
      // way.
      set {
        roomInfo_ = value;
      }
    }

    /// <summary>Field number for the "agoraInfos" field.</summary>
    public const int AgoraInfosFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 with wire type 2 (2 &lt;&lt; 3 | 2 = 18); each PBAgoraChannelInfo element
    /// is written as its own length-delimited record under this tag.
    /// </summary>
    private static readonly global::Google.Protobuf.FieldCodec<PBAgoraChannelInfo> _repeated_agoraInfos_codec
        = global::Google.Protobuf.FieldCodec.ForMessage(18, global::PBAgoraChannelInfo.Parser);
    /// <summary>
    /// Readonly and exposed without a setter, so callers edit the list in place; it can never be
    /// null, which is why WriteTo, CalculateSize and MergeFrom use it without a null check.
    /// </summary>
    private readonly global::Google.Protobuf.Collections.RepeatedField<PBAgoraChannelInfo> agoraInfos_ = new global::Google.Protobuf.Collections.RepeatedField<PBAgoraChannelInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<PBAgoraChannelInfo> AgoraInfos {
      get { return agoraInfos_; }
    }

    /// <summary>Field number for the "seatInfos" field.</summary>
    public const int SeatInfosFieldNumber = 3;
    /// <summary>
    /// Tag 26 = 3 &lt;&lt; 3 | 2; one length-delimited record per seat entry.
    /// </summary>
    private static readonly global::Google.Protobuf.FieldCodec<PBSeatInfo> _repeated_seatInfos_codec
        = global::Google.Protobuf.FieldCodec.ForMessage(26, global::PBSeatInfo.Parser);
    private readonly global::Google.Protobuf.Collections.RepeatedField<PBSeatInfo> seatInfos_ = new global::Google.Protobuf.Collections.RepeatedField<PBSeatInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<PBSeatInfo> SeatInfos {
      get { return seatInfos_; }
    }

    /// <summary>Field number for the "playerActionInfo" field.</summary>
    public const int PlayerActionInfoFieldNumber = 4;
    private PBPlayerActionInfo playerActionInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PBPlayerActionInfo PlayerActionInfo {
      get { return playerActionInfo_; }
      set {
        playerActionInfo_ = value;
      }
    }

    /// <summary>Field number for the "actionDone" field.</summary>
    public const int ActionDoneFieldNumber = 5;
    private bool actionDone_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ActionDone {
      get { return actionDone_; }
      set {
        actionDone_ = value;
      }
    }

    /// <summary>Field number for the "gameProgressInfo" field.</summary>
    public const int GameProgressInfoFieldNumber = 6;
    private PBGameProgressInfo gameProgressInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PBGameProgressInfo GameProgressInfo {
      get { return gameProgressInfo_; }
      set {
        gameProgressInfo_ = value;
      }
    }

    /// <summary>Field number for the "gameLogs" field.</summary>
    public const int GameLogsFieldNumber = 7;
    /// <summary>
    /// Tag 58 = 7 &lt;&lt; 3 | 2; log entries keep their list order both when written and when read
    /// back.
    /// </summary>
    private static readonly global::Google.Protobuf.FieldCodec<PBGameLog> _repeated_gameLogs_codec
        = global::Google.Protobuf.FieldCodec.ForMessage(58, global::PBGameLog.Parser);
    private readonly global::Google.Protobuf.Collections.RepeatedField<PBGameLog> gameLogs_ = new global::Google.Protobuf.Collections.RepeatedField<PBGameLog>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<PBGameLog> GameLogs {
      get { return gameLogs_; }
    }

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 8;
    private int state_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "roleId" field.</summary>
    public const int RoleIdFieldNumber = 9;
    private int roleId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RoleId {
      get { return roleId_; }
      set {
        roleId_ = value;
      }
    }

    /// <summary>Field number for the "multiRoleIds" field.</summary>
    public const int MultiRoleIdsFieldNumber = 10;
    /// <summary>
    /// Tag 82 = 10 &lt;&lt; 3 | 2 selects the packed form: WriteTo emits one length-delimited block
    /// holding all the int32 varints instead of one tag per value. The reader also accepts the
    /// unpacked tag 80.
    /// </summary>
    private static readonly global::Google.Protobuf.FieldCodec<int> _repeated_multiRoleIds_codec
        = global::Google.Protobuf.FieldCodec.ForInt32(82);
    private readonly global::Google.Protobuf.Collections.RepeatedField<int> multiRoleIds_ = new global::Google.Protobuf.Collections.RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<int> MultiRoleIds {
      get { return multiRoleIds_; }
    }

    /// <summary>Field number for the "exposes" field.</summary>
    public const int ExposesFieldNumber = 11;
    private bool exposes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Exposes {
      get { return exposes_; }
      set {
        exposes_ = value;
      }
    }

    /// <summary>Field number for the "dropOutPolice" field.</summary>
    public const int DropOutPoliceFieldNumber = 12;
    private bool dropOutPolice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DropOutPolice {
      get { return dropOutPolice_; }
      set {
        dropOutPolice_ = value;
      }
    }

    /// <summary>Field number for the "bossInfo" field.</summary>
    public const int BossInfoFieldNumber = 13;
    private PBBossInfo bossInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PBBossInfo BossInfo {
      get { return bossInfo_; }
      set {
        bossInfo_ = value;
      }
    }

    /// <summary>Field number for the "coins" field.</summary>
    public const int CoinsFieldNumber = 14;
    private int coins_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Coins {
      get { return coins_; }
      set {
        coins_ = value;
      }
    }

    /// <summary>Field number for the "cdTime" field.</summary>
    public const int CdTimeFieldNumber = 15;
    private int cdTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CdTime {
      get { return cdTime_; }
      set {
        cdTime_ = value;
      }
    }

    /// <summary>Field number for the "duel" field.</summary>
    public const int DuelFieldNumber = 16;
    private bool duel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Duel {
      get { return duel_; }
      set {
        duel_ = value;
      }
    }

    /// <summary>Field number for the "mutiIdentiNum" field.</summary>
    public const int MutiIdentiNumFieldNumber = 17;
    private int mutiIdentiNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MutiIdentiNum {
      get { return mutiIdentiNum_; }
      set {
        mutiIdentiNum_ = value;
      }
    }

    /// <summary>Field number for the "matchInfo" field.</summary>
    public const int MatchInfoFieldNumber = 18;
    /// <summary>
    /// Field 18's tag is 18 &lt;&lt; 3 | 2 = 146, which exceeds 127 and so needs two varint bytes:
    /// the low seven bits 18 with the continuation bit give 146, then 146 &gt;&gt; 7 = 1, matching
    /// the raw tag 146, 1 in WriteTo.
    /// </summary>
    private PBMatchInfo matchInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PBMatchInfo MatchInfo {
      get { return matchInfo_; }
      set {
        matchInfo_ = value;
      }
    }

    /// <summary>Field number for the "teamId" field.</summary>
    public const int TeamIdFieldNumber = 19;
    private int teamId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TeamId {
      get { return teamId_; }
      set {
        teamId_ = value;
      }
    }

    /// <summary>Field number for the "bossCreateDesk" field.</summary>
    public const int BossCreateDeskFieldNumber = 20;
    private PBBossCreateDeskInfo bossCreateDesk_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PBBossCreateDeskInfo BossCreateDesk {
      get { return bossCreateDesk_; }
      set {
        bossCreateDesk_ = value;
      }
    }

    /// <summary>Field number for the "canLeaveMatch" field.</summary>
    public const int CanLeaveMatchFieldNumber = 21;
    private bool canLeaveMatch_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanLeaveMatch {
      get { return canLeaveMatch_; }
      set {
        canLeaveMatch_ = value;
      }
    }

    /// <summary>Field number for the "gameStartTime" field.</summary>
    public const int GameStartTimeFieldNumber = 22;
    /// <summary>
    /// A 64-bit field: WriteTo uses WriteInt64, CalculateSize uses ComputeInt64Size and the reader
    /// uses ReadInt64, so changing its type means changing all three together.
    /// </summary>
    private long gameStartTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long GameStartTime {
      get { return gameStartTime_; }
      set {
        gameStartTime_ = value;
      }
    }

    /// <summary>Field number for the "gameId" field.</summary>
    public const int GameIdFieldNumber = 23;
    /// <summary>
    /// Starts as the empty string rather than null, which lets WriteTo, CalculateSize, GetHashCode
    /// and MergeFrom read GameId.Length without a null check.
    /// </summary>
    private string gameId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GameId {
      get { return gameId_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, keeping the non-null rule those
        // Length checks depend on; assign "" to clear the field.
        gameId_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "recordScreenTime" field.</summary>
    public const int RecordScreenTimeFieldNumber = 24;
    private int recordScreenTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RecordScreenTime {
      get { return recordScreenTime_; }
      set {
        recordScreenTime_ = value;
      }
    }

    /// <summary>Field number for the "liveStatus" field.</summary>
    public const int LiveStatusFieldNumber = 25;
    private int liveStatus_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LiveStatus {
      get { return liveStatus_; }
      set {
        liveStatus_ = value;
      }
    }

    /// <summary>Field number for the "gameMission" field.</summary>
    public const int GameMissionFieldNumber = 26;
    private bool gameMission_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool GameMission {
      get { return gameMission_; }
      set {
        gameMission_ = value;
      }
    }

    /// <summary>Field number for the "animation_version" field.</summary>
    public const int AnimationVersionFieldNumber = 27;
    private int animationVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AnimationVersion {
      get { return animationVersion_; }
      set {
        animationVersion_ = value;
      }
    }

    /// <summary>Field number for the "playBgmUID" field.</summary>
    public const int PlayBgmUIDFieldNumber = 28;
    /// <summary>
    /// Follows the same rule as GameId: it defaults to "" and its setter rejects null, so the
    /// Length checks below are safe to make.
    /// </summary>
    private string playBgmUID_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PlayBgmUID {
      get { return playBgmUID_; }
      set {
        playBgmUID_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "isAudience" field.</summary>
    public const int IsAudienceFieldNumber = 29;
    private bool isAudience_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsAudience {
      get { return isAudience_; }
      set {
        isAudience_ = value;
      }
    }

    /// <summary>Field number for the "audienceInfo" field.</summary>
    public const int AudienceInfoFieldNumber = 30;
    private AudienceInfo audienceInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AudienceInfo AudienceInfo {
      get { return audienceInfo_; }
      set {
        audienceInfo_ = value;
      }
    }

    /// <summary>Field number for the "sid" field.</summary>
    public const int SidFieldNumber = 31;
    private int sid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sid {
      get { return sid_; }
      set {
        sid_ = value;
      }
    }

    /// <summary>Field number for the "inGame" field.</summary>
    public const int InGameFieldNumber = 32;
    private int inGame_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int InGame {
      get { return inGame_; }
      set {
        inGame_ = value;
      }
    }

    /// <summary>Field number for the "gameRecordTimes" field.</summary>
    public const int GameRecordTimesFieldNumber = 33;
    private int gameRecordTimes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GameRecordTimes {
      get { return gameRecordTimes_; }
      set {
        gameRecordTimes_ = value;
      }
    }

    /// <summary>Field number for the "modeStatus" field.</summary>
    public const int ModeStatusFieldNumber = 34;
    private int modeStatus_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ModeStatus {
      get { return modeStatus_; }
      set {
        modeStatus_ = value;
      }
    }

    /// <summary>Field number for the "sfv" field.</summary>
    public const int SfvFieldNumber = 35;
    private bool sfv_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Sfv {
      get { return sfv_; }
      set {
        sfv_ = value;
      }
    }

    /// <summary>Field number for the "matchManageRole" field.</summary>
    public const int MatchManageRoleFieldNumber = 36;
    private int matchManageRole_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MatchManageRole {
      get { return matchManageRole_; }
      set {
        matchManageRole_ = value;
      }
    }

    /// <summary>
    /// Casts with "as", so an argument of any other type becomes null and the typed overload
    /// returns false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PBSnapshot);
    }

    /// <summary>
    /// Value equality field by field. Sub-messages are compared with object.Equals, so two nulls
    /// are equal but a null and an empty instance are not. Repeated lists are compared by count and
    /// by element in order, scalars and strings by value, and unknown fields last. The first
    /// mismatch returns false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PBSnapshot other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Comparing an instance with itself skips the field walk.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(RoomInfo, other.RoomInfo)) return false;
      if(!agoraInfos_.Equals(other.agoraInfos_)) return false;
      if(!seatInfos_.Equals(other.seatInfos_)) return false;
      if (!object.Equals(PlayerActionInfo, other.PlayerActionInfo)) return false;
      if (ActionDone != other.ActionDone) return false;
      if (!object.Equals(GameProgressInfo, other.GameProgressInfo)) return false;
      if(!gameLogs_.Equals(other.gameLogs_)) return false;
      if (State != other.State) return false;
      if (RoleId != other.RoleId) return false;
      if(!multiRoleIds_.Equals(other.multiRoleIds_)) return false;
      if (Exposes != other.Exposes) return false;
      if (DropOutPolice != other.DropOutPolice) return false;
      if (!object.Equals(BossInfo, other.BossInfo)) return false;
      if (Coins != other.Coins) return false;
      if (CdTime != other.CdTime) return false;
      if (Duel != other.Duel) return false;
      if (MutiIdentiNum != other.MutiIdentiNum) return false;
      if (!object.Equals(MatchInfo, other.MatchInfo)) return false;
      if (TeamId != other.TeamId) return false;
      if (!object.Equals(BossCreateDesk, other.BossCreateDesk)) return false;
      if (CanLeaveMatch != other.CanLeaveMatch) return false;
      if (GameStartTime != other.GameStartTime) return false;
      if (GameId != other.GameId) return false;
      if (RecordScreenTime != other.RecordScreenTime) return false;
      if (LiveStatus != other.LiveStatus) return false;
      if (GameMission != other.GameMission) return false;
      if (AnimationVersion != other.AnimationVersion) return false;
      if (PlayBgmUID != other.PlayBgmUID) return false;
      if (IsAudience != other.IsAudience) return false;
      if (!object.Equals(AudienceInfo, other.AudienceInfo)) return false;
      if (Sid != other.Sid) return false;
      if (InGame != other.InGame) return false;
      if (GameRecordTimes != other.GameRecordTimes) return false;
      if (ModeStatus != other.ModeStatus) return false;
      if (Sfv != other.Sfv) return false;
      if (MatchManageRole != other.MatchManageRole) return false;
      // The static object.Equals is null-safe here, so two messages that both have no unknown
      // fields compare equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// XORs the hash of each non-default field into a seed of 1. Defaults are skipped so that they
    /// contribute nothing, consistent with Equals treating two defaults as equal. Repeated lists
    /// are mixed in unconditionally. Example: with only State = 3 and RoleId = 5 set, the result is
    /// 1 ^ (the four list hashes) ^ 3 ^ 5, since Int32.GetHashCode returns the value itself.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The hash depends on mutable fields, so a snapshot stored as a dictionary key or in a set
      // must not be edited while it is stored there.
      if (roomInfo_ != null) hash ^= RoomInfo.GetHashCode();
      hash ^= agoraInfos_.GetHashCode();
      hash ^= seatInfos_.GetHashCode();
      if (playerActionInfo_ != null) hash ^= PlayerActionInfo.GetHashCode();
      if (ActionDone != false) hash ^= ActionDone.GetHashCode();
      if (gameProgressInfo_ != null) hash ^= GameProgressInfo.GetHashCode();
      hash ^= gameLogs_.GetHashCode();
      if (State != 0) hash ^= State.GetHashCode();
      if (RoleId != 0) hash ^= RoleId.GetHashCode();
      hash ^= multiRoleIds_.GetHashCode();
      if (Exposes != false) hash ^= Exposes.GetHashCode();
      if (DropOutPolice != false) hash ^= DropOutPolice.GetHashCode();
      if (bossInfo_ != null) hash ^= BossInfo.GetHashCode();
      if (Coins != 0) hash ^= Coins.GetHashCode();
      if (CdTime != 0) hash ^= CdTime.GetHashCode();
      if (Duel != false) hash ^= Duel.GetHashCode();
      if (MutiIdentiNum != 0) hash ^= MutiIdentiNum.GetHashCode();
      if (matchInfo_ != null) hash ^= MatchInfo.GetHashCode();
      if (TeamId != 0) hash ^= TeamId.GetHashCode();
      if (bossCreateDesk_ != null) hash ^= BossCreateDesk.GetHashCode();
      if (CanLeaveMatch != false) hash ^= CanLeaveMatch.GetHashCode();
      if (GameStartTime != 0L) hash ^= GameStartTime.GetHashCode();
      if (GameId.Length != 0) hash ^= GameId.GetHashCode();
      if (RecordScreenTime != 0) hash ^= RecordScreenTime.GetHashCode();
      if (LiveStatus != 0) hash ^= LiveStatus.GetHashCode();
      if (GameMission != false) hash ^= GameMission.GetHashCode();
      if (AnimationVersion != 0) hash ^= AnimationVersion.GetHashCode();
      if (PlayBgmUID.Length != 0) hash ^= PlayBgmUID.GetHashCode();
      if (IsAudience != false) hash ^= IsAudience.GetHashCode();
      if (audienceInfo_ != null) hash ^= AudienceInfo.GetHashCode();
      if (Sid != 0) hash ^= Sid.GetHashCode();
      if (InGame != 0) hash ^= InGame.GetHashCode();
      if (GameRecordTimes != 0) hash ^= GameRecordTimes.GetHashCode();
      if (ModeStatus != 0) hash ^= ModeStatus.GetHashCode();
      if (Sfv != false) hash ^= Sfv.GetHashCode();
      if (MatchManageRole != 0) hash ^= MatchManageRole.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Renders the message as JSON through JsonFormatter.ToDiagnosticString, a text form intended
    /// for logs and debugging, not the binary wire format.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return global::Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each present field as a raw tag followed by its value, in ascending field-number
    /// order; sub-messages get a length prefix taken from their own CalculateSize. The branches
    /// here must match CalculateSize one for one, because a parent message sizes this one before
    /// writing it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(global::Google.Protobuf.CodedOutputStream output) {
      if (roomInfo_ != null) {
        // Tag 10 = 1 << 3 | 2, the length-delimited wire type used for nested messages.
        output.WriteRawTag(10);
        output.WriteMessage(RoomInfo);
      }
      // An empty list writes nothing, so no presence check is needed around repeated fields.
      agoraInfos_.WriteTo(output, _repeated_agoraInfos_codec);
      seatInfos_.WriteTo(output, _repeated_seatInfos_codec);
      if (playerActionInfo_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(PlayerActionInfo);
      }
      if (ActionDone != false) {
        // Tag 40 = 5 << 3 | 0 (varint); a true bool is the single byte 1, and false is never
        // written.
        output.WriteRawTag(40);
        output.WriteBool(ActionDone);
      }
      if (gameProgressInfo_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(GameProgressInfo);
      }
      gameLogs_.WriteTo(output, _repeated_gameLogs_codec);
      if (State != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(State);
      }
      if (RoleId != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(RoleId);
      }
      // Written as one packed block through the tag-82 codec, or as nothing when the list is
      // empty.
      multiRoleIds_.WriteTo(output, _repeated_multiRoleIds_codec);
      if (Exposes != false) {
        output.WriteRawTag(88);
        output.WriteBool(Exposes);
      }
      if (DropOutPolice != false) {
        output.WriteRawTag(96);
        output.WriteBool(DropOutPolice);
      }
      if (bossInfo_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(BossInfo);
      }
      if (Coins != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(Coins);
      }
      if (CdTime != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(CdTime);
      }
      if (Duel != false) {
        // From field 16 on, the tag no longer fits in seven bits: 16 << 3 = 128 encodes as the
        // varint bytes 128, 1, hence the two-byte raw tag.
        output.WriteRawTag(128, 1);
        output.WriteBool(Duel);
      }
      if (MutiIdentiNum != 0) {
        output.WriteRawTag(136, 1);
        output.WriteInt32(MutiIdentiNum);
      }
      if (matchInfo_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(MatchInfo);
      }
      if (TeamId != 0) {
        output.WriteRawTag(152, 1);
        output.WriteInt32(TeamId);
      }
      if (bossCreateDesk_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(BossCreateDesk);
      }
      if (CanLeaveMatch != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(CanLeaveMatch);
      }
      if (GameStartTime != 0L) {
        // The bytes 176, 1 are the varint of 22 << 3 | 0 = 176: the low seven bits are 48, which
        // with the continuation bit give 176, then 176 >> 7 = 1.
        output.WriteRawTag(176, 1);
        output.WriteInt64(GameStartTime);
      }
      if (GameId.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(GameId);
      }
      if (RecordScreenTime != 0) {
        output.WriteRawTag(192, 1);
        output.WriteInt32(RecordScreenTime);
      }
      if (LiveStatus != 0) {
        output.WriteRawTag(200, 1);
        output.WriteInt32(LiveStatus);
      }
      if (GameMission != false) {
        output.WriteRawTag(208, 1);
        output.WriteBool(GameMission);
      }
      if (AnimationVersion != 0) {
        output.WriteRawTag(216, 1);
        output.WriteInt32(AnimationVersion);
      }
      if (PlayBgmUID.Length != 0) {
        output.WriteRawTag(226, 1);
        output.WriteString(PlayBgmUID);
      }
      if (IsAudience != false) {
        output.WriteRawTag(232, 1);
        output.WriteBool(IsAudience);
      }
      if (audienceInfo_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(AudienceInfo);
      }
      if (Sid != 0) {
        output.WriteRawTag(248, 1);
        output.WriteInt32(Sid);
      }
      if (InGame != 0) {
        // Field 32 gives 32 << 3 = 256, whose varint is 0 | 128 = 128 followed by 256 >> 7 = 2.
        output.WriteRawTag(128, 2);
        output.WriteInt32(InGame);
      }
      if (GameRecordTimes != 0) {
        output.WriteRawTag(136, 2);
        output.WriteInt32(GameRecordTimes);
      }
      if (ModeStatus != 0) {
        output.WriteRawTag(144, 2);
        output.WriteInt32(ModeStatus);
      }
      if (Sfv != false) {
        output.WriteRawTag(152, 2);
        output.WriteBool(Sfv);
      }
      if (MatchManageRole != 0) {
        output.WriteRawTag(160, 2);
        output.WriteInt32(MatchManageRole);
      }
      // Preserved unknown fields are written last, after all known fields, so a message read and
      // written back keeps data this class does not model.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Returns the byte count WriteTo will emit: each present field costs its tag length plus its
    /// value length, under the same default checks WriteTo uses.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (roomInfo_ != null) {
        // One tag byte plus ComputeMessageSize, which counts both the nested message's length
        // prefix and its own bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RoomInfo);
      }
      size += agoraInfos_.CalculateSize(_repeated_agoraInfos_codec);
      size += seatInfos_.CalculateSize(_repeated_seatInfos_codec);
      if (playerActionInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PlayerActionInfo);
      }
      if (ActionDone != false) {
        // One tag byte plus one byte for the bool.
        size += 1 + 1;
      }
      if (gameProgressInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GameProgressInfo);
      }
      size += gameLogs_.CalculateSize(_repeated_gameLogs_codec);
      if (State != 0) {
        // Int32 uses varint sizing. State = 300 needs 2 bytes, so the field costs 3, while a
        // negative value is sign-extended and takes 10 bytes, making the field 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(State);
      }
      if (RoleId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoleId);
      }
      size += multiRoleIds_.CalculateSize(_repeated_multiRoleIds_codec);
      if (Exposes != false) {
        size += 1 + 1;
      }
      if (DropOutPolice != false) {
        size += 1 + 1;
      }
      if (bossInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BossInfo);
      }
      if (Coins != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Coins);
      }
      if (CdTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CdTime);
      }
      if (Duel != false) {
        // Fields 16 to 36 have two-byte tags, so the constant becomes 2 and a true Duel costs 2 +
        // 1 = 3 bytes.
        size += 2 + 1;
      }
      if (MutiIdentiNum != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MutiIdentiNum);
      }
      if (matchInfo_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MatchInfo);
      }
      if (TeamId != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(TeamId);
      }
      if (bossCreateDesk_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BossCreateDesk);
      }
      if (CanLeaveMatch != false) {
        size += 2 + 1;
      }
      if (GameStartTime != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(GameStartTime);
      }
      if (GameId.Length != 0) {
        // ComputeStringSize counts the UTF-8 byte length plus that length's varint prefix, not the
        // char count. GameId = "abc" costs 2 + 1 + 3 = 6 bytes.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(GameId);
      }
      if (RecordScreenTime != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(RecordScreenTime);
      }
      if (LiveStatus != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(LiveStatus);
      }
      if (GameMission != false) {
        size += 2 + 1;
      }
      if (AnimationVersion != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(AnimationVersion);
      }
      if (PlayBgmUID.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(PlayBgmUID);
      }
      if (IsAudience != false) {
        size += 2 + 1;
      }
      if (audienceInfo_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AudienceInfo);
      }
      if (Sid != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(Sid);
      }
      if (InGame != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(InGame);
      }
      if (GameRecordTimes != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(GameRecordTimes);
      }
      if (ModeStatus != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ModeStatus);
      }
      if (Sfv != false) {
        size += 2 + 1;
      }
      if (MatchManageRole != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MatchManageRole);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges other into this message. Scalars and strings overwrite, present sub-messages merge
    /// recursively, and repeated lists append. Since defaults are skipped, a 0, false or "" in
    /// other cannot clear a value here. A null other leaves this message unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PBSnapshot other) {
      if (other == null) {
        return;
      }
      if (other.roomInfo_ != null) {
        // Creates an empty target first so the nested MergeFrom has something to merge into; a
        // null sub-message in other leaves this side untouched.
        if (roomInfo_ == null) {
          RoomInfo = new PBRoomInfo();
        }
        RoomInfo.MergeFrom(other.RoomInfo);
      }
      // Appends rather than replaces, so merging the same snapshot twice doubles the agora, seat,
      // log and role-id entries.
      agoraInfos_.Add(other.agoraInfos_);
      seatInfos_.Add(other.seatInfos_);
      if (other.playerActionInfo_ != null) {
        if (playerActionInfo_ == null) {
          PlayerActionInfo = new PBPlayerActionInfo();
        }
        PlayerActionInfo.MergeFrom(other.PlayerActionInfo);
      }
      if (other.ActionDone != false) {
        // Only true can be carried over: merging an other whose ActionDone is false leaves a true
        // value here unchanged.
        ActionDone = other.ActionDone;
      }
      if (other.gameProgressInfo_ != null) {
        if (gameProgressInfo_ == null) {
          GameProgressInfo = new PBGameProgressInfo();
        }
        GameProgressInfo.MergeFrom(other.GameProgressInfo);
      }
      gameLogs_.Add(other.gameLogs_);
      if (other.State != 0) {
        State = other.State;
      }
      if (other.RoleId != 0) {
        RoleId = other.RoleId;
      }
      multiRoleIds_.Add(other.multiRoleIds_);
      if (other.Exposes != false) {
        Exposes = other.Exposes;
      }
      if (other.DropOutPolice != false) {
        DropOutPolice = other.DropOutPolice;
      }
      if (other.bossInfo_ != null) {
        if (bossInfo_ == null) {
          BossInfo = new PBBossInfo();
        }
        BossInfo.MergeFrom(other.BossInfo);
      }
      if (other.Coins != 0) {
        Coins = other.Coins;
      }
      if (other.CdTime != 0) {
        CdTime = other.CdTime;
      }
      if (other.Duel != false) {
        Duel = other.Duel;
      }
      if (other.MutiIdentiNum != 0) {
        MutiIdentiNum = other.MutiIdentiNum;
      }
      if (other.matchInfo_ != null) {
        if (matchInfo_ == null) {
          MatchInfo = new PBMatchInfo();
        }
        MatchInfo.MergeFrom(other.MatchInfo);
      }
      if (other.TeamId != 0) {
        TeamId = other.TeamId;
      }
      if (other.bossCreateDesk_ != null) {
        if (bossCreateDesk_ == null) {
          BossCreateDesk = new PBBossCreateDeskInfo();
        }
        BossCreateDesk.MergeFrom(other.BossCreateDesk);
      }
      if (other.CanLeaveMatch != false) {
        CanLeaveMatch = other.CanLeaveMatch;
      }
      if (other.GameStartTime != 0L) {
        GameStartTime = other.GameStartTime;
      }
      // An empty string counts as unset and is not copied, so a value here can't be cleared by
      // merging.
      if (other.GameId.Length != 0) {
        GameId = other.GameId;
      }
      if (other.RecordScreenTime != 0) {
        RecordScreenTime = other.RecordScreenTime;
      }
      if (other.LiveStatus != 0) {
        LiveStatus = other.LiveStatus;
      }
      if (other.GameMission != false) {
        GameMission = other.GameMission;
      }
      if (other.AnimationVersion != 0) {
        AnimationVersion = other.AnimationVersion;
      }
      if (other.PlayBgmUID.Length != 0) {
        PlayBgmUID = other.PlayBgmUID;
      }
      if (other.IsAudience != false) {
        IsAudience = other.IsAudience;
      }
      if (other.audienceInfo_ != null) {
        if (audienceInfo_ == null) {
          AudienceInfo = new AudienceInfo();
        }
        AudienceInfo.MergeFrom(other.AudienceInfo);
      }
      if (other.Sid != 0) {
        Sid = other.Sid;
      }
      if (other.InGame != 0) {
        InGame = other.InGame;
      }
      if (other.GameRecordTimes != 0) {
        GameRecordTimes = other.GameRecordTimes;
      }
      if (other.ModeStatus != 0) {
        ModeStatus = other.ModeStatus;
      }
      if (other.Sfv != false) {
        Sfv = other.Sfv;
      }
      if (other.MatchManageRole != 0) {
        MatchManageRole = other.MatchManageRole;
      }
      // Combines both unknown-field sets so that fields neither side models survive the merge.
      _unknownFields = global::Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tag after tag until ReadTag returns 0, which marks the end of the input or of the
    /// current nested message's length limit. Each tag is dispatched on its full value, field
    /// number and wire type together.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unhandled tags, including a handled field number arriving with a different wire
            // type, are stored in _unknownFields rather than rejected, and WriteTo sends them back
            // out.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A repeated tag 10 merges into the existing RoomInfo rather than replacing it,
            // following protobuf's rule for singular message fields; the other sub-message cases
            // do the same.
            if (roomInfo_ == null) {
              RoomInfo = new PBRoomInfo();
            }
            input.ReadMessage(RoomInfo);
            break;
          }
          case 18: {
            // Each occurrence of tag 18 reads one element and appends it to the list.
            agoraInfos_.AddEntriesFrom(input, _repeated_agoraInfos_codec);
            break;
          }
          case 26: {
            seatInfos_.AddEntriesFrom(input, _repeated_seatInfos_codec);
            break;
          }
          case 34: {
            if (playerActionInfo_ == null) {
              PlayerActionInfo = new PBPlayerActionInfo();
            }
            input.ReadMessage(PlayerActionInfo);
            break;
          }
          case 40: {
            // When a scalar tag repeats, the last value read wins.
            ActionDone = input.ReadBool();
            break;
          }
          case 50: {
            if (gameProgressInfo_ == null) {
              GameProgressInfo = new PBGameProgressInfo();
            }
            input.ReadMessage(GameProgressInfo);
            break;
          }
          case 58: {
            gameLogs_.AddEntriesFrom(input, _repeated_gameLogs_codec);
            break;
          }
          case 64: {
            State = input.ReadInt32();
            break;
          }
          case 72: {
            RoleId = input.ReadInt32();
            break;
          }
          // Field 10 is accepted in both encodings: 82 for a packed block and 80 for one unpacked
          // varint per tag. AddEntriesFrom tells them apart by the tag's wire type.
          case 82:
          case 80: {
            multiRoleIds_.AddEntriesFrom(input, _repeated_multiRoleIds_codec);
            break;
          }
          case 88: {
            Exposes = input.ReadBool();
            break;
          }
          case 96: {
            DropOutPolice = input.ReadBool();
            break;
          }
          case 106: {
            if (bossInfo_ == null) {
              BossInfo = new PBBossInfo();
            }
            input.ReadMessage(BossInfo);
            break;
          }
          case 112: {
            Coins = input.ReadInt32();
            break;
          }
          case 120: {
            CdTime = input.ReadInt32();
            break;
          }
          case 128: {
            Duel = input.ReadBool();
            break;
          }
          case 136: {
            MutiIdentiNum = input.ReadInt32();
            break;
          }
          case 146: {
            if (matchInfo_ == null) {
              MatchInfo = new PBMatchInfo();
            }
            input.ReadMessage(MatchInfo);
            break;
          }
          case 152: {
            TeamId = input.ReadInt32();
            break;
          }
          case 162: {
            if (bossCreateDesk_ == null) {
              BossCreateDesk = new PBBossCreateDeskInfo();
            }
            input.ReadMessage(BossCreateDesk);
            break;
          }
          case 168: {
            CanLeaveMatch = input.ReadBool();
            break;
          }
          case 176: {
            GameStartTime = input.ReadInt64();
            break;
          }
          case 186: {
            // ReadString returns the decoded UTF-8 text, which then goes through the same non-null
            // setter as direct assignment.
            GameId = input.ReadString();
            break;
          }
          case 192: {
            RecordScreenTime = input.ReadInt32();
            break;
          }
          case 200: {
            LiveStatus = input.ReadInt32();
            break;
          }
          case 208: {
            GameMission = input.ReadBool();
            break;
          }
          case 216: {
            AnimationVersion = input.ReadInt32();
            break;
          }
          case 226: {
            PlayBgmUID = input.ReadString();
            break;
          }
          case 232: {
            IsAudience = input.ReadBool();
            break;
          }
          case 242: {
            if (audienceInfo_ == null) {
              AudienceInfo = new AudienceInfo();
            }
            input.ReadMessage(AudienceInfo);
            break;
          }
          case 248: {
            Sid = input.ReadInt32();
            break;
          }
          // 256 is field 32's full tag value as a decoded uint; on the wire it appears as the
          // varint bytes 128, 2 that WriteTo emits.
          case 256: {
            InGame = input.ReadInt32();
            break;
          }
          case 264: {
            GameRecordTimes = input.ReadInt32();
            break;
          }
          case 272: {
            ModeStatus = input.ReadInt32();
            break;
          }
          case 280: {
            Sfv = input.ReadBool();
            break;
          }
          // 288 = 36 << 3 | 0 is the highest tag handled here; any tag not listed goes to the
          // default branch.
          case 288: {
            MatchManageRole = input.ReadInt32();
            break;
          }
        }
      }
    }

}
