// Stand-in of the SVGA library's MovieParams message (SVGA file format), parsed with Google.Protobuf.
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Svga
{
    /// <summary>
    /// An SVGA movie's canvas: view box width (field 1) and height (field 2), frame count
    /// (field 4).
    /// </summary>
    public sealed class MovieParams : IMessage<MovieParams>
    {
        public static MessageParser<MovieParams> Parser { get; } = new MessageParser<MovieParams>(() => new MovieParams());

        public float ViewBoxWidth { get; set; }
        public float ViewBoxHeight { get; set; }
        public int Frames { get; set; }

        MessageDescriptor IMessage.Descriptor => null;

        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 13: ViewBoxWidth = input.ReadFloat(); break;
                    case 21: ViewBoxHeight = input.ReadFloat(); break;
                    case 32: Frames = input.ReadInt32(); break;
                    // Drops unknown fields, which generated protobuf code would keep and write
                    // back.
                    default: input.SkipLastField(); break;
                }
            }
        }

        public void MergeFrom(MovieParams message)
        {
            if (message == null)
                return;
            if (message.ViewBoxWidth != 0) ViewBoxWidth = message.ViewBoxWidth;
            if (message.ViewBoxHeight != 0) ViewBoxHeight = message.ViewBoxHeight;
            if (message.Frames != 0) Frames = message.Frames;
        }

        public void WriteTo(CodedOutputStream output)
        {
            if (ViewBoxWidth != 0) { output.WriteRawTag(13); output.WriteFloat(ViewBoxWidth); }
            if (ViewBoxHeight != 0) { output.WriteRawTag(21); output.WriteFloat(ViewBoxHeight); }
            if (Frames != 0) { output.WriteRawTag(32); output.WriteInt32(Frames); }
        }

        public int CalculateSize() =>
            (ViewBoxWidth != 0 ? 5 : 0) + (ViewBoxHeight != 0 ? 5 : 0) + (Frames != 0 ? 1 + CodedOutputStream.ComputeInt32Size(Frames) : 0);

        public MovieParams Clone() => Parser.ParseFrom(this.ToByteArray());

        /// <summary>
        /// Only this typed overload compares content; Equals(object) and GetHashCode are left to
        /// object, unlike generated protobuf messages, which override both.
        /// </summary>
        public bool Equals(MovieParams other) => other != null && this.ToByteString().Equals(other.ToByteString());
    }
}
