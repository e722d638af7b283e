/// <summary>
/// Defines three Protocol Buffers message types: a seat and order pair, a request that sends a
/// Barrage to a room with player, room, game type and team numbers, and the Barrage itself, which
/// has a mode, a speed and one of three payload kinds. Each type writes its set fields in
/// field-number order through WriteTo and sizes them with CalculateSize. Each reads them back
/// through its Parser, which creates an empty instance and fills it with
/// MergeFrom(CodedInputStream). Fields holding zero or null are left off the wire, and tags a type
/// does not handle are kept in _unknownFields and written back out. The request nests a Barrage, so
/// its serialize, merge, clone and equality calls descend into Barrage.
/// </summary>
public sealed class SpeakOrderInfo : Google.Protobuf.IMessage<SpeakOrderInfo>, Google.Protobuf.IMessage, System.IEquatable<SpeakOrderInfo>, Google.Protobuf.IDeepCloneable<SpeakOrderInfo> {
    #region Fields
    /// <summary>
    /// Holds fields read from the wire whose tags this type does not handle; it stays null until
    /// such a tag arrives, and every method below checks for null before using it.
    /// </summary>
    private Google.Protobuf.UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "seatId" field.</summary>
    public const int SeatIdFieldNumber = 1;
    /// <summary>
    /// Scalar with implicit presence: 0 means unset, so a seat id of 0 is never written and reads
    /// back the same as a missing one.
    /// </summary>
    private int seatId_;

    /// <summary>Field number for the "order" field.</summary>
    public const int OrderFieldNumber = 2;
    /// <summary>
    /// Follows the same zero-means-absent rule as seatId_: an order of 0 is dropped by WriteTo and
    /// ignored by MergeFrom.
    /// </summary>
    private int order_;
    #endregion

    #region Static
    /// <summary>
    /// Shared parser with no state of its own; its factory lambda gives each parse a fresh empty
    /// instance for MergeFrom to fill.
    /// </summary>
    private static readonly Google.Protobuf.MessageParser<SpeakOrderInfo> _parser = new Google.Protobuf.MessageParser<SpeakOrderInfo>(() => new SpeakOrderInfo());

    /// <summary>Parser for this message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<SpeakOrderInfo> Parser { get { return _parser; } }

    /// <summary>Descriptor for this message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Index 71 selects this message's entry in the GamePlay file descriptor's message list, and
      // reflection and ToString take the field names from that entry.
      get { return global::GamePlayReflection.Descriptor.MessageTypes[71]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      // Explicit interface member that forwards to the static Descriptor, so code holding only an
      // IMessage gets the same descriptor.
      get { return Descriptor; }
    }
    #endregion

