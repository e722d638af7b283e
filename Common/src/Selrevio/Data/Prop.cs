/*
 * Maps one entry of S_PlayerInfo.prop: an item record with id, type and giftType codes, display
 * text, image links, a count, prices and an untyped extra value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [Serializable]
    public class Prop {
        [JsonProperty("id")]
        public int id { get; set; }

        [JsonProperty("type")]
        public int type { get; set; }

        [JsonProperty("giftType")]
        public int giftType { get; set; }

        [JsonProperty("name")]
        public string name { get; set; }

        [JsonProperty("intro")]
        public string intro { get; set; }

        [JsonProperty("emojiUrl")]
        public string emojiUrl { get; set; }

        [JsonProperty("minEmojiUrl")]
        public string minEmojiUrl { get; set; }

        [JsonProperty("count")]
        public int count { get; set; }

        [JsonProperty("gold")]
        public int gold { get; set; }

        [JsonProperty("diamond")]
        public int diamond { get; set; }

        /// <summary>
        /// tickets is a double while gold and diamond are ints, so the JSON may carry fractional
        /// ticket amounts but only whole gold and diamond amounts.
        /// </summary>
        [JsonProperty("tickets")]
        public double tickets { get; set; }

        [JsonProperty("costType")]
        public int costType { get; set; }

        [JsonProperty("tips")]
        public List<string> tips { get; set; }

        /// <summary>
        /// Kept as a string; no date conversion happens in this class.
        /// </summary>
        [JsonProperty("expireTime")]
        public string expireTime { get; set; }

        [JsonProperty("charm")]
        public int charm { get; set; }

        /// <summary>
        /// Typed as object, so whatever shape arrives stays a raw Json.NET value.
        /// </summary>
        [JsonProperty("extra")]
        public object extra { get; set; }
        
    }
}
