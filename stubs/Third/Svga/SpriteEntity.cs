// Stand-in of the SVGA library's SpriteEntity message (SVGA file format), parsed with Google.Protobuf.
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace Svga
{
    /// <summary>
    /// One SVGA sprite: the key of its image (field 1) and its state in each frame (field 2).
    /// </summary>
    public sealed class SpriteEntity : IMessage<SpriteEntity>
    {
        public static MessageParser<SpriteEntity> Parser { get; } = new MessageParser<SpriteEntity>(() => new SpriteEntity());

        private static readonly FieldCodec<FrameEntity> FramesCodec = FieldCodec.ForMessage(18, FrameEntity.Parser);

        public string ImageKey { get; set; } = "";
        public RepeatedField<FrameEntity> Frames { get; } = new RepeatedField<FrameEntity>();

        /// <summary>
        /// Gives null, whereas a generated protobuf message returns its descriptor, so field
        /// reflection has nothing to read.
        /// </summary>
        MessageDescriptor IMessage.Descriptor => null;

        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10: ImageKey = input.ReadString(); break;
                    case 18: Frames.AddEntriesFrom(input, FramesCodec); break;
                    // Unknown fields are lost, not kept as generated code keeps them.
                    default: input.SkipLastField(); break;
                }
            }
        }

        public void MergeFrom(SpriteEntity message)
        {
            if (message == null)
                return;
            if (message.ImageKey.Length != 0) ImageKey = message.ImageKey;
            Frames.Add(message.Frames);
        }

        public void WriteTo(CodedOutputStream output)
        {
            if (ImageKey.Length != 0) { output.WriteRawTag(10); output.WriteString(ImageKey); }
            Frames.WriteTo(output, FramesCodec);
        }

        public int CalculateSize() =>
            (ImageKey.Length != 0 ? 1 + CodedOutputStream.ComputeStringSize(ImageKey) : 0) + Frames.CalculateSize(FramesCodec);

        public SpriteEntity Clone() => Parser.ParseFrom(this.ToByteArray());

        public bool Equals(SpriteEntity other) => other != null && this.ToByteString().Equals(other.ToByteString());
    }
}
