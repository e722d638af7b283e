/*
 * Wraps Newtonsoft.Json with shared settings that drop null values and register WKJExtConverter.
 * WKJsonExtension is a dictionary-backed object that travels in JSON as a string of JSON text. The
 * converter writes it with Serialize and reads it back by parsing that string into a token and
 * then a dictionary. Deserialize and FromJson swallow parse errors and return default or null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal class WKJExtConverter : JsonConverter
{
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        // Null, or any value that is not a WKJsonExtension, is written as JSON null.
        WKJsonExtension json = (value as WKJsonExtension);
        if (json == null)
        {
            writer.WriteNull();
            return;
        }
        var raw = json.Serialize();
        // The dictionary is written as one JSON string holding escaped JSON, not as a nested
        // object. An empty dictionary gives a null string here.
        writer.WriteValue(raw);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        
        if(reader.Value == null)
        return null;

        // reader.Value holds the string token's text. Non-empty text is parsed as JSON, and an
        // empty string yields null.
        string raw = reader.Value.ToString();
        if (!string.IsNullOrEmpty(raw))
        {
            return new WKJsonExtension(JToken.Parse(raw));
        }
        
        return null;
    }

    public override bool CanConvert(Type objectType)
    {
        return (objectType == typeof(WKJsonExtension));
    }
}

public class WKJsonExtension
{
    /// <summary>
    /// Can be null when built from a token whose text fails to deserialize, because Deserialize
    /// then returns default.
    /// </summary>
    private Dictionary<string, System.Object> _dictionary;

    public string Value { get { return Serialize(); } }

    public WKJsonExtension()
    {
        _dictionary = new Dictionary<string, System.Object>();
    }

    public WKJsonExtension(Dictionary<string, System.Object> dic)
    {
        // Keeps the caller's dictionary instance, so AddItem also changes the caller's dictionary.
        _dictionary = dic;
    }

    public WKJsonExtension(JToken token)
    {
        var raw = token.ToString();
        _dictionary = WKJsonParser.Deserialize<Dictionary<string, System.Object>>(raw);
    }

    public static WKJsonExtension createFromString(String json)
    {
        Dictionary<string, System.Object> dict = WKJsonParser.Deserialize<Dictionary<string, System.Object>>(json);
        if (dict != null)
        {
            return new WKJsonExtension(dict);
        }
        return null;
    }

    public void AddItem(string key, System.Object value)
    {
        // An existing key is overwritten, not duplicated.
        _dictionary[key] = value;
    }

    public string Serialize()
    {
        // A null or empty dictionary serializes to null rather than "{}".
        if (_dictionary != null && _dictionary.Count > 0)
        {
            return WKJsonParser.Serialize(_dictionary, false);
        }
        return null;
    }
}

public class WKJsonParser
{
    public static T Deserialize<T>(string json)
    {
        try
        {
            // Null or empty input skips parsing and returns default(T).
            if (!string.IsNullOrEmpty(json))
            {
                JsonSerializerSettings setting = new JsonSerializerSettings();
                setting.NullValueHandling = NullValueHandling.Ignore;
                setting.Converters.Add(new WKJExtConverter());
                return JsonConvert.DeserializeObject<T>(json, setting);
            }
        }
        catch (JsonException)
        {
        }
        catch (System.Exception)
        {
        }

        return default(T);
    }
    
    public static IDictionary<string, object> FromJson(string json)
    {
        try
        {
            JsonSerializerSettings setting = new JsonSerializerSettings();
            setting.NullValueHandling = NullValueHandling.Ignore;
            setting.Converters.Add(new WKJExtConverter());
            setting.Converters.Add(new WKJsonKeyValuePairConverter());
            // Does not check for empty input. Any exception, from bad or null text, ends in the
            // catches and returns null.
            return JsonConvert.DeserializeObject<IDictionary<string, object>>(json, setting);
        }
        catch (JsonException)
        {
        }
        catch (System.Exception)
        {
        }

        return null;
    }
    
    public static System.Object Deserialize(string json)
    {
        return WKJsonParser.Deserialize<Object>(json);
    }

    public static System.Object DeserializeObject(string json)
    {
        return WKJsonParser.Deserialize(json);
    }

    public static T DeserializeAnonymousType<T>(string value, T anonymousType)
    {
        // Uses no custom settings or converters and has no catch, so errors reach the caller.
        return JsonConvert.DeserializeAnonymousType(value, anonymousType);
    }

    public static string Serialize(System.Object obj, bool ignoreDefaultValue = false)
    {
        if (obj != null)
        {
            JsonSerializerSettings setting = new JsonSerializerSettings();
            setting.NullValueHandling = NullValueHandling.Ignore;
            // When set, members equal to their type's default are left out as well as nulls.
            if (ignoreDefaultValue) setting.DefaultValueHandling = DefaultValueHandling.Ignore;
            setting.Converters.Add(new WKJExtConverter());
            return JsonConvert.SerializeObject(obj, Formatting.None, setting);
        }

        // A null object gives an empty string, not "null".
        return string.Empty;
    }

    public static string SerializeWithIndented(object obj)
    {
        JsonSerializerSettings setting = new JsonSerializerSettings();
        setting.NullValueHandling = NullValueHandling.Ignore;
        setting.Converters.Add(new WKJExtConverter());
        // No null check: a null obj serializes to the text "null".
        return JsonConvert.SerializeObject(obj, Formatting.Indented, setting);
    }
    
    public static string ToJson(IDictionary<string, object> bag)
    {
        return WKJsonParser.Serialize(bag);
    }
}
