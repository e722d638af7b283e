// Stand-in of the SVGA library's MovieEntity message (SVGA file format), parsed with Google.Protobuf.
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace Svga
{
    /// <summary>
    /// An SVGA animation as its file holds it once inflated: a protobuf message with the canvas
    /// (params, field 2), the images by key (field 3), the sprites (field 4) and the audio entries
    /// (field 5, kept as they were read). Fields the players do not read are skipped when parsing.
    /// </summary>
    public sealed class MovieEntity : IMessage<MovieEntity>
    {
        public static MessageParser<MovieEntity> Parser { get; } = new MessageParser<MovieEntity>(() => new MovieEntity());

        private static readonly MapField<string, ByteString>.Codec ImagesCodec =
            new MapField<string, ByteString>.Codec(FieldCodec.ForString(10, ""), FieldCodec.ForBytes(18, ByteString.Empty), 26);
        private static readonly FieldCodec<SpriteEntity> SpritesCodec = FieldCodec.ForMessage(34, SpriteEntity.Parser);
        private static readonly FieldCodec<ByteString> AudiosCodec = FieldCodec.ForBytes(42);

        public MovieParams Params { get; set; }
        public MapField<string, ByteString> Images { get; } = new MapField<string, ByteString>();
        public RepeatedField<SpriteEntity> Sprites { get; } = new RepeatedField<SpriteEntity>();
        public RepeatedField<ByteString> Audios { get; } = new RepeatedField<ByteString>();

        MessageDescriptor IMessage.Descriptor => null;

        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 18:
                        Params ??= new MovieParams();
                        input.ReadMessage(Params);
                        break;
                    case 26:
                        Images.AddEntriesFrom(input, ImagesCodec);
                        break;
                    case 34:
                        Sprites.AddEntriesFrom(input, SpritesCodec);
                        break;
                    case 42:
                        Audios.AddEntriesFrom(input, AudiosCodec);
                        break;
                    default:
                        // Skipped fields are not kept, so WriteTo leaves them out; generated
                        // protobuf code stores them and writes them back.
                        input.SkipLastField();
                        break;
                }
            }
        }

        public void MergeFrom(MovieEntity message)
        {
            if (message == null)
                return;
            if (message.Params != null)
                (Params ??= new MovieParams()).MergeFrom(message.Params);
            Images.MergeFrom(message.Images);
            Sprites.Add(message.Sprites);
            Audios.Add(message.Audios);
        }

        public void WriteTo(CodedOutputStream output)
        {
            if (Params != null)
            {
                output.WriteRawTag(18);
                output.WriteMessage(Params);
            }
            Images.WriteTo(output, ImagesCodec);
            Sprites.WriteTo(output, SpritesCodec);
            Audios.WriteTo(output, AudiosCodec);
        }

        public int CalculateSize()
        {
            int size = Params != null ? 1 + CodedOutputStream.ComputeMessageSize(Params) : 0;
            return size + Images.CalculateSize(ImagesCodec) + Sprites.CalculateSize(SpritesCodec)
                + Audios.CalculateSize(AudiosCodec);
        }

        public MovieEntity Clone() => Parser.ParseFrom(this.ToByteArray());

        /// <summary>
        /// Compares serialized bytes, and maps write in insertion order, so two movies holding the
        /// same images added in a different order compare unequal; generated messages compare maps
        /// by content. Equals(object) and GetHashCode stay reference-based.
        /// </summary>
        public bool Equals(MovieEntity other) => other != null && this.ToByteString().Equals(other.ToByteString());
    }
}
