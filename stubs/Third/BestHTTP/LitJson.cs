// Stand-in of the copy of LitJson that Best HTTP bundles (BestHTTP.JSON.LitJson): hands on to the
// LitJson package, which that copy is taken from.
namespace BestHTTP.JSON.LitJson
{
    public static class JsonMapper
    {
        public static global::LitJson.JsonData ToObject(string json) => global::LitJson.JsonMapper.ToObject(json);
    }
}
