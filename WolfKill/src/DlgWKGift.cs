/*
 * Shows a slide-up panel for sending emojis, gifts, magic cards and bag items to players in a room
 * or in private chat. Open clears leftover state, reads the mode and an optional target seat, and
 * builds the recipient uid lists before the prefab loads. OnInit then binds UI objects and events,
 * and OnShow subscribes to list and money events and loads the current tab. Each tab asks
 * WolfKill.RoomMod for its list, and the list comes back through an event handler that stores it
 * and resizes the wrap grid. The selection is kept as one encoded integer that drawing, lookup,
 * scrolling and sending all decode, and the give button sends to CurrentSelectUids with
 * CurrentGiftCount.
 */
using Const = Selrevio.Const;
using DG.Tweening;
using DG.Tweening.Core;
using Game;
using LitJson;
using Newtonsoft.Json;
using IxsaRa;
using System;
using System.Collections.Generic;
using System.Linq;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

public class DlgWKGift : DlgBase
{
    /// <summary>
    /// Holds GIFT_MODE_CHAT_ROOM or GIFT_MODE_NIM_PRIVATE. Private mode skips the in-room check
    /// before an emoji is sent and sets isShowNim on magic gifts.
    /// </summary>
    private int _curMode;

    /// <summary>
    /// colorNormal marks the active tab label and colorGray marks the other three, as set in
    /// SetTabInfo.
    /// </summary>
    private Color32 colorNormal = new Color32(102,81,26,255);
    private Color32 colorGray = new Color32(189,186,168,255);
    Transform Center;

    public const int GIFT_MODE_CHAT_ROOM = 0;   // 包房内赠送礼物
    public const int GIFT_MODE_NIM_PRIVATE = 1; // IM 私聊赠送礼物

    private int selfUid;
    /// <summary>
    /// Center slides from m_EndY to m_StartY when the UI is bound, and back to m_EndY in
    /// CloseWithAnim before the dialog closes.
    /// </summary>
    private float m_StartY;
    private float m_EndY = -650f;
    /// <summary>
    /// Tab index: 0 emoji, 1 gift, 2 magic, 3 bag. Every list, lookup and send branch switches on
    /// it, and SetShowDefault resets it to 0.
    /// </summary>
    private int m_CildIndex;

    List<PlayerEmojiResponse> EmoticonList = new List<PlayerEmojiResponse>(); // 表情列表
    List<WKGiftItemResponse> GiftList = new List<WKGiftItemResponse>(); // 礼物列表
    List<WKGiftItemResponse> GiftMagicList = new List<WKGiftItemResponse>(); // 魔法卡
    List<WKGiftItemResponse> GiftBagList = new List<WKGiftItemResponse>(); // 背包

    /// <summary>
    /// Encoded selection: the item id with one flag digit appended, so emoji 12 of giftType 7
    /// becomes 121 and gift 55 with a Tag becomes 551. A value of 0 means nothing is selected, and
    /// -1 means the list reloaded without a usable default.
    /// </summary>
    private int m_CurrentGiftId = 0; // 当前选择的礼物id
    /// <summary>
    /// Count sent to each recipient. The magic and bag stock checks multiply it by the number of
    /// recipients.
    /// </summary>
    private int CurrentGiftCount = 1; // 赠送礼物的数量
    /// <summary>
    /// Number of items drawn in one wrap-grid cell. OnShow sets it to 5, and RefreshView switches
    /// it between 5 and 10.
    /// </summary>
    private int kGIFT_ROW_NUM; // 一行展示礼物的数量

    /// <summary>
    /// 0 when the magic tab is opened fresh, which selects the first card. RefrenshBagList sets it
    /// to 1, so a reload keeps the current card if it still has stock and otherwise leaves the
    /// selection at -1.
    /// </summary>
    private int magicGiftIndex = 0; // 加载魔法卡礼物列表的起始位置
    /// <summary>
    /// Same role as magicGiftIndex, for the bag tab.
    /// </summary>
    private int magicBagIndex = 0; // 加载背包列表的起始位置

    /// <summary>
    /// True when the target is every other seated player. OnGiveClick uses it only to choose the
    /// toast text when no recipient exists.
    /// </summary>
    private bool giveAllPlayer = false; // 赠送全部玩家

    private bool isShowTenCount = false; // 是否显示10格

    // 总共的送礼uid
    private List<int> TotalGiftUids = new List<int>();
    /// <summary>
    /// Either a single uid chosen in the player popup, or a copy of TotalGiftUids when "all" is
    /// chosen.
    /// </summary>
    private List<int> CurrentSelectUids = new List<int>();


    public Dropdown DropdownNum;
    private UIWrapContent giftItemList;
    private RectTransform contentRect;
    private UIPopMenu popMenuText;
    private GameObject emptyObj;
    private GameObject btnSendObj;
    private GameObject btnSendPanel;
    public GameObject panelDropdown;
    public GameObject panelDesc;
    public GameObject uiZichan;
    private UIText textSend;
    private UIText textDesc;
    private Animation rootAnim;
    private UIInputField uiInputField;
    public GameObject uiScrollView;
    public GameObject spineArrow;


    /// <summary>
    /// Popup entries: entry 0 is the "send to everyone on the mic" option, then one entry per other
    /// seated player. uidList is aligned one position behind, so entry n maps to uidList[n - 1].
    /// </summary>
    List<DropdpwnData> m_PlayerDropDown = new List<DropdpwnData>();
    private List<int> uidList = new List<int>();
    /// <summary>
    /// Its keys are the count choices. InitDropDownCount builds the options from Keys, and
    /// OnDropDownValueChange maps an option index back through Keys.ToList(), so both follow the
    /// same key order.
    /// </summary>
    private Dictionary<int, string> DropDownDic = new Dictionary<int, string>() { { 1, "     一心一意" }, { 10, "   十全十美" }, { 66, "   一切顺利" }, { 188, "    要抱抱" }, { 520, "    我爱你" }, { 1314, "一生一世" }
    };

    private SeatInfo UserInfo = null;

    /// <summary>
    /// Emoji ids that count as usable props when the emoji's giftType is 7. They go to
    /// SpecialPrpUse instead of being sent, and they switch the send button to a description with
    /// use/buy text.
    /// </summary>
    List<int> propEmojiIds = new List<int>() { 1, 4, 7, 9, 10, 11 };
    public override void Open(Action closeF, Transform trs,object param)
    {
        // Runs first because _ins is reused between openings. UserInfo and the mode must be clean
        // before param overrides them.
        ResetViewData();
        // Must be set before InitPlayerData, which leaves the local user out of the recipient
        // lists.
        selfUid = Const.Store.userData.uid;
        if(param != null)
        {
            // param is expected as object[] { mode, SeatInfo }. Any other non-null type makes this
            // cast throw.
            object[] objs = (object[])param;
            _curMode = Convert.ToInt32(objs[0]);
            // If the second element is not a SeatInfo, UserInfo stays null and the dialog falls
            // back to all other players.
            UserInfo = objs[1] as SeatInfo;
        }
        InitPlayerData();
        LoadPrefab("DlgWKGift", closeF, trs);
    }

    private void ResetViewData()
    {
        m_CurrentGiftId = 0;
        CurrentGiftCount = 1;
        CurrentSelectUids.Clear();
        TotalGiftUids.Clear();
        UserInfo = null;
        _curMode = GIFT_MODE_CHAT_ROOM;
        giveAllPlayer = false;
        GiftBagList.Clear();
        GiftMagicList.Clear();
        GiftList.Clear();
    }

