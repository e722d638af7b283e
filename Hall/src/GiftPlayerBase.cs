/*
 * Shared playback flow. Init reads the reply's SVGA and video URLs and three prefab slots (SVGA
 * prefab, its parent and the video component). Play uses SVGA first, video second, and completes
 * immediately when both URLs are empty.
 */
using System;
using SimpleJSON;
using Selrevio;
using UnityEngine;

public abstract class GiftPlayerBase:IGiftPlayer
{
    protected JSONNode giftNode;
    protected Transform svgaParent;
    protected GameObject svgaPrefab;
    protected VideoComponent videoComponent;
    protected string svagUrl;
    protected string videoUrl;

    protected Action onCompleted;
    public virtual void Init(JSONNode jsonNode, GameObject[] relatedGameObject)
    {
        giftNode = jsonNode;
        svgaPrefab = relatedGameObject[0];
        svgaParent = relatedGameObject[1].transform;
        videoComponent= relatedGameObject[2].GetComponent<VideoComponent>();
        svagUrl = jsonNode["data"]["svga_app"];
        videoUrl = jsonNode["data"]["video_app_url"];
    }

    public virtual void Play()
    {
        if (!string.IsNullOrEmpty(svagUrl))
        {
            OnPlaySvga();
        }
        else if (!string.IsNullOrEmpty(videoUrl))
        {
            OnPlayVideo();
        }
        else
        {
            onCompleted?.Invoke();
        }
    }

    /// <summary>
    /// Holds one callback and replaces any earlier one. Call it before Play, because OnPlayVideo
    /// passes the value held at that moment.
    /// </summary>
    public void OnCompleted(Action onCompleted)
    {
        this.onCompleted = onCompleted;
    }

    protected abstract void OnPlaySvga();

    protected virtual void OnPlayVideo()
    {
        videoComponent.OnCompleted(onCompleted);
        videoComponent.url = videoUrl;
        videoComponent.Play();
    }
}
