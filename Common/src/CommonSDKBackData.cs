using System.Collections.Generic;
using Newtonsoft.Json;



/// <summary>
/// One shape serves every native SDK callback, so each callback fills only some fields. Absent
/// strings stay null and absent ints stay 0. mediaList is read from the JSON key pathArray, so
/// renaming the property is fine but the key must stay.
/// </summary>
public class CommonSDKBackData
{
    /// <summary>
    /// In the device info callback read by AndroidDataHandler, only code 0 carries a result.
    /// </summary>
    [JsonProperty("code")]
    public int code { get; set; }

    /// <summary>
    /// 额外参数
    /// </summary>
    [JsonProperty("extend")]
    public string extend { get; set; }

    /// <summary>
    /// 返回结果
    /// </summary>
    [JsonProperty("result")]
    public string result { get; set; }

    /// <summary>
    /// 文件路径
    /// </summary>
    [JsonProperty("path")]
    public string path { get; set; }

    /// <summary>
    /// 上传结果
    /// </summary>
    [JsonProperty("message")]
    public string message { get; set; }

    /// <summary>
    /// 图片上传后的url
    /// </summary>
    [JsonProperty("url")]
    public string url { get; set; }
    
    /// <summary>
    ///文件后缀
    /// </summary>
    [JsonProperty("fileExtension")]
    public string fileExtension { get; set; }
    
    /// <summary>
    ///文件大小
    /// </summary>
    [JsonProperty("fileSize")]
    public string fileSize { get; set; }
    
    /// <summary>
    ///图片高度
    /// </summary>
    [JsonProperty("height")]
    public int height { get; set; }
    
    /// <summary>
    ///图片宽度
    /// </summary>
    [JsonProperty("width")]
    public int width { get; set; }
    
    
    /// <summary>
    ///md5
    /// </summary>
    [JsonProperty("md5")]
    public string md5 { get; set; }
    
    /// <summary>
    ///媒体类型
    /// </summary>
    [JsonProperty("mediaType")]
    public string mediaType { get; set; }
    
    /// <summary>
    ///pos
    /// </summary>
    [JsonProperty("pos")]
    public string pos { get; set; }
    
    /// <summary>
    ///icon
    /// </summary>
    [JsonProperty("icon")]
    public string icon { get; set; }
    
    /// <summary>
    ///tag
    /// </summary>
    [JsonProperty("tag")]
    public string tag { get; set; }

    /// <summary>
    /// This stays 0 when the callback omits it, so 0 cannot be told apart from a missing value.
    /// </summary>
    [JsonProperty("auth")] 
    public int auth { get; set; }

    /// <summary>
    ///新用户
    /// </summary>
    [JsonProperty("newUser")]
    public int newUser { get; set; }
    
    /// <summary>
    ///设备id
    /// </summary>
    [JsonProperty("device_num")]
    public string device_num { get; set; }
    
    /// <summary>
    ///设备类型
    /// </summary>
    [JsonProperty("device_type")]
    public string device_type { get; set; }
    
    /// <summary>
    ///设备型号
    /// </summary>
    [JsonProperty("device_model")]
    public string device_model { get; set; }
    
    /// <summary>
    ///设备系统版本
    /// </summary>
    [JsonProperty("device_version")]
    public string device_version { get; set; }
    
    /// <summary>
    ///mac地址
    /// </summary>
    [JsonProperty("client_mac")]
    public string client_mac { get; set; }
    
    /// <summary>
    ///支付金额 传递给支付后台处理
    /// </summary>
    [JsonProperty("money")]
    public string money { get; set; }
    
    /// <summary>
    ///子类型(0无)
    /// </summary>
    [JsonProperty("subType")]
    public int subType { get; set; }
    
    [JsonProperty("uid")]
    public int uid { get; set; }
    
    [JsonProperty("channelName")]
    public string channelName { get; set; }
    
    [JsonProperty("elapsed")]
    public int elapsed { get; set; }
    
    /// <summary>
    /// 空间链接
    /// </summary>
    [JsonProperty("pathArray")]
    public List<CommonMediaData> mediaList { get; set; }





}

/// <summary>
/// One entry of the pathArray list. mediaType is an int here but a string in CommonSDKBackData,
/// while fileSize is a string in both.
/// </summary>
public class CommonMediaData
{
    /// <summary>
    ///媒体类型
    /// </summary>
    [JsonProperty("mediaType")]
    public int mediaType { get; set; }
    
    /// <summary>
    ///媒体链接
    /// </summary>
    [JsonProperty("url")]
    public string url { get; set; }
    /// <summary>
    ///视频路径
    /// </summary>
    [JsonProperty("path")]
    public string path { get; set; }
    /// <summary>
    ///媒体宽度
    /// </summary>
    [JsonProperty("width")]
    public int width { get; set; }
    
    /// <summary>
    ///媒体高度
    /// </summary>
    [JsonProperty("height")]
    public int height { get; set; }
    
    /// <summary>
    ///文件后缀
    /// </summary>
    [JsonProperty("fileExtension")]
    public string fileExtension { get; set; }
    /// <summary>
    ///文件大小
    /// </summary>
    [JsonProperty("fileSize")]
    public string fileSize { get; set; }
    /// <summary>
    ///md5
    /// </summary>
    [JsonProperty("md5")]
    public string md5 { get; set; }


}
