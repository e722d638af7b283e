/*
 * Plays room-wide gift effects one gift at a time. Open queues each gift record and loads the
 * dialog. A timer set up in OnInit calls UpdateTime every 0.25 s, and UpdateTime takes the next
 * record whenever no effect is running. ShowSvga plays the effect; when it ends, it may pass
 * cached gift info to RequestBrandInfo and then hands off to ShowImage, which flies the gift
 * picture to the receiver's seat. CloseGift clears the running flag and closes the dialog once the
 * queue is empty, while the seat map given to Open is replaced on every call and read by later
 * animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class DlgShowFullGift : DlgBase
{
    /// <summary>
    /// Shared instance through which the dialog is reached; its queue, flag and seat map persist
    /// between shows.
    /// </summary>
    public static DlgShowFullGift _ins = new DlgShowFullGift();
    /// <summary>
    /// Gifts waiting to play, in arrival order; UpdateTime takes at most one per tick.
    /// </summary>
    private Queue<TotalRoomGiftData> m_GiftList = new Queue<TotalRoomGiftData>();
    private GmTimer m_Timer;
    private bool isOnshow = false;
    /// <summary>
    /// Maps a seat index to its on-screen Transform, the target of the flying image; each Open
    /// replaces the whole map rather than merging it.
    /// </summary>
    private Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();

    public override void Open(Action closeF, Transform trs, object param)
    {
        // While any of these panels is open the gift is dropped rather than queued, so it does not
        // play later.
        if (DlgRoomRank_New._ins.m_OnOpen || DlgIosRecharge._ins.m_OnOpen ||
            DlgComplaint._ins.m_OnOpen || DlgChatSetting._ins.m_OnOpen)
        {
            return;
        }

        // param must be an object[] holding the gift record at item 0 and the seat map at item 1;
        // with any other type the cast yields null and the indexing throws.
        var temp = param as object[];
        m_GiftList.Enqueue(temp[0] as TotalRoomGiftData);
        wheatPosDic = temp[1] as Dictionary<int, Transform>;
        LoadPrefab("DlgShowFullGift",closeF,trs);
    }

    private void UpdateTime()
    {
        // isOnshow stops a second gift from starting until CloseGift runs for the current one (or
        // the dialog hides).
        if (m_GiftList.Count > 0 && !isOnshow)
        {
            var Gift = m_GiftList.Dequeue();
            ShowSvga(Gift);
        }
    }

    public override void Clear()
    {
        base.Clear();
        // Drops pending gifts and releases the flag so a later show starts empty and can play at
        // once.
        m_GiftList.Clear();
        this.isOnshow = false;
    }

    public override void OnInit(GameObject Go)
    {
        // The prefab fixes this order: 0 effect template, 1 effect parent, 2 image template, 3
        // image parent.
        var relGos = m_Dlg.relatedGameObject;
        m_Cmp["PrefabSvga"] = relGos[0];
        m_Cmp["ShowSvga"] = relGos[1];
        m_Cmp["PrefabImage"] = relGos[2];
        m_Cmp["ShowImage"] = relGos[3];
        // Created only once, with a 0.25 s interval and UpdateTime as its callback, and reused on
        // later inits.
        if (m_Timer == null)
        {
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.INGORE_TIMESCALE_REALTIME, true, 0.25f, UpdateTime);
        }
    }

    private void ShowSvga(TotalRoomGiftData response)
    {
        // Removes images left from a previous gift before the next one starts.
        Utils.ClearChild((m_Cmp["ShowImage"] as GameObject).transform);
        // Excluded gifts and gifts without an effect path return before isOnshow is set, so the
        // next tick simply moves on to the following queued gift.
        if (DlgShowGift._ins.exclude.IndexOf(response.giftid) >= 0)
        {
            return;
        }

        if (string.IsNullOrEmpty(response.svga_app))
        {
            return;
        }

        this.isOnshow = true;
        var repeat = 1;
        string url = HttpMgr.ReplacePath(response.svga_app);
        GameObject obj = UnityEngine.Object.Instantiate(m_Cmp["PrefabSvga"] as GameObject);
        obj.transform.SetParent((m_Cmp["ShowSvga"] as GameObject).transform);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        // On playback end, a gift id found in GiftIdToInfoDic goes to RequestBrandInfo, then
        // ShowImage runs and the effect object is destroyed immediately.
        obj.GetComponent<SvgaComponent>().PlaySvga(url, response.attr, repeat, () =>
        {
            Debugger.Log("ShowSvga finish1");
            if (IxsaRa.Singleton<TW_RoomMod>.Inst.GiftIdToInfoDic.TryGetValue(response.giftid, out var giftInfo))
            {
                Debugger.Log("ShowSvga finish2");
                RequestBrandInfo(giftInfo);
            }
            ShowImage(response);
            UnityEngine.Object.DestroyImmediate(obj);
        });
    }

    private void CloseGift()
    {
        this.isOnshow = false;
        if (m_GiftList.Count == 0) Close();
    }

    private void ShowImage(TotalRoomGiftData response)
    {
        // Every early exit goes through CloseGift so isOnshow is released and the queue keeps
        // moving; a missing path or picture, a zero receiver id or an unseated receiver ends the
        // gift without a flying image.
        if (string.IsNullOrEmpty(response.svga_app))
        {
            CloseGift();
            return;
        }
        if (response.teacherid == 0)
        {
            CloseGift();
            return;
        }

        // When the local user received the gift, their money is fetched again.
        if (response.teacherid == Store.userData.uid)
        {
            IxsaRa.Singleton<TW_PlayerMod>.Inst.GetMoney(null);
        }

        if (string.IsNullOrEmpty(response.pathpic))
        {
            CloseGift();
            return;
        }

        int uid = response.teacherid;
        // A negative seat index means the receiver has no seat to fly to.
        int wheat = IxsaRa.Singleton<TW_RoomMod>.Inst.GetWheatPos(uid);
        if (wheat < 0)
        {
            CloseGift();
            return;
        }

        // isOnshow stays set through the sprite load and tween, and is released only by the
        // CloseGift call at the end of the sequence.
        HotUtils.LoadSprite(HttpMgr.ReplacePath(response.pathpic), (Sprite sp) =>
        {
            GameObject obj = UnityEngine.Object.Instantiate(m_Cmp["PrefabImage"] as GameObject);
            obj.transform.parent = (m_Cmp["ShowImage"] as GameObject).transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.GetComponent<UIImage>().sprite = sp;
            // wheatPosDic must contain this seat index; a missing key makes the indexer throw
            // KeyNotFoundException.
            Vector3 toPos = wheatPosDic[wheat].position;
            var sq1 = DOTween.Sequence();
            var ease = Ease.OutQuart;
            // Over 1 s with OutQuart easing the image tints to opaque white, shrinks to 0.3 scale
            // and moves to the seat; after a 0.5 s pause it is destroyed and CloseGift runs, about
            // 1.5 s in total.
            sq1.Append(obj.GetComponent<UIImage>().DOColor(new Color(1,1,1,1), 1f).SetEase(ease)).Join(obj.transform.DOScale(0.3f, 1f).SetEase(ease))
                .Join(obj.transform.DOMove(toPos, 1f).SetEase(ease)).AppendInterval(0.5f).AppendCallback(()=>
                {
                    UnityEngine.Object.Destroy(obj);
                    CloseGift();
                }).Play();
        });
    }

    public override void OnHide(int Code)
    {
        Utils.ClearChild((m_Cmp["ShowImage"] as GameObject).transform);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear");
        base.OnHide(Code);
        // Empties the shared gift-info cache, so lookups in ShowSvga after a hide find nothing
        // until it is filled again.
        IxsaRa.Singleton<TW_RoomMod>.Inst.GiftIdToInfoDic.Clear();
        this.isOnshow = false;
    }

    public override void OnShow()
    {
    }

    private void RequestBrandInfo(ShowGiftResponse response)
    {
        // Continues only when the local user sent the gift, tips type is 1, the title window is
        // closed and there is at least one receiver.
        if (response.userinfo.uid != Store.userData.uid)
        {
            return;
        }

        if (response.tipstype != 1)
        {
            return;
        }
        if (DlgTitleTileWindow._ins.m_OnOpen)
        {
            return;
        }
        if (response.touserinfo.Count == 0)
        {
            return;
        }
        // Builds a comma-joined id list; receivers 11, 12 and 13 give "11,12,13", and with more
        // than one receiver the display name becomes a fixed group label instead of the first
        // name.
        var uid = response.touserinfo[0].userid.ToString();
        var showName = Utils.GetPureName(response.touserinfo[0].username);
        Debugger.Log("RequestBrandInfo:" + response.touserinfo[0].username);
        for (int i = 1; i < response.touserinfo.Count; i++)
        {
            uid += string.Format(",{0}", response.touserinfo[i].userid);
            showName = "全麦";
        }
        if (!string.IsNullOrEmpty(uid))
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.CheckNamingV1(uid, showName);
        }
    }
}
