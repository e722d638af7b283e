/*
 * Front end for a video backend (IVideo) that is created on first use: VideoPlayerCtrl or
 * AVProVideoCtrl, where any Huawei device model is forced onto VideoPlayer. Properties and
 * callbacks pass straight through. Awake applies the inspector defaults. It also reads VAP JSON
 * that places the colour and alpha regions in pixels inside each frame. It turns them into scale
 * and offset vectors on the backend material, binds the video texture and sets the display size.
 * Unity enable, disable and destroy are forwarded to the backend.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Game;
using Material = UnityEngine.Material;
using Random = UnityEngine.Random;
using Shader = UnityEngine.Shader;
using Debug = UnityEngine.Debug;
using Vector2 = UnityEngine.Vector2;
using Vector4 = UnityEngine.Vector4;

public class VideoComponent : MonoBehaviour
{
  public enum VideoPlayMode
  {
    VideoPlayer,
    AVProVideo
  }

  /// <summary>
  /// Pixel rectangles (x, y, width, height) of the colour and alpha regions, with the full video
  /// size they are measured against.
  /// </summary>
  private struct VideoPosConfig
  {
    public Vector4 uvRGB;
    public int videoWidth;
    public int videoHeight;
    public Vector4 uvA;
  }

  [SerializeField]
  private VideoPlayMode playMode = VideoPlayMode.AVProVideo;
  [SerializeField]
  private bool _defaultLooping;
  [SerializeField]
  [Range(0, 1)]
  private float _defaultVolume = 1f;
  [SerializeField]
  private bool _defaultMute;
  [SerializeField]
  private bool playOnAwake;
  [SerializeField]
  private string _defaultUrl;
  [SerializeField]
  private Shader shader;
  
  public bool mute
  {
    get
    {
      return video.mute;
    }
    set
    {
      video.mute = value;
    }
  }

  public float volume
  {
    get
    {
      return video.volume;
    }
    set
    {
      video.volume = value;
    }
  }

  public bool isLooping
  {
    get
    {
      return video.isLooping;
    }
    set
    {
      video.isLooping = value;
    }
  }

  public bool isPlaying
  {
    get
    {
      if (!isPrepared)
      {
        return false;
      }
      return video.isPlaying;
    }
  }

  public bool isPrepared
  {
    get
    {
      return video.isPrepared;
    }
  }

  public string url
  {
    get
    {
      return video.GetUrl();
    }
    set
    {
      video.SetUrl(value);
    }
  }

  public double totalTime
  {
    get
    {
      return video.totalTime;
    }
  }

  public double time
  {
    get
    {
      return video.time;
    }
    set
    {
      video.time = value;
    }
  }

  public float progress
  {
    get
    {
      return video.progress;
    }
    set
    {
      video.progress = value;
    }
  }

  public Material material
  {
    get
    {
      return video.GetMaterial();
    }
    set
    {
      video.SetMaterial(value);
    }
  }

  private IVideo _video;
  /// <summary>
  /// The first access from any member creates and initialises the backend, including from Awake.
  /// </summary>
  private IVideo video
  {
    get
    {
      if (_video == null)
      {
        _video = InitVideo();
      }
      return _video;
    }
  }

  private static bool checkedHuaWei;
  private static bool _isHuaWei;
  /// <summary>
  /// Static, so the device model is checked once for all instances; the match is a lowercase
  /// substring test.
  /// </summary>
  private static bool isHuaWei
  {
    get
    {
      if (checkedHuaWei)
      {
        return _isHuaWei;
      }
      _isHuaWei = SystemInfo.deviceModel.ToLower().Contains("huawei");
      checkedHuaWei = true;
      Debugger.Log($"是不是华为手机：{_isHuaWei}");
      return _isHuaWei;
    }
  }

  void Awake()
  {
    if (shader != null)
    {
      // Each component gets its own material instance, so UV changes from SetVapJson do not spread
      // to others.
      video.SetMaterial(new Material(shader));
    }
    // The url reads back through the backend, so the default applies only if nothing was stored
    // yet.
    if (!string.IsNullOrEmpty(_defaultUrl) && string.IsNullOrEmpty(url))
    {
      video.SetUrl(_defaultUrl);
    }
    video.isLooping = _defaultLooping;
    video.mute = _defaultMute;
    video.volume = _defaultVolume;

    if (playOnAwake && !string.IsNullOrEmpty(url))
    {
      video.Play();
    }
  }

  private IVideo InitVideo()
  {
    if (isHuaWei)
    {
      // Set before the switch, so the later VAP UV calculation also follows VideoPlayer mode.
      playMode = VideoPlayMode.VideoPlayer;
    }
    IVideo video = null;
    switch (playMode)
    {
      case VideoPlayMode.VideoPlayer:
        video = new VideoPlayerCtrl();
        break;
      case VideoPlayMode.AVProVideo:
        video = new AVProVideoCtrl();
        break;
    }
    video.Init(this);
    return video;
  }

  private void Update()
  {
    video?.Update();
  }

  public void Play()
  {
    video.Play();
  }

  public void Pause()
  {
    video.Pause();
  }

  public void Stop()
  {
    video.Stop();
  }
  
  public void OnPreCompleted(Action onPreCompleted)
  {
    video.OnPreCompleted(onPreCompleted);
  }

  public void OnProgress(Action<float> onProgress)
  {
    video.OnProgress(onProgress);
  }

  public void OnCompleted(Action onCompleted)
  {
    video.OnCompleted(onCompleted);
  }

  public void OnPlayStateChanged(Action<bool> onPlayStateChanged)
  {
    video.OnPlayStateChanged(onPlayStateChanged);
  }

  public RectTransform CreateEmpty(string name, Transform parent = null)
  {
    var go = new GameObject(name);
    RectTransform rt = go.AddComponent<RectTransform>();
    if (parent == null)
    {
      rt.SetParent(transform);
    }
    else
    {
      rt.SetParent(parent);
    }
    rt.localScale = Vector3.one;
    rt.pivot = new Vector2(0.5f, 0.5f);
    rt.anchorMin = Vector2.zero;
    rt.anchorMax = Vector2.one;
    rt.offsetMax = Vector2.zero;
    rt.offsetMin = Vector2.zero;
    return rt;
  }

  public IVideo GetVideo()
  {
    return video;
  }
  
  public void SetVapUrl(string url)
  {
    UnityWebRequest web = UnityWebRequest.Get(url);
    // The callback runs on completion without checking the request result, so everything rests on
    // ParseVapJson accepting the text.
    web.SendWebRequest().completed += (op) =>
    {
      string jsonContent = web.downloadHandler.text;
      SetVapJson(jsonContent);
    };
  }

  public void SetVapJson(string json)
  {
    // Expects a material, which exists when a shader was assigned, because the vectors are written
    // onto it.
    var mat = video.GetMaterial();
    if (!ParseVapJson(json, out Vector4 UVrgb, out Vector4 UVa, out Vector4 imgInfo)) return;
    mat.SetVector("_MainTex_ST", UVrgb);
    mat.SetVector("_AlphaST", UVa);
    mat.SetTexture(m_MainTexD, video.GetTexture());
    // Sets the display to the image size from the JSON, which also turns off aspect fitting in the
    // AVPro backend.
    video.SetSize(new Vector2(imgInfo.z, imgInfo.w));
  }
  
  /// <summary>
  /// Only JsonReaderException is caught; exceptions from missing keys or bad casts go to the
  /// caller.
  /// </summary>
  public bool ParseVapJson(string jsonString, out Vector4 UVrgb, out Vector4 UVa, out Vector4 imgInfo)
  {
    bool isSuccess = true;
    try
    {
      // 解析JSON字符串为JObject
      JObject jsonObject = (JObject)JObject.Parse(jsonString)["info"];

      // 获取JSON对象中的属性值
      VideoPosConfig config = default;
      int version = (int)jsonObject["v"];
      int frames = (int)jsonObject["f"];
      int imgW = (int)jsonObject["w"];
      int imgH = (int)jsonObject["h"];
      int fps = (int)jsonObject["fps"];
      config.videoWidth = (int)jsonObject["videoW"];
      config.videoHeight = (int)jsonObject["videoH"];
      var aFrame = (JArray)jsonObject["aFrame"];
      var rgbFrame = (JArray)jsonObject["rgbFrame"];
      int vapx = (int)jsonObject["isVapx"];
      int rotation = (int)jsonObject["orien"];
      // Short-circuits, so the alpha rectangle is parsed only after the colour rectangle succeeds.
      isSuccess = isSuccess && TryParseVector4(rgbFrame.ToString(), out config.uvRGB);
      isSuccess = isSuccess && TryParseVector4(aFrame.ToString(), out config.uvA);

      if (!isSuccess)
      {
        UVrgb = default;
        UVa = default;
        imgInfo = default;
        return false;
      }
      // Mode 1 flips the vertical offset; it is used on Android and for VideoPlayer, and mode 0
      // for AVPro elsewhere.
      if (Application.platform == RuntimePlatform.Android)
      {
        CalculateUV(1, out UVrgb, out UVa, ref config);
      }
      else
      {
        if (playMode == VideoPlayMode.AVProVideo)
        {
          CalculateUV(0, out UVrgb, out UVa, ref config);
        }
        else
        {
          CalculateUV(1, out UVrgb, out UVa, ref config);
        }
      }
      // x and y hold the video size, and z and w the output image size that SetSize uses.
      imgInfo = new Vector4(config.videoWidth * 1f, config.videoHeight * 1f, imgW * 1f, imgH * 1f);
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

  private bool TryParseVector4(string input, out Vector4 result)
  {
    // 初始化默认返回值
    result = Vector4.zero;

    // 前置校验
    if (string.IsNullOrEmpty(input)) return false;

    // 清理格式符号
    input = input.Trim(new[] { '[', ']' });
    // JArray text has brackets and line breaks, so "[0, 0, 540, 960]" becomes four trimmed parts
    // and then (0, 0, 540, 960).
    string[] parts = input.Split(',') // 按逗号分割
        .Select(s => s.Trim("\n\r ".ToCharArray())) // 去除每段空格
        .ToArray();

    // 必须包含4个元素
    if (parts.Length != 4) return false;

    // 依次解析四个数值
    if (float.TryParse(parts[0], out float x) &&
                      float.TryParse(parts[1], out float y) &&
                      float.TryParse(parts[2], out float z) &&
                      float.TryParse(parts[3], out float w))
    {
      result = new Vector4(x, y, z, w);
      return true;
    }

    return false;
  }

  private int m_MainTexD = Shader.PropertyToID("_MainTex");
  /// <summary>
  /// Turns a pixel rect into (w/W, h/H, x/W, offsetY). For a 1000 by 1000 video with alpha
  /// [0,0,500,500], mode 1 gives (0.5, 0.5, 0, 0.5) from (1000-0-500)/1000. A zero video size gives
  /// Infinity or NaN, not an exception.
  /// </summary>
  private static void CalculateUV(int mode, out Vector4 UVrgb, out Vector4 UVa, ref VideoPosConfig config)
  {
    if (mode == 0)
    {
      UVrgb = new Vector4(config.uvRGB.z / config.videoWidth, config.uvRGB.w / config.videoHeight, config.uvRGB.x / config.videoWidth, config.uvRGB.y / config.videoHeight);
      UVa = new Vector4(config.uvA.z / config.videoWidth, config.uvA.w / config.videoHeight, config.uvA.x / config.videoWidth, config.uvA.y / config.videoHeight);
    }
    else
    {
      UVrgb = new Vector4(config.uvRGB.z / config.videoWidth, config.uvRGB.w / config.videoHeight, config.uvRGB.x / config.videoWidth, (config.videoHeight - config.uvRGB.y - config.uvRGB.w) / config.videoHeight);
      UVa = new Vector4(config.uvA.z / config.videoWidth, config.uvA.w / config.videoHeight, config.uvA.x / config.videoWidth, (config.videoHeight - config.uvA.y - config.uvA.w) / config.videoHeight);
    }
  }

  protected virtual void OnDisable()
  {
    video?.OnDisable();
  }

  protected virtual void OnEnable()
  {
    video?.OnEnable();
  }

  protected virtual void OnDestroy()
  {
    // Uses the field directly so that destroying the component never creates a backend through the
    // getter.
    _video?.OnDestroy();
    _video = null;
    shader = null;
  }
}
