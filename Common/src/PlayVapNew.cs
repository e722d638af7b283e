/*
 * Plays a video whose frames hold a colour area and an alpha area, both described by a JSON file,
 * through a material on a RawImage. PlayByUrl maps each URL to a local file named by the MD5 of
 * that URL, downloads whichever file is missing, and plays once both exist. PlayByLocalFile parses
 * the JSON into UV scale/offset vectors and sizes, renders the VideoPlayer into a temporary
 * RenderTexture, passes that texture to the material and sizes the RawImage. onOver fires when
 * playback reaches its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine.Networking;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;



public class PlayVapNew : MonoBehaviour
{
    [SerializeField] VideoPlayer mVidoePlayer;
    public Material m_Mat;
    public RawImage mRawImg;

    /// <summary>
    /// Comes from RenderTexture.GetTemporary. Only Clear releases it, and each new play calls Clear
    /// first.
    /// </summary>
    RenderTexture mRt;

    long videoTotalTime; // 视频总时长 单位：秒


    private System.Action onOver;

    private int m_MainTexD = Shader.PropertyToID("_MainTex");

    void Start()
    {
        mVidoePlayer.loopPointReached += OnLoopPointReached;
    }

    private void OnLoopPointReached(VideoPlayer videoPlayer)
    {
        onOver?.Invoke();
        Debug.Log("播放结束");
    }

    public void PlayByUrl(string url, string jsonUrl, System.Action onOver = null)
    {
        // Stays inactive until PlayByLocalFile reactivates it, so if a download fails nothing is
        // shown.
        mVidoePlayer.gameObject.SetActive(false);

        this.onOver = onOver;


        gameObject.SetActive(true);

        string localVideoPath = UrlToLocalPath(url);
        string localJsonPath = UrlToLocalPath(jsonUrl);

        // 检查本地是否存在数据，如果不存在则下载
        if (!File.Exists(localVideoPath))
        {
            // Each download callback ignores its success flag and checks both files. The download
            // that finishes second therefore starts playback, and the first one finds a file
            // missing and does nothing.
            StartCoroutine(DownloadFile(url, (bool success) =>
            {
                if (File.Exists(localVideoPath) && File.Exists(localJsonPath))
                {
                    PlayByLocalFile(localVideoPath, localJsonPath);

                }
            }));
        }
        else if(File.Exists(localJsonPath))
        {
            PlayByLocalFile(localVideoPath, localJsonPath);
        }
        
        // This check runs whatever the first branch did, so with both files cached PlayByLocalFile
        // is reached here as well.
        if (!File.Exists(localJsonPath))
        {
            StartCoroutine(DownloadFile(jsonUrl, (bool success) =>
            {
                if (File.Exists(localVideoPath) && File.Exists(localJsonPath))
                {
                    PlayByLocalFile(localVideoPath, localJsonPath);
                }
            }));
        }
        else
        {
            if (File.Exists(localVideoPath))
                PlayByLocalFile(localVideoPath, localJsonPath);
        }
    }

    public static bool TryParseVector4(string input, out Vector4 result)
    {
        result = Vector4.zero; // 默认值
        if (string.IsNullOrEmpty(input))
        {
            return false;
        }
        // JArray.ToString writes one item per line, which is why newlines and spaces are trimmed.
        // For example, [0, 0, 540, 960] yields (0, 0, 540, 960).
        input = input.Trim('[', ']');
        string[] components = input.Split(',')
                                   .Select(s => s.Trim("\n\r ".ToCharArray()))
                                   .ToArray();
        if (components.Length != 4)
        {
            return false;
        }
        // float.TryParse uses the current culture. A wrong item count or any unparsable item
        // returns false and leaves result at zero.
        if (float.TryParse(components[0], out float x) &&
            float.TryParse(components[1], out float y) &&
            float.TryParse(components[2], out float z) &&
            float.TryParse(components[3], out float w))
        {
            result = new Vector4(x, y, z, w);
            return true;
        }
        return false;
    }


    public void Clear()
    {
        mRawImg.texture = null;
        if (mRt != null)
        {
            RenderTexture.ReleaseTemporary(mRt);
            mRt = null;
        }
    }

    void OnDestroy()
    {
        Clear();
    }


    IEnumerator DownloadFile(string url, System.Action<bool> callBack)
    {
        // No timeout is set. The file is written to the same MD5-based path that PlayByUrl checks,
        // and the folder is created on first use.
        UnityWebRequest request = UnityWebRequest.Get(url);

        yield return request.SendWebRequest();

        if (request.result == UnityWebRequest.Result.Success)
        {
            string localPath = UrlToLocalPath(url);
            string dirPath = Path.GetDirectoryName(localPath);
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            File.WriteAllBytes(localPath, request.downloadHandler.data);
            callBack?.Invoke(true);
        }
        else
        {
            Debug.Log("Error downloading json asset: " + request.error);
            callBack?.Invoke(false);
        }
    }

    private void PlayByLocalFile(string localVideoPath, string localJsonPath)
    {
        // Releases the previous texture first. If parsing fails, the method returns with the
        // player still inactive.
        Clear();
        string json = File.ReadAllText(localJsonPath);

        if (!ParseJson(json, out Vector4 UVrgb, out Vector4 UVa, out Vector4 imgInfo))
            return;

        // The texture gets the full video size (videoW x videoH), while the RawImage below is
        // sized to the output size w x h.
        mRt = RenderTexture.GetTemporary((int)imgInfo.x, (int)imgInfo.y, 32);

        mVidoePlayer.url = "file:///"+localVideoPath;

        mVidoePlayer.targetTexture = mRt;


        m_Mat.SetTexture(m_MainTexD, mRt);

        m_Mat.SetVector("_MainST", UVrgb);
        m_Mat.SetVector("_AlphaST", UVa);

        mRawImg.material = m_Mat;

        mRawImg.gameObject.SetActive(true);

        mRawImg.GetComponent<RectTransform>().sizeDelta = new Vector2(imgInfo.z, imgInfo.w);


        mVidoePlayer.gameObject.SetActive(true);

        mVidoePlayer.Play();
    }

    void Play(VideoClip videoClip, string json)
    {
        // Does the same steps as PlayByLocalFile, using an assigned VideoClip instead of a file
        // URL.
        Clear();

        if (!ParseJson(json, out Vector4 UVrgb, out Vector4 UVa, out Vector4 imgInfo))
            return;

        mRt = RenderTexture.GetTemporary((int)imgInfo.x, (int)imgInfo.y, 32);



        mVidoePlayer.gameObject.SetActive(false);
        mVidoePlayer.clip = videoClip;
        mVidoePlayer.targetTexture = mRt;


        m_Mat.SetTexture(m_MainTexD, mRt);

        m_Mat.SetVector("_MainST", UVrgb);
        m_Mat.SetVector("_AlphaST", UVa);

        mRawImg.material = m_Mat;

        mRawImg.gameObject.SetActive(true);

        mRawImg.GetComponent<RectTransform>().sizeDelta = new Vector2(imgInfo.z, imgInfo.w);


        mVidoePlayer.gameObject.SetActive(true);

        mVidoePlayer.Play();
    }

    /// <summary>
    /// 这个地址应该和视频的manefest地址一致，这样子视频更新后这里也会更新
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    string UrlToLocalPath(string url)
    {
        // The same URL always maps to the same 32-character hex name plus the URL's extension,
        // such as .mp4 or .json.
        string localName = StrToMd5(url) + Path.GetExtension(url);
        string localPath = AppConst.resourcesPath + "DowLoadVideo/" + localName;
        return localPath;
    }

    bool ParseJson(string jsonString, out Vector4 UVrgb, out Vector4 UVa, out Vector4 imgInfo)
    {
        bool success = true;
        try
        {
            JObject jsonObject = JObject.Parse(jsonString);

            // rgbFrame is read from "aFrame" and aFrame from "rgbFrame", and the parse below swaps
            // them back, so rgbFrameUV comes from info.rgbFrame and aFrameUV from info.aFrame.
            var info = (JObject)jsonObject["info"];
            int version = (int)info["v"];
            int frames = (int)info["f"];
            int width = (int)info["w"];
            int height = (int)info["h"];
            int fps = (int)info["fps"];
            int videoW = (int)info["videoW"];
            int videoH = (int)info["videoH"];
            JArray rgbFrame = (JArray)info["aFrame"];
            JArray aFrame = (JArray)info["rgbFrame"];
            int isVapxInfo = (int)info["isVapx"];
            int movOritation = (int)info["orien"];

            // The single & evaluates both parses, which also leaves both out values assigned; if
            // either parse fails, the method returns false with default outputs.
            if (!(success &= TryParseVector4(aFrame.ToString(), out Vector4 rgbFrameUV) &
                            TryParseVector4(rgbFrame.ToString(), out Vector4 aFrameUV)))
            {
                UVrgb = default;
                UVa = default;
                imgInfo = default;
                return false;
            }

            // Each vector is (width, height, x, bottom offset) as fractions of the video, and the
            // last term turns a y measured from the top into one measured from the bottom.
            // Example: with videoW 1080 and videoH 960, rgb [0,0,540,960] gives (0.5, 1, 0, 0) and
            // alpha [540,0,540,960] gives (0.5, 1, 0.5, 0).
            UVrgb = new Vector4(rgbFrameUV.z / videoW, rgbFrameUV.w / videoH, rgbFrameUV.x / videoW, (videoH - rgbFrameUV.y - rgbFrameUV.w) / videoH);
            UVa = new Vector4(aFrameUV.z / videoW, aFrameUV.w / videoH, aFrameUV.x / videoW, (videoH - aFrameUV.y - aFrameUV.w) / videoH);
            imgInfo = new Vector4(videoW * 1.0f, videoH * 1.0f, width * 1.0f, height * 1.0f);
            return true;
        }
        catch (JsonReaderException)
        {
            UVrgb = default;
            UVa = default;
            imgInfo = default;
            return false;
        }

    }

    /// <summary>
    /// Returns the lowercase hex of the MD5 of the UTF-8 bytes, always 32 characters long.
    /// </summary>
    private string StrToMd5(string str)
    {
        StringBuilder md5Str = new StringBuilder();
        using (MD5 md5 = MD5.Create())
        {
            byte[] input = Encoding.UTF8.GetBytes(str);
            byte[] hash = md5.ComputeHash(input);
            for (int i = 0; i < hash.Length; i++)
            {
                md5Str.Append(hash[i].ToString("x2"));
            }
        }

        return md5Str.ToString();
    }
}
