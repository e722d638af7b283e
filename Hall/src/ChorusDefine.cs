/*
 * Holds the string key for the KTV or song room swipe-screen recording switch.
 */
using UnityEngine;

public class ChorusDefine
{
    /// <summary>
    /// ktv录制是否启动屏幕滑动录制开关
    /// </summary>
    public const string CHORUS_KTV_OR_SONG_ROOM_SWIPE_SCREEN = "CHORUS_KTV_OR_SONG_ROOM_SWIPE_SCREEN";
}
