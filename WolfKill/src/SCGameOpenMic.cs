/*
 * Implements a protobuf message with no declared fields. Every field read from the wire is kept in
 * _unknownFields, and that set alone drives equality, hashing, size, writing, cloning and merging.
 * MergeFrom(CodedInputStream) fills the set, and WriteTo and CalculateSize emit and measure it
 * again, so incoming bytes survive a read-write round trip. An instance that never read anything
 * serializes to zero bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
public sealed class SCGameOpenMic : pb::IMessage<SCGameOpenMic> {
  /// <summary>
  /// The shared parser creates a fresh SCGameOpenMic for each parse through this factory.
  /// </summary>
  private static readonly pb::MessageParser<SCGameOpenMic> _parser = new pb::MessageParser<SCGameOpenMic>(() => new SCGameOpenMic());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SCGameOpenMic> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Resolved by position in the GamePlayReflection message list, so that list's ordering must
    // match this type.
    get { return global::GamePlayReflection.Descriptor.MessageTypes[161]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCGameOpenMic() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCGameOpenMic(SCGameOpenMic other) : this() {
    // Copies the other message's unknown-field set through UnknownFieldSet.Clone, which is all the
    // state this type has.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SCGameOpenMic Clone() {
    return new SCGameOpenMic(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SCGameOpenMic);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SCGameOpenMic other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Static object.Equals treats two null sets as equal, so two messages that never saw unknown
    // fields compare equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the set's hash, so every message without unknown fields hashes to 1,
    // consistent with Equals.
    int hash = 1;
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
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SCGameOpenMic other) {
    // A null source is ignored rather than throwing.
    if (other == null) {
      return;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at end of input, which ends the loop. Because this type declares no field
    // numbers, each tag and its value go into the unknown set.
    while ((tag = input.ReadTag()) != 0) {
      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
    }
  }

}
#endregion
#endregion Designer generated code
