using Newtonsoft.Json.Converters;

/// <summary>
/// Reads and writes a KeyValuePair as { "Key": ..., "Value": ... } for WKJsonHelper.FromJson:
/// Newtonsoft.Json's own KeyValuePairConverter under the name WolfKill gives it.
/// </summary>
internal class WKJsonKeyValuePairConverter : KeyValuePairConverter
{
}
