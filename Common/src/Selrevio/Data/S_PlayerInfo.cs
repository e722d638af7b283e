/*
 * Maps one player entry from WolfGameData.playerList, holding the player's profile, state,
 * currencies and inventory. Nested keys bind to typed classes such as TaskList, Pos, DdAuth, Prop,
 * ExpActivity and WearSkinInfo, while properties declared as object or List<object> keep raw
 * Json.NET values. Any key missing from the payload leaves its property at the default of zero,
 * false or null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Data {
    [Serializable]
    public class S_PlayerInfo
    {
        [JsonProperty("pId")]
        public int pId { get; set; }
        
        [JsonProperty("pName")] 
        public string pName { get; set; }
        
        [JsonProperty("pSign")] 
        public int pSign { get; set; }
        
        [JsonProperty("hide")] 
        public int hide { get; set; }
        
        [JsonProperty("headImg")] 
        public string headImg { get; set; }
        
        [JsonProperty("group")] 
        public int group { get; set; }
        
        [JsonProperty("pro")] 
        public object pro { get; set; }
        
        [JsonProperty("isCreate")] 
        public bool isCreate { get; set; }
        
        [JsonProperty("isLive")] 
        public bool isLive { get; set; }
        
        /// <summary>
        /// TaskList declares no members, so any task contents sent under this key are discarded.
        /// </summary>
        [JsonProperty("taskList")] 
        public TaskList taskList { get; set; }
        
        /// <summary>
        /// Unlike BoatInfo.pos this is typed, so the JSON must fit Pos, with dir and pos as integer
        /// arrays and ts as a number.
        /// </summary>
        [JsonProperty("pos")] 
        public Pos pos { get; set; }
        
        [JsonProperty("musterNum")] 
        public int musterNum { get; set; }
        
        [JsonProperty("refreshTaskAt")] 
        public int refreshTaskAt { get; set; }
        
        /// <summary>
        /// Each element stays a raw Json.NET value; the list keeps its element count, but no buff
        /// shape is checked.
        /// </summary>
        [JsonProperty("buffs")] 
        public List<object> buffs { get; set; }
        
        [JsonProperty("sex")] 
        public int sex { get; set; }
        
        [JsonProperty("online")] 
        public bool online { get; set; }
        
        /// <summary>
        /// DdAuth has no members, so only whether this key held an object or was null or missing
        /// survives deserialization.
        /// </summary>
        [JsonProperty("ddAuth")] 
        public DdAuth ddAuth { get; set; }
        
        [JsonProperty("modelId")] 
        public int modelId { get; set; }
        
        [JsonProperty("deathType")] 
        public int deathType { get; set; }
        
        /// <summary>
        /// A null or missing key leaves this list null rather than empty, so callers check it
        /// before iterating.
        /// </summary>
        [JsonProperty("prop")] 
        public List<Prop> prop { get; set; }
        
        /// <summary>
        /// A double, as in Prop, while the other currency counts in this class are ints.
        /// </summary>
        [JsonProperty("tickets")] 
        public double tickets { get; set; }
        
        [JsonProperty("diamondNumber")] 
        public int diamondNumber { get; set; }
        
        [JsonProperty("goldNumber")] 
        public int goldNumber { get; set; }
        
        [JsonProperty("invisibility")] 
        public object invisibility { get; set; }
        
        [JsonProperty("userWheat")] 
        public string userWheat { get; set; }
        
        [JsonProperty("userSpineWheat")] 
        public string userSpineWheat { get; set; }
        
        [JsonProperty("dreamGiftSkillGranter")] 
        public int dreamGiftSkillGranter { get; set; }
        
        [JsonProperty("leadTask")] 
        public bool leadTask { get; set; }
        
        [JsonProperty("isWatcher")] 
        public bool isWatcher { get; set; }
        
        [JsonProperty("skinChipNumber")] 
        public int skinChipNumber { get; set; }
        
        [JsonProperty("expActivity")] 
        public ExpActivity expActivity { get; set; }
        
        [JsonProperty("followTo")] 
        public int followTo { get; set; }
        
        [JsonProperty("ghostFollowTo")] 
        public int ghostFollowTo { get; set; }
        
        [JsonProperty("roomManager")] 
        public bool roomManager { get; set; }
        
        [JsonProperty("purpleDiamond")] 
        public int purpleDiamond { get; set; }
        
        [JsonProperty("syncRobOpen")] 
        public int syncRobOpen { get; set; }
        
        [JsonProperty("teamInfo")] 
        public object teamInfo { get; set; }
        
        [JsonProperty("rougeLikeWindowRemainSeconds")] 
        public int rougeLikeWindowRemainSeconds { get; set; }
        
        /// <summary>
        /// Typed as WearSkinInfo, while wearPetInfo below stays an untyped object.
        /// </summary>
        [JsonProperty("wearSkinInfo")] 
        public WearSkinInfo wearSkinInfo { get; set; }
        
        [JsonProperty("wearPetInfo")] 
        public object wearPetInfo { get; set; }
        
        /// <summary>
        /// Typed as object, so it holds whatever Json.NET produced, such as a boxed number or a
        /// token, with no conversion.
        /// </summary>
        [JsonProperty("hp")] 
        public object hp { get; set; }
        
        [JsonProperty("battleGroup")] 
        public int battleGroup { get; set; }
    }
}
