// Stand-in of fastJSON's JSON entry points: FillObject and custom type converters, handed on to
// Newtonsoft.Json. A "$type" entry names an object's class (a name mapped in Reflection, or a full
// type name); lists and objects in the text replace the ones the target held.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace fastJSON
{
    public delegate string Serialize(object data);

    public delegate object Deserialize(string data);

    public static class JSON
    {
        private static readonly Dictionary<Type, (Serialize write, Deserialize read)> sCustomTypes = new Dictionary<Type, (Serialize, Deserialize)>();

        public static void RegisterCustomType(Type type, Serialize serializer, Deserialize deserializer)
        {
            lock (sCustomTypes)
                sCustomTypes[type] = (serializer, deserializer);
        }

        /// <summary>
        /// Sets the members of input that the JSON object names, and returns input.
        /// </summary>
        public static object FillObject(object input, string json)
        {
            JsonConvert.PopulateObject(json, input, Settings());
            return input;
        }

        private static JsonSerializerSettings Settings()
        {
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                SerializationBinder = new MappedBinder(),
                ObjectCreationHandling = ObjectCreationHandling.Replace,
            };
            settings.Converters.Add(new CustomTypeConverter());
            return settings;
        }

        private sealed class MappedBinder : ISerializationBinder
        {
            public Type BindToType(string assemblyName, string typeName)
            {
                var type = Reflection.Instance.GetTypeFromName(typeName);
                if (type == null)
                    throw new JsonSerializationException("Unknown type " + typeName);
                return type;
            }

            public void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = null;
                typeName = serializedType.FullName;
            }
        }

        /// <summary>
        /// Reads and writes a registered type through its string converters.
        /// </summary>
        private sealed class CustomTypeConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                lock (sCustomTypes)
                    return sCustomTypes.ContainsKey(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                Deserialize read;
                lock (sCustomTypes)
                    read = sCustomTypes[objectType].read;
                return read(reader.Value?.ToString());
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                Serialize write;
                lock (sCustomTypes)
                    write = sCustomTypes[value.GetType()].write;
                writer.WriteValue(write(value));
            }
        }
    }
}
