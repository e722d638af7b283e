/*
 * Defines two protobuf message types. SeasonInfo holds a set of score, level, rank and rank-sn
 * numbers in before and after pairs, plus a SeasonReason code and a list of RankAwardItem entries.
 * Each RankAwardItem carries a name, a count held as text, a numeric id and icon text. Each type
 * writes itself with WriteTo, predicts that byte count with CalculateSize, and rebuilds itself
 * from bytes with MergeFrom(CodedInputStream); all three walk the fields with the same tags.
 * Fields at their default value (zero, Normal or an empty string) are left off the wire, and tags
 * the parser doesn't recognize are kept and written back out.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

/// <summary>
/// A message whose integer fields all default to zero and whose reason defaults to
/// SeasonReason.Normal, so a freshly constructed instance serializes to zero bytes unless it holds
/// unknown fields.
/// </summary>
public sealed class SeasonInfo : global::Google.Protobuf.IMessage<SeasonInfo> {
  /// <summary>
  /// A shared parser that builds an empty SeasonInfo and merges bytes into it, exposed through
  /// Parser.
  /// </summary>
  private static readonly pb::MessageParser<SeasonInfo> _parser = new pb::MessageParser<SeasonInfo>(() => new SeasonInfo());
  /// <summary>
  /// Stays null until an unrecognized tag is read or merged in, which is why every member that
  /// touches it checks for null first.
  /// </summary>
  private global::Google.Protobuf.UnknownFieldSet _unknownFields;

  /// <summary>Field number for the "before_seasons_score" field.</summary>
  public const int BeforeSeasonsScoreFieldNumber = 1;
  private int beforeSeasonsScore_;

  /// <summary>Field number for the "before_season_cur_level_score" field.</summary>
  public const int BeforeSeasonCurLevelScoreFieldNumber = 2;
  private int beforeSeasonCurLevelScore_;

  /// <summary>Field number for the "before_season_rating_level" field.</summary>
  public const int BeforeSeasonRatingLevelFieldNumber = 3;
  private int beforeSeasonRatingLevel_;

  /// <summary>Field number for the "before_season_rank_level" field.</summary>
  public const int BeforeSeasonRankLevelFieldNumber = 4;
  private int beforeSeasonRankLevel_;

  /// <summary>Field number for the "after_seasons_score" field.</summary>
  public const int AfterSeasonsScoreFieldNumber = 5;
  private int afterSeasonsScore_;

  /// <summary>Field number for the "after_season_cur_level_score" field.</summary>
  public const int AfterSeasonCurLevelScoreFieldNumber = 6;
  private int afterSeasonCurLevelScore_;

  /// <summary>Field number for the "after_season_rating_level" field.</summary>
  public const int AfterSeasonRatingLevelFieldNumber = 7;
  private int afterSeasonRatingLevel_;

  /// <summary>Field number for the "after_season_rank_level" field.</summary>
  public const int AfterSeasonRankLevelFieldNumber = 8;
  private int afterSeasonRankLevel_;

  /// <summary>Field number for the "season_reason" field.</summary>
  public const int SeasonReasonFieldNumber = 9;
  /// <summary>
  /// Normal is treated as "absent": WriteTo and CalculateSize skip it, MergeFrom(SeasonInfo) won't
  /// copy it over a set value, and GetHashCode ignores it.
  /// </summary>
  private global::SeasonReason seasonReason_ = global::SeasonReason.Normal;

  /// <summary>Field number for the "item" field.</summary>
  public const int ItemFieldNumber = 10;
  /// <summary>
  /// 82 is field number 10 shifted left three bits (80) plus wire type 2 (length-delimited), so
  /// each award entry goes out as its own length-prefixed submessage under this tag.
  /// </summary>
  private static readonly pb::FieldCodec<global::RankAwardItem> _repeated_item_codec
      = pb::FieldCodec.ForMessage(82, global::RankAwardItem.Parser);
  /// <summary>
  /// Readonly with no property setter, so callers add or remove entries in place through Item, and
  /// the list is never null.
  /// </summary>
  private readonly pbc::RepeatedField<global::RankAwardItem> item_ = new pbc::RepeatedField<global::RankAwardItem>();

  /// <summary>Field number for the "before_season_rank_sn" field.</summary>
  public const int BeforeSeasonRankSnFieldNumber = 29;
  /// <summary>
  /// Field numbers above 15 don't fit in a one-byte tag: field 29 with wire type 0 gives tag value
  /// 232, which as a varint takes the two bytes 232, 1.
  /// </summary>
  private int beforeSeasonRankSn_;

  /// <summary>Field number for the "after_season_rank_sn" field.</summary>
  public const int AfterSeasonRankSnFieldNumber = 30;
  private int afterSeasonRankSn_;


  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SeasonInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // The descriptor is found by position 29 in the message list of GamePlayReflection.Descriptor;
    // RankAwardItem uses position 30, so these indexes must stay in step with that descriptor's
    // message order.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[29]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SeasonInfo() {
  }

  /// <summary>
  /// Scalars and the enum are copied by value, while the award list and unknown fields go through
  /// their Clone methods, so the new instance gets its own list that can be changed without
  /// altering the source's list.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SeasonInfo(SeasonInfo other) : this() {
    beforeSeasonsScore_ = other.beforeSeasonsScore_;
    beforeSeasonCurLevelScore_ = other.beforeSeasonCurLevelScore_;
    beforeSeasonRatingLevel_ = other.beforeSeasonRatingLevel_;
    beforeSeasonRankLevel_ = other.beforeSeasonRankLevel_;
    afterSeasonsScore_ = other.afterSeasonsScore_;
    afterSeasonCurLevelScore_ = other.afterSeasonCurLevelScore_;
    afterSeasonRatingLevel_ = other.afterSeasonRatingLevel_;
    afterSeasonRankLevel_ = other.afterSeasonRankLevel_;
    seasonReason_ = other.seasonReason_;
    item_ = other.item_.Clone();
    beforeSeasonRankSn_ = other.beforeSeasonRankSn_;
    afterSeasonRankSn_ = other.afterSeasonRankSn_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SeasonInfo Clone() {
    // Delegates to the copy constructor, so it shares that constructor's cloning of the award list
    // and unknown fields.
    return new SeasonInfo(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BeforeSeasonsScore {
    get { return beforeSeasonsScore_; }
    set {
      beforeSeasonsScore_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BeforeSeasonCurLevelScore {
    get { return beforeSeasonCurLevelScore_; }
    set {
      beforeSeasonCurLevelScore_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BeforeSeasonRatingLevel {
    get { return beforeSeasonRatingLevel_; }
    set {
      beforeSeasonRatingLevel_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BeforeSeasonRankLevel {
    get { return beforeSeasonRankLevel_; }
    set {
      beforeSeasonRankLevel_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AfterSeasonsScore {
    get { return afterSeasonsScore_; }
    set {
      afterSeasonsScore_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AfterSeasonCurLevelScore {
    get { return afterSeasonCurLevelScore_; }
    set {
      afterSeasonCurLevelScore_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AfterSeasonRatingLevel {
    get { return afterSeasonRatingLevel_; }
    set {
      afterSeasonRatingLevel_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AfterSeasonRankLevel {
    get { return afterSeasonRankLevel_; }
    set {
      afterSeasonRankLevel_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::SeasonReason SeasonReason {
    get { return seasonReason_; }
    set {
      seasonReason_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::RankAwardItem> Item {
    get { return item_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BeforeSeasonRankSn {
    get { return beforeSeasonRankSn_; }
    set {
      beforeSeasonRankSn_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AfterSeasonRankSn {
    get { return afterSeasonRankSn_; }
    set {
      afterSeasonRankSn_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // A non-SeasonInfo argument becomes null through the as cast and so compares unequal.
    return Equals(other as SeasonInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SeasonInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (BeforeSeasonsScore != other.BeforeSeasonsScore) return false;
    if (BeforeSeasonCurLevelScore != other.BeforeSeasonCurLevelScore) return false;
    if (BeforeSeasonRatingLevel != other.BeforeSeasonRatingLevel) return false;
    if (BeforeSeasonRankLevel != other.BeforeSeasonRankLevel) return false;
    if (AfterSeasonsScore != other.AfterSeasonsScore) return false;
    if (AfterSeasonCurLevelScore != other.AfterSeasonCurLevelScore) return false;
    if (AfterSeasonRatingLevel != other.AfterSeasonRatingLevel) return false;
    if (AfterSeasonRankLevel != other.AfterSeasonRankLevel) return false;
    if (SeasonReason != other.SeasonReason) return false;
    if(!item_.Equals(other.item_)) return false;
    if (BeforeSeasonRankSn != other.BeforeSeasonRankSn) return false;
    if (AfterSeasonRankSn != other.AfterSeasonRankSn) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (BeforeSeasonsScore != 0) hash ^= BeforeSeasonsScore.GetHashCode();
    if (BeforeSeasonCurLevelScore != 0) hash ^= BeforeSeasonCurLevelScore.GetHashCode();
    if (BeforeSeasonRatingLevel != 0) hash ^= BeforeSeasonRatingLevel.GetHashCode();
    if (BeforeSeasonRankLevel != 0) hash ^= BeforeSeasonRankLevel.GetHashCode();
    if (AfterSeasonsScore != 0) hash ^= AfterSeasonsScore.GetHashCode();
    if (AfterSeasonCurLevelScore != 0) hash ^= AfterSeasonCurLevelScore.GetHashCode();
    if (AfterSeasonRatingLevel != 0) hash ^= AfterSeasonRatingLevel.GetHashCode();
    if (AfterSeasonRankLevel != 0) hash ^= AfterSeasonRankLevel.GetHashCode();
    if (SeasonReason != global::SeasonReason.Normal) hash ^= SeasonReason.GetHashCode();
    hash ^= item_.GetHashCode();
    if (BeforeSeasonRankSn != 0) hash ^= BeforeSeasonRankSn.GetHashCode();
    if (AfterSeasonRankSn != 0) hash ^= AfterSeasonRankSn.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces the library's diagnostic JSON form of the message, for logging rather than for
    // parsing back.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (BeforeSeasonsScore != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(BeforeSeasonsScore);
    }
    if (BeforeSeasonCurLevelScore != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(BeforeSeasonCurLevelScore);
    }
    if (BeforeSeasonRatingLevel != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(BeforeSeasonRatingLevel);
    }
    if (BeforeSeasonRankLevel != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(BeforeSeasonRankLevel);
    }
    if (AfterSeasonsScore != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(AfterSeasonsScore);
    }
    if (AfterSeasonCurLevelScore != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(AfterSeasonCurLevelScore);
    }
    if (AfterSeasonRatingLevel != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(AfterSeasonRatingLevel);
    }
    if (AfterSeasonRankLevel != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(AfterSeasonRankLevel);
    }
    if (SeasonReason != global::SeasonReason.Normal) {
      output.WriteRawTag(72);
      // The enum is written as its underlying int, so a numeric value with no named member still
      // goes out unchanged.
      output.WriteEnum((int) SeasonReason);
    }
    item_.WriteTo(output, _repeated_item_codec);
    if (BeforeSeasonRankSn != 0) {
      // The two-byte form of tag 232 for field 29; field 30 below likewise uses 240, 1.
      output.WriteRawTag(232, 1);
      output.WriteInt32(BeforeSeasonRankSn);
    }
    if (AfterSeasonRankSn != 0) {
      output.WriteRawTag(240, 1);
      output.WriteInt32(AfterSeasonRankSn);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (BeforeSeasonsScore != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BeforeSeasonsScore);
    }
    if (BeforeSeasonCurLevelScore != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BeforeSeasonCurLevelScore);
    }
    if (BeforeSeasonRatingLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BeforeSeasonRatingLevel);
    }
    if (BeforeSeasonRankLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BeforeSeasonRankLevel);
    }
    if (AfterSeasonsScore != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AfterSeasonsScore);
    }
    if (AfterSeasonCurLevelScore != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AfterSeasonCurLevelScore);
    }
    if (AfterSeasonRatingLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AfterSeasonRatingLevel);
    }
    if (AfterSeasonRankLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AfterSeasonRankLevel);
    }
    if (SeasonReason != global::SeasonReason.Normal) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SeasonReason);
    }
    // Includes one tag byte, a length prefix and the body for each entry, computed by the codec
    // made with tag 82.
    size += item_.CalculateSize(_repeated_item_codec);
    if (BeforeSeasonRankSn != 0) {
      // Counts 2 bytes here because the tags for fields 29 and 30 are two bytes long.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(BeforeSeasonRankSn);
    }
    if (AfterSeasonRankSn != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(AfterSeasonRankSn);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SeasonInfo other) {
    if (other == null) {
      return;
    }
    if (other.BeforeSeasonsScore != 0) {
      BeforeSeasonsScore = other.BeforeSeasonsScore;
    }
    if (other.BeforeSeasonCurLevelScore != 0) {
      BeforeSeasonCurLevelScore = other.BeforeSeasonCurLevelScore;
    }
    if (other.BeforeSeasonRatingLevel != 0) {
      BeforeSeasonRatingLevel = other.BeforeSeasonRatingLevel;
    }
    if (other.BeforeSeasonRankLevel != 0) {
      BeforeSeasonRankLevel = other.BeforeSeasonRankLevel;
    }
    if (other.AfterSeasonsScore != 0) {
      AfterSeasonsScore = other.AfterSeasonsScore;
    }
    if (other.AfterSeasonCurLevelScore != 0) {
      AfterSeasonCurLevelScore = other.AfterSeasonCurLevelScore;
    }
    if (other.AfterSeasonRatingLevel != 0) {
      AfterSeasonRatingLevel = other.AfterSeasonRatingLevel;
    }
    if (other.AfterSeasonRankLevel != 0) {
      AfterSeasonRankLevel = other.AfterSeasonRankLevel;
    }
    if (other.SeasonReason != global::SeasonReason.Normal) {
      SeasonReason = other.SeasonReason;
    }
    item_.Add(other.item_);
    if (other.BeforeSeasonRankSn != 0) {
      BeforeSeasonRankSn = other.BeforeSeasonRankSn;
    }
    if (other.AfterSeasonRankSn != 0) {
      AfterSeasonRankSn = other.AfterSeasonRankSn;
    }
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
          BeforeSeasonsScore = input.ReadInt32();
          break;
        }
        case 16: {
          BeforeSeasonCurLevelScore = input.ReadInt32();
          break;
        }
        case 24: {
          BeforeSeasonRatingLevel = input.ReadInt32();
          break;
        }
        case 32: {
          BeforeSeasonRankLevel = input.ReadInt32();
          break;
        }
        case 40: {
          AfterSeasonsScore = input.ReadInt32();
          break;
        }
        case 48: {
          AfterSeasonCurLevelScore = input.ReadInt32();
          break;
        }
        case 56: {
          AfterSeasonRatingLevel = input.ReadInt32();
          break;
        }
        case 64: {
          AfterSeasonRankLevel = input.ReadInt32();
          break;
        }
        case 72: {
          // Assigns the field directly; the raw int is cast, so a number with no named
          // SeasonReason member is kept as that number.
          seasonReason_ = (global::SeasonReason) input.ReadEnum();
          break;
        }
        case 82: {
          // The codec parses one length-prefixed RankAwardItem per occurrence of tag 82 and
          // appends it to the list.
          item_.AddEntriesFrom(input, _repeated_item_codec);
          break;
        }
        // ReadTag returns the decoded varint, so the two-byte tag 232, 1 arrives here as the
        // single value 232.
        case 232: {
          BeforeSeasonRankSn = input.ReadInt32();
          break;
        }
        case 240: {
          AfterSeasonRankSn = input.ReadInt32();
          break;
        }
      }
    }
  }
}

/// <summary>
/// An award entry holding three text fields and one integer field. Empty strings and zero count as
/// absent in the same way SeasonInfo treats its defaults.
/// </summary>
public sealed class RankAwardItem : global::Google.Protobuf.IMessage<RankAwardItem> {
  private static readonly pb::MessageParser<RankAwardItem> _parser = new pb::MessageParser<RankAwardItem>(() => new RankAwardItem());
  private global::Google.Protobuf.UnknownFieldSet _unknownFields;

  /// <summary>Field number for the "item_name" field.</summary>
  public const int ItemNameFieldNumber = 1;
  /// <summary>
  /// Strings start as empty rather than null, and the setters reject null, so the Length checks in
  /// WriteTo, CalculateSize and GetHashCode never meet a null string.
  /// </summary>
  private string itemName_ = "";

  /// <summary>Field number for the "item_num" field.</summary>
  public const int ItemNumFieldNumber = 2;
  /// <summary>
  /// Held as a string, so it is written with wire type 2 (tag 18) as length-prefixed text, not as a
  /// varint.
  /// </summary>
  private string itemNum_ = "";

  /// <summary>Field number for the "item_id" field.</summary>
  public const int ItemIdFieldNumber = 3;
  private int itemId_;

  /// <summary>Field number for the "item_icon" field.</summary>
  public const int ItemIconFieldNumber = 4;
  private string itemIcon_ = "";


  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<RankAwardItem> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Position 30 in the GamePlayReflection message list, just after SeasonInfo's 29.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[30]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RankAwardItem() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RankAwardItem(RankAwardItem other) : this() {
    itemName_ = other.itemName_;
    itemNum_ = other.itemNum_;
    itemId_ = other.itemId_;
    itemIcon_ = other.itemIcon_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RankAwardItem Clone() {
    return new RankAwardItem(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ItemName {
    get { return itemName_; }
    set {
      // CheckNotNull throws ArgumentNullException for null, so an empty string is the only way to
      // clear this field.
      itemName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ItemNum {
    get { return itemNum_; }
    set {
      itemNum_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ItemId {
    get { return itemId_; }
    set {
      itemId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ItemIcon {
    get { return itemIcon_; }
    set {
      itemIcon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as RankAwardItem);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(RankAwardItem other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ItemName != other.ItemName) return false;
    if (ItemNum != other.ItemNum) return false;
    if (ItemId != other.ItemId) return false;
    if (ItemIcon != other.ItemIcon) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (ItemName.Length != 0) hash ^= ItemName.GetHashCode();
    if (ItemNum.Length != 0) hash ^= ItemNum.GetHashCode();
    if (ItemId != 0) hash ^= ItemId.GetHashCode();
    if (ItemIcon.Length != 0) hash ^= ItemIcon.GetHashCode();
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
    if (ItemName.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(ItemName);
    }
    if (ItemNum.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(ItemNum);
    }
    if (ItemId != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(ItemId);
    }
    if (ItemIcon.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(ItemIcon);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (ItemName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ItemName);
    }
    if (ItemNum.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ItemNum);
    }
    if (ItemId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ItemId);
    }
    if (ItemIcon.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ItemIcon);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(RankAwardItem other) {
    if (other == null) {
      return;
    }
    if (other.ItemName.Length != 0) {
      ItemName = other.ItemName;
    }
    if (other.ItemNum.Length != 0) {
      ItemNum = other.ItemNum;
    }
    if (other.ItemId != 0) {
      ItemId = other.ItemId;
    }
    if (other.ItemIcon.Length != 0) {
      ItemIcon = other.ItemIcon;
    }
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
        case 10: {
          ItemName = input.ReadString();
          break;
        }
        case 18: {
          ItemNum = input.ReadString();
          break;
        }
        case 24: {
          ItemId = input.ReadInt32();
          break;
        }
        case 34: {
          ItemIcon = input.ReadString();
          break;
        }
      }
    }
  }

}
