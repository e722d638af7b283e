/// <summary>
/// Defines five protobuf message classes that convert to and from the protobuf wire format through
/// the Google.Protobuf runtime: SCWWSitDownRet, CSWWRoomAudioTeamInvite, SCWWRoomAudioTeamInvite,
/// CSWWRoomAudioTeamInviteAnswer and AudioTeamUser. Each class keeps its values in private backing
/// fields. WriteTo emits only the fields that differ from their default, and CalculateSize applies
/// the same tests so the two agree on the byte count. MergeFrom(CodedInputStream) reads the fields
/// back by switching on wire tags, and any tag it does not recognize is kept in _unknownFields and
/// written out again. Parsing goes through the static Parser, which creates an empty instance and
/// fills it via MergeFrom. Two classes nest a PBUserInfo, one holds a repeated list of Params, and
/// equality, hashing and cloning cover every field plus the unknown fields.
/// </summary>
public sealed class SCWWSitDownRet : Google.Protobuf.IMessage<SCWWSitDownRet>, Google.Protobuf.IMessage, System.IEquatable<SCWWSitDownRet>, Google.Protobuf.IDeepCloneable<SCWWSitDownRet>
{
    /// <summary>
    /// Holds wire fields whose tags this class does not recognize. It stays null until the first
    /// such field is read, which is why WriteTo, CalculateSize and GetHashCode each test it for
    /// null before using it.
    /// </summary>
    private Google.Protobuf.UnknownFieldSet _unknownFields;

