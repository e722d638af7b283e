/*
 * Defines two protobuf message types for game-play data: SCGameOver, which carries a finished
 * game's outcome with a list of PBSettlementRoleInfo entries and two nested messages, and
 * GameRewardCoins, the type of one of those nested messages. Both types follow the same cycle:
 * MergeFrom(CodedInputStream) reads tagged fields from the wire, the properties expose them, and
 * CalculateSize and WriteTo emit them again, skipping any field still at its default. Tags the
 * readers do not recognise are kept in _unknownFields and written back out, so a read-then-write
 * round trip preserves them. Clone, Equals and GetHashCode work field by field and descend into
 * nested messages.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages

/// <summary>
/// Message with eleven fields; a null nested message and a scalar at zero, false or empty are both
/// treated as absent when hashing, sizing, writing and merging.
/// </summary>
public sealed class SCGameOver : pb::IMessage<SCGameOver>
{
  /// <summary>
  /// Shared parser; its factory builds an empty instance, which parsing then fills through
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<SCGameOver> _parser = new pb::MessageParser<SCGameOver>(() => new SCGameOver());
  /// <summary>
  /// Holds fields read under tags this class does not handle; stays null until the first such tag,
  /// and null means there is nothing extra to hash, size or write.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SCGameOver> Parser { get { return _parser; } }

  /// <summary>
  /// Codec for the repeated field: 18 is (2 &lt;&lt; 3) | 2, meaning field 2 with the
  /// length-delimited wire type, and each entry is parsed with PBSettlementRoleInfo.Parser.
  /// </summary>
  private static readonly pb::FieldCodec<global::PBSettlementRoleInfo> _repeated_roleInfos_codec
      = pb::FieldCodec.ForMessage(18, global::PBSettlementRoleInfo.Parser);
  /// <summary>
  /// Readonly and never null; callers edit the list in place through RoleInfos, which has no
  /// setter, and an empty list writes nothing.
  /// </summary>
  private readonly pbc::RepeatedField<global::PBSettlementRoleInfo> roleInfos_ = new pbc::RepeatedField<global::PBSettlementRoleInfo>();

  /// <summary>Field number for the "victoryCamp" field.</summary>
  public const int VictoryCampFieldNumber = 1;
  private int victoryCamp_;

  /// <summary>Field number for the "roleInfos" field.</summary>
  public const int RoleInfosFieldNumber = 2;

  /// <summary>Field number for the "runStatus" field.</summary>
  public const int RunStatusFieldNumber = 3;
  private bool runStatus_;

  /// <summary>Field number for the "roleScoreInfo" field.</summary>
  public const int RoleScoreInfoFieldNumber = 4;
  /// <summary>
  /// Null means the nested message is absent; MergeFrom creates it on demand when the input carries
  /// one.
  /// </summary>
  private global::RoleScoreInfo roleScoreInfo_;

  /// <summary>Field number for the "battleId" field.</summary>
  public const int BattleIdFieldNumber = 5;
  private int battleId_;

  /// <summary>Field number for the "gameRewardCoins" field.</summary>
  public const int GameRewardCoinsFieldNumber = 6;
  private global::GameRewardCoins gameRewardCoins_;

  /// <summary>Field number for the "gameId" field.</summary>
  public const int GameIdFieldNumber = 7;
  /// <summary>
  /// Starts as an empty string rather than null so the Length checks below never dereference null;
  /// the setter keeps it that way by rejecting null.
  /// </summary>
  private string gameId_ = "";

  /// <summary>Field number for the "wolfControl" field.</summary>
  public const int WolfControlFieldNumber = 8;
  private int wolfControl_;

  /// <summary>Field number for the "newUI" field.</summary>
  public const int NewUIFieldNumber = 9;
  private bool newUI_;

  /// <summary>Field number for the "showAchievementId" field.</summary>
  public const int ShowAchievementIdFieldNumber = 10;
  private int showAchievementId_;

  /// <summary>Field number for the "invalidType" field.</summary>
  public const int InvalidTypeFieldNumber = 11;
  private int invalidType_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Finds this type's descriptor by position 26 in the message list of
    // GamePlayReflection.Descriptor, so the index must stay in step with that list's order.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[26]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCGameOver() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCGameOver(SCGameOver other) : this() {
    victoryCamp_ = other.victoryCamp_;
    roleInfos_ = other.roleInfos_.Clone();
    runStatus_ = other.runStatus_;
    roleScoreInfo_ = other.roleScoreInfo_ != null ? other.roleScoreInfo_.Clone() : null;
    battleId_ = other.battleId_;
    gameRewardCoins_ = other.gameRewardCoins_ != null ? other.gameRewardCoins_.Clone() : null;
    gameId_ = other.gameId_;
    wolfControl_ = other.wolfControl_;
    newUI_ = other.newUI_;
    showAchievementId_ = other.showAchievementId_;
    invalidType_ = other.invalidType_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCGameOver Clone() {
    return new SCGameOver(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int VictoryCamp {
    get { return victoryCamp_; }
    set {
      victoryCamp_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::PBSettlementRoleInfo> RoleInfos {
    get { return roleInfos_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool RunStatus {
    get { return runStatus_; }
    set {
      runStatus_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::RoleScoreInfo RoleScoreInfo {
    get { return roleScoreInfo_; }
    set {
      roleScoreInfo_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BattleId {
    get { return battleId_; }
    set {
      battleId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::GameRewardCoins GameRewardCoins {
    get { return gameRewardCoins_; }
    set {
      gameRewardCoins_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GameId {
    get { return gameId_; }
    set {
      // Rejects null with ArgumentNullException, keeping gameId_ non-null for the Length checks in
      // hashing, sizing, writing and merging.
      gameId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int WolfControl {
    get { return wolfControl_; }
    set {
      wolfControl_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool NewUI {
    get { return newUI_; }
    set {
      newUI_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ShowAchievementId {
    get { return showAchievementId_; }
    set {
      showAchievementId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int InvalidType {
    get { return invalidType_; }
    set {
      invalidType_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The `as` cast yields null for any other type, and the typed overload returns false for null.
    return Equals(other as SCGameOver);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCGameOver other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (VictoryCamp != other.VictoryCamp) return false;
    // RepeatedField equality compares the two lists element by element, in order.
    if(!roleInfos_.Equals(other.roleInfos_)) return false;
    if (RunStatus != other.RunStatus) return false;
    // object.Equals treats two nulls as equal and a null against a non-null as unequal, and
    // otherwise defers to the nested message's own Equals.
    if (!object.Equals(RoleScoreInfo, other.RoleScoreInfo)) return false;
    if (BattleId != other.BattleId) return false;
    if (!object.Equals(GameRewardCoins, other.GameRewardCoins)) return false;
    if (GameId != other.GameId) return false;
    if (WolfControl != other.WolfControl) return false;
    if (NewUI != other.NewUI) return false;
    if (ShowAchievementId != other.ShowAchievementId) return false;
    if (InvalidType != other.InvalidType) return false;
    // Unknown fields count as well, so two messages that differ only in unrecognised data are not
    // equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in each field that is not at its default, so a message with every field
    // at its default and no unknown fields hashes to 1. XOR cancels equal values: BattleId 5
    // together with WolfControl 5 contributes 5 ^ 5 = 0.
    int hash = 1;
    if (VictoryCamp != 0) hash ^= VictoryCamp.GetHashCode();
    // The list is mixed in unconditionally, even when it is empty.
    hash ^= roleInfos_.GetHashCode();
    if (RunStatus != false) hash ^= RunStatus.GetHashCode();
    if (roleScoreInfo_ != null) hash ^= RoleScoreInfo.GetHashCode();
    if (BattleId != 0) hash ^= BattleId.GetHashCode();
    if (gameRewardCoins_ != null) hash ^= GameRewardCoins.GetHashCode();
    if (GameId.Length != 0) hash ^= GameId.GetHashCode();
    if (WolfControl != 0) hash ^= WolfControl.GetHashCode();
    if (NewUI != false) hash ^= NewUI.GetHashCode();
    if (ShowAchievementId != 0) hash ^= ShowAchievementId.GetHashCode();
    if (InvalidType != 0) hash ^= InvalidType.GetHashCode();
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
    // WriteTo and CalculateSize must test exactly the same conditions, or the length prefix a
    // parent writes for this message will not match the bytes. Tag 8 is (1 << 3) | 0: field 1,
    // varint.
    if (VictoryCamp != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(VictoryCamp);
    }
    // Writes one tag-18 record per entry and nothing for an empty list.
    roleInfos_.WriteTo(output, _repeated_roleInfos_codec);
    if (RunStatus != false) {
      output.WriteRawTag(24);
      output.WriteBool(RunStatus);
    }
    if (roleScoreInfo_ != null) {
      // 34 is (4 << 3) | 2; WriteMessage puts the nested message's length before its bytes.
      output.WriteRawTag(34);
      output.WriteMessage(RoleScoreInfo);
    }
    if (BattleId != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(BattleId);
    }
    if (gameRewardCoins_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(GameRewardCoins);
    }
    if (GameId.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(GameId);
    }
    if (WolfControl != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(WolfControl);
    }
    if (NewUI != false) {
      output.WriteRawTag(72);
      output.WriteBool(NewUI);
    }
    if (ShowAchievementId != 0) {
      output.WriteRawTag(80);
      output.WriteInt32(ShowAchievementId);
    }
    if (InvalidType != 0) {
      output.WriteRawTag(88);
      output.WriteInt32(InvalidType);
    }
    // Unrecognised fields go last, after every known field.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Each known field costs one tag byte, because field numbers 1 to 15 fit a single-byte tag,
    // plus its value. Example: VictoryCamp = 300 is a two-byte varint, so it adds 1 + 2 = 3; a
    // negative int32 is written as a ten-byte varint and adds 11.
    int size = 0;
    if (VictoryCamp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(VictoryCamp);
    }
    size += roleInfos_.CalculateSize(_repeated_roleInfos_codec);
    if (RunStatus != false) {
      // A bool is always one byte on the wire, so tag plus value is 2.
      size += 1 + 1;
    }
    if (roleScoreInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(RoleScoreInfo);
    }
    if (BattleId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BattleId);
    }
    if (gameRewardCoins_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(GameRewardCoins);
    }
    if (GameId.Length != 0) {
      // ComputeStringSize counts the UTF-8 bytes plus their length prefix, so a GameId of "ab"
      // adds 1 + (1 + 2) = 4.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GameId);
    }
    if (WolfControl != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(WolfControl);
    }
    if (NewUI != false) {
      size += 1 + 1;
    }
    if (ShowAchievementId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShowAchievementId);
    }
    if (InvalidType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(InvalidType);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCGameOver other) {
    // A null source leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Scalars are copied only when the source holds a non-default value, so merging can never
    // reset a field to zero, false or empty: merging VictoryCamp 0 into 3 keeps 3.
    if (other.VictoryCamp != 0) {
      VictoryCamp = other.VictoryCamp;
    }
    // Entries from other are appended after the existing ones and never replace them.
    roleInfos_.Add(other.roleInfos_);
    if (other.RunStatus != false) {
      RunStatus = other.RunStatus;
    }
    if (other.roleScoreInfo_ != null) {
      // An empty nested message is created first so this instance never takes over other's nested
      // object; an existing one is merged into field by field.
      if (roleScoreInfo_ == null) {
        RoleScoreInfo = new global::RoleScoreInfo();
      }
      RoleScoreInfo.MergeFrom(other.RoleScoreInfo);
    }
    if (other.BattleId != 0) {
      BattleId = other.BattleId;
    }
    if (other.gameRewardCoins_ != null) {
      if (gameRewardCoins_ == null) {
        GameRewardCoins = new global::GameRewardCoins();
      }
      GameRewardCoins.MergeFrom(other.GameRewardCoins);
    }
    if (other.GameId.Length != 0) {
      GameId = other.GameId;
    }
    if (other.WolfControl != 0) {
      WolfControl = other.WolfControl;
    }
    if (other.NewUI != false) {
      NewUI = other.NewUI;
    }
    if (other.ShowAchievementId != 0) {
      ShowAchievementId = other.ShowAchievementId;
    }
    if (other.InvalidType != 0) {
      InvalidType = other.InvalidType;
    }
    // Combines the unknown fields of both messages into this one's set.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
    // loop. A scalar tag seen twice keeps the later value.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not listed is kept rather than dropped, including a known field number that
          // arrives with a different wire type, since that produces a different tag.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          VictoryCamp = input.ReadInt32();
          break;
        }
        case 18: {
          // Each tag-18 record adds one entry, so entries spread across the input accumulate in
          // arrival order.
          roleInfos_.AddEntriesFrom(input, _repeated_roleInfos_codec);
          break;
        }
        case 24: {
          RunStatus = input.ReadBool();
          break;
        }
        case 34: {
          // If the field already arrived once, ReadMessage merges the second copy into the
          // existing object instead of replacing it.
          if (roleScoreInfo_ == null) {
            RoleScoreInfo = new global::RoleScoreInfo();
          }
          input.ReadMessage(RoleScoreInfo);
          break;
        }
        case 40: {
          BattleId = input.ReadInt32();
          break;
        }
        case 50: {
          if (gameRewardCoins_ == null) {
            GameRewardCoins = new global::GameRewardCoins();
          }
          input.ReadMessage(GameRewardCoins);
          break;
        }
        case 58: {
          GameId = input.ReadString();
          break;
        }
        case 64: {
          WolfControl = input.ReadInt32();
          break;
        }
        case 72: {
          NewUI = input.ReadBool();
          break;
        }
        case 80: {
          ShowAchievementId = input.ReadInt32();
          break;
        }
        case 88: {
          InvalidType = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Message of seven scalar fields (three int, two bool, two string) with no lists or nested
/// messages, so copying, merging and equality are flat field-by-field steps.
/// </summary>
public sealed class GameRewardCoins : pb::IMessage<GameRewardCoins>
{
  private static readonly pb::MessageParser<GameRewardCoins> _parser = new pb::MessageParser<GameRewardCoins>(() => new GameRewardCoins());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<GameRewardCoins> Parser { get { return _parser; } }

  /// <summary>Field number for the "coinsUpdate" field.</summary>
  public const int CoinsUpdateFieldNumber = 1;
  private int coinsUpdate_;

  /// <summary>Field number for the "realRewardCoins" field.</summary>
  public const int RealRewardCoinsFieldNumber = 2;
  private int realRewardCoins_;

  /// <summary>Field number for the "coinsUpdateDes" field.</summary>
  public const int CoinsUpdateDesFieldNumber = 3;
  private string coinsUpdateDes_ = "";

  /// <summary>Field number for the "serviceChargeEnable" field.</summary>
  public const int ServiceChargeEnableFieldNumber = 4;
  private bool serviceChargeEnable_;

  /// <summary>Field number for the "mvp" field.</summary>
  public const int MvpFieldNumber = 5;
  private bool mvp_;

  /// <summary>Field number for the "mvpRewardRatio" field.</summary>
  public const int MvpRewardRatioFieldNumber = 6;
  /// <summary>
  /// Kept as text rather than a number; it is written only when non-empty.
  /// </summary>
  private string mvpRewardRatio_ = "";

  /// <summary>Field number for the "originCoins" field.</summary>
  public const int OriginCoinsFieldNumber = 7;
  private int originCoins_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Position 27 in the same descriptor list; it must stay in step with that list's order.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[27]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameRewardCoins() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameRewardCoins(GameRewardCoins other) : this() {
    coinsUpdate_ = other.coinsUpdate_;
    realRewardCoins_ = other.realRewardCoins_;
    coinsUpdateDes_ = other.coinsUpdateDes_;
    serviceChargeEnable_ = other.serviceChargeEnable_;
    mvp_ = other.mvp_;
    mvpRewardRatio_ = other.mvpRewardRatio_;
    originCoins_ = other.originCoins_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GameRewardCoins Clone() {
    return new GameRewardCoins(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CoinsUpdate {
    get { return coinsUpdate_; }
    set {
      coinsUpdate_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RealRewardCoins {
    get { return realRewardCoins_; }
    set {
      realRewardCoins_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string CoinsUpdateDes {
    get { return coinsUpdateDes_; }
    set {
      // Rejects null with ArgumentNullException so the Length checks never meet null.
      coinsUpdateDes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool ServiceChargeEnable {
    get { return serviceChargeEnable_; }
    set {
      serviceChargeEnable_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Mvp {
    get { return mvp_; }
    set {
      mvp_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string MvpRewardRatio {
    get { return mvpRewardRatio_; }
    set {
      // Same null rejection as CoinsUpdateDes, for the same reason.
      mvpRewardRatio_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int OriginCoins {
    get { return originCoins_; }
    set {
      originCoins_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as GameRewardCoins);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(GameRewardCoins other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (CoinsUpdate != other.CoinsUpdate) return false;
    if (RealRewardCoins != other.RealRewardCoins) return false;
    if (CoinsUpdateDes != other.CoinsUpdateDes) return false;
    if (ServiceChargeEnable != other.ServiceChargeEnable) return false;
    if (Mvp != other.Mvp) return false;
    if (MvpRewardRatio != other.MvpRewardRatio) return false;
    if (OriginCoins != other.OriginCoins) return false;
    // Unrecognised data takes part in equality, as it does in SCGameOver.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XOR over the non-default fields, starting at 1; an all-default message with no unknown
    // fields hashes to 1.
    int hash = 1;
    if (CoinsUpdate != 0) hash ^= CoinsUpdate.GetHashCode();
    if (RealRewardCoins != 0) hash ^= RealRewardCoins.GetHashCode();
    if (CoinsUpdateDes.Length != 0) hash ^= CoinsUpdateDes.GetHashCode();
    if (ServiceChargeEnable != false) hash ^= ServiceChargeEnable.GetHashCode();
    if (Mvp != false) hash ^= Mvp.GetHashCode();
    if (MvpRewardRatio.Length != 0) hash ^= MvpRewardRatio.GetHashCode();
    if (OriginCoins != 0) hash ^= OriginCoins.GetHashCode();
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
    // Tags are (field << 3) | wire type: 8, 16, 32, 40 and 56 are varints for fields 1, 2, 4, 5
    // and 7, while 26 and 50 are length-delimited strings for fields 3 and 6.
    if (CoinsUpdate != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(CoinsUpdate);
    }
    if (RealRewardCoins != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(RealRewardCoins);
    }
    if (CoinsUpdateDes.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(CoinsUpdateDes);
    }
    if (ServiceChargeEnable != false) {
      output.WriteRawTag(32);
      output.WriteBool(ServiceChargeEnable);
    }
    if (Mvp != false) {
      output.WriteRawTag(40);
      output.WriteBool(Mvp);
    }
    if (MvpRewardRatio.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(MvpRewardRatio);
    }
    if (OriginCoins != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(OriginCoins);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Worked case: CoinsUpdate = 1 adds 1 + 1 = 2, Mvp = true adds 2 more, and with every other
    // field at its default the total is 4.
    int size = 0;
    if (CoinsUpdate != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CoinsUpdate);
    }
    if (RealRewardCoins != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RealRewardCoins);
    }
    if (CoinsUpdateDes.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(CoinsUpdateDes);
    }
    if (ServiceChargeEnable != false) {
      size += 1 + 1;
    }
    if (Mvp != false) {
      size += 1 + 1;
    }
    if (MvpRewardRatio.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MvpRewardRatio);
    }
    if (OriginCoins != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(OriginCoins);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(GameRewardCoins other) {
    // A null source leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so false, zero or empty in other never clears a value
    // already set here.
    if (other.CoinsUpdate != 0) {
      CoinsUpdate = other.CoinsUpdate;
    }
    if (other.RealRewardCoins != 0) {
      RealRewardCoins = other.RealRewardCoins;
    }
    if (other.CoinsUpdateDes.Length != 0) {
      CoinsUpdateDes = other.CoinsUpdateDes;
    }
    if (other.ServiceChargeEnable != false) {
      ServiceChargeEnable = other.ServiceChargeEnable;
    }
    if (other.Mvp != false) {
      Mvp = other.Mvp;
    }
    if (other.MvpRewardRatio.Length != 0) {
      MvpRewardRatio = other.MvpRewardRatio;
    }
    if (other.OriginCoins != 0) {
      OriginCoins = other.OriginCoins;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads until ReadTag returns 0; a repeated tag keeps the later value, and unlisted tags go to
    // _unknownFields.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          CoinsUpdate = input.ReadInt32();
          break;
        }
        case 16: {
          RealRewardCoins = input.ReadInt32();
          break;
        }
        case 26: {
          // Strings are read as length-prefixed UTF-8 and stored through the property, which never
          // sees null here.
          CoinsUpdateDes = input.ReadString();
          break;
        }
        case 32: {
          ServiceChargeEnable = input.ReadBool();
          break;
        }
        case 40: {
          Mvp = input.ReadBool();
          break;
        }
        case 50: {
          MvpRewardRatio = input.ReadString();
          break;
        }
        case 56: {
          OriginCoins = input.ReadInt32();
          break;
        }
      }
    }
  }

}

#endregion


#endregion Designer generated code
