using System.Threading.Tasks;
using Selrevio;

/// <summary>The awaitable form of the GET the hall and WolfKill await: the reply's text, or ""
/// when the request failed (as HttpRequestUtil.AsyncGet hands it on).</summary>
public static class HttpUtil
{
    public static Task<string> AsyncGet2(string url, string paramData = "")
    {
        var reply = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        HttpRequestUtil.AsyncGet(url, paramData, json => reply.TrySetResult(json ?? ""));
        return reply.Task;
    }
}
