/*
 * Payloads of audio callbacks. VolumeData and ReportVolumeData carry vol and vad readings, with
 * VolumeData adding pitch, bpm and wpm. LocalMuteData holds an old and new state pair, and
 * RemoteMuteData a uid with a muted flag. They use public fields, which Json.NET reads and writes
 * the same way as properties.
 */
namespace Selrevio.Proto
{
    using global::System.Collections.Generic;
    using Newtonsoft.Json;
 
    public class VolumeData
    {
        [JsonProperty("vol")]
        public int vol;
        
        [JsonProperty("vad")]
        public int vad;
        
        /// <summary>
        /// double is the only non-integer reading, so a fractional pitch keeps its decimals.
        /// </summary>
        [JsonProperty("pitch")]
        public double pitch;
        
        [JsonProperty("bpm")]
        public int bpm;
        
        [JsonProperty("wpm")]
        public int wpm;
    }

    public class ReportVolumeData
    {
        [JsonProperty("vol")]
        public int vol;
        
        [JsonProperty("vad")]
        public int vad;
    }

    public class LocalMuteData
    {
        [JsonProperty("oldState")]
        public uint oldState;
        
        [JsonProperty("newState")]
        public uint newState;
    }

    public class RemoteMuteData
    {
        [JsonProperty("uid")]
        public uint uid;
        
        [JsonProperty("muted")]
        public bool muted;
    }
}
