// Stand-in of the SVGA library's Transform message (SVGA file format), parsed with Google.Protobuf.
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Svga
{
    /// <summary>
    /// A sprite's 2D affine transform in a frame: a, b, c, d, tx, ty (fields 1 to 6).
    /// </summary>
    public sealed class Transform : IMessage<Transform>
    {
        public static MessageParser<Transform> Parser { get; } = new MessageParser<Transform>(() => new Transform());

        public float A { get; set; }
        public float B { get; set; }
        public float C { get; set; }
        public float D { get; set; }
        public float Tx { get; set; }
        public float Ty { get; set; }

        MessageDescriptor IMessage.Descriptor => null;

        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 13: A = input.ReadFloat(); break;
                    case 21: B = input.ReadFloat(); break;
                    case 29: C = input.ReadFloat(); break;
                    case 37: D = input.ReadFloat(); break;
                    case 45: Tx = input.ReadFloat(); break;
                    case 53: Ty = input.ReadFloat(); break;
                    default: input.SkipLastField(); break;
                }
            }
        }

        public void MergeFrom(Transform message)
        {
            if (message == null)
                return;
            // Copies all six values, zeros included, so a zero in message overwrites a value
            // already set; generated protobuf merging copies only non-zero floats.
            A = message.A; B = message.B; C = message.C; D = message.D; Tx = message.Tx; Ty = message.Ty;
        }

        public void WriteTo(CodedOutputStream output)
        {
            float[] values = { A, B, C, D, Tx, Ty };
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] == 0)
                    continue;
                output.WriteRawTag((byte)(((i + 1) << 3) | 5));
                output.WriteFloat(values[i]);
            }
        }

        public int CalculateSize()
        {
            int size = 0;
            foreach (float v in new[] { A, B, C, D, Tx, Ty })
                size += v != 0 ? 5 : 0;
            return size;
        }

        public Transform Clone() => Parser.ParseFrom(this.ToByteArray());

        /// <summary>
        /// Equals(object) and GetHashCode stay reference-based, unlike generated messages.
        /// </summary>
        public bool Equals(Transform other) => other != null && this.ToByteString().Equals(other.ToByteString());
    }
}
