/*
 * Plays a short showcase after a dress gift. For each recipient uid in the gift message, a 3D
 * avatar wearing the gifted item is rendered into a raw image and plays one animation, then the
 * background fades out before the next uid. Open fills a uid queue, and OnShow resolves the item's
 * quality and gender and starts the first uid. ShowAvatar, ShowAvatarAnim and CheckBgFadeOut then
 * chain through callbacks and coroutines until the queue is empty and the dialog closes.
 * _closeCount and _changeActT are shared by these steps, so a tap, which clears the queue and
 * closes at once, stops any step still pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Common.Config;
using DG.Tweening;
using IxsaRa;
using SelveVia;
using Selrevio;
using UnityEngine.UI;
using Sirenix.Utilities;
using UnityEngine;

public class DlgShowGiveDressAvatar : DlgBase
{
    public static DlgShowGiveDressAvatar _ins = new DlgShowGiveDressAvatar();

    private MsgGiveDress _msgGiveDress;
    private CommonAvatarUI _commonAvatarUI;
    private UIRawImage _uiRawImage;
    private int _uid;
    /// <summary>
    /// Realtime until which the current animation runs; a new animation starts only once this time
    /// has passed.
    /// </summary>
    private float _changeActT;
    private UIImage _bgImage;
    /// <summary>
    /// Incremented on each tap-to-close; CheckBgFadeOut compares it with the value it captured so
    /// that stale runs are dropped.
    /// </summary>
    private int _closeCount;
    /// <summary>
    /// Recipient uids still to show; Clear does not empty it, so only a tap or the dequeues drain
    /// it.
    /// </summary>
    private Queue<int> _uidQueue = new Queue<int>();
    private int _gender = 1;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (DlgRoomRank_New._ins.m_OnOpen || DlgIosRecharge._ins.m_OnOpen || DlgComplaint._ins.m_OnOpen ||
            DlgChatSetting._ins.m_OnOpen) return;
        if (param != null)
        {
            _msgGiveDress = param as MsgGiveDress;
            if (_msgGiveDress != null)
            {
                // teacherids is comma separated, so "12,34" queues 12 then 34; each entry must
                // parse as an integer or Convert.ToInt32 throws, and uids are appended to any
                // still queued.
                foreach (string s in _msgGiveDress.teacherids.Split(','))
                {
                    _uidQueue.Enqueue(Convert.ToInt32(s));
                }
            }
        }
        LoadPrefab("DlgShowGiveDressAvatar", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
        _uid = 0;
    }

    public override void OnInit(GameObject gameObject)
    {
        var related = m_Dlg.relatedGameObject;
        _uiRawImage = related[0].GetComponent<UIRawImage>();
        _commonAvatarUI = related[1].GetComponent<CommonAvatarUI>();
        _bgImage = related[2].GetComponent<UIImage>();
        SetEvent((int)UIEvent.OnPointUp, -1, OnCloseButtonClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        int qualityLv = 0;
        // The gift id is looked up as an avatar part first and then as makeup; if neither config
        // has it, the dialog closes without showing anything.
        ConfAvatarParts partsConf = ConfAvatarParts.Get(_msgGiveDress.giftid);
        if (partsConf == null)
        {
            ConfMakeup makeup = ConfMakeup.Get(_msgGiveDress.giftid);
            if (makeup == null)
            {
                Close();
                return;
            }
            qualityLv = makeup.quality_level;
            _gender = makeup.cloth_gender;
        }
        else
        {
            qualityLv = partsConf.quality_level;
            _gender = partsConf.cloth_gender;
        }
        // Only quality levels above 2 swap the background; for example, level 3 loads the sprite
        // named "3lv".
        if (qualityLv > 2)
        {
            _bgImage.SetSprite($"{qualityLv}lv");
        }
        // Kept hidden until the avatar callback has rendered the model.
        _uiRawImage.gameObject.SetActive(false);
        if (_uidQueue.Count < 1) return;
        int uid = _uidQueue.Dequeue();
        ShowAvatar(uid);
    }

    private void ShowAvatar(int uid)
    {
        // Alpha is reset to 0 so every recipient fades the background in from transparent over 1.5
        // s.
        _bgImage.color = new Color(_bgImage.color.r, _bgImage.color.g, _bgImage.color.b, 0);
        _bgImage.DOFade(1, 1.5f).SetEase(Ease.InQuad);
        int[] dressId = new int[] { _msgGiveDress.giftid };
        TW_RoomMod.Inst.SetPlayerInfoCache(uid,
            str =>
            {
                // The player info arrives asynchronously; if the dialog closed in the meantime,
                // the avatar is not built.
                if (m_OnOpen)
                {
                    _commonAvatarUI.SetData(uid, str, _uiRawImage,
                        () =>
                        {
                            _uiRawImage.gameObject.SetActive(true);
                            ConfAvatarParts partsConf = ConfAvatarParts.Get(_msgGiveDress.giftid);
                            // Part gifts play their first configured animation, while makeup gifts
                            // and parts without act_id fall back to animation 1. If no animation
                            // starts, no fade-out is scheduled and the dialog waits for a tap.
                            if (partsConf != null && partsConf.act_id.Length > 0)
                            {
                                ConfAvatarAni aniConf = ConfAvatarAni.Get(partsConf.act_id[0]);
                                if (aniConf != null && Time.realtimeSinceStartup >= _changeActT)
                                {
                                    UIManager.instance.StartCoroutine(ShowAvatarAnim(aniConf));
                                }
                            }
                            else
                            {
                                ConfAvatarAni aniConf = ConfAvatarAni.Get(1);
                                if (aniConf != null && Time.realtimeSinceStartup >= _changeActT)
                                {
                                    UIManager.instance.StartCoroutine(ShowAvatarAnim(aniConf));
                                }
                            }
                        }, dressId, _gender);
                }
            });
    }

    private IEnumerator ShowAvatarAnim(ConfAvatarAni aniConf)
    {
        yield return new WaitForSeconds(0.1f);
        // The end time is set to now plus act_time, which blocks new animations for the same span
        // that CheckBgFadeOut waits before fading.
        _changeActT = Time.realtimeSinceStartup + aniConf.act_time;
        _commonAvatarUI.SetTrigger(aniConf.change_act, EAvatarPartType.AvatarPart_Body);
        UIManager.instance.StartCoroutine(CheckBgFadeOut(aniConf.act_time));
    }

    private IEnumerator CheckBgFadeOut(float actTime)
    {
        // Captured before waiting; a tap during act_time changes _closeCount, and this run exits
        // without touching the UI.
        int closeCount = _closeCount;
        yield return new WaitForSeconds(actTime);
        if (!m_OnOpen || closeCount != _closeCount) yield break;
        _uiRawImage.gameObject.SetActive(false);
        // With more uids, the background goes from opaque to clear over 1 s and the next avatar is
        // shown when that tween completes; otherwise the 3D model is removed and the dialog closes
        // after the same fade.
        if (_uidQueue.Count > 0)
        {
            _bgImage.color = new Color(_bgImage.color.r, _bgImage.color.g, _bgImage.color.b, 1);
            _bgImage.DOFade(0, 1).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                int uid = _uidQueue.Dequeue();
                ShowAvatar(uid);
            });
        }
        else
        {
            Utils.ClearChild(_commonAvatarUI.u_Role3D.transform);
            _bgImage.DOFade(0, 1).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _uiRawImage.gameObject.SetActive(false);
                Close();
            });
        }
    }

    private void OnCloseButtonClick(int a, object b)
    {
        // Bumping the counter invalidates a waiting CheckBgFadeOut, and DOKill stops the
        // background tweens so their OnComplete callbacks, which would show the next uid or close
        // again, do not run.
        _closeCount++;
        _uidQueue.Clear();
        _bgImage.DOKill();
        _uiRawImage.gameObject.SetActive(false);
        Close();
    }
}
