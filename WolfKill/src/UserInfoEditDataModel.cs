/*
 * Newtonsoft.Json models for user profile data. UserHomePageData is a flat profile with counts,
 * share text and a URL host; UserInfoEditData holds editable fields and nests lists of Photo,
 * ProfessionList, Glamour and Tag items plus one LabelData. Birth date comes as separate year,
 * month and day ints beside age.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Keys absent from the JSON leave ints at 0 and strings and lists at null, so a 0 count cannot be
/// told apart from a missing one.
/// </summary>
public class UserHomePageData {
    /// <summary>
    /// A plain list of image strings, unlike UserInfoEditData.photo, which holds Photo objects with
    /// an id and state.
    /// </summary>
    [JsonProperty("image_photo")]
    public List<string> image_photo { get; set; }

    [JsonProperty("user_photo")]
    public string user_photo { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("nick_name")]
    public string nick_name { get; set; }

    /// <summary>
    /// ctime is kept as a string, so any date parsing is left to the caller.
    /// </summary>
    [JsonProperty("ctime")]
    public string ctime { get; set; }

    [JsonProperty("city")]
    public string city { get; set; }

    [JsonProperty("speech")]
    public string speech { get; set; }

    /// <summary>
    /// The property name follows the JSON key speech_durtion exactly; changing the key string would
    /// stop this value from binding.
    /// </summary>
    [JsonProperty("speech_durtion")]
    public int speech_durtion { get; set; }

    [JsonProperty("vip_level")]
    public int vip_level { get; set; }

    [JsonProperty("vip_icon")]
    public string vip_icon { get; set; }

    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("is_captain")]
    public int is_captain { get; set; }

    [JsonProperty("is_uid")]
    public int is_uid { get; set; }

    [JsonProperty("concern")]
    public int concern { get; set; }

    [JsonProperty("is_apply_desc")]
    public int is_apply_desc { get; set; }

    [JsonProperty("desc")]
    public string desc { get; set; }

    [JsonProperty("fans_num")]
    public int fans_num { get; set; }

    [JsonProperty("like_num")]
    public int like_num { get; set; }

    [JsonProperty("share_title")]
    public string share_title { get; set; }

    [JsonProperty("share_desc")]
    public string share_desc { get; set; }

    [JsonProperty("bg_img")]
    public string bg_img { get; set; }

    [JsonProperty("logo_img")]
    public string logo_img { get; set; }

    [JsonProperty("app_name")]
    public string app_name { get; set; }
    
    [JsonProperty("url_host")]
    public string url_host { get; set; }

    [JsonProperty("msg")]
    public string msg { get; set; }
}

public class Glamour {
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    /// <summary>
    /// selected is an int, not a bool, so callers compare it numerically.
    /// </summary>
    [JsonProperty("selected")]
    public int selected { get; set; }
}

public class LabelData {
    [JsonProperty("label_num")]
    public int label_num { get; set; }

    [JsonProperty("label_total_num")]
    public int label_total_num { get; set; }

    [JsonProperty("is_true")]
    public int is_true { get; set; }
}

public class ProfessionList {
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }
}

public class Tag {
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("selected")]
    public int selected { get; set; }
}

public class Photo {
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("image")]
    public string image { get; set; }

    [JsonProperty("state")]
    public int state { get; set; }
}

/// <summary>
/// List properties stay null when their key is missing, so loops over photo, professionList,
/// glamour or tags need a null check.
/// </summary>
public class UserInfoEditData {
    [JsonProperty("teacher")]
    public int teacher { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }
    
    [JsonProperty("video")]
    public string video { get; set; }
    
    [JsonProperty("video_check")]
    public int video_check { get; set; }

    [JsonProperty("photo")]
    public List<Photo> photo { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    /// <summary>
    /// year, month and day are separate ints and are not checked against age or against each other
    /// here.
    /// </summary>
    [JsonProperty("year")]
    public int year { get; set; }

    [JsonProperty("month")]
    public int month { get; set; }

    [JsonProperty("day")]
    public int day { get; set; }

    [JsonProperty("qq")]
    public string qq { get; set; }

    [JsonProperty("wx")]
    public string wx { get; set; }

    [JsonProperty("height")]
    public string height { get; set; }

    [JsonProperty("weight")]
    public string weight { get; set; }

    [JsonProperty("professionList")]
    public List<ProfessionList> professionList { get; set; }

    /// <summary>
    /// profession is a single string while professionList holds id and name choices; nothing here
    /// links the two.
    /// </summary>
    [JsonProperty("profession")]
    public string profession { get; set; }

    [JsonProperty("interest")]
    public string interest { get; set; }

    [JsonProperty("glamour")]
    public List<Glamour> glamour { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("tags")]
    public List<Tag> tags { get; set; }

    [JsonProperty("desc")]
    public string desc { get; set; }

    [JsonProperty("label_data")]
    public LabelData label_data { get; set; }

    [JsonProperty("is_apply_desc")]
    public int is_apply_desc { get; set; }
}
