// Part of the hall server's stand-in: the phone login's handshake as the client's DlgMobileLogin
// makes it, the refusal of a signed-out call, and the first page of a signed-in user.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

public sealed partial class HallServer
{
    /// <summary>The key calls' answer code: the reply's data holds the public key.</summary>
    const int KeyCode = 1037;

    /// <summary>What the client puts before the JSON it encrypts.</summary>
    const string SealPrefix = "||selrevio|";

    /// <summary>The calls made for a signed-in user: refused without a passport the server knows.</summary>
    static readonly HashSet<string> UserCalls = new HashSet<string>
    {
        "/Index/twStartupJump", "/Api/getSocToken", "/Netease/login", "/article/list", "/shop/buyV2", "/shop/buyV2Give", "/shop/buyCoins",
        "/Agora/appv2info", "/chat/getChatv2", "/User/indexInfo", "/Chatroom/getUserInfo", "/Teacher/getMoney", "/User/getYouth",
        "/Card/check", "/systemMessage/getList", "/chatroomtw/getAppNavMiddle", "/chatroomtw/getAppNav", "/chatroomtw/getIndexV1",
    };

    /// <summary>A signed-out call's answer, as the client reads it (error -1: the login expired).</summary>
    static readonly object SignedOut = new { error = -1, error_msg = "登录过期，请重新登录！" };

    /// <summary>The key pair the server makes when it starts; the key calls hand out its public half.</summary>
    readonly RSA _key = RSA.Create(2048);

    /// <summary>The codes sent to each phone and not used yet.</summary>
    readonly Dictionary<string, int> _codes = new Dictionary<string, int>();

    /// <summary>The code last sent to the phone and not used yet (the SMS the user reads), or null.</summary>
    public int? CodeOf(string phone)
    {
        lock (_codes) return _codes.TryGetValue(phone, out int code) ? code : null;
    }

    /// <summary>The answer to a sign-in call, or to a user's call made signed out (user null, the
    /// request's passport unknown); null for any other call.</summary>
    object SignIn(string path, NameValueCollection form, HallUser user, HttpListenerResponse response)
    {
        switch (path)
        {
            case "/Auth/getKey":
            case "/api/method/getpkey":
                return new { code = KeyCode, msg = "", data = _key.ExportSubjectPublicKeyInfoPem() };
            case "/Auth/requestCode":
                string phone = Field(Opened(form["data"]), "mobile");
                if (string.IsNullOrEmpty(phone)) return new { code = 1, msg = "手机号为空" };
                int code = RandomNumberGenerator.GetInt32(100000, 1000000);
                lock (_codes) _codes[phone] = code;
                Console.WriteLine("HallServer: the code for " + phone + " is " + code);
                return new { code = 0, msg = "" };
            case "/api/method/smslogin":
                JsonElement? login = Opened(form["data"]);
                string tel = Field(login, "t");
                lock (_codes)
                {
                    if (tel == null || !_codes.TryGetValue(tel, out int sent) || Field(login, "c") != sent.ToString())
                        return new { code = 1, msg = "验证码错误" };
                    _codes.Remove(tel);
                }
                response.AppendCookie(new Cookie(PassportCookie, Users.SignIn(tel).Passport, "/"));
                return new { code = 0, msg = "" };
        }
        return UserCalls.Contains(path) && user == null ? SignedOut : null;
    }

    /// <summary>The JSON the client sealed with the server's public key (base64 of RSA blocks,
    /// PKCS#1), or null when it can't be opened.</summary>
    JsonElement? Opened(string data)
    {
        try
        {
            byte[] sealedBytes = Convert.FromBase64String(data ?? "");
            int block = _key.KeySize / 8;
            var plain = new List<byte>();
            for (int i = 0; i + block <= sealedBytes.Length; i += block)
                plain.AddRange(_key.Decrypt(sealedBytes.AsSpan(i, block).ToArray(), RSAEncryptionPadding.Pkcs1));
            string text = Encoding.UTF8.GetString(plain.ToArray());
            return text.StartsWith(SealPrefix) ? JsonDocument.Parse(text.Substring(SealPrefix.Length)).RootElement : null;
        }
        catch (Exception e) when (e is FormatException || e is CryptographicException || e is JsonException)
        {
            return null;
        }
    }

    /// <summary>The text of a field of the JSON object, or null.</summary>
    static string Field(JsonElement? json, string name)
    {
        if (json?.ValueKind != JsonValueKind.Object || !json.Value.TryGetProperty(name, out var value)) return null;
        return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
    }

    /// <summary>The first page of a signed-in user: the page the server holds for it, and whether it
    /// is new as the request's newreg says.</summary>
    static object FirstPage(HallUser user, NameValueCollection query)
    {
        return new { error = 0, data = new { targetId = user.Page, isNewUser = query["newreg"] == "1" } };
    }
}
