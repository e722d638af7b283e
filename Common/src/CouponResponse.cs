using Newtonsoft.Json;

/// <summary>
/// couponinfo binds as object, so Newtonsoft yields a JToken or null.
/// </summary>
public class CouponResponse {
   /// <summary>
   /// 错误码
   /// </summary>
   [JsonProperty("error_code")]
   public int error_code { get; set; }

   /// <summary>
   /// 优惠券列表
   /// </summary>
   [JsonProperty("couponinfo")]
   public object couponinfo { get; set; }

   /// <summary>
   /// 优惠券数量
   /// </summary>
   [JsonProperty("count")]
   public int count { get; set; }
}
