using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// A plain GET of a web address on the object it sits on (the hall's and WolfKill's update and
/// version checks): the reply's text goes to the callback, or an empty string when no address
/// answered. With several addresses they are tried in order until one answers.
/// </summary>
public class TW_WebRequest : MonoBehaviour
{
    private readonly List<UnityWebRequest> _running = new List<UnityWebRequest>();

    public void WebGet(string url, Action<string> callback, int timeoutSeconds = 0)
    {
        WebGet(new List<string> { url }, callback, timeoutSeconds);
    }

    public void WebGet(List<string> urls, Action<string> callback, int timeoutSeconds = 0)
    {
        StartCoroutine(Get(urls, callback, timeoutSeconds));
    }

    private IEnumerator Get(List<string> urls, Action<string> callback, int timeoutSeconds)
    {
        foreach (string url in urls)
        {
            if (string.IsNullOrEmpty(url)) continue;
            var request = UnityWebRequest.Get(url);
            request.timeout = timeoutSeconds;
            _running.Add(request);
            yield return request.SendWebRequest();
            _running.Remove(request);
            bool answered = request.result == UnityWebRequest.Result.Success;
            string text = answered ? request.downloadHandler.text : null;
            request.Dispose();
            if (answered)
            {
                callback?.Invoke(text);
                yield break;
            }
        }
        callback?.Invoke("");
    }

    /// <summary>Stops the requests on their way; their callbacks are not called.</summary>
    public void CloseWebRequest()
    {
        StopAllCoroutines();
        foreach (var request in _running) request.Abort();
        _running.Clear();
    }
}
