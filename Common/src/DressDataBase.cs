using System.Reflection;
using Newtonsoft.Json;

/// <summary>
/// Base of the dressing server's requests and replies, each a DressDataBase of itself: ToJson
/// writes one and FromJson reads one. Get(id) looks up a row of a table class T through T's own
/// static Get(int), and gives null when T has none or the row is missing.
/// </summary>
public class DressDataBase<T>
{
    public static T FromJson(string json)
    {
        return JsonConvert.DeserializeObject<T>(json);
    }

    public string ToJson()
    {
        return JsonConvert.SerializeObject(this);
    }

    public static T Get(int id)
    {
        MethodInfo get = typeof(T).GetMethod("Get", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(int) }, null);
        if (get == null || !typeof(T).IsAssignableFrom(get.ReturnType))
        {
            return default(T);
        }
        return (T)get.Invoke(null, new object[] { id });
    }
}
