// Stand-in of the SVGA library's FrameEntity message (SVGA file format), parsed with Google.Protobuf.
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Svga
{
    /// <summary>
    /// A sprite's state in one frame: alpha (field 1), 2D transform (field 3) and clip path
    /// (field 4).
    /// </summary>
    public sealed class FrameEntity : IMessage<FrameEntity>
    {
        public static MessageParser<FrameEntity> Parser { get; } = new MessageParser<FrameEntity>(() => new FrameEntity());

        public float Alpha { get; set; }
        public Transform Transform { get; set; }
        public string ClipPath { get; set; } = "";

        /// <summary>
        /// Gives null, whereas a generated protobuf message returns its MessageDescriptor, so
        /// nothing that reflects over fields can read this type.
        /// </summary>
        MessageDescriptor IMessage.Descriptor => null;

        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 13: Alpha = input.ReadFloat(); break;
                    case 26:
                        Transform ??= new Transform();
                        input.ReadMessage(Transform);
                        break;
                    case 34: ClipPath = input.ReadString(); break;
                    // Unknown fields are dropped, unlike generated protobuf code, which keeps them
                    // and writes them back out.
                    default: input.SkipLastField(); break;
                }
            }
        }

        public void MergeFrom(FrameEntity message)
        {
            if (message == null)
                return;
            if (message.Alpha != 0) Alpha = message.Alpha;
            if (message.Transform != null) (Transform ??= new Transform()).MergeFrom(message.Transform);
            if (message.ClipPath.Length != 0) ClipPath = message.ClipPath;
        }

        public void WriteTo(CodedOutputStream output)
        {
            if (Alpha != 0) { output.WriteRawTag(13); output.WriteFloat(Alpha); }
            if (Transform != null) { output.WriteRawTag(26); output.WriteMessage(Transform); }
            if (ClipPath.Length != 0) { output.WriteRawTag(34); output.WriteString(ClipPath); }
        }

        public int CalculateSize() =>
            (Alpha != 0 ? 5 : 0) + (Transform != null ? 1 + CodedOutputStream.ComputeMessageSize(Transform) : 0)
            + (ClipPath.Length != 0 ? 1 + CodedOutputStream.ComputeStringSize(ClipPath) : 0);

        public FrameEntity Clone() => Parser.ParseFrom(this.ToByteArray());

        public bool Equals(FrameEntity other) => other != null && this.ToByteString().Equals(other.ToByteString());
    }
}
