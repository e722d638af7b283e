/*
 * Dialog that plays a gift animation. Open builds a fresh GiftPlayer, registers the completion
 * callback and loads the prefab. OnShow hands the player the reply node and the prefab's objects
 * and starts playback. Completion closes the dialog.
 */
using System;
using SimpleJSON;
using Selrevio;
using UnityEngine;

/// <summary>
/// 播放大礼物
/// </summary>
public class DlgGiftPlayer : DlgBase
{
    private static DlgGiftPlayer _ins;
    public static DlgGiftPlayer ins
    {
        get {
            if (_ins == null)
            {
                _ins = new DlgGiftPlayer();
            }
            return _ins;
        }
    }
    IGiftPlayer giftPlayer;
    JSONNode jsonNode;
    

    public override void Open(Action closeF, Transform trs, object param)
    {
        giftPlayer = new GiftPlayer();
        jsonNode = param as JSONNode;
        giftPlayer.OnCompleted(OnPlayCompleted);
        LoadPrefab("DlgGiftPlayer", closeF, trs);
    }

    public override void OnShow()
    {
        base.OnShow();
        giftPlayer.Init(jsonNode, m_Dlg.relatedGameObject);
        // If the reply has neither an SVGA nor a video URL, Play completes at once and the dialog
        // closes during OnShow.
        giftPlayer.Play();
    }

    protected virtual void OnPlayCompleted()
    {
        Close();
    }
}
