/*
 * Two message attachment types add JSON-mapped fields: audio duration as "dur", and image width
 * and height as "w" and "h".
 */
using UnityEngine;
using Newtonsoft.Json;

 public class WKNIMAudioAttachment : WKNIMMessageAttachment
    {
        [JsonProperty("dur")]
        public int Duration { get; set; }
    } 

    public class WKNIMImageAttachment : WKNIMMessageAttachment
    {
        [JsonProperty("w")]
        public int Width { get; set; }

        [JsonProperty("h")]
        public int Height { get; set; }
    }
