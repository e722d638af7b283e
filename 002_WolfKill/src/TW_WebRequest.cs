using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The GET helper that WolfKill's modules keep on the "WebUpdate" object: WebGet fetches a URL (or
/// the first of several that answers) and hands the body to the callback, or "" when none answered.
/// CloseWebRequest drops the request under way, whose callback then never runs.
/// </summary>
public class TW_WebRequest : MonoBehaviour
{
    private UnityWebRequest m_Request;

    public void WebGet(string url, Action<string> callback, int timeout = 10)
    {
        WebGet(new List<string> { url }, callback, timeout);
    }

    public void WebGet(List<string> urls, Action<string> callback, int timeout = 10)
    {
        StartCoroutine(Get(urls, callback, timeout));
    }

    public void CloseWebRequest()
    {
        StopAllCoroutines();
        if (m_Request != null)
        {
            m_Request.Abort();
            m_Request = null;
        }
    }

    private IEnumerator Get(List<string> urls, Action<string> callback, int timeout)
    {
        foreach (string url in urls)
        {
            var request = UnityWebRequest.Get(url);
            m_Request = request;
            request.timeout = timeout;
            yield return request.SendWebRequest();
            if (m_Request != request) yield break;
            m_Request = null;
            if (request.result == UnityWebRequest.Result.Success)
            {
                callback?.Invoke(request.downloadHandler.text);
                yield break;
            }
            Debugger.LogError("TW_WebRequest failed: " + url + " " + request.error);
        }
        callback?.Invoke("");
    }
}
