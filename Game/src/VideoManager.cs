/*
 * Plays one video clip at a time through a single VideoPlayer that renders into a screen-sized
 * RenderTexture, which a UIRawImage displays under a black mask that fades out over the first half
 * second. Start sets up the player and the image, so it must run before Play. Play loads the clip
 * through ResourceManager, turns both components on, resets the mask timer and records the name.
 * Update advances the fade and calls Stop once the player no longer reports playing. Stop halts
 * the player and unloads the asset bundle named by the first recorded entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class VideoData
{
    /// <summary>
    /// 视频播放结束的回调委托
    /// </summary>
    /// <param name="player"></param>
    public delegate void EndBack(VideoPlayer player);
    /// <summary>
    /// 视频播放器结束回调
    /// </summary>
    public EndBack onEnd;
    /// <summary>
    /// 视频ID
    /// </summary>
    public int videoID = 0;
    /// <summary>
    /// 视频播放器
    /// </summary>
    public VideoPlayer player = null;
    /// <summary>
    /// 视频剪辑
    /// </summary>
    public VideoClip clip = null;
    /// <summary>
    /// 视频播放时间
    /// </summary>
    public double time = 0;
    /// <summary>
    /// 视频是否正在使用
    /// </summary>
    public bool isUsing = false;
    /// <summary>
    /// 视频是否准备就绪
    /// </summary>
    public bool isReady = false;
    /// <summary>
    /// 视频是否正在播放
    /// </summary>
    public bool isPlay = false;
    /// <summary>
    /// 视频是否播放结束
    /// </summary>
    public bool isEnd = false;
    /// <summary>
    /// 视频序列号
    /// </summary>
    public int videoSn = -1;
}

public class VideoResmap
{
    /// <summary>
    ///视屏序列号
    /// </summary>
    public int sn;
    /// <summary>
    /// 视屏名字
    /// </summary>
    public String name;
    /// <summary>
    /// 是否循环
    /// </summary>
    public Boolean loop;
    /// <summary>
    /// 渲染模式
    /// </summary>
    public VideoRenderMode mode;
    
}

public class VideoManager : MonoBehaviour
{
    public Transform MovObj;
    private RenderTexture m_Rt = null;


    /// <summary>
    /// Assigned only in Start, so it stays null until this component has started.
    /// </summary>
    public static VideoManager instance;

    private UIRawImage _rawImg;
    private VideoPlayer _videPlayer;

    bool m_isPlaying = false;

    public UIImage m_MaskImg;
    private float m_MasDTime = 0f; //遮罩过渡效果时间

    /// <summary>
    /// Each successful Play appends a name, but Stop reads only index 0, so later names are never
    /// used for unloading.
    /// </summary>
    List<string> m_PlayMovieNameList;

    void Start()
    {
        instance = this;

        _videPlayer = this.gameObject.GetComponent<VideoPlayer>();
        _videPlayer.clip = null;
        _videPlayer.isLooping = false;
        _videPlayer.playOnAwake = false;
        _videPlayer.waitForFirstFrame = true;
        _videPlayer.skipOnDrop = true;
        _videPlayer.renderMode = VideoRenderMode.RenderTexture;
        // The texture size is read from the screen once, when Start runs.
        m_Rt = new RenderTexture(Screen.width, Screen.height, 0);
        _videPlayer.targetTexture = m_Rt;
        _videPlayer.audioOutputMode = VideoAudioOutputMode.None;
        _videPlayer.targetCamera = UIManager.instance.GetUICamera();
        _videPlayer.aspectRatio = VideoAspectRatio.FitHorizontally;
        _videPlayer.playbackSpeed = 1f;
        // Kept disabled, with the raw image hidden, until Play supplies a clip.
        _videPlayer.enabled = false;

        _rawImg = MovObj.gameObject.GetComponent<UIRawImage>();
        _rawImg.enabled = false;
        _rawImg.color = Color.black;
        _rawImg.texture = m_Rt;
        _rawImg.raycastTarget = true;

        m_PlayMovieNameList = new List<string>();

    }

    void OnApplicationFocus(bool focus)
    {
    }

    public void Play(string vdName, bool isLoop = false)
    {
        // When no clip comes back, the method returns without touching any state.
        VideoClip vdClip = ResourceManager.instance.PlayVideo(vdName, "Video");
        if (vdClip != null)
        {
            _videPlayer.clip = vdClip;
            _videPlayer.isLooping = isLoop;
            _videPlayer.enabled = true;
            _rawImg.enabled = true;
            _rawImg.color = Color.white;
            _videPlayer.Play();
            m_isPlaying = true;

            m_MaskImg.gameObject.SetActive(true);
            // The mask starts fully opaque black and Update fades it to clear.
            m_MaskImg.color = new Color(0f,0f,0f,1f);
            m_MasDTime = 0f;

            MovObj.gameObject.SetActive(true);
            m_PlayMovieNameList.Add(vdName);
        }
    }

    /// <summary>
    /// 关闭视频播放
    /// </summary>
    public void Stop()
    {
        // The flag makes repeated calls do nothing until the next Play sets it again.
        if (m_isPlaying)
        {
            m_isPlaying = false;
            _videPlayer.Stop();
           
            MovObj.gameObject.SetActive(true);

            if (m_PlayMovieNameList.Count > 0)
            {
                string playMovieName = m_PlayMovieNameList[0];
                // An empty recorded name skips the unload call.
                if (playMovieName != "")
                {
                    ResourceManager.instance.UnloadAssetBundle(playMovieName, "Video", false);
                }
            }
        }
    }
    /// <summary>
    /// 更新遮罩过渡并检测播放结束
    /// </summary>
    void Update()
    {
        if (m_isPlaying)
        {
            m_MasDTime += Time.deltaTime;
            // Once 0.5 seconds have passed, the mask is deactivated the first time this check
            // runs.
            if (m_MasDTime >= 0.5f && m_MaskImg.gameObject.activeSelf)
            {
                m_MaskImg.gameObject.SetActive(false);
            }
            else
            {
                // Alpha runs linearly from 1 to 0 over 0.5 seconds: at 0.25 s, (0.5 − 0.25) / 0.5
                // = 0.5. Past 0.5 s the value is negative and the clamp holds it at 0.
                float alpha = 0.5f - m_MasDTime;
                alpha = alpha / 0.5f;
                m_MaskImg.color = new Color(0,0,0, Mathf.Clamp01(alpha));
            }
            // A clip played with isLoop set keeps reporting playing, so it only stops through an
            // explicit Stop call.
            if (!_videPlayer.isPlaying)
            {
                Stop();
            }
        }
    }

}