    /// <summary>
    /// Shared parser for decoding bytes or streams into new SCWWSitDownRet instances. It is backed
    /// by the static _parser field declared at the end of the class.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Google.Protobuf.MessageParser<SCWWSitDownRet> Parser { get { return _parser; } }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
    {
        // Returns the descriptor at index 127 of the PlatformReflection file descriptor's message
        // list. Reflection, and the JSON output of ToString, depend on this index pointing at the
        // matching message definition.
        get { return global::PlatformReflection.Descriptor.MessageTypes[127]; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor
    {
        get { return Descriptor; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SCWWSitDownRet()
    {

    }

    /// <summary>
    /// Copy constructor behind Clone. Params gets its own list through RepeatedField.Clone, so
    /// adding to or removing from the copy's list leaves the source's list unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SCWWSitDownRet(SCWWSitDownRet other) : this()
    {
        params_ = other.params_.Clone();
        _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SCWWSitDownRet Clone()
    {
        return new SCWWSitDownRet(this);
    }

    /// <summary>Field number for the "params" field.</summary>
    public const int ParamsFieldNumber = 1;
    /// <summary>
    /// The list is readonly and created with the object, so it is never null. Params exposes it
    /// without a setter, so callers change its contents in place rather than assigning a new list.
    /// </summary>
    private readonly Google.Protobuf.Collections.RepeatedField<global::Params> params_ = new Google.Protobuf.Collections.RepeatedField<global::Params>();
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public Google.Protobuf.Collections.RepeatedField<global::Params> Params
    {
        get { return params_; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other)
    {
        return Equals(other as SCWWSitDownRet);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SCWWSitDownRet other)
    {
        // Null is never equal. The same instance returns true at once, before any contents are
        // compared.
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        // RepeatedField equality compares entries pairwise in order. The same Params in a
        // different order make the messages unequal.
        if(!params_.Equals(other.params_)) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode()
    {
        // Starts at 1 and XORs in the hash of each part. The unknown fields join only when
        // present, so two messages that are equal under Equals produce the same hash.
        int hash = 1;
        hash ^= params_.GetHashCode();
        if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString()
    {
        // Renders the message as JSON text for logs and debugging. This is not the binary wire
        // encoding that WriteTo produces.
        return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(Google.Protobuf.CodedOutputStream output)
    {
        // The codec writes each Params entry as its own length-delimited record under tag 10,
        // which is field 1 shifted left by 3 and OR'd with wire type 2. An empty list writes
        // nothing.
        params_.WriteTo(output, _repeated_params_codec);
        if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize()
    {
        int size = 0;
        // Must count exactly what WriteTo emits: the tag, length prefix and body of each entry,
        // plus the unknown fields.
        size += params_.CalculateSize(_repeated_params_codec);
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SCWWSitDownRet other)
    {
        if (other == null)
        {
            return;
        }
        // Appends the other message's entries after the existing ones instead of replacing them.
        // Merging the same message twice therefore leaves each of its entries in the list twice.
        params_.Add(other.params_);
        _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(Google.Protobuf.CodedInputStream input)
    {
        uint tag;
        // ReadTag returns 0 at the end of the input, which ends the loop. Each pass consumes
        // exactly one field.
        while ((tag = input.ReadTag()) != 0)
        {
            switch(tag) {
                default:
                    // A tag that is not handled below is stored rather than skipped. That keeps it
                    // through a parse-then-write round trip.
                    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                // Tag 10 means field 1, length-delimited. Each occurrence adds the entry it
                // carries, so entries accumulate in arrival order.
                case 10: {
                    params_.AddEntriesFrom(input, _repeated_params_codec);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The factory hands each parse a fresh empty instance, which MergeFrom then fills.
    /// </summary>
    private static readonly Google.Protobuf.MessageParser<SCWWSitDownRet> _parser = new Google.Protobuf.MessageParser<SCWWSitDownRet>(() => new SCWWSitDownRet());
    /// <summary>
    /// Ties tag 10 to Params.Parser. WriteTo, CalculateSize and MergeFrom all use this one codec,
    /// so they agree on how entries are tagged and read.
    /// </summary>
    private static readonly Google.Protobuf.FieldCodec<global::Params> _repeated_params_codec
        = Google.Protobuf.FieldCodec.ForMessage(10, global::Params.Parser);
}

/// <summary>
/// Message with three scalar fields: InviteToUserId, RoomNum and GameType. Zero and the empty
/// string are their defaults, and fields at their default are not written.
/// </summary>
public sealed class CSWWRoomAudioTeamInvite : Google.Protobuf.IMessage<CSWWRoomAudioTeamInvite>, Google.Protobuf.IMessage, System.IEquatable<CSWWRoomAudioTeamInvite>, Google.Protobuf.IDeepCloneable<CSWWRoomAudioTeamInvite>
{
    private Google.Protobuf.UnknownFieldSet _unknownFields;

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Google.Protobuf.MessageParser<CSWWRoomAudioTeamInvite> Parser { get { return _parser; } }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
    {
        // Returns the descriptor at index 128 of the PlatformReflection message list, the entry
        // that follows SCWWSitDownRet's.
        get { return global::PlatformReflection.Descriptor.MessageTypes[128]; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor
    {
        get { return Descriptor; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CSWWRoomAudioTeamInvite()
    {

    }

    /// <summary>
    /// The fields are ints and a string, and strings are immutable, so plain assignment makes an
    /// independent copy. Only the unknown field set needs an explicit Clone.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CSWWRoomAudioTeamInvite(CSWWRoomAudioTeamInvite other) : this()
    {
        inviteToUserId_ = other.inviteToUserId_;
        roomNum_ = other.roomNum_;
        gameType_ = other.gameType_;
        _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CSWWRoomAudioTeamInvite Clone()
    {
        return new CSWWRoomAudioTeamInvite(this);
    }

    /// <summary>Field number for the "inviteToUserId" field.</summary>
    public const int InviteToUserIdFieldNumber = 1;
    private int inviteToUserId_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int InviteToUserId
    {
        get { return inviteToUserId_; }
        set {
            inviteToUserId_ = value;
        }
    }

    /// <summary>Field number for the "roomNum" field.</summary>
    public const int RoomNumFieldNumber = 2;
    /// <summary>
    /// Starts as the empty string, and the setter rejects null through CheckNotNull, which throws
    /// ArgumentNullException. Because RoomNum is never null, its Length can be read without a null
    /// check.
    /// </summary>
    private string roomNum_ = "";
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string RoomNum
    {
        get { return roomNum_; }
        set {
            roomNum_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    /// <summary>Field number for the "gameType" field.</summary>
    public const int GameTypeFieldNumber = 3;
    private int gameType_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int GameType
    {
        get { return gameType_; }
        set {
            gameType_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other)
    {
        return Equals(other as CSWWRoomAudioTeamInvite);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(CSWWRoomAudioTeamInvite other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        // The string comparison is ordinal and value-based, so two distinct string objects with
        // the same characters compare equal.
        if (InviteToUserId != other.InviteToUserId) return false;
        if (RoomNum != other.RoomNum) return false;
        if (GameType != other.GameType) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode()
    {
        int hash = 1;
        // Each field joins the hash only when it is non-default, the same test WriteTo uses to
        // decide whether to write it.
        if (InviteToUserId != 0) hash ^= InviteToUserId.GetHashCode();
        if (RoomNum.Length != 0) hash ^= RoomNum.GetHashCode();
        if (GameType != 0) hash ^= GameType.GetHashCode();
        if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString()
    {
        return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(Google.Protobuf.CodedOutputStream output)
    {
        // Zero is the default and is not written, so a reader that sees no field 1 leaves
        // InviteToUserId at 0. Tag 8 is field 1 with wire type 0, a varint.
        if (InviteToUserId != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(InviteToUserId);
        }
        if (RoomNum.Length != 0) {
            // Tag 18 is field 2 shifted left by 3 and OR'd with wire type 2. The string is written
            // as a length prefix followed by its UTF-8 bytes.
            output.WriteRawTag(18);
            output.WriteString(RoomNum);
        }
        if (GameType != 0) {
            // Tag 24 is field 3 with wire type 0, a varint.
            output.WriteRawTag(24);
            output.WriteInt32(GameType);
        }
        if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize()
    {
        int size = 0;
        if (InviteToUserId != 0) {
            // The leading 1 is the tag byte, since every tag in this class is below 128 and fits
            // in one varint byte. For example, InviteToUserId = 300 takes a 2-byte varint, for 3
            // bytes in total, while a negative value takes 10 bytes.
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(InviteToUserId);
        }
        if (RoomNum.Length != 0) {
            // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For example, "abc"
            // is 1 + 3 = 4 bytes, or 5 with the tag.
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(RoomNum);
        }
        if (GameType != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(GameType);
        }
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CSWWRoomAudioTeamInvite other)
    {
        if (other == null)
        {
            return;
        }
        // Copies only the values in other that are non-default. A zero or empty value in other
        // therefore cannot clear a value already set here.
        if (other.InviteToUserId != 0) {
            InviteToUserId = other.InviteToUserId;
        }
        if (other.RoomNum.Length != 0) {
            RoomNum = other.RoomNum;
        }
        if (other.GameType != 0) {
            GameType = other.GameType;
        }
        _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(Google.Protobuf.CodedInputStream input)
    {
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            switch(tag) {
                default:
                    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8: {
                    InviteToUserId = input.ReadInt32();
                    break;
                }
                case 18: {
                    // If field 2 appears more than once, each read overwrites the last, so the
                    // final occurrence wins.
                    RoomNum = input.ReadString();
                    break;
                }
                case 24: {
                    GameType = input.ReadInt32();
                    break;
                }
            }
        }
    }

    private static readonly Google.Protobuf.MessageParser<CSWWRoomAudioTeamInvite> _parser = new Google.Protobuf.MessageParser<CSWWRoomAudioTeamInvite>(() => new CSWWRoomAudioTeamInvite());
}

/// <summary>
/// Message carrying an optional nested PBUserInfo in field 1 and an int Cd in field 2. Whether the
/// nested message is present is tracked by null, not by a default value.
/// </summary>
public sealed class SCWWRoomAudioTeamInvite : Google.Protobuf.IMessage<SCWWRoomAudioTeamInvite>, Google.Protobuf.IMessage, System.IEquatable<SCWWRoomAudioTeamInvite>, Google.Protobuf.IDeepCloneable<SCWWRoomAudioTeamInvite>
{
    private Google.Protobuf.UnknownFieldSet _unknownFields;

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Google.Protobuf.MessageParser<SCWWRoomAudioTeamInvite> Parser { get { return _parser; } }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
    {
        // Returns the descriptor at index 129 of the PlatformReflection message list.
        get { return global::PlatformReflection.Descriptor.MessageTypes[129]; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor
    {
        get { return Descriptor; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SCWWRoomAudioTeamInvite()
    {

    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SCWWRoomAudioTeamInvite(SCWWRoomAudioTeamInvite other) : this()
    {
        // Clones the nested message so the copy does not share it with the source. A null stays
        // null.
        inviteFromUserInfo_ = other.inviteFromUserInfo_ != null ? other.inviteFromUserInfo_.Clone() : null;
        cd_ = other.cd_;
        _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SCWWRoomAudioTeamInvite Clone()
    {
        return new SCWWRoomAudioTeamInvite(this);
    }

    /// <summary>Field number for the "inviteFromUserInfo" field.</summary>
    public const int InviteFromUserInfoFieldNumber = 1;
    /// <summary>
    /// Null means field 1 is absent. A non-null but empty PBUserInfo still counts as present and is
    /// written.
    /// </summary>
    private global::PBUserInfo inviteFromUserInfo_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::PBUserInfo InviteFromUserInfo
    {
        get { return inviteFromUserInfo_; }
        set {
            inviteFromUserInfo_ = value;
        }
    }

    /// <summary>Field number for the "cd" field.</summary>
    public const int CdFieldNumber = 2;
    private int cd_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Cd
    {
        get { return cd_; }
        set {
            cd_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other)
    {
        return Equals(other as SCWWRoomAudioTeamInvite);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SCWWRoomAudioTeamInvite other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        // object.Equals treats two nulls as equal and one null as unequal. Otherwise it defers to
        // PBUserInfo's own Equals.
        if (!object.Equals(InviteFromUserInfo, other.InviteFromUserInfo)) return false;
        if (Cd != other.Cd) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode()
    {
        int hash = 1;
        if (inviteFromUserInfo_ != null) hash ^= InviteFromUserInfo.GetHashCode();
        if (Cd != 0) hash ^= Cd.GetHashCode();
        if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString()
    {
        return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(Google.Protobuf.CodedOutputStream output)
    {
        // Written whenever it is non-null, even if every field inside is default. An empty
        // PBUserInfo still emits tag 10 and a zero length, 2 bytes in total.
        if (inviteFromUserInfo_ != null) {
            output.WriteRawTag(10);
            output.WriteMessage(InviteFromUserInfo);
        }
        if (Cd != 0) {
            // Tag 16 is field 2 with wire type 0, a varint.
            output.WriteRawTag(16);
            output.WriteInt32(Cd);
        }
        if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize()
    {
        int size = 0;
        if (inviteFromUserInfo_ != null) {
            // ComputeMessageSize counts the nested message's length prefix plus its own
            // CalculateSize. The added 1 is the tag byte.
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(InviteFromUserInfo);
        }
        if (Cd != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Cd);
        }
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SCWWRoomAudioTeamInvite other)
    {
        if (other == null)
        {
            return;
        }
        // The nested message is merged into the existing one field by field rather than replaced.
        // It is created empty first if this side has none.
        if (other.inviteFromUserInfo_ != null) {
            if (inviteFromUserInfo_ == null) {
                InviteFromUserInfo = new global::PBUserInfo();
            }
            InviteFromUserInfo.MergeFrom(other.InviteFromUserInfo);
        }
        if (other.Cd != 0) {
            Cd = other.Cd;
        }
        _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(Google.Protobuf.CodedInputStream input)
    {
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            switch(tag) {
                default:
                    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 10: {
                    // A later occurrence of field 1 merges into the same PBUserInfo instead of
                    // replacing it, which follows protobuf's rule for embedded messages.
                    if (inviteFromUserInfo_ == null) {
                        InviteFromUserInfo = new global::PBUserInfo();
                    }
                    input.ReadMessage(InviteFromUserInfo);
                    break;
                }
                case 16: {
                    // Cd is read as a varint, and a repeated field 2 leaves the last value read.
                    Cd = input.ReadInt32();
                    break;
                }
            }
        }
    }

    private static readonly Google.Protobuf.MessageParser<SCWWRoomAudioTeamInvite> _parser = new Google.Protobuf.MessageParser<SCWWRoomAudioTeamInvite>(() => new SCWWRoomAudioTeamInvite());
}

/// <summary>
/// Message with four scalar fields: Answer, InviteFromUserId, RoomNum and GameType. Each is omitted
/// from the wire when it holds its default.
/// </summary>
public sealed class CSWWRoomAudioTeamInviteAnswer : Google.Protobuf.IMessage<CSWWRoomAudioTeamInviteAnswer>, Google.Protobuf.IMessage, System.IEquatable<CSWWRoomAudioTeamInviteAnswer>, Google.Protobuf.IDeepCloneable<CSWWRoomAudioTeamInviteAnswer>
{
    private Google.Protobuf.UnknownFieldSet _unknownFields;

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Google.Protobuf.MessageParser<CSWWRoomAudioTeamInviteAnswer> Parser { get { return _parser; } }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
    {
        // Returns the descriptor at index 130 of the PlatformReflection message list.
        get { return global::PlatformReflection.Descriptor.MessageTypes[130]; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor
    {
        get { return Descriptor; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CSWWRoomAudioTeamInviteAnswer()
    {

    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CSWWRoomAudioTeamInviteAnswer(CSWWRoomAudioTeamInviteAnswer other) : this()
    {
        // All four fields are value types or immutable strings, so plain assignment gives the copy
        // its own state.
        answer_ = other.answer_;
        inviteFromUserId_ = other.inviteFromUserId_;
        roomNum_ = other.roomNum_;
        gameType_ = other.gameType_;
        _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CSWWRoomAudioTeamInviteAnswer Clone()
    {
        return new CSWWRoomAudioTeamInviteAnswer(this);
    }

    /// <summary>Field number for the "answer" field.</summary>
    public const int AnswerFieldNumber = 1;
    private int answer_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Answer
    {
        get { return answer_; }
        set {
            answer_ = value;
        }
    }

    /// <summary>Field number for the "inviteFromUserId" field.</summary>
    public const int InviteFromUserIdFieldNumber = 2;
    private int inviteFromUserId_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int InviteFromUserId
    {
        get { return inviteFromUserId_; }
        set {
            inviteFromUserId_ = value;
        }
    }

    /// <summary>Field number for the "roomNum" field.</summary>
    public const int RoomNumFieldNumber = 3;
    /// <summary>
    /// Starts empty, and its setter rejects null, so RoomNum.Length is safe to read everywhere
    /// below.
    /// </summary>
    private string roomNum_ = "";
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string RoomNum
    {
        get { return roomNum_; }
        set {
            roomNum_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    /// <summary>Field number for the "gameType" field.</summary>
    public const int GameTypeFieldNumber = 4;
    private int gameType_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int GameType
    {
        get { return gameType_; }
        set {
            gameType_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other)
    {
        return Equals(other as CSWWRoomAudioTeamInviteAnswer);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(CSWWRoomAudioTeamInviteAnswer other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        if (Answer != other.Answer) return false;
        if (InviteFromUserId != other.InviteFromUserId) return false;
        if (RoomNum != other.RoomNum) return false;
        if (GameType != other.GameType) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode()
    {
        int hash = 1;
        // As in the other classes, only non-default fields are XOR'd in, matching the presence
        // tests in WriteTo.
        if (Answer != 0) hash ^= Answer.GetHashCode();
        if (InviteFromUserId != 0) hash ^= InviteFromUserId.GetHashCode();
        if (RoomNum.Length != 0) hash ^= RoomNum.GetHashCode();
        if (GameType != 0) hash ^= GameType.GetHashCode();
        if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString()
    {
        return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(Google.Protobuf.CodedOutputStream output)
    {
        // Fields are written in field-number order using tags 8, 16, 26 and 32. Each tag is the
        // field number times 8 plus its wire type.
        if (Answer != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Answer);
        }
        if (InviteFromUserId != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(InviteFromUserId);
        }
        if (RoomNum.Length != 0) {
            // Tag 26 is field 3, 3 shifted left by 3 = 24, plus wire type 2 for length-delimited.
            output.WriteRawTag(26);
            output.WriteString(RoomNum);
        }
        if (GameType != 0) {
            // Tag 32 is field 4, 4 shifted left by 3 = 32, plus wire type 0.
            output.WriteRawTag(32);
            output.WriteInt32(GameType);
        }
        if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize()
    {
        int size = 0;
        if (Answer != 0) {
            // Each non-default int adds one tag byte plus its varint length. For example, Answer =
            // 1 costs 2 bytes.
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Answer);
        }
        if (InviteFromUserId != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(InviteFromUserId);
        }
        if (RoomNum.Length != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(RoomNum);
        }
        if (GameType != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(GameType);
        }
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CSWWRoomAudioTeamInviteAnswer other)
    {
        if (other == null)
        {
            return;
        }
        // Only non-default values in other overwrite the fields here. Defaults in other leave
        // existing values alone.
        if (other.Answer != 0) {
            Answer = other.Answer;
        }
        if (other.InviteFromUserId != 0) {
            InviteFromUserId = other.InviteFromUserId;
        }
        if (other.RoomNum.Length != 0) {
            RoomNum = other.RoomNum;
        }
        if (other.GameType != 0) {
            GameType = other.GameType;
        }
        _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(Google.Protobuf.CodedInputStream input)
    {
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            switch(tag) {
                default:
                    // Unrecognized tags, including those of fields this class does not declare,
                    // are kept so they are written back by WriteTo.
                    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8: {
                    Answer = input.ReadInt32();
                    break;
                }
                case 16: {
                    InviteFromUserId = input.ReadInt32();
                    break;
                }
                case 26: {
                    // A repeated field 3 overwrites RoomNum each time, so the last occurrence
                    // wins.
                    RoomNum = input.ReadString();
                    break;
                }
                case 32: {
                    GameType = input.ReadInt32();
                    break;
                }
            }
        }
    }

    private static readonly Google.Protobuf.MessageParser<CSWWRoomAudioTeamInviteAnswer> _parser = new Google.Protobuf.MessageParser<CSWWRoomAudioTeamInviteAnswer>(() => new CSWWRoomAudioTeamInviteAnswer());
}

/// <summary>
/// Message pairing an int Online in field 1 with an optional nested PBUserInfo in field 2. The
/// nested message's presence is tracked by null.
/// </summary>
public sealed class AudioTeamUser : Google.Protobuf.IMessage<AudioTeamUser>, Google.Protobuf.IMessage, System.IEquatable<AudioTeamUser>, Google.Protobuf.IDeepCloneable<AudioTeamUser>
{
    private Google.Protobuf.UnknownFieldSet _unknownFields;

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Google.Protobuf.MessageParser<AudioTeamUser> Parser { get { return _parser; } }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
    {
        // Returns the descriptor at index 131 of the PlatformReflection message list.
        get { return global::PlatformReflection.Descriptor.MessageTypes[131]; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor
    {
        get { return Descriptor; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AudioTeamUser()
    {

    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AudioTeamUser(AudioTeamUser other) : this()
    {
        online_ = other.online_;
        // Online is copied by value. UserInfo is cloned, or left null, so the copy never shares
        // the nested message.
        userInfo_ = other.userInfo_ != null ? other.userInfo_.Clone() : null;
        _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AudioTeamUser Clone()
    {
        return new AudioTeamUser(this);
    }

    /// <summary>Field number for the "online" field.</summary>
    public const int OnlineFieldNumber = 1;
    private int online_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Online
    {
        get { return online_; }
        set {
            online_ = value;
        }
    }

    /// <summary>Field number for the "userInfo" field.</summary>
    public const int UserInfoFieldNumber = 2;
    /// <summary>
    /// Null means field 2 is absent. The setter accepts null, which clears the field.
    /// </summary>
    private global::PBUserInfo userInfo_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::PBUserInfo UserInfo
    {
        get { return userInfo_; }
        set {
            userInfo_ = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other)
    {
        return Equals(other as AudioTeamUser);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(AudioTeamUser other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        if (Online != other.Online) return false;
        // object.Equals handles a null on either side and otherwise uses PBUserInfo's Equals.
        if (!object.Equals(UserInfo, other.UserInfo)) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode()
    {
        int hash = 1;
        if (Online != 0) hash ^= Online.GetHashCode();
        // The nested hash is included only when UserInfo is set, matching the presence test in
        // WriteTo.
        if (userInfo_ != null) hash ^= UserInfo.GetHashCode();
        if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString()
    {
        return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(Google.Protobuf.CodedOutputStream output)
    {
        if (Online != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Online);
        }
        if (userInfo_ != null) {
            output.WriteRawTag(18);
            // Tag 18 is field 2 with wire type 2. WriteMessage writes the nested message's length
            // and then its bytes.
            output.WriteMessage(UserInfo);
        }
        if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize()
    {
        int size = 0;
        if (Online != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Online);
        }
        if (userInfo_ != null) {
            // The tag byte plus the nested message's length prefix and body. An empty UserInfo
            // contributes 2 bytes.
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(UserInfo);
        }
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(AudioTeamUser other)
    {
        if (other == null)
        {
            return;
        }
        if (other.Online != 0) {
            Online = other.Online;
        }
        // Merges into an existing UserInfo, creating an empty one first if needed. The result
        // combines the two field by field instead of taking other's object.
        if (other.userInfo_ != null) {
            if (userInfo_ == null) {
                UserInfo = new global::PBUserInfo();
            }
            UserInfo.MergeFrom(other.UserInfo);
        }
        _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(Google.Protobuf.CodedInputStream input)
    {
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            switch(tag) {
                default:
                    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8: {
                    Online = input.ReadInt32();
                    break;
                }
                case 18: {
                    // The nested message is created lazily on first read. Later occurrences of tag
                    // 18 merge into the same instance.
                    if (userInfo_ == null) {
                        UserInfo = new global::PBUserInfo();
                    }
                    input.ReadMessage(UserInfo);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The factory gives each parse a fresh empty AudioTeamUser, which MergeFrom then fills from
    /// the input.
    /// </summary>
    private static readonly Google.Protobuf.MessageParser<AudioTeamUser> _parser = new Google.Protobuf.MessageParser<AudioTeamUser>(() => new AudioTeamUser());
}
