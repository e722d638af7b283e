/*
 * Contract for a video player bound through Init to a VideoComponent. It takes a url, exposes
 * playback state and position, renders through a Material or Texture, and reports preparation,
 * progress, play-state changes and completion through callbacks.
 */
using System;
using UnityEngine;

public interface IVideo
{
    bool mute { get; set; }

    float volume { get; set; }

    bool isPlaying { get; }

    bool isPrepared { get; }

    bool isLooping { get; set; }

    double totalTime { get; }

    double time { get; set; }

    float progress { get; set; }

    void Init(VideoComponent videoComponent);

    void SetUrl(string url);

    string GetUrl();

    void Play();

    void Pause();

    void Stop();

    void Update();

    Material GetMaterial();

    void SetMaterial(Material mat);

    void SetSize(Vector2 size);

    Texture GetTexture();

    void OnPreCompleted(Action onPreCompleted);

    void OnProgress(Action<float>  onProgress );

    void OnPlayStateChanged(Action<bool> onPlayStateChanged);

    void OnCompleted(Action onCompleted);

    void OnEnable();

    void OnDisable();

    void OnDestroy();
}
