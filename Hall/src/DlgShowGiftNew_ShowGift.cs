/*
 * Plays gift effects, then flies an image from each effect to the receivers' mic seats. IShowGift
 * holds a queue of responses, a seat map and a 0.15-second loop timer. Show resets the queue,
 * enqueues one response and restarts the timer, and each subclass's UpdateTime starts queued
 * effects while fewer than five are playing. When an effect ends, PlayImg animates one image per
 * seated receiver, and each finished image calls TryCloseGift, which calls Close once nothing is
 * queued or, in the subclasses, still playing. NativeShowGift relies on an external player that
 * reports finishes as JSON, while EditorShowGift plays effects in the scene.
 */
using System;
using UnityEngine;
using Common;
using System.Collections.Generic;
using DG.Tweening;
using Selrevio;
using Proto = Selrevio.Proto;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// 送礼展示-svga播放器
/// </summary>
public abstract class IShowGift
{
    protected GmTimer m_Timer;
    protected Queue<Proto.ShowGiftResponse> m_GiftList = new Queue<Proto.ShowGiftResponse>();
    protected GameObject imgPrefab;
    protected Transform imgParent;
    protected Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();
    /// <summary>
    /// Invoked as the last step of every Close, after the player's own state is cleared.
    /// </summary>
    public Action onClose;

    public abstract void Init(GameObject[] dlgObjs);

    /// <summary>
    /// paramArr[0] must be the response and paramArr[1] the seat map; NativeShowGift.OnShow reads
    /// optional later elements.
    /// </summary>
    public void Show(object[] paramArr)
    {
        if (m_GiftList == null)
        {
            m_GiftList = new Queue<Proto.ShowGiftResponse>();
        }
        else
        {
            m_GiftList.Clear();
        }
        if (wheatPosDic == null)
        {
            wheatPosDic = new Dictionary<int, Transform>();
        }
        else
        {
            wheatPosDic.Clear();
        }
        m_GiftList.Enqueue(paramArr[0] as Proto.ShowGiftResponse);
        wheatPosDic = paramArr[1] as Dictionary<int, Transform>;
        // Subclasses get null for the object array here; only the parameters are passed.
        OnShow(null, paramArr);
        // Removing the old timer first keeps repeated Show calls from running several timers at
        // once.
        if (m_Timer != null) { TimerManager.Instance.RemoveTimer(m_Timer); m_Timer = null; }
        m_Timer = TimerManager.Instance.CreateTimer(TimerType.Loop, true, 0.15f, UpdateTime);
        Debugger.Log("Svga.....Show");
    }

    public virtual void Close()
    {
        Debugger.Log("Svga.....Close");
        // The timer stops first, so no new effect is dequeued while the effects and state are
        // being torn down.
        if (m_Timer != null) { TimerManager.Instance.RemoveTimer(m_Timer); m_Timer = null; }
        CloseSvga();
        m_GiftList?.Clear();
        wheatPosDic?.Clear();
        OnClose();
        onClose?.Invoke();
    }

    public void Dispose()
    {
        // Close runs first, so the subclass hooks run and onClose fires while the references are
        // still set.
        Close();
        onClose = null;
        m_GiftList = null;
        wheatPosDic = null;
        imgPrefab = null;
        imgParent = null;
        OnDispose();
    }

    protected virtual void OnShow(GameObject[] dlgObjs, object[] paramArr)
    {
    }

    protected virtual void OnClose()
    {
    }

    protected virtual void OnDispose()
    {
    }

    protected abstract void UpdateTime();

    protected abstract void ShowSvga(Proto.ShowGiftResponse response);

    protected abstract void CloseSvga();

