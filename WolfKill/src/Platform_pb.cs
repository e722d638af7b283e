/*
 * Two protobuf message classes live here, each holding a flat set of scalar fields that it writes
 * to and reads from the protobuf binary wire format. Each class gets the same set of operations: a
 * copy constructor behind Clone, per-field properties, value equality and hashing, WriteTo and
 * CalculateSize for output, and two MergeFrom overloads for combining with another instance or
 * with an input stream. WriteTo, CalculateSize and both MergeFrom overloads skip any field left at
 * its default (empty string or zero), so defaults never reach the wire. Tags that neither class
 * recognises are kept in a per-instance unknown-field set and written back out after the known
 * fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// Message with twelve string fields numbered 1 to 12, all sent as length-delimited values. Because
/// every field number is below 16, each tag fits in a single byte, so every field costs exactly one
/// tag byte.
/// </summary>
public sealed class SCShowGoodEffect : pb::IMessage<SCShowGoodEffect> {
  /// <summary>
  /// Stays null until MergeFrom reads a tag it does not recognise or merges in another message that
  /// carries unknown fields. Every method that touches it checks for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SCShowGoodEffect> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // The descriptor is looked up by position in the message list of the shared reflection
    // descriptor, so index 91 must match where this message sits in that list.
    get { return global::PlatformReflection.Descriptor.MessageTypes[91]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCShowGoodEffect() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCShowGoodEffect(SCShowGoodEffect other) : this() {
    giveUserId_ = other.giveUserId_;
    receiveUserId_ = other.receiveUserId_;
    goodsId_ = other.goodsId_;
    goodsNum_ = other.goodsNum_;
    goodsImg_ = other.goodsImg_;
    goodsName_ = other.goodsName_;
    goodsType_ = other.goodsType_;
    userHeadImg_ = other.userHeadImg_;
    userNickname_ = other.userNickname_;
    recvUserHeadImg_ = other.recvUserHeadImg_;
    recvUserNickname_ = other.recvUserNickname_;
    effectLevel_ = other.effectLevel_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCShowGoodEffect Clone() {
    // Returns a separate instance built by the copy constructor above, so later edits to either
    // object do not affect the other.
    return new SCShowGoodEffect(this);
  }

  /// <summary>Field number for the "giveUserId" field.</summary>
  public const int GiveUserIdFieldNumber = 1;
  /// <summary>
  /// Starts as an empty string, not null, and every setter keeps it that way. An empty value means
  /// the field is absent: it is not written and it does not override anything in a merge.
  /// </summary>
  private string giveUserId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GiveUserId {
    get { return giveUserId_; }
    set {
      // CheckNotNull throws ArgumentNullException when given null. That keeps every string field
      // non-null, which the Length checks in hashing, writing, sizing and merging all rely on.
      giveUserId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "receiveUserId" field.</summary>
  public const int ReceiveUserIdFieldNumber = 2;
  private string receiveUserId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ReceiveUserId {
    get { return receiveUserId_; }
    set {
      receiveUserId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "goodsId" field.</summary>
  public const int GoodsIdFieldNumber = 3;
  private string goodsId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GoodsId {
    get { return goodsId_; }
    set {
      goodsId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "goodsNum" field.</summary>
  public const int GoodsNumFieldNumber = 4;
  private string goodsNum_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GoodsNum {
    get { return goodsNum_; }
    set {
      goodsNum_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "goodsImg" field.</summary>
  public const int GoodsImgFieldNumber = 5;
  private string goodsImg_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GoodsImg {
    get { return goodsImg_; }
    set {
      goodsImg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "goodsName" field.</summary>
  public const int GoodsNameFieldNumber = 6;
  private string goodsName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GoodsName {
    get { return goodsName_; }
    set {
      goodsName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "goodsType" field.</summary>
  public const int GoodsTypeFieldNumber = 7;
  private string goodsType_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GoodsType {
    get { return goodsType_; }
    set {
      goodsType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "userHeadImg" field.</summary>
  public const int UserHeadImgFieldNumber = 8;
  private string userHeadImg_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string UserHeadImg {
    get { return userHeadImg_; }
    set {
      userHeadImg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "userNickname" field.</summary>
  public const int UserNicknameFieldNumber = 9;
  private string userNickname_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string UserNickname {
    get { return userNickname_; }
    set {
      userNickname_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "recvUserHeadImg" field.</summary>
  public const int RecvUserHeadImgFieldNumber = 10;
  private string recvUserHeadImg_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string RecvUserHeadImg {
    get { return recvUserHeadImg_; }
    set {
      recvUserHeadImg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "recvUserNickname" field.</summary>
  public const int RecvUserNicknameFieldNumber = 11;
  private string recvUserNickname_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string RecvUserNickname {
    get { return recvUserNickname_; }
    set {
      recvUserNickname_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "effectLevel" field.</summary>
  public const int EffectLevelFieldNumber = 12;
  /// <summary>
  /// Field 12 is the highest number here. Its tag is 12 &lt;&lt; 3 | 2 = 98, which still fits in
  /// one byte.
  /// </summary>
  private string effectLevel_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string EffectLevel {
    get { return effectLevel_; }
    set {
      effectLevel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The `as` cast yields null for any other type, and the typed overload treats null as not
    // equal.
    return Equals(other as SCShowGoodEffect);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCShowGoodEffect other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // The string != operator compares values ordinally, so two distinct string instances with the
    // same text count as equal.
    if (GiveUserId != other.GiveUserId) return false;
    if (ReceiveUserId != other.ReceiveUserId) return false;
    if (GoodsId != other.GoodsId) return false;
    if (GoodsNum != other.GoodsNum) return false;
    if (GoodsImg != other.GoodsImg) return false;
    if (GoodsName != other.GoodsName) return false;
    if (GoodsType != other.GoodsType) return false;
    if (UserHeadImg != other.UserHeadImg) return false;
    if (UserNickname != other.UserNickname) return false;
    if (RecvUserHeadImg != other.RecvUserHeadImg) return false;
    if (RecvUserNickname != other.RecvUserNickname) return false;
    if (EffectLevel != other.EffectLevel) return false;
    // The static object.Equals treats two null sets as equal and a null set against a non-null one
    // as unequal. So a message that picked up unknown fields never equals an otherwise identical
    // message that did not.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // The hash starts at 1 and XORs in each non-empty field, so a default message hashes to 1.
    // Equal messages hold equal strings and so produce equal hashes, which keeps this consistent
    // with Equals.
    int hash = 1;
    if (GiveUserId.Length != 0) hash ^= GiveUserId.GetHashCode();
    if (ReceiveUserId.Length != 0) hash ^= ReceiveUserId.GetHashCode();
    if (GoodsId.Length != 0) hash ^= GoodsId.GetHashCode();
    if (GoodsNum.Length != 0) hash ^= GoodsNum.GetHashCode();
    if (GoodsImg.Length != 0) hash ^= GoodsImg.GetHashCode();
    if (GoodsName.Length != 0) hash ^= GoodsName.GetHashCode();
    if (GoodsType.Length != 0) hash ^= GoodsType.GetHashCode();
    if (UserHeadImg.Length != 0) hash ^= UserHeadImg.GetHashCode();
    if (UserNickname.Length != 0) hash ^= UserNickname.GetHashCode();
    if (RecvUserHeadImg.Length != 0) hash ^= RecvUserHeadImg.GetHashCode();
    if (RecvUserNickname.Length != 0) hash ^= RecvUserNickname.GetHashCode();
    if (EffectLevel.Length != 0) hash ^= EffectLevel.GetHashCode();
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
    // Fields are written in ascending number order. Each tag byte is (field number << 3) | 2,
    // where wire type 2 means length-delimited. For GiveUserId that is 1 << 3 | 2 = 10, and for
    // ReceiveUserId it is 18.
    if (GiveUserId.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(GiveUserId);
    }
    if (ReceiveUserId.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(ReceiveUserId);
    }
    if (GoodsId.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(GoodsId);
    }
    if (GoodsNum.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(GoodsNum);
    }
    if (GoodsImg.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(GoodsImg);
    }
    if (GoodsName.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(GoodsName);
    }
    if (GoodsType.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(GoodsType);
    }
    if (UserHeadImg.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(UserHeadImg);
    }
    if (UserNickname.Length != 0) {
      output.WriteRawTag(74);
      output.WriteString(UserNickname);
    }
    if (RecvUserHeadImg.Length != 0) {
      output.WriteRawTag(82);
      output.WriteString(RecvUserHeadImg);
    }
    if (RecvUserNickname.Length != 0) {
      output.WriteRawTag(90);
      output.WriteString(RecvUserNickname);
    }
    if (EffectLevel.Length != 0) {
      // EffectLevel uses tag 98 (12 << 3 | 2), the same value the stream reader's last case
      // matches.
      output.WriteRawTag(98);
      output.WriteString(EffectLevel);
    }
    if (_unknownFields != null) {
      // Unknown fields go last, so tags this class does not recognise pass through a
      // read-then-write round trip unchanged.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must skip the same fields as WriteTo, or the computed size will not match the bytes actually
    // written. Example: GiveUserId "abc" adds 1 tag byte plus ComputeStringSize, which is 1 length
    // byte plus 3 UTF-8 bytes, for 5 in total.
    int size = 0;
    if (GiveUserId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GiveUserId);
    }
    if (ReceiveUserId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ReceiveUserId);
    }
    if (GoodsId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GoodsId);
    }
    if (GoodsNum.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GoodsNum);
    }
    if (GoodsImg.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GoodsImg);
    }
    if (GoodsName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GoodsName);
    }
    if (GoodsType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GoodsType);
    }
    if (UserHeadImg.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(UserHeadImg);
    }
    if (UserNickname.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(UserNickname);
    }
    if (RecvUserHeadImg.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(RecvUserHeadImg);
    }
    if (RecvUserNickname.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(RecvUserNickname);
    }
    if (EffectLevel.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(EffectLevel);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCShowGoodEffect other) {
    // Merging from null leaves this message unchanged instead of throwing.
    if (other == null) {
      return;
    }
    // Only non-empty values overwrite, so a merge can never clear a field back to empty. Example:
    // if this GoodsId is "7" and the other's is "", the result stays "7".
    if (other.GiveUserId.Length != 0) {
      GiveUserId = other.GiveUserId;
    }
    if (other.ReceiveUserId.Length != 0) {
      ReceiveUserId = other.ReceiveUserId;
    }
    if (other.GoodsId.Length != 0) {
      GoodsId = other.GoodsId;
    }
    if (other.GoodsNum.Length != 0) {
      GoodsNum = other.GoodsNum;
    }
    if (other.GoodsImg.Length != 0) {
      GoodsImg = other.GoodsImg;
    }
    if (other.GoodsName.Length != 0) {
      GoodsName = other.GoodsName;
    }
    if (other.GoodsType.Length != 0) {
      GoodsType = other.GoodsType;
    }
    if (other.UserHeadImg.Length != 0) {
      UserHeadImg = other.UserHeadImg;
    }
    if (other.UserNickname.Length != 0) {
      UserNickname = other.UserNickname;
    }
    if (other.RecvUserHeadImg.Length != 0) {
      RecvUserHeadImg = other.RecvUserHeadImg;
    }
    if (other.RecvUserNickname.Length != 0) {
      RecvUserNickname = other.RecvUserNickname;
    }
    if (other.EffectLevel.Length != 0) {
      EffectLevel = other.EffectLevel;
    }
    // Adds the other message's unknown fields to this one's, creating the set if this message had
    // none.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. Fields may arrive in any
    // order. If the same tag appears twice, the later value wins, because each case overwrites the
    // field.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag without a case lands here, including a known field number sent with another
          // wire type (for example field 1 as tag 8). It is stored rather than dropped.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // Reads a length-prefixed UTF-8 string and assigns it through the property, so the
          // non-null rule still holds.
          GiveUserId = input.ReadString();
          break;
        }
        case 18: {
          ReceiveUserId = input.ReadString();
          break;
        }
        case 26: {
          GoodsId = input.ReadString();
          break;
        }
        case 34: {
          GoodsNum = input.ReadString();
          break;
        }
        case 42: {
          GoodsImg = input.ReadString();
          break;
        }
        case 50: {
          GoodsName = input.ReadString();
          break;
        }
        case 58: {
          GoodsType = input.ReadString();
          break;
        }
        case 66: {
          UserHeadImg = input.ReadString();
          break;
        }
        case 74: {
          UserNickname = input.ReadString();
          break;
        }
        case 82: {
          RecvUserHeadImg = input.ReadString();
          break;
        }
        case 90: {
          RecvUserNickname = input.ReadString();
          break;
        }
        case 98: {
          EffectLevel = input.ReadString();
          break;
        }
      }
    }
  }

  /// <summary>
  /// The factory hands the parser an empty instance whose string fields are already "" and whose
  /// unknown-field set is null.
  /// </summary>
  private static readonly pb::MessageParser<SCShowGoodEffect> _parser = new pb::MessageParser<SCShowGoodEffect>(() => new SCShowGoodEffect());
}

/// <summary>
/// Message mixing four int32 fields (numbers 1, 2, 5, 6) with two string fields (3, 4). Ints are
/// sent as varints (wire type 0) and strings as length-delimited values (wire type 2).
/// </summary>
public sealed class SCShowEmojiEffect : pb::IMessage<SCShowEmojiEffect> {
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SCShowEmojiEffect> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 92 is the position just after the message above in the same descriptor list, and it
    // must match this message's place there.
    get { return global::PlatformReflection.Descriptor.MessageTypes[92]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCShowEmojiEffect() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCShowEmojiEffect(SCShowEmojiEffect other) : this() {
    combo_ = other.combo_;
    giveUserId_ = other.giveUserId_;
    receiveUserId_ = other.receiveUserId_;
    goodsId_ = other.goodsId_;
    receiveUserCharm_ = other.receiveUserCharm_;
    giveUserCharm_ = other.giveUserCharm_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCShowEmojiEffect Clone() {
    return new SCShowEmojiEffect(this);
  }

  /// <summary>Field number for the "combo" field.</summary>
  public const int ComboFieldNumber = 1;
  /// <summary>
  /// An int field defaults to 0, and 0 is never written. A receiver therefore cannot tell an
  /// explicit 0 from a missing field.
  /// </summary>
  private int combo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Combo {
    get { return combo_; }
    set {
      combo_ = value;
    }
  }

  /// <summary>Field number for the "giveUserId" field.</summary>
  public const int GiveUserIdFieldNumber = 2;
  private int giveUserId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int GiveUserId {
    get { return giveUserId_; }
    set {
      giveUserId_ = value;
    }
  }

  /// <summary>Field number for the "receiveUserId" field.</summary>
  public const int ReceiveUserIdFieldNumber = 3;
  private string receiveUserId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ReceiveUserId {
    get { return receiveUserId_; }
    set {
      receiveUserId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "goodsId" field.</summary>
  public const int GoodsIdFieldNumber = 4;
  private string goodsId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string GoodsId {
    get { return goodsId_; }
    set {
      goodsId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "receiveUserCharm" field.</summary>
  public const int ReceiveUserCharmFieldNumber = 5;
  private int receiveUserCharm_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ReceiveUserCharm {
    get { return receiveUserCharm_; }
    set {
      receiveUserCharm_ = value;
    }
  }

  /// <summary>Field number for the "giveUserCharm" field.</summary>
  public const int GiveUserCharmFieldNumber = 6;
  private int giveUserCharm_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int GiveUserCharm {
    get { return giveUserCharm_; }
    set {
      giveUserCharm_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SCShowEmojiEffect);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCShowEmojiEffect other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Combo != other.Combo) return false;
    if (GiveUserId != other.GiveUserId) return false;
    if (ReceiveUserId != other.ReceiveUserId) return false;
    if (GoodsId != other.GoodsId) return false;
    if (ReceiveUserCharm != other.ReceiveUserCharm) return false;
    if (GiveUserCharm != other.GiveUserCharm) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // An int's hash is the value itself, so a nonzero Combo XORs its own value into the hash. Zero
    // fields are skipped so that equal messages hash the same.
    if (Combo != 0) hash ^= Combo.GetHashCode();
    if (GiveUserId != 0) hash ^= GiveUserId.GetHashCode();
    if (ReceiveUserId.Length != 0) hash ^= ReceiveUserId.GetHashCode();
    if (GoodsId.Length != 0) hash ^= GoodsId.GetHashCode();
    if (ReceiveUserCharm != 0) hash ^= ReceiveUserCharm.GetHashCode();
    if (GiveUserCharm != 0) hash ^= GiveUserCharm.GetHashCode();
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
    // Int tags use wire type 0, so field 1 gets tag 1 << 3 | 0 = 8 and field 2 gets 16.
    if (Combo != 0) {
      output.WriteRawTag(8);
      // WriteInt32 sign-extends negative values to 64 bits, so any negative number takes ten
      // varint bytes on the wire.
      output.WriteInt32(Combo);
    }
    if (GiveUserId != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(GiveUserId);
    }
    if (ReceiveUserId.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(ReceiveUserId);
    }
    if (GoodsId.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(GoodsId);
    }
    if (ReceiveUserCharm != 0) {
      // Field 5 uses tag 5 << 3 = 40 and field 6 uses 48, both plain varints.
      output.WriteRawTag(40);
      output.WriteInt32(ReceiveUserCharm);
    }
    if (GiveUserCharm != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(GiveUserCharm);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Combo != 0) {
      // The size is 1 tag byte plus the varint length. Example: Combo 300 needs 2 varint bytes (it
      // is at least 128 but below 16384), for 3 in total. Combo -1 needs 10 + 1 = 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Combo);
    }
    if (GiveUserId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(GiveUserId);
    }
    if (ReceiveUserId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ReceiveUserId);
    }
    if (GoodsId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GoodsId);
    }
    if (ReceiveUserCharm != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ReceiveUserCharm);
    }
    if (GiveUserCharm != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(GiveUserCharm);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCShowEmojiEffect other) {
    if (other == null) {
      return;
    }
    // Zero in the other message is treated as unset and does not overwrite, so a merge cannot
    // reset an int field to 0.
    if (other.Combo != 0) {
      Combo = other.Combo;
    }
    if (other.GiveUserId != 0) {
      GiveUserId = other.GiveUserId;
    }
    if (other.ReceiveUserId.Length != 0) {
      ReceiveUserId = other.ReceiveUserId;
    }
    if (other.GoodsId.Length != 0) {
      GoodsId = other.GoodsId;
    }
    if (other.ReceiveUserCharm != 0) {
      ReceiveUserCharm = other.ReceiveUserCharm;
    }
    if (other.GiveUserCharm != 0) {
      GiveUserCharm = other.GiveUserCharm;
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
          // Case 8 matches field 1 as a varint. If field 1 arrived with another wire type, its tag
          // would fall to the default branch instead.
          Combo = input.ReadInt32();
          break;
        }
        case 16: {
          // If GiveUserId arrived as a length-delimited value (tag 18), it would go to the
          // unknown-field set and leave this property unchanged.
          GiveUserId = input.ReadInt32();
          break;
        }
        case 26: {
          ReceiveUserId = input.ReadString();
          break;
        }
        case 34: {
          GoodsId = input.ReadString();
          break;
        }
        case 40: {
          ReceiveUserCharm = input.ReadInt32();
          break;
        }
        case 48: {
          GiveUserCharm = input.ReadInt32();
          break;
        }
      }
    }
  }

  /// <summary>
  /// Parser factory for this message. Ints start at 0, strings at "", and the unknown-field set is
  /// null.
  /// </summary>
  private static readonly pb::MessageParser<SCShowEmojiEffect> _parser = new pb::MessageParser<SCShowEmojiEffect>(() => new SCShowEmojiEffect());
}

#endregion

#endregion Designer generated code
