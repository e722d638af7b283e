/*
 * Shows a Unity VideoPlayer through a RawImage by way of a RenderTexture sized to the RawImage's
 * starting rect. Start centres this object's rect, creates the texture and subscribes to
 * preparation. PlayUrlVideo sets the url and prepares, and the prepared callback then starts
 * playback. ToggleFullscreen switches between the original size and a fixed 2340 by 1080 view
 * rotated 90 degrees.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoPlayerController : MonoBehaviour
{
  public VideoPlayer videoPlayer; // 在Unity编辑器中赋值，对应包含视频播放器的对象
  public RawImage rawImage; // 用于显示视频画面的RawImage组件，在Unity编辑器中赋值
  private RectTransform rawImageRect;
  private int originWidth;
  private int originHeight;
  private bool isFullscreen = false;

  void Start()
  {
    var rectTransform = GetComponent<RectTransform>();
    rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
    rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
    rectTransform.pivot = new Vector2(0.5f, 0.5f);
    rectTransform.anchoredPosition = Vector2.zero;
    rawImageRect = rawImage.GetComponent<RectTransform>();
    // The size is truncated to whole pixels and saved so ToggleFullscreen can restore it.
    originWidth = (int)rawImageRect.rect.width;
    originHeight = (int)rawImageRect.rect.height;

    // The texture has no depth buffer and stays at the starting size, even when the view is
    // enlarged.
    videoPlayer.targetTexture = new RenderTexture(originWidth, originHeight, 0);
    // 将RawImage组件的纹理设置为视频播放器的目标纹理，使视频画面显示在RawImage上
    rawImage.texture = videoPlayer.targetTexture;
    // Subscribed in Start, so a PlayUrlVideo call made before Start prepares the video without
    // starting it.
    videoPlayer.prepareCompleted += OnVideoPrepared;
  }

  private void OnVideoPrepared(VideoPlayer vp)
  {
    try
    {
      videoPlayer.Play();
    }
    catch (System.Exception ex)
    {
      Debugger.LogError(ex.Message);
    }
  }

  // 播放URL视频的函数
  public void PlayUrlVideo(string videoUrl)
  {
    // 设置视频播放器的URL
    videoPlayer.url = videoUrl;
    // Preparing is asynchronous; playback begins in OnVideoPrepared.
    videoPlayer.Prepare();
  }

  // 切换全屏/小屏的函数
  public void ToggleFullscreen()
  {
    if (isFullscreen)
    {
      rawImageRect.sizeDelta = new Vector2(originWidth, originHeight);
      rawImageRect.anchoredPosition = Vector2.zero;
      // 恢复视频播放器方向为横屏
      rawImageRect.localRotation = Quaternion.Euler(0f, 0f, 0f);
      videoPlayer.aspectRatio = VideoAspectRatio.FitVertically;
    }
    else
    {
      // Fixed full-screen size, rotated 90 degrees so the content turns with it, and the video is
      // stretched to fill.
      rawImageRect.sizeDelta = new Vector2(2340, 1080);
      rawImageRect.anchoredPosition = Vector2.zero;
      // 设置视频播放器方向为竖屏
      rawImageRect.localRotation = Quaternion.Euler(0f, 0f, 90f);
      videoPlayer.aspectRatio = VideoAspectRatio.Stretch;
    }
    // The flag flips only after the new layout is applied, so each call alternates between the two
    // states.
    isFullscreen = !isFullscreen;
  }
}
