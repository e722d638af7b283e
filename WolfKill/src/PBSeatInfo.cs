/*
 * Holds one seat's state in a game room as a protobuf message and converts it to and from the
 * protobuf wire format. Scalar fields sit in private backing fields behind properties, while the
 * three integer lists live in read-only RepeatedField instances that callers fill in place.
 * WriteTo and CalculateSize walk the fields in the same order and skip any value equal to its
 * default, so the size reported matches the bytes written. MergeFrom(CodedInputStream) is the
 * reverse path and dispatches on each wire tag. Parser creates a fresh instance for that method to
 * fill.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// 座位信息
/// </summary>
public sealed class PBSeatInfo : pb::IMessage<PBSeatInfo> {
  /// <summary>
  /// Holds any tag this type does not recognise, as read by MergeFrom, so it is written back out by
  /// WriteTo and counted by CalculateSize, Equals and GetHashCode. It stays null until such a tag
  /// arrives.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>
  /// Each FieldNumber constant is a protobuf field number. The wire tag used below is that number
  /// shifted left three bits plus the wire type: SeatNo is field 1 with varint type 0, giving tag
  /// 8.
  /// </summary>
  public const int SeatNoFieldNumber = 1;
  private int seatNo_;
  public const int UserInfoFieldNumber = 2;
  private PBUserInfo userInfo_;
  public const int ReadyFieldNumber = 3;
  private bool ready_;
  /// <summary>
  /// Fields 4, 6 and 8 have no scalar backing field here. Their values live in the readonly lists
  /// declared at the end of the class.
  /// </summary>
  public const int MultiRoleIdsFieldNumber = 4;
  public const int RoleIdFieldNumber = 5;
  private int roleId_;
  public const int WolfChooseSeatFieldNumber = 6;
  public const int DeadTypeFieldNumber = 7;
  private int deadType_;
  public const int MultiDeadTypesFieldNumber = 8;
  public const int VoteChooseSeatFieldNumber = 9;
  private bool voteChooseSeat_;
  public const int PoliceFieldNumber = 10;
  private bool police_;
  public const int CupidFieldNumber = 11;
  private bool cupid_;
  public const int FollowFieldNumber = 12;
  private bool follow_;
  public const int RoomOwnerFieldNumber = 13;
  private bool roomOwner_;
  public const int OnlineFieldNumber = 14;
  private bool online_;
  public const int PKFieldNumber = 15;
  private bool pK_;
  /// <summary>
  /// From field 16 on, the tag (16 &lt;&lt; 3 = 128) no longer fits in one varint byte. This is why
  /// WriteTo emits two raw bytes and CalculateSize counts 2 for the tag of fields 16 to 20.
  /// </summary>
  public const int RunForPoliceFieldNumber = 16;
  private bool runForPolice_;
  public const int DropOutPoliceFieldNumber = 17;
  private bool dropOutPolice_;
  public const int LuckyFieldNumber = 18;
  private bool lucky_;
  public const int KingGuardFieldNumber = 19;
  private bool kingGuard_;
  /// <summary>
  /// 玩家退出状态
  /// </summary>
  public const int OutGameFieldNumber = 20;
  private bool outGame_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PBSeatInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Finds the descriptor by its position in the message list of PlatformReflection.Descriptor,
    // so this index has to match where the message sits in that list.
    get { return global::PlatformReflection.Descriptor.MessageTypes[26]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBSeatInfo() {
  }

  /// <summary>
  /// Makes a deep copy: UserInfo and the three lists are cloned rather than shared, so later
  /// changes to the copy leave other untouched. A null UserInfo stays null.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBSeatInfo(PBSeatInfo other) : this() {
    seatNo_ = other.seatNo_;
    UserInfo = other.userInfo_ != null ? other.UserInfo.Clone() : null;
    ready_ = other.ready_;
    multiRoleIds_ = other.multiRoleIds_.Clone();
    roleId_ = other.roleId_;
    wolfChooseSeat_ = other.wolfChooseSeat_.Clone();
    deadType_ = other.deadType_;
    multiDeadTypes_ = other.multiDeadTypes_.Clone();
    voteChooseSeat_ = other.voteChooseSeat_;
    police_ = other.police_;
    cupid_ = other.cupid_;
    follow_ = other.follow_;
    roomOwner_ = other.roomOwner_;
    online_ = other.online_;
    pK_ = other.pK_;
    runForPolice_ = other.runForPolice_;
    dropOutPolice_ = other.dropOutPolice_;
    lucky_ = other.lucky_;
    kingGuard_ = other.kingGuard_;
    outGame_ = other.outGame_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBSeatInfo Clone() {
    // Goes through the copy constructor and so gets its deep-copy behaviour, unknown fields
    // included.
    return new PBSeatInfo(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SeatNo {
    get { return seatNo_; }
    set {
      seatNo_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PBUserInfo UserInfo {
    get { return userInfo_; }
    set {
      userInfo_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Ready {
    get { return ready_; }
    set {
      ready_ = value;
    }
  }

  /// <summary>
  /// Has no setter. Callers add to or clear the returned list, which is the same object for the
  /// whole life of this message.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> MultiRoleIds {
    get { return multiRoleIds_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RoleId {
    get { return roleId_; }
    set {
      roleId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> WolfChooseSeat {
    get { return wolfChooseSeat_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int DeadType {
    get { return deadType_; }
    set {
      deadType_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> MultiDeadTypes {
    get { return multiDeadTypes_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool VoteChooseSeat {
    get { return voteChooseSeat_; }
    set {
      voteChooseSeat_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Police {
    get { return police_; }
    set {
      police_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Cupid {
    get { return cupid_; }
    set {
      cupid_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Follow {
    get { return follow_; }
    set {
      follow_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool RoomOwner {
    get { return roomOwner_; }
    set {
      roomOwner_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Online {
    get { return online_; }
    set {
      online_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool PK {
    get { return pK_; }
    set {
      pK_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool RunForPolice {
    get { return runForPolice_; }
    set {
      runForPolice_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool DropOutPolice {
    get { return dropOutPolice_; }
    set {
      dropOutPolice_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Lucky {
    get { return lucky_; }
    set {
      lucky_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool KingGuard {
    get { return kingGuard_; }
    set {
      kingGuard_ = value;
    }
  }

  /// <summary>
  /// 玩家退出状态
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool OutGame {
    get { return outGame_; }
    set {
      outGame_ = value;
    }
  }

  /// <summary>
  /// Any object that is not a PBSeatInfo, null included, becomes null through the as cast and so
  /// compares unequal.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as PBSeatInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PBSeatInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (SeatNo != other.SeatNo) return false;
    if (!object.Equals(UserInfo, other.UserInfo)) return false;
    if (Ready != other.Ready) return false;
    if(!multiRoleIds_.Equals(other.multiRoleIds_)) return false;
    if (RoleId != other.RoleId) return false;
    if(!wolfChooseSeat_.Equals(other.wolfChooseSeat_)) return false;
    if (DeadType != other.DeadType) return false;
    if(!multiDeadTypes_.Equals(other.multiDeadTypes_)) return false;
    if (VoteChooseSeat != other.VoteChooseSeat) return false;
    if (Police != other.Police) return false;
    if (Cupid != other.Cupid) return false;
    if (Follow != other.Follow) return false;
    if (RoomOwner != other.RoomOwner) return false;
    if (Online != other.Online) return false;
    if (PK != other.PK) return false;
    if (RunForPolice != other.RunForPolice) return false;
    if (DropOutPolice != other.DropOutPolice) return false;
    if (Lucky != other.Lucky) return false;
    if (KingGuard != other.KingGuard) return false;
    if (OutGame != other.OutGame) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Scalars at their default are left out of the hash, matching how WriteTo omits them, so a
    // message with all defaults and no unknown fields hashes to 1 plus whatever the empty lists
    // mix in. The lists are XORed in unconditionally.
    int hash = 1;
    if (SeatNo != 0) hash ^= SeatNo.GetHashCode();
    if (userInfo_ != null) hash ^= UserInfo.GetHashCode();
    if (Ready != false) hash ^= Ready.GetHashCode();
    hash ^= multiRoleIds_.GetHashCode();
    if (RoleId != 0) hash ^= RoleId.GetHashCode();
    hash ^= wolfChooseSeat_.GetHashCode();
    if (DeadType != 0) hash ^= DeadType.GetHashCode();
    hash ^= multiDeadTypes_.GetHashCode();
    if (VoteChooseSeat != false) hash ^= VoteChooseSeat.GetHashCode();
    if (Police != false) hash ^= Police.GetHashCode();
    if (Cupid != false) hash ^= Cupid.GetHashCode();
    if (Follow != false) hash ^= Follow.GetHashCode();
    if (RoomOwner != false) hash ^= RoomOwner.GetHashCode();
    if (Online != false) hash ^= Online.GetHashCode();
    if (PK != false) hash ^= PK.GetHashCode();
    if (RunForPolice != false) hash ^= RunForPolice.GetHashCode();
    if (DropOutPolice != false) hash ^= DropOutPolice.GetHashCode();
    if (Lucky != false) hash ^= Lucky.GetHashCode();
    if (KingGuard != false) hash ^= KingGuard.GetHashCode();
    if (OutGame != false) hash ^= OutGame.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces JSON text for logs and debugging through JsonFormatter.ToDiagnosticString. It is
    // not the binary form that WriteTo produces.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // SeatNo 0 is not written at all, and a reader then keeps its default of 0. The same rule
    // covers every scalar below that is zero or false, and a null UserInfo.
    if (SeatNo != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(SeatNo);
    }
    if (userInfo_ != null) {
      // Tag 18 means field 2 with wire type 2: a length-prefixed embedded message whose length
      // comes from its own size calculation.
      output.WriteRawTag(18);
      output.WriteMessage(UserInfo);
    }
    if (Ready != false) {
      output.WriteRawTag(24);
      output.WriteBool(Ready);
    }
    // Each list writes itself with its codec's tag, here 34 (field 4, wire type 2), packing all
    // values into one length-prefixed block. An empty list writes nothing.
    multiRoleIds_.WriteTo(output, _repeated_multiRoleIds_codec);
    if (RoleId != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(RoleId);
    }
    wolfChooseSeat_.WriteTo(output, _repeated_wolfChooseSeat_codec);
    if (DeadType != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(DeadType);
    }
    multiDeadTypes_.WriteTo(output, _repeated_multiDeadTypes_codec);
    if (VoteChooseSeat != false) {
      output.WriteRawTag(72);
      output.WriteBool(VoteChooseSeat);
    }
    if (Police != false) {
      output.WriteRawTag(80);
      output.WriteBool(Police);
    }
    if (Cupid != false) {
      output.WriteRawTag(88);
      output.WriteBool(Cupid);
    }
    if (Follow != false) {
      output.WriteRawTag(96);
      output.WriteBool(Follow);
    }
    if (RoomOwner != false) {
      output.WriteRawTag(104);
      output.WriteBool(RoomOwner);
    }
    if (Online != false) {
      output.WriteRawTag(112);
      output.WriteBool(Online);
    }
    if (PK != false) {
      output.WriteRawTag(120);
      output.WriteBool(PK);
    }
    if (RunForPolice != false) {
      // The raw bytes 128, 1 are the two-byte varint form of tag 128, which is field 16 << 3 with
      // wire type 0.
      output.WriteRawTag(128, 1);
      output.WriteBool(RunForPolice);
    }
    if (DropOutPolice != false) {
      output.WriteRawTag(136, 1);
      output.WriteBool(DropOutPolice);
    }
    if (Lucky != false) {
      output.WriteRawTag(144, 1);
      output.WriteBool(Lucky);
    }
    if (KingGuard != false) {
      output.WriteRawTag(152, 1);
      output.WriteBool(KingGuard);
    }
    if (OutGame != false) {
      output.WriteRawTag(160, 1);
      output.WriteBool(OutGame);
    }
    // Unknown fields are written after every known field, so they round-trip even though this type
    // cannot interpret them.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Has to count the same fields under the same conditions as WriteTo, or a length prefix
    // computed from it would disagree with the bytes actually written. Each scalar costs its tag
    // bytes plus its value.
    int size = 0;
    if (SeatNo != 0) {
      // ComputeInt32Size gives the varint length of the value. For example, SeatNo 5 takes 1 byte,
      // so the field costs 2 in total. A negative int32 takes 10 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SeatNo);
    }
    if (userInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserInfo);
    }
    if (Ready != false) {
      // A bool costs one tag byte plus one value byte.
      size += 1 + 1;
    }
    // Each list's size includes its tag and packed length prefix as set by its codec. An empty
    // list adds 0.
    size += multiRoleIds_.CalculateSize(_repeated_multiRoleIds_codec);
    if (RoleId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoleId);
    }
    size += wolfChooseSeat_.CalculateSize(_repeated_wolfChooseSeat_codec);
    if (DeadType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(DeadType);
    }
    size += multiDeadTypes_.CalculateSize(_repeated_multiDeadTypes_codec);
    if (VoteChooseSeat != false) {
      size += 1 + 1;
    }
    if (Police != false) {
      size += 1 + 1;
    }
    if (Cupid != false) {
      size += 1 + 1;
    }
    if (Follow != false) {
      size += 1 + 1;
    }
    if (RoomOwner != false) {
      size += 1 + 1;
    }
    if (Online != false) {
      size += 1 + 1;
    }
    if (PK != false) {
      size += 1 + 1;
    }
    if (RunForPolice != false) {
      // Fields 16 to 20 need a two-byte tag, so each true bool among them costs 3 bytes.
      size += 2 + 1;
    }
    if (DropOutPolice != false) {
      size += 2 + 1;
    }
    if (Lucky != false) {
      size += 2 + 1;
    }
    if (KingGuard != false) {
      size += 2 + 1;
    }
    if (OutGame != false) {
      size += 2 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PBSeatInfo other) {
    if (other == null) {
      return;
    }
    if (other.SeatNo != 0) {
      SeatNo = other.SeatNo;
    }
    if (other.userInfo_ != null) {
      // UserInfo is merged field by field into the existing instance rather than replaced. An
      // empty instance is created first when this side has none.
      if (userInfo_ == null) {
        UserInfo = new global::PBUserInfo();
      }
      UserInfo.MergeFrom(other.UserInfo);
    }
    if (other.Ready != false) {
      Ready = other.Ready;
    }
    // Lists are appended, not replaced: merging other's [1,2] into this side's [3] gives [3,1,2].
    multiRoleIds_.Add(other.multiRoleIds_);
    if (other.RoleId != 0) {
      RoleId = other.RoleId;
    }
    wolfChooseSeat_.Add(other.wolfChooseSeat_);
    if (other.DeadType != 0) {
      DeadType = other.DeadType;
    }
    multiDeadTypes_.Add(other.multiDeadTypes_);
    if (other.VoteChooseSeat != false) {
      VoteChooseSeat = other.VoteChooseSeat;
    }
    if (other.Police != false) {
      Police = other.Police;
    }
    if (other.Cupid != false) {
      Cupid = other.Cupid;
    }
    if (other.Follow != false) {
      Follow = other.Follow;
    }
    if (other.RoomOwner != false) {
      RoomOwner = other.RoomOwner;
    }
    if (other.Online != false) {
      Online = other.Online;
    }
    if (other.PK != false) {
      PK = other.PK;
    }
    if (other.RunForPolice != false) {
      RunForPolice = other.RunForPolice;
    }
    if (other.DropOutPolice != false) {
      DropOutPolice = other.DropOutPolice;
    }
    if (other.Lucky != false) {
      Lucky = other.Lucky;
    }
    if (other.KingGuard != false) {
      KingGuard = other.KingGuard;
    }
    if (other.OutGame != false) {
      OutGame = other.OutGame;
    }
    // Unknown fields from both sides are combined. The result stays null only when neither side
    // has any.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. Tags not listed fall through
    // to default and are kept as unknown fields rather than dropped.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // If the same scalar tag appears twice, the later read overwrites the earlier one, so
          // the last value wins.
          SeatNo = input.ReadInt32();
          break;
        }
        case 18: {
          // A second field-2 entry merges into the UserInfo already present instead of replacing
          // it.
          if (userInfo_ == null) {
            UserInfo = new global::PBUserInfo();
          }
          input.ReadMessage(UserInfo);
          break;
        }
        case 24: {
          Ready = input.ReadBool();
          break;
        }
        // Both 34 (packed, wire type 2) and 32 (one varint per tag) are accepted for field 4, so
        // either encoding of the list can be read. AddEntriesFrom appends to what is already
        // there.
        case 34:
        case 32: {
          multiRoleIds_.AddEntriesFrom(input, _repeated_multiRoleIds_codec);
          break;
        }
        case 40: {
          RoleId = input.ReadInt32();
          break;
        }
        // Field 6 accepts tag 50 for packed and 48 for unpacked values, in the same way as field
        // 4.
        case 50:
        case 48: {
          wolfChooseSeat_.AddEntriesFrom(input, _repeated_wolfChooseSeat_codec);
          break;
        }
        case 56: {
          DeadType = input.ReadInt32();
          break;
        }
        // Field 8 accepts tag 66 for packed and 64 for unpacked values, in the same way as field
        // 4.
        case 66:
        case 64: {
          multiDeadTypes_.AddEntriesFrom(input, _repeated_multiDeadTypes_codec);
          break;
        }
        case 72: {
          VoteChooseSeat = input.ReadBool();
          break;
        }
        case 80: {
          Police = input.ReadBool();
          break;
        }
        case 88: {
          Cupid = input.ReadBool();
          break;
        }
        case 96: {
          Follow = input.ReadBool();
          break;
        }
        case 104: {
          RoomOwner = input.ReadBool();
          break;
        }
        case 112: {
          Online = input.ReadBool();
          break;
        }
        case 120: {
          PK = input.ReadBool();
          break;
        }
        // Tag 128 is the decoded value for field 16, even though it took two bytes on the wire.
        case 128: {
          RunForPolice = input.ReadBool();
          break;
        }
        case 136: {
          DropOutPolice = input.ReadBool();
          break;
        }
        case 144: {
          Lucky = input.ReadBool();
          break;
        }
        case 152: {
          KingGuard = input.ReadBool();
          break;
        }
        case 160: {
          OutGame = input.ReadBool();
          break;
        }
      }
    }
  }

  /// <summary>
  /// The factory gives each parse a new empty instance, which is then filled by
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<PBSeatInfo> _parser = new pb::MessageParser<PBSeatInfo>(() => new PBSeatInfo());
  /// <summary>
  /// Each codec carries the packed tag for its list (field 4 &lt;&lt; 3 | 2 = 34), and WriteTo
  /// emits that tag. The unpacked form is still accepted when reading.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_multiRoleIds_codec = pb::FieldCodec.ForInt32(34);
  private static readonly pb::FieldCodec<int> _repeated_wolfChooseSeat_codec = pb::FieldCodec.ForInt32(50);
  private static readonly pb::FieldCodec<int> _repeated_multiDeadTypes_codec = pb::FieldCodec.ForInt32(66);
  /// <summary>
  /// These are readonly, so only the copy constructor assigns them. Everything else, including
  /// MergeFrom, changes their contents only.
  /// </summary>
  private readonly pbc::RepeatedField<int> multiRoleIds_ = new pbc::RepeatedField<int>();
  private readonly pbc::RepeatedField<int> wolfChooseSeat_ = new pbc::RepeatedField<int>();
  private readonly pbc::RepeatedField<int> multiDeadTypes_ = new pbc::RepeatedField<int>();

}

#endregion

#endregion Designer generated code
