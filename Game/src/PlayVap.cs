/*
 * Plays an alpha-packed video on a RawImage after caching the video and its JSON layout file under
 * a local folder. Play checks both files on disk and starts a download coroutine for whichever is
 * missing. Each download writes its file, then either plays or starts the other download, so the
 * coroutines chain until both exist. DoPlay parses the JSON into UV rectangles for the colour and
 * alpha regions and renders the VideoPlayer into a temporary RenderTexture used by m_Mat. Clear
 * and OnDestroy give that texture back.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Video;

public class PlayVap : MonoBehaviour
{
    public float gradientSpeed = 2;
    public string urL = ""; //视频下载路径
    public VideoPlayer mVidoePlayer; // 播放视频
    public Material m_Mat;
    public UnityEngine.UI.RawImage mRawImg;
    public string m_strJson = "";   // 加载到的JSON格式文本
    public bool isLoop = false;
    /// <summary>
    /// File part of urL after the last '/', set by IsVideoFileInLocal and reused by LoadVideoFile
    /// as the cache name.
    /// </summary>
    private string curFileName = "";

    /// <summary>
    /// Set by DoPlay; Update only watches for the last frame after this.
    /// </summary>
    private bool isBeginPlay = false;
    RenderTexture mRt;

    int m_MainTexD = Shader.PropertyToID("_MainTex");
    
    private string _videoJsonUrl;
    private string _curJsonFileName;
    private bool _isVideoFileExistInLocation;
    private bool _isVideoJsonFileExistInLocation;
    private string _videoFileLocalPath;
    private string _videoJsonFileLocalPath;

    public void Start()
    {
    }

    public void SetVideoUrl(string url)
    {
        urL = url;
    }

    // 播放视频，并传递JSON数据URL
    [System.Obsolete("这个脚本一定不要再用了，部分机型会出问题的，参考大厅的厅宠是怎么播放Vap视频")]
    public void Play(string url, string jsonUrl = "")
    {
        gameObject.SetActive(true);
        urL = url; // 视频URL
        _videoJsonUrl = jsonUrl; // 视频JSON数据URL

        // 检查本地文件
        string videoPath;
        // Each check creates the cache folder when absent and records the file name later used for
        // writing.
        _isVideoFileExistInLocation = IsVideoFileInLocal(out videoPath);
        string jsonPath;
        _isVideoJsonFileExistInLocation = IsVideoJsonFileInLocal(out jsonPath);

        // 缓存文件路径
        _videoFileLocalPath = videoPath;
        _videoJsonFileLocalPath = jsonPath;

        Debugger.Log("video path:" + _videoFileLocalPath);

        // The JSON text must be in m_strJson before DoPlay. Cached JSON is read here, and
        // downloaded JSON is read in LoadVideoJsonFile.
        if (_isVideoFileExistInLocation && _isVideoJsonFileExistInLocation)
        {
            m_strJson = File.ReadAllText(jsonPath);
            DoPlay(videoPath);
        }
        else if (_isVideoFileExistInLocation && !_isVideoJsonFileExistInLocation)
        {
            // 如果视频存在但JSON文件不存在，则下载JSON文件
            StartCoroutine(LoadVideoJsonFile());
        }
        else if (!_isVideoFileExistInLocation && _isVideoJsonFileExistInLocation)
        {
            // 如果视频不存在但JSON文件存在，则下载视频文件
            m_strJson = File.ReadAllText(jsonPath);
            StartCoroutine(LoadVideoFile());
        }
        else
        {
            // 如果视频和JSON文件都不存在，则下载两者
            StartCoroutine(LoadVideoFile());
            // 视频JSON文件将在视频下载完成后下载
        }
    }

    #region 视频下载
    private bool IsVideoFileInLocal(out string videoPath)
    {
        bool isExist = false;
        if (!string.IsNullOrEmpty(urL))
        {
            // Example: "a/b/clip.mp4" gives "clip.mp4", looked up as resourcesPath +
            // "/DowLoadVideo/clip.mp4".
            string[] ss = urL.Split('/');
            if (ss != null && ss.Length > 0)
            {
                curFileName = ss[ss.Length - 1];

                if (!Directory.Exists(AppConst.resourcesPath + "/DowLoadVideo/"))
                {
                    Directory.CreateDirectory(AppConst.resourcesPath + "/DowLoadVideo/");
                }

                var fileName = AppConst.resourcesPath + "/DowLoadVideo/" + curFileName;
                if (File.Exists(fileName))
                {
                    videoPath = fileName;
                    return true;
                }
                else
                {
                    videoPath = "";
                    return isExist;
                }
            }
            else
            {
                videoPath = "";
                return isExist;
            }
        }
        else
        {
            videoPath = "";
            return isExist;
        }


    }

    private bool IsVideoJsonFileInLocal(out string videoJsonPath)
    {
        bool isExist = false;
        if (!string.IsNullOrEmpty(urL))
        {
            // The cache name comes from the last segment of _videoJsonUrl, which Play sets before
            // this runs.
            string[] ss = _videoJsonUrl.Split('/');
            if (ss != null && ss.Length > 0)
            {
                _curJsonFileName = ss[ss.Length - 1];

                if (!Directory.Exists(AppConst.resourcesPath + "/DowLoadVideo/"))
                {
                    Directory.CreateDirectory(AppConst.resourcesPath + "/DowLoadVideo/");
                }

                var fileName = AppConst.resourcesPath + "/DowLoadVideo/" + _curJsonFileName;
                if (File.Exists(fileName))
                {
                    videoJsonPath = fileName;
                    return true;
                }
                else
                {
                    videoJsonPath = "";
                    return isExist;
                }
            }
            else
            {
                videoJsonPath = "";
                return isExist;
            }
        }
        else
        {
            videoJsonPath = "";
            return isExist;
        }
    }
    
    private IEnumerator LoadVideoFile()
    {
        // Yielding the WWW object resumes once the download finishes or fails.
        WWW w3 = new WWW(urL);
        yield return w3;
        // On error only a log entry is made: no file is written, and neither playback nor the JSON
        // download starts.
        if (!string.IsNullOrEmpty(w3.error))
        {
            // 服务器上没有对应的文件时，会返回该错误
            Debugger.LogError(w3.error);
        }
        else
        {
            // 缓存文件
            string localFileName = AppConst.resourcesPath + "/DowLoadVideo/" + curFileName;
            File.WriteAllBytes(localFileName, w3.bytes);
            _isVideoFileExistInLocation = true;
            _videoFileLocalPath = localFileName;

            // Plays if the JSON is cached, else fetches it; LoadVideoJsonFile then calls DoPlay
            // once both files are present.
            if (_isVideoJsonFileExistInLocation)
            {
                DoPlay(localFileName);
            }
            else
            {
                StartCoroutine(LoadVideoJsonFile());
            }
        }
    }
    #endregion

    #region 视频配置json文件下载
    private IEnumerator LoadVideoJsonFile()
    {
        // 使用UnityWebRequest替代WWW以遵循Unity的推荐做法
        UnityEngine.Networking.UnityWebRequest request = UnityEngine.Networking.UnityWebRequest.Get(_videoJsonUrl);
        yield return request.SendWebRequest();

        if (request.result == UnityEngine.Networking.UnityWebRequest.Result.Success)
        {
            // 下载完成，处理资产
            string[] ss = _videoJsonUrl.Split('/');
            if (ss != null && ss.Length > 0)
            {
                _curJsonFileName = ss[ss.Length - 1];
                // 缓存JSON文件
                string localJsonFileName = AppConst.resourcesPath + "/DowLoadVideo/" + _curJsonFileName;
                Debugger.Log("LoadFile before:"+request.downloadHandler.text);
                // The text is written to the cache and read back into m_strJson, which ParseJson
                // consumes in DoPlay.
                File.WriteAllText(localJsonFileName, request.downloadHandler.text);
                // 处理下载的资产，例如，加载JSON文件、解析其内容等
                m_strJson = File.ReadAllText(localJsonFileName);
                Debugger.Log("LoadFile after:"+m_strJson);
                _isVideoJsonFileExistInLocation = true;
                _videoJsonFileLocalPath = localJsonFileName;

                // 如果需要，处理视频文件的下载
                if (_isVideoFileExistInLocation)
                {
                    DoPlay(_videoFileLocalPath);
                }
                else
                {
                    StartCoroutine(LoadVideoFile());
                }
            }
        }
        else
        {
            // 处理下载错误
            Debug.Log("Error downloading json asset: " + request.error);
        }
    }
    #endregion
    
    #region Vap核心代码部落

    //从某字符串中获取信息 "[588, 0, 42, 82]"
    public static bool TryParseVector4(string input, out Vector4 result)
    {
        // Brackets are trimmed only at the ends and each part is stripped of spaces and line
        // breaks, so "[588, 0, 42, 82]" yields (588, 0, 42, 82). Three or five parts, or any
        // non-number, return false with a zero result.
        result = Vector4.zero; // 初始化默认值
        if (string.IsNullOrEmpty(input))
            return false;

        // 去除多余的字符
        input = input.Trim(new char[] { '[', ']' });

        string[] parts = input.Split(',').Select(s => s.Trim("\n\r ".ToCharArray())).ToArray();
        if (parts.Length != 4)
        {
            return false;
        }

        float x, y, z, w;
        if (float.TryParse(parts[0], out x) && float.TryParse(parts[1], out y) && float.TryParse(parts[2], out z) && float.TryParse(parts[3], out w))
        {
            result = new Vector4(x, y, z, w);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 解析VAP视频的Json数据
    /// </summary>
    /// <param name="jsonString">json数据字符串</param>
    /// <param name="UVrgb"></param>
    /// <param name="UVa"></param>
    /// <param name="imgInfo"></param>
    /// <returns></returns>
    bool ParseJson(string jsonString, out Vector4 UVrgb, out Vector4 UVa, out Vector4 imgInfo)
    {
        try
        {
            // Only malformed JSON text is caught below; a missing key or wrong value type raises a
            // different exception that leaves the method.
            JObject jsonObject = JObject.Parse(jsonString);
            JObject infoObject = (JObject)jsonObject["info"];

            int v = (int)infoObject["v"]; // 版本号，2有新功能
            int f = (int)infoObject["f"]; // 总帧数
            int w = (int)infoObject["w"]; // 20 自己设置的遮罩，和视频宽高比对应无关
            int h = (int)infoObject["h"]; // 35 自己设置的遮罩，和视频宽高比对应无关
            int fps = (int)infoObject["fps"]; // 帧数
            int videoW = (int)infoObject["videoW"]; // 宽度
            int videoH = (int)infoObject["videoH"]; // 高度

            JArray aFrame = (JArray)infoObject["aFrame"]; // Alpha的通道信息
            JArray rgbFrame = (JArray)infoObject["rgbFrame"]; // rgb通道信息
            int isVapx = (int)infoObject["isVapx"]; // 是否是视频融合方式
            int orien = (int)infoObject["orien"]; // 方向，0 横屏，1 竖屏
            
            bool ok = true;
            Vector4 rgbVector;
            // JArray.ToString gives indented text with line breaks, which is why TryParseVector4
            // strips \n and \r from each part.
            ok &=TryParseVector4(rgbFrame.ToString(), out rgbVector); //[1080, 210, 1080, 1665]获取到rgb通道,1080是宽度，210是y，1080是总宽，1665是视频总高度,顾0.2为多出的比例

            Vector4 aVector;
            ok &= TryParseVector4(aFrame.ToString(), out aVector);//[1080, 1665, 1080, 1665]获取到透明通道,

            if (!ok)
            {
                UVrgb = default(Vector4);
                UVa = default(Vector4);
                imgInfo = default(Vector4);
                return false;
            }

            // 将Unity的坐标系（左下角为原点）转换为视频的坐标系（左上角为原点）
            UVrgb = new Vector4(rgbVector.z / videoW, rgbVector.w / videoH, rgbVector.x / videoW, (videoH - rgbVector.y - rgbVector.w) / videoH);
            UVa = new Vector4(aVector.z / videoW, aVector.w / videoH, aVector.x / videoW, (videoH - aVector.y - aVector.w) / videoH);
            // Carries the video size, used for the RenderTexture, and the JSON w and h, used for
            // the on-screen size.
            imgInfo = new Vector4(videoW*1.0f, videoH*1.0f, w*1.0f, h*1.0f);

            return true;
        }
        catch (JsonReaderException)
        {
            UVrgb = default(Vector4);
        
            UVa = default(Vector4);
        
            imgInfo = default(Vector4);
            return false;
        }
    }
    
    private void DoPlay(string fileName)
    {
        // Releases the texture from an earlier run first, since a looping video calls Play again.
        Clear();
        Vector4 vlpUvRectRGB;
        Vector4 vlpUvRectA;
        Vector4 vlpImgInfo;
        bool parseResult = ParseJson(m_strJson, out vlpUvRectRGB, out vlpUvRectA, out vlpImgInfo);
        if (!parseResult)
            return;
        // A temporary texture sized to the video; it has to go back through ReleaseTemporary,
        // which Clear and OnDestroy do.
        mRt = RenderTexture.GetTemporary((int)vlpImgInfo.x, (int)vlpImgInfo.y, 32);

        mVidoePlayer.gameObject.SetActive(true);
        mVidoePlayer.url = "file:///" + fileName;
        mVidoePlayer.targetTexture = mRt;
        isBeginPlay = true;
        
        m_Mat.SetTexture(m_MainTexD, mRt);
        m_Mat.SetVector("_MainST", vlpUvRectRGB);
        m_Mat.SetVector("_AlphaST", vlpUvRectA);
        mRawImg.material = m_Mat;
        mRawImg.gameObject.SetActive(true);

        //特效可视区域不能大于4个节点大小 策划要求
        //视频按照比例可视  策划改配置有问题的话超出直接裁剪
        RectTransform rt = mRawImg.GetComponent<RectTransform>();
        // A JSON w or h above 400 gives a fixed 500 × 500 box; otherwise w and h are used
        // directly. Example: 300 × 450 becomes 500 × 500, and 300 × 350 stays 300 × 350.
        if (vlpImgInfo.z > 400 || vlpImgInfo.w > 400)
        {
            rt.sizeDelta = new Vector2(500, 500);
        }
        else
        {
            rt.sizeDelta = new Vector2(vlpImgInfo.z, vlpImgInfo.w);
        }
    }

    void Update()
    {
        if (isBeginPlay)
        {
            if (mVidoePlayer != null)
            {
                if (mVidoePlayer.frame > 0)
                {
                    // Once the player reaches its last frame with isLoop set, the whole Play path
                    // runs again from the cached files.
                    if ((mVidoePlayer.frame == (long)(mVidoePlayer.frameCount - 1)) || mVidoePlayer.frame >= (long)(mVidoePlayer.frameCount - 1))
                    {
                        if (isLoop)
                        {
                            Play(urL,_videoJsonUrl);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Releases the texture, waits for the end of the frame, then hides the player and this object
    /// and clears the loop check flag.
    /// </summary>
    IEnumerator OnStop()
    {
        Clear();
        yield return new WaitForEndOfFrame();
        mVidoePlayer.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        isBeginPlay = false;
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

    /// <summary>
    /// Same release as Clear, so the temporary texture is not held after the component is gone.
    /// </summary>
    void OnDestroy()
    {
        mRawImg.texture = null;
        if (mRt != null)
        {
            RenderTexture.ReleaseTemporary(mRt);
            mRt = null;
        }
    }
    #endregion
}
