/*
 * Holds the playback settings a controller remembers while no player exists or across preparation;
 * Default returns an instance already reset, with volume 1 and everything else cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoTempInfo
{
    public string url;
    public bool isLooping;
    public bool isPlaying;
    public bool mute;
    public double time;
    public double totalTime;
    public float volume;
    
    public static VideoTempInfo Default()
    {
        var info = new VideoTempInfo();
        info.Reset();
        return info;
    }
    
    public void Reset()
    {
        url = null;
        isLooping = false;
        isPlaying = false;
        mute = false;
        totalTime = 0;
        time = 0;
        // Volume resets to 1, full loudness, not 0.
        volume = 1;
    }
}
