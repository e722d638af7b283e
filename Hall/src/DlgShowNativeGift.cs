/*
 * Plays room gift effects, flies a gift icon to each recipient's seat, and provides two blind-box
 * dialogs that list the opened gifts and then animate each one. DlgShowNativeGift queues each gift
 * passed to Open. A repeating 0.15 s timer hands the queued gifts to the native player, with at
 * most five playing at once. Native finish messages, heard on listener 8, are matched back to the
 * gifts in start order. Each match starts the seat-flight icons, and for the sender's own tipstype
 * 1 or 2 gift, a naming or confession check once nothing is playing. The dialog closes only when
 * the queue is empty and nothing is playing. DlgShowOpenBoxGift shows the box contents and, on
 * click, hands the same list to DlgShowOpenGift, whose timer releases one gift per tick into a
 * fade-and-shrink animation.
 */
using Common;
using DG.Tweening;
using IxsaRa;
using System;
using System.Collections.Generic;
using System.Linq;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
public class DlgShowNativeGift : DlgBase
{
    /// <summary>
    /// Gifts waiting for the timer. Open adds one per call and UpdateTime removes one per tick.
    /// Clear empties it, but OnHide does not.
    /// </summary>
    private Queue<ShowGiftResponse> m_GiftList = new Queue<ShowGiftResponse>();
    public static DlgShowNativeGift _ins = new DlgShowNativeGift();
    private GmTimer m_Timer;
    /// <summary>
    /// Effects handed to the native player whose finish message has not yet come back. ShowSvga
    /// raises it, OnPlayFinish lowers it, and UpdateTime keeps it below 5.
    /// </summary>
    private int curPlayNum = 0;
    private Transform t_svga;
    // 礼物飞到座位上的动画位置
    private Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();
    /// <summary>
    /// 页面是否显示
    /// </summary>
    private bool isOnShow = false;
    /// <summary>
    ///   <para>当前正在播放的礼物</para>
    /// </summary>
    private ShowGiftResponse _currentShowGiftResponse;
    /// <summary>
    /// 礼物id对应的信息
    /// </summary>
    private Dictionary<int, ShowGiftResponse> _giftIdToInfoDic = new Dictionary<int, ShowGiftResponse>();
    // 序号对应的礼物组
    private Dictionary<int,int> _orderToGiftDic = new Dictionary<int, int>();
    // 当前第几个礼物显示
    private int _showNum;
    /// <summary>
    /// 入列数量 和当前显示的数量对应上
    /// </summary>
    private int _enqueueNum;
    /// <summary>
    /// 专属与表白特效动画信息
    /// </summary>
    private ShowGiftResponse _brandOrConfessGiftInfo;
    /// <summary>
    /// 全麦所有人需要显示
    /// </summary>
    private bool isFull;
    /// <summary>
    /// svga礼物比例，为0时图标从中心位置飞出
    /// </summary>
    private float svgaRatio = 0;
    private RectTransform Root;
    public List<int> exclude = new List<int> { 805 };

