/*
 * Wraps a Unity VideoPlayer that renders into a RenderTexture shown by a RawImage, and reports
 * progress, play state, preparation and completion through single callbacks. Init must run before
 * the playback methods, since it builds the player object and hooks the prepare and loop-point
 * events. Mute, volume, looping, time and the wanted play state are kept in a VideoTempInfo, so
 * values set before preparation are applied once it finishes. SetUrl starts preparation,
 * VideoPreCompleted starts playback, and one frame later Wait reapplies the stored settings and
 * shows the image.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoPlayerCtrl: IVideo
{
    /// <summary>
    /// Holds the settings last requested by callers; it stands in for the player's values while
    /// videoPlayer is null and is reapplied in Wait after each preparation.
    /// </summary>
    private VideoTempInfo tempInfo = VideoTempInfo.Default();
    
    /// <summary>
    /// Supplies object creation and the coroutine host that VideoPreCompleted uses to start Wait.
    /// </summary>
    private VideoComponent videoComponent;
    
    // 播放完成回调
    private Action onCompleted;
    // 播放进度回调
    private Action<float> onProgress;
    // 播放状态回调
    private Action<bool> onPlayStateChanged;
    // 缓冲完成回调
    private Action onPreCompleted;
    // 渲染贴图
    private RenderTexture rt;
    // 视频画面
    private RawImage contentImg;
    // 视频播放器
    private VideoPlayer videoPlayer;
    // 视频画面比例
    private AspectRatioFitter aspectRatioFitter;

    #region 属性
    public bool mute
    {
        // Audio track 0 is the only track read or written here.
        get => videoPlayer == null ? tempInfo.mute : videoPlayer.GetDirectAudioMute(0);
        set
        {
            tempInfo.mute = value;
            if (videoPlayer != null)
            {
                videoPlayer.SetDirectAudioMute(0, value);
            }
        }
    }
    public float volume
    {
        get => videoPlayer == null ? tempInfo.volume : videoPlayer.GetDirectAudioVolume(0);
        set
        {
            tempInfo.volume = value;
            if (videoPlayer != null)
            {
                videoPlayer.SetDirectAudioVolume(0, value);
            }
        }
    }
    /// <summary>
    /// Both flags report false while no player exists, rather than throwing.
    /// </summary>
    public bool isPlaying => !(videoPlayer == null) && videoPlayer.isPlaying;

    public bool isPrepared => !(videoPlayer == null) && videoPlayer.isPrepared;

    public bool isLooping
    {
        get => videoPlayer == null ? tempInfo.isLooping : videoPlayer.isLooping;
        set
        {
            tempInfo.isLooping = value;
            if (videoPlayer != null)
            {
                videoPlayer.isLooping = value;
            }
        }
    }
    public double totalTime => videoPlayer == null ? tempInfo.totalTime : videoPlayer.length;
    public double time
    {
        get => videoPlayer == null ? tempInfo.time : videoPlayer.time;
        set
        {
            // The unclamped request is stored first so Wait can reapply it after preparation; the
            // player only seeks once prepared.
            tempInfo.time = value;
            // Clamps to the length, e.g. asking for 120 on a 90-second clip seeks to 90 and
            // reports progress 1.
            if (value > totalTime)
            {
                value = totalTime;
            }
            if (isPrepared && videoPlayer != null)
            {
                videoPlayer.time = value;
            }
            // Guards the division: with no known length, progress reports 0.
            if (totalTime == 0)
            {
                onProgress?.Invoke(0);
            }
            else
            {
                onProgress?.Invoke((float)(value / totalTime));
            }
        }
    }
    public float progress
    {
        get => totalTime == 0 ? 0 : (float)(time / totalTime);
        // Progress 0.5 on a 90-second clip sets time to 45, which also fires onProgress through
        // the time setter.
        set => time = totalTime * value;
    }
    protected bool isInited
    {
        get;
        private set;
    }
    #endregion

    public void Init(VideoComponent videoComponent)
    {
        // A second call is ignored, so the player and render texture are created once.
        if (isInited)
        {
            return;
        }
        this.videoComponent = videoComponent;
        CreateVideoPlayer(videoComponent);
        // FitInside scales the video to fit the render texture without cropping.
        videoPlayer.waitForFirstFrame = true;
        videoPlayer.playOnAwake = false;
        videoPlayer.playbackSpeed = 1;
        videoPlayer.aspectRatio = VideoAspectRatio.FitInside;
        // These handlers drive the prepare-then-play sequence and the completion callbacks.
        videoPlayer.prepareCompleted += VideoPreCompleted;
        videoPlayer.loopPointReached += VideoPlayCompleted;
        isInited = true;
    }

    private void CreateVideoPlayer(VideoComponent videoComponent)
    {
        // Starts at 256x256 with a 24-bit depth buffer; VideoPreCompleted resizes it to the
        // video's resolution.
        rt = new RenderTexture(256,256,24);
        rt.Create();
        var go = videoComponent.CreateEmpty("Video Player", null);
        videoPlayer = go.gameObject.AddComponent<VideoPlayer>();
        contentImg = go.gameObject.AddComponent<RawImage>();
        contentImg.texture = rt;
        videoPlayer.targetTexture = rt;
        // Kept transparent until the first frame is ready, so no blank texture shows.
        contentImg.color = Color.clear;
        aspectRatioFitter = go.gameObject.AddComponent<AspectRatioFitter>();
        aspectRatioFitter.aspectMode = AspectRatioFitter.AspectMode.FitInParent;
    }

    public void SetUrl(string url)
    {
        // Null, empty, or the current URL do nothing, so setting an identical URL never restarts
        // playback.
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        if (url == GetUrl())
        {
            return;
        }
        // Hides the image again until the new clip is prepared.
        contentImg.color = Color.clear;
        videoPlayer.source = VideoSource.Url;
        videoPlayer.url = url;
        Restart();
    }
    public string GetUrl()
    {
        return videoPlayer.url;
    }
    public void Play()
    {
        // The wanted state is stored even when already playing, so OnEnable and Wait keep
        // honouring it; the callback fires only on an actual change.
        tempInfo.isPlaying = true;
        if (videoPlayer.isPlaying)
        {
            return;
        }
        videoPlayer.Play();
        onPlayStateChanged?.Invoke(true);
    }

    public void Pause()
    {
        tempInfo.isPlaying = false;
        if (!videoPlayer.isPlaying)
        {
            return;
        }
        videoPlayer.Pause();
        onPlayStateChanged?.Invoke(false);
    }
    public void Stop()
    {
        tempInfo.isPlaying = false;
        // Unlike Pause, Stop always fires the callback, even when already stopped.
        videoPlayer.Stop();
        onPlayStateChanged?.Invoke(false);
    }
    public void Update()
    {
        // Progress is reported only while playing.
        if (videoPlayer != null && videoPlayer.isPlaying)
        {
            onProgress?.Invoke(progress);
        }
    }
    public Material GetMaterial()
    {
        if (contentImg == null)
        {
            return null;
        }
        return contentImg.material;
    }
    public void SetMaterial(Material mat)
    {
        if (contentImg == null)
        {
            return;
        }
        contentImg.material = mat;
    }
    public void SetSize(Vector2 size)
    {
        // Disables the fitter so it no longer overrides the fixed size; anchoring both corners at
        // the middle centres the image.
        if (aspectRatioFitter != null)
        {
            aspectRatioFitter.enabled = false;
        }
        // This local rt is the image's RectTransform, not the render texture field.
        var rt = contentImg.transform as RectTransform;
        rt.anchorMin = new Vector2(0.5f, 0.5f);
        rt.anchorMax = new Vector2(0.5f, 0.5f);
        rt.sizeDelta = size;
    }

    public Texture GetTexture()
    {
        return rt;
    }

    /// <summary>
    /// Each registration replaces the previous handler rather than adding to it.
    /// </summary>
    public void OnPreCompleted(Action onPreCompleted)
    {
        this.onPreCompleted = onPreCompleted;
    }
    public void OnProgress(Action<float> onProgress)
    {
        this.onProgress = onProgress;
    }
    public void OnPlayStateChanged(Action<bool> onPlayStateChanged)
    {
        this.onPlayStateChanged = onPlayStateChanged;
    }
    public void OnCompleted(Action onCompleted)
    {
        this.onCompleted = onCompleted;
    }

    public void OnEnable()
    {
        // Resumes only if the last requested state was playing.
        if (tempInfo.isPlaying)
        {
            Play();
        }
    }

    public void OnDisable()
    {
        // 记录播放进度
        tempInfo.time = time;
    }
    
    public void OnDestroy()
    {
        // Needs Init to have run, since videoPlayer is used without a null check; afterwards the
        // properties fall back to tempInfo.
        videoPlayer.Stop();
        onCompleted = null;
        onProgress = null;
        onPreCompleted = null;
        onPlayStateChanged = null;
        videoPlayer = null;
        rt = null;
    }
    private void Restart()
    {
        // Stopping first fires onPlayStateChanged(false) when playing.
        if (isPlaying)
        {
            Stop();    
        }
        videoPlayer.playbackSpeed = 1;
        // Releases the texture's contents so the old clip's frame is not kept; time resets to 0 so
        // Wait starts the new clip from the beginning.
        videoPlayer.targetTexture.Release();
        videoPlayer.waitForFirstFrame = true;
        videoPlayer.frame = 0;
        tempInfo.time = 0;
        // Preparation is asynchronous; prepareCompleted later calls VideoPreCompleted.
        videoPlayer.Prepare();
    }
    
    // 视频准备完成
    protected virtual void VideoPreCompleted(VideoPlayer source)
    {
        // 设置视频分辨率
        rt.width = (int)videoPlayer.width;
        rt.height = (int)videoPlayer.height;
        // Example: a 1920x1080 video gives a ratio of about 1.78.
        if ( aspectRatioFitter)
        {
            aspectRatioFitter.aspectRatio = (float)rt.width / (float)rt.height;
        }
        onProgress?.Invoke(progress);
        videoPlayer.Play(); //跳过前面的黑帧，不然会捕获到黑色纹理
        // Wait runs on the component because StartCoroutine needs a MonoBehaviour and this class
        // is not one.
        videoComponent.StartCoroutine(Wait());
    }

    private IEnumerator Wait()
    {
        // After one frame the image is shown and the stored settings are applied; Play or Pause
        // then settles the player, so a clip prepared while tempInfo.isPlaying is false is paused
        // right after the automatic Play.
        yield return Yielders.EndOfFrame;
        contentImg.color = Color.white;
        videoPlayer.SetDirectAudioMute(0, tempInfo.mute);
        videoPlayer.SetDirectAudioVolume(0, tempInfo.volume);
        videoPlayer.isLooping = tempInfo.isLooping;
        // Assigning through the property seeks and reports progress.
        time = tempInfo.time;
        if (tempInfo.isPlaying)
        {
            Play();
        }
        else
        {
            Pause();
        }
        // Fires only after the settings are in place.
        onPreCompleted?.Invoke();
    }

    // 视频播放完成
    protected virtual void VideoPlayCompleted(VideoPlayer source)
    {
        // The loop point is reached on every pass of a looping clip, but the callbacks fire only
        // when not looping.
        if (!isLooping)
        {
            onPlayStateChanged?.Invoke(false);
            onCompleted?.Invoke();
        }
    }
}
