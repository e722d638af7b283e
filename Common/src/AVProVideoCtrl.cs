/*
 * Plays video for a VideoComponent through one pooled AVPro MediaPlayer behind the IVideo
 * interface, and draws it with a DisplayUGUI child that an AspectRatioFitter fits inside the
 * parent. When there is no player, or the media is not prepared yet, settings and the wish to play
 * are kept in tempInfo and applied later. InitMediaPlayer copies them onto a player it obtains.
 * The Started event seeks to the saved time and then plays or pauses. Init must run first.
 * OnDisable saves a snapshot, OnEnable reopens the saved url, and OnDestroy gives the player back
 * to CommonMediaPlayer's pool.
 */
using RenderHeads.Media.AVProVideo;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AVProVideoCtrl : IVideo
{
  private VideoComponent videoComponent;
  private MediaPlayer mediaPlayer;
  private DisplayUGUI disPlayUGUI;
  private AspectRatioFitter aspectRatioFitter;
  /// <summary>
  /// Holds url, time, volume, mute, looping and play intent while no player exists or media is
  /// loading; it is the source the player is refilled from.
  /// </summary>
  private VideoTempInfo tempInfo = VideoTempInfo.Default();
  /// <summary>
  /// Stays true until the current player has opened media once, so a player just taken from the
  /// pool is always opened, even if its MediaPath matches the url.
  /// </summary>
  private bool newMedia = true;
  
  private Action onCompleted;
  private Action<float> onProgress;
  private Action<bool> onPlayStateChanged;
  private Action onPreCompleted;

  public bool mute
  {
    get
    {
      // Until the Started event marks the media prepared, the stored value is returned rather than
      // the player's.
      if (!isPrepared)
      {
        return tempInfo.mute;
      }
      return mediaPlayer.AudioMuted;
    }
    set
    {
      tempInfo.mute = value;
      if (mediaPlayer != null)
      {
        mediaPlayer.AudioMuted = value;
      }
    }
  }

  public float volume
  {
    get
    {
      if (mediaPlayer == null)
      {
        return tempInfo.volume;
      }
      return mediaPlayer.AudioVolume;
    }
    set
    {
      tempInfo.volume = value;
      if (mediaPlayer != null)
      {
        mediaPlayer.AudioVolume = value;
      }
    }
  }

  public bool isPlaying
  {
    get
    {
      if (mediaPlayer == null || mediaPlayer.Control == null)
      {
        return false;
      }
      return mediaPlayer.Control.IsPlaying();
    }
  }

  public bool isPrepared { get; protected set; }

  public bool isLooping
  {
    get
    {
      if (mediaPlayer == null)
      {
        return tempInfo.isLooping;
      }
      return mediaPlayer.Loop;
    }
    set
    {
      tempInfo.isLooping = value;
      if (mediaPlayer != null)
      {
        mediaPlayer.Loop = value;
      }
    }
  }

  public double totalTime
  {
    get
    {
      if (mediaPlayer != null && mediaPlayer.Info != null)
      {
        return mediaPlayer.Info.GetDuration();
      }
      return tempInfo.totalTime;
    }
  }

  public double time
  {
    get
    {
      if (mediaPlayer != null && mediaPlayer.Control != null)
      {
        return mediaPlayer.Control.GetCurrentTime();
      }
      return tempInfo.time;
    }
    set
    {
      tempInfo.time = value;
      if (mediaPlayer != null && mediaPlayer.Control != null)
      {
        // Clamps the seek to the duration and reports progress from the clamped value: with
        // totalTime 10 and value 12, it seeks to 10 and reports 1.0. tempInfo.time keeps the
        // unclamped 12.
        if (value > totalTime)
        {
          value = totalTime;
        }
        mediaPlayer.Control.Seek(value);
      }
      // Guards the division when the duration is unknown, which reports 0 instead of NaN or
      // Infinity.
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
    get
    {
      if (totalTime == 0)
      {
        return 0;
      }
      return (float)(time / totalTime);
    }
    set
    {
      // Maps a fraction onto seconds through the time setter, for example 0.25 of 40 s seeks to 10
      // s.
      time = totalTime * value;
    }
  }

  public bool isLoading { get; private set; }

  protected bool isInited { get; private set; }

  public void Init(VideoComponent videoComponent)
  {
    // Repeated Init calls are ignored, so only one display child is created.
    if (isInited)
    {
      return;
    }
    this.videoComponent = videoComponent;
    CreateAVProVideo(videoComponent);
    isInited = true;
  }

  private void CreateAVProVideo(VideoComponent videoComponent)
  {
    var video = videoComponent.CreateEmpty("AVProVideo");
    disPlayUGUI = video.gameObject.AddComponent<DisplayUGUI>();
    video.gameObject.AddComponent<CanvasRenderer>();
    // Kept transparent until FirstFrameReady turns it white, so no stale or empty frame shows
    // while loading.
    disPlayUGUI.color = Color.clear;
    // An inactive component gets no player here; OnEnable obtains one later.
    if (videoComponent.gameObject.activeInHierarchy)
    {
      InitMediaPlayer();
    }
    disPlayUGUI.ScaleMode = ScaleMode.StretchToFill;

    aspectRatioFitter = video.gameObject.AddComponent<AspectRatioFitter>();
    aspectRatioFitter.aspectMode = AspectRatioFitter.AspectMode.FitInParent;
  }

  private void InitMediaPlayer()
  {
    if (mediaPlayer == null)
    {
      mediaPlayer = CommonMediaPlayer.GetMediaPlayer();
      newMedia = true;
      disPlayUGUI.Player = mediaPlayer;
      // The pool removes all listeners on recycle, so this subscription lasts only as long as this
      // controller holds the player.
      mediaPlayer.Events.AddListener(OnEvents);
    }
    // Runs on every call, not only for a new player, so stored settings always override what the
    // player currently has.
    this.mute = tempInfo.mute;
    this.isLooping = tempInfo.isLooping;
    this.volume = tempInfo.volume;
  }

  public void SetUrl(string url)
  {
    // Requests made while a load is in progress are dropped, not queued.
    if(isLoading || string.IsNullOrEmpty(url))
    {
      return;
    }
    // When the component is inactive, only the url is recorded, and the saved time is reset when
    // the url changes; OnEnable opens it later.
    if(!this.videoComponent.gameObject.activeSelf)
    {
      if (tempInfo.url == url)
      {
        return;
      }
      tempInfo.time = 0;
      tempInfo.url = url;
      return;
    }
    if (mediaPlayer != null)
    {
      // Skips reopening when this same url is already open and playable.
      if(!newMedia && url == GetMediaUrl())
      {
        if(mediaPlayer.Control != null && mediaPlayer.Control.CanPlay())
        {
          return;
        }
      }
      // A new url starts from 0, while reopening the same url keeps the saved time for the seek in
      // the Started event.
      if (tempInfo.url != url)
      {
        tempInfo.time = 0;
        tempInfo.url = url;
      }
      isLoading = true;
      isPrepared = false;
      if (isPlaying)
      {
        Stop();
      }
      disPlayUGUI.color = Color.clear;
      // Opens asynchronously; isLoading and isPrepared change only in OnEvents, on Started or
      // Error.
      mediaPlayer.OpenMedia(MediaPathType.AbsolutePathOrURL, url, true);
      newMedia = false;

    }
    else
    {
      if (tempInfo.url == url)
      {
        return;
      }
      tempInfo.time = 0;
      tempInfo.url = url;
    }
  }

  public string GetUrl()
  {
    // While inactive, the stored url is reported instead of the player's path.
    if (!this.videoComponent.gameObject.activeInHierarchy)
    {
      return tempInfo.url;
    }
    string path = GetMediaUrl();
    if (string.IsNullOrEmpty(path))
    {
      path = tempInfo.url;
    }
    return path;
  }

  private string GetMediaUrl()
  {
    if (mediaPlayer == null)
    {
      return null;
    }
    if(mediaPlayer.MediaPath == null)
    {
      return null;
    }
    // Only paths opened as AbsolutePathOrURL count; other path types give null, and GetUrl then
    // falls back to tempInfo.url.
    if(mediaPlayer.MediaPath.PathType != MediaPathType.AbsolutePathOrURL)
    {
      return null;
    }
    return mediaPlayer.MediaPath.Path;
  }

  public void Play()
  {
    if (!isPrepared)
    {
      // Before preparation this only records intent; the Started event calls Play or Pause from
      // it.
      tempInfo.isPlaying = true;
      return;
    }
    // Prevents a duplicate true notification when playback is already running.
    if (isPlaying)
    {
      return;
    }
    mediaPlayer?.Play();
    onPlayStateChanged?.Invoke(true);
  }

  public void Pause()
  {
    if (!isPrepared)
    {
      tempInfo.isPlaying = false;
      return;
    }
    if (!isPlaying)
    {
      return;
    }
    mediaPlayer?.Pause();
    onPlayStateChanged?.Invoke(false);
  }

  public void Stop()
  {
    if (!isPrepared)
    {
      tempInfo.isPlaying = false;
      return;
    }
    // Unlike Pause, this has no isPlaying check, so a false notification fires even if already
    // stopped.
    mediaPlayer?.Stop();
    onPlayStateChanged?.Invoke(false);
  }

  public void Update()
  {
    // Called each frame from VideoComponent.Update; progress is reported only while playing.
    if (isPlaying)
    {
      onProgress?.Invoke(progress);
    }
  }

  public Material GetMaterial()
  {
    if (disPlayUGUI == null)
    {
      return null;
    }
    return disPlayUGUI.material;
  }

  public void SetMaterial(Material mat)
  {
    if (disPlayUGUI == null)
    {
      return;
    }
    disPlayUGUI.material = mat;
  }

  public void SetSize(Vector2 size)
  {
    // Turns off the fitter so it does not override the fixed size, and centres the anchors so
    // sizeDelta becomes the absolute size.
    if (aspectRatioFitter)
    {
      aspectRatioFitter.enabled = false;
    }
    var rt = disPlayUGUI.transform as RectTransform;
    rt.anchorMin = new Vector2(0.5f, 0.5f);
    rt.anchorMax = new Vector2(0.5f, 0.5f);
    rt.sizeDelta = size;
  }

  public Texture GetTexture()
  {
    // Needs mediaPlayer to be set, which only happens once the component has been active.
    return mediaPlayer.TextureProducer.GetTexture();
  }

  /// <summary>
  /// Each of these setters replaces the previous callback, so only one listener exists per event.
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
    // Gets or refills the player, then reopens the url saved by OnDisable or by an inactive
    // SetUrl.
    InitMediaPlayer();
    SetUrl(tempInfo.url);
  }

  private void MakeCurrentTempInfo()
  {
    tempInfo.url = GetUrl();
    tempInfo.isLooping = isLooping;
    tempInfo.isPlaying = isPlaying;
    tempInfo.mute = mute;
    tempInfo.time = time;
    tempInfo.totalTime = totalTime;
    tempInfo.volume = volume;
  }

  public void OnDisable()
  {
    // The snapshot is taken before pausing, so the saved isPlaying records the state from before
    // the component was disabled.
    MakeCurrentTempInfo();
    this.Pause();
  }

  public void OnDestroy()
  {
    DestroyMedia();
    tempInfo = null;
    disPlayUGUI = null;
    isPrepared = false;
    onCompleted = null;
    onProgress = null;
    onPreCompleted = null;
    onPlayStateChanged = null;
  }

  public void DestroyMedia()
  {
    if (mediaPlayer != null)
    {
      // The player goes back to the pool, and newMedia is set so the next player gets opened
      // fresh.
      CommonMediaPlayer.RecycleMediaPlayer(mediaPlayer);
      mediaPlayer = null;
      isLoading = false;
    }
    newMedia = true;
  }

  protected virtual void OnEvents(MediaPlayer player, MediaPlayerEvent.EventType eventType, ErrorCode errorCode)
  {
    switch (eventType)
    {
      case MediaPlayerEvent.EventType.MetaDataReady:
        {
          // Applies stored settings again once metadata exists, because opening media may change
          // them on the player.
          this.volume = tempInfo.volume;
          this.isLooping = tempInfo.isLooping;
          this.mute = tempInfo.mute;
          float width = mediaPlayer.Info.GetVideoWidth();
          float height = mediaPlayer.Info.GetVideoHeight();
          if (aspectRatioFitter)
          {
            // A zero dimension would divide by zero, so a square ratio is used; 1920 by 1080 gives
            // about 1.78.
            if (width == 0 || height == 0)
            {
              aspectRatioFitter.aspectRatio = 1;
            }
            else
            {
              aspectRatioFitter.aspectRatio = width / height;
            }
          }
          break;
        }
      case MediaPlayerEvent.EventType.Started:
        {
          isLoading = false;
          // Seeks to the saved position before isPrepared is set; Play and Pause below need
          // isPrepared to be true.
          time = tempInfo.time;
          isPrepared = true;
          // Fires before the play state is applied, so the listener sees a prepared but not yet
          // resumed player.
          onPreCompleted?.Invoke();
          if (tempInfo.isPlaying)
          {
            Play();
          }
          else
          {
            Pause();
          }
          break;
        }
      case MediaPlayerEvent.EventType.ReadyToPlay:
        {
          break;
        }
      case MediaPlayerEvent.EventType.FirstFrameReady:
        {
          disPlayUGUI.color = Color.white;
          break;
        }
      case MediaPlayerEvent.EventType.FinishedPlaying:
        {
          onPlayStateChanged?.Invoke(false);
          onCompleted?.Invoke();
          break;
        }
      case MediaPlayerEvent.EventType.Error:
        {
          Debug.Log("AVPRO  发生了报错：" + errorCode.ToString());
          // Clearing isLoading lets SetUrl accept a new url; isPrepared stays false after an
          // error.
          isLoading = false;
          break;
        }
    }
  }
}
