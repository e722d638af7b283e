/*
 * Holds one player's state as a protocol buffers message and converts it to and from the binary
 * wire format. Callers fill it through the properties, then CalculateSize and WriteTo emit it; the
 * static Parser, or MergeFrom on a CodedInputStream, rebuilds it by reading tags until the input
 * ends. Most fields use implicit presence, so a zero, empty string or false counts as unset and is
 * never written. Reason alone tracks presence through bit 1 of _hasBits0. RoleInfo is a nested
 * message that is cloned and merged field by field instead of shared, and unrecognised tags are
 * kept in _unknownFields so they survive a read-then-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

#region Messages
/// <summary>
/// 玩家信息
/// </summary>
public sealed class PBPlayerInfo : pb::IMessage<PBPlayerInfo> {
  /// <summary>
  /// Shared parser whose factory creates an empty instance, which the parser then fills from the
  /// input.
  /// </summary>
  private static readonly pb::MessageParser<PBPlayerInfo> _parser = new pb::MessageParser<PBPlayerInfo>(() => new PBPlayerInfo());
  /// <summary>
  /// Stays null until a tag not handled in the switch is read; WriteTo, CalculateSize, Equals and
  /// GetHashCode all take it into account.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Presence mask where bit value 1 records that Reason was assigned; no other bit is used in this
  /// message.
  /// </summary>
  private int _hasBits0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PBPlayerInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks the descriptor up by its position in the reflection descriptor's message list, so this
    // index must stay in step with that list.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[8]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBPlayerInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBPlayerInfo(PBPlayerInfo other) : this() {
    // Copying the mask keeps HasReason the same on the copy, even when reason_ holds an old value
    // behind a cleared bit.
    _hasBits0 = other._hasBits0;
    playerUID_ = other.playerUID_;
    headIcon_ = other.headIcon_;
    headBoxIcon_ = other.headBoxIcon_;
    playerName_ = other.playerName_;
    seatID_ = other.seatID_;
    isAlive_ = other.isAlive_;
    reason_ = other.reason_;
    playState_ = other.playState_;
    // RoleInfo is the only mutable message field, so it is cloned to keep the copy and the source
    // from sharing one instance; strings are immutable and can be shared.
    roleInfo_ = other.roleInfo_ != null ? other.roleInfo_.Clone() : null;
    coin_ = other.coin_;
    diamond_ = other.diamond_;
    isNoVote_ = other.isNoVote_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBPlayerInfo Clone() {
    return new PBPlayerInfo(this);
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

  /// <summary>Field number for the "HeadIcon" field.</summary>
  public const int HeadIconFieldNumber = 2;
  private string headIcon_ = "";
  /// <summary>
  /// 玩家头像
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string HeadIcon {
    get { return headIcon_; }
    set {
      // Rejects null with an ArgumentNullException; an unset string is the empty string, which
      // WriteTo, CalculateSize and MergeFrom skip.
      headIcon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "HeadBoxIcon" field.</summary>
  public const int HeadBoxIconFieldNumber = 3;
  private string headBoxIcon_ = "";
  /// <summary>
  /// 玩家头像框
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string HeadBoxIcon {
    get { return headBoxIcon_; }
    set {
      headBoxIcon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "PlayerName" field.</summary>
  public const int PlayerNameFieldNumber = 4;
  private string playerName_ = "";
  /// <summary>
  /// 玩家昵称
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string PlayerName {
    get { return playerName_; }
    set {
      playerName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "SeatID" field.</summary>
  public const int SeatIDFieldNumber = 5;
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

  /// <summary>Field number for the "IsAlive" field.</summary>
  public const int IsAliveFieldNumber = 6;
  private bool isAlive_;
  /// <summary>
  /// 玩家是否存活
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsAlive {
    get { return isAlive_; }
    set {
      isAlive_ = value;
    }
  }

  /// <summary>Field number for the "Reason" field.</summary>
  public const int ReasonFieldNumber = 7;
  private PBDeathReasonEnum reason_;
  /// <summary>
  /// 死亡原因
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBDeathReasonEnum Reason {
    // With the bit clear the getter reports None whatever reason_ holds, which is why ClearReason
    // does not need to reset the backing field.
    get { if ((_hasBits0 & 1) != 0) { return reason_; } else { return global::PBDeathReasonEnum.None; } }
    set {
      // Assigning any value, even None, sets the bit, so HasReason becomes true and WriteTo will
      // emit the field.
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
    // Only the bit is cleared; reason_ keeps its old value, hidden by the getter until Reason is
    // set again.
    _hasBits0 &= ~1;
  }

  /// <summary>Field number for the "PlayState" field.</summary>
  public const int PlayStateFieldNumber = 8;
  private PBPlayerReadyStateEnum playState_;
  /// <summary>
  /// 玩家准备状态
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBPlayerReadyStateEnum PlayState {
    get { return playState_; }
    set {
      playState_ = value;
    }
  }

  /// <summary>Field number for the "RoleInfo" field.</summary>
  public const int RoleInfoFieldNumber = 9;
  /// <summary>
  /// Null means absent; the getter returns null rather than an empty message, so callers must check
  /// before reading its members.
  /// </summary>
  private global::SCRoleInfo roleInfo_;
  /// <summary>
  /// 角色信息
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::SCRoleInfo RoleInfo {
    get { return roleInfo_; }
    set {
      roleInfo_ = value;
    }
  }

  /// <summary>Field number for the "Coin" field.</summary>
  public const int CoinFieldNumber = 10;
  private int coin_;
  /// <summary>
  /// 游戏币
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Coin {
    get { return coin_; }
    set {
      coin_ = value;
    }
  }

  /// <summary>Field number for the "Diamond" field.</summary>
  public const int DiamondFieldNumber = 11;
  private int diamond_;
  /// <summary>
  /// 钻石
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Diamond {
    get { return diamond_; }
    set {
      diamond_ = value;
    }
  }

  /// <summary>Field number for the "IsNoVote" field.</summary>
  public const int IsNoVoteFieldNumber = 12;
  private bool isNoVote_;
  /// <summary>
  /// 不可投票
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsNoVote {
    get { return isNoVote_; }
    set {
      isNoVote_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as cast turns an argument of any other type into null, which the typed overload reports
    // as unequal.
    return Equals(other as PBPlayerInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PBPlayerInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (PlayerUID != other.PlayerUID) return false;
    if (HeadIcon != other.HeadIcon) return false;
    if (HeadBoxIcon != other.HeadBoxIcon) return false;
    if (PlayerName != other.PlayerName) return false;
    if (SeatID != other.SeatID) return false;
    if (IsAlive != other.IsAlive) return false;
    // Compared through the getters, so an unset Reason and one explicitly set to None count as
    // equal here.
    if (Reason != other.Reason) return false;
    if (PlayState != other.PlayState) return false;
    // object.Equals handles null on either side before calling the nested message's own Equals.
    if (!object.Equals(RoleInfo, other.RoleInfo)) return false;
    if (Coin != other.Coin) return false;
    if (Diamond != other.Diamond) return false;
    if (IsNoVote != other.IsNoVote) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each non-default field, so a message with every field at
    // its default and no unknown fields hashes to 1.
    int hash = 1;
    if (PlayerUID != 0) hash ^= PlayerUID.GetHashCode();
    if (HeadIcon.Length != 0) hash ^= HeadIcon.GetHashCode();
    if (HeadBoxIcon.Length != 0) hash ^= HeadBoxIcon.GetHashCode();
    if (PlayerName.Length != 0) hash ^= PlayerName.GetHashCode();
    if (SeatID != 0) hash ^= SeatID.GetHashCode();
    if (IsAlive != false) hash ^= IsAlive.GetHashCode();
    if (HasReason) hash ^= Reason.GetHashCode();
    if (PlayState != global::PBPlayerReadyStateEnum.PlayStateNone) hash ^= PlayState.GetHashCode();
    if (roleInfo_ != null) hash ^= RoleInfo.GetHashCode();
    if (Coin != 0) hash ^= Coin.GetHashCode();
    if (Diamond != 0) hash ^= Diamond.GetHashCode();
    if (IsNoVote != false) hash ^= IsNoVote.GetHashCode();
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
    // Fields are written in ascending field-number order, each as a one-byte tag and then its
    // value; the tag is the field number shifted left three bits ORed with the wire type, e.g.
    // PlayerUID 1<<3|0 = 8 and HeadIcon 2<<3|2 = 18.
    if (PlayerUID != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(PlayerUID);
    }
    if (HeadIcon.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(HeadIcon);
    }
    if (HeadBoxIcon.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(HeadBoxIcon);
    }
    if (PlayerName.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(PlayerName);
    }
    if (SeatID != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(SeatID);
    }
    if (IsAlive != false) {
      output.WriteRawTag(48);
      output.WriteBool(IsAlive);
    }
    // Checks presence rather than value, so a Reason set to None is still written, as a zero enum.
    if (HasReason) {
      output.WriteRawTag(56);
      output.WriteEnum((int) Reason);
    }
    if (PlayState != global::PBPlayerReadyStateEnum.PlayStateNone) {
      output.WriteRawTag(64);
      output.WriteEnum((int) PlayState);
    }
    // Tag 74 is field 9 with wire type 2; WriteMessage writes the nested message's byte length
    // before its contents.
    if (roleInfo_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(RoleInfo);
    }
    if (Coin != 0) {
      output.WriteRawTag(80);
      output.WriteInt32(Coin);
    }
    if (Diamond != 0) {
      output.WriteRawTag(88);
      output.WriteInt32(Diamond);
    }
    if (IsNoVote != false) {
      output.WriteRawTag(96);
      output.WriteBool(IsNoVote);
    }
    // Unknown fields go last, in the raw form in which they were read.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Each condition here must match the one in WriteTo, or a buffer sized from this result will
    // not match the bytes actually written.
    int size = 0;
    if (PlayerUID != 0) {
      // One byte for the tag, since every field number is below 16, plus the varint length:
      // PlayerUID 300 takes 2 bytes, giving 3, while a negative int32 is sign-extended and takes
      // 10.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PlayerUID);
    }
    if (HeadIcon.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(HeadIcon);
    }
    if (HeadBoxIcon.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(HeadBoxIcon);
    }
    if (PlayerName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(PlayerName);
    }
    if (SeatID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SeatID);
    }
    if (IsAlive != false) {
      // One tag byte plus a one-byte varint for true.
      size += 1 + 1;
    }
    if (HasReason) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Reason);
    }
    if (PlayState != global::PBPlayerReadyStateEnum.PlayStateNone) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) PlayState);
    }
    if (roleInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(RoleInfo);
    }
    if (Coin != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Coin);
    }
    if (Diamond != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Diamond);
    }
    if (IsNoVote != false) {
      size += 1 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PBPlayerInfo other) {
    // A null source is ignored rather than rejected.
    if (other == null) {
      return;
    }
    // Scalar and string fields are copied only when the source holds a non-default value, so a
    // merge can never reset a field back to 0, empty or false.
    if (other.PlayerUID != 0) {
      PlayerUID = other.PlayerUID;
    }
    if (other.HeadIcon.Length != 0) {
      HeadIcon = other.HeadIcon;
    }
    if (other.HeadBoxIcon.Length != 0) {
      HeadBoxIcon = other.HeadBoxIcon;
    }
    if (other.PlayerName.Length != 0) {
      PlayerName = other.PlayerName;
    }
    if (other.SeatID != 0) {
      SeatID = other.SeatID;
    }
    if (other.IsAlive != false) {
      IsAlive = other.IsAlive;
    }
    if (other.HasReason) {
      Reason = other.Reason;
    }
    if (other.PlayState != global::PBPlayerReadyStateEnum.PlayStateNone) {
      PlayState = other.PlayState;
    }
    // The nested message is merged field by field into the existing one, and an empty one is
    // created first when this side has none.
    if (other.roleInfo_ != null) {
      if (roleInfo_ == null) {
        RoleInfo = new global::SCRoleInfo();
      }
      RoleInfo.MergeFrom(other.RoleInfo);
    }
    if (other.Coin != 0) {
      Coin = other.Coin;
    }
    if (other.Diamond != 0) {
      Diamond = other.Diamond;
    }
    if (other.IsNoVote != false) {
      IsNoVote = other.IsNoVote;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, or of the current length-limited nested message,
    // which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unrecognised tags, including a known field number sent with another wire type, are
          // stored instead of dropped so WriteTo can send them back out.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          PlayerUID = input.ReadInt32();
          break;
        }
        case 18: {
          HeadIcon = input.ReadString();
          break;
        }
        case 26: {
          HeadBoxIcon = input.ReadString();
          break;
        }
        case 34: {
          PlayerName = input.ReadString();
          break;
        }
        case 40: {
          SeatID = input.ReadInt32();
          break;
        }
        case 48: {
          IsAlive = input.ReadBool();
          break;
        }
        case 56: {
          // The number read is cast without a range check, so a value not named in
          // PBDeathReasonEnum is kept as it is.
          Reason = (global::PBDeathReasonEnum) input.ReadEnum();
          break;
        }
        case 64: {
          PlayState = (global::PBPlayerReadyStateEnum) input.ReadEnum();
          break;
        }
        case 74: {
          // A repeated occurrence of tag 74 merges into the RoleInfo already read rather than
          // replacing it.
          if (roleInfo_ == null) {
            RoleInfo = new global::SCRoleInfo();
          }
          input.ReadMessage(RoleInfo);
          break;
        }
        case 80: {
          Coin = input.ReadInt32();
          break;
        }
        case 88: {
          Diamond = input.ReadInt32();
          break;
        }
        case 96: {
          IsNoVote = input.ReadBool();
          break;
        }
      }
    }
  }
}
#endregion
#endregion Designer generated code