    /// <summary>
    /// Acts only when the local user is the sender and there is at least one receiver. Receiver ids
    /// are joined with commas; for example, ids 11, 22 and 33 give "11,22,33".
    /// </summary>
    protected void RequestBrandInfo(Proto.ShowGiftResponse response)
    {
        if (response.userinfo.uid != Selrevio.Const.Store.userData.uid)
        {
            return;
        }
        if (response.touserinfo.Count == 0)
        {
            return;
        }
        int userId = response.touserinfo[0].userid;
        string uids = userId.ToString();
        string showName = Utils.GetPureName(response.touserinfo[0].username);
        for (int i = 1; i < response.touserinfo.Count; i++)
        {
            uids += string.Format(",{0}", response.touserinfo[i].userid);
        }
        // A tipstype of 1 starts a naming check and 2 a confession check; any other value does
        // nothing.
        switch (response.tipstype)
        {
            case 1:
                // With more than one receiver, the first receiver's name is replaced by a group
                // label.
                showName = response.touserinfo.Count > 1 ? "全麦" : showName;
                if (DlgTitleTileWindow._ins.m_OnOpen)
                {
                    return;
                }
                Debugger.Log("RequestBrandInfo:" + showName);
                if (!string.IsNullOrEmpty(uids))
                {
                    IxsaRa.Singleton<TW_RoomMod>.Inst.CheckNamingV1(uids, showName);
                }
                break;
            case 2:
                {
                    showName = response.touserinfo.Count > 1 ? "所有人" : showName;
                    if (!string.IsNullOrEmpty(uids))
                    {
                        // Only a successful check hides the web view and opens the confession
                        // window with the ids, the name and the returned data.
                        IxsaRa.Singleton<TW_RoomMod>.Inst.CheckConfessionV1(uids, (isOk, data) =>
                        {
                            if (!isOk)
                            {
                                return;
                            }
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnHideLoveTreeWebView", null);
                            DlgConfessionWindow._ins.Open(null, null, new object[]
                            {
                                uids, showName, data
                            });
                        });
                    }
                    break;
                }
        }
    }
    /// <summary>
    /// 挨个播放头像
    /// </summary>
    protected virtual void PlayImg(int uid, Sprite sp, Vector2? anp = null)
    {
        // A receiver who is the local user has their money refreshed, even if no image is shown.
        if (uid == Selrevio.Const.Store.userData.uid)
        {
            IxsaRa.Singleton<TW_PlayerMod>.Inst.GetMoney();
        }
        int wheatPos = -1;
        // In a chorus room, the seat comes from the chorus module instead of the room module.
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsYSDChorusRoom())
        {
            wheatPos = IxsaRa.Singleton<TW_ChorusMod>.Inst.GetWheatPos(uid);
        }
        else
        {
            wheatPos = IxsaRa.Singleton<TW_RoomMod>.Inst.GetWheatPos(uid);
        }
        // With no seat, an unmapped seat or a destroyed seat transform, no image is made, so this
        // receiver never triggers TryCloseGift.
        if (wheatPos < 0)
        {
            return;
        }
        if (!wheatPosDic.ContainsKey(wheatPos))
        {
            return;
        }
        if (wheatPosDic[wheatPos] == null)
        {
            return;
        }
        var img = UnityEngine.Object.Instantiate(imgPrefab, imgParent);
        var trans = img.transform as RectTransform;
        trans.localPosition = Vector3.zero;

        var obj = img.GetComponent<UIImage>();
        trans.localScale = Vector3.one;
        // The anchored offset is applied after the reset to zero, moving the start point of the
        // flight.
        if (anp.HasValue)
        {
            trans.anchoredPosition = anp.Value;
        }
        obj.sprite = sp;
        Vector3 wheatPosition = wheatPosDic[wheatPos].position;
        if (uid == IxsaRa.Singleton<TW_RoomMod>.Inst.GetSingerUid())
        {
            wheatPosition = new Vector3(0, 1, 0);
        }
        // The image fades to opaque, shrinks to 0.3 and moves to the seat over one second, then
        // waits half a second; every finished image gets its own TryCloseGift attempt.
        DOTween.Sequence().Append(obj.DOColor(new Color(1, 1, 1, 1), 1).SetEase(Ease.OutQuad))
        .Join(trans.DOScale(0.3f, 1).SetEase(Ease.OutQuad)).Join(trans.DOMove(wheatPosition, 1).SetEase(Ease.OutQuad))
        .AppendInterval(0.5f).AppendCallback(() =>
        {
            Debugger.Log("Svga.....Destroy:" + m_GiftList.Count);
            UnityEngine.Object.Destroy(img);
            TryCloseGift();
        }).Play();
    }

    protected virtual void TryCloseGift()
    {
        Debugger.Log("Svga.....TryClose:" + m_GiftList.Count);
        if (m_GiftList.Count == 0)
        {
            Close();
        }
    }
}

