/// <summary>
/// Five message classes, each of which turns a fixed set of numbered fields into the protocol
/// buffer wire format and back, for exchange over the network. Every class pairs a private backing
/// field with a public property per field, and shares the same cycle: CalculateSize and WriteTo
/// emit only non-default fields in ascending field-number order, while MergeFrom(CodedInputStream)
/// reads tags until the stream ends and dispatches on them. Tags the class does not recognise go
/// into _unknownFields, so they survive a parse, copy, compare and re-serialise round trip. The
/// static Parser builds an empty instance and feeds it the input through MergeFrom, which is how
/// incoming bytes become objects. Clone, Equals and GetHashCode all treat the fields plus the
/// unknown-field set as the message's value.
/// </summary>
public sealed class SCWWDiamondExCoinID : Google.Protobuf.IMessage<SCWWDiamondExCoinID>, Google.Protobuf.IMessage, System.IEquatable<SCWWDiamondExCoinID>, Google.Protobuf.IDeepCloneable<SCWWDiamondExCoinID> {
  /// <summary>
  /// Shared by every caller; the lambda gives each parse a fresh empty instance, which is then
  /// filled through MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly Google.Protobuf.MessageParser<SCWWDiamondExCoinID> _parser = new Google.Protobuf.MessageParser<SCWWDiamondExCoinID>(() => new SCWWDiamondExCoinID());
  /// <summary>
  /// Stays null until an unrecognised tag is read or merged in, so every user below checks for null
  /// before touching it.
  /// </summary>
  private Google.Protobuf.UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<SCWWDiamondExCoinID> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    // Looks the schema up by position in the PlatformReflection descriptor's message list, so this
    // index must keep pointing at this message's entry if that list changes.
    get { return global::PlatformReflection.Descriptor.MessageTypes[114]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWDiamondExCoinID() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWDiamondExCoinID(SCWWDiamondExCoinID other) : this() {
    diamond_ = other.diamond_;
    coin_ = other.coin_;
    // A null nested message means the field is absent, and the null is kept instead of being
    // replaced with an empty message, because the two serialise differently.
    exchangeData_ = other.exchangeData_ != null ? other.exchangeData_.Clone() : null;
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWDiamondExCoinID Clone() {
    return new SCWWDiamondExCoinID(this);
  }

  /// <summary>Field number for the "Diamond" field.</summary>
  public const int DiamondFieldNumber = 1;
  /// <summary>
  /// Zero is the default and doubles as "not set": a zero Diamond is never written and never
  /// overrides another value in a merge.
  /// </summary>
  private int diamond_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Diamond {
    get { return diamond_; }
    set {
      diamond_ = value;
    }
  }

  /// <summary>Field number for the "Coin" field.</summary>
  public const int CoinFieldNumber = 2;
  private int coin_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Coin {
    get { return coin_; }
    set {
      coin_ = value;
    }
  }

  /// <summary>Field number for the "exchange_data" field.</summary>
  public const int ExchangeDataFieldNumber = 3;
  /// <summary>
  /// Holds a reference, not a copy, so callers who keep the object they assigned still see later
  /// changes through this property.
  /// </summary>
  private ShortMoneyData exchangeData_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ShortMoneyData ExchangeData {
    get { return exchangeData_; }
    set {
      exchangeData_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SCWWDiamondExCoinID);
  }

  /// <summary>
  /// Compares field by field in wire order, and only returns true if the unknown fields also match.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCWWDiamondExCoinID other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Diamond != other.Diamond) return false;
    if (Coin != other.Coin) return false;
    // object.Equals treats two nulls as equal, and otherwise calls ShortMoneyData's own value
    // comparison.
    if (!object.Equals(ExchangeData, other.ExchangeData)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Fields at their default value are left out of the XOR, so an empty message hashes to 1, in
    // line with Equals treating default fields as absent.
    int hash = 1;
    if (Diamond != 0) hash ^= Diamond.GetHashCode();
    if (Coin != 0) hash ^= Coin.GetHashCode();
    if (exchangeData_ != null) hash ^= ExchangeData.GetHashCode();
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
    // Tag 8 is field 1 shifted left three bits with wire type 0 (varint), the same value the
    // reader matches in MergeFrom.
    if (Diamond != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Diamond);
    }
    if (Coin != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Coin);
    }
    if (exchangeData_ != null) {
      // Tag 26 is field 3 with wire type 2 (length-delimited); WriteMessage puts the nested
      // message's size in front of its bytes.
      output.WriteRawTag(26);
      output.WriteMessage(ExchangeData);
    }
    if (_unknownFields != null) {
      // Unknown fields are emitted after the known ones, which keeps data from newer senders when
      // this object is forwarded.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Diamond != 0) {
      // One byte of tag plus the varint length of the value; for example Diamond = 300 needs two
      // varint bytes, giving 3, while any negative value takes ten varint bytes.
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Diamond);
    }
    if (Coin != 0) {
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Coin);
    }
    if (exchangeData_ != null) {
      // ComputeMessageSize counts the length prefix as well as the nested content, matching what
      // WriteMessage emits.
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(ExchangeData);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCWWDiamondExCoinID other) {
    // A null source is treated as an empty message, so the merge does nothing.
    if (other == null) {
      return;
    }
    // Only non-zero values overwrite, so a merge can never reset Diamond or Coin back to zero.
    if (other.Diamond != 0) {
      Diamond = other.Diamond;
    }
    if (other.Coin != 0) {
      Coin = other.Coin;
    }
    if (other.exchangeData_ != null) {
      // The nested message is merged recursively, not replaced: fields the source leaves at
      // default keep their current values here.
      if (exchangeData_ == null) {
        ExchangeData = new ShortMoneyData();
      }
      ExchangeData.MergeFrom(other.ExchangeData);
    }
    // Unknown fields from both sides are combined, not overwritten.
    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Google.Protobuf.CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop; there is no explicit length
    // or field count.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not matched below, including a known field number arriving with an unexpected
          // wire type, is kept verbatim, not rejected.
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // If the same tag shows up more than once, each read overwrites the last, so the final
          // occurrence wins.
          Diamond = input.ReadInt32();
          break;
        }
        case 16: {
          Coin = input.ReadInt32();
          break;
        }
        case 26: {
          // An existing nested instance is reused, so repeated occurrences of field 3 merge into
          // one object instead of replacing it.
          if (exchangeData_ == null) {
            ExchangeData = new ShortMoneyData();
          }
          input.ReadMessage(ExchangeData);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Four flat scalar or string fields with no nested messages; the patterns described above apply
/// without the null-message cases.
/// </summary>
public sealed class SCWWShowActivityBtn : Google.Protobuf.IMessage<SCWWShowActivityBtn>, Google.Protobuf.IMessage, System.IEquatable<SCWWShowActivityBtn>, Google.Protobuf.IDeepCloneable<SCWWShowActivityBtn> {
  private static readonly Google.Protobuf.MessageParser<SCWWShowActivityBtn> _parser = new Google.Protobuf.MessageParser<SCWWShowActivityBtn>(() => new SCWWShowActivityBtn());
  private Google.Protobuf.UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<SCWWShowActivityBtn> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    // Schema entry at position 115 of the same descriptor list; it has to stay aligned with this
    // class.
    get { return global::PlatformReflection.Descriptor.MessageTypes[115]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWShowActivityBtn() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWShowActivityBtn(SCWWShowActivityBtn other) : this() {
    showBtn_ = other.showBtn_;
    // Strings are immutable in .NET, so sharing the reference gives the same isolation as a copy.
    url_ = other.url_;
    redDot_ = other.redDot_;
    type_ = other.type_;
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWShowActivityBtn Clone() {
    return new SCWWShowActivityBtn(this);
  }

  /// <summary>Field number for the "ShowBtn" field.</summary>
  public const int ShowBtnFieldNumber = 1;
  private bool showBtn_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool ShowBtn {
    get { return showBtn_; }
    set {
      showBtn_ = value;
    }
  }

  /// <summary>Field number for the "Url" field.</summary>
  public const int UrlFieldNumber = 2;
  /// <summary>
  /// Starts as an empty string, not null, so Url.Length can be read safely everywhere below.
  /// </summary>
  private string url_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Url {
    get { return url_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, which keeps the non-null invariant that
      // every Length check depends on.
      url_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "RedDot" field.</summary>
  public const int RedDotFieldNumber = 3;
  private bool redDot_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool RedDot {
    get { return redDot_; }
    set {
      redDot_ = value;
    }
  }

  /// <summary>Field number for the "Type" field.</summary>
  public const int TypeFieldNumber = 4;
  private int type_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Type {
    get { return type_; }
    set {
      type_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SCWWShowActivityBtn);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCWWShowActivityBtn other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ShowBtn != other.ShowBtn) return false;
    // The string operator compares by ordinal value, not by reference.
    if (Url != other.Url) return false;
    if (RedDot != other.RedDot) return false;
    if (Type != other.Type) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // False and an empty Url count as absent here, just as in WriteTo, so Equals and the hash stay
    // consistent.
    if (ShowBtn != false) hash ^= ShowBtn.GetHashCode();
    if (Url.Length != 0) hash ^= Url.GetHashCode();
    if (RedDot != false) hash ^= RedDot.GetHashCode();
    if (Type != 0) hash ^= Type.GetHashCode();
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
    if (ShowBtn != false) {
      output.WriteRawTag(8);
      output.WriteBool(ShowBtn);
    }
    // An empty Url is not written at all, so a receiver cannot distinguish it from a missing
    // field.
    if (Url.Length != 0) {
      // Tag 18 is field 2 with wire type 2, since strings are length-delimited UTF-8.
      output.WriteRawTag(18);
      output.WriteString(Url);
    }
    if (RedDot != false) {
      // Tag 24 is field 3 and tag 32 is field 4, both varints.
      output.WriteRawTag(24);
      output.WriteBool(RedDot);
    }
    if (Type != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(Type);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (ShowBtn != false) {
      // A true bool always takes one tag byte and one value byte, so its size is fixed at 2 with
      // no computation needed.
      size += 1 + 1;
    }
    if (Url.Length != 0) {
      // ComputeStringSize includes the length prefix and the UTF-8 byte count, which can exceed
      // the character count for non-ASCII text.
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Url);
    }
    if (RedDot != false) {
      size += 1 + 1;
    }
    if (Type != 0) {
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Type);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCWWShowActivityBtn other) {
    if (other == null) {
      return;
    }
    if (other.ShowBtn != false) {
      ShowBtn = other.ShowBtn;
    }
    // An empty Url in the source leaves the current Url in place, and a false flag never clears a
    // true one.
    if (other.Url.Length != 0) {
      Url = other.Url;
    }
    if (other.RedDot != false) {
      RedDot = other.RedDot;
    }
    if (other.Type != 0) {
      Type = other.Type;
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
          ShowBtn = input.ReadBool();
          break;
        }
        case 18: {
          // ReadString decodes UTF-8 and never returns null, so this setter's null check does not
          // trigger on parsed input.
          Url = input.ReadString();
          break;
        }
        case 24: {
          RedDot = input.ReadBool();
          break;
        }
        case 32: {
          Type = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// A single int field; a message with Coins = 0 serialises to zero bytes, unless unknown fields are
/// present.
/// </summary>
public sealed class SCWWCoinChangeID : Google.Protobuf.IMessage<SCWWCoinChangeID>, Google.Protobuf.IMessage, System.IEquatable<SCWWCoinChangeID>, Google.Protobuf.IDeepCloneable<SCWWCoinChangeID> {
  private static readonly Google.Protobuf.MessageParser<SCWWCoinChangeID> _parser = new Google.Protobuf.MessageParser<SCWWCoinChangeID>(() => new SCWWCoinChangeID());
  private Google.Protobuf.UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<SCWWCoinChangeID> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    get { return global::PlatformReflection.Descriptor.MessageTypes[116]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWCoinChangeID() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWCoinChangeID(SCWWCoinChangeID other) : this() {
    // Only value fields exist, so the copy is complete once the unknown fields are cloned.
    coins_ = other.coins_;
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWCoinChangeID Clone() {
    return new SCWWCoinChangeID(this);
  }

  /// <summary>Field number for the "Coins" field.</summary>
  public const int CoinsFieldNumber = 1;
  private int coins_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Coins {
    get { return coins_; }
    set {
      coins_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SCWWCoinChangeID);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCWWCoinChangeID other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Two instances are equal when Coins match and neither has differing unknown data.
    if (Coins != other.Coins) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (Coins != 0) hash ^= Coins.GetHashCode();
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
    if (Coins != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Coins);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Coins != 0) {
      // For example Coins = 5 gives 1 + 1 = 2 bytes, and Coins = 200 gives 1 + 2 = 3, because
      // values of 128 and above need a second varint byte.
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Coins);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCWWCoinChangeID other) {
    if (other == null) {
      return;
    }
    // A zero in the source is treated as unset and skipped.
    if (other.Coins != 0) {
      Coins = other.Coins;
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
          // Reads a varint and truncates it to 32 bits, taking whatever was last on the wire.
          Coins = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Carries one int field; like the others, a zero value is indistinguishable from absence once
/// serialised.
/// </summary>
public sealed class SCWWChangeServer : Google.Protobuf.IMessage<SCWWChangeServer>, Google.Protobuf.IMessage, System.IEquatable<SCWWChangeServer>, Google.Protobuf.IDeepCloneable<SCWWChangeServer> {
  private static readonly Google.Protobuf.MessageParser<SCWWChangeServer> _parser = new Google.Protobuf.MessageParser<SCWWChangeServer>(() => new SCWWChangeServer());
  private Google.Protobuf.UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<SCWWChangeServer> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    get { return global::PlatformReflection.Descriptor.MessageTypes[117]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWChangeServer() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWChangeServer(SCWWChangeServer other) : this() {
    // The int is copied by value and the unknown fields are cloned, so the copy is independent.
    protocol_ = other.protocol_;
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWChangeServer Clone() {
    return new SCWWChangeServer(this);
  }

  /// <summary>Field number for the "Protocol" field.</summary>
  public const int ProtocolFieldNumber = 1;
  private int protocol_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Protocol {
    get { return protocol_; }
    set {
      protocol_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SCWWChangeServer);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCWWChangeServer other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Protocol is the only known field, so equality reduces to it plus the unknown-field set.
    if (Protocol != other.Protocol) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (Protocol != 0) hash ^= Protocol.GetHashCode();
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
    if (Protocol != 0) {
      // Tag 8 is field 1 as a varint; nothing is written when Protocol is 0.
      output.WriteRawTag(8);
      output.WriteInt32(Protocol);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Protocol != 0) {
      // Size must match what WriteTo emits exactly, because callers allocate or length-prefix with
      // this number.
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Protocol);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCWWChangeServer other) {
    if (other == null) {
      return;
    }
    // Merging cannot clear Protocol to zero, since a zero source value is ignored.
    if (other.Protocol != 0) {
      Protocol = other.Protocol;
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
          // The last occurrence of tag 8 in the stream decides the final value.
          Protocol = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Holds only a list of PBSeatInfo entries, so its state is entirely that list plus the unknown
/// fields.
/// </summary>
public sealed class SCWWPutOnDressID : Google.Protobuf.IMessage<SCWWPutOnDressID>, Google.Protobuf.IMessage, System.IEquatable<SCWWPutOnDressID>, Google.Protobuf.IDeepCloneable<SCWWPutOnDressID> {
  private static readonly Google.Protobuf.MessageParser<SCWWPutOnDressID> _parser = new Google.Protobuf.MessageParser<SCWWPutOnDressID>(() => new SCWWPutOnDressID());
  private Google.Protobuf.UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<SCWWPutOnDressID> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    get { return global::PlatformReflection.Descriptor.MessageTypes[118]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWPutOnDressID() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWPutOnDressID(SCWWPutOnDressID other) : this() {
    // Clone gives the copy its own list, so adding to or removing from one instance's SeatInfo
    // does not change the other's.
    seatInfo_ = other.seatInfo_.Clone();
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCWWPutOnDressID Clone() {
    return new SCWWPutOnDressID(this);
  }

  /// <summary>Field number for the "SeatInfo" field.</summary>
  public const int SeatInfoFieldNumber = 1;
  /// <summary>
  /// The codec carries tag 10 (field 1, length-delimited) and the element parser, and is used by
  /// every read, write and size step for this list.
  /// </summary>
  private static readonly Google.Protobuf.FieldCodec<PBSeatInfo> _repeated_seatInfo_codec
      = Google.Protobuf.FieldCodec.ForMessage(10, PBSeatInfo.Parser);
  /// <summary>
  /// Readonly with no setter: callers change contents through the returned list and cannot swap it,
  /// so the codec-based methods always see this instance.
  /// </summary>
  private readonly Google.Protobuf.Collections.RepeatedField<PBSeatInfo> seatInfo_ = new Google.Protobuf.Collections.RepeatedField<PBSeatInfo>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Google.Protobuf.Collections.RepeatedField<PBSeatInfo> SeatInfo {
    get { return seatInfo_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SCWWPutOnDressID);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCWWPutOnDressID other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // The list comparison checks length and each element in order with PBSeatInfo's own Equals, so
    // the same entries in a different order are unequal.
    if(!seatInfo_.Equals(other.seatInfo_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Always mixed in, even when empty, because an empty list's hash is stable and matches any
    // other empty list.
    hash ^= seatInfo_.GetHashCode();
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
    // Writes one tag-10 record per element with its length prefix; an empty list writes nothing.
    seatInfo_.WriteTo(output, _repeated_seatInfo_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // Adds tag and length-prefix bytes for every element, matching the records WriteTo emits.
    size += seatInfo_.CalculateSize(_repeated_seatInfo_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCWWPutOnDressID other) {
    if (other == null) {
      return;
    }
    // Appends the source's entries and never replaces existing ones, so merging a message into
    // itself doubles the list.
    seatInfo_.Add(other.seatInfo_);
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
        case 10: {
          // Each tag-10 record appends one parsed element, so entries arrive in wire order and
          // duplicates are kept.
          seatInfo_.AddEntriesFrom(input, _repeated_seatInfo_codec);
          break;
        }
      }
    }
  }

}
