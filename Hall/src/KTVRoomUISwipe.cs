/*
 * Swipe handler for the KTV room dialog. A right swipe sets _IsClear and a left swipe clears it,
 * and each also calls the dialog. Every update eases the lyric rect's y toward 250 while _IsClear
 * is set, or back to the dialog's stored lyric position otherwise.
 */
using UnityEngine;
using Hall;

public class KTVRoomUISwipe : BaseRoomUISwipe
{
    protected override void OnSwipeLeft()
    {
        _IsClear = false;

        DlgKTVRoom._ins.OnSwipeLeft();
    }

    protected override void OnSwipeRight()
    {
        _IsClear = true;
        
        DlgKTVRoom._ins.OnSwipeRight();
    }

    public override void OnUpdate()
    {
        if (DlgKTVRoom._ins.LyricRect == null) return;
        
        if (_IsClear)
        {
            var pos = DlgKTVRoom._ins.LyricRect.anchoredPosition;
            pos.y = Mathf.Lerp(pos.y, 250f, Time.deltaTime * _Speed);
            DlgKTVRoom._ins.LyricRect.anchoredPosition = pos;
        }
        else
        {
            var pos = DlgKTVRoom._ins.LyricRect.anchoredPosition;
            pos.y = Mathf.Lerp(pos.y, DlgKTVRoom._ins.LyricAnPos.y, Time.deltaTime * _Speed);
            DlgKTVRoom._ins.LyricRect.anchoredPosition = pos;
        }
    }
}
