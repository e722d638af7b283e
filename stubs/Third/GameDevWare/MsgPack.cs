// Stand-in of GameDevWare's MsgPack serializer: writes an object's public members as a MessagePack
// map (by member name, as GameDevWare does), handing on to the MessagePack package.
using System.IO;
using MessagePack;
using MessagePack.Resolvers;

namespace GameDevWare.Serialization
{
    public static class MsgPack
    {
        public static void Serialize(object value, Stream output)
        {
            MessagePackSerializer.Serialize(value?.GetType() ?? typeof(object), output, value, ContractlessStandardResolver.Options);
        }
    }
}
