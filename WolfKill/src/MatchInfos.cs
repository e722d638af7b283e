/*
 * Three message types for match data, each read from and written to the protobuf binary format.
 * MatchInfo describes one match and can hold a nested RoomChatInfo. MatchRouteInfo groups a list
 * of MatchInfo entries under route-level integer fields. MatchStartInfo carries only integer
 * fields. In each type, the static Parser creates an empty instance and
 * MergeFrom(CodedInputStream) fills it tag by tag, while CalculateSize and WriteTo walk the fields
 * in the same order and skip any field still at its default (0, false, empty string or null
 * message). Unrecognised fields are kept in _unknownFields and written back after the known ones.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
///比赛信息
/// </summary>
public sealed class MatchInfo : pb::IMessage<MatchInfo>
{
  /// <summary>
  /// The parser is shared by every caller; its factory builds an empty MatchInfo, which the parser
  /// then fills by calling MergeFrom on the input.
  /// </summary>
  private static readonly pb::MessageParser<MatchInfo> _parser = new pb::MessageParser<MatchInfo>(() => new MatchInfo());
  /// <summary>
  /// Stays null until an unrecognised tag is read, or until a clone or merge brings unknown fields
  /// over; hashing, equality, sizing and writing all test for null before using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>Field number for the "matchType" field.</summary>
  public const int MatchTypeFieldNumber = 1;
  private int matchType_;

  /// <summary>Field number for the "matchName" field.</summary>
  public const int MatchNameFieldNumber = 2;
  /// <summary>
  /// String fields start as "" rather than null, and their setters reject null, so the Length
  /// checks in GetHashCode, WriteTo, CalculateSize and MergeFrom can read Length without a null
  /// test.
  /// </summary>
  private string matchName_ = "";

  /// <summary>Field number for the "matchDes" field.</summary>
  public const int MatchDesFieldNumber = 3;
  private string matchDes_ = "";

  /// <summary>Field number for the "backgroundImgId" field.</summary>
  public const int BackgroundImgIdFieldNumber = 4;
  private int backgroundImgId_;

  /// <summary>Field number for the "canJoin" field.</summary>
  public const int CanJoinFieldNumber = 5;
  private bool canJoin_;

  /// <summary>Field number for the "tip" field.</summary>
  public const int TipFieldNumber = 6;
  private string tip_ = "";

  /// <summary>Field number for the "roomChatInfo" field.</summary>
  public const int RoomChatInfoFieldNumber = 7;
  /// <summary>
  /// Presence of this nested message is tracked by null rather than by a default value; null means
  /// the field is absent and is neither written nor hashed.
  /// </summary>
  private global::RoomChatInfo roomChatInfo_;

  /// <summary>Field number for the "matchId" field.</summary>
  public const int MatchIdFieldNumber = 8;
  private int matchId_;

  /// <summary>Field number for the "matchStepType" field.</summary>
  public const int MatchStepTypeFieldNumber = 9;
  private int matchStepType_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<MatchInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up entry 140 of the shared descriptor list; that position has to match where this
    // message sits in the reflection data, or reflection and JSON formatting would describe the
    // wrong type.
    get { return global::PlatformReflection.Descriptor.MessageTypes[140]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MatchInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MatchInfo(MatchInfo other) : this() {
    matchType_ = other.matchType_;
    matchName_ = other.matchName_;
    matchDes_ = other.matchDes_;
    backgroundImgId_ = other.backgroundImgId_;
    canJoin_ = other.canJoin_;
    tip_ = other.tip_;
    // Scalars and immutable strings are assigned directly, but the nested message is cloned, so
    // changing the copy's RoomChatInfo does not touch the original's.
    roomChatInfo_ = other.roomChatInfo_ != null ? other.roomChatInfo_.Clone() : null;
    matchId_ = other.matchId_;
    matchStepType_ = other.matchStepType_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MatchInfo Clone() {
    return new MatchInfo(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MatchType {
    get { return matchType_; }
    set {
      matchType_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string MatchName {
    get { return matchName_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, which keeps the non-null rule that the
      // Length checks elsewhere depend on; assign "" to clear the field.
      matchName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string MatchDes {
    get { return matchDes_; }
    set {
      matchDes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BackgroundImgId {
    get { return backgroundImgId_; }
    set {
      backgroundImgId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool CanJoin {
    get { return canJoin_; }
    set {
      canJoin_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Tip {
    get { return tip_; }
    set {
      tip_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::RoomChatInfo RoomChatInfo {
    get { return roomChatInfo_; }
    set {
      // Unlike the string setters, this accepts null, and null clears the field so WriteTo omits
      // tag 58.
      roomChatInfo_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MatchId {
    get { return matchId_; }
    set {
      matchId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MatchStepType {
    get { return matchStepType_; }
    set {
      matchStepType_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The "as" cast turns any object that is not a MatchInfo into null, and the typed overload
    // then returns false.
    return Equals(other as MatchInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(MatchInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (MatchType != other.MatchType) return false;
    if (MatchName != other.MatchName) return false;
    if (MatchDes != other.MatchDes) return false;
    if (BackgroundImgId != other.BackgroundImgId) return false;
    if (CanJoin != other.CanJoin) return false;
    if (Tip != other.Tip) return false;
    // object.Equals treats two nulls as equal and one null as unequal; otherwise it defers to
    // RoomChatInfo's own Equals.
    if (!object.Equals(RoomChatInfo, other.RoomChatInfo)) return false;
    if (MatchId != other.MatchId) return false;
    if (MatchStepType != other.MatchStepType) return false;
    // Unknown fields take part in equality, so two messages with the same known fields but
    // different unrecognised data compare unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only fields that differ from their default, matching what WriteTo
    // emits; for example, a message whose only set field is MatchType 3 hashes to 1 ^ 3 = 2,
    // because an int's hash is its own value.
    int hash = 1;
    if (MatchType != 0) hash ^= MatchType.GetHashCode();
    if (MatchName.Length != 0) hash ^= MatchName.GetHashCode();
    if (MatchDes.Length != 0) hash ^= MatchDes.GetHashCode();
    if (BackgroundImgId != 0) hash ^= BackgroundImgId.GetHashCode();
    if (CanJoin != false) hash ^= CanJoin.GetHashCode();
    if (Tip.Length != 0) hash ^= Tip.GetHashCode();
    if (roomChatInfo_ != null) hash ^= RoomChatInfo.GetHashCode();
    if (MatchId != 0) hash ^= MatchId.GetHashCode();
    if (MatchStepType != 0) hash ^= MatchStepType.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces JSON text for logging and debugging; it is not the binary form that WriteTo
    // produces.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (MatchType != 0) {
      // Each tag is the field number shifted left three bits, ORed with the wire type: field 1 as
      // varint gives 1<<3|0 = 8, and field 2 as length-delimited gives 2<<3|2 = 18.
      output.WriteRawTag(8);
      output.WriteInt32(MatchType);
    }
    if (MatchName.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(MatchName);
    }
    if (MatchDes.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(MatchDes);
    }
    if (BackgroundImgId != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(BackgroundImgId);
    }
    if (CanJoin != false) {
      // Field 5 as varint gives 5<<3 = 40; false is never written, so a reader sees a missing
      // field and keeps false.
      output.WriteRawTag(40);
      output.WriteBool(CanJoin);
    }
    if (Tip.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(Tip);
    }
    if (roomChatInfo_ != null) {
      // Field 7 length-delimited gives 7<<3|2 = 58; WriteMessage writes the nested message's
      // length before its bytes, so the reader knows where it ends.
      output.WriteRawTag(58);
      output.WriteMessage(RoomChatInfo);
    }
    if (MatchId != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(MatchId);
    }
    if (MatchStepType != 0) {
      output.WriteRawTag(72);
      output.WriteInt32(MatchStepType);
    }
    if (_unknownFields != null) {
      // Unrecognised data goes out after every known field, so it survives a read-then-write round
      // trip.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must agree byte for byte with WriteTo; each "1 +" is the one-byte tag, which holds because
    // every tag used here (at most 72) is below 128 and fits in one varint byte.
    int size = 0;
    if (MatchType != 0) {
      // ComputeInt32Size counts varint bytes: 5 takes 1 byte and 300 takes 2, so a MatchType of
      // 300 adds 3 bytes; a negative value takes 10 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MatchType);
    }
    if (MatchName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MatchName);
    }
    if (MatchDes.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MatchDes);
    }
    if (BackgroundImgId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BackgroundImgId);
    }
    if (CanJoin != false) {
      // A true bool always encodes as a single varint byte, so the field costs exactly its tag
      // plus one.
      size += 1 + 1;
    }
    if (Tip.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Tip);
    }
    if (roomChatInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(RoomChatInfo);
    }
    if (MatchId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MatchId);
    }
    if (MatchStepType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MatchStepType);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(MatchInfo other) {
    // Merging a null message is a no-op rather than an error.
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so a field left at 0 in other cannot clear this message's
    // value: if this has MatchType 4 and other has 0, the result keeps 4.
    if (other.MatchType != 0) {
      MatchType = other.MatchType;
    }
    if (other.MatchName.Length != 0) {
      MatchName = other.MatchName;
    }
    if (other.MatchDes.Length != 0) {
      MatchDes = other.MatchDes;
    }
    if (other.BackgroundImgId != 0) {
      BackgroundImgId = other.BackgroundImgId;
    }
    if (other.CanJoin != false) {
      CanJoin = other.CanJoin;
    }
    if (other.Tip.Length != 0) {
      Tip = other.Tip;
    }
    if (other.roomChatInfo_ != null) {
      // The nested message is merged into rather than replaced; an empty one is created first when
      // absent, so other's set subfields land on top of any existing ones.
      if (roomChatInfo_ == null) {
        RoomChatInfo = new global::RoomChatInfo();
      }
      RoomChatInfo.MergeFrom(other.RoomChatInfo);
    }
    if (other.MatchId != 0) {
      MatchId = other.MatchId;
    }
    if (other.MatchStepType != 0) {
      MatchStepType = other.MatchStepType;
    }
    // Combines both unknown-field sets; the result stays null only when both sides are null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop; a nested message's bounds are
    // handled by ReadMessage, not here.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag not matched below is kept rather than dropped; this includes a known field
          // number arriving with another wire type, such as field 1 sent length-delimited as tag
          // 10.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // If a scalar tag appears more than once, each read overwrites the last, so the final
          // occurrence wins.
          MatchType = input.ReadInt32();
          break;
        }
        case 18: {
          MatchName = input.ReadString();
          break;
        }
        case 26: {
          MatchDes = input.ReadString();
          break;
        }
        case 32: {
          BackgroundImgId = input.ReadInt32();
          break;
        }
        case 40: {
          CanJoin = input.ReadBool();
          break;
        }
        case 50: {
          Tip = input.ReadString();
          break;
        }
        case 58: {
          // Repeated occurrences of tag 58 merge into the same RoomChatInfo instead of replacing
          // it, which matches how MergeFrom(MatchInfo) treats the nested field.
          if (roomChatInfo_ == null) {
            RoomChatInfo = new global::RoomChatInfo();
          }
          input.ReadMessage(RoomChatInfo);
          break;
        }
        case 64: {
          MatchId = input.ReadInt32();
          break;
        }
        case 72: {
          MatchStepType = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
///比赛路线信息
/// </summary>
public sealed class MatchRouteInfo : pb::IMessage<MatchRouteInfo>
{
  private static readonly pb::MessageParser<MatchRouteInfo> _parser = new pb::MessageParser<MatchRouteInfo>(() => new MatchRouteInfo());
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>Field number for the "matchType" field.</summary>
  public const int MatchTypeFieldNumber = 1;
  private int matchType_;

  /// <summary>Field number for the "routeId" field.</summary>
  public const int RouteIdFieldNumber = 2;
  private int routeId_;

  /// <summary>Field number for the "backgroundImgId" field.</summary>
  public const int BackgroundImgIdFieldNumber = 3;
  private int backgroundImgId_;

  /// <summary>Field number for the "matchList" field.</summary>
  public const int MatchListFieldNumber = 4;
  /// <summary>
  /// The codec for the repeated message field: tag 4&lt;&lt;3|2 = 34, with each element written as
  /// its own tag, length and body, and read back through MatchInfo.Parser.
  /// </summary>
  private static readonly pb::FieldCodec<global::MatchInfo> _repeated_matchList_codec
      = pb::FieldCodec.ForMessage(34, global::MatchInfo.Parser);
  /// <summary>
  /// The list is readonly and never null; MatchList has no setter, so callers change the contents
  /// rather than swapping the list.
  /// </summary>
  private readonly pbc::RepeatedField<global::MatchInfo> matchList_ = new pbc::RepeatedField<global::MatchInfo>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<MatchRouteInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Entry 141 of the shared descriptor list, one past MatchInfo's entry; the index has to follow
    // this type's position in the reflection data.
    get { return global::PlatformReflection.Descriptor.MessageTypes[141]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MatchRouteInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MatchRouteInfo(MatchRouteInfo other) : this() {
    matchType_ = other.matchType_;
    routeId_ = other.routeId_;
    backgroundImgId_ = other.backgroundImgId_;
    // The copy gets the list returned by Clone instead of sharing the original's list, so adding
    // or removing entries on either one leaves the other's list unchanged.
    matchList_ = other.matchList_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MatchRouteInfo Clone() {
    return new MatchRouteInfo(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MatchType {
    get { return matchType_; }
    set {
      matchType_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RouteId {
    get { return routeId_; }
    set {
      routeId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BackgroundImgId {
    get { return backgroundImgId_; }
    set {
      backgroundImgId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::MatchInfo> MatchList {
    get { return matchList_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as MatchRouteInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(MatchRouteInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (MatchType != other.MatchType) return false;
    if (RouteId != other.RouteId) return false;
    if (BackgroundImgId != other.BackgroundImgId) return false;
    // List equality compares the lists element by element and in order, so the same matches in a
    // different order make two routes unequal.
    if(!matchList_.Equals(other.matchList_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (MatchType != 0) hash ^= MatchType.GetHashCode();
    if (RouteId != 0) hash ^= RouteId.GetHashCode();
    if (BackgroundImgId != 0) hash ^= BackgroundImgId.GetHashCode();
    // The list hash is mixed in even when the list is empty, unlike the scalars, which are skipped
    // at zero.
    hash ^= matchList_.GetHashCode();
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
    if (MatchType != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(MatchType);
    }
    if (RouteId != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(RouteId);
    }
    if (BackgroundImgId != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(BackgroundImgId);
    }
    // Writes one tagged entry per element in list order; an empty list writes nothing, so the
    // reader sees an empty list.
    matchList_.WriteTo(output, _repeated_matchList_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (MatchType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MatchType);
    }
    if (RouteId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RouteId);
    }
    if (BackgroundImgId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BackgroundImgId);
    }
    // Adds each element's tag, length prefix and body, mirroring what WriteTo emits through the
    // same codec.
    size += matchList_.CalculateSize(_repeated_matchList_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(MatchRouteInfo other) {
    if (other == null) {
      return;
    }
    if (other.MatchType != 0) {
      MatchType = other.MatchType;
    }
    if (other.RouteId != 0) {
      RouteId = other.RouteId;
    }
    if (other.BackgroundImgId != 0) {
      BackgroundImgId = other.BackgroundImgId;
    }
    // Appends rather than replaces: merging a route with 3 matches into one holding 2 leaves 5,
    // and merging the same source twice duplicates its entries.
    matchList_.Add(other.matchList_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          MatchType = input.ReadInt32();
          break;
        }
        case 16: {
          RouteId = input.ReadInt32();
          break;
        }
        case 24: {
          BackgroundImgId = input.ReadInt32();
          break;
        }
        case 34: {
          // Each occurrence of tag 34 parses one MatchInfo and appends it, so the list keeps the
          // order of the input.
          matchList_.AddEntriesFrom(input, _repeated_matchList_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
///比赛开始信息
/// </summary>
public sealed class MatchStartInfo : pb::IMessage<MatchStartInfo>
{
  /// <summary>
  /// The shared parser creates an empty MatchStartInfo and then fills it from the input.
  /// </summary>
  private static readonly pb::MessageParser<MatchStartInfo> _parser = new pb::MessageParser<MatchStartInfo>(() => new MatchStartInfo());
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>Field number for the "matchType" field.</summary>
  public const int MatchTypeFieldNumber = 1;
  private int matchType_;

  /// <summary>Field number for the "contestStep" field.</summary>
  public const int ContestStepFieldNumber = 2;
  private int contestStep_;

  /// <summary>Field number for the "currGameCount" field.</summary>
  public const int CurrGameCountFieldNumber = 3;
  private int currGameCount_;

  /// <summary>Field number for the "signUpId" field.</summary>
  public const int SignUpIdFieldNumber = 4;
  private int signUpId_;

  /// <summary>Field number for the "roomId" field.</summary>
  public const int RoomIdFieldNumber = 5;
  private int roomId_;

  /// <summary>Field number for the "roomType" field.</summary>
  public const int RoomTypeFieldNumber = 6;
  private int roomType_;

  /// <summary>Field number for the "roomPlayers" field.</summary>
  public const int RoomPlayersFieldNumber = 7;
  private int roomPlayers_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<MatchStartInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Entry 142 of the shared descriptor list; like the other two types, the index has to line up
    // with this message's place in the reflection data.
    get { return global::PlatformReflection.Descriptor.MessageTypes[142]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MatchStartInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MatchStartInfo(MatchStartInfo other) : this() {
    matchType_ = other.matchType_;
    contestStep_ = other.contestStep_;
    currGameCount_ = other.currGameCount_;
    signUpId_ = other.signUpId_;
    roomId_ = other.roomId_;
    roomType_ = other.roomType_;
    roomPlayers_ = other.roomPlayers_;
    // Every known field is a plain int, so the copy shares nothing mutable with the source except
    // what UnknownFieldSet.Clone returns.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MatchStartInfo Clone() {
    return new MatchStartInfo(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MatchType {
    get { return matchType_; }
    set {
      matchType_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ContestStep {
    get { return contestStep_; }
    set {
      contestStep_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CurrGameCount {
    get { return currGameCount_; }
    set {
      currGameCount_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SignUpId {
    get { return signUpId_; }
    set {
      signUpId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RoomId {
    get { return roomId_; }
    set {
      roomId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RoomType {
    get { return roomType_; }
    set {
      roomType_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RoomPlayers {
    get { return roomPlayers_; }
    set {
      roomPlayers_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as MatchStartInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(MatchStartInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (MatchType != other.MatchType) return false;
    if (ContestStep != other.ContestStep) return false;
    if (CurrGameCount != other.CurrGameCount) return false;
    if (SignUpId != other.SignUpId) return false;
    if (RoomId != other.RoomId) return false;
    if (RoomType != other.RoomType) return false;
    if (RoomPlayers != other.RoomPlayers) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Same scheme as the other types: zeros are skipped, so a default message hashes to 1 when it
    // has no unknown fields.
    int hash = 1;
    if (MatchType != 0) hash ^= MatchType.GetHashCode();
    if (ContestStep != 0) hash ^= ContestStep.GetHashCode();
    if (CurrGameCount != 0) hash ^= CurrGameCount.GetHashCode();
    if (SignUpId != 0) hash ^= SignUpId.GetHashCode();
    if (RoomId != 0) hash ^= RoomId.GetHashCode();
    if (RoomType != 0) hash ^= RoomType.GetHashCode();
    if (RoomPlayers != 0) hash ^= RoomPlayers.GetHashCode();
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
    if (MatchType != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(MatchType);
    }
    if (ContestStep != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(ContestStep);
    }
    if (CurrGameCount != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(CurrGameCount);
    }
    if (SignUpId != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(SignUpId);
    }
    if (RoomId != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(RoomId);
    }
    if (RoomType != 0) {
      output.WriteRawTag(48);
      // Field 6 as varint gives 6<<3 = 48, and field 7 below gives 56; all seven fields use the
      // varint wire type, so the tags step by 8.
      output.WriteInt32(RoomType);
    }
    if (RoomPlayers != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(RoomPlayers);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (MatchType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MatchType);
    }
    if (ContestStep != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContestStep);
    }
    if (CurrGameCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrGameCount);
    }
    if (SignUpId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SignUpId);
    }
    if (RoomId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoomId);
    }
    if (RoomType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoomType);
    }
    if (RoomPlayers != 0) {
      // A negative RoomPlayers or any other negative int still costs 1 + 10 bytes, since int32
      // varints sign-extend to 64 bits.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RoomPlayers);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(MatchStartInfo other) {
    if (other == null) {
      return;
    }
    // A zero in other never clears a value here, so merging cannot reset a field to 0; to clear
    // one, set it directly.
    if (other.MatchType != 0) {
      MatchType = other.MatchType;
    }
    if (other.ContestStep != 0) {
      ContestStep = other.ContestStep;
    }
    if (other.CurrGameCount != 0) {
      CurrGameCount = other.CurrGameCount;
    }
    if (other.SignUpId != 0) {
      SignUpId = other.SignUpId;
    }
    if (other.RoomId != 0) {
      RoomId = other.RoomId;
    }
    if (other.RoomType != 0) {
      RoomType = other.RoomType;
    }
    if (other.RoomPlayers != 0) {
      RoomPlayers = other.RoomPlayers;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Tags outside 8, 16, 24, 32, 40, 48 and 56 are kept here and written back after the
          // known fields by WriteTo.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          MatchType = input.ReadInt32();
          break;
        }
        case 16: {
          ContestStep = input.ReadInt32();
          break;
        }
        case 24: {
          CurrGameCount = input.ReadInt32();
          break;
        }
        case 32: {
          SignUpId = input.ReadInt32();
          break;
        }
        case 40: {
          RoomId = input.ReadInt32();
          break;
        }
        case 48: {
          RoomType = input.ReadInt32();
          break;
        }
        case 56: {
          // The last field read; a later repeat of tag 56 would overwrite this value, as with
          // every scalar in this loop.
          RoomPlayers = input.ReadInt32();
          break;
        }
      }
    }
  }

}

#endregion


#endregion Designer generated code
