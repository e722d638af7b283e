/*
 * Holds a coupon reply deserialized by Newtonsoft.Json: an error code, a count, and couponinfo
 * kept as an untyped object.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class CouponResponse
    {
        [JsonProperty("error_code")] public int error_code { get; set; }

        [JsonProperty("couponinfo")] public object couponinfo { get; set; }

        [JsonProperty("count")] public int count { get; set; }
    }
}
