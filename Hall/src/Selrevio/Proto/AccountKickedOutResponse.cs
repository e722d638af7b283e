/*
 * Json.NET shape of an account-kicked-out message carrying one activemsg string.
 */
namespace Selrevio.Proto
{
    public class AccountKickedOutResponse
    {
        [Newtonsoft.Json.JsonPropertyAttribute("activemsg")]
        public string activemsg { get; set; }
    }
}
