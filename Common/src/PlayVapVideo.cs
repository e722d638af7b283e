/*
 * Plays a video together with its VAP layout JSON on an assigned VideoComponent and reports the
 * end of playback through an optional callback. Awake registers the completion handler, and Play
 * sets the url, the layout source and starts playback. Private helpers play local files and
 * download a url to a cache path built from the MD5 of the url.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class PlayVapVideo : MonoBehaviour
{
  [SerializeField] public VideoComponent video;

  private Action onOver;

  void Awake()
  {
    // VideoComponent keeps one completion callback, so this registration replaces any handler set
    // on the same component before.
    video.OnCompleted(OnVideoCompleted);
  }

  private void OnVideoCompleted()
  {
    onOver?.Invoke();
  }

  public void Play(string url, string vapJsonUrl, Action onOver = null)
  {
    // Each call replaces the previous callback, and passing none clears it.
    this.onOver = onOver;
    video.url = url;
    video.SetVapUrl(vapJsonUrl);
    video.Play();
  }
  
  private void PlayByLocalFile(string localVideoPath, string localJsonPath)
  {
    UnityEngine.Debug.Log("播放本地视频");
    string json = File.ReadAllText(localJsonPath);
    // Adds a file URI prefix so the local path is opened as a URL.
    video.url = "file:///" + localVideoPath;
    UnityEngine.Debug.Log(video.url);
    video.SetVapJson(json);
    video.gameObject.SetActive(true);
    video.Play();
  }

  private string UrlToLocalPath(string url)
  {
    // The same url always maps to the same file: 32 hex digits from the hash, then the url's
    // extension.
    var fileName = StrToMd5(url) + Path.GetExtension(url);
    return AppConst.resourcesPath + "DowLoadVideo/" + fileName;
  }

  private string StrToMd5(string str)
  {
    StringBuilder hash = new StringBuilder();
    using (MD5 md5 = MD5.Create())
    {
      byte[] bytes = Encoding.UTF8.GetBytes(str);
      byte[] hashBytes = md5.ComputeHash(bytes);
      foreach (byte b in hashBytes)
      {
        // Two lowercase hex digits per byte; MD5's 16 bytes give 32 characters.
        hash.Append(b.ToString("x2"));
      }
    }
    return hash.ToString();
  }
  
  private IEnumerator DownloadFile(string url, Action<bool> callBack)
  {
    // 使用UnityWebRequest进行异步下载
    UnityWebRequest request = UnityWebRequest.Get(url);
    // Suspends the coroutine until the request finishes, whether it succeeds or fails.
    yield return request.SendWebRequest();

    // 检查下载是否成功
    if (request.result == UnityWebRequest.Result.Success)
    {
      // 获取下载的字节数据
      string localPath = UrlToLocalPath(url);
      var directory = Path.GetDirectoryName(localPath);
      if (!Directory.Exists(directory))
      {
        Directory.CreateDirectory(directory);
      }
      // Overwrites any earlier download at this path.
      File.WriteAllBytes(localPath, request.downloadHandler.data);
      callBack?.Invoke(true);
    }
    else
    {
      // 下载失败
      UnityEngine.Debug.Log("Error downloading json asset: " + request.error);
      callBack?.Invoke(false);
    }
  }
}
