/*
 * Queues dress-gift messages and animates them. A loop timer fires every 0.15 seconds and, while
 * fewer than five main images are showing, takes the next gift and pulses a large image of it. It
 * then flies a small copy to each receiver that has a mic seat. Open enqueues the message and
 * replaces the seat map before loading the prefab, and OnInit binds the four related objects and
 * creates the timer once. The dialog closes when a flight ends with the queue empty, or when the
 * gift has no usable config or sprite name.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Common.Config;
using System.Collections.Generic;
using Selrevio;

public class DlgShowGiftDress : DlgBase
{
    private GmTimer _gmTimer;
    /// <summary>
    /// The single shared instance keeps its queue and timer between opens until Clear runs.
    /// </summary>
    public static readonly DlgShowGiftDress Ins = new DlgShowGiftDress();
    /// <summary>
    /// Open fills this queue, and UpdateTime takes one gift from it per tick.
    /// </summary>
    private readonly Queue<MsgGiveDress> _dressList = new Queue<MsgGiveDress>();
    /// <summary>
    /// Maps seat number to seat transform; each Open that has a parameter array replaces the whole
    /// map.
    /// </summary>
    private Dictionary<int, Transform> _wheatPosDic = new Dictionary<int, Transform>();
    private Transform _mainImage;
    private string _clothName; //衣服名字

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        // While any of these four dialogs is open, the gift is dropped, not queued.
        if (DlgRoomRank_New._ins.m_OnOpen || DlgIosRecharge._ins.m_OnOpen || DlgComplaint._ins.m_OnOpen || DlgChatSetting._ins.m_OnOpen)
        {
            return;
        }
        // Element 0 must be the message and element 1 the seat map; a non-array parameter only
        // loads the prefab.
        object[] Obj = param as object[];
        if (Obj != null)
        {
            _dressList.Enqueue(Obj[0] as MsgGiveDress);
            _wheatPosDic = Obj[1] as Dictionary<int, Transform>;
        }
        LoadPrefab("DlgShowGiftDress", closeF, trs, "");
    }

    private void UpdateTime()
    {
        // A child count of five caps the pulsing images; further gifts wait in the queue for a
        // later tick.
        if (_dressList.Count <= 0 || _mainImage == null || _mainImage.childCount >= 5)
        {
            return;
        }
        MsgGiveDress response = _dressList.Dequeue();
        ShowMainImage(response);
    }

    public override void Clear()
    {
        base.Clear();
        _dressList.Clear();
        if (_gmTimer != null) { TimerManager.Instance.RemoveTimer(_gmTimer); _gmTimer = null; }
    }
    public override void OnInit(GameObject go)
    {
        // The related objects are, in order: main-image prefab, its parent, small-image prefab,
        // its parent.
        var x = m_Dlg.relatedGameObject;
        m_Cmp["PrefabMainImage"] = x[0];
        m_Cmp["ShowMainImage"] = x[1];
        _mainImage = x[1].transform;
        m_Cmp["PrefabImage"] = x[2];
        m_Cmp["ShowImage"] = x[3];
        // The guard stops a second timer from being added; Clear nulls the field so the next
        // OnInit creates a fresh one.
        if (_gmTimer == null)
        {
            _gmTimer = TimerManager.Instance.CreateTimer(TimerType.Loop, true, 0.15f, UpdateTime);
        }
    }

    private void ShowMainImage(MsgGiveDress response)
    {
        GameObject MainImageProcess = UnityEngine.Object.Instantiate(m_Cmp["PrefabMainImage"] as GameObject, (m_Cmp["ShowMainImage"] as GameObject)?.transform, true);
        MainImageProcess.transform.localScale = Vector3.one;
        MainImageProcess.transform.localPosition = Vector3.zero;
        // Avatar parts are tried first; if there is no match, the makeup config's icon becomes the
        // sprite name.
        ConfAvatarParts ConfAvatarParts1 = ConfAvatarParts.Get(response.giftid);
        if (ConfAvatarParts1 == null)//不是换装道具，是表情道具
        {
            ConfMakeup ConfMakeup1 = ConfMakeup.Get(response.giftid);
            if (ConfMakeup1 == null)
            {
                Close();
                return;
            }
            // _clothName is a single field. ShowImage reads it after the pulse, so the pulse's end
            // first puts back this gift's name, which a later ShowMainImage may have replaced.
            _clothName = ConfMakeup1.icon;
        }
        else
        {
            _clothName = ConfAvatarParts1.cloth_name.ToString();
        }
        if (string.IsNullOrEmpty(_clothName))
        {
            Close();
            return;
        }
        MainImageProcess.GetComponent<UIImage>().SetSprite(_clothName);
        string clothName = _clothName;
        // Scales to 1.5 over one second, and the two yoyo loops bring it back, so the callback
        // runs after two seconds.
        MainImageProcess.transform.rectTransform().DOScale(new Vector3(1.5f, 1.5f, 1), 1).SetEase(Ease.InOutSine).SetLoops(2,LoopType.Yoyo).OnComplete(() =>
        {
            _clothName = clothName;
            ShowImage(response);
            UnityEngine.Object.DestroyImmediate(MainImageProcess);
        });
    }

    private void ShowImage(MsgGiveDress response)
    {
        // The receivers are a comma-separated uid list; Convert.ToInt32 throws on any part that is
        // not a number.
        var teacherIds = response.teacherids.Split(",");
        for (int i = 0; i < teacherIds.Length; i++)
        {
            string uid = teacherIds[i];
            int wheatPos = IxsaRa.Singleton<TW_RoomMod>.Inst.GetWheatPos(Convert.ToInt32(uid));
            if (Convert.ToInt32(uid) == Selrevio.Const.Store.userData.uid)
            {
                IxsaRa.Singleton<TW_PlayerMod>.Inst.GetMoney();
            }
            // A receiver with a negative seat gets no image.
            if (wheatPos >= 0)
            {
                var imgPos = (m_Cmp["ShowImage"] as GameObject)?.transform;
                var img = UnityEngine.Object.Instantiate(m_Cmp["PrefabImage"] as GameObject, imgPos, true);
                img.transform.localScale = Vector3.one;
                img.transform.localPosition = Vector3.zero;
                img.GetComponent<UIImage>().SetSprite(_clothName);
                // If the map lacks this seat, the indexer throws KeyNotFoundException.
                Vector3 wheatPosition = _wheatPosDic[wheatPos].position;
                // The singer's image flies to the fixed world point (0, 1, 0) instead of a seat.
                if (Convert.ToInt32(uid) == IxsaRa.Singleton<TW_RoomMod>.Inst.GetSingerUid())
                {
                    wheatPosition = new Vector3(0, 1, 0);
                }
                // The image fades to opaque, shrinks to 0.5 and moves to the seat over one second,
                // waits half a second, and is destroyed. The first flight to end with an empty
                // queue closes the dialog.
                DOTween.Sequence().Append(img.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 1), 1).SetEase(Ease.OutQuad))
                .Join(img.transform.DOScale(0.5f, 1).SetEase(Ease.OutQuad)).Join(img.transform.DOMove(wheatPosition, 1).SetEase(Ease.OutQuad))
                .AppendInterval(0.5f).AppendCallback(() =>
                {
                    UnityEngine.Object.Destroy(img);
                    if (_dressList.Count == 0)
                    {
                        Close();
                    }
                }).Play();
            }
        }
    }

    public override void OnHide(int Code)
    {
        // Removes any small images still flying and unloads unused assets before the base hide.
        Utils.ClearChild((m_Cmp["ShowImage"] as GameObject)?.transform);
        Resources.UnloadUnusedAssets();
        base.OnHide(Code);
    }
}
