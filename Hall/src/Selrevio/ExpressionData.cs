/*
 * Defines JSON shapes for chat expressions and room data, and folds the three expression response
 * shapes into GeneralExpressionData through implicit conversions. The list extensions rely on
 * those conversions: each element is converted as it is added, so callers get a new list of the
 * common type. The room channel and room enter types are plain JSON mappings with no conversion.
 */
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace Selrevio
{
    public static class ExpressionDataExtend
    {
        /// <summary>
        /// The capacity matches the input count; a null list or null element throws, since the
        /// conversion reads the element's members.
        /// </summary>
        public static List<GeneralExpressionData> ToGeneralExpressionDataList(this List<ChatExpressionResponse> l)
        {
            var list = new List<GeneralExpressionData>(l.Count);
            foreach (var item in l)
                list.Add(item);
            return list;
        }

        public static List<GeneralExpressionData> ToGeneralExpressionDataList(this List<ChatFavoritesExpressionResponseV2> l)
        {
            var list = new List<GeneralExpressionData>(l.Count);
            foreach (var item in l)
                list.Add(item);
            return list;
        }
    }

    /// <summary>
    /// Common shape for all expression sources; it has no JsonProperty attributes, so it serializes
    /// with the property names as written.
    /// </summary>
    public class GeneralExpressionData
    {
        public int id { get; set; }
        public string img { get; set; }
        public string select_img { get; set; }
        public string black_img { get; set; }
        public string black_select_img { get; set; }
        public float ratio { get; set; }
        public int is_wheat { get; set; }
        public string title { get; set; }
        public int fee { get; set; }
        public int locked { get; set; }
        public string desc { get; set; }
        public int allSetFee { get; set; }
        public int charge { get; set; }
        public int expresson_type_id { get; set; }
    }

    /// <summary>
    /// Plain mapping whose JSON names match the property names.
    /// </summary>
    public class RoomChanelData
    {
        [JsonProperty("account")] public string account { get; set; }

        [JsonProperty("channel")] public string channel { get; set; }

        [JsonProperty("gotypeid")] public int gotypeid { get; set; }

        [JsonProperty("ifShowGift")] public bool ifShowGift { get; set; }
        [JsonProperty("live")] public int live { get; set; }
        [JsonProperty("to")] public string to { get; set; }

        [JsonProperty("type")] public int type { get; set; }

        [JsonProperty("version")] public int version { get; set; }

        [JsonProperty("from")] public string from { get; set; }
    }

    /// <summary>
    /// Plain mapping; fleetUids stays null when the JSON omits it.
    /// </summary>
    public class RoomEnterData
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        [JsonProperty("cid")]
        public int cid { get; set; }
        [JsonProperty("channel")]
        public string channel { get; set; }
        [JsonProperty("name")]
        public string name { get; set; }
        [JsonProperty("fleetUids")]
        public List<int> fleetUids { get; set; }
        [JsonProperty("live")]
        public int live { get; set; }
    }

    public class ChatFavoritesExpressionResponse
    {
        [JsonProperty("img")] public string img { get; set; }
        [JsonProperty("select_img")] public string select_img { get; set; }
        [JsonProperty("black_img")] public string black_img { get; set; }
        [JsonProperty("black_select_img")] public string black_select_img { get; set; }
        [JsonProperty("type_id")] public int type_id { get; set; }
        [JsonProperty("charge")] public int charge { get; set; }


        /// <summary>
        /// type_id becomes id and ratio is fixed at 1; title, fee, desc and allSetFee keep their
        /// defaults.
        /// </summary>
        public static implicit operator GeneralExpressionData(ChatFavoritesExpressionResponse v)
        {
            return new GeneralExpressionData
            {
                id = v.type_id,
                img = v.img,
                select_img = v.select_img,
                black_img = v.black_img,
                black_select_img = v.black_select_img,
                charge = v.charge,
                ratio = 1f,
                is_wheat = 0,
                locked = 0
            };
        }
    }

    public class ChatFavoritesExpressionResponseV2
    {
        [JsonProperty("id")] public int id { get; set; }
        [JsonProperty("uid")] public int uid { get; set; }
        [JsonProperty("sort")] public int sort { get; set; }
        [JsonProperty("url")] public string url { get; set; }
        [JsonProperty("ratio")] public string ratio { get; set; }
        [JsonProperty("update_time")] public string update_time { get; set; }
        [JsonProperty("create_time")] public string create_time { get; set; }
        [JsonProperty("check_dun")] public int check_dun { get; set; }
        [JsonProperty("top_time")] public int top_time { get; set; }


        /// <summary>
        /// Ratio arrives as a string: "1.5" gives 1.5, while null, empty or non-numeric text gives
        /// 1. The ratio is read with the invariant culture, so the device locale does not change it.
        /// </summary>
        public static implicit operator GeneralExpressionData(ChatFavoritesExpressionResponseV2 v)
        {
            // Only id and url carry over: the three extra image fields become empty strings rather
            // than null, charge is 0, and uid, sort, the time fields and check_dun are dropped.
            GeneralExpressionData data = new GeneralExpressionData();
            data.id = v.id;
            data.img = v.url;
            data.select_img = "";
            data.black_img = "";
            data.black_select_img = "";
            data.charge = 0;
            var tmpRatio = 1f;
            // AllowThousands also accepts group separators, so "1,234.5" gives 1234.5.
            if (!float.TryParse(v.ratio, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tmpRatio))
            {
                // TryParse sets the out value to 0 on failure, so the default of 1 must be written
                // again.
                tmpRatio = 1f;
            }

            data.ratio = tmpRatio;
            data.is_wheat = 0;
            data.locked = 0;
            return data;
        }
    }

    public class ChatExpressionResponse
    {
        [JsonProperty("id")] public int id { get; set; }

        [JsonProperty("url")] public string url { get; set; }

        [JsonProperty("ratio")] public float ratio { get; set; }

        [JsonProperty("is_wheat")] public int is_wheat { get; set; }

        [JsonProperty("title")] public string title { get; set; }

        [JsonProperty("fee")] public int fee { get; set; }

        [JsonProperty("locked")] public int locked { get; set; }

        [JsonProperty("desc")] public string desc { get; set; }

        [JsonProperty("allSetFee")] public int allSetFee { get; set; }

        [JsonProperty("charge")] public int charge { get; set; }


        /// <summary>
        /// Copies every field the response has, while the select and black image fields and
        /// expresson_type_id stay at their defaults.
        /// </summary>
        public static implicit operator GeneralExpressionData(ChatExpressionResponse v)
        {
            return new GeneralExpressionData
            {
                id = v.id,
                img = v.url,
                ratio = v.ratio,
                is_wheat = v.is_wheat,
                title = v.title,
                fee = v.fee,
                locked = v.locked,
                desc = v.desc,
                allSetFee = v.allSetFee,
                charge = v.charge
            };
        }
    }

    /// <summary>
    /// Same fields as ChatFavoritesExpressionResponse but with no conversion to
    /// GeneralExpressionData.
    /// </summary>
    public class ChatExpressionMenuResponse
    {
        [JsonProperty("img")] public string img { get; set; }
        [JsonProperty("select_img")] public string select_img { get; set; }
        [JsonProperty("black_img")] public string black_img { get; set; }
        [JsonProperty("black_select_img")] public string black_select_img { get; set; }
        [JsonProperty("type_id")] public int type_id { get; set; }
        [JsonProperty("charge")] public int charge { get; set; }
    }
}
