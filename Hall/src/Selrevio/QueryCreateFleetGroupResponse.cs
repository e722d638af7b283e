/*
 * Maps a JSON response listing team types. CreatableTeamInfoResponse holds a groupid and a list of
 * CreatableTeameDatum, each with a typeid, a title and an Infos object. Infos pairs an id field
 * with a matching option list (areaid with areas, levelid with levels, tagid with tags, bgid with
 * bgs), adds text and flag fields, and nests a WelcomeFleet with its own Price list.
 * WelcomeFleetPayInfo is a separate flat shape with a single int price.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrevio
{
    public class Area
    {
        [JsonProperty("id")]
        public int id { get; set; }
        [JsonProperty("value")]
        public string value { get; set; }
    }

    public class Bg
    {
        [JsonProperty("id")]
        public int id { get; set; }
        [JsonProperty("title")]
        public string title { get; set; }
        [JsonProperty("icon")]
        public string icon { get; set; }
    }

    public class CreatableTeameDatum
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        [JsonProperty("title")]
        public string title { get; set; }
        [JsonProperty("infos")]
        public Infos infos { get; set; }
    }
    public class Infos
    {
        [JsonProperty("create_title")]
        public string create_title { get; set; }
        [JsonProperty("area_title")]
        public string area_title { get; set; }
        /// <summary>
        /// areaid, levelid, tagid and bgid are plain ints, and nothing here checks that they match
        /// an id in the paired list.
        /// </summary>
        [JsonProperty("areaid")]
        public int areaid { get; set; }
        [JsonProperty("areas")]
        public List<Area> areas { get; set; }
        [JsonProperty("levelid")]
        public int levelid { get; set; }
        [JsonProperty("levels")]
        public List<Level> levels { get; set; }
        [JsonProperty("tagid")]
        public int tagid { get; set; }
        [JsonProperty("tags")]
        public List<Tag> tags { get; set; }
        [JsonProperty("bgid")]
        public int bgid { get; set; }
        [JsonProperty("bgs")]
        public List<Bg> bgs { get; set; }
        [JsonProperty("desc")]
        public string desc { get; set; }
        [JsonProperty("live")]
        public int live { get; set; }
        [JsonProperty("newrec")]
        public int newrec { get; set; }
        /// <summary>
        /// solo_fleet and gameType are int?, unlike the other int fields. A JSON null leaves them
        /// null instead of throwing, and an absent key leaves them null instead of 0.
        /// </summary>
        [JsonProperty("solo_fleet")]
        public int? solo_fleet { get; set; }
        [JsonProperty("gameType")]
        public int? gameType { get; set; }
        /// <summary>
        /// This PascalCase property is bound to the snake_case key welcome_fleet. The attribute,
        /// not the name, drives the mapping, as it does throughout WelcomeFleet, Price and
        /// WelcomeFleetPayInfo.
        /// </summary>
        [JsonProperty("welcome_fleet")]
        public WelcomeFleet WelcomeFleet { get; set; }
    }
    public class WelcomeFleet
    {
        [JsonProperty("can_create")]
        public bool CanCreate { get; set; }
        /// <summary>
        /// Price here is a list of Price objects, while WelcomeFleetPayInfo.Price is a single int;
        /// sharing a name does not mean sharing a shape.
        /// </summary>
        [JsonProperty("price")]
        public List<Price> Price { get; set; }
        [JsonProperty("desc")]
        public string Desc { get; set; }
        [JsonProperty("free_num")]
        public int FreeNum { get; set; }
    }
    public class Price
    {
        [JsonProperty("mode")]
        public int Mode { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("value")]
        public int Value { get; set; }
    }
    public class WelcomeFleetPayInfo
    {
        [JsonProperty("payType")]
        public int PayType { get; set; }
        [JsonProperty("price")]
        public int Price { get; set; }
        [JsonProperty("payTypeStr")]
        public string PayTypeStr { get; set; }
    }
    public class Level
    {
        [JsonProperty("id")]
        public int id { get; set; }
        [JsonProperty("value")]
        public string value { get; set; }
        /// <summary>
        /// Level carries a fleetnum alongside id and value, unlike Area and Tag, which carry only
        /// id and value.
        /// </summary>
        [JsonProperty("fleetnum")]
        public int fleetnum { get; set; }
    }
    public class CreatableTeamInfoResponse
    {
        [JsonProperty("groupid")]
        public int groupid { get; set; }
        [JsonProperty("data")]
        public List<CreatableTeameDatum> data { get; set; }
    }

    public class Tag
    {
        [JsonProperty("id")]
        public int id { get; set; }
        [JsonProperty("value")]
        public string value { get; set; }
    }
}
