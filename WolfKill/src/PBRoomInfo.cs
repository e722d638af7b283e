/*
 * Holds one room's description as a Protocol Buffers message and converts it to and from the
 * protobuf wire format. Twenty scalar or string fields and one repeated integer list live in
 * private fields behind public properties. WriteTo and CalculateSize walk those fields in
 * field-number order and skip any that hold its default, while MergeFrom(CodedInputStream) reads
 * tags back until the input ends. Tags it does not recognise go into an unknown-field set and are
 * written out again after the known fields. Equality, hashing, copying, sizing, writing and both
 * merges each visit the same field list, so a field added to one of them has to be added to all of
 * them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

/// <summary>
/// Sealed message type whose public surface is the properties, the static Parser and Descriptor,
/// and the IMessage methods used by the protobuf runtime to read, write and compare instances.
/// </summary>
public sealed class PBRoomInfo : IMessage<PBRoomInfo>, IMessage, IEquatable<PBRoomInfo>, IDeepCloneable<PBRoomInfo>
{
    /// <summary>
    /// One parser is shared by all callers; its factory creates an empty instance, and the parser
    /// then fills it through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly MessageParser<PBRoomInfo> _parser = new MessageParser<PBRoomInfo>(() => new PBRoomInfo());
    /// <summary>
    /// Stays null until an unrecognised tag is read or another message's unknown fields are merged
    /// in, which is why hashing, writing and sizing test it for null first.
    /// </summary>
    private UnknownFieldSet _unknownFields;

    [DebuggerNonUserCode]
    public static MessageParser<PBRoomInfo> Parser
    {
        get { return _parser; }
    }

    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor
    {
        // The descriptor is picked by its position in the reflection class's list of message
        // types, so that position has to agree with the order in which messages are declared in
        // the schema.
        get { return PlatformReflection.Descriptor.MessageTypes[46]; }
    }

    [DebuggerNonUserCode]
    MessageDescriptor IMessage.Descriptor
    {
        get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    public PBRoomInfo()
    {
    }

    [DebuggerNonUserCode]
    public PBRoomInfo(PBRoomInfo other) : this()
    {
        // Integers are copied by value and strings are shared, which is harmless because .NET
        // strings are immutable.
        roomId_ = other.roomId_;
        cid_ = other.cid_;
        roomName_ = other.roomName_;
        channelName_ = other.channelName_;
        typeId_ = other.typeId_;
        roomType_ = other.roomType_;
        roomTypeText_ = other.roomTypeText_;
        backgroundImgId_ = other.backgroundImgId_;
        audienceCount_ = other.audienceCount_;
        gameType_ = other.gameType_;
        maxPlayer_ = other.maxPlayer_;
        // The tag list is cloned rather than shared, so adding to one copy's RoleTags later does
        // not change the other copy.
        roleTags_ = other.roleTags_.Clone();
        roomDes_ = other.roomDes_;
        roomRule_ = other.roomRule_;
        gameModeText_ = other.gameModeText_;
        needCoins_ = other.needCoins_;
        virtualRoom_ = other.virtualRoom_;
        audioModeId_ = other.audioModeId_;
        roomCreateType_ = other.roomCreateType_;
        mode_ = other.mode_;
        bgmOption_ = other.bgmOption_;
        // Unknown fields are cloned too, so the copy has no mutable state in common with the
        // source.
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public PBRoomInfo Clone()
    {
        // Returns a deep copy built by the copy constructor above.
        return new PBRoomInfo(this);
    }

    /// <summary>
    /// Each FieldNumber constant fixes the wire tag for its field as (number &lt;&lt; 3) | wire
    /// type; for RoomId, 1 with the varint type 0 gives tag 8, which is what WriteTo and MergeFrom
    /// use.
    /// </summary>
    public const int RoomIdFieldNumber = 1;
    private int roomId_;
    [DebuggerNonUserCode]
    public int RoomId
    {
        get { return roomId_; }
        set { roomId_ = value; }
    }

    public const int CidFieldNumber = 2;
    private int cid_;
    [DebuggerNonUserCode]
    public int Cid
    {
        get { return cid_; }
        set { cid_ = value; }
    }

    public const int RoomNameFieldNumber = 3;
    /// <summary>
    /// String fields start as the empty string rather than null, and proto3 treats that empty
    /// string as "not set".
    /// </summary>
    private string roomName_ = "";
    [DebuggerNonUserCode]
    public string RoomName
    {
        get { return roomName_; }
        // CheckNotNull throws ArgumentNullException on null, so every string field is never null
        // and the .Length tests in hashing, writing, sizing and merging need no null check.
        set { roomName_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int ChannelNameFieldNumber = 4;
    private string channelName_ = "";
    [DebuggerNonUserCode]
    public string ChannelName
    {
        get { return channelName_; }
        set { channelName_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int TypeIdFieldNumber = 5;
    private string typeId_ = "";
    [DebuggerNonUserCode]
    public string TypeId
    {
        get { return typeId_; }
        set { typeId_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int RoomTypeFieldNumber = 6;
    private string roomType_ = "";
    [DebuggerNonUserCode]
    public string RoomType
    {
        get { return roomType_; }
        set { roomType_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int RoomTypeTextFieldNumber = 7;
    private string roomTypeText_ = "";
    [DebuggerNonUserCode]
    public string RoomTypeText
    {
        get { return roomTypeText_; }
        set { roomTypeText_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int BackgroundImgIdFieldNumber = 8;
    private int backgroundImgId_;
    [DebuggerNonUserCode]
    public int BackgroundImgId
    {
        get { return backgroundImgId_; }
        set { backgroundImgId_ = value; }
    }

    public const int AudienceCountFieldNumber = 9;
    private int audienceCount_;
    [DebuggerNonUserCode]
    public int AudienceCount
    {
        get { return audienceCount_; }
        set { audienceCount_ = value; }
    }

    public const int GameTypeFieldNumber = 10;
    private int gameType_;
    [DebuggerNonUserCode]
    public int GameType
    {
        get { return gameType_; }
        set { gameType_ = value; }
    }

    public const int MaxPlayerFieldNumber = 11;
    private int maxPlayer_;
    [DebuggerNonUserCode]
    public int MaxPlayer
    {
        get { return maxPlayer_; }
        set { maxPlayer_ = value; }
    }

    public const int RoleTagsFieldNumber = 12;
    /// <summary>
    /// Tag 98 is (12 &lt;&lt; 3) | 2, the length-delimited form, so the list is written packed: one
    /// tag, a byte length, then all values back to back.
    /// </summary>
    private static readonly FieldCodec<int> _repeated_roleTags_codec = FieldCodec.ForInt32(98u);
    /// <summary>
    /// Readonly with a getter only: callers change the list in place through Add, Clear and similar
    /// calls and cannot replace it with another list.
    /// </summary>
    private readonly RepeatedField<int> roleTags_ = new RepeatedField<int>();
    [DebuggerNonUserCode]
    public RepeatedField<int> RoleTags
    {
        get { return roleTags_; }
    }

    public const int RoomDesFieldNumber = 13;
    private string roomDes_ = "";
    [DebuggerNonUserCode]
    public string RoomDes
    {
        get { return roomDes_; }
        set { roomDes_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int RoomRuleFieldNumber = 14;
    private string roomRule_ = "";
    [DebuggerNonUserCode]
    public string RoomRule
    {
        get { return roomRule_; }
        set { roomRule_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int GameModeTextFieldNumber = 15;
    private string gameModeText_ = "";
    [DebuggerNonUserCode]
    public string GameModeText
    {
        get { return gameModeText_; }
        set { gameModeText_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int NeedCoinsFieldNumber = 16;
    private int needCoins_;
    [DebuggerNonUserCode]
    public int NeedCoins
    {
        get { return needCoins_; }
        set { needCoins_ = value; }
    }

    public const int VirtualRoomFieldNumber = 17;
    private int virtualRoom_;
    [DebuggerNonUserCode]
    public int VirtualRoom
    {
        get { return virtualRoom_; }
        set { virtualRoom_ = value; }
    }

    public const int AudioModeIdFieldNumber = 18;
    private int audioModeId_;
    [DebuggerNonUserCode]
    public int AudioModeId
    {
        get { return audioModeId_; }
        set { audioModeId_ = value; }
    }

    public const int RoomCreateTypeFieldNumber = 19;
    private int roomCreateType_;
    [DebuggerNonUserCode]
    public int RoomCreateType
    {
        get { return roomCreateType_; }
        set { roomCreateType_ = value; }
    }

    public const int ModeFieldNumber = 20;
    private int mode_;
    [DebuggerNonUserCode]
    public int Mode
    {
        get { return mode_; }
        set { mode_ = value; }
    }

    public const int BgmOptionFieldNumber = 21;
    private int bgmOption_;
    [DebuggerNonUserCode]
    public int BgmOption
    {
        get { return bgmOption_; }
        set { bgmOption_ = value; }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other)
    {
        // A non-PBRoomInfo argument becomes null through the as-cast, and the typed overload then
        // returns false.
        return Equals(other as PBRoomInfo);
    }

    [DebuggerNonUserCode]
    public bool Equals(PBRoomInfo other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        // Compares every field, so two messages are equal only if all twenty scalar and string
        // fields, the tag list and the unknown fields all match.
        if (RoomId != other.RoomId) return false;
        if (Cid != other.Cid) return false;
        if (RoomName != other.RoomName) return false;
        if (ChannelName != other.ChannelName) return false;
        if (TypeId != other.TypeId) return false;
        if (RoomType != other.RoomType) return false;
        if (RoomTypeText != other.RoomTypeText) return false;
        if (BackgroundImgId != other.BackgroundImgId) return false;
        if (AudienceCount != other.AudienceCount) return false;
        if (GameType != other.GameType) return false;
        if (MaxPlayer != other.MaxPlayer) return false;
        // RepeatedField equality compares element by element in order, so [1,2] and [2,1] are not
        // equal.
        if (!roleTags_.Equals(other.roleTags_)) return false;
        if (RoomDes != other.RoomDes) return false;
        if (RoomRule != other.RoomRule) return false;
        if (GameModeText != other.GameModeText) return false;
        if (NeedCoins != other.NeedCoins) return false;
        if (VirtualRoom != other.VirtualRoom) return false;
        if (AudioModeId != other.AudioModeId) return false;
        if (RoomCreateType != other.RoomCreateType) return false;
        if (Mode != other.Mode) return false;
        if (BgmOption != other.BgmOption) return false;
        // The static object.Equals treats two null sets as equal, so two messages with no unknown
        // fields still compare equal.
        return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode()
    {
        // Fields at their default are left out of the hash, as they are from the wire form, and
        // every field that Equals compares can be mixed in here, so equal messages always get
        // equal hashes.
        int hash = 1;
        if (RoomId != 0) hash ^= RoomId.GetHashCode();
        if (Cid != 0) hash ^= Cid.GetHashCode();
        if (RoomName.Length != 0) hash ^= RoomName.GetHashCode();
        if (ChannelName.Length != 0) hash ^= ChannelName.GetHashCode();
        if (TypeId.Length != 0) hash ^= TypeId.GetHashCode();
        if (RoomType.Length != 0) hash ^= RoomType.GetHashCode();
        if (RoomTypeText.Length != 0) hash ^= RoomTypeText.GetHashCode();
        if (BackgroundImgId != 0) hash ^= BackgroundImgId.GetHashCode();
        if (AudienceCount != 0) hash ^= AudienceCount.GetHashCode();
        if (GameType != 0) hash ^= GameType.GetHashCode();
        if (MaxPlayer != 0) hash ^= MaxPlayer.GetHashCode();
        // The tag list is mixed in whether or not it is empty.
        hash ^= roleTags_.GetHashCode();
        if (RoomDes.Length != 0) hash ^= RoomDes.GetHashCode();
        if (RoomRule.Length != 0) hash ^= RoomRule.GetHashCode();
        if (GameModeText.Length != 0) hash ^= GameModeText.GetHashCode();
        if (NeedCoins != 0) hash ^= NeedCoins.GetHashCode();
        if (VirtualRoom != 0) hash ^= VirtualRoom.GetHashCode();
        if (AudioModeId != 0) hash ^= AudioModeId.GetHashCode();
        if (RoomCreateType != 0) hash ^= RoomCreateType.GetHashCode();
        if (Mode != 0) hash ^= Mode.GetHashCode();
        if (BgmOption != 0) hash ^= BgmOption.GetHashCode();
        if (_unknownFields != null)
        {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString()
    {
        // Gives a JSON rendering meant for logs and debugging, not a format to parse back.
        return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output)
    {
        // Proto3 rule: a field equal to its default (0 here, empty string below) is not written at
        // all, and a reader that finds no tag leaves the field at that same default.
        if (RoomId != 0)
        {
            // 8 is (1 << 3) | 0, field 1 with the varint wire type.
            output.WriteRawTag(8);
            output.WriteInt32(RoomId);
        }
        if (Cid != 0)
        {
            output.WriteRawTag(16);
            output.WriteInt32(Cid);
        }
        if (RoomName.Length != 0)
        {
            // 26 is (3 << 3) | 2, field 3 with the length-delimited type; WriteString adds the
            // UTF-8 byte length before the text.
            output.WriteRawTag(26);
            output.WriteString(RoomName);
        }
        if (ChannelName.Length != 0)
        {
            output.WriteRawTag(34);
            output.WriteString(ChannelName);
        }
        if (TypeId.Length != 0)
        {
            output.WriteRawTag(42);
            output.WriteString(TypeId);
        }
        if (RoomType.Length != 0)
        {
            output.WriteRawTag(50);
            output.WriteString(RoomType);
        }
        if (RoomTypeText.Length != 0)
        {
            output.WriteRawTag(58);
            output.WriteString(RoomTypeText);
        }
        if (BackgroundImgId != 0)
        {
            output.WriteRawTag(64);
            output.WriteInt32(BackgroundImgId);
        }
        if (AudienceCount != 0)
        {
            output.WriteRawTag(72);
            output.WriteInt32(AudienceCount);
        }
        if (GameType != 0)
        {
            output.WriteRawTag(80);
            output.WriteInt32(GameType);
        }
        if (MaxPlayer != 0)
        {
            output.WriteRawTag(88);
            output.WriteInt32(MaxPlayer);
        }
        // Written through the packed codec between fields 11 and 13, so the output stays in
        // field-number order; an empty list writes no bytes.
        roleTags_.WriteTo(output, _repeated_roleTags_codec);
        if (RoomDes.Length != 0)
        {
            output.WriteRawTag(106);
            output.WriteString(RoomDes);
        }
        if (RoomRule.Length != 0)
        {
            output.WriteRawTag(114);
            output.WriteString(RoomRule);
        }
        if (GameModeText.Length != 0)
        {
            output.WriteRawTag(122);
            output.WriteString(GameModeText);
        }
        if (NeedCoins != 0)
        {
            // Field 16 gives the tag value (16 << 3) | 0 = 128, which does not fit in one varint
            // byte, so it is written as the two bytes 128 and 1; fields 17 to 21 follow the same
            // pattern.
            output.WriteRawTag(128, 1);
            output.WriteInt32(NeedCoins);
        }
        if (VirtualRoom != 0)
        {
            output.WriteRawTag(136, 1);
            output.WriteInt32(VirtualRoom);
        }
        if (AudioModeId != 0)
        {
            output.WriteRawTag(144, 1);
            output.WriteInt32(AudioModeId);
        }
        if (RoomCreateType != 0)
        {
            output.WriteRawTag(152, 1);
            output.WriteInt32(RoomCreateType);
        }
        if (Mode != 0)
        {
            output.WriteRawTag(160, 1);
            output.WriteInt32(Mode);
        }
        if (BgmOption != 0)
        {
            output.WriteRawTag(168, 1);
            output.WriteInt32(BgmOption);
        }
        // Unknown fields are written last, unchanged, so data from a newer schema survives a read
        // and write round trip.
        if (_unknownFields != null)
        {
            _unknownFields.WriteTo(output);
        }
    }

    [DebuggerNonUserCode]
    public int CalculateSize()
    {
        // The total has to match the bytes WriteTo emits exactly, field for field, with the same
        // default-skipping tests.
        int size = 0;
        // Fields 1 to 15 have one-byte tags, hence the 1; ComputeInt32Size gives the varint length
        // of the value, for example 1 for 5, 2 for 300 and 10 for any negative number.
        if (RoomId != 0) size += 1 + CodedOutputStream.ComputeInt32Size(RoomId);
        if (Cid != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Cid);
        if (RoomName.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(RoomName);
        if (ChannelName.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(ChannelName);
        if (TypeId.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(TypeId);
        if (RoomType.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(RoomType);
        if (RoomTypeText.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(RoomTypeText);
        if (BackgroundImgId != 0) size += 1 + CodedOutputStream.ComputeInt32Size(BackgroundImgId);
        if (AudienceCount != 0) size += 1 + CodedOutputStream.ComputeInt32Size(AudienceCount);
        if (GameType != 0) size += 1 + CodedOutputStream.ComputeInt32Size(GameType);
        if (MaxPlayer != 0) size += 1 + CodedOutputStream.ComputeInt32Size(MaxPlayer);
        // The codec's size includes the list's tag and length prefix and is 0 for an empty list.
        size += roleTags_.CalculateSize(_repeated_roleTags_codec);
        if (RoomDes.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(RoomDes);
        if (RoomRule.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(RoomRule);
        if (GameModeText.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(GameModeText);
        // Fields 16 and above need two-byte tags; for example NeedCoins = 300 adds 2 + 2 = 4
        // bytes.
        if (NeedCoins != 0) size += 2 + CodedOutputStream.ComputeInt32Size(NeedCoins);
        if (VirtualRoom != 0) size += 2 + CodedOutputStream.ComputeInt32Size(VirtualRoom);
        if (AudioModeId != 0) size += 2 + CodedOutputStream.ComputeInt32Size(AudioModeId);
        if (RoomCreateType != 0) size += 2 + CodedOutputStream.ComputeInt32Size(RoomCreateType);
        if (Mode != 0) size += 2 + CodedOutputStream.ComputeInt32Size(Mode);
        if (BgmOption != 0) size += 2 + CodedOutputStream.ComputeInt32Size(BgmOption);
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(PBRoomInfo other)
    {
        // Merging null changes nothing.
        if (other == null)
        {
            return;
        }
        // Only values that are not defaults overwrite, so a merge can never reset a field back to
        // 0 or the empty string; setting the property directly is the only way to do that.
        if (other.RoomId != 0) RoomId = other.RoomId;
        if (other.Cid != 0) Cid = other.Cid;
        if (other.RoomName.Length != 0) RoomName = other.RoomName;
        if (other.ChannelName.Length != 0) ChannelName = other.ChannelName;
        if (other.TypeId.Length != 0) TypeId = other.TypeId;
        if (other.RoomType.Length != 0) RoomType = other.RoomType;
        if (other.RoomTypeText.Length != 0) RoomTypeText = other.RoomTypeText;
        if (other.BackgroundImgId != 0) BackgroundImgId = other.BackgroundImgId;
        if (other.AudienceCount != 0) AudienceCount = other.AudienceCount;
        if (other.GameType != 0) GameType = other.GameType;
        if (other.MaxPlayer != 0) MaxPlayer = other.MaxPlayer;
        // Lists are appended, not replaced: merging [2] into [1,2] gives [1,2,2].
        roleTags_.Add((IEnumerable<int>)other.roleTags_);
        if (other.RoomDes.Length != 0) RoomDes = other.RoomDes;
        if (other.RoomRule.Length != 0) RoomRule = other.RoomRule;
        if (other.GameModeText.Length != 0) GameModeText = other.GameModeText;
        if (other.NeedCoins != 0) NeedCoins = other.NeedCoins;
        if (other.VirtualRoom != 0) VirtualRoom = other.VirtualRoom;
        if (other.AudioModeId != 0) AudioModeId = other.AudioModeId;
        if (other.RoomCreateType != 0) RoomCreateType = other.RoomCreateType;
        if (other.Mode != 0) Mode = other.Mode;
        if (other.BgmOption != 0) BgmOption = other.BgmOption;
        // Unknown fields from both messages are combined, and a null set on either side is handled
        // by the helper.
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input)
    {
        uint tag;
        // ReadTag returns 0 once the input is used up, which ends the loop; fields can arrive in
        // any order.
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                case 8:
                    // A scalar that appears more than once in the input keeps the last value read,
                    // following the protobuf merge rule.
                    RoomId = input.ReadInt32();
                    break;
                case 16:
                    Cid = input.ReadInt32();
                    break;
                case 26:
                    RoomName = input.ReadString();
                    break;
                case 34:
                    ChannelName = input.ReadString();
                    break;
                case 42:
                    TypeId = input.ReadString();
                    break;
                case 50:
                    RoomType = input.ReadString();
                    break;
                case 58:
                    RoomTypeText = input.ReadString();
                    break;
                case 64:
                    BackgroundImgId = input.ReadInt32();
                    break;
                case 72:
                    AudienceCount = input.ReadInt32();
                    break;
                case 80:
                    GameType = input.ReadInt32();
                    break;
                case 88:
                    MaxPlayer = input.ReadInt32();
                    break;
                // 96 is field 12 with the varint type, a single unpacked value, and 98 is the
                // packed form; both are accepted, and AddEntriesFrom appends either one value or a
                // whole packed block.
                case 96:
                case 98:
                    roleTags_.AddEntriesFrom(input, _repeated_roleTags_codec);
                    break;
                case 106:
                    RoomDes = input.ReadString();
                    break;
                case 114:
                    RoomRule = input.ReadString();
                    break;
                case 122:
                    GameModeText = input.ReadString();
                    break;
                // ReadTag decodes the two wire bytes 128 and 1 back into the single number 128, so
                // the case labels for fields 16 to 21 are plain values.
                case 128:
                    NeedCoins = input.ReadInt32();
                    break;
                case 136:
                    VirtualRoom = input.ReadInt32();
                    break;
                case 144:
                    AudioModeId = input.ReadInt32();
                    break;
                case 152:
                    RoomCreateType = input.ReadInt32();
                    break;
                case 160:
                    Mode = input.ReadInt32();
                    break;
                case 168:
                    BgmOption = input.ReadInt32();
                    break;
                // Any other tag lands here, including a known field number sent with an unexpected
                // wire type; for example tag 10, field 1 as length-delimited, does not fill
                // RoomId.
                default:
                    // MergeFieldFrom reads that field's value from the input and stores it in the
                    // unknown set, creating the set on first use so later fields keep being read
                    // correctly.
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
            }
        }
    }
}