    /// <summary>
    /// Each call queues one gift, even while the dialog is already shown. The seat map, isFull and
    /// svgaRatio are overwritten by the latest call, so they apply to every gift played after it.
    /// While any of the five checked dialogs is open, the gift is dropped rather than deferred.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        // 优先级最高的3个弹窗
        if (DlgRoomRank_New._ins.m_OnOpen || DlgAndroidRecharge._ins.m_OnOpen || DlgIosRecharge._ins.m_OnOpen || DlgComplaint._ins.m_OnOpen || DlgChatSetting._ins.m_OnOpen)
        {
            return;
        }
        var p = param as object[];
        m_GiftList.Enqueue(p[0] as ShowGiftResponse);
        wheatPosDic = p[1] as Dictionary<int, Transform>;
        if (p.Length >= 3)
        {
            isFull = (bool)p[2];
        }
        else
        {
            isFull = true;
        }
        if(p.Length >= 4)
        {
            svgaRatio = (float)p[3];
        }
        else
        {
            svgaRatio = 0;
        }
        LoadPrefab("DlgShowNativeGift", closeF, trs);
    }
    private void UpdateTime()
    {
        // Starts at most one gift per tick, so five queued gifts all start within about 0.75 s.
        if (m_GiftList.Count > 0 && curPlayNum < 5)
        {
            var response = m_GiftList.Dequeue();
            ShowSvga(response);
        }
    }

    public override void Clear()
    {
        base.Clear();
        m_GiftList.Clear();
        curPlayNum = 0;
        _showNum = 0;
        _giftIdToInfoDic.Clear();
        _orderToGiftDic.Clear();
        _enqueueNum = 0;
    }

    public override void OnInit(GameObject Go)
    {
        var cmp = m_Dlg.relatedGameObject;
        m_Cmp["PrefabImage"] = cmp[0];
        m_Cmp["ShowImage"] = cmp[1];
        Root = cmp[2].transform as RectTransform;
        if (m_Timer == null)
        {
            // Created only on the first init and reused afterwards. It repeats every 0.15 s and
            // ignores pause.
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.IgnorePause, true, 0.15f, UpdateTime);
        }
    }
    /// <summary>
    /// 播放礼物svga动画
    /// </summary>
    /// <param name="response"></param>
    private void ShowSvga(ShowGiftResponse response)
    {
        //礼物动画
        if (string.IsNullOrEmpty(response.pathsvga))
        {
            // A gift without an SVGA path is dropped here. curPlayNum is not raised and no order
            // entry is made, so no finish message is expected for it.
            return;
        }
        List<string> userIdlist = new List<string>();
        for (int i = 0; i < response.touserinfo.Count; i++)
        {
            // Recipients become a comma list such as "12,34" for the native player.
            userIdlist.Add(response.touserinfo[i].userid.ToString());
            // 发送后刷新金币
            if (response.touserinfo[i].userid == Store.userData.uid)
            {
                TW_PlayerMod.Inst.GetMoney(null);
            }
        }
        string uids = string.Join(",", userIdlist);
        // Start order maps to gift id, and gift id maps to response. OnPlayFinish walks these maps
        // with _showNum, expecting finish messages in start order. Two in-flight gifts with the
        // same giftid share the later response.
        _orderToGiftDic[_enqueueNum] = response.giftid;
        _giftIdToInfoDic[response.giftid] = response;
        curPlayNum++;
        _enqueueNum++;
        _currentShowGiftResponse = response;
        // 真人需求修改为不可跳过
        bool canSkip = false;
        // A zero ratio uses RALBETOR with its default placement; otherwise RALBETOR_Common also
        // receives the ratio. A null video type or sound is sent as 0.
        if (svgaRatio == 0)
        {
            RALBETOR.PlaySvga(response.pathsvga, response.pathpic, uids, "", isFull, 1, canSkip, response.video_app_url, response.video_type == null ? 0 : Convert.ToInt32(response.video_type), response.video_sound == null ? 0 : Convert.ToInt32(response.video_sound));
        }
        else
        {
            RALBETOR_Common.PlaySvga(response.pathsvga, response.pathpic, uids, "", isFull, 1, canSkip, response.video_app_url, response.video_type == null ? 0 : Convert.ToInt32(response.video_type), response.video_sound == null ? 0 : Convert.ToInt32(response.video_sound), svgaRatio);
        }
    }

    private void ShowImage(string iconPath,string pos)
    {
        // With no icon there is no flight animation, so the close check runs at once.
        if (string.IsNullOrEmpty(iconPath))
        {
            CloseGift();
            return;
        }
        var path = HttpMgr.ReplacePath(iconPath);
        // pos comes from the finish message as comma-separated user ids, each parsed as an int.
        var uids = pos.Split(",", StringSplitOptions.None);
        HotUtils.LoadSprite(path, (sp) =>
        {
            for (int i = 0; i < uids.Length; i++)
            {
                var uid = Convert.ToInt32(uids[i]);
                var wheatPos = TW_RoomMod.Inst.GetWheatPos(uid);
                // Only recipients on a seat (GetWheatPos not negative) whose seat has a transform
                // in wheatPosDic get an icon.
                if (wheatPos >= 0 && wheatPosDic.ContainsKey(wheatPos) && wheatPosDic[wheatPos] != null)
                {
                    var item = UnityEngine.Object.Instantiate<GameObject>(m_Cmp["PrefabImage"] as GameObject);
                    var item_rect = item.transform as RectTransform;
                    item.transform.SetParent((m_Cmp["ShowImage"] as GameObject).transform);
                    item.transform.localScale = Vector3.one;
                    item_rect.anchoredPosition = GetImageAnp();
                    item.GetComponent<UIImage>().sprite = sp;
                    Vector3 targetPos = wheatPosDic[wheatPos].position;
                    Sequence sequence = DOTween.Sequence();
                    Ease ease = Ease.InCubic;
                    // Over 1 s with InCubic easing, the icon turns opaque white, shrinks to 0.3
                    // and moves to the seat. After 0.5 s more it is destroyed and CloseGift runs,
                    // once per icon.
                    sequence.Append(item.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 1), 1).SetEase(ease)).Join(item.transform.DOScale(0.3f, 1).SetEase(ease)).Join(item.transform.DOMove(targetPos, 1).SetEase(ease)).AppendInterval(0.5f).AppendCallback(() => { UnityEngine.Object.Destroy(item); CloseGift(); }).Play();
                }
            }
        });
    }

    private Vector2 GetImageAnp()
    {
        // A ratio of 0 starts the icon at the centre; otherwise the start is shifted vertically
        // from Root's inset and height.
        if(svgaRatio == 0)
        {
            return Vector2.zero;
        }
        // Example: top inset 100 and height 900 give rootHeight 1000. Ratio 1 gives svgaCenter 500
        // and y = -450 + 500 = 50. Ratio 0.5 gives 250 and y = -200.
        var top = - Root.offsetMax.y;
        var svgaHeight = Root.rect.height;
        var rootHeight = svgaHeight + top;
        var svgaCenter = svgaRatio * rootHeight * 0.5f;
        var dif = - svgaHeight * 0.5f + svgaCenter;
        return new Vector2(0, dif);
    }
    public override void OnHide(int Code)
    {
        // Resets play bookkeeping so the next showing starts matching from order 0. Queued gifts
        // remain in m_GiftList.
        curPlayNum = 0;
        _showNum = 0;
        _giftIdToInfoDic.Clear();
        _orderToGiftDic.Clear();
        _enqueueNum = 0;
        base.OnHide(Code);
        AMessageProcess.DelMessageListenerStr(8, OnPlayFinish);
    }
    public override void OnShow()
    {
        // Finish messages are received only while the dialog is shown. OnHide removes this
        // listener.
        AMessageProcess.AddMessageListenerStr(8, OnPlayFinish);
    }
    /// <summary>
    /// 播放完成后调
    /// </summary>
    /// <param name="response"></param>
    private void OnPlayFinish(string response)
    {
        var msg = Newtonsoft.Json.JsonConvert.DeserializeObject<SDKBackData>(response);
        // Tag 1 marks a finished playback. Other tags are ignored and change no counter.
        if (msg.tag == 1)
        {
            // shown控制专属动画
            var shown = true;
            // 后端返回tag播放完成了
            curPlayNum--;
            // Code 0 plus a matched gift leads to the icon flight. A failed code or missing match
            // leaves shown true, so CloseGift runs directly.
            if (msg.code == 0 && _orderToGiftDic.TryGetValue(_showNum, out var giftId) && _giftIdToInfoDic.TryGetValue(giftId, out var giftInfo))
            {
                shown = false;
                if (giftInfo != null)
                {
                    if (giftInfo.tipstype == 1 || giftInfo.tipstype == 2)
                    {
                        // Only the sender's own tipstype 1 or 2 gift is remembered. A later match
                        // replaces an earlier one.
                        if (Store.userData.uid == giftInfo.userinfo.uid)
                        {
                            _brandOrConfessGiftInfo = giftInfo;
                        }
                    }
                }
                // The naming or confession request waits until every in-flight effect has
                // finished, then runs once and clears the pending gift.
                if (curPlayNum == 0 && _brandOrConfessGiftInfo != null)
                {
                    RequestBrandInfo(_brandOrConfessGiftInfo);
                    _brandOrConfessGiftInfo = null;
                }
                ShowImage(msg.icon, msg.pos);
            }

            if (shown)
            {
                CloseGift();
            }

            // Advances on every tag-1 message, matched or not, so it stays aligned with
            // _enqueueNum.
            _showNum++;
        }
    }

    private void CloseGift()
    {
        // Icons still flying call this again when they finish, so the last one closes the dialog.
        if (m_GiftList.Count == 0 && curPlayNum == 0)
        {
            Close();
        }
    }

    private void RequestBrandInfo(ShowGiftResponse response)
    {
        // Needs the current user as sender and at least one recipient. The first recipient's name
        // is used when there is only one.
        if (response.userinfo.uid != Store.userData.uid)
        {
            return;
        }
        if (response.touserinfo.Count == 0)
        {
            return;
        }
        var uid = response.touserinfo[0].userid;
        string uids = uid.ToString();
        string showName = Utils.GetPureName(response.touserinfo[0].username);
        for (int i = 1; i < response.touserinfo.Count; i++)
        {
            uids += $",{response.touserinfo[i].userid}";
        }
        switch (response.tipstype)
        {
            case 1:
                // Naming check. Several recipients use the fixed group label instead of a name. It
                // is skipped while DlgTitleTileWindow is open.
                showName = response.touserinfo.Count > 1 ? "全麦" : showName;
                if (DlgTitleTileWindow._ins.m_OnOpen) return;
                Debugger.Log("RequestBrandInfo:" + showName);
                if (!string.IsNullOrEmpty(uids))
                {
                    TW_RoomMod.Inst.CheckNamingV1(uids, showName);
                }
                break;
            case 2:
                showName = response.touserinfo.Count > 1 ? "所有人" : showName;
                if (!string.IsNullOrEmpty(uids))
                {
                    // Confession check. The callback's first value gates the rest. The love-tree
                    // web view is hidden, then DlgConfessionWindow gets uids, display name and the
                    // second value.
                    TW_RoomMod.Inst.CheckConfessionV1(uids, (a, b) =>
                    {
                        if (!a)
                        {
                            return;
                        }
                        // 去除心形墙webview
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnHideLoveTreeWebView", null);
                        DlgConfessionWindow._ins.Open(null, null, new object[3]
                        {
                            uids,
                            showName,b
                        });
                    });
                }
                break;
        }
    }
}
public class DlgShowOpenBoxGift : DlgBase
{
    /// <summary>
    /// Replaced by each Open call and passed on unchanged when clicked.
    /// </summary>
    private List<MagicGiftItemResponse> m_GiftList = new List<MagicGiftItemResponse>();
    public static DlgShowOpenBoxGift _ins = new DlgShowOpenBoxGift();