/// <summary>
/// 原生播放器
/// </summary>
public class NativeShowGift : IShowGift
{
    /// <summary>
    /// Plays effects through the native RALBETOR player. Finishes come back as JSON strings to
    /// OnPlayFinish.
    /// </summary>
    private bool isFull;
    /// <summary>
    /// Zero selects the plain player and no image offset; a nonzero value goes to RALBETOR_Common
    /// and to GetImageAnp.
    /// </summary>
    private float svgaRatio;
    private RectTransform root;
    /// <summary>
    /// The number of effects started but not yet reported finished; ShowSvga raises it and each
    /// tag-1 finish lowers it.
    /// </summary>
    private int curPlayNum;
    /// <summary>
    /// Finishes are paired with gifts by counting them, so the pairing assumes finish events come
    /// back in start order.
    /// </summary>
    private Dictionary<int, int> _orderToGiftDic = new Dictionary<int, int>();//下标对应礼物ID
    /// <summary>
    /// Keyed by gift id, so a later response for the same gift overwrites the earlier one's info.
    /// </summary>
    private Dictionary<int, Proto.ShowGiftResponse> _giftIdToInfoDic = new Dictionary<int, Proto.ShowGiftResponse>();//礼物ID对应礼物信息
    private int _enqueueNum = 0;//播放礼物下标num
    private int _showNum = 0;//播放成功礼物下标num
    /// <summary>
    /// Holds the latest naming or confession gift sent by the local user until no effect is
    /// playing.
    /// </summary>
    private Proto.ShowGiftResponse _brandOrConfessGiftInfo; //表白礼物信息
    public override void Init(GameObject[] dlgObjs)
    {
        // Elements 0 and 1 are not used by this player; element 4 is the root used for the image
        // offset.
        imgPrefab = dlgObjs[2];
        imgParent = dlgObjs[3].transform;
        root = dlgObjs[4].transform as RectTransform;
    }

    protected override void OnShow(GameObject[] dlgObjs, object[] paramArr)
    {
        // The unboxing casts throw if these elements are not a bool and a float.
        if (paramArr.Length >= 3)
        {
            isFull = (bool)paramArr[2];
        }
        else
        {
            isFull = true;
        }
        if (paramArr.Length >= 4)
        {
            svgaRatio = (float)paramArr[3];
        }
        else
        {
            svgaRatio = 0.0f;
        }
        curPlayNum = 0;
        _enqueueNum = 0;
        _showNum = 0;
        // Show adds this listener each time it runs, and OnClose removes it.
        AMessageProcess.AddMessageListenerStr(8, OnPlayFinish);
    }

    protected override void OnClose()
    {
        AMessageProcess.DelMessageListenerStr(8, OnPlayFinish);
        _orderToGiftDic.Clear();
        _giftIdToInfoDic.Clear();
        _enqueueNum = 0;
        _showNum = 0;
        _brandOrConfessGiftInfo = null;
    }

    protected override void OnDispose()
    {
        _orderToGiftDic = null;
        _giftIdToInfoDic = null;
        _brandOrConfessGiftInfo = null;
        root = null;
    }

    protected override void UpdateTime()
    {
        // Starts at most one effect per tick, and only while fewer than five are playing.
        if (m_GiftList.Count > 0 && curPlayNum < 5)
        {
            var response = m_GiftList.Dequeue();
            ShowSvga(response);
        }
    }

