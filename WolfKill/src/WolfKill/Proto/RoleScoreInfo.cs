/*
 * Holds one role's scoring snapshot as a protocol buffers message and converts it to and from the
 * wire format. Values are set through plain properties with no checks. WriteTo and CalculateSize
 * both skip any scalar left at zero or false and any null SeasonInfo, so their results must agree
 * field for field, because writing it as a nested message sizes it before writing it.
 * MergeFrom(CodedInputStream) reads tags until the input ends, setting properties and appending
 * Item entries, and keeps unrecognized tags in _unknownFields so WriteTo can emit them again.
 * Clone, Equals and GetHashCode all walk the same 28 fields plus the unknown set.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
/// <summary>
/// Implements the library's IMessage contract, so the library can parse, write, size, merge and
/// compare it through the members below.
/// </summary>
public sealed class RoleScoreInfo : pb::IMessage<RoleScoreInfo> {
  /// <summary>
  /// Shared parser whose factory gives each parse a fresh RoleScoreInfo, which
  /// MergeFrom(CodedInputStream) then fills, so separately parsed messages never share state.
  /// </summary>
  private static readonly pb::MessageParser<RoleScoreInfo> _parser = new pb::MessageParser<RoleScoreInfo>(() => new RoleScoreInfo());
  /// <summary>
  /// Stays null until a tag with no matching case is read or another message's unknown fields are
  /// merged in; WriteTo, CalculateSize and GetHashCode test for null before using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<RoleScoreInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Looked up by position in GamePlayReflection's message list, so this index has to keep
    // pointing at this message's entry if that list changes.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[28]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Explicit interface property that forwards to the static Descriptor, so code holding only an
    // IMessage reaches the same descriptor.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public RoleScoreInfo() {
  }

  /// <summary>
  /// Copy constructor used by Clone: scalar fields are copied by value, while the Item list,
  /// SeasonInfo and the unknown set are cloned, so later changes to the copy's list or season data
  /// leave the source alone.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public RoleScoreInfo(RoleScoreInfo other) : this() {
    actionScore_ = other.actionScore_;
    continueWinScore_ = other.continueWinScore_;
    ratingLevelScore_ = other.ratingLevelScore_;
    currentScore_ = other.currentScore_;
    currentRatingLevel_ = other.currentRatingLevel_;
    scoreReason_ = other.scoreReason_;
    lastRatingLevel_ = other.lastRatingLevel_;
    item_ = other.item_.Clone();
    currentRatingLevelStartScore_ = other.currentRatingLevelStartScore_;
    currentRatingLevelMaxScore_ = other.currentRatingLevelMaxScore_;
    lastRatingLevelStartScore_ = other.lastRatingLevelStartScore_;
    lastRatingLevelMaxScore_ = other.lastRatingLevelMaxScore_;
    currentGradingRank_ = other.currentGradingRank_;
    currentRankLevel_ = other.currentRankLevel_;
    lastGradingRank_ = other.lastGradingRank_;
    lastRankLevel_ = other.lastRankLevel_;
    lastScore_ = other.lastScore_;
    continueWinCount_ = other.continueWinCount_;
    hasScoreDoubleBuff_ = other.hasScoreDoubleBuff_;
    lastStarCount_ = other.lastStarCount_;
    curStarCount_ = other.curStarCount_;
    protectScore_ = other.protectScore_;
    lastFiveStarCount_ = other.lastFiveStarCount_;
    curFiveStarCount_ = other.curFiveStarCount_;
    feedbackScore_ = other.feedbackScore_;
    combosAwardLimit_ = other.combosAwardLimit_;
    // A null SeasonInfo stays null in the copy instead of becoming an empty message, which keeps
    // the copy equal to the source and keeps WriteTo from emitting field 27 for it.
    seasonInfo_ = other.seasonInfo_ != null ? other.seasonInfo_.Clone() : null;
    totalScore_ = other.totalScore_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public RoleScoreInfo Clone() {
    return new RoleScoreInfo(this);
  }

  /// <summary>
  /// Each FieldNumber constant is the field's number in the schema; the wire tag used below is that
  /// number shifted left by three with the wire type in the low bits, for example field 1 as a
  /// varint gives 1 &lt;&lt; 3 | 0 = 8.
  /// </summary>
  public const int ActionScoreFieldNumber = 1;
  private int actionScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int ActionScore {
    get { return actionScore_; }
    set {
      actionScore_ = value;
    }
  }

  public const int ContinueWinScoreFieldNumber = 2;
  private int continueWinScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int ContinueWinScore {
    get { return continueWinScore_; }
    set {
      continueWinScore_ = value;
    }
  }

  public const int RatingLevelScoreFieldNumber = 3;
  private int ratingLevelScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int RatingLevelScore {
    get { return ratingLevelScore_; }
    set {
      ratingLevelScore_ = value;
    }
  }

  public const int CurrentScoreFieldNumber = 4;
  private int currentScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CurrentScore {
    get { return currentScore_; }
    set {
      currentScore_ = value;
    }
  }

  public const int CurrentRatingLevelFieldNumber = 5;
  private int currentRatingLevel_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CurrentRatingLevel {
    get { return currentRatingLevel_; }
    set {
      currentRatingLevel_ = value;
    }
  }

  public const int ScoreReasonFieldNumber = 6;
  private int scoreReason_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int ScoreReason {
    get { return scoreReason_; }
    set {
      scoreReason_ = value;
    }
  }

  public const int LastRatingLevelFieldNumber = 7;
  private int lastRatingLevel_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int LastRatingLevel {
    get { return lastRatingLevel_; }
    set {
      lastRatingLevel_ = value;
    }
  }

  public const int ItemFieldNumber = 8;
  /// <summary>
  /// Codec for field 8 with tag 66, which is 8 &lt;&lt; 3 | 2, the length-delimited wire type,
  /// since each RankAwardItem is written as its own length-prefixed message.
  /// </summary>
  private static readonly pb::FieldCodec<global::RankAwardItem> _repeated_item_codec
      = pb::FieldCodec.ForMessage(66, global::RankAwardItem.Parser);
  /// <summary>
  /// Readonly and created here, so Item is never null and has no setter; callers add to or clear
  /// this list in place, and an empty list writes nothing.
  /// </summary>
  private readonly pbc::RepeatedField<global::RankAwardItem> item_ = new pbc::RepeatedField<global::RankAwardItem>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::RankAwardItem> Item {
    get { return item_; }
  }

  public const int CurrentRatingLevelStartScoreFieldNumber = 9;
  private int currentRatingLevelStartScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CurrentRatingLevelStartScore {
    get { return currentRatingLevelStartScore_; }
    set {
      currentRatingLevelStartScore_ = value;
    }
  }

  public const int CurrentRatingLevelMaxScoreFieldNumber = 10;
  private int currentRatingLevelMaxScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CurrentRatingLevelMaxScore {
    get { return currentRatingLevelMaxScore_; }
    set {
      currentRatingLevelMaxScore_ = value;
    }
  }

  public const int LastRatingLevelStartScoreFieldNumber = 11;
  private int lastRatingLevelStartScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int LastRatingLevelStartScore {
    get { return lastRatingLevelStartScore_; }
    set {
      lastRatingLevelStartScore_ = value;
    }
  }

  public const int LastRatingLevelMaxScoreFieldNumber = 12;
  private int lastRatingLevelMaxScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int LastRatingLevelMaxScore {
    get { return lastRatingLevelMaxScore_; }
    set {
      lastRatingLevelMaxScore_ = value;
    }
  }

  public const int CurrentGradingRankFieldNumber = 13;
  private int currentGradingRank_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CurrentGradingRank {
    get { return currentGradingRank_; }
    set {
      currentGradingRank_ = value;
    }
  }

  public const int CurrentRankLevelFieldNumber = 14;
  private int currentRankLevel_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CurrentRankLevel {
    get { return currentRankLevel_; }
    set {
      currentRankLevel_ = value;
    }
  }

  public const int LastGradingRankFieldNumber = 15;
  private int lastGradingRank_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int LastGradingRank {
    get { return lastGradingRank_; }
    set {
      lastGradingRank_ = value;
    }
  }

  public const int LastRankLevelFieldNumber = 16;
  private int lastRankLevel_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int LastRankLevel {
    get { return lastRankLevel_; }
    set {
      lastRankLevel_ = value;
    }
  }

  public const int LastScoreFieldNumber = 17;
  private int lastScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int LastScore {
    get { return lastScore_; }
    set {
      lastScore_ = value;
    }
  }

  public const int ContinueWinCountFieldNumber = 18;
  private int continueWinCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int ContinueWinCount {
    get { return continueWinCount_; }
    set {
      continueWinCount_ = value;
    }
  }

  /// <summary>
  /// Bool fields like this one and CombosAwardLimit count as set only when true; false is the
  /// default and is neither written, hashed nor merged over an existing value.
  /// </summary>
  public const int HasScoreDoubleBuffFieldNumber = 19;
  private bool hasScoreDoubleBuff_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool HasScoreDoubleBuff {
    get { return hasScoreDoubleBuff_; }
    set {
      hasScoreDoubleBuff_ = value;
    }
  }

  public const int LastStarCountFieldNumber = 20;
  private int lastStarCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int LastStarCount {
    get { return lastStarCount_; }
    set {
      lastStarCount_ = value;
    }
  }

  public const int CurStarCountFieldNumber = 21;
  private int curStarCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CurStarCount {
    get { return curStarCount_; }
    set {
      curStarCount_ = value;
    }
  }

  public const int ProtectScoreFieldNumber = 22;
  private int protectScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int ProtectScore {
    get { return protectScore_; }
    set {
      protectScore_ = value;
    }
  }

  public const int LastFiveStarCountFieldNumber = 23;
  private int lastFiveStarCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int LastFiveStarCount {
    get { return lastFiveStarCount_; }
    set {
      lastFiveStarCount_ = value;
    }
  }

  public const int CurFiveStarCountFieldNumber = 24;
  private int curFiveStarCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CurFiveStarCount {
    get { return curFiveStarCount_; }
    set {
      curFiveStarCount_ = value;
    }
  }

  public const int FeedbackScoreFieldNumber = 25;
  private int feedbackScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int FeedbackScore {
    get { return feedbackScore_; }
    set {
      feedbackScore_ = value;
    }
  }

  public const int CombosAwardLimitFieldNumber = 26;
  private bool combosAwardLimit_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool CombosAwardLimit {
    get { return combosAwardLimit_; }
    set {
      combosAwardLimit_ = value;
    }
  }

  public const int SeasonInfoFieldNumber = 27;
  /// <summary>
  /// The only singular message field; null means absent, and both MergeFrom methods create it on
  /// demand rather than storing another instance's object.
  /// </summary>
  private global::SeasonInfo seasonInfo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeasonInfo SeasonInfo {
    get { return seasonInfo_; }
    set {
      seasonInfo_ = value;
    }
  }

  public const int TotalScoreFieldNumber = 28;
  private int totalScore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int TotalScore {
    get { return totalScore_; }
    set {
      totalScore_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    // Any object that is not a RoleScoreInfo becomes null through the as cast and so compares
    // unequal.
    return Equals(other as RoleScoreInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(RoleScoreInfo other) {
    // Null is unequal and the same reference is equal before any field is compared.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ActionScore != other.ActionScore) return false;
    if (ContinueWinScore != other.ContinueWinScore) return false;
    if (RatingLevelScore != other.RatingLevelScore) return false;
    if (CurrentScore != other.CurrentScore) return false;
    if (CurrentRatingLevel != other.CurrentRatingLevel) return false;
    if (ScoreReason != other.ScoreReason) return false;
    if (LastRatingLevel != other.LastRatingLevel) return false;
    // RepeatedField equality compares count and elements in order, so the same items in a
    // different order make the messages unequal.
    if(!item_.Equals(other.item_)) return false;
    if (CurrentRatingLevelStartScore != other.CurrentRatingLevelStartScore) return false;
    if (CurrentRatingLevelMaxScore != other.CurrentRatingLevelMaxScore) return false;
    if (LastRatingLevelStartScore != other.LastRatingLevelStartScore) return false;
    if (LastRatingLevelMaxScore != other.LastRatingLevelMaxScore) return false;
    if (CurrentGradingRank != other.CurrentGradingRank) return false;
    if (CurrentRankLevel != other.CurrentRankLevel) return false;
    if (LastGradingRank != other.LastGradingRank) return false;
    if (LastRankLevel != other.LastRankLevel) return false;
    if (LastScore != other.LastScore) return false;
    if (ContinueWinCount != other.ContinueWinCount) return false;
    if (HasScoreDoubleBuff != other.HasScoreDoubleBuff) return false;
    if (LastStarCount != other.LastStarCount) return false;
    if (CurStarCount != other.CurStarCount) return false;
    if (ProtectScore != other.ProtectScore) return false;
    if (LastFiveStarCount != other.LastFiveStarCount) return false;
    if (CurFiveStarCount != other.CurFiveStarCount) return false;
    if (FeedbackScore != other.FeedbackScore) return false;
    if (CombosAwardLimit != other.CombosAwardLimit) return false;
    // object.Equals treats two null SeasonInfo values as equal and a null on only one side as
    // unequal, then defers to SeasonInfo's own Equals.
    if (!object.Equals(SeasonInfo, other.SeasonInfo)) return false;
    if (TotalScore != other.TotalScore) return false;
    // Unknown fields take part too, so two messages with the same known values but different
    // unrecognized data are unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each field that differs from its default, covering the
    // same fields Equals compares, so messages that are equal under Equals get the same hash.
    int hash = 1;
    if (ActionScore != 0) hash ^= ActionScore.GetHashCode();
    if (ContinueWinScore != 0) hash ^= ContinueWinScore.GetHashCode();
    if (RatingLevelScore != 0) hash ^= RatingLevelScore.GetHashCode();
    if (CurrentScore != 0) hash ^= CurrentScore.GetHashCode();
    if (CurrentRatingLevel != 0) hash ^= CurrentRatingLevel.GetHashCode();
    if (ScoreReason != 0) hash ^= ScoreReason.GetHashCode();
    if (LastRatingLevel != 0) hash ^= LastRatingLevel.GetHashCode();
    // Hashed without a default check; the list's hash depends on its elements in order, matching
    // the order-sensitive comparison in Equals.
    hash ^= item_.GetHashCode();
    if (CurrentRatingLevelStartScore != 0) hash ^= CurrentRatingLevelStartScore.GetHashCode();
    if (CurrentRatingLevelMaxScore != 0) hash ^= CurrentRatingLevelMaxScore.GetHashCode();
    if (LastRatingLevelStartScore != 0) hash ^= LastRatingLevelStartScore.GetHashCode();
    if (LastRatingLevelMaxScore != 0) hash ^= LastRatingLevelMaxScore.GetHashCode();
    if (CurrentGradingRank != 0) hash ^= CurrentGradingRank.GetHashCode();
    if (CurrentRankLevel != 0) hash ^= CurrentRankLevel.GetHashCode();
    if (LastGradingRank != 0) hash ^= LastGradingRank.GetHashCode();
    if (LastRankLevel != 0) hash ^= LastRankLevel.GetHashCode();
    if (LastScore != 0) hash ^= LastScore.GetHashCode();
    if (ContinueWinCount != 0) hash ^= ContinueWinCount.GetHashCode();
    if (HasScoreDoubleBuff != false) hash ^= HasScoreDoubleBuff.GetHashCode();
    if (LastStarCount != 0) hash ^= LastStarCount.GetHashCode();
    if (CurStarCount != 0) hash ^= CurStarCount.GetHashCode();
    if (ProtectScore != 0) hash ^= ProtectScore.GetHashCode();
    if (LastFiveStarCount != 0) hash ^= LastFiveStarCount.GetHashCode();
    if (CurFiveStarCount != 0) hash ^= CurFiveStarCount.GetHashCode();
    if (FeedbackScore != 0) hash ^= FeedbackScore.GetHashCode();
    if (CombosAwardLimit != false) hash ^= CombosAwardLimit.GetHashCode();
    // Tests the backing field for null before calling GetHashCode on the property, since a missing
    // SeasonInfo contributes nothing.
    if (seasonInfo_ != null) hash ^= SeasonInfo.GetHashCode();
    if (TotalScore != 0) hash ^= TotalScore.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    // Returns JSON text for display; nothing in this class reads that text back.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields are written in ascending field-number order, each as a tag followed by a varint, and
    // a zero value is skipped, so a reader that finds no tag for a field leaves it at 0.
    if (ActionScore != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(ActionScore);
    }
    if (ContinueWinScore != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(ContinueWinScore);
    }
    if (RatingLevelScore != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(RatingLevelScore);
    }
    if (CurrentScore != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(CurrentScore);
    }
    if (CurrentRatingLevel != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(CurrentRatingLevel);
    }
    if (ScoreReason != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(ScoreReason);
    }
    if (LastRatingLevel != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(LastRatingLevel);
    }
    // Each RankAwardItem is written with tag 66 and a length prefix; an empty list writes nothing.
    item_.WriteTo(output, _repeated_item_codec);
    if (CurrentRatingLevelStartScore != 0) {
      output.WriteRawTag(72);
      output.WriteInt32(CurrentRatingLevelStartScore);
    }
    if (CurrentRatingLevelMaxScore != 0) {
      output.WriteRawTag(80);
      output.WriteInt32(CurrentRatingLevelMaxScore);
    }
    if (LastRatingLevelStartScore != 0) {
      output.WriteRawTag(88);
      output.WriteInt32(LastRatingLevelStartScore);
    }
    if (LastRatingLevelMaxScore != 0) {
      output.WriteRawTag(96);
      output.WriteInt32(LastRatingLevelMaxScore);
    }
    if (CurrentGradingRank != 0) {
      output.WriteRawTag(104);
      output.WriteInt32(CurrentGradingRank);
    }
    if (CurrentRankLevel != 0) {
      output.WriteRawTag(112);
      output.WriteInt32(CurrentRankLevel);
    }
    if (LastGradingRank != 0) {
      output.WriteRawTag(120);
      output.WriteInt32(LastGradingRank);
    }
    if (LastRankLevel != 0) {
      // From field 16 up the tag no longer fits in seven bits and becomes a two-byte varint: 16 <<
      // 3 = 128 is written as 128 (low seven bits 0 plus the continuation bit) and then 128 >> 7 =
      // 1.
      output.WriteRawTag(128, 1);
      output.WriteInt32(LastRankLevel);
    }
    if (LastScore != 0) {
      output.WriteRawTag(136, 1);
      output.WriteInt32(LastScore);
    }
    if (ContinueWinCount != 0) {
      output.WriteRawTag(144, 1);
      output.WriteInt32(ContinueWinCount);
    }
    if (HasScoreDoubleBuff != false) {
      // Tag 152 is 19 << 3 | 0; the bool goes out as a one-byte varint, 1 for true.
      output.WriteRawTag(152, 1);
      output.WriteBool(HasScoreDoubleBuff);
    }
    if (LastStarCount != 0) {
      output.WriteRawTag(160, 1);
      output.WriteInt32(LastStarCount);
    }
    if (CurStarCount != 0) {
      output.WriteRawTag(168, 1);
      output.WriteInt32(CurStarCount);
    }
    if (ProtectScore != 0) {
      output.WriteRawTag(176, 1);
      output.WriteInt32(ProtectScore);
    }
    if (LastFiveStarCount != 0) {
      output.WriteRawTag(184, 1);
      output.WriteInt32(LastFiveStarCount);
    }
    if (CurFiveStarCount != 0) {
      output.WriteRawTag(192, 1);
      output.WriteInt32(CurFiveStarCount);
    }
    if (FeedbackScore != 0) {
      output.WriteRawTag(200, 1);
      output.WriteInt32(FeedbackScore);
    }
    if (CombosAwardLimit != false) {
      output.WriteRawTag(208, 1);
      output.WriteBool(CombosAwardLimit);
    }
    if (seasonInfo_ != null) {
      // Tag 218 is 27 << 3 | 2, written as bytes 218 and 1; WriteMessage puts the nested message's
      // size before its bytes.
      output.WriteRawTag(218, 1);
      output.WriteMessage(SeasonInfo);
    }
    if (TotalScore != 0) {
      output.WriteRawTag(224, 1);
      output.WriteInt32(TotalScore);
    }
    // Unrecognized fields read earlier are written back after the known ones, so data this class
    // has no case for survives a read followed by a write.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    // Must count exactly the bytes WriteTo produces for the same values, field by field, since the
    // length prefix written for a nested message comes from this result.
    int size = 0;
    if (ActionScore != 0) {
      // One tag byte plus the varint size of the value; for example ActionScore 300 takes 1 + 2 =
      // 3 bytes, while any negative int32 takes 1 + 10 because it is sign-extended to 64 bits.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActionScore);
    }
    if (ContinueWinScore != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContinueWinScore);
    }
    if (RatingLevelScore != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RatingLevelScore);
    }
    if (CurrentScore != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentScore);
    }
    if (CurrentRatingLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentRatingLevel);
    }
    if (ScoreReason != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScoreReason);
    }
    if (LastRatingLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastRatingLevel);
    }
    // Includes each item's tag, length prefix and body; an empty list adds 0.
    size += item_.CalculateSize(_repeated_item_codec);
    if (CurrentRatingLevelStartScore != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentRatingLevelStartScore);
    }
    if (CurrentRatingLevelMaxScore != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentRatingLevelMaxScore);
    }
    if (LastRatingLevelStartScore != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastRatingLevelStartScore);
    }
    if (LastRatingLevelMaxScore != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastRatingLevelMaxScore);
    }
    if (CurrentGradingRank != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentGradingRank);
    }
    if (CurrentRankLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentRankLevel);
    }
    if (LastGradingRank != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastGradingRank);
    }
    if (LastRankLevel != 0) {
      // Fields 16 and above cost two tag bytes, matching the two-byte tags in WriteTo.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(LastRankLevel);
    }
    if (LastScore != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(LastScore);
    }
    if (ContinueWinCount != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(ContinueWinCount);
    }
    if (HasScoreDoubleBuff != false) {
      // Two tag bytes plus one byte for the bool value, so a true flag adds 3.
      size += 2 + 1;
    }
    if (LastStarCount != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(LastStarCount);
    }
    if (CurStarCount != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(CurStarCount);
    }
    if (ProtectScore != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(ProtectScore);
    }
    if (LastFiveStarCount != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(LastFiveStarCount);
    }
    if (CurFiveStarCount != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(CurFiveStarCount);
    }
    if (FeedbackScore != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(FeedbackScore);
    }
    if (CombosAwardLimit != false) {
      size += 2 + 1;
    }
    if (seasonInfo_ != null) {
      // ComputeMessageSize covers the nested message's length prefix and body, so SeasonInfo adds
      // 2 plus that.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SeasonInfo);
    }
    if (TotalScore != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(TotalScore);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(RoleScoreInfo other) {
    // A null source is ignored, leaving this message unchanged.
    if (other == null) {
      return;
    }
    // Scalars are overwritten only when the source value is non-zero or true, so a merge can never
    // reset a field to 0 or false; to clear a value, set the property directly.
    if (other.ActionScore != 0) {
      ActionScore = other.ActionScore;
    }
    if (other.ContinueWinScore != 0) {
      ContinueWinScore = other.ContinueWinScore;
    }
    if (other.RatingLevelScore != 0) {
      RatingLevelScore = other.RatingLevelScore;
    }
    if (other.CurrentScore != 0) {
      CurrentScore = other.CurrentScore;
    }
    if (other.CurrentRatingLevel != 0) {
      CurrentRatingLevel = other.CurrentRatingLevel;
    }
    if (other.ScoreReason != 0) {
      ScoreReason = other.ScoreReason;
    }
    if (other.LastRatingLevel != 0) {
      LastRatingLevel = other.LastRatingLevel;
    }
    // Source items are appended after the existing ones, so merging the same message twice lists
    // its entries twice.
    item_.Add(other.item_);
    if (other.CurrentRatingLevelStartScore != 0) {
      CurrentRatingLevelStartScore = other.CurrentRatingLevelStartScore;
    }
    if (other.CurrentRatingLevelMaxScore != 0) {
      CurrentRatingLevelMaxScore = other.CurrentRatingLevelMaxScore;
    }
    if (other.LastRatingLevelStartScore != 0) {
      LastRatingLevelStartScore = other.LastRatingLevelStartScore;
    }
    if (other.LastRatingLevelMaxScore != 0) {
      LastRatingLevelMaxScore = other.LastRatingLevelMaxScore;
    }
    if (other.CurrentGradingRank != 0) {
      CurrentGradingRank = other.CurrentGradingRank;
    }
    if (other.CurrentRankLevel != 0) {
      CurrentRankLevel = other.CurrentRankLevel;
    }
    if (other.LastGradingRank != 0) {
      LastGradingRank = other.LastGradingRank;
    }
    if (other.LastRankLevel != 0) {
      LastRankLevel = other.LastRankLevel;
    }
    if (other.LastScore != 0) {
      LastScore = other.LastScore;
    }
    if (other.ContinueWinCount != 0) {
      ContinueWinCount = other.ContinueWinCount;
    }
    if (other.HasScoreDoubleBuff != false) {
      HasScoreDoubleBuff = other.HasScoreDoubleBuff;
    }
    if (other.LastStarCount != 0) {
      LastStarCount = other.LastStarCount;
    }
    if (other.CurStarCount != 0) {
      CurStarCount = other.CurStarCount;
    }
    if (other.ProtectScore != 0) {
      ProtectScore = other.ProtectScore;
    }
    if (other.LastFiveStarCount != 0) {
      LastFiveStarCount = other.LastFiveStarCount;
    }
    if (other.CurFiveStarCount != 0) {
      CurFiveStarCount = other.CurFiveStarCount;
    }
    if (other.FeedbackScore != 0) {
      FeedbackScore = other.FeedbackScore;
    }
    if (other.CombosAwardLimit != false) {
      CombosAwardLimit = other.CombosAwardLimit;
    }
    // SeasonInfo is merged field by field into this instance's own object, created empty if
    // missing, so the source's SeasonInfo object is never stored here.
    if (other.seasonInfo_ != null) {
      if (seasonInfo_ == null) {
        SeasonInfo = new global::SeasonInfo();
      }
      SeasonInfo.MergeFrom(other.SeasonInfo);
    }
    if (other.TotalScore != 0) {
      TotalScore = other.TotalScore;
    }
    // Unknown fields from both sides are combined, so nothing either message carried is dropped.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop; each case matches a whole
    // tag, so a known field number arriving with a different wire type falls to default.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unmatched tags are stored with their data in _unknownFields instead of being skipped,
          // so WriteTo can emit them again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // A scalar tag seen twice just overwrites, so the last value in the stream wins.
          ActionScore = input.ReadInt32();
          break;
        }
        case 16: {
          ContinueWinScore = input.ReadInt32();
          break;
        }
        case 24: {
          RatingLevelScore = input.ReadInt32();
          break;
        }
        case 32: {
          CurrentScore = input.ReadInt32();
          break;
        }
        case 40: {
          CurrentRatingLevel = input.ReadInt32();
          break;
        }
        case 48: {
          ScoreReason = input.ReadInt32();
          break;
        }
        case 56: {
          LastRatingLevel = input.ReadInt32();
          break;
        }
        case 66: {
          // Each occurrence of tag 66 appends one parsed RankAwardItem; existing entries stay, so
          // reading into a non-empty instance adds to its list.
          item_.AddEntriesFrom(input, _repeated_item_codec);
          break;
        }
        case 72: {
          CurrentRatingLevelStartScore = input.ReadInt32();
          break;
        }
        case 80: {
          CurrentRatingLevelMaxScore = input.ReadInt32();
          break;
        }
        case 88: {
          LastRatingLevelStartScore = input.ReadInt32();
          break;
        }
        case 96: {
          LastRatingLevelMaxScore = input.ReadInt32();
          break;
        }
        case 104: {
          CurrentGradingRank = input.ReadInt32();
          break;
        }
        case 112: {
          CurrentRankLevel = input.ReadInt32();
          break;
        }
        case 120: {
          LastGradingRank = input.ReadInt32();
          break;
        }
        // The switch works on the decoded tag value, so field 16 matches 128 here even though it
        // arrived as two bytes.
        case 128: {
          LastRankLevel = input.ReadInt32();
          break;
        }
        case 136: {
          LastScore = input.ReadInt32();
          break;
        }
        case 144: {
          ContinueWinCount = input.ReadInt32();
          break;
        }
        case 152: {
          // ReadBool reads a varint and treats any non-zero value as true.
          HasScoreDoubleBuff = input.ReadBool();
          break;
        }
        case 160: {
          LastStarCount = input.ReadInt32();
          break;
        }
        case 168: {
          CurStarCount = input.ReadInt32();
          break;
        }
        case 176: {
          ProtectScore = input.ReadInt32();
          break;
        }
        case 184: {
          LastFiveStarCount = input.ReadInt32();
          break;
        }
        case 192: {
          CurFiveStarCount = input.ReadInt32();
          break;
        }
        case 200: {
          FeedbackScore = input.ReadInt32();
          break;
        }
        case 208: {
          CombosAwardLimit = input.ReadBool();
          break;
        }
        case 218: {
          // A second occurrence of field 27 merges into the SeasonInfo already read instead of
          // replacing it, because ReadMessage fills the existing object.
          if (seasonInfo_ == null) {
            SeasonInfo = new global::SeasonInfo();
          }
          input.ReadMessage(SeasonInfo);
          break;
        }
        case 224: {
          // Tag 224 is 28 << 3 | 0, the highest field number here, read like the other int32
          // fields.
          TotalScore = input.ReadInt32();
          break;
        }
      }
    }
  }
}