    private Transform t_Content;

    public override void Open(Action closeF, Transform trs, object param)
    {
        m_GiftList = param as List<MagicGiftItemResponse>;
        LoadPrefab("DlgShowOpenBoxGift", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        var cmp = m_Dlg.relatedGameObject;
        m_Cmp["PrefabReward"] = cmp[0];
        t_Content = cmp[1].transform;
        m_Cmp["PrefabImage"] = cmp[2];
        // Routes UI event 10/100 to OnPlayerClick.
        SetEvent(10, 100, new Action<int, object>(OnPlayerClick));
    }

    public void OnPlayerClick(int a, object b)
    {
        // Hands the same list to DlgShowOpenGift, which queues and animates each item, then closes
        // this summary.
        DlgShowOpenGift._ins.Open(null, null, m_GiftList);
        Close();
    }

    private void ShowImage(MagicGiftItemResponse response)
    {
        var path = HttpMgr.ReplacePath(response.pic);
        // One reward tile per gift, placed under the PrefabImage object with its picture loaded
        // from the gift URL.
        var item = UnityEngine.Object.Instantiate<GameObject>(m_Cmp["PrefabReward"] as GameObject);
        item.transform.parent = (m_Cmp["PrefabImage"] as GameObject).transform;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;

        var tran = item.GetComponent<UIItem>().relatedGameObject;
        GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(path, tran[0].GetComponent<UIImage>());
        // The count label shows the first uids entry's num as "x3". It keeps the prefab text when
        // uids is empty.
        if (response.uids.Count > 0)
            tran[1].GetComponent<UIText>().SetText(string.Format("x{0}", response.uids[0].num));
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {
        for (int i = 0; i < m_GiftList.Count; i++)
        {
            ShowImage(m_GiftList[i]);
        }
        // Forces the layout to rebuild now, so the content size fits the tiles added in the same
        // frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(t_Content as RectTransform);
    }
}
public class DlgShowOpenGift : DlgBase
{
    /// <summary>
    /// Accumulates across Open calls. Each call appends its whole list.
    /// </summary>
    private Queue<MagicGiftItemResponse> m_GiftList = new Queue<MagicGiftItemResponse>();
    public static DlgShowOpenGift _ins = new DlgShowOpenGift();
    private GmTimer m_Timer;
    /// <summary>
    /// 页面是否显示
    /// </summary>
    private bool isOnShow = false;
    private Transform t_svga;
    /// <summary>
    /// Set from the latest Open's list. It also affects gifts still queued from earlier calls.
    /// </summary>
    private bool _isSingleGift; // 是否为单独盲盒（数组中仅含1个单个礼物）

    public override void Open(Action closeF, Transform trs, object param)
    {
        var giftParam = param as List<MagicGiftItemResponse>;
        if (giftParam != null)
        {
            _isSingleGift = giftParam.Count == 1;
            foreach (var res in giftParam)
            {
                m_GiftList.Enqueue(res);
            }
        }

        LoadPrefab("DlgShowOpenGift", closeF, trs);
    }

    private void UpdateTime()
    {
        // Waits until the SVGA container has fewer than 5 children, then releases one gift per
        // 0.15 s tick.
        if (m_GiftList.Count > 0 && t_svga != null && t_svga.childCount < 5)
        {
            var response = m_GiftList.Dequeue();
            ShowSvga(response);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        var cmp = m_Dlg.relatedGameObject;
        m_Cmp["PrefabSvga"] = cmp[0];
        m_Cmp["ShowSvga"] = cmp[1];
        m_Cmp["PrefabImage"] = cmp[2];
        m_Cmp["ShowImage"] = cmp[3];
        t_svga = cmp[1].transform;
        // Repeating 0.15 s tick that ignores pause.
        m_Timer = TimerManager.Instance.CreateTimer(TimerType.IgnorePause, true, 0.15f, UpdateTime);
    }
    /// <summary>
    /// 播放礼物动画
    /// </summary>
    /// <param name="response"></param>
    private void ShowSvga(MagicGiftItemResponse response)
    {
        //礼物动画
        if (string.IsNullOrEmpty(response.app_gif))
        {
            // A gift without app_gif is skipped entirely, including its image.
            return;
        }
        string path = HttpMgr.ReplacePath(response.app_gif);
        GameObject item = UnityEngine.Object.Instantiate<GameObject>(m_Cmp["PrefabSvga"] as GameObject);
        item.transform.parent = (m_Cmp["ShowSvga"] as GameObject).transform;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        ShowImage(response);
        // The SVGA instance is destroyed within the same call, so only the image from ShowImage
        // stays on screen.
        UnityEngine.Object.DestroyImmediate(item);
    }

    private void ShowImage(MagicGiftItemResponse response)
    {
        // The sprite loads asynchronously. The image object is created only in the callback.
        HotUtils.LoadSprite(HttpMgr.ReplacePath(response.pic), (sp) =>
        {
            var item = UnityEngine.Object.Instantiate<GameObject>(m_Cmp["PrefabImage"] as GameObject);
            item.transform.parent = (m_Cmp["ShowImage"] as GameObject).transform;
            if (_isSingleGift)
            {
                // A single gift starts at 0.3 scale and fully transparent so it can grow and fade
                // in.
                item.transform.localScale = new Vector3(0.3f, 0.3f, 1);
            }
            else
            {
                item.transform.localScale = Vector3.one;
            }

            if (_isSingleGift)
            {
                item.GetComponent<UIImage>().color = new Color(1, 1, 1, 0);
            }
            item.transform.localPosition = Vector3.zero;
            item.GetComponent<UIImage>().sprite = sp;
            Vector3 localPosition = new Vector3(0, -450, 0);
            Sequence sequence = DOTween.Sequence();
            Ease ease = Ease.InCubic;
            if (_isSingleGift)
            {
                // Single gift: for 1 s it holds position, grows to 1 and fades in. Over the next 2
                // s it fades to 0.3 alpha and shrinks to 0.3. It reaches (0,-450) in the first
                // second of that phase and is then destroyed.
                sequence.Append(item.transform.DOLocalMove(item.transform.localPosition, 1f))
                    .Join(item.transform.DOScale(Vector3.one, 1))
                    .Join(item.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 1), 1)) // 渐变不透明度从0到1（1秒）
                    .Append(item.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 0.3f), 2).SetEase(ease))
                    .Join(item.transform.DOScale(0.3f, 2).SetEase(ease)) // 缩小
                    .Join(item.transform.DOLocalMove(localPosition, 1).SetEase(ease)) // 位移
                    .AppendCallback(() =>
                    {
                        UnityEngine.Object.Destroy(item);
                    })
                    .Play();
            }
            else
            {
                // Several gifts: each starts full size and opaque. Over 2 s it fades to 0.3 alpha
                // and shrinks to 0.3, reaching (0,-450) after 1 s, then it is destroyed.
                sequence.Append(item.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 0.3f), 2).SetEase(ease))
                    .Join(item.transform.DOScale(0.3f, 2).SetEase(ease))
                    .Join(item.transform.DOLocalMove(localPosition, 1).SetEase(ease)).AppendCallback(() =>
                    {
                        UnityEngine.Object.Destroy(item);
                    })
                    .Play();
            }
        });
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {
    }
}
