/*
 * Tracks a one-time swipe guide in PlayerPrefs: IsNeedGuide is true until FinishGuide stores 1
 * under the key, and Guide only invokes the owner's callback.
 */
using UnityEngine;

/// <summary>
/// Stage引导
/// </summary>
public class StageGuide : IStageGuide
{
    private readonly System.Action _Action;

    public StageGuide(System.Action action)
    {
        _Action = action;
    }

    public bool IsNeedGuide()
    {
        return PlayerPrefs.GetInt("CHORUS_KTV_OR_SONG_ROOM_SWIPE_SCREEN", 0) == 0;
    }

    public void Guide()
    {
        _Action?.Invoke();
    }

    public void FinishGuide()
    {
        PlayerPrefs.SetInt("CHORUS_KTV_OR_SONG_ROOM_SWIPE_SCREEN", 1);
    }
}
