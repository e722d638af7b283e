/*
 * Declares two message shapes: C_BaseData holds MID, a long UID and roomId, while S_BaseData maps
 * UID, MID, Code, Desc and an untyped Data payload from JSON.
 */
using Newtonsoft.Json;

namespace Selrevio.Mgr
{
    public class C_BaseData
    {
        public int MID { get; set; }
        public long UID { get; set; }
        public string roomId { get; set; }
    }
    public class S_BaseData
    {
        [JsonProperty("UID")]
        public int UID { get; set; }

        [JsonProperty("MID")]
        public int MID { get; set; }

        [JsonProperty("Code")]
        public int Code { get; set; }

        [JsonProperty("Desc")]
        public string Desc { get; set; }

        /// <summary>
        /// Receives whatever JSON token arrives, so callers must convert it themselves.
        /// </summary>
        [JsonProperty("Data")]
        public object Data { get; set; }
    }
}