    /// <summary>
    /// Fills TotalGiftUids with every seated user whose id is positive and not the local user. It
    /// then targets either the given seat alone or all of those users. Example: seats 0, 101, self,
    /// 205 give [101, 205].
    /// </summary>
    private void InitPlayerData()
    {
        TotalGiftUids.Clear();
        CurrentSelectUids.Clear();
        foreach (var item in WolfKill.RoomMod.Inst.SeatInfoList)
        {
            if (item.UserID > 0 && item.UserID != selfUid)
            {
                TotalGiftUids.Add(item.UserID);
            }
        }
        if (UserInfo != null)
        {
            giveAllPlayer = false;
            CurrentSelectUids.Add(UserInfo.UserID);
        }
        else
        {
            giveAllPlayer = true;
            // ToList makes a separate list, so later Clear/Add calls on CurrentSelectUids leave
            // TotalGiftUids untouched.
            CurrentSelectUids = TotalGiftUids.ToList();
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();

        m_CildIndex = 0;
    }

    /// <summary>
    /// 初始化UI对象数据
    /// </summary>
    /// <param name="Go"></param>
    public override void OnInit(GameObject Go)
    {
        // Events are registered before the UI objects are bound. InitDropDownCount and
        // SetMoneyInfo need the controls that InitUIObj assigns.
        InitUIEvent();
        InitUIObj();

 
        InitDropDownCount();
        SetMoneyInfo(null);

        if (UserInfo != null)
        {
            // With a fixed target, the player popup text is set after a 0.1 s client-frame timer.
            // Without one, it is built at once.
            TimerManager.Instance.CreateTimer(TimerType.ClientFrame, false, 0.1f, () =>
            {
                InitDropDownPlayer();
            });
        }
        else
        {
            InitDropDownPlayer();
        }
    }

    private void InitUIObj()
    {
        // Every control is taken by fixed position in the prefab's relatedGameObject array, so
        // reordering that array in the prefab breaks these lookups.
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        giftItemList = Tp<UIWrapContent>.Get(relatedGameObject[0].GetComponent<UIWrapContent>());
        contentRect = Tp<RectTransform>.Get(relatedGameObject[0].GetComponent<RectTransform>());
        m_Cmp["List_ToggleGroup"] = relatedGameObject[0].GetComponent<ToggleGroup>();

        Center = relatedGameObject[1].transform;
        // Places Center at m_EndY first, so the 0.25 s InBack tween starts from the hidden
        // position every time the dialog opens.
        Center.localPosition = new Vector3(0, m_EndY, 0);
         Center.DOLocalMoveY(m_StartY, 0.25f).SetEase(Ease.InBack);
        m_Cmp["Btn_Gift"] = relatedGameObject[2].GetComponent<UIText>();
        m_Cmp["Btn_Magic"] = relatedGameObject[3].GetComponent<UIText>();
        m_Cmp["Btn_Bag"] = relatedGameObject[4].GetComponent<UIText>();
        m_Cmp["UIText_Magic"] = relatedGameObject[5].GetComponent<UIText>();
        m_Cmp["UIText_Diamond"] = relatedGameObject[6].GetComponent<UIText>();
        btnSendObj = relatedGameObject[7];
        textSend = Tp<UIText>.Get(relatedGameObject[8].GetComponent<UIText>());
        btnSendPanel = relatedGameObject[9];
        DropdownNum = relatedGameObject[10].GetComponent<Dropdown>();
        panelDropdown = relatedGameObject[11];
        panelDesc = relatedGameObject[12];
        emptyObj = relatedGameObject[13];
        m_Cmp["Bg"] = relatedGameObject[14].GetComponent<UIImage>();
        popMenuText = Tp<UIPopMenu>.Get(relatedGameObject[15].GetComponent<UIPopMenu>());
        m_Cmp["Btn_Emoticon"] = relatedGameObject[16].GetComponent<UIText>();
        uiZichan = relatedGameObject[17];
        textDesc = relatedGameObject[18].GetComponent<UIText>();

        rootAnim = relatedGameObject[19].GetComponent<Animation>();
        uiInputField = relatedGameObject[20].GetComponent<UIInputField>();
        uiScrollView = relatedGameObject[21];
        spineArrow = relatedGameObject[22];
    }

    private void InitUIEvent()
    {
        // Click ids route to handlers: -1 closes, 100 switches tab, 1000 selects an item, 2000 and
        // 3000 both give, 4000 opens, 5000 toggles the grid size, 8000 picks a player and 9000
        // opens help. Id 200 drives grid cell update and selection, 10000 the player popup, and
        // 9999 the typed count.
        SetEvent((int)EGoEventType.OnClick, -1, OnCloseButtonClick);
        SetEvent((int)EGoEventType.OnClick, 100, OnTabClick);
        SetEvent((int)EGoEventType.OnClick, 101, OnShopClick);

        SetEvent((int)EGoEventType.OnClick, 1000, OnItemClick);
        
        SetEvent((int)EGoEventType.OnClick, 2000, OnGiveClick);
        SetEvent((int)EGoEventType.OnClick, 3000, OnGiveClick);
        SetEvent((int)EGoEventType.OnClick, 4000, OnOpenClick);
        SetEvent((int)EGoEventType.OnClick, 5000, OnBtnArrowClick);

        SetEvent((int)EGoEventType.OnUpdate, 200, OnItemUpdate);
        SetEvent((int)EGoEventType.OnItemSelect, 200, OnItemClick);


        SetEvent((int)EGoEventType.OnPopMenuContentInit, 10000, OnPopPlayerInit);
        SetEvent((int)EGoEventType.OnPopMenuContentItemUpdate, 10000, OnPopPlayerItemUpdate);
        SetEvent((int)EGoEventType.OnClick, 8000, OnClickPlayerDropDown);

        SetEvent((int)EGoEventType.OnClick, 9000, OnQuestionClick);

        SetEvent((int)EGoEventType.OnInputValueChanged, 9999, OnInputValueChanged);
        SetEvent((int)EGoEventType.OnInputEndEdit, 9999, OnInputValueChanged);

    }

    private void InitDropDownCount()
    {
        // Each option reads as the count followed by its label. The caption starts at "1" to match
        // the default CurrentGiftCount.
        DropdownNum.options.Clear();
        foreach (var item in DropDownDic.Keys)
        {
            string str = item.ToString() + "    " + DropDownDic[item];
            DropdownNum.options.Add(new Dropdown.OptionData(str));
        }
        DropdownNum.captionText.text = "1";
    }

    private void InitDropDownPlayer()
    {
        uidList.Clear();
        m_PlayerDropDown.Clear();

        // With a fixed target, only the nickname is shown and both lists stay empty, so the popup
        // has no entries to pick.
        if (UserInfo != null)
        {
            popMenuText.SetText(UserInfo.NickName);
            return;
        }

        // Entry values are positions in m_PlayerDropDown. OnClickPlayerDropDown reads them back
        // through its index argument.
        int index = 0;
        DropdpwnData dropdpwnData = new DropdpwnData();
        dropdpwnData.title = "送给麦上所有人";
        dropdpwnData.imageUrl = "https://cdn.example/activity/b5a010f45ac9b42fa919e520b757593c.png";
        dropdpwnData.value = index;
        m_PlayerDropDown.Add(dropdpwnData);
        popMenuText.SetText(dropdpwnData.title);
        index++;

        foreach (var item in WolfKill.RoomMod.Inst.SeatInfoList)
        {
            if (item.UserID > 0 && item.UserID != selfUid)
            {
                DropdpwnData data = new DropdpwnData();
                data.title = item.NickName;
                data.imageUrl = item.HeadImg;
                data.value = index;
                m_PlayerDropDown.Add(data);
                uidList.Add(item.UserID);
                index++;
            }
        }
    
    }


    public override void OnShow()
    {
        base.OnShow();
        // Each showing starts in the 5-per-cell layout, but the scroll view size and arrow set by
        // RefreshView are not reset here.
        kGIFT_ROW_NUM = 5;
        isShowTenCount = false;
 
        // These nine subscriptions must match the DelEvent calls in OnHide. Otherwise handlers
        // from a hidden dialog keep firing on the shared instance.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("MoneyUpdate", SetMoneyInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GETBAGLIST_WK", RefrenshBagList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("OPENBOXRESETLIST_WK", RefrenshOpenBoxBagList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GETGIVEBAGLIST_WK", RefrenshGiveBagListItem);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_GIFT_EmoticonList", RefreshEmojiListFunc);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_GIFT_GiftList", RefreshGiftListFunc);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_GIFT_MagicList", RefreshMagicListFunc);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_GIFT_BagList", RefreshBagListFunc);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_GIFT_RequestEmojiList", RequestEmojiList);

        DropdownNum.onValueChanged.AddListener(OnDropDownValueChange);

        // 进入获取钻石余额
        WolfKill.TablePlayerMod.Inst.GetMoney(null);

        // Loads whatever tab m_CildIndex points at. The list arrives later through one of the
        // WK_GIFT_* events.
        SetTabInfo();
        // Resets the count dropdown to its first option after a 0.1 s table timer.
        TimerManager.Instance.CreateTimer(TimerType.TableFixedFrame, false, 0.1f, () =>
        {
            SetDeafault();
        });

    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("MoneyUpdate", SetMoneyInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GETBAGLIST_WK", RefrenshBagList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("OPENBOXRESETLIST_WK", RefrenshOpenBoxBagList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GETGIVEBAGLIST_WK", RefrenshGiveBagListItem);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_GIFT_EmoticonList", RefreshEmojiListFunc);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_GIFT_GiftList", RefreshGiftListFunc);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_GIFT_MagicList", RefreshMagicListFunc);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_GIFT_BagList", RefreshBagListFunc);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_GIFT_RequestEmojiList", RequestEmojiList);

