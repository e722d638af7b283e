using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// data is null when absent, and an empty array yields an empty list.
/// </summary>
public class WKPassportGiftResponse
{
   /// <summary>
   /// 错误码
   /// </summary>
   [JsonProperty("code")]
   public int code { get; set; }

   /// <summary>
   /// 错误消息
   /// </summary>
   [JsonProperty("message")]
   public string message { get; set; }

   /// <summary>
   /// 数据体
   /// </summary>
   [JsonProperty("data")]
   public List<WKPassportGiftData> data { get; set; }
}

/// <summary>
/// countDownTime is in seconds. actType uses the same numbering as WKPassportBanner.actType.
/// passportConfigVos is null when absent.
/// </summary>
public class WKPassportGiftData
{
   /// <summary>
   /// 通行证类型
   /// (1.默认通行证,2.季度通行证,3.注册时的默认通行证,4.国庆通行证,5.基础课体验通行证,
   /// 6.基础课通行证,7.文科词性运算重构通行证,8.小学数学通行证,9.初中数学通行证,
   /// 10.高一数学预学班体验通行证,11.高一数学预学班通行证,12.理科古诗文重构通行证,
   /// 13.高二数学预学班体验通行证,14.高二数学预学班通行证-电子学,15.高三数学复习体验通行证,
   /// 16.高三数学专题复习通行证,17.政治成就通行证,18.四类人体验通行证,19.四类人成就通行证,
   /// 20.研究生复试人群体验通行证,21.研究生复试人群成就通行证,22.研究生考试人群体验通行证,
   /// 23.研究生考试人群成就通行证,24.四六级体验通行证,25.四六级成就通行证,26.小学免费公开课,27.分数段定制课)
   /// </summary>
   [JsonProperty("actType")]
   public int actType { get; set; }

   /// <summary>
   /// 通行证sn
   /// </summary>
   [JsonProperty("sn")]
   public int sn { get; set; }

   /// <summary>
   /// 倒计时/s
   /// </summary>
   [JsonProperty("countDownTime")]
   public long countDownTime { get; set; }

   /// <summary>
   /// 升级通行证的配置
   /// </summary>
   [JsonProperty("passportConfigVos")]
   public List<PassportConfigVo> passportConfigVos { get; set; }
}