    #region Constructors
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SpeakOrderInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SpeakOrderInfo(SpeakOrderInfo other) : this() {
      // Scalars copy by value; the unknown-field set is cloned so that edits to the copy's unknown
      // fields do not reach the source.
      seatId_ = other.seatId_;
      order_ = other.order_;
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SpeakOrderInfo Clone() {
      // Produces a deep copy through the copy constructor, which is what IDeepCloneable asks for.
      return new SpeakOrderInfo(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SeatId {
      get { return seatId_; }
      set {
        // No range check is made: any int, negative included, is stored, and a negative value
        // still serializes, taking ten bytes as a sign-extended varint.
        seatId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Order {
      get { return order_; }
      set {
        order_ = value;
      }
    }
    #endregion

    #region Methods
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for a null argument or one of another type, and the typed overload
      // then returns false.
      return Equals(other as SpeakOrderInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SpeakOrderInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared by value, then unknown fields through object.Equals, so two instances
      // that both have a null unknown-field set match.
      if (SeatId != other.SeatId) return false;
      if (Order != other.Order) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-zero field, so zero fields add nothing, in
      // line with treating them as absent. Equal values cancel out: SeatId 5 with Order 5 gives 1
      // ^ 5 ^ 5 = 1, the same hash as an empty message, and Equals then tells the two apart.
      int hash = 1;
      if (SeatId != 0) hash ^= SeatId.GetHashCode();
      if (Order != 0) hash ^= Order.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging; this is not the wire format.
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      // Tag 8 is field 1 with wire type 0 (varint): (1 << 3) | 0. For SeatId 3 and Order 0 the
      // output is the two bytes 08 03, and Order is skipped.
      if (SeatId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(SeatId);
      }
      if (Order != 0) {
        // Tag 16 is field 2 as a varint: (2 << 3) | 0.
        output.WriteRawTag(16);
        output.WriteInt32(Order);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after all known fields.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Uses the same conditions as WriteTo so that the count matches the bytes it writes. Each
      // tag costs 1 byte because field numbers up to 15 fit in a single tag byte: SeatId 3 and
      // Order 0 give 1 + 1 = 2.
      int size = 0;
      if (SeatId != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(SeatId);
      }
      if (Order != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Order);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SpeakOrderInfo other) {
      // Merging from null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // Only non-zero values overwrite, so a merge can never reset a field to 0; to do that,
      // assign the property directly.
      if (other.SeatId != 0) {
        SeatId = other.SeatId;
      }
      if (other.Order != 0) {
        Order = other.Order;
      }
      // Unknown fields from other are added to this instance's set, which is created if it was
      // null.
      _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the enclosing length-delimited message,
      // and that ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 8 or 16 is stored in the unknown-field set instead of being
            // dropped, including a known field number sent with a different wire type.
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // If the field occurs again on the wire, the later value overwrites the earlier one.
            SeatId = input.ReadInt32();
            break;
          }
          case 16: {
            Order = input.ReadInt32();
            break;
          }
        }
      }
    }
    #endregion
}

/// <summary>
/// 弹幕 
/// </summary>
public sealed class CSSendBarrage2RoomReq : Google.Protobuf.IMessage<CSSendBarrage2RoomReq>, Google.Protobuf.IMessage, System.IEquatable<CSSendBarrage2RoomReq>, Google.Protobuf.IDeepCloneable<CSSendBarrage2RoomReq> {
    #region Fields
    /// <summary>
    /// As in SpeakOrderInfo, this stays null until a tag outside 8, 16, 26, 32 and 40 is read.
    /// </summary>
    private Google.Protobuf.UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "playerUID" field.</summary>
    public const int PlayerUIDFieldNumber = 1;
    private int playerUID_;

    /// <summary>Field number for the "roomId" field.</summary>
    public const int RoomIdFieldNumber = 2;
    private int roomId_;

    /// <summary>Field number for the "barrage" field.</summary>
    public const int BarrageFieldNumber = 3;
    /// <summary>
    /// This is the only field of the request that is not a scalar; null means no barrage, and field
    /// 3 is then omitted on write.
    /// </summary>
    private global::Barrage barrage_;

    /// <summary>Field number for the "gameType" field.</summary>
    public const int GameTypeFieldNumber = 4;
    /// <summary>
    /// Zero means absent here as well, and it is skipped on write and by MergeFrom.
    /// </summary>
    private int gameType_;

    /// <summary>Field number for the "teamId" field.</summary>
    public const int TeamIdFieldNumber = 5;
    private int teamId_;
    #endregion

    #region Static
    /// <summary>
    /// Each parse gets a new empty request from this factory.
    /// </summary>
    private static readonly Google.Protobuf.MessageParser<CSSendBarrage2RoomReq> _parser = new Google.Protobuf.MessageParser<CSSendBarrage2RoomReq>(() => new CSSendBarrage2RoomReq());

    /// <summary>Parser for this message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<CSSendBarrage2RoomReq> Parser { get { return _parser; } }

    /// <summary>Descriptor for this message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Index 72 selects this message's entry in the GamePlay descriptor's message list.
      get { return global::GamePlayReflection.Descriptor.MessageTypes[72]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }
    #endregion

    #region Constructors
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CSSendBarrage2RoomReq() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CSSendBarrage2RoomReq(CSSendBarrage2RoomReq other) : this() {
      playerUID_ = other.playerUID_;
      roomId_ = other.roomId_;
      // The nested Barrage is cloned rather than shared, so later edits to either request's
      // Barrage stay separate; a null Barrage stays null.
      barrage_ = other.barrage_ != null ? other.barrage_.Clone() : null;
      gameType_ = other.gameType_;
      teamId_ = other.teamId_;
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CSSendBarrage2RoomReq Clone() {
      return new CSSendBarrage2RoomReq(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PlayerUID {
      get { return playerUID_; }
      set {
        playerUID_ = value;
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
    public global::Barrage Barrage {
      get { return barrage_; }
      set {
        // Stores the reference as given, so the request and the caller share that Barrage object
        // until one of them replaces it.
        barrage_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GameType {
      get { return gameType_; }
      set {
        gameType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TeamId {
      get { return teamId_; }
      set {
        teamId_ = value;
      }
    }
    #endregion

    #region Methods
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CSSendBarrage2RoomReq);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CSSendBarrage2RoomReq other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PlayerUID != other.PlayerUID) return false;
      if (RoomId != other.RoomId) return false;
      // object.Equals handles null on either side and otherwise calls Barrage.Equals, so the
      // nested message is compared by content.
      if (!object.Equals(Barrage, other.Barrage)) return false;
      if (GameType != other.GameType) return false;
      if (TeamId != other.TeamId) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (PlayerUID != 0) hash ^= PlayerUID.GetHashCode();
      if (RoomId != 0) hash ^= RoomId.GetHashCode();
      // Uses the nested message's content hash, so requests with equal Barrages get equal hash
      // contributions.
      if (barrage_ != null) hash ^= Barrage.GetHashCode();
      if (GameType != 0) hash ^= GameType.GetHashCode();
      if (TeamId != 0) hash ^= TeamId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (PlayerUID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(PlayerUID);
      }
      if (RoomId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(RoomId);
      }
      if (barrage_ != null) {
        // Tag 26 is field 3 with wire type 2 (length-delimited): (3 << 3) | 2. WriteMessage writes
        // the Barrage's byte length before its bytes.
        output.WriteRawTag(26);
        output.WriteMessage(Barrage);
      }
      if (GameType != 0) {
        // Tag 32 is field 4 as a varint: (4 << 3) | 0.
        output.WriteRawTag(32);
        output.WriteInt32(GameType);
      }
      if (TeamId != 0) {
        // Tag 40 is field 5 as a varint: (5 << 3) | 0.
        output.WriteRawTag(40);
        output.WriteInt32(TeamId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (PlayerUID != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(PlayerUID);
      }
      if (RoomId != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(RoomId);
      }
      if (barrage_ != null) {
        // ComputeMessageSize counts the length prefix plus the Barrage's own CalculateSize, so a
        // change inside the Barrage also changes the request's size.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Barrage);
      }
      if (GameType != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(GameType);
      }
      if (TeamId != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(TeamId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CSSendBarrage2RoomReq other) {
      if (other == null) {
        return;
      }
      if (other.PlayerUID != 0) {
        PlayerUID = other.PlayerUID;
      }
      if (other.RoomId != 0) {
        RoomId = other.RoomId;
      }
      if (other.barrage_ != null) {
        // Merges into the existing Barrage instead of replacing it, first creating an empty one if
        // this request has none; non-zero nested values from other then win.
        if (barrage_ == null) {
          Barrage = new global::Barrage();
        }
        Barrage.MergeFrom(other.Barrage);
      }
      if (other.GameType != 0) {
        GameType = other.GameType;
      }
      if (other.TeamId != 0) {
        TeamId = other.TeamId;
      }
      _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are kept here and written back out by WriteTo.
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            PlayerUID = input.ReadInt32();
            break;
          }
          case 16: {
            RoomId = input.ReadInt32();
            break;
          }
          case 26: {
            // If field 3 appears twice, the second Barrage is merged into the first instead of
            // replacing it, since ReadMessage fills the existing object.
            if (barrage_ == null) {
              Barrage = new global::Barrage();
            }
            input.ReadMessage(Barrage);
            break;
          }
          case 32: {
            GameType = input.ReadInt32();
            break;
          }
          case 40: {
            // For scalars the last occurrence on the wire wins.
            TeamId = input.ReadInt32();
            break;
          }
        }
      }
    }
    #endregion
}

/// <summary>
/// 弹幕信息
/// </summary>
public sealed class Barrage : Google.Protobuf.IMessage<Barrage>, Google.Protobuf.IMessage, System.IEquatable<Barrage>, Google.Protobuf.IDeepCloneable<Barrage> {
    #region Fields
    private Google.Protobuf.UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "mode" field.</summary>
    public const int ModeFieldNumber = 1;
    /// <summary>
    /// Enum field; its zero value, default(BARRAGE_MODE), counts as absent and is never written.
    /// </summary>
    private global::BARRAGE_MODE mode_;

    /// <summary>Field number for the "speed" field.</summary>
    public const int SpeedFieldNumber = 2;
    private int speed_;

    /// <summary>Field number for the "textBarrage" field.</summary>
    public const int TextBarrageFieldNumber = 3;

    /// <summary>Field number for the "emojiBarrage" field.</summary>
    public const int EmojiBarrageFieldNumber = 4;

    /// <summary>Field number for the "mixBarrage" field.</summary>
    public const int MixBarrageFieldNumber = 5;
    /// <summary>
    /// A single slot shared by the three payload fields; barrageInfoCase_ records which payload it
    /// holds, and the typed getters cast it only when the case matches.
    /// </summary>
    private object barrageInfo_;
    /// <summary>Enum of possible cases for the "barrageInfo" oneof.</summary>
    public enum BarrageInfoOneofCase {
      /// <summary>
      /// None means the slot is empty; the other members equal the payload field numbers 3, 4 and
      /// 5.
      /// </summary>
      None = 0,
      TextBarrage = 3,
      EmojiBarrage = 4,
      MixBarrage = 5,
    }
    /// <summary>
    /// Must change together with barrageInfo_; the payload setters and ClearBarrageInfo update
    /// both.
    /// </summary>
    private BarrageInfoOneofCase barrageInfoCase_ = BarrageInfoOneofCase.None;
    #endregion

    #region Static
    private static readonly Google.Protobuf.MessageParser<Barrage> _parser = new Google.Protobuf.MessageParser<Barrage>(() => new Barrage());

    /// <summary>Parser for this message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<Barrage> Parser { get { return _parser; } }

    /// <summary>Descriptor for this message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Index 73 selects this message's entry in the GamePlay descriptor's message list.
      get { return global::GamePlayReflection.Descriptor.MessageTypes[73]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }
    #endregion

    #region Constructors
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Barrage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Barrage(Barrage other) : this() {
      mode_ = other.mode_;
      speed_ = other.speed_;
      // Clones only the active payload, through its property setter, which also sets
      // barrageInfoCase_; when the case is None nothing is copied and the new instance keeps None.
      switch (other.BarrageInfoCase) {
        case BarrageInfoOneofCase.TextBarrage:
          TextBarrage = other.TextBarrage.Clone();
          break;
        case BarrageInfoOneofCase.EmojiBarrage:
          EmojiBarrage = other.EmojiBarrage.Clone();
          break;
        case BarrageInfoOneofCase.MixBarrage:
          MixBarrage = other.MixBarrage.Clone();
          break;
      }

      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Barrage Clone() {
      return new Barrage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BARRAGE_MODE Mode {
      get { return mode_; }
      set {
        mode_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Speed {
      get { return speed_; }
      set {
        speed_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::TextBarrage TextBarrage {
      // Returns null when another payload, or none, is active, even if barrageInfo_ holds an
      // object.
      get { return barrageInfoCase_ == BarrageInfoOneofCase.TextBarrage ? (global::TextBarrage) barrageInfo_ : null; }
      set {
        // Setting a payload replaces whichever payload was active, and assigning null sets the
        // case to None. For example, setting EmojiBarrage after TextBarrage makes TextBarrage read
        // null.
        barrageInfo_ = value;
        barrageInfoCase_ = value == null ? BarrageInfoOneofCase.None : BarrageInfoOneofCase.TextBarrage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::EmojiBarrage EmojiBarrage {
      get { return barrageInfoCase_ == BarrageInfoOneofCase.EmojiBarrage ? (global::EmojiBarrage) barrageInfo_ : null; }
      set {
        barrageInfo_ = value;
        barrageInfoCase_ = value == null ? BarrageInfoOneofCase.None : BarrageInfoOneofCase.EmojiBarrage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::MixBarrage MixBarrage {
      get { return barrageInfoCase_ == BarrageInfoOneofCase.MixBarrage ? (global::MixBarrage) barrageInfo_ : null; }
      set {
        barrageInfo_ = value;
        barrageInfoCase_ = value == null ? BarrageInfoOneofCase.None : BarrageInfoOneofCase.MixBarrage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BarrageInfoOneofCase BarrageInfoCase {
      get { return barrageInfoCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearBarrageInfo() {
      // Resets both the case and the reference, so the old payload is no longer held.
      barrageInfoCase_ = BarrageInfoOneofCase.None;
      barrageInfo_ = null;
    }
    #endregion

    #region Methods
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Barrage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Barrage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Mode != other.Mode) return false;
      if (Speed != other.Speed) return false;
      // The accessors for inactive payloads return null on both sides, so these checks compare
      // only active payloads, and the case check follows them.
      if (!object.Equals(TextBarrage, other.TextBarrage)) return false;
      if (!object.Equals(EmojiBarrage, other.EmojiBarrage)) return false;
      if (!object.Equals(MixBarrage, other.MixBarrage)) return false;
      if (BarrageInfoCase != other.BarrageInfoCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The enum's zero value is treated as unset here, as it is in WriteTo.
      if (Mode != default(global::BARRAGE_MODE)) hash ^= Mode.GetHashCode();
      if (Speed != 0) hash ^= Speed.GetHashCode();
      if (barrageInfoCase_ == BarrageInfoOneofCase.TextBarrage) hash ^= TextBarrage.GetHashCode();
      if (barrageInfoCase_ == BarrageInfoOneofCase.EmojiBarrage) hash ^= EmojiBarrage.GetHashCode();
      if (barrageInfoCase_ == BarrageInfoOneofCase.MixBarrage) hash ^= MixBarrage.GetHashCode();
      // Mixes in the case number as well, for example 3 for TextBarrage, on top of the payload's
      // own hash.
      hash ^= (int) barrageInfoCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (Mode != default(global::BARRAGE_MODE)) {
        output.WriteRawTag(8);
        // WriteEnum writes the enum's integer value as a varint under tag 8.
        output.WriteEnum((int) Mode);
      }
      if (Speed != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Speed);
      }
      // Only the active payload is written, so at most one of the tags 26, 34 and 42 appears.
      // These are (3 << 3) | 2, (4 << 3) | 2 and (5 << 3) | 2, all length-delimited.
      if (barrageInfoCase_ == BarrageInfoOneofCase.TextBarrage) {
        output.WriteRawTag(26);
        output.WriteMessage(TextBarrage);
      }
      if (barrageInfoCase_ == BarrageInfoOneofCase.EmojiBarrage) {
        output.WriteRawTag(34);
        output.WriteMessage(EmojiBarrage);
      }
      if (barrageInfoCase_ == BarrageInfoOneofCase.MixBarrage) {
        output.WriteRawTag(42);
        output.WriteMessage(MixBarrage);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Mode != default(global::BARRAGE_MODE)) {
        // The enum's size is that of its integer value as a varint, plus one tag byte.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeEnumSize((int) Mode);
      }
      if (Speed != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Speed);
      }
      if (barrageInfoCase_ == BarrageInfoOneofCase.TextBarrage) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(TextBarrage);
      }
      if (barrageInfoCase_ == BarrageInfoOneofCase.EmojiBarrage) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(EmojiBarrage);
      }
      if (barrageInfoCase_ == BarrageInfoOneofCase.MixBarrage) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(MixBarrage);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Barrage other) {
      if (other == null) {
        return;
      }
      if (other.Mode != default(global::BARRAGE_MODE)) {
        Mode = other.Mode;
      }
      if (other.Speed != 0) {
        Speed = other.Speed;
      }
      // If other holds a payload of a different case, this message's getter returns null, so a
      // fresh instance is assigned and replaces the current payload. If the case is the same,
      // fields merge into the existing payload. If other's case is None, this payload is left
      // untouched.
      switch (other.BarrageInfoCase) {
        case BarrageInfoOneofCase.TextBarrage:
          if (TextBarrage == null) {
            TextBarrage = new global::TextBarrage();
          }
          TextBarrage.MergeFrom(other.TextBarrage);
          break;
        case BarrageInfoOneofCase.EmojiBarrage:
          if (EmojiBarrage == null) {
            EmojiBarrage = new global::EmojiBarrage();
          }
          EmojiBarrage.MergeFrom(other.EmojiBarrage);
          break;
        case BarrageInfoOneofCase.MixBarrage:
          if (MixBarrage == null) {
            MixBarrage = new global::MixBarrage();
          }
          MixBarrage.MergeFrom(other.MixBarrage);
          break;
      }
      _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The cast does not check that the number is a defined member, so an unrecognized
            // number from the wire is kept as-is in Mode.
            Mode = (global::BARRAGE_MODE) input.ReadEnum();
            break;
          }
          case 16: {
            Speed = input.ReadInt32();
            break;
          }
          case 26: {
            // Builds a new payload each time and, when TextBarrage is already active, merges the
            // current one in first, so repeated field 3 entries combine. If another payload case
            // was active, that payload is discarded once the setter switches the case.
            global::TextBarrage subBuilder = new global::TextBarrage();
            if (barrageInfoCase_ == BarrageInfoOneofCase.TextBarrage) {
              subBuilder.MergeFrom(TextBarrage);
            }
            input.ReadMessage(subBuilder);
            // Assigning through the property sets barrageInfoCase_ to TextBarrage and drops any
            // previous payload object.
            TextBarrage = subBuilder;
            break;
          }
          case 34: {
            // Follows the same rule as field 3: an active EmojiBarrage is merged in before
            // reading, and any other active payload is replaced.
            global::EmojiBarrage subBuilder = new global::EmojiBarrage();
            if (barrageInfoCase_ == BarrageInfoOneofCase.EmojiBarrage) {
              subBuilder.MergeFrom(EmojiBarrage);
            }
            input.ReadMessage(subBuilder);
            EmojiBarrage = subBuilder;
            break;
          }
          case 42: {
            // Follows the same rule for MixBarrage, so whichever of tags 26, 34 or 42 comes last
            // decides the final case.
            global::MixBarrage subBuilder = new global::MixBarrage();
            if (barrageInfoCase_ == BarrageInfoOneofCase.MixBarrage) {
              subBuilder.MergeFrom(MixBarrage);
            }
            input.ReadMessage(subBuilder);
            MixBarrage = subBuilder;
            break;
          }
        }
      }
    }
    #endregion
}
