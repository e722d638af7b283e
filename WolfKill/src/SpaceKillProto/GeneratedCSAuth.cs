/*
 * Defines the CSAuth protobuf message, which carries a token, room ID, room name and integer board
 * ID. It also defines the reflection holder that builds the message's descriptor from embedded
 * bytes. Values use the protobuf wire format: fields at their default are omitted on write. Tags
 * the reader does not recognise are kept in an unknown-field set, so they survive a round trip.
 * Parser creates empty instances and fills them through MergeFrom.
 */
#pragma warning disable 1591, 0612, 3021

#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace SpaceKillProto {
  /// <summary>Holder for reflection information generated from Login.proto</summary>
  public static class LoginReflection {

    #region Descriptor
    /// <summary>File descriptor for Login.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, on first use of the class. CSAuth.Descriptor takes the first message type from
    /// the result.
    /// </summary>
    static LoginReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgtMb2dpbi5wcm90bxIOc3BhY2VLaWxsUHJvdG8iSgoGQ1NBdXRoEg0KBVRv",
            "a2VuGAEgASgJEg4KBnJvb21JZBgCIAEoCRIQCghyb29tTmFtZRgDIAEoCRIP",
            "Cgdib2FyZElkGAQgASgFQj8KI2NvbS50dXdhbi5zb2NrZXQuc2VydmVyLmNv",
            "bnRyYWN0LnBiWhhtc2cvcHJvdG8vc3BhY2VLaWxsUHJvdG9iBnByb3RvMw=="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SpaceKillProto.CSAuth), global::SpaceKillProto.CSAuth.Parser, new[]{ "Token", "RoomId", "RoomName", "BoardId" }, null, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  ///对用户身份合法性校验
  /// </summary>
  public sealed class CSAuth : pb::IMessage<CSAuth> {
    private static readonly pb::MessageParser<CSAuth> _parser = new pb::MessageParser<CSAuth>(() => new CSAuth());
    /// <summary>
    /// Holds input fields whose tags match none of the four known fields. It stays null until such
    /// a field is read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CSAuth> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SpaceKillProto.LoginReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CSAuth() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CSAuth(CSAuth other) : this() {
      token_ = other.token_;
      roomId_ = other.roomId_;
      roomName_ = other.roomName_;
      boardId_ = other.boardId_;
      // Unknown fields are cloned so that changes to the copy leave the original alone. The other
      // fields are immutable strings or an int, so plain assignment is enough.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CSAuth Clone() {
      return new CSAuth(this);
    }

    /// <summary>Field number for the "Token" field.</summary>
    public const int TokenFieldNumber = 1;
    private string token_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Token {
      get { return token_; }
      set {
        // A null value is rejected with an exception. The empty string is the unset value and is
        // what a new instance holds.
        token_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RoomId" field.</summary>
    public const int RoomIdFieldNumber = 2;
    private string roomId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string RoomId {
      get { return roomId_; }
      set {
        roomId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RoomName" field.</summary>
    public const int RoomNameFieldNumber = 3;
    private string roomName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string RoomName {
      get { return roomName_; }
      set {
        roomName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BoardId" field.</summary>
    public const int BoardIdFieldNumber = 4;
    private int boardId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BoardId {
      get { return boardId_; }
      set {
        boardId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CSAuth);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CSAuth other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Token != other.Token) return false;
      if (RoomId != other.RoomId) return false;
      if (RoomName != other.RoomName) return false;
      if (BoardId != other.BoardId) return false;
      // Two messages with equal values still differ if their unknown fields differ.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Fields at their default value are left out of the hash, which starts from 1.
      if (Token.Length != 0) hash ^= Token.GetHashCode();
      if (RoomId.Length != 0) hash ^= RoomId.GetHashCode();
      if (RoomName.Length != 0) hash ^= RoomName.GetHashCode();
      if (BoardId != 0) hash ^= BoardId.GetHashCode();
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
      if (Token.Length != 0) {
        // Each tag is the field number shifted left three bits, combined with the wire type. Token
        // is (1 << 3) | 2 = 10 for a length-delimited string; BoardId is (4 << 3) | 0 = 32 for a
        // varint.
        output.WriteRawTag(10);
        output.WriteString(Token);
      }
      if (RoomId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(RoomId);
      }
      if (RoomName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(RoomName);
      }
      if (BoardId != 0) {
        output.WriteRawTag(32);
        // Written as a varint, so a negative board ID takes ten bytes.
        output.WriteInt32(BoardId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Token.Length != 0) {
        // Every tag here fits in one byte, hence the 1 before each size. For example, a
        // five-character ASCII token adds 1 + 1 + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Token);
      }
      if (RoomId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RoomId);
      }
      if (RoomName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RoomName);
      }
      if (BoardId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BoardId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CSAuth other) {
      if (other == null) {
        return;
      }
      // Only non-default values from the other message overwrite this one, so an empty string or a
      // zero there never clears a field here.
      if (other.Token.Length != 0) {
        Token = other.Token;
      }
      if (other.RoomId.Length != 0) {
        RoomId = other.RoomId;
      }
      if (other.RoomName.Length != 0) {
        RoomName = other.RoomName;
      }
      if (other.BoardId != 0) {
        BoardId = other.BoardId;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. A repeated tag overwrites the
      // earlier value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are stored rather than dropped, so WriteTo writes them out again
            // after the known fields.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            Token = input.ReadString();
            break;
          }
          case 18: {
            RoomId = input.ReadString();
            break;
          }
          case 26: {
            RoomName = input.ReadString();
            break;
          }
          case 32: {
            BoardId = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
