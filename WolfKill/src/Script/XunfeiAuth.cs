/*
 * Builds a signed WebSocket URL for the host in hostUrl. OnServerMessage replaces the credentials,
 * and Stop reports whether the app ID is empty. GetAuthUrl signs the host, the current date and
 * the request line with HMAC-SHA256 and packs the result into query parameters.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Script
{
    public class XunfeiAuth
    {
        private static XunfeiAuth _instance;
        public static XunfeiAuth Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new XunfeiAuth();
                }

                return _instance;
            }
        }
        public string appId = "YOUR_APP_ID";
        public string appSecret = "YOUR_APP_SECRET";
        public string appKey = "YOUR_APP_KEY";
        private static string hostUrl = "https://iat-api.xfyun.cn/v2/iat";

        /// <summary>
        /// GetAuthUrl reads these fields on every call, so URLs built after this use the new
        /// values.
        /// </summary>
        public void OnServerMessage(string appId, string appSecret, string appKey)
        {
            this.appId = appId;
            this.appSecret = appSecret;
            this.appKey = appKey;
        }
        
        public bool Stop()
    {
        return string.IsNullOrEmpty(appId);
    }
    public string GetAuthUrl()
    {
        // 系统时间
        string date = DateTime.UtcNow.ToString("r");
        Uri uri = new Uri(hostUrl);
        // The signed text is "host: ...", "date: ..." and "GET <path> HTTP/1.1" joined by
        // newlines. This order must match the headers list named in the authorization string.
        StringBuilder builder = new StringBuilder("host: ").Append(uri.Host).Append("\n").
            Append("date: ").Append(date).Append("\n").
            Append("GET ").Append(uri.LocalPath).Append(" HTTP/1.1");
        string sha = HMACsha256(appSecret, builder.ToString());
        string authorization = string.Format("api_key=\"{0}\", algorithm=\"{1}\", headers=\"{2}\", signature=\"{3}\"", appKey, "hmac-sha256", "host date request-line", sha);
        string authUrl = "https://" + uri.Host + uri.LocalPath;
        string param1 = "authorization=" + Convert.ToBase64String(Encoding.UTF8.GetBytes(authorization));
        // Only spaces, colons and commas are escaped, which covers the characters the "r" format
        // produces; for example "01:02:03" becomes "01%3A02%3A03".
        date = date.Replace(" ", "%20").Replace(":", "%3A").Replace(",", "%2C");
        string param2 = "date=" + date;
        string param3 = "host=" + uri.Host;
        authUrl = authUrl + "?" + param1 + "&" + param2 + "&" + param3;
        return authUrl.Replace("http://", "ws://").Replace("https://", "wss://");
    }

    /// <summary>
    /// Returns the Base64 of the 32-byte digest, a 44-character string.
    /// </summary>
    public static string HMACsha256(string apiSecretIsKey, string buider)
    {
        HMACSHA256 hMACSHA256 = new HMACSHA256(Encoding.UTF8.GetBytes(apiSecretIsKey));
        byte[] hashmessage = hMACSHA256.ComputeHash(Encoding.UTF8.GetBytes(buider));
        hMACSHA256.Clear();
        return Convert.ToBase64String(hashmessage);
    }
    }
}