    protected override void ShowSvga(Proto.ShowGiftResponse response)
    {
        // No effect is started for an empty path, so the gift is only counted toward closing.
        if (string.IsNullOrEmpty(response.pathsvga))
        {
            TryCloseGift();
            return;
        }
        List<string> list = new List<string>();
        for (int i = 0; i < response.touserinfo.Count; i++)
        {
            list.Add(response.touserinfo[i].userid.ToString());
            if (response.touserinfo[i].userid == Selrevio.Const.Store.userData.uid)
            {
                IxsaRa.Singleton<TW_PlayerMod>.Inst.GetMoney();
            }
        }
        string string2 = string.Join(",", list);
        // Stored under the count from before the increment, so the first effect started is index
        // 0, matching _showNum's first value.
        _orderToGiftDic[_enqueueNum] = response.giftid;
        _giftIdToInfoDic[response.giftid] = response;
        curPlayNum++;
        _enqueueNum++;
        bool repeal = false;
        // A nonzero svgaRatio selects RALBETOR_Common, which also takes the ratio.
        if (svgaRatio == 0.0f)
        {
            // A null video type or sound is sent as 0.
            RALBETOR.PlaySvga(response.pathsvga, response.pathpic, string2, "", isFull, 1, repeal, response.video_app_url,
                response.video_type == null ? 0 : Convert.ToInt32(response.video_type),
                response.video_sound == null ? 0 : Convert.ToInt32(response.video_sound));
        }
        else
        {
            RALBETOR_Common.PlaySvga(response.pathsvga, response.pathpic, string2, "", isFull, 1, repeal, response.video_app_url,
            response.video_type == null ? 0 : Convert.ToInt32(response.video_type),
            response.video_sound == null ? 0 : Convert.ToInt32(response.video_sound), svgaRatio);
        }
    }

    protected override void CloseSvga()
    {
        RALBETOR.CloseSvga();
    }

    /// <summary>
    /// Only tag 1 is handled. Each such event lowers curPlayNum and advances _showNum, whether it
    /// succeeded or not.
    /// </summary>
    protected virtual void OnPlayFinish(string response)
    {
        SDKBackData sdkBackData = Newtonsoft.Json.JsonConvert.DeserializeObject<SDKBackData>(response);
        if (sdkBackData.tag == 1)
        {
            bool isError = true;
            curPlayNum--;
            // A nonzero code or a missing record leaves isError set, and the whole player closes.
            if (sdkBackData.code == 0)
            {
                if (_orderToGiftDic.TryGetValue(_showNum, out int id))
                {
                    if (_giftIdToInfoDic.TryGetValue(id, out Proto.ShowGiftResponse response2))
                    {
                        isError = false;
                        if (response2 != null)
                        {
                            if (response2.tipstype == 1 || response2.tipstype == 2)
                            {
                                if (Selrevio.Const.Store.userData.uid == response2.userinfo.uid)
                                {
                                    _brandOrConfessGiftInfo = response2;
                                }
                            }
                        }
                        // The request waits for the last running effect. For example, if three
                        // effects are playing and the second is a confession, the request goes out
                        // at the third finish, when curPlayNum reaches 0.
                        if (curPlayNum == 0 && _brandOrConfessGiftInfo != null)
                        {
                            RequestBrandInfo(_brandOrConfessGiftInfo);
                            _brandOrConfessGiftInfo = null;
                        }
                        // The icon path and the comma-separated receiver uids come from the
                        // player's finish data.
                        ShowImage(sdkBackData.icon, sdkBackData.pos);
                    }
                }
            }
            if (isError)
            {
                Close();
            }
            _showNum++;
        }
    }

    private void ShowImage(string iconPath, string pos)
    {
        // An empty icon path closes everything instead of showing images.
        if (string.IsNullOrEmpty(iconPath))
        {
            Close();
            return;
        }
        string imgPath = HttpMgr.ReplacePath(iconPath);
        string[] temp = pos.Split(",");
        HotUtils.LoadSprite(imgPath, (sp) =>
        {
            for (int i = 0; i < temp.Length; i++)
            {
                int uid = Convert.ToInt32(temp[i]);
                PlayImg(uid, sp, GetImageAnp());
            }
        });
    }

    protected override void TryCloseGift()
    {
        // Also waits for curPlayNum to reach 0, so an empty queue alone does not close while
        // effects are still running.
        if (m_GiftList.Count == 0 && curPlayNum == 0)
        {
            Close();
        }
    }

    /// <summary>
    /// Example: offsetMax.y of -100 and a height of 1000 give a svgaHeight of 1100; with a ratio of
    /// 0.5 the offset is 275, so y = -500 + 275 = -225.
    /// </summary>
    private Vector2 GetImageAnp()
    {
        if (svgaRatio == 0.0f)
        {
            return Vector2.zero;
        }
        float offsetY = -root.offsetMax.y;
        float height = root.rect.height;
        float svgaHeight = height + offsetY;
        float svgaOffset = svgaHeight * svgaRatio * 0.5f;
        float y = -height * 0.5f + svgaOffset;
        return new Vector2(0.0f, y);
    }
}

