/*
 * Shows ordinary gift effects, several at once. Open queues a gift response with the seat map and
 * loads the dialog. A timer set up in OnInit runs every 0.15 s and starts one queued gift per tick
 * while fewer than five effects are alive under the effect parent. When an effect finishes,
 * RequestBrandInfo may start a naming or confession flow for the local sender, and ShowImage flies
 * the gift picture to each seated receiver. The image that finishes with nothing queued, playing
 * or flying closes the dialog, and the exclude list here is also read by DlgShowFullGift.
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

public class DlgShowGift : DlgBase
{
    public static DlgShowGift _ins = new DlgShowGift();
    private Queue<ShowGiftResponse> m_GiftList = new Queue<ShowGiftResponse>();
    private GmTimer m_Timer;
    /// <summary>
    /// Parent of the live effects; its child count caps how many play together and is part of the
    /// close check.
    /// </summary>
    private Transform t_svga;
    private Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();
    private bool isOnShow = false;

    //不常显示的礼物（特殊礼物）
    public List<int> exclude = new List<int>() {805};

    public override void Open(Action closeF, Transform trs, object param)
    {
        // While any of these panels is open the gift is dropped, not queued.
        if (DlgRoomRank_New._ins.m_OnOpen || DlgIosRecharge._ins.m_OnOpen ||
            DlgComplaint._ins.m_OnOpen || DlgChatSetting._ins.m_OnOpen)
        {
            return;
        }

        // param must be an object[] with the response at item 0 and the seat map at item 1; each
        // call replaces the map.
        var temp = param as object[];
        m_GiftList.Enqueue(temp[0] as ShowGiftResponse);
        wheatPosDic = temp[1] as Dictionary<int, Transform>;
        LoadPrefab("DlgShowGift",closeF,trs);
    }

    private void UpdateTime()
    {
        // Five or more running effects hold the queue until one is destroyed; t_svga is null until
        // OnInit, so nothing plays before it.
        if (m_GiftList.Count > 0 && t_svga != null && t_svga.childCount < 5)
        {
            var Gift = m_GiftList.Dequeue();
            ShowSvga(Gift);
        }
    }

    public override void Clear()
    {
        base.Clear();
        m_GiftList.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        // The prefab fixes this order: 0 effect template, 1 effect parent, 2 image template, 3
        // image parent.
        var relGos = m_Dlg.relatedGameObject;
        m_Cmp["PrefabSvga"] = relGos[0];
        m_Cmp["ShowSvga"] = relGos[1];
        t_svga = relGos[1].transform;
        m_Cmp["PrefabImage"] = relGos[2];
        m_Cmp["ShowImage"] = relGos[3];
        if (m_Timer == null)
        {
            // Created only once, with a 0.15 s interval, faster than the full-screen dialog's 0.25
            // s.
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.INGORE_TIMESCALE_REALTIME, true, 0.15f, UpdateTime);
        }
    }

    private void ShowSvga(ShowGiftResponse response)
    {
        // Without an effect path only the naming or confession check runs and no image flies.
        if (string.IsNullOrEmpty(response.pathsvga))
        {
            RequestBrandInfo(response);
            return;
        }

        var repeat = 1;
        string url = HttpMgr.ReplacePath(response.pathsvga);
        if (exclude.IndexOf(response.giftid) >= 0)
        {
            return;
        }

        // Gift id 818 plays a fixed effect address instead of the one in the response.
        if (response.giftid == 818)
        {
            //自定义
            url = "https://media.example/activity/7741b8ee0dfcb1c9b610182d70035c2e.svga";
        }

        GameObject obj = UnityEngine.Object.Instantiate(m_Cmp["PrefabSvga"] as GameObject);
        obj.transform.SetParent((m_Cmp["ShowSvga"] as GameObject).transform);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        // No attribute data is passed; on finish the brand check and images start, then
        // DestroyImmediate frees a slot in t_svga for the next tick.
        obj.GetComponent<SvgaComponent>().PlaySvga(url, null, repeat, () =>
        {
            RequestBrandInfo(response);
            ShowImage(response);
            UnityEngine.Object.DestroyImmediate(obj);
        });
    }

    private void ShowImage(ShowGiftResponse response)
    {
        // One sprite load serves all receivers, and each seated receiver gets its own image.
        HotUtils.LoadSprite(HttpMgr.ReplacePath(response.pathpic), (Sprite sp) =>
        {
            for (int i = 0; i < response.touserinfo.Count; i++)
            {
                GameObject obj;
                int uid = response.touserinfo[i].userid;
                int wheat = -1;
                // Chorus rooms look up seats in the chorus module and other rooms in the room
                // module; a negative result means no image for that receiver.
                if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsYSDChorusRoom())
                {
                    wheat = IxsaRa.Singleton<TW_ChorusMod>.Inst.GetWheatPos(uid);
                }
                else
                {
                    wheat = IxsaRa.Singleton<TW_RoomMod>.Inst.GetWheatPos(uid);
                }

                // The local receiver's money is fetched again even when they are not seated.
                if (response.touserinfo[i].userid == Store.userData.uid)
                {
                    IxsaRa.Singleton<TW_PlayerMod>.Inst.GetMoney(null);
                }

                if (wheat >= 0)
                {
                    obj = UnityEngine.Object.Instantiate(m_Cmp["PrefabImage"] as GameObject);
                    obj.transform.SetParent((m_Cmp["ShowImage"] as GameObject).transform);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;
                    obj.GetComponent<UIImage>().sprite = sp;
                    // wheatPosDic must contain this seat index or the indexer throws
                    // KeyNotFoundException.
                    Vector3 toPos = wheatPosDic[wheat].position;
                    // The current singer's image flies to world point (0, 1, 0) instead of a seat.
                    if (uid == IxsaRa.Singleton<TW_RoomMod>.Inst.GetSingerUid())
                    {
                        toPos = new Vector3(0, 1, 0);
                    }

                    var sq1 = DOTween.Sequence();
                    var ease = Ease.OutQuart;
                    // Over 1 s with OutQuart the image tints opaque, shrinks to 0.3 and moves;
                    // after a further 0.5 s the callback runs.
                    sq1.Append(obj.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 1), 1f).SetEase(ease))
                        .Join(obj.transform.DOScale(0.3f, 1f).SetEase(ease))
                        .Join(obj.transform.DOMove(toPos, 1f).SetEase(ease)).AppendInterval(0.5f).AppendCallback(() =>
                        {
                            // DestroyImmediate is used rather than Destroy, which only removes the
                            // object at frame end, so the child counts checked below no longer
                            // include this image.
                            UnityEngine.Object.DestroyImmediate(obj);
                            // Each flying image checks the queue when it finishes; the dialog closes
                            // once the queue is empty and no animation or image is still playing.
                            if (m_GiftList.Count == 0 && t_svga.childCount == 0 &&
                                (m_Cmp["ShowImage"] as GameObject).transform.childCount == 0) Close();
                        }).Play();
                }
            }
        });
    }

    private void RequestBrandInfo(ShowGiftResponse response)
    {
        // Only the local sender with at least one receiver triggers a follow-up.
        if (response.userinfo.uid != Store.userData.uid)
        {
            return;
        }

        if (response.touserinfo.Count == 0)
        {
            return;
        }

        // Receiver ids are joined with commas, e.g. 7 and 9 give "7,9".
        var uid = response.touserinfo[0].userid.ToString();
        var showName = Utils.GetPureName(response.touserinfo[0].username);
        
        for (int i = 1; i < response.touserinfo.Count; i++)
        {
            uid += string.Format(",{0}", response.touserinfo[i].userid);
        }
        
        // Type 1 requests a naming check unless the title window is open; type 2 runs a confession
        // check whose callback opens DlgConfessionWindow with ids, name and result; other types do
        // nothing. Several receivers swap the name for a fixed group label.
        switch (response.tipstype)
        {
            case 1:
                showName = response.touserinfo.Count>1? "全麦": showName;
                if (!DlgTitleTileWindow._ins.m_OnOpen && !string.IsNullOrEmpty(uid))
                {
                    IxsaRa.Singleton<TW_RoomMod>.Inst.CheckNamingV1(uid, showName);
                }
                break;
            //求爱
            case 2:
                showName = response.touserinfo.Count>1? "所有人":showName;
                if (!string.IsNullOrEmpty(uid))
                {
                    IxsaRa.Singleton<TW_RoomMod>.Inst.CheckConfessionV1(uid, (isTrue, checkData) =>
                    {
                        // The window opens whatever isTrue holds; checkData travels along in the
                        // parameters.
                        DlgConfessionWindow._ins.Open(null,null,new object[]{uid,showName,checkData});
                    });
                }
                break;
        }
    }

    public override void OnHide(int Code)
    {
        // Removes flying images on hide; the queue is left to Clear.
        Utils.ClearChild((m_Cmp["ShowImage"] as GameObject).transform);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear");
        base.OnHide(Code);
    }

    public override void OnShow()
    {
    }
}
