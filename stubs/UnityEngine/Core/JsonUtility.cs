using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The engine's JSON writer: an object's public fields, by name.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }
    }
}