/// <summary>
/// 编辑器播放器
/// </summary>
public class EditorShowGift : IShowGift
{
    private Transform svgaParent;
    private GameObject svgaPrefab;
    /// <summary>
    /// Gift ids in this list are dequeued and dropped without playing.
    /// </summary>
    public List<int> exclude = new List<int>() { 805 };

    /// <summary>
    /// Holds the effects still playing; TryCloseGift waits until it is empty.
    /// </summary>
    private HashSet<SvgaComponent> svgas = new HashSet<SvgaComponent>();

    public override void Init(GameObject[] dlgObjs)
    {
        svgaPrefab = dlgObjs[0];
        svgaParent = dlgObjs[1].transform;
        imgPrefab = dlgObjs[2];
        imgParent = dlgObjs[3].transform;
    }

    protected override void UpdateTime()
    {
        // Five children under the effect parent cap the number of effects playing at once.
        if (m_GiftList.Count > 0 && svgaParent != null && svgaParent.childCount < 5)
        {
            var response = m_GiftList.Dequeue();
            if (response == null)
            {
                return;
            }
            // An effect with no path only sends the follow-up request; no images fly, so nothing
            // calls TryCloseGift for it.
            if (string.IsNullOrEmpty(response.pathsvga))
            {
                RequestBrandInfo(response);
                return;
            }
            if (exclude.IndexOf(response.giftid) >= 0)
            {
                return;
            }
            ShowSvga(response);
        }
    }

    protected override void ShowSvga(Proto.ShowGiftResponse response)
    {
        var loop = 1; //循环次数
        string giftUrl = null;
        // This one gift id plays from a fixed address instead of its own path.
        if (response.giftid == 818)
        {
            giftUrl = "https://cdn.example/activity/7741b8ee0dfcb1c9b610182d70035c2e.svga";
        }
        else
        {
            giftUrl = HttpMgr.ReplacePath(response.pathsvga);
        }
        var x = UnityEngine.Object.Instantiate(svgaPrefab);
        var trans = x.transform;
        var svga = x.GetComponent<SvgaComponent>();
        trans.SetParent(svgaParent);
        trans.localScale = Vector3.one;
        trans.localPosition = Vector3.zero;
        svgas.Add(svga);
        // The effect leaves the set before its images start, so the TryCloseGift that runs when
        // those images finish no longer counts it.
        svga.PlaySvga(giftUrl, null, loop, () =>
        {
            Debugger.Log("Svga.....PlaySvgaFinish");
            svgas.Remove(svga);

            Debugger.Log("Svga.....PlaySvgaFinish2");
            RequestBrandInfo(response);
            Debugger.Log("Svga.....PlaySvgaFinish3");
            ShowImage(response);

            UnityEngine.Object.DestroyImmediate(x);
        });
    }

    /// <summary>
    /// Unlike the native player, receivers come from the response and no offset is passed.
    /// </summary>
    protected virtual void ShowImage(Proto.ShowGiftResponse response)
    {
        HotUtils.LoadSprite(HttpMgr.ReplacePath(response.pathpic), (sp) =>
        {
            for (int i = 0; i < response.touserinfo.Count; i++)
            {
                int uid = response.touserinfo[i].userid;
                PlayImg(uid, sp);
            }
        });
    }

    protected override void CloseSvga()
    {
        // With no effects playing, this returns early, so images still flying are left and no
        // event is sent.
        if (svgas.Count == 0)
        {
            return;
        }
        foreach (var item in svgas)
        {
            // Effects are paused, then destroyed.
            item.Pause();
            UnityEngine.Object.Destroy(item.gameObject);
        }
        svgas.Clear();
        // Removes the images still flying along with the effects.
        Utils.ClearChild(imgParent);

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
    }

    protected override void TryCloseGift()
    {
        // The editor player also waits until no effect is still playing.
        if (m_GiftList.Count == 0 && svgas.Count == 0)
        {
            Close();
        }
    }

    protected override void OnDispose()
    {
        svgaParent = null;
        svgaPrefab = null;
        exclude?.Clear();
        exclude = null;
        svgas = null;
    }
}
