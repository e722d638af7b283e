/*
 * Sends HTTP requests through BestHTTP and turns icon paths and image URLs into sprites. Get and
 * both Post overloads only build a URL, with parameters in the query string and format=json added
 * for POST, then hand it to GetData. GetData attaches cookies from Store.CookieValue and fixed
 * headers, and passes back the unescaped response text only when the request finishes. The path
 * helpers swap placeholder tokens such as "#u1#" for base URLs from UserAvatarUrls. DownSprite
 * uses them before downloading and falls back to ResourceManager for empty or non-http paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP;
using System.Text.RegularExpressions;
using Selrevio.Const;
using UnityEngine.Networking;
using System.Collections.Concurrent;
using System.Reflection;
using BestHTTP.Connections;
using UnityEngine;

public class HttpMgr
{
    /// <summary>
    /// Keys are placeholder tokens found inside icon paths; none is a substring of another, so
    /// "#u1#" never matches inside "#u10#".
    /// </summary>
    public static Dictionary<string, string> UserAvatarUrls = new Dictionary<string, string>()
    {
        { "#u1#", "https://img3.media-cdn.example/uploads/repayment/"},
        { "#u2#", "https://res.app-site.example/templet/play/images/app/"},
        { "#u3#", "https://img3.media-cdn.example/uploads/play/"},
        { "#u4#", "https://ucavatar.app-site.example/data/avatar/"},
        { "#u5#", "https://ucavatar2.app-site.example/data/avatar/"},
        { "#u6#", "https://ucavatar3.app-site.example/data/avatar/"},
        { "#u7#", "https://img3.media-cdn.example/uploads/play2/banner/"},
        { "#u8#", "https://img3.media-cdn.example/uploads/chatroom/"},
        { "#u9#", "https://img1.media-cdn.example/im/"},
        { "#u10#","https://ucavatar1.app-site.example/data/avatar/"}
        
    };

    public static void Get(string requestUrl, string paramData = "", Action<string> successCallback = null)
    {
        string dataStr = "";
        // A '?' is added only when the URL has none and there are parameters, so "list" with
        // "page=2" gives "list?page=2". If the URL already has a '?', paramData is appended as
        // given and must bring its own '&'.
        if (!requestUrl.Contains("?") && paramData != "") dataStr = "?";
        string reqURL = requestUrl + dataStr + paramData;
        GetData(reqURL, BestHTTP.HTTPMethods.Get, successCallback);
    }

    public static void Post(string requestUrl, object _paramData, Action<string> successCallback = null)
    {
        // The parameters go into the query string even for POST; GetData sends no request body.
        string url = requestUrl + GetParam(_paramData);
        url = FormatJson(url);
        GetData(url, BestHTTP.HTTPMethods.Post, successCallback);
    }

    public static void Post(string requestUrl, string _paramData, Action<string> successCallback = null)
    {
        string url = requestUrl + _paramData;
        url = FormatJson(url);
        GetData(url, BestHTTP.HTTPMethods.Post, successCallback);
    }


    public static void GetData(string reqURL, HTTPMethods type, Action<string> successCallback)
    {
        HTTPRequest req = new HTTPRequest(new Uri(reqURL), type, true, (HTTPRequest request, HTTPResponse response) =>
        {
            // Only Finished reaches successCallback; every other state is just logged, so the
            // caller gets no call on failure.
            switch (request.State)
            {
                // The request finished without any problem.
                case HTTPRequestStates.Finished:
                    string jsonDataStr = Regex.Unescape(response.DataAsText);
                    successCallback?.Invoke(jsonDataStr);
                    Debugger.Log("http recv: url = " + reqURL + " data = " + jsonDataStr);
                    break;
                // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                case HTTPRequestStates.Error:
                    Debugger.LogWarning("Request Error!", LogChannel.Default);
                    break;
                // The request aborted, initiated by the user.
                case HTTPRequestStates.Aborted:
                    Debugger.LogWarning("Request Aborted!", LogChannel.Default);
                    break;
                // Ceonnecting to the server is timed out.
                case HTTPRequestStates.ConnectionTimedOut:
                    Debugger.LogError("Connection Timed Out!");
                    break;
                // The request didn't finished in the given time.
                case HTTPRequestStates.TimedOut:
                    Debugger.LogError("Processing the request Timed Out!");
                    break;
            }

        });
        if (!string.IsNullOrEmpty(Store.CookieValue))
        {
            // Store.CookieValue is read as "a=1; b=2". Each entry must hold an '=', and only the
            // text between the first and second '=' becomes the value. Every cookie is sent with
            // path "/" and one fixed domain.
            var cookies = Store.CookieValue.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var cookie in cookies)
            {
                var ks = cookie.Trim().Split('=');
                req.Cookies.Add(new BestHTTP.Cookies.Cookie(ks[0], ks[1], "/", ".app-site.example"));
            }
        }
        req.SetHeader("Content-Type", "application/x-www-form-urlencoded;charset=utf-8");
        req.AddHeader("platform", "6");
        req.AddHeader("phonemodel", "lolhelp");
        req.AddHeader("clientmac", "");
        req.AddHeader("clientid", "");
        req.AddHeader("appcode", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
        req.Send();
    }

    /// <summary>
    /// Builds "?name=value&amp;..." from the public properties of _paramData by reflection, in the
    /// order GetProperties returns them. Values are not URL-encoded, and a null value gives an
    /// empty string. For new { id = 3, name = "a" } the result is "?id=3&amp;name=a"; an object
    /// with no properties gives just "?".
    /// </summary>
    public static string GetParam(object _paramData)
    {
        string paramStr = "?";
        int index = 0;
        Type paramDataType = _paramData.GetType();
        PropertyInfo[] paramInfo = paramDataType.GetProperties();
        for (int i = 0; i < paramInfo.Length; i++)
        {
            if (index++ != 0) paramStr += "&";
            paramStr += paramInfo[i].Name + "=" + paramInfo[i].GetValue(_paramData);
        }

        return paramStr;
    }

    public static string FormatJson(string url)
    {
        // Appends format=json unless it is already present: "u?" becomes "u?format=json" and
        // "u?id=3" becomes "u?id=3&format=json".
        if (!url.Contains("format=json"))
        {
            if (url.EndsWith("?")) url += "format=json";
            else url += "&format=json";
        }
        return url;
    }

    public static string ReplacePath(string iconPath)
    {
        string url = iconPath;
        // Replaces only the first key found in the dictionary's enumeration order and returns at
        // once, though every occurrence of that one key is replaced. With no key present the path
        // comes back unchanged.
        foreach (var v in UserAvatarUrls)
        {
            if (iconPath.Contains(v.Key))
            {
                url = iconPath.Replace(v.Key, v.Value);
                return url;
            }
        }
        return url;
    }

    public static string ReplacePathStr(string iconPath)
    {
        string url = iconPath;
        foreach (var v in UserAvatarUrls)
        {
            if (iconPath.Contains(v.Key))
            {
                // Unlike ReplacePath, every key present is replaced, chaining on url so earlier
                // replacements are kept.
                url = url.Replace(v.Key, v.Value);
            }
        }
        return url;
    }

    public static string ReplacePathNoMark(string iconPath)
    {
        // Everything from the first "?random=" on is dropped before the token swap, so
        // "#u4#a.png?random=7" becomes the matching base URL plus "a.png".
        string[] iconUrlArray = iconPath.Split("?random=");
        if (iconUrlArray.Length > 0)
        {
            string url = ReplacePath(iconUrlArray[0]);
            return url;
        }
        else return iconPath;

    }

    //加载sprite
    public static void LoadSprite(string url, UIImage image)
    {
        if (url == null || url == "") { return; }
        // The target image rides in the request Tag. On Finished the whole texture becomes a
        // sprite with a centred pivot; any other state leaves the image as it was.
        var request = new HTTPRequest(new Uri(url), (req, resp) =>
        {
            switch (req.State)
            {
                // The request finished without any problem.
                case HTTPRequestStates.Finished:
                    UIImage img = req.Tag as UIImage;
                    Texture2D texture = resp.DataAsTexture2D;
                    Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    img.sprite = sprite;
                    break;
            }
        });
        request.Tag = image;
        request.Send();
    }

    /// <summary>
    /// 战队请求图片的方法
    /// </summary>
    public static void DownSprite(string url, int index, Action<int, Sprite> callback)
    {
        // Empty URLs load the "Total_Head" sprite and other non-http strings are taken as resource
        // names, both through ResourceManager. "https" URLs also pass the StartsWith("http") test
        // and are downloaded.
        if (string.IsNullOrEmpty(url))
        {
            Debugger.Log("url 为空");
            ResourceManager.instance.CreateLoader(AssetType.Sprite, "Total_Head", "Total_Head", (UnityEngine.Object sp) =>
            {
                callback.Invoke(index, sp as Sprite);
            });
            return;
        }
        else if (!url.StartsWith("http"))
        {


            ResourceManager.instance.CreateLoader(AssetType.Sprite, url, url, (UnityEngine.Object sp) =>
            {
                callback.Invoke(index, sp as Sprite);
            });

            return;
        }
        url = ReplacePath(url);
        
        var request = new HTTPRequest(new Uri(url), (req, resp) =>
        {
            switch (req.State)
            {
                // The request finished without any problem.
                case HTTPRequestStates.Finished:
                    Texture2D texture = resp.DataAsTexture2D;
                    Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    // index travels in the request Tag, so the callback gets back the slot it was
                    // requested for; nothing is called for states other than Finished.
                    callback.Invoke(Convert.ToInt32(req.Tag), sprite);
                    break;
            }
        });



        request.ConnectTimeout = TimeSpan.FromSeconds(60);
        request.Tag = index;
        request.Send();

    }

}
