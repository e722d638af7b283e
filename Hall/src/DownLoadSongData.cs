using System;
using UnityEngine;

/// <summary>
/// 歌曲下载
/// </summary>
public class DownLoadSongData
{
    /// <summary>
    /// 歌曲名
    /// </summary>
    public string songCode;

    public float Progress;
    /// <summary>
    /// 是否在播放
    /// </summary>
    public bool IsPlay;


    /// <summary>
    /// Puts the entry back to idle: empty song code, zero progress, not playing.
    /// </summary>
    public void Reset()
    {
        songCode = "";
        Progress = 0;
        IsPlay = false;
    }
}