        // Removes the same listener added in OnShow, so a second showing does not add a duplicate
        // count handler.
        DropdownNum.onValueChanged.RemoveListener(OnDropDownValueChange);
    }

    /// <summary>
    /// 设置余额
    /// </summary>
    /// <param name="b"></param>
    void SetMoneyInfo(object b)
    {
        // Only number_str decides which branch runs. When it is empty, both labels show "0", even
        // if diamond_str has a value.
        if (!string.IsNullOrEmpty(WolfKill.TablePlayerMod.Inst.m_MoneyInfo.number_str))
        {
            Tp<UIText>.Get(m_Cmp["UIText_Magic"])
                .SetText(WolfKill.TablePlayerMod.Inst.m_MoneyInfo.number_str);
            Tp<UIText>.Get(m_Cmp["UIText_Diamond"])
                .SetText(WolfKill.TablePlayerMod.Inst.m_MoneyInfo.diamond_str);
        }
        else
        {
            Tp<UIText>.Get(m_Cmp["UIText_Magic"]).SetText("0");
            Tp<UIText>.Get(m_Cmp["UIText_Diamond"]).SetText("0");
        }

        // 由于魔法表现的图片大小可能导致父容器更新失败，现手动刷新下
        CommonUIUtils.ForceRebuildLayoutImmediate(uiZichan.transform);
    }

    /// <summary>
    /// 刷新背包列表
    /// </summary>
    /// <param name="b"></param>
    void RefrenshBagList(object b)
    {
        // Reacts only on the magic and bag tabs. Setting the start index to 1 makes the reloaded
        // list keep the current item instead of jumping to the first one.
        if (m_CildIndex == 2)
        {
            magicGiftIndex = 1;
            GetMagicList();
        }
        else if (m_CildIndex == 3)
        {
            magicBagIndex = 1;
            // The argument is not read by GetBagList. RefreshBagListFunc later reads
            // magicBagIndex.
            GetBagList(0);
        }
    }

    void RefrenshGiveBagListItem(object b)
    {
        // Both bag-related events reuse RefrenshBagList and ignore their payload.
        RefrenshBagList(null);
    }

    void RefrenshOpenBoxBagList(object b)
    {
        RefrenshBagList(null);
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    /// <param name="conId"></param>
    /// <param name="obj"></param>
    private void OnCloseButtonClick(int conId, object obj)
    {
        CloseWithAnim();
    }

    void CloseWithAnim(Action callback = null)
    {
        // The hide animation and the slide-down run together. Close is the last step of the
        // sequence, after the 0.25 s move and the callback.
        rootAnim.Play("ui_gift_hide");

        Sequence hideSequence = DOTween.Sequence();
        Ease ease = Ease.OutBack;
        hideSequence.Append(Center.DOLocalMoveY(m_EndY, 0.25f).SetEase(ease))
            .AppendCallback(() =>
            {
                // The callback runs before Close, so confirm handlers such as ComfimSendEmoji
                // still see the current selection, count and recipients.
                callback?.Invoke();
            })
            .AppendCallback(()=> {
                Close();
            })
            .Play();
    }

    private void OnTabClick(int conId, object obj)
    {
        // obj carries the tab index set on the tab button.
        m_CildIndex = Convert.ToInt32(obj);
        SetTabInfo();
    }

    /// <summary>
    /// 设置切换按钮
    /// </summary>
    private void SetTabInfo()
    {
        Tp<UIText>.Get(m_Cmp["Btn_Emoticon"]).color = m_CildIndex == 0 ? colorNormal : colorGray;
        Tp<UIText>.Get(m_Cmp["Btn_Gift"]).color = m_CildIndex == 1 ? colorNormal : colorGray;
        Tp<UIText>.Get(m_Cmp["Btn_Magic"]).color = m_CildIndex == 2 ? colorNormal : colorGray;
        Tp<UIText>.Get(m_Cmp["Btn_Bag"]).color = m_CildIndex == 3 ? colorNormal : colorGray;

        // Clearing the selection means a previous tab's encoded id is never looked up in another
        // tab's list.
        m_CurrentGiftId = 0;

        RefreshList();
    }


    /// <summary>
    /// 刷新表情列表或礼物列表
    /// </summary>
    void RefreshList()
    {
        // Each branch only clears and requests its list. The grid is redrawn when the matching
        // WK_GIFT_* event delivers the data.
        if (m_CildIndex == 0)
        {
            RefreshList_Emoji();
        }
        else if (m_CildIndex == 1)
        {
            RefreshList_Gift();
        }
        else if (m_CildIndex == 2)
        {
            RefreshList_Magic();
        }
        else if (m_CildIndex == 3)
        {
            RefreshList_Bag();
        }
    }

    void RefreshList_Emoji()
    {
        // Cleared before the request, so the grid never mixes the old list with the new one.
        EmoticonList.Clear();
        WolfKill.RoomMod.Inst.RequestEmoticonList();
    }

    void RefreshEmojiListFunc(object obj)
    {
        // A null list only shows the empty placeholder and leaves the grid as it was. The gift,
        // magic and bag handlers just return on null.
        if (obj == null) {
            Utils.SafeActive(emptyObj, true);
            return;
        };
        List<PlayerEmojiResponse> emoticonList = obj as List<PlayerEmojiResponse>;
        SetEmotionList(emoticonList);
    }

    private void SetEmotionList(List<PlayerEmojiResponse> list)
    {
        List<PlayerEmojiResponse> filterList = new List<PlayerEmojiResponse>();
        foreach (PlayerEmojiResponse item in list)
        {
            // Emojis 467 and 473 are left out of the grid.
            if (item.emojiId == 467 || item.emojiId == 473)
                continue;
            filterList.Add(item);
        }

        EmoticonList = filterList;

        RefreshEmojiList(true);
    }

    private void RefreshEmojiList(bool refresh)
    {
        Utils.SafeActive(emptyObj, EmoticonList.Count == 0);

        // An empty list sizes the grid to zero rows, with no selection and no item update, and
        // leaves m_CurrentGiftId unchanged.
        if(EmoticonList.Count == 0)
        {
            giftItemList.SetDataNum(0, 0, true, false);
            return;
        }

        if (refresh)
        {
            // Selects the first emoji by encoding its id with flag 1 for giftType 7 and 0
            // otherwise. Example: emojiId 4 with giftType 7 gives 41.
            int type = EmoticonList[0].giftType == 7 ? 1 : 0;
            m_CurrentGiftId = Convert.ToInt32(EmoticonList[0].emojiId.ToString() + type.ToString());
        }

        RefreshGiftListCommon(EmoticonList[0].emojiId, true, true, refresh);
    }

    void RefreshList_Gift()
    {
        GiftList.Clear();
        WolfKill.RoomMod.Inst.RequestGiftList();
    }

    void RefreshGiftListFunc(object obj)
    {
        // A null payload leaves the previous, already cleared GiftList in place.
        if (obj == null) return;
        GiftList = obj as List<WKGiftItemResponse>;
        RefreshGiftList(true);
    }

    void RefreshGiftList(bool refresh)
    {
        Utils.SafeActive(emptyObj, GiftList.Count == 0);
        if (GiftList.Count == 0)
        {
            giftItemList.SetDataNum(0, 0, true, false);
            return;
        }
        int id = GiftList[0].id;
        // Keeps the current selection only if it still exists in the new list and has stock.
        // Otherwise the first gift is used.
        var curGift = GetGiftById();
        if (curGift != null && curGift.Num > 0)
        {
            id = curGift.id;
        }
        // The flag digit is read from the first list item's Tag, whichever item id was chosen
        // above.
        int tag = string.IsNullOrEmpty(GiftList[0].Tag) ? 0 : 1;
        if (refresh)
        {
            // A negative id is stored as -1. OnItemClick ignores -1, and it matches no row in
            // OnItemUpdate.
            m_CurrentGiftId = id < 0 ? -1 : Convert.ToInt32(id.ToString() + tag.ToString());
        }

        RefreshGiftListCommon(GiftList[0].id, true, true, refresh);
    }

    /// <summary>
    /// 刷新礼物列表
    /// </summary>
    /// <param name="giftId"></param>
    /// <param name="forceRecreate"></param>
    /// <param name="updateItem"></param>
    void RefreshGiftListCommon(int giftId, bool forceRecreate = true, bool updateItem = true, bool refresh = true)
    {
        // Picks the length of the list for the active tab. The giftId argument plays no part in
        // the row count.
        int count = 0;
        if (m_CildIndex == 0)
        {
            count = EmoticonList.Count;
        }
        else if (m_CildIndex == 1)
        {
            count = GiftList.Count;
        }
        else if (m_CildIndex == 2)
        {
            count = GiftMagicList.Count;
        }
        else if (m_CildIndex == 3)
        {
            count = GiftBagList.Count;
        }
        // Rounds up to whole cells. Example: 12 items at 5 per cell give 2 + 1 = 3 cells, and at
        // 10 per cell 1 + 1 = 2.
        var countNum = count / kGIFT_ROW_NUM + (count % kGIFT_ROW_NUM > 0 ? 1 : 0);
        giftItemList.SetDataNum(countNum, m_CurrentGiftId, forceRecreate, updateItem);

    }

    void RefreshList_Magic()
    {
        // A fresh tab open uses start index 0, so the first magic card becomes the default.
        magicGiftIndex = 0;
        GetMagicList();
    }

    void GetMagicList()
    {
        GiftMagicList.Clear();
        WolfKill.RoomMod.Inst.RequestMagicList();
    }

    void RefreshMagicListFunc(object obj)
    {
        if (obj == null) return;
        GiftMagicList = obj as List<WKGiftItemResponse>;
        RefreshMagicList(magicGiftIndex, true);
    }

    void RefreshMagicList(int index, bool refresh)
    {
        Utils.SafeActive(emptyObj, GiftMagicList.Count == 0);
        if (GiftMagicList.Count == 0)
        {
            giftItemList.SetDataNum(0, 0, true, false);
            return;
        }
        // When index is not 0, no default is picked. Only a still-stocked current card is kept,
        // otherwise -1 is stored.
        int id = index == 0 ? GiftMagicList[0].id : -1;
        var curGift = GetGiftById();
        if (curGift != null && curGift.Num > 0)
        {
            id = curGift.id;
        }
        int tag = string.IsNullOrEmpty(GiftMagicList[0].Tag) ? 0 : 1;
        if (refresh)
        {
            m_CurrentGiftId = id < 0 ? -1 : Convert.ToInt32(id.ToString() + tag.ToString());
        }

        // The grid is fully recreated only when index is 0, so a stock refresh on this tab redraws
        // cells in place.
        RefreshGiftListCommon(id, index == 0, true);
    }

    void RefreshList_Bag()
    {
        magicBagIndex = 0;
        GetBagList();
    }

    void GetBagList(int index = 0)
    {
        // Empties the list before the request so nothing stale shows before WK_GIFT_BagList
        // arrives.
        GiftBagList.Clear();
        WolfKill.RoomMod.Inst.RequestBagList();
    }

    void RefreshBagListFunc(object obj)
    {
        if (obj == null) return;
        GiftBagList = obj as List<WKGiftItemResponse>;
        RefreshBagList(magicBagIndex, true);
    }

    void RefreshBagList(int index, bool refresh)
    {
        Utils.SafeActive(emptyObj, GiftBagList.Count == 0);
        if (GiftBagList.Count == 0)
        {
            giftItemList.SetDataNum(0, 0, true, false);
            return;
        }

        int id = index == 0 ? GiftBagList[0].id : -1;
        var curGift = GetGiftById();
        if (curGift != null && curGift.Num > 0)
        {
            id = curGift.id;
        }

        int tag = string.IsNullOrEmpty(GiftBagList[0].Tag) ? 0 : 1;
        if (refresh)
        {
            m_CurrentGiftId = id < 0 ? -1 : Convert.ToInt32(id.ToString() + tag.ToString());
        }

        // Same as the magic tab: a full recreate only when index is 0.
        RefreshGiftListCommon(id, index == 0, true);
    }

    private void OnShopClick(int conId, object obj)
    {
        // Opens the recharge dialog on top of this one without closing it.
        DlgWKIosRecharge._ins.Open(null, null, null);
    }

    // 送出礼物，表情等
    public void OnGiveClick(int conId, object obj)
    {
        // With no recipient, giveAllPlayer picks the toast: "no other players in the room" in
        // all-players mode, "choose a player" otherwise.
        if (CurrentSelectUids.Count == 0)
        {
            CommonUIUtils.ShowToast(giveAllPlayer ? "当前房间内没有其他玩家" : "请选择要赠送的玩家");
            return;
        }

        if (m_CildIndex == 0)
        {
            // Nothing happens when the encoded selection matches no emoji, for example after a
            // reload that left m_CurrentGiftId at 0.
            PlayerEmojiResponse emoji = GetEmojiById();
            if(emoji == null)
            {
                return;
            }
            OnClickGiveEmoji(emoji);
        }
        else
        {
            OnClickGiveGift();
        }
    }

    PlayerEmojiResponse GetEmojiById(int emojidId = -1)
    {
        // An explicit positive id overrides the current selection. With flag 1, the id must also
        // have giftType 7. With flag 0, the first emoji with that id matches whatever its type.
        int realId = emojidId > 0 ? emojidId : m_CurrentGiftId;
        int type = GetFirstDigit(realId);
        int id = GetNextDigit(realId);
        bool isPropEmoji = type > 0;
        foreach (var emoji in EmoticonList)
        {

            if (isPropEmoji)
            {
                if(emoji.giftType == 7 && emoji.emojiId == id)
                {
                    return emoji;
                }
            }
            else
            {
                if (emoji.emojiId == id)
                {
                    return emoji;
                }
            }
           
        }
        return null;
    }


    void OnClickGiveEmoji(PlayerEmojiResponse emoji)
    {
        // Repeats the checks from OnGiveClick, so a call from another path still needs a recipient
        // and the emoji tab.
        if (CurrentSelectUids.Count == 0) return;
        if (m_CildIndex > 0)
        {
            Debugger.LogError("m_CildIndex is wrong");
            return;
        }

        // Prop emojis are used or bought instead of sent. Every other emoji, including giftType 7
        // ids not in propEmojiIds, goes to SendEmoji.
        if (emoji.giftType == 7 && propEmojiIds.Contains(emoji.emojiId))
        {
            SpecialPrpUse(emoji);
        }
        else
        {
            SendEmoji();
        }
    }

    /// <summary>
    /// 加时卡(1),保分卡(7),参赛卡(10),幸运签(11),福袋卡(9)
    /// </summary>
    /// <param name="emoji"></param>
    void SpecialPrpUse(PlayerEmojiResponse emoji)
    {
        // Cases match propEmojiIds exactly. Any other id does nothing.
        switch (emoji.emojiId)
        {
            case 1: //加时卡
                UseEmojiPropJiashika(emoji);
                break;
            case 4: // 经验卡
                UseEmojiPropJingyanka(emoji);
                break;
            case 7: //保分卡
                UseEmojiPropBaofenka(emoji);
                break;
            case 9: //福袋卡
                UseEmojiPropFudaiquan(emoji);
                break;
            case 10: //参赛卡
                UseEmojiPropCansaiquan(emoji);
                break;
            case 11: //幸运签
                UseEmojiPropIdCard(emoji);
                break;
        }
    }

    private void RequestEmojiList(object obj)
    {
        // Lets other code reload the emoji tab through the WK_GIFT_RequestEmojiList event, for
        // example after a prop changes.
        RefreshList_Emoji();
    }

    void UseEmojiPropJiashika(PlayerEmojiResponse emoji)
    {
        // With no stock, the buy dialog opens with this emoji. Otherwise a confirm dialog shows
        // the first tip, with its two button labels given by string ids.
        if (emoji.havCount <= 0)
        {
            WolfKill.DlgWKItemBuy.Ins.Open(null,null,emoji);
            return;
        }

        CommonUIUtils.ShowDialogCommon(emoji.tips[0], 10180002, 10180001, CommitUsePropJiashika);
    }
    void CommitUsePropJiashika()
    {
        CloseWithAnim();
        CommonUIUtils.ShowToast("请在游戏过程中使用本道具");
    }
    void UseEmojiPropJingyanka(PlayerEmojiResponse emoji)
    {
        // No stock check here. The tip's %s is replaced with the emoji's expireTime before the
        // confirm dialog shows.
        CommonUIUtils.ShowDialogCommon(emoji.tips[0].Replace("%s", emoji.expireTime), 10180002, 10180001, CommitUsePropJingyanka);
    }
    void CommitUsePropJingyanka()
    {
        CloseWithAnim();
        // Reads the selection after CloseWithAnim starts. This works because Close only runs at
        // the end of the hide sequence.
        var emoji = GetEmojiById();
        if (emoji != null)
        {
            WolfKill.RoomMod.Inst.UseProp(emoji.emojiId);
        }
    }
    void UseEmojiPropBaofenka(PlayerEmojiResponse emoji)
    {
        if (emoji.havCount <= 0)
        {
            WolfKill.DlgWKItemBuy.Ins.Open(null,null,emoji);
            return;
        }

        CommonUIUtils.ShowToast("TODO此处需要添加实际的使用保分卡逻辑");
    }
    void UseEmojiPropCansaiquan(PlayerEmojiResponse emoji)
    {
        if (emoji.havCount <= 0)
        {
            WolfKill.DlgWKItemBuy.Ins.Open(null,null,emoji);
            return;
        }

        CommonUIUtils.ShowToast(WolfKill.WkStrHelper.GetSafeStr(10191048));
    }
    void UseEmojiPropFudaiquan(PlayerEmojiResponse emoji)
    {
        if (emoji.havCount <= 0)
        {
            WolfKill.DlgWKItemBuy.Ins.Open(null,null,emoji);
            return;
        }

        // 打开福袋
        CloseWithAnim();
        WolfKill.LuckyBagMod.GetLuckyBagList(false);
    }
    void UseEmojiPropIdCard(PlayerEmojiResponse emoji)
    {
        if (emoji.havCount <= 0)
        {
            WolfKill.DlgWKItemBuy.Ins.Open(null,null,emoji);
            return;
        }

        CommonUIUtils.ShowToast(WolfKill.WkStrHelper.GetSafeStr(10180108));
    }
    void SendEmoji()
    {
        // Private mode sends from the close callback without checking the room.
        if (_curMode == GIFT_MODE_NIM_PRIVATE)    // 私聊模式，可以直接关闭
        {
            CloseWithAnim(ComfimSendEmoji);
        }
        else
        {
            // If the in-room check fails, the dialog closes without sending. CheckPlayerInRoom
            // already showed the toast.
            if (!CheckPlayerInRoom())
            {
                CloseWithAnim();
                return;
            }
            CloseWithAnim(ComfimSendEmoji);
        }

    }

    void ComfimSendEmoji()
    {
        // Recipients are sent as a comma-joined uid string, and the emoji id is the encoded
        // selection without its flag digit.
        string uidStr = string.Join(",", CurrentSelectUids);
        var emojiId = GetNextDigit(m_CurrentGiftId);
        // True only when every other player is targeted and there is more than one. Example: 3 of
        // 3 gives true, and 1 of 1 gives false.
        bool isAll = CurrentSelectUids.Count == TotalGiftUids.Count && TotalGiftUids.Count > 1;
        WolfKill.RoomMod.Inst.RequestSendEmoji(emojiId, CurrentGiftCount, uidStr, isAll);
    }

    bool CheckPlayerInRoom()
    {
        List<SeatInfo> seatList = WolfKill.RoomMod.Inst.SeatInfoList;

        // A single target passes if found among the seats or the audience.
        if (CurrentSelectUids.Count == 1)
        {
            int uid = CurrentSelectUids[0];
            int cnt = 0;

            foreach (var seat in seatList)
            {
                if(uid == seat.UserID)
                {
                    cnt++;
                }
            }

            if(WolfKill.RoomMod.Inst.audienceList != null)
            {
                foreach(var watch in WolfKill.RoomMod.Inst.audienceList)
                {
                    if(watch.uid == uid)
                    {
                        cnt++;
                    }
                }
            }

            if (cnt < 1)
            {
                CommonUIUtils.ShowToast("该玩家已离开房间");
                return false;
            }
            return true;
        }



        // Several targets are matched against seats only. Example: targets [101, 205] with only
        // 101 seated give count 1 < 2, so the toast shows and false is returned.
        int count = 0;
        foreach (var id in CurrentSelectUids)
        {
            foreach (var seat in seatList)
            {
                if (id == seat.UserID)
                {
                    count++;
                }
            }
        }

        if (count >= CurrentSelectUids.Count)
        {
            return true;
        }
        else
        {
            CommonUIUtils.ShowToast("有玩家已离开房间");
            return false;
        }
    }


    void OnClickGiveGift()
    {
        if (m_CildIndex == 0)
        {
            Debugger.LogError("m_CildIndex is wrong");
            return;
        }

        // The lookup decodes m_CurrentGiftId against the active tab's list. A -1 or stale
        // selection finds nothing and shows the "choose a gift" toast.
        var gift = GetGiftById();
        if(gift == null)
        {
            CommonUIUtils.ShowToast("请选择要赠送的礼物");
            return;
        }

        int giftId = GetNextDigit(m_CurrentGiftId);
        if (m_CildIndex == 1) // gift
        {
            string uidStr = string.Join(",", CurrentSelectUids);
            // On the gift tab, items of Type 7 go the magic send path and the rest go the normal
            // gift path. isOpen is only read on the magic path.
            if(gift.Type == 7)
            {
                SendGiftOrMagicGift(true, giftId, CurrentGiftCount, uidStr);
            }
            else
            {
                SendGiftOrMagicGift(false, giftId, CurrentGiftCount, uidStr, true);
            }

        }
        else if (m_CildIndex == 2) // magic
        {
            if (gift.Type == 7)
            {
                string uidStr = string.Join(",", CurrentSelectUids);
                if (_curMode == GIFT_MODE_NIM_PRIVATE)//聊天室 送
                {
                    uidStr = string.Join(",", CurrentSelectUids);
                }
                SendGiftOrMagicGift(true, giftId, CurrentGiftCount, uidStr);
                return;
            }

            // Item 873 opens DlgWKMagicGold instead of being given.
            if(gift.id == 873)
            {
                DlgWKMagicGold._ins.Open(null, null, new object[] { giftId,0});
                return;
            }

            // Stock check over all recipients. Example: 3 recipients × 10 = 30 is more than Num
            // 20, so "not enough gifts" shows.
            if (CurrentSelectUids.Count * CurrentGiftCount > gift.Num)
            {
                CommonUIUtils.ShowToast("礼物数量不足");
                return;
            }
            string uidStr1 = string.Join(",", CurrentSelectUids);
            // all is 1 whenever every other player is targeted, even when that is one player.
            // sendToAll also needs more than one.
            int all = CurrentSelectUids.Count == TotalGiftUids.Count ? 1 : 0;

            bool sendToAll = CurrentSelectUids.Count == TotalGiftUids.Count && TotalGiftUids.Count > 1;

            WolfKill.RoomMod.Inst.GiveGift(giftId, CurrentGiftCount, uidStr1, gift.Worth, all, sendToAll);
        }
        else if (m_CildIndex == 3) // bag
        {
            if (gift.Type == 7)
            {
                // Type 7 items in the bag go only to the local user, with isOpen true.
                string uidStr = string.Join(",", new List<int>() { selfUid });//发送自身
                SendGiftOrMagicGift(true, giftId, CurrentGiftCount, uidStr,true);
                return;
            }

            if (CurrentSelectUids.Count * CurrentGiftCount > gift.Num)
            {
                CommonUIUtils.ShowToast("礼物数量不足");
                return;
            }
            string uidStr1 = string.Join(",", CurrentSelectUids);
            int all = CurrentSelectUids.Count == TotalGiftUids.Count ? 1 : 0;
            // Unlike the magic tab, the flag passed here is all == 1, with no more-than-one check.
            WolfKill.RoomMod.Inst.GiveGift(giftId, CurrentGiftCount, uidStr1, gift.Worth, all, all == 1);

        }
    }

    void SendGiftOrMagicGift(bool isMagic,int giftId, int count, string uidStr,bool isOpen = false)
    {

        // The same every-other-player-and-more-than-one rule as ComfimSendEmoji.
        bool sendToAll = CurrentSelectUids.Count == TotalGiftUids.Count && TotalGiftUids.Count > 1;

        if (isMagic)
        {
            bool isShowNim = _curMode == GIFT_MODE_NIM_PRIVATE;
            // When isOpen is true the send-to-all flag is always false. The non-short-circuit &
            // gives the same result as && here.
            WolfKill.RoomMod.Inst.SendMagicGift(giftId, count, uidStr, isOpen, isShowNim, sendToAll: !isOpen & sendToAll);
        }
        else
        {
            WolfKill.RoomMod.Inst.SendGift(giftId, count, uidStr,sendToAll : sendToAll);
        }
    }

    public void OnOpenClick(int conId, object obj)
    {
        // Drops the flag digit. Item 866 opens DlgWKMagic, and every other item opens
        // DlgWKMagicGold.
        int number = GetNextDigit(m_CurrentGiftId);
        if (number == 866)
        {
            DlgWKMagic._ins.Open(null, null, new object[] { number, 0 });

        }
        else
        {
            DlgWKMagicGold._ins.Open(null, null, new object[] { number, 0 });
        }
    }

    private void OnBtnArrowClick(int conId, object obj)
    {
        // Toggles between the 5- and 10-per-cell layouts.
        if (isShowTenCount)
        {
            RefreshView();
        }
        else
        {
            RefreshView(true);
        }
    }

    /// <summary>
    /// 切换方式 5->10个
    /// </summary>
    /// <param name="showTen"></param>
    private void RefreshView(bool showTen = false)
    {
        // Switches the per-cell count, sets the scroll view height to 600 or 300, redraws the
        // current tab without changing the selection, flips the arrow and scrolls back to the
        // selected item.
        isShowTenCount = showTen;
        kGIFT_ROW_NUM = showTen ? 10 : 5;
        var trs = uiScrollView.GetComponent<RectTransform>();
        var rect = trs.sizeDelta;
        rect.y = showTen ? 600 : 300;
        trs.sizeDelta = rect;
        RefreshList_Now();
        // 翻转箭头
        var scale = spineArrow.transform.localScale;
        scale.y = showTen ? 1 : -1;
        spineArrow.transform.localScale = scale;

        ScrollToSelect();
    }

    void RefreshList_Now()
    {
        if (m_CildIndex == 0)
        {
            // refresh false keeps m_CurrentGiftId. Magic and bag pass index 0, so they recreate
            // fully and fall back to the first item only if the current one lost its stock.
            RefreshEmojiList(false);
        }
        else if (m_CildIndex == 1)
        {
            RefreshGiftList(false);
        }
        else if (m_CildIndex == 2)
        {
            RefreshMagicList(0, false);
        }
        else if (m_CildIndex == 3)
        {
            RefreshBagList(0, false);
        }
    }

    // scroll view滚动到当前选中
    async void ScrollToSelect()
    {
        // The cell index is read and applied only after Delay(10) completes. Because this is async
        // void, callers do not wait for it.
        await Delay(10);
        int idx = GetCurSelectCellIdx();
        var pos = contentRect.anchoredPosition;
        // Each cell index moves the content left by a fixed 1050 units. Example: cell 2 gives x =
        // -2100.
        pos.x = idx * -1050;
        contentRect.anchoredPosition = pos;
    }

    int GetCurSelectCellIdx()
    {
        // Falls back to cell 0 when nothing matches, as also happens for any tab outside 0–3.
        int idx = 0;
        if (m_CildIndex == 0)
        {
            idx = GetCellIdx_Emoji();
        }
        else if (m_CildIndex == 1)
        {
            idx = GetCellIdx_Gift(GiftList);
        }
        else if (m_CildIndex == 2)
        {
            idx = GetCellIdx_Gift(GiftMagicList);
        }
        else if (m_CildIndex == 3)
        {
            idx = GetCellIdx_Gift(GiftBagList);
        }
        return idx;
    }

    int GetCellIdx_Emoji()
    {
        int res = 0;
        for(int i = 0; i < EmoticonList.Count; i++)
        {
            var data = EmoticonList[i];
            // Rebuilds each emoji's encoded id the same way RefreshEmojiList does, so the whole
            // value, flag included, must match.
            var type = data.giftType == 7 ? 1 : 0;
            var tmpId = Convert.ToInt32(data.emojiId.ToString() + type.ToString());
            if(tmpId == m_CurrentGiftId)
            {
                // Example: the emoji at position 7 with 5 per cell is in cell 1.
                res = i / kGIFT_ROW_NUM;
                break;
            }
        }
        return res;
    }

    int GetCellIdx_Gift(List<WKGiftItemResponse> list)
    {
        int res = 0;
        for (int i = 0; i < list.Count; i++)
        {
            var data = list[i];
            var id = data.id;
            // Only the decoded id is compared here. The flag digit is ignored, unlike in
            // GetGiftById.
            if (id == GetNextDigit(m_CurrentGiftId))
            {
                res = i / kGIFT_ROW_NUM;
                break;
            }
        }
        return res;
    }

    public void OnItemUpdate(int conId, object obj)
    {
        // objs carries the cell index, the cell Transform and a third index. Each child slot of
        // the cell shows one list entry.
        object[] objs = obj as object[];
        int index = (int)(objs[0]);
        Transform trs = (Transform)(objs[1]);
        int realIndex = (int)(objs[2]);
        var uiItem = trs.GetComponent<UIItem>();
        var relatedGameObject = uiItem.relatedGameObject;
        for (int i = 0; i < relatedGameObject.Length; i++)
        {
            var go = relatedGameObject[i];
            // Every slot is hidden first. Only slots with a matching list entry are shown again,
            // so the last cell's leftover slots stay blank.
            go.SetActive(false);
            Transform subTrs = go.transform;
            // This item cache is shared with the player popup. OnPopPlayerItemUpdate adds its
            // items to the same "bagTrs" list.
            if (!m_Cmp.ContainsKey("bagTrs"))
            {
                m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
            }
            var dic = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], subTrs);
            if (dic == null)
            {
                dic = GiftListItem.Make(subTrs);
                MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], dic);
            }

            // Example: cell 2, slot 3, at 5 per cell gives list entry 13.
            var dataIndex = index * kGIFT_ROW_NUM + i;

            if (m_CildIndex == 0)
            {
                PlayerEmojiResponse data = null;
                var list = EmoticonList;
                if (list != null && dataIndex < list.Count)
                {
                    data = list[dataIndex];

                    if (data != null)
                    {
                        GiftListItem.SetEmojiItem(dic, data, m_CildIndex);

                        int type = GetFirstDigit(m_CurrentGiftId); //0表情 1道具表情
                        int realId = GetNextDigit(m_CurrentGiftId);
                        
                        // Passes whether this row's emoji id matches the decoded selection,
                        // whether the selection's flag is 1, and whether the row is giftType 7.
                        GiftListItem.SetCurrent(dic, (data.emojiId == realId), type == 1, data.giftType == 7);
                    }

                    go.SetActive(true);
                }
                continue;
            }

            WKGiftItemResponse res = null;
            var list1 = GetGiftListByIndex();
            if (list1 != null && dataIndex < list1.Count)
            {
                res = list1[dataIndex];

                if (res != null)
                {
                    // Gift cells get the tab index minus one, so gift, magic and bag pass 0, 1 and
                    // 2.
                    GiftListItem.SetGiftItem(dic, res, m_CildIndex - 1);
                    int type = GetFirstDigit(m_CurrentGiftId); //0魔法卡 1礼物
                    int realId = GetNextDigit(m_CurrentGiftId);
                    GiftListItem.SetCurrent(dic, res.id == realId, type == 1, res.Type == 7);
                }

                go.SetActive(true);
            }
        }
    }

    List<WKGiftItemResponse> GetGiftListByIndex()
    {
        // Logs and returns null on the emoji tab. Any index other than 0, 1 or 2 returns the bag
        // list.
        if (m_CildIndex == 0)
        {
            Debugger.LogError("m_CildIndex is wrong, must bigger than 1");
            return null;
        }
        else if (m_CildIndex == 1)
        {
            return GiftList;
        }
        else if (m_CildIndex == 2)
        {
            return GiftMagicList;
        }
        else
        {
            return GiftBagList;
        }
    }

    // 获取个位
    public int GetFirstDigit(int number)
    {
        // Returns the ones digit, which is the flag of the encoded selection. Example: 8731 gives
        // 1. For -1 it gives -1.
        return number % 10;
    }
    // 获取十位
    int GetNextDigit(int number)
    {
        // Returns the value without its ones digit. Example: 8731 gives 873, and -1 gives 0.
        return number / 10;
    }

    /// <summary>
    /// 点击选择某个具体的item
    /// </summary>
    /// <param name="conId"></param>
    /// <param name="obj"></param>
    public void OnItemClick(int conId, object obj)
    {
        // obj is the encoded id stored on the item button. Values of 0 or less, such as an empty
        // slot or -1, are ignored.
        var p = Convert.ToInt32(obj);
        if (p <= 0)
        {
            return;
        }

        SetCurrentToggle(p);

        SetSendBtnInfo();

    }

    void SetCurrentToggle(int id)
    {
        // The selection changes before the cells are updated, so later sends and lookups use the
        // new id.
        m_CurrentGiftId = id;
        int type = GetFirstDigit(m_CurrentGiftId);  // 0 礼物、表情 1 道具 
        int realId = GetNextDigit(m_CurrentGiftId);
        int giftType = 0;
        if (m_CildIndex != 0)
        {
            giftType = GetGiftById().Type;
        }

        // Walks the shared item cache and marks as current every cell whose button value equals
        // the encoded id. The help icon shows only on the selected cell, for Type 7 items or item
        // 873.
        if (m_Cmp.ContainsKey("bagTrs"))
        {
            List<object> list = m_Cmp["bagTrs"] as List<object>;
            foreach (Dictionary<string, object> item in list)
            {
                if (item.ContainsKey("Current"))
                {
                    (item["Current"] as GameObject).SetActive(Tp<UIButton>.Get(item["btn"]).value == id);
                }
                if (item.ContainsKey("Activity"))
                {
                    if (Tp<UIButton>.Get(item["btn"]).value == id)
                    {
                        (item["Activity"] as GameObject).SetActive(false);
                        (item["Question"] as GameObject).SetActive(giftType == 7 || realId == 873);// 873:魔法金蛋
                    }
                    else
                    {
                        (item["Activity"] as GameObject).SetActive(false);
                        (item["Question"] as GameObject).SetActive(false);
                    }
                }
            }
        }

    }

    void SetSendBtnInfo()
    {
        // On the emoji tab, prop emojis show a description and a use or buy label based on
        // havCount. Other emojis show the count dropdown and "give".
        if (m_CildIndex == 0) // emoji
        {
           Utils.SafeActive(btnSendObj,true);
            Utils.SafeActive(btnSendPanel, false);

            var emoji = GetEmojiById();
            bool emojiType = emoji.giftType == 7 && propEmojiIds.Contains(emoji.emojiId);

            Utils.SafeActive(panelDropdown, !emojiType);
            Utils.SafeActive(panelDesc, emojiType);
            if (emojiType)
            {
                // Emoji 4 shows a fixed description. Other props show their first tip.
                if(emoji.emojiId == 4)
                {
                    textDesc.SetText("胜利时游戏经验双倍（1天）");
                }
                else
                {
                    textDesc.SetText(emoji.tips[0]);
                }

                textSend.SetText(emoji.havCount > 0 ? "使用" : "购买");
            }
            else
            {
                textSend.SetText("赠送");
            }
        }
        else if (m_CildIndex == 1) // gift
        {
            textSend.SetText("赠送");
            Utils.SafeActive(btnSendObj, true);
            Utils.SafeActive(btnSendPanel, false);
            Utils.SafeActive(panelDropdown, true);
            Utils.SafeActive(panelDesc, false);
        }
        else if (m_CildIndex == 2) //2 magic
        {
            // On the magic tab, Type 7 cards swap the single send button for the send panel, and
            // item 873 relabels the button as "open".
            var gift = GetGiftById();
            bool magicType = gift.Type == 7;
            Utils.SafeActive(btnSendObj, !magicType);
            Utils.SafeActive(btnSendPanel, magicType);

            Utils.SafeActive(panelDropdown, true);
            Utils.SafeActive(panelDesc, false);
            textSend.SetText(gift.id == 873 ? "开启" : "赠送");
        }
        else if (m_CildIndex == 3) //3 bag
        {
            bool magicType = GetGiftById().Type == 7;
            Utils.SafeActive(btnSendObj, true);
            Utils.SafeActive(btnSendPanel, false);
            Utils.SafeActive(panelDropdown, true);
            Utils.SafeActive(panelDesc, false);
            textSend.SetText(magicType ? "开启" : "赠送");
        }

        // After 0.1 s the count resets to the first option, so each new selection starts from a
        // count of 1.
        TimerManager.Instance.CreateTimer(TimerType.ClientFrame, false, 0.1f, () =>
        {
            SetDeafault();
        });
    }

    WKGiftItemResponse GetGiftById()
    {
        var dataList = GetGiftListByIndex();
        // Matches both the decoded id and the flag, where a non-empty Tag means 1. Example: item
        // 55 with a Tag matches only 551, not 550.
        var id = GetNextDigit(m_CurrentGiftId);
        var type = GetFirstDigit(m_CurrentGiftId);
        foreach (var item in dataList)
        {
            var type1 = string.IsNullOrEmpty(item.Tag) ? 0 : 1; //0礼物 1魔法卡
            if (item.id == id && type1 == type)
            {
                return item;
            }
        }
        return null;
    }


    void SetDeafault()
    {
        // Option 0 is the first key in DropDownDic, so the count becomes 1.
        DropdownNum.value = 0;
        OnDropDownValueChange(0);
    }

    void OnDropDownValueChange(int index)
    {
        // Maps the option position back to its key. Example: index 3 gives 188. Out-of-range
        // indexes leave the count unchanged.
        var countList = DropDownDic.Keys.ToList();
        if (index >= 0 && index < countList.Count)
        {
            DropdownNum.captionText.text = countList[index].ToString();
            CurrentGiftCount = countList[index];
        }
    }

    void OnInputValueChanged(int eventId, object obj)
    {
        // An empty entry shows a toast and falls back to a count of 1. Either branch writes the
        // count into the dropdown caption.
        if (string.IsNullOrEmpty(obj.ToString()))
        {
            CommonUIUtils.ShowToast("请输入正确的数量值");
            CurrentGiftCount = 1;
            DropdownNum.captionText.text = CurrentGiftCount.ToString();
        }
        else
        {
            int number = Convert.ToInt32(obj);
            CurrentGiftCount = number;
            DropdownNum.captionText.text = CurrentGiftCount.ToString();
        }
        // Closes the count dropdown after each typed change and when editing ends.
        DropdownNum.Hide();
    }

    void OnPopPlayerInit(int id, object obj)
    {
        var objs = (object[])obj;
        UIPopMenuContent uiPopMenuContent = (UIPopMenuContent)objs[0];
        // Sizes the popup to one row per m_PlayerDropDown entry, including the "all" entry at
        // position 0.
        uiPopMenuContent.ReSize(m_PlayerDropDown.Count, 4, 0);
    }
    void OnPopPlayerItemUpdate(int id, object obj)
    {
        var objs = (object[])obj;
        int index = (int)objs[0];
        int i = (int)objs[1];
        Transform trs = (Transform)objs[2];
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }
        // Builds the row's item dictionary once per Transform and reuses it from the cache shared
        // with the grid.
        var dic = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], trs);
        if (dic == null)
        {
            dic = DropDownPlayerItem.Make(trs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], dic);
        }

        DropdpwnData data = null;
        var list = m_PlayerDropDown;
        if (list != null && index < list.Count)
        {
            data = list[index];
        }

        // Rows past the end of the list are left as they were.
        if (data != null)
        {
            DropDownPlayerItem.SetItem(dic, data);
        }
    }
    void OnClickPlayerDropDown(int conId, object obj)
    {
        int index = Convert.ToInt32(obj);
        // index is the entry position. Entry 0 targets every other player, and entry n targets
        // uidList[n - 1].
        popMenuText.SetText(m_PlayerDropDown[index].title);
        popMenuText.OnCloseClick();

        // Cleared first, so choosing a single player replaces the earlier recipients and does not
        // add to them.
        CurrentSelectUids.Clear();
        giveAllPlayer = false;

        if (index <= 0)
        {
            giveAllPlayer = true;
            CurrentSelectUids = TotalGiftUids.ToList();
        }
        else
        {
            CurrentSelectUids.Add(uidList[index - 1]);
        }

    }

    private void OnQuestionClick(int conId, object obj)
    {
        var itemId = Convert.ToInt32(obj);
        string url = "";
        // Item 866 and item 873 each get their own help page, and every other item shares a third
        // page, shown in a web view.
        if(itemId == 866)
        {
            url = "https://web.example/activity/340Cb43562m?v=1703303588331#/";
        }
        else if(itemId == 873)
        {
            url = "https://web.example/activity/354C139769#/";
        }
        else
        {
            url = "https://web.example/activity/36C33a2dem?v=1656553263108#/";
        }
        
        RALBETOR.OpenWebView(url, "", 0);
    }

    /// <summary>
    /// One shared instance serves every opening, which is why Open calls ResetViewData before
    /// anything reads the state.
    /// </summary>
    public static DlgWKGift _ins = new DlgWKGift();
}
