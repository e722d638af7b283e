/*
 * Shows the current user's own page: a profile card, currency balances, the two most recent room
 * footprints, and buttons that open other dialogs or web pages. Open loads the prefab and resets
 * the UI name stack. OnInit binds prefab objects by index into m_Cmp and wires the click handlers.
 * OnShow registers event listeners and requests user data, which arrives through
 * "UI_GetMyUserInfo" and fills the page; OnHide removes those same listeners. Scrolling crossfades
 * between two player info cards, and pulling the content far down hands the screen to the avatar
 * dialog until "ON_AVATAR_CLOSE" restores it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DG.Tweening;

using GameCode.Scripts.Manager;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using Selrevio.Const;

using IxsaRa;


[UISystemFlag(uiType = UIType.DlgMy)]
public class DlgMy : DlgBase
{
    /// <summary>
    /// Shared instance through which other code reaches this dialog, the same way it reaches
    /// DlgChatRoom._ins and DlgAvatar._ins here.
    /// </summary>
    public static DlgMy _ins = new DlgMy();
    protected override string daDianName => "my";
    /// <summary>
    /// Set to false because Open calls DaDianMap.EnterPoint itself, after the prefab is loaded and
    /// the name stack is reset.
    /// </summary>
    protected override bool autoEnterDaDianPos => false;

    /// <summary>
    /// Filled from the user info response and copied by the Copy button; stays null until the first
    /// response arrives.
    /// </summary>
    private string _uid;
    private string _preciousUrl;
    private string _preciousTitle;

    /// <summary>
    /// Room cids of the first and second footprint, set by SetFootList and handed to
    /// RequestRoomInfo by the two record buttons.
    /// </summary>
    private int _recordOneCid;
    private int _recordTwoCid;
    bool isOpen = false;

    private Color skyColor = ColorHelper.HexToColor("#707ABB");

    /// <summary>
    /// Parent under which OnShow opens the avatar dialog; SetMyAvatar toggles its visibility.
    /// </summary>
    private Transform t_Avatar;

    /// <summary>
    /// The footprint that RequestRoomInfo most recently matched by cid.
    /// </summary>
    public FootprintList FootprintList;
    private List<FootprintList> _footprintLists;

    private UIScrollView _scrollRect;

    private UIText _dianDianBiNum;
    private GameObject _personalDressRedDot;

    /// <summary>
    /// First card's CanvasGroup, shown at the top of the scroll. The second group belongs to the
    /// card that replaces it once the content is scrolled up.
    /// </summary>
    private CanvasGroup playerInfoGroup;
    private CanvasGroup playerInfoGroup2;
    private int playerInfoType;

    /// <summary>
    /// Clear while the first card shows and white while the second shows; OnScroll sets
    /// isShowAvatar while the avatar view has taken over, and it stops the back button from
    /// offering to quit.
    /// </summary>
    private UIImage bgMask;
    private bool isShowAvatar;

    /// <summary>
    /// The name stack is cleared before this dialog's name is pushed, so TopUIName ends up as this
    /// dialog and nothing else.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("DlgMyOpen");

        StatusBarController.Inst.Show();
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.My;
        LoadPrefab("DlgMy", closeF, trs);
        UINameStack.Clear();
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();

        DaDianMap.EnterPoint(DaDianName);
    }


    /// <summary>
    /// The relatedGameObject indices follow the prefab's order, so inserting or moving an entry
    /// there shifts every binding below it. Each player card gives both a UIItem and a CanvasGroup
    /// from one object.
    /// </summary>
    public override void OnInit(GameObject go)
    {
        m_Cmp["PlayerInfo"] = m_Dlg.relatedGameObject[0].GetComponent<UIItem>();
        playerInfoGroup = m_Dlg.relatedGameObject[0].GetComponent<CanvasGroup>();
        m_Cmp["GoldNum"] = m_Dlg.relatedGameObject[1].GetComponent<UIText>();
        m_Cmp["ZiJingNum"] = m_Dlg.relatedGameObject[2].GetComponent<UIText>();
        m_Cmp["Diamond"] = m_Dlg.relatedGameObject[3].GetComponent<UIText>();
        m_Cmp["RecordOneHeadImage"] = m_Dlg.relatedGameObject[4].GetComponent<UIImage>();
        m_Cmp["RecordOneNickName"] = m_Dlg.relatedGameObject[5].GetComponent<UIText>();
        m_Cmp["RecordOneDesc"] = m_Dlg.relatedGameObject[6].GetComponent<UIText>();
        m_Cmp["RecordTwoHeadImage"] = m_Dlg.relatedGameObject[7].GetComponent<UIImage>();
        m_Cmp["RecordTwoNickName"] = m_Dlg.relatedGameObject[8].GetComponent<UIText>();
        m_Cmp["RecordTwoDesc"] = m_Dlg.relatedGameObject[9].GetComponent<UIText>();
        m_Cmp["Record"] = m_Dlg.relatedGameObject[10];
        m_Cmp["RecordItem"] = m_Dlg.relatedGameObject[11];
        m_Cmp["Bg"] = m_Dlg.relatedGameObject[12];
        t_Avatar = m_Dlg.relatedGameObject[13].transform;
        _scrollRect = m_Dlg.relatedGameObject[14].GetComponent<UIScrollView>();
        m_Cmp["My"] = m_Dlg.relatedGameObject[15];
        _dianDianBiNum = m_Dlg.relatedGameObject[16].GetComponent<UIText>();
        _personalDressRedDot = m_Dlg.relatedGameObject[17];
        m_Cmp["PlayerInfo2"] = m_Dlg.relatedGameObject[18].GetComponent<UIItem>();
        playerInfoGroup2 = m_Dlg.relatedGameObject[18].GetComponent<CanvasGroup>();
        bgMask = m_Dlg.relatedGameObject[19].GetComponent<UIImage>();

        SetEvent((int)UIEvent.Click, (int)UI.PlayerInfo, OnOpenAvatar);
        SetEvent((int)UIEvent.Click, (int)UI.Setting, OnSettingButtonClick);
        SetEvent((int)UIEvent.Click, (int)UI.Copy, OnCopyButtonClick);
        SetEvent((int)UIEvent.Click, (int)UI.PettyButton, OnPettyButtonClick);
        SetEvent((int)UIEvent.Click, (int)UI.PreciousButton, OnPreciousButtonClick);
        SetEvent((int)UIEvent.Click, (int)UI.DressButton, OnDressButtonClick);
        SetEvent((int)UIEvent.Click, (int)UI.NobilityTitleButton, OnNobilityTitleButtonClick);
        SetEvent((int)UIEvent.Click, (int)UI.StoreButton, OnStoreButtonClick);
        SetEvent((int)UIEvent.Click, (int)UI.GiftWallBtn, OnGiftWallBtnClick);
        SetEvent((int)UIEvent.Click, (int)UI.ContactService, OnContactServiceButtonClick);
        SetEvent((int)UIEvent.Click, (int)UI.CallHelp, OnCallHelpButton);
        SetEvent((int)UIEvent.Click, (int)UI.RecordOne, OnRecordOneClick);
        SetEvent((int)UIEvent.Click, (int)UI.RecordTwo, OnRecordTwoClick);
        SetEvent((int)UIEvent.Click, (int)UI.Shop, OnShopClick);
        SetEvent((int)UIEvent.Click, (int)UI.MyFootBtn, OnFootClick);
        SetEvent((int)UIEvent.Click, (int)UI.Main, OnUserMainClick);

        // Overscroll settling calls UpdatePlayerInfoType in stop mode, so the crossfade snaps to
        // one card rather than staying half faded.
        SetEvent((int)Hotfix.UIScrollView.ScrollEvent, (int)UIScrollView.UIScrollViewEvent.OverScrollSetContentMove, OnScrollOver);
    }

    /// <summary>
    /// Runs only while the view is moving. Once the content is dragged below y = -200, the bottom
    /// bar and this dialog's root are hidden and the avatar UI is shown. Each further call below
    /// that line repeats these steps.
    /// </summary>
    private void OnScroll(Vector2 delta)
    {
        if (!_scrollRect.isMoving) return;

        if (_scrollRect.content.anchoredPosition.y < -200)
        {
            DlgBottom._ins.Close();
            (m_Cmp["My"] as GameObject).SetActive(false);
            DaDianMap.EnterPoint(DlgAvatar._ins.DaDianName);

            DlgAvatar._ins.SetAllUI(true, false);
            isShowAvatar = true;
        }

        UpdatePlayerInfoType();
    }
    private void OnScrollOver(int eventId, object data)
    {
        UpdatePlayerInfoType(true);
    }

    /// <summary>
    /// Crossfades the two cards across the content band from y = 650 to 750. At y = 700, alpha =
    /// (750 - 700) / 100 = 0.5, so each card is half visible.
    /// </summary>
    private void UpdatePlayerInfoType(bool isStop = false)
    {
        var startY = 650f;
        var endY = 750f;
        var speed = 1;

        var maxRange = endY - startY;
        // Below the band only the first card shows and the mask is clear.
        if (_scrollRect.content.anchoredPosition.y < startY)
        {
            bgMask.color = Color.clear;
            playerInfoGroup.alpha = 1;
            playerInfoGroup2.alpha = 0;
            return;
        }
        else
        {
            // The mask turns white as soon as the band is entered, even while both cards are still
            // fading.
            bgMask.color = Color.white;
        }
        if (_scrollRect.content.anchoredPosition.y >= endY)
        {
            playerInfoGroup.alpha = 0;
            playerInfoGroup2.alpha = 1;
            return;
        }

        // The first card's weight falls from 1 at y = 650 to 0 at y = 750.
        var alpha = (endY - _scrollRect.content.anchoredPosition.y) / maxRange;

        if (isStop)
        {
            // Snaps to the nearer card. At y = 720, alpha = 0.3, which is below 0.4, so the second
            // card is chosen; at y = 700 the first card stays.
            if (alpha < 0.4f)
            {
                playerInfoGroup.alpha = 0;
                playerInfoGroup2.alpha = 1;
                bgMask.color = Color.white;
            }
            else
            {
                playerInfoGroup.alpha = 1;
                playerInfoGroup2.alpha = 0;
                bgMask.color = Color.clear;
            }
        }
        else
        {
            // With speed 1, Mathf.Lerp returns the target itself. The second card's lerp starts
            // from the first card's value, which was just set, and still lands on 1 - alpha.
            playerInfoGroup.alpha = Mathf.Lerp(playerInfoGroup.alpha, alpha, speed);
            playerInfoGroup2.alpha = Mathf.Lerp(playerInfoGroup.alpha, 1 - alpha, speed);
        }
    }

    /// <summary>
    /// Kept so that a new change can kill the running tween before a new one starts; otherwise two
    /// fades would fight over the same alphas.
    /// </summary>
    private Sequence playerInfoSequence;

    /// <param name="type">0 个人卡片 diamond 1 title</param>
    private void ChangePlayerInfoType(int type, float showTime = .5f, float closeTime = 0f)
    {
        playerInfoType = type;

        if (playerInfoSequence != null)
            playerInfoSequence.Kill();
        playerInfoSequence = DOTween.Sequence();
        if (type == 0)
        {
            bgMask.color = Color.clear;
            playerInfoSequence.Append(playerInfoGroup.DOFade(1, showTime)).Join(playerInfoGroup2.DOFade(0, closeTime));
        }
        else if (type == 1)
        {
            bgMask.color = Color.white;
            playerInfoSequence.Append(playerInfoGroup.DOFade(0, closeTime)).Join(playerInfoGroup2.DOFade(1, showTime));
        }
        playerInfoSequence.Play();
    }

    /// <summary>
    /// Undoes OnScroll's takeover. Resetting the content to zero moves it back above the -200 line,
    /// so the next scroll does not trigger the takeover again right away.
    /// </summary>
    private void OnAvatarClose(object data = null)
    {
        isShowAvatar = false;
        DaDianMap.EnterPoint(daDianName);

        DlgBottom._ins.Open();

        _scrollRect.SetContentPos(Vector2.zero);
        DlgAvatar._ins.SetAllUI(false, true);
        (m_Cmp["My"] as GameObject).SetActive(true);
    }

    /// <summary>
    /// Payloads that are not a bool are ignored; a bool sets the dress red dot's visibility
    /// directly.
    /// </summary>
    private void RefreshMyPersonalDressRedDot(object data)
    {
        if (data is bool isShow)
        {
        }
        else
        {
            return;
        }


        Debugger.Log("RefreshMyPersonalDressRedDot:" + isShow);

        _personalDressRedDot.SetActive(isShow);
    }

    /// <summary>
    /// The avatar dialog is reopened under t_Avatar on every show. Listeners are registered before
    /// TW_MyMod's requests are sent, so the info handler is already in place when the requests go
    /// out. A full-screen loading dialog that is still open is closed here.
    /// </summary>
    public override void OnShow()
    {
        isShowAvatar = false;
        StatusBarController.Inst.Show();
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("DlgMy");
        base.OnShow();
        DlgAvatar._ins.Open(null, t_Avatar, ConstDefine.AvatarOpenFrom.My);

        _scrollRect.onValueChanged.AddListener(OnScroll);
        LE_Event_Mgr.Get().AddEvent("UI_GetMyUserInfo", GetMyUserInfo);
        LE_Event_Mgr.Get().AddEvent("ON_AVATAR_CLOSE", OnAvatarClose);
        LE_Event_Mgr.Get().AddEvent("UI_RefreshMyPersonalDressRedDot", RefreshMyPersonalDressRedDot);
        if (DlgFullScreenLoading._ins.m_OnOpen)
        {
            DlgFullScreenLoading._ins.Close();
        }
        LE_Event_Mgr.Get().AddEvent("UI_GETMONEY", SetDiamondNum);
        LE_Event_Mgr.Get().AddEvent("UI_SHOW_MY_AVATAR", SetMyAvatar);

        TW_MyMod.Inst.GetMyUserInfo();
        TW_MyMod.Inst.GetMyList();
        DlgBottom._ins.Open();
        DlgBottom._ins.SetCurrentType(UIHallButtonToggle.EType.My);
        (m_Cmp["My"] as GameObject).SetActive(true);
    }
    /// <summary>
    /// Every listener OnShow added is removed here, and the avatar dialog is closed. A listener
    /// left registered would keep calling into this dialog after it is hidden.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        DlgBottom._ins.Close();

        LE_Event_Mgr.Get().DelEvent("UI_GetMyUserInfo", GetMyUserInfo);
        LE_Event_Mgr.Get().DelEvent("ON_AVATAR_CLOSE", OnAvatarClose);
        LE_Event_Mgr.Get().DelEvent("UI_GETMONEY", SetDiamondNum);
        LE_Event_Mgr.Get().DelEvent("UI_SHOW_MY_AVATAR", SetMyAvatar);
        LE_Event_Mgr.Get().DelEvent("UI_RefreshMyPersonalDressRedDot", RefreshMyPersonalDressRedDot);

        _scrollRect.onValueChanged.RemoveListener(OnScroll);

        DlgAvatar._ins.Close();
    }

    /// <summary>
    /// A null payload is ignored. Both cards get the same data so the crossfade never mixes two
    /// users' details.
    /// </summary>
    void GetMyUserInfo(object data = null)
    {
        if (data == null) return;

        #region 获取我的信息
        MyUserInfoResponse userInfo = data as MyUserInfoResponse;
        //个人信息
        _uid = userInfo.uid.ToString();

        UIItem uIItem = Tp<UIItem>.Get(m_Cmp["PlayerInfo"]);
        SetPlayerInfo(uIItem, userInfo);
        SetPlayerInfo(Tp<UIItem>.Get(m_Cmp["PlayerInfo2"]), userInfo);

        SetMoney(userInfo);
        SetFootList(userInfo);

        //重建布局
        var bg = Tp<GameObject>.Get(m_Cmp["Bg"]).GetComponent<RectTransform>();
        // Runs one immediate rebuild from bg for each LayoutGroup below it; with three groups, the
        // same root is rebuilt three times, so text size changes settle through nested groups.
        var layoys = bg.GetComponentsInChildren<LayoutGroup>();
        if (layoys != null)
        {
            for (int i = 0; i < layoys.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(bg);
            }
        }
        #endregion
    }

    /// <summary>
    /// Slots in relatedGameObject: 0 is the avatar, 1 the nickname, 2 the VIP icon, 3 the sex
    /// background and 4 the ID. Only sex == 1 changes the color and sprite; any other value leaves
    /// whatever those objects already show.
    /// </summary>
    void SetPlayerInfo(UIItem uiItem, MyUserInfoResponse userInfo)
    {
        HttpLoad.inst.LoadGif(userInfo.avatar, uiItem.relatedGameObject[0].GetComponent<UIImage>());
        HttpLoad.inst.LoadGif(userInfo.vipicon, uiItem.relatedGameObject[2].GetComponent<UIImage>());
        //性别
        GameObject SexBg = uiItem.relatedGameObject[3];
        if (userInfo.sex == 1)
        {
            SexBg.GetComponent<UIImage>().color = new Color32(132, 211, 245, 255);
            SexBg.transform.Find("GenderFlag").GetComponent<UIImage>().SetSprite("icon_gender_boy");
        }
        SexBg.transform.Find("Age").GetComponent<UIText>().SetText(userInfo.age.ToString());

        uiItem.relatedGameObject[1].GetComponent<UIText>().SetText(userInfo.nickname);
        uiItem.relatedGameObject[4].GetComponent<UIText>().SetText("ID:" + userInfo.uid.ToString());
    }

    /// <summary>
    /// The balances arrive already formatted as strings and are shown as is; _dianDianBiNum is set
    /// only here, never by SetDiamondNum.
    /// </summary>
    void SetMoney(MyUserInfoResponse userInfo)
    {
        Tp<UIText>.Get(m_Cmp["GoldNum"]).SetText(userInfo.coins_str);
        Tp<UIText>.Get(m_Cmp["ZiJingNum"]).SetText(userInfo.number_str);
        Tp<UIText>.Get(m_Cmp["Diamond"]).SetText(userInfo.diamond_str);
        _dianDianBiNum.SetText(userInfo.currency_str);
    }
    /// <summary>
    /// A null or empty list hides both record areas. One entry shows Record1 with its raw title and
    /// host. Two or more show the first two, each trimmed to 12 places. Entries after index 1 are
    /// not shown but stay in _footprintLists for the cid lookup.
    /// </summary>
    void SetFootList(MyUserInfoResponse userInfo)
    {
        _footprintLists = userInfo.footprint_list;
        if (_footprintLists != null && _footprintLists.Count > 0)
        {
            Tp<GameObject>.Get(m_Cmp["RecordItem"]).SetActive(true);
            Tp<GameObject>.Get(m_Cmp["Record"]).SetActive(true);

            if (_footprintLists.Count == 1)
            {
                Tp<GameObject>.Get(m_Cmp["Record"]).transform.Find("Record1").gameObject.SetActive(true);
                Tp<GameObject>.Get(m_Cmp["Record"]).transform.Find("Record2").gameObject.SetActive(false);
                // In the single-entry case the host has no "主持:" prefix and nothing is trimmed,
                // and _recordTwoCid keeps whatever value it had before.
                HttpLoad.inst.LoadImage(userInfo.footprint_list[0].img_cover, Tp<UIImage>.Get(m_Cmp["RecordOneHeadImage"]));
                Tp<UIText>.Get(m_Cmp["RecordOneNickName"]).SetText(userInfo.footprint_list[0].title);
                Tp<UIText>.Get(m_Cmp["RecordOneDesc"]).SetText(userInfo.footprint_list[0].host);
                this._recordOneCid = userInfo.footprint_list[0].cid;
            }
            else
            {
                Tp<GameObject>.Get(m_Cmp["Record"]).transform.Find("Record1").gameObject.SetActive(true);
                Tp<GameObject>.Get(m_Cmp["Record"]).transform.Find("Record2").gameObject.SetActive(true);
                HttpLoad.inst.LoadImage(userInfo.footprint_list[0].img_cover, Tp<UIImage>.Get(m_Cmp["RecordOneHeadImage"]));
                HttpLoad.inst.LoadImage(userInfo.footprint_list[1].img_cover, Tp<UIImage>.Get(m_Cmp["RecordTwoHeadImage"]));
                // Length is measured with StringUtil.CalculatePlaces. Text over 12 places is cut
                // by InterceptPlaces to 12, and shorter text is used unchanged.
                if (StringUtil.CalculatePlaces(userInfo.footprint_list[0].title) > 12)
                {
                    Tp<UIText>.Get(m_Cmp["RecordOneNickName"]).SetText(StringUtil.InterceptPlaces(userInfo.footprint_list[0].title, 12));
                }
                else
                {
                    Tp<UIText>.Get(m_Cmp["RecordOneNickName"]).SetText(userInfo.footprint_list[0].title);
                }

                // The prefix counts toward the 12-place limit, which leaves less room for the host
                // name.
                string name1 = "主持:" + userInfo.footprint_list[0].host;
                if (StringUtil.CalculatePlaces(name1) > 12)
                {
                    Tp<UIText>.Get(m_Cmp["RecordOneDesc"]).SetText(StringUtil.InterceptPlaces(name1, 12));
                }
                else
                {
                    Tp<UIText>.Get(m_Cmp["RecordOneDesc"]).SetText(name1);
                }

                if (StringUtil.CalculatePlaces(userInfo.footprint_list[1].title) > 12)
                {
                    Tp<UIText>.Get(m_Cmp["RecordTwoNickName"]).SetText(StringUtil.InterceptPlaces(userInfo.footprint_list[1].title, 12));
                }
                else
                {
                    Tp<UIText>.Get(m_Cmp["RecordTwoNickName"]).SetText(userInfo.footprint_list[1].title);
                }

                string name2 = "主持:" + userInfo.footprint_list[1].host;
                if (StringUtil.CalculatePlaces(name2) > 12)
                {
                    Tp<UIText>.Get(m_Cmp["RecordTwoDesc"]).SetText(StringUtil.InterceptPlaces(name2, 12));
                }
                else
                {
                    Tp<UIText>.Get(m_Cmp["RecordTwoDesc"]).SetText(name2);
                }
                // These cids are what the two record buttons later pass to RequestRoomInfo.
                this._recordOneCid = userInfo.footprint_list[0].cid;
                this._recordTwoCid = userInfo.footprint_list[1].cid;
            }
        }
        else
        {
            Tp<GameObject>.Get(m_Cmp["Record"]).SetActive(false);
            Tp<GameObject>.Get(m_Cmp["RecordItem"]).SetActive(false);
        }

    }
    void OnOpenAvatar(int eventId, object data)
    {
        DlgInfoEdit._ins.Open();
    }
    void OnSettingButtonClick(int eventId, object data)
    {
        DlgSetting._ins.Open();
    }

    void OnCopyButtonClick(int eventId, object data)
    {
        // Copies the uid taken from the last user info response.
        GUIUtility.systemCopyBuffer = _uid;
        UIHallUtils.ShowToast("复制到剪切板");
    }
    void OnPettyButtonClick(int eventId, object data)
    {
        UIHallUtils.ShowToast("敬请期待");
    }
    void OnPreciousButtonClick(int eventId, object data)
    {
        // The platform query is appended to MyPreciousUrl, and the URL is passed together with the
        // flags and title that DlgFullH5 expects in its argument array.
        var url = TW_MyMod.Inst.MyPreciousUrl + "?platform=1";
        DlgFullH5.Ins.Open(null, null, new object[] { url, false, true, true, "礼物珍藏馆" });
    }
    void OnDressButtonClick(int eventId, object data)
    {
        DlgPersonalDress._ins.Open();
    }
    void OnStoreButtonClick(int eventId, object data)
    {
        DlgShoppingMall._ins.Open();
    }
    protected void OnGiftWallBtnClick(int eventId, object data)
    {
        // Opens the user main page for the logged-in user's own uid, passing the two extra
        // integers shown.
        DlgUserMainPage._ins.Open(null, null, new object[] { Store.userData.uid, 0, 2 });
    }

    void OnNobilityTitleButtonClick(int eventId, object data)
    {
        DlgFullH5.Ins.Open(null, null, new object[] { RALBETOR.GetNobilityTitleUrl(), false, true, true });
    }

    void OnContactServiceButtonClick(int eventId, object data)
    {
        RALBETOR.OpenWebView(RALBETOR.GetCustomServiceUrl(), "", 0);
    }
    void OnCallHelpButton(int eventId, object data)
    {
        DlgFullH5.Ins.Open(null, null, new object[] { RALBETOR.GetHelpUrl(), false, true, true });

    }

    void OnRecordOneClick(int eventId, object data)
    {
        RequestRoomInfo(_recordOneCid);
    }

    void OnUserMainClick(int eventId, object data)
    {
        DlgUserMainPage._ins.Open();

    }
    void OnFootClick(int eventId, object data)
    {
        DlgMyFoot._ins.Open();
    }
    void OnShopClick(int eventId, object data)
    {
        DlgIosRecharge._ins.Open();
    }
    void OnRecordTwoClick(int eventId, object data)
    {
        RequestRoomInfo(_recordTwoCid);
    }
    /// <summary>
    /// Closes the chat room first unless cid is the room already current in TW_RoomMod. It then
    /// fills DlgFloat's data from the footprint with that cid and asks for the room's info. The
    /// lookup depends on cid being in _footprintLists, as filled by SetFootList.
    /// </summary>
    void RequestRoomInfo(int cid)
    {

        if (cid != TW_RoomMod.Inst.Cid)
        {
            DlgChatRoom._ins.Close();
        }
        FootprintList = _footprintLists.FirstOrDefault(footprint => { if (footprint.cid == cid) { return true; } else { return false; } });
        DlgFloatData dlgFloatData = new DlgFloatData();
        dlgFloatData.m_Desc = FootprintList.title;
        dlgFloatData.m_LoadUrl = FootprintList.img_cover;
        dlgFloatData.m_Cid = FootprintList.cid;
        DlgFloat._ins.floatdata = dlgFloatData;
        TW_RoomMod.Inst.GetRoomInfo(cid);
    }
    /// <summary>
    /// A null payload counts as 1. Any other payload goes through Convert.ToInt32, and only a
    /// result of 1 shows the avatar.
    /// </summary>
    void SetMyAvatar(object data = null)
    {
        int SetMyAvatar = 1;
        if (data != null)
        {
            SetMyAvatar = Convert.ToInt32(data);
        }

        t_Avatar.gameObject.SetActive(SetMyAvatar == 1);
    }

    /// <summary>
    /// Refreshes gold, ZiJing and diamond from TW_PlayerMod's money info when a money update is
    /// raised; the other balance is left unchanged.
    /// </summary>
    void SetDiamondNum(object data = null)
    {
        Tp<UIText>.Get(m_Cmp["GoldNum"]).SetText(TW_PlayerMod.Inst.m_MoneyInfo.money_str);
        Tp<UIText>.Get(m_Cmp["ZiJingNum"]).SetText(TW_PlayerMod.Inst.m_MoneyInfo.number_str);
        Tp<UIText>.Get(m_Cmp["Diamond"]).SetText(TW_PlayerMod.Inst.m_MoneyInfo.diamond_str);
    }
    /// <summary>
    /// While the avatar view has taken over, back does nothing here; otherwise it asks whether to
    /// quit the app.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        if (!isShowAvatar)
        {
            QuitAppConfirm();
        }
    }

    /// <summary>
    /// Adds nothing to the base escape handling.
    /// </summary>
    protected override void OnEsc()
    {
        base.OnEsc();
    }
}
