/*
 * Runs the gift-sending dialog. It has four tabs chosen by m_CildIndex: 0 gift list, 1 magic list,
 * 2 bag and 3 dress. The three list tabs fill a paged wrap list from TW_RoomMod requests, and the
 * dress tab fills boy and girl pages. Open reads the mode and an optional recipient from its param
 * array and builds the seat map before LoadPrefab; OnInit then binds widgets, events and the
 * recipient menu, and OnShow subscribes to money, bag, auction and dress events that OnHide
 * removes again. The selection lives in m_CurrentGiftId, which packs gift id and tag flag as
 * id*10+flag for list tabs but holds the plain dress id on the dress tab. The send button routes
 * that item to the uids in CurrentSelectUids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DG.Tweening;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using Const = Selrevio.Const;

public class DlgGift : DlgBase
{
    
    /// <summary>
    /// Mode values arrive as the first element of Open's param array. GIFT_SUBTYPE_DRESS is read
    /// from the third element in private-message mode instead. GIFT_MODE_SMALL_CHAT_ROOM is turned
    /// into mode 0 once its VIP flag has been read.
    /// </summary>
    public const int GIFT_MODE_CHAT_ROOM = 0; // 语聊房
    public const int GIFT_MODE_NIM_PRIVATE = 1; // 云信私信
    public const int GIFT_COMMON = 2; // 语聊房 - 打开用户信息
    public const int GIFT_Auction = 3; // 语聊房 - 竞拍
    public const int GIFT_DRESS = 4; // 语聊房 - 装扮
    public const int GIFT_SUBTYPE_DRESS = 5;//昵称装扮
    public const int GIFT_MODE_SMALL_CHAT_ROOM = 6; // 小游戏界面语聊房
    public const int GIFT_SEND_PKTEAM = 7; // pk组队赠送礼物
    /// <summary>
    /// Shared instance that callers reopen. Per-session state must therefore be reset by Clear and
    /// Open rather than by construction.
    /// </summary>
    public static DlgGift _ins = new DlgGift();
    /// <summary>
    /// Label of the chosen recipient. It is put back on the pop menu whenever the selected item is
    /// not a type-7 bag box, and whenever the dress tab is shown.
    /// </summary>
    private string currentSelectName = "";
    /// <summary>
    /// One of the mode constants above; it is 0 when Open receives no param.
    /// </summary>
    private int _curMode = 0;
    private int _privateMsgUid = 0;
    private Transform Center = null;
    public Dropdown DropdownCount = null;
    /// <summary>
    /// Vertical positions of the Center panel: it slides from m_EndY up to m_StartY in OnInit and
    /// back down to m_EndY when closing.
    /// </summary>
    private float m_EndY = -623f;
    private float m_StartY = 0f;
    private int _childIndex = 0;
    /// <summary>
    /// Packed selection stored in gi, with every set logged. On list tabs the value is gift id * 10
    /// + tag flag: id 87 with a non-empty Tag becomes 871, so GetNextDigit gives 87 and
    /// GetFirstDigit gives 1. On the dress tab it holds the raw dress id, and -1 or 0 match no list
    /// item.
    /// </summary>
    private int m_CurrentGiftId
    {
        get
        {
            return gi;
        }
        set
        {
            Debugger.Log(string.Format("Set CurrentGiftId:{0}", value));
            gi = value;
        }
    }

    /// <summary>
    /// Selected tab (0 gift, 1 magic, 2 bag, 3 dress). It picks the list in GetListByIndex and the
    /// branch in send, refresh and button logic. Every set is logged. SetShowDefault resets it to
    /// 0, and Open sets 3 for the dress modes.
    /// </summary>
    private int m_CildIndex
    {
        get { return _childIndex;}
        set
        {
            _childIndex = value;
            Debugger.Log("m_CildIndex:" + value);
        }
    }

    /// <summary>
    /// Lists backing tabs 0, 1 and 2. Request callbacks replace each one wholesale, and Clear
    /// empties them so the next open asks the server again.
    /// </summary>
    private List<GiftItemResponse> GiftList = new List<GiftItemResponse>();
    private List<GiftItemResponse> GiftMagicList = new List<GiftItemResponse>();
    private List<GiftItemResponse> GiftBagList = new List<GiftItemResponse>();
    private int gi = 0;
    private int m_CurrentGiftCount = 1;
    /// <summary>
    /// Quantity sent per recipient. It comes from a DicCount preset or from typed input and falls
    /// back to 1.
    /// </summary>
    private int CurrentGiftCount = 1;
    private int CurrentWorth = 0;
    /// <summary>
    /// Recipients of the next send. TotalGiftUids holds every seat uid except the local user and is
    /// the "everyone" choice.
    /// </summary>
    private List<int> CurrentSelectUids = new List<int>();
    private List<int> TotalGiftUids = new List<int>();
    private UserInfoResponsedData UserInfo = null;
    /// <summary>
    /// Seat position mapped to seat info for the room, without the local user and with chorus users
    /// added. Recipient dropdown value n &gt; 0 means the (n-1)th entry in this dictionary's
    /// enumeration order.
    /// </summary>
    private Dictionary<int, WheatResponse> WheatMap = new Dictionary<int, WheatResponse>();
    /// <summary>
    /// Entries for the recipient pop menu, built by InitDropDownPlayer and looked up by value in
    /// GetDropData.
    /// </summary>
    private List<DropdpwnData> m_PlayerDropDown = new List<DropdpwnData>();
    /// <summary>
    /// Preset quantities with their display labels. Key order gives the dropdown index order: index
    /// 0 is 1 and index 3 is 188.
    /// </summary>
    private Dictionary<int, string> DicCount = new Dictionary<int, string>
    {
        { 1, "     一心一意" },
        { 10, "   十全十美" },
        { 66, "   一切顺利" },
        { 188, "    要抱抱" },
        { 520, "    我爱你" },
        { 1314, "一生一世" },
    };
    //=========================================dress list======================================
    //装扮列表数据
    private GiftDressListData _giftDressListData; 
    //当前页面 m_CurrentGiftId对应的信息
    private List<DressInfo> _currentDressInfoList;
    //装扮列表父节点
    private GameObject _giftUIScrollView;
    /// <summary>
    /// Scroll views for the list tabs and the dress tab. RefrenshList turns one on and the other
    /// off.
    /// </summary>
    private GameObject _dressUIScrollView;
    //布局button
    private UIToggle _boyDressToggle;
    /// <summary>
    /// Toggles and child pages for the two dress pages: page 0 uses the boy list and page 1 the
    /// girl list.
    /// </summary>
    private UIToggle _girlDressToggle;
    private GameObject _boyDressChildPage;
    private GameObject _girlDressChildPage;
    //装扮列表翻页逻辑处理
    private PageMgr _dressPageMgr;
    /// <summary>
    /// Last dress page index reported by OnPageChange. It is restored through Page2Index when the
    /// dress tab is entered again.
    /// </summary>
    private int _dressPageId;
    public bool IsLoadDressData = false;
    private GameObject _dressLine;
    /// <summary>
    /// Set by the small-chat-room mode. GetGiftList then selects the type-17 gift and stores its
    /// packed id in vipGiftId, and OnItemUpdate scrolls to that gift's page once and clears the
    /// flag.
    /// </summary>
    private bool posVip = false;
    private int vipGiftId = -1;
    /// <summary>
    /// Recipient dropdown value applied on init when no recipient is given; PK team mode passes it
    /// in, for example -100 for the red team.
    /// </summary>
    private int defaultDropValue = 0;
    private int pageCount = 0;
    /// <summary>
    /// The meaning of param[1] depends on the mode. It is recipient info for GIFT_COMMON, private
    /// and default modes, a bool VIP flag for the small chat room, and an int dropdown value for PK
    /// team mode. defaultDropValue and posVip are reset first because the instance is reused.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        defaultDropValue = 0;
        posVip = false;
        if (param != null)
        {
            // The cast throws InvalidCastException unless param is an object array.
            object[] a = (object[])param;
            _curMode = Convert.ToInt32(a[0]);
            if(_curMode == GIFT_COMMON)
                UserInfo = a[1] as UserInfoResponsedData;
            else if (_curMode == GIFT_DRESS)
            {
                // Dress mode opens directly on tab 3.
                m_CildIndex = 3;
            } 
            else if (_curMode == GIFT_MODE_NIM_PRIVATE)
            {
                // A private message whose third element is GIFT_SUBTYPE_DRESS also opens on the
                // dress tab, and still reads the recipient from a[1].
                if (a.Length >= 3 && Convert.ToInt32(a[2]) == GIFT_SUBTYPE_DRESS)
                {
                    m_CildIndex = 3;
                }
                UserInfo = a[1] as UserInfoResponsedData;
            }else if (_curMode == GIFT_MODE_SMALL_CHAT_ROOM)
            {
                // The VIP flag must be a boxed bool. The mode then becomes chat room, so every
                // later check treats this as mode 0.
                posVip = (bool)a[1];
                _curMode = 0;
            }else if (_curMode == GIFT_SEND_PKTEAM)
            {
                if (a.Length >= 2)
                {
                    // The unboxing cast requires a boxed int in a[1].
                    defaultDropValue = (int)a[1];
                }
            }
            else
            {
                // Chat room, auction and other modes replace UserInfo only when a recipient is
                // given.
                if (a[1] != null)
                {
                    UserInfo = a[1] as UserInfoResponsedData;
                }
            }
        }
        else
        {
            _curMode = 0;
        }
        
        // Recipients are computed before LoadPrefab because OnInit's dropdown setup reads
        // WheatMap, TotalGiftUids and UserInfo.
        InitPlayerData();
        LoadPrefab("DlgGift", closeF, trs);
        // The name is pushed so that NativeBackBtnEvent acts only while this dialog is on top.
        // OnCloseButtonClick pops it again.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// Resets the selection, recipients and all three lists so that the next open starts with fresh
    /// requests.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        m_CurrentGiftId = 0;
        CurrentWorth = 0;
        CurrentGiftCount = 1;
        CurrentSelectUids.Clear();
        TotalGiftUids.Clear();
        WheatMap.Clear();
        UserInfo = null;
        GiftBagList.Clear();
        GiftMagicList.Clear();
        GiftList.Clear();
    }

    /// <summary>
    /// In room-based modes (0, 3, 4, 7) this builds WheatMap and TotalGiftUids from the room seats.
    /// It then sets CurrentSelectUids either to the given recipient or to everyone.
    /// </summary>
    private void InitPlayerData()
    {
        TotalGiftUids.Clear();
        CurrentSelectUids.Clear();
        if (_curMode == GIFT_MODE_CHAT_ROOM || _curMode == GIFT_Auction || _curMode == GIFT_DRESS || _curMode == 7)
        {
            // ToDictionary makes a new dictionary, so removing the local user below leaves
            // TW_RoomMod's map untouched.
            WheatMap = TW_RoomMod.Inst.m_WheatList.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            List<int> lis = WheatMap.Keys.ToList();
            for (int i = 0; i < lis.Count; i++)
            {
                // Only the first seat holding the local uid is removed, and the loop stops there.
                if (WheatMap[lis[i]].uid == Const.Store.userData.uid)
                {
                    WheatMap.Remove(lis[i]);
                    break;
                }
            }

            // Chorus users other than the local user are added under their position.
            // Dictionary.Add throws ArgumentException if that position is already a key.
            if(TW_RoomMod.Inst.IsYSDChorusRoom())
            {
                foreach (var info in TW_ChorusMod.Inst.ChorusUserList)
                {
                    if ((int)info.uid == Const.Store.userData.uid)
                    {
                        continue;
                    }
                    var wheatResponse = new WheatResponse();
                    wheatResponse.uid = (int)info.uid;
                    wheatResponse.avatar = info.avatar;
                    wheatResponse.position = info.position;
                    wheatResponse.nickname = info.nickname;
                    WheatMap.Add(info.position, wheatResponse);
                }
            }
            
            // TotalGiftUids follows WheatMap's enumeration order, the same order the dropdown
            // values index into.
            foreach (var uid in WheatMap.Keys)
            {
                TotalGiftUids.Add(WheatMap[uid].uid);
            }
        }

        // Both first branches add the given recipient whenever UserInfo is set. Otherwise every
        // seat is selected, which leaves the list empty in modes that did not fill TotalGiftUids,
        // such as private messages with no recipient.
        if (UserInfo != null && _curMode != GIFT_MODE_CHAT_ROOM)
        {
            CurrentSelectUids.Add(UserInfo.uid);
        }
        else if (_curMode == GIFT_MODE_CHAT_ROOM && UserInfo != null)
        {
            CurrentSelectUids.Add(UserInfo.uid);
        }
        else
        {
            CurrentSelectUids = TotalGiftUids.ToList();
        }
    }

    public override void OnInit(GameObject Go)
    {
        // Widgets are fetched by fixed indexes in the prefab's relatedGameObject array, so
        // reordering that array in the prefab breaks these bindings.
        GameObject[] objs = m_Dlg.relatedGameObject;
        // List_Content
        m_Cmp["List_Content"] = objs[0].GetComponent<UIWrapContent>();
        // List_ToggleGroup
        m_Cmp["List_ToggleGroup"] = objs[0].GetComponent<ToggleGroup>();
        // Center
        Center = objs[1].transform;
        // Btn_Gift
        m_Cmp["Btn_Gift"] = objs[2].GetComponent<UIText>();
        // Btn_Magic
        m_Cmp["Btn_Magic"] = objs[3].GetComponent<UIText>();
        // Btn_Bag
        m_Cmp["Btn_Bag"] = objs[4].GetComponent<UIText>();
        // UIText_Magic
        m_Cmp["UIText_Magic"] = objs[5].GetComponent<UIText>();
        // UIText_Diamond
        m_Cmp["UIText_Diamond"] = objs[6].GetComponent<UIText>();
        // UIButton_Send
        m_Cmp["UIButton_Send"] = objs[7];
        // UIText_Send
        m_Cmp["UIText_Send"] = objs[8].GetComponent<UIText>();
        // UIPanel_Send
        m_Cmp["UIPanel_Send"] = objs[9];
        //数量下拉列表
        DropdownCount = objs[10].GetComponent<Dropdown>();
        // Empty
        m_Cmp["Empty"] = objs[13];  //13
        // Bg
        m_Cmp["Bg"] = objs[14].GetComponent<UIImage>();
        // UIPopMenu
        m_Cmp["UIPopMenu"] = objs[15].GetComponent<UIPopMenu>();
        // Auc
        m_Cmp["Auc"] = objs[16];
        m_Cmp["AucText1"] = objs[17].GetComponent<UIText>();
        m_Cmp["AucText2"] = objs[18].GetComponent<UIText>();
        m_Cmp["AucText3"] = objs[19].GetComponent<UIText>();
        m_Cmp["AucImage1"] = objs[20];
        m_Cmp["AucImage2"] = objs[21];
        m_Cmp["AucText4"] = objs[22].GetComponent<UIText>();
        m_Cmp["AucText5"] = objs[23].GetComponent<UIText>();
        m_Cmp["LayoutAuc"] = objs[24].GetComponent<RectTransform>();
        m_Cmp["BtnDress"] = objs[25].GetComponent<UIText>();
        _giftUIScrollView = objs[26];
        _dressUIScrollView = objs[27];
        _dressPageMgr = _dressUIScrollView.GetComponent<PageMgr>();
        _boyDressToggle = objs[28].GetComponent<UIToggle>();
        _girlDressToggle = objs[29].GetComponent<UIToggle>();
        _boyDressChildPage = objs[30];
        _girlDressChildPage = objs[31];
        _dressLine = objs[32];

        // Handlers are registered by event code and widget value. Both 2000 and 3000 reach
        // OnGiveClick, and code 53 serves two lists told apart by values 200 and 800.
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 100, OnTabClick);
        SetEvent(10, 101, OnShopClick);
        SetEvent(53, 200, OnItemUpdate);
        SetEvent(54, 200, WrapContentInitDone);
        SetEvent(64, 300, OnInputClick);
        SetEvent(61, 300, OnInputValueChange);
        SetEvent(63, 300, OnInputValueChange);

        SetEvent(10, 1000, OnItemClick);
        SetEvent(10, 9009, OnQuestionClick);
        SetEvent(10, 2000, OnGiveClick);
        SetEvent(10, 3000, OnGiveClick);
        SetEvent(10, 4000, OnOpenClick);

        SetEvent(150, 10000, OnPopPlayerInit);
        SetEvent(151, 10000, OnPopPlayerItemUpdate);
        SetEvent(10, 8000, OnClickPlayerDropDown);
        SetEvent(160, 700, OnPageChange);
        SetEvent(53, 800, OnDressChildPageItemUpdate);
        SetEvent(22, 900, OnDressPageToggleClick);
        SetEvent(10, 1100, OnDressItemClick);
        SetEvent(10, 1200, OnSelreVioShowClick);
        // The panel starts off-screen at m_EndY and eases up over 0.25 seconds.
        Center.localPosition = new Vector3(0, m_EndY);
        Center.DOLocalMoveY(m_StartY, 0.25f).SetEase(Ease.InBack);
        SetMoneyInfo();
        InitDropDownCount();
        // With a given recipient, the menu is built after a 0.1-second timer. Otherwise it is
        // built at once, and defaultDropValue is applied: 0 selects everyone, and a PK team value
        // selects that team.
        if (UserInfo != null)
        {
            TimerManager.Instance.CreateTimer((TimerType)1, false, 0.1f, InitDropDownPlayer);
        }
        else
        {
            InitDropDownPlayer();
            OnClickPlayerDropDown(0, defaultDropValue);
        }
    }
    private void OnInputClick(int arg1, object arg2)
    {

    }
    /// <summary>
    /// Handles typed quantity. Empty text resets the count to 1, other text is parsed with
    /// Convert.ToInt32, which throws on non-numeric text. The dropdown caption mirrors the count
    /// either way.
    /// </summary>
    private void OnInputValueChange(int arg1, object arg2)
    {
        if(string.IsNullOrEmpty(arg2.ToString()))
        {
            if (m_Cmp.ContainsKey("Text_CustomNum"))
                (m_Cmp["Text_CustomNum"] as UIText).text = "";
            CurrentGiftCount = 1;
            DropdownCount.captionText.text = CurrentGiftCount.ToString() ?? "";
        }
        else
        {
            int num = Convert.ToInt32(arg2);
            CurrentGiftCount = num;
            DropdownCount.captionText.text = CurrentGiftCount.ToString() ?? "";
        }
        DropdownCount.Hide();
    }
    /// <summary>
    /// Does nothing until auction data exists, and shows the auction panel only in auction mode.
    /// State 0 shows how many are still needed: less_num 5 with 2 already sent by this user shows
    /// 3. State 1 shows the user's sent count and max_num - sent + 1 needed to outbid: max_num 10
    /// with 4 sent shows 7. A non-zero state where this user holds the top bid shows only the first
    /// text.
    /// </summary>
    private void SetAucInfo(object param = null)
    {
        if (TW_RoomMod.Inst.m_aucGifData == null)
        {
            return;
        }

        (m_Cmp["Auc"] as GameObject).SetActive(_curMode == GIFT_Auction);

        if (_curMode == GIFT_Auction)//竞拍礼物赠送
        {
            AucGiftData giftData = TW_RoomMod.Inst.m_aucGifData;
            if (giftData.state != 0 && giftData.max_uid == Const.Store.userData.uid)
            {
                (m_Cmp["AucText1"] as UIText).SetText("已出最高价");
                (m_Cmp["AucText2"] as UIText).gameObject.SetActive(false);
                (m_Cmp["AucText3"] as UIText).gameObject.SetActive(false);
                (m_Cmp["AucText4"] as UIText).gameObject.SetActive(false);
                (m_Cmp["AucText5"] as UIText).gameObject.SetActive(false);
                (m_Cmp["AucImage1"] as GameObject).SetActive(false);
                (m_Cmp["AucImage2"] as GameObject).SetActive(false);
            }
            else if (giftData.state == 0)
            {
                int sendGiftCount = 0;
                for (int i = 0;i < giftData.uids.Count;++i)
                {
                    if (giftData.uids[i].uid == Const.Store.userData.uid)
                    {
                        sendGiftCount = giftData.uids[i].num;
                        break;
                    }
                }
                string t = sendGiftCount > 0 ? "再送" : "送";
                string ts = sendGiftCount > 0 ? (giftData.less_num - sendGiftCount).ToString() : giftData.less_num.ToString();
                (m_Cmp["AucText1"] as UIText).SetText("无人出价," + t);
                (m_Cmp["AucText2"] as UIText).SetText(ts);
                (m_Cmp["AucText3"] as UIText).SetText("竞拍");
                (m_Cmp["AucText4"] as UIText).gameObject.SetActive(false);
                (m_Cmp["AucText5"] as UIText).gameObject.SetActive(false);
                (m_Cmp["AucImage2"] as GameObject).SetActive(false);
            }
            else if (giftData.state == 1)
            {
                int sendGiftNum = 0;
                for (int j = 0; j < giftData.uids.Count; ++j)
                {
                    if (giftData.uids[j].uid == Const.Store.userData.uid)
                    {
                        sendGiftNum = giftData.uids[j].num;
                        break;
                    }
                }
                (m_Cmp["AucText4"] as UIText).gameObject.SetActive(true);
                (m_Cmp["AucText5"] as UIText).gameObject.SetActive(true);
                (m_Cmp["AucText1"] as UIText).SetText("已送");
                (m_Cmp["AucText2"] as UIText).SetText(sendGiftNum.ToString());
                (m_Cmp["AucText3"] as UIText).SetText("再送");
                (m_Cmp["AucText4"] as UIText).SetText((giftData.max_num - sendGiftNum + 1).ToString());
                (m_Cmp["AucText5"] as UIText).SetText("竞拍");
            }
        }
        // Texts change width, so the layout is rebuilt immediately to keep the row arranged.
        LayoutRebuilder.ForceRebuildLayoutImmediate(m_Cmp["LayoutAuc"] as RectTransform);
    }

    /// <summary>
    /// Outside auction mode, a given recipient in a mode other than chat room fixes the menu text
    /// and leaves m_PlayerDropDown empty. Otherwise the list is built as entry 0 for everyone, then
    /// -100 and -101 for the teams in PK rooms, then one entry per seat with values counting up
    /// from 1.
    /// </summary>
    private void InitDropDownPlayer()
    {
        m_PlayerDropDown.Clear();
        if(_curMode != GIFT_Auction)
        {
            if (UserInfo != null && _curMode != GIFT_MODE_CHAT_ROOM)
            {
                currentSelectName = UserInfo.nickname;
                (m_Cmp["UIPopMenu"] as UIPopMenu).SetText(UserInfo.nickname);
                return;
            }
        }

        int value = 0;
        DropdpwnData drop = new DropdpwnData();
        drop.title = "送给麦上所有人";
        currentSelectName = drop.title;
        drop.imageUrl = "https://cdn.example/activity/b5a010f45ac9b42fa919e520b757593c.png";
        drop.value = 0;
        m_PlayerDropDown.Add(drop);
        value++;
        // Auction mode shows UserInfo.nickname, so UserInfo must be set there.
        if (_curMode == GIFT_Auction)
        {
            (m_Cmp["UIPopMenu"] as UIPopMenu).SetText(UserInfo.nickname);
        }
        else if(_curMode == GIFT_MODE_CHAT_ROOM && UserInfo != null)
        {
            (m_Cmp["UIPopMenu"] as UIPopMenu).SetText(UserInfo.nickname);
            currentSelectName = UserInfo.nickname;
        }
        else
        {
            (m_Cmp["UIPopMenu"] as UIPopMenu).SetText(drop.title);
        }
        if (TW_RoomMod.Inst.RoomInfo.Typeid == (int)E_RoomType.ERT_PKROOM)
        {
            DropdpwnData drop1 = new DropdpwnData();
            drop1.title = "送给红队所有人";
            drop1.imageUrl = "https://assets.example/Videos/Sprites/pk_RedTeam.png";
            drop1.value = -100;
            m_PlayerDropDown.Add(drop1);

            DropdpwnData drop2 = new DropdpwnData();
            drop2.title = "送给蓝队所有人";
            drop2.imageUrl = "https://assets.example/Videos/Sprites/pk_BlueTeam.png";
            drop2.value = -101;
            m_PlayerDropDown.Add(drop2);
        }
        // value grows only for added entries, so seat entries keep contiguous values for
        // OnClickPlayerDropDown's value-1 lookup into WheatMap.
        foreach (var uid in WheatMap.Keys)
        {
            if (WheatMap[uid].uid == Const.Store.userData.uid)
            {
                continue;
            }
            DropdpwnData drop1 = new DropdpwnData();
            drop1.title = WheatMap[uid].nickname;
            drop1.imageUrl = WheatMap[uid].avatar;
            drop1.value = value;
            m_PlayerDropDown.Add(drop1);

            value++;
        }
    }

    /// <summary>
    /// Each option label is the quantity followed by its DicCount text, in key order, which is the
    /// order OnDropDownValueChange maps indexes back to.
    /// </summary>
    private void InitDropDownCount()
    {
        DropdownCount.options.Clear();
        foreach (var num in DicCount.Keys)
        {
            string content = num + "    " + DicCount[num];
            DropdownCount.options.Add(new Dropdown.OptionData(content));
        }

        DropdownCount.captionText.text = "1";
    }

    /// <summary>
    /// Sets up the send control for the selected item. Tabs 0 and 3 always show the button labelled
    /// for giving. On tab 1, type 7 and gift 873 swap the button for the panel, and 873 gets the
    /// open label. On tab 2, type 7 items get the open label on the button.
    /// </summary>
    private void SetSendBtnInfo()
    {
        if (m_CildIndex == 0 || m_CildIndex == 3)
        {
            Utils.SafeActive(m_Cmp["UIButton_Send"] as GameObject);
            Utils.SafeActive(m_Cmp["UIPanel_Send"] as GameObject, false);
            (m_Cmp["UIText_Send"] as UIText).SetText("赠送");
        }
        else if(m_CildIndex == 1)
        {
            GiftItemResponse giftInfo = getGiftById();
            if(giftInfo != null)
            {
                bool condition = giftInfo.Type == 7 || ((giftInfo.id == 873) && m_CildIndex == 1);
                Utils.SafeActive(m_Cmp["UIButton_Send"] as GameObject, !condition);
                Utils.SafeActive(m_Cmp["UIPanel_Send"] as GameObject, condition);
                (m_Cmp["UIText_Send"] as UIText).SetText( (giftInfo.id == 873) ? "开启" : "赠送" );
            }
        }
        else if(m_CildIndex == 2)
        {
            GiftItemResponse giftInfo = getGiftById();
            Utils.SafeActive(m_Cmp["UIButton_Send"] as GameObject);
            Utils.SafeActive(m_Cmp["UIPanel_Send"] as GameObject, false);
            (m_Cmp["UIText_Send"] as UIText).SetText(giftInfo != null &&  giftInfo.Type == 7 ? "开启" : "赠送");
            
        }
        // After 0.1 seconds the quantity goes back to the first preset, so switching items also
        // discards any typed quantity.
        TimerManager.Instance.CreateTimer((TimerType)1, false, 0.1f, setDeafault);
    }
    /// <summary>
    /// Resets both the dropdown and CurrentGiftCount to index 0, which is quantity 1.
    /// </summary>
    private void setDeafault()
    {
        DropdownCount.value = 0;
        OnDropDownValueChange(0);
    }
    
    /// <summary>
    /// Maps a dropdown index to a DicCount key and ignores indexes out of range: index 2 gives 66.
    /// </summary>
    private void OnDropDownValueChange(int index)
    {
        List<int> countList = DicCount.Keys.ToList();
        if (index >= 0 && index < countList.Count)
        {
            DropdownCount.captionText.text = countList[index].ToString();
            CurrentGiftCount = countList[index];
        }
    }
    
    /// <summary>
    /// Index 0 or below selects every seat. Index n selects the (n-1)th WheatMap entry's uid.
    /// </summary>
    private void OnDropDownPlayerValueChange(int index)
    {
        CurrentSelectUids.Clear();
        if (index <= 0)
        {
            CurrentSelectUids = TotalGiftUids.ToList();
            return;
        }
        CurrentSelectUids.Add(WheatMap.ToList()[index - 1].Value.uid);
    }
    
    /// <summary>
    /// Removes exactly the handlers OnShow added and drops the dress data, so the next show
    /// requests it again.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GETMONEY", SetMoneyInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GETBAGLIST", RefrenshBagList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("OPENBOXRESETLIST", RefrenshOpenBoxBagList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GETGIVEBAGLIST", RefrenshGiveBagListItem);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_AUC_REFRENSH_GIFT", SetAucInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetGiftDressListData", GetGiftDressListData);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshDressBtnShowOrHide", RefreshDressBtnShowOrHide);
        DropdownCount.onValueChanged.RemoveListener(OnDropDownValueChange);
        _giftDressListData = null;
        IsLoadDressData = false;
    }

    /// <summary>
    /// Subscribes to events, asks for money, and refreshes the current tab through SetTabInfo. The
    /// private-message mode gets a transparent background. The dress list request is answered
    /// through the UI_GetGiftDressListData event.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        
        Debugger.Log("Gift OnShow:" + IsLoadDressData);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GETMONEY", SetMoneyInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GETBAGLIST", RefrenshBagList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("OPENBOXRESETLIST", RefrenshOpenBoxBagList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GETGIVEBAGLIST", RefrenshGiveBagListItem);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_AUC_REFRENSH_GIFT", SetAucInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetGiftDressListData", GetGiftDressListData);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshDressBtnShowOrHide", RefreshDressBtnShowOrHide);
        DropdownCount.onValueChanged.AddListener(OnDropDownValueChange);
        TW_PlayerMod.Inst.GetMoney();
        SetTabInfo();
        TimerManager.Instance.CreateTimer(0, false, 0.1f, setDeafault);  
        if(_curMode == GIFT_MODE_NIM_PRIVATE)
        {
            (m_Cmp["Bg"] as UIImage).color = new Color(0, 0 ,0, 0);
        }
        SetAucInfo();
        TW_RoomMod.Inst.RequestDressList();
    }

    /// <summary>
    /// The parameter is ignored so the method can serve directly as the UI_GETMONEY handler.
    /// </summary>
    private void SetMoneyInfo(object nul = null)
    {
        (m_Cmp["UIText_Magic"] as UIText).SetText(TW_PlayerMod.Inst.m_MoneyInfo.number_str);
        (m_Cmp["UIText_Diamond"] as UIText).SetText(TW_PlayerMod.Inst.m_MoneyInfo.diamond_str);
    }

    /// <summary>
    /// Passes index 2 so the reload tries to keep the current selection.
    /// </summary>
    private void RefrenshGiveBagList(object nul)
    {
        if(m_CildIndex == 1)
        {
            GetMagicList(2);
        }
        else if(m_CildIndex == 2)
        {
            GetBagList(2);
        }
    }

    /// <summary>
    /// After a give, subtracts the number of recipients times the per-recipient count from the
    /// matching item, clamped at 0: uids "3,8,12" with num 2 removes 6. Tab 1 updates the magic
    /// list, and any other tab updates the bag list. The view is redrawn with the current
    /// selection.
    /// </summary>
    private void RefrenshGiveBagListItem(object _param)
    {
        Giftinfo info = _param as Giftinfo;
        int num = info.uids.Split(",").Length * info.num;
        if(m_CildIndex == 1)
        {
            for(int i = 0; i < GiftMagicList.Count; ++i)
            {
                if(info.id == GiftMagicList[i].id)
                {
                    GiftMagicList[i].Num -= num;
                    if(GiftMagicList[i].Num < 0)
                    {
                        GiftMagicList[i].Num = 0;
                    }
                }
            }
            // Page count rounds up at 10 items per page: 23 items gives 2 full pages plus 1, so 3
            // pages.
            int total = GiftMagicList.Count / 10;
            if (GiftMagicList.Count % 10 > 0)
            {
                total += 1;
            }
            (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(total, m_CurrentGiftId ,false, true);
        }
        else
        {
            for (int i = 0; i < GiftBagList.Count; ++i)
            {
                if (info.id == GiftBagList[i].id)
                {
                    GiftBagList[i].Num -= num;
                    if (GiftBagList[i].Num < 0)
                    {
                        GiftBagList[i].Num = 0;
                    }
                }
            }
            int total = GiftBagList.Count / 10;
            if (GiftBagList.Count % 10 > 0)
            {
                total += 1;
            }
            (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(total, m_CurrentGiftId ,false, true);
        }
    }

    /// <summary>
    /// Adds items obtained from opening a box into the bag list. Each quantity comes from the first
    /// uids entry, or 0 when there is none. Existing ids are increased. New ids are appended with
    /// Worth 1 and an empty Tag, so their packed id ends in 0.
    /// </summary>
    private void RefrenshOpenBoxBagList(object _param)
    {
        List<MagicGiftItemResponse> infos = _param as List<MagicGiftItemResponse>;
        for (int i = 0; i < infos.Count; ++i)
        {
            int giftId = infos[i].id;
            int num = 0;
            if (infos[i].uids.Count > 0)
            {
                num = infos[i].uids[0].num;
            }
            int index = -1;
            for (int j = 0; j < GiftBagList.Count; ++j)
            {
                if (giftId == GiftBagList[j].id)
                {
                    GiftBagList[j].Num += num;
                    index = j;
                }
            }
            if (index < 0)
            {
                GiftBagList.Add(new GiftItemResponse()
                {
                    id = giftId,
                    Num = num,
                    Title = infos[i].title,
                    Pic = infos[i].pic,
                    Type = infos[i].type,
                    Worth = 1,
                    Tag = ""
                });
            }
        }
        int total = GiftBagList.Count / 10;
        if (GiftBagList.Count % 10 > 0)
        {
            total += 1;
        }
        (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(total, m_CurrentGiftId, false, true);

    }

    /// <summary>
    /// Passes index 1, which reloads the current list without first selecting its first item.
    /// </summary>
    private void RefrenshBagList(object nul)
    {
        if(m_CildIndex == 1)
        {
            GetMagicList(1);
        }
        else if(m_CildIndex == 2)
        {
            GetBagList(1);
        }
    }

    /// <summary>
    /// The wrap list reports its initial selection here. Negative values mean no selection and are
    /// ignored.
    /// </summary>
    protected void WrapContentInitDone(int arg1, object arg2)
    {
        if (Convert.ToInt32(arg2) < 0) return;
        setCurrentToggle(Convert.ToInt32(arg2));
        SetSendBtnInfo();
    }

    /// <summary>
    /// A click selects the item. A second click on the already selected item opens a detail dialog:
    /// type-7 gift 866 on the magic tab, type-7 gifts 155 or 156 on the bag tab, and non-type-7
    /// gift 873 on the magic tab.
    /// </summary>
    public void OnItemClick(int arg1, object arg2)
    {
        int id = Convert.ToInt32(arg2);
        if (id < 0) return;
        bool isSecondClick = id == m_CurrentGiftId;
        setCurrentToggle(id);
        SetSendBtnInfo();
        if (isSecondClick)
        {
            GiftItemResponse giftInfo = getGiftById();
            if(giftInfo.Type == 7)
            {
                if (m_CildIndex == 1 && giftInfo.id == 866)
                {
                    DlgMagic._ins.Open(null, null, new object[] { giftInfo.id, 0 });
                }

                if(m_CildIndex == 2)
                {
                    if (giftInfo.id == 155)
                    {
                        DlgMagicLuck._ins.Open(null, null, new object[] { giftInfo.id, 0 }); ;
                    }
                    else if (giftInfo.id == 156)
                    {
                        DlgMagicLove._ins.Open(null, null, new object[] { giftInfo.id, 0 }); ;
                    }
                }
            }
            else if(m_CildIndex == 1 && giftInfo.id == 873)
            {
                DlgMagicGold._ins.Open(null, null, new object[] { giftInfo.id, 0 });
            }
        }
    }
    /// <summary>
    /// A recipient is required unless the item is a type-7 bag box, which is only opened. id is the
    /// real gift id unpacked from m_CurrentGiftId. On tab 0, type-7 items go through SendMagicGift
    /// with isOpen false and others through SendGift with isOpen true.
    /// </summary>
    public void OnGiveClick(int arg1, object arg2)
    {
        Debugger.Log("OnGiveClick");
        GiftItemResponse giftInfo = getGiftById();
        if(CurrentSelectUids.Count == 0 && !(m_CildIndex == 2 && giftInfo != null && giftInfo.Type == 7))
        {
            UIHallUtils.ShowToast("请选择赠送给谁");
            return;
        }
        // On tabs 0 to 2 nothing happens when the packed selection matches no item in the current
        // list.
        if (m_CildIndex == 0 & giftInfo == null) return;
        if (m_CildIndex == 1 & giftInfo == null) return;
        if (m_CildIndex == 2 & giftInfo == null) return;
        int id = GetNextDigit(m_CurrentGiftId);
        if (m_CildIndex == 0)
        {
            if (giftInfo.Type == 7) //魔法礼物
            {
                string uids = string.Join(",", CurrentSelectUids);
                SendGiftOrMagicGift(true, id, CurrentGiftCount, uids, false);
            }
            else //语聊房普通礼物
            {
                string uids = string.Join(",", CurrentSelectUids);
                SendGiftOrMagicGift(false, id, CurrentGiftCount, uids, true);
            }
        }
        else if (m_CildIndex == 1)
        {
            if (giftInfo.Type == 7)
            {
                string uids = string.Join(",", CurrentSelectUids);
                SendGiftOrMagicGift(true, id, CurrentGiftCount, uids, false);
            }
            else if (giftInfo.id == 873)
            {
                DlgMagicGold._ins.Open(null, null, new object[] { id, 0 });
            }
            else
            {
                // Only the recipient count is compared with the stock: 3 recipients with Num 2
                // shows the not-enough toast.
                if (CurrentSelectUids.Count > giftInfo.Num)
                {
                    UIHallUtils.ShowToast("礼物数量不足");
                    return;
                }
                string uids = string.Join(",", CurrentSelectUids);
                // The send counts as "to all" when the selection size equals the number of seat
                // uids.
                bool IsSendAll = (CurrentSelectUids.Count == TotalGiftUids.Count) ? true : false;
                TW_RoomMod.Inst.GiveGift(id, CurrentGiftCount, uids, giftInfo.Worth, IsSendAll ? 1 : 0);
            }
        }
        else if (m_CildIndex == 2)
        {
            if (giftInfo.Type == 7)
            {
                if (id == 155)
                {
                    Debugger.Log("打开盒子：" + 155);
                    DlgMagicLuck._ins.Open(null, null, new object[] { id, 0 }); ;
                }
                else if (id == 156)
                {
                    Debugger.Log("打开盒子：" + 156);
                    DlgMagicLove._ins.Open(null, null, new object[] { id, 0 }); ;
                }
            }
            else
            {
                if (CurrentSelectUids.Count > giftInfo.Num)
                {
                    UIHallUtils.ShowToast("礼物数量不足");
                    return;
                }
                string uids = string.Join(",", CurrentSelectUids);
                bool IsSendAll = (CurrentSelectUids.Count == TotalGiftUids.Count) ? true : false;
                TW_RoomMod.Inst.GiveGift(id, CurrentGiftCount, uids, giftInfo.Worth, IsSendAll ? 1 : 0);
            }
        }
        else if (m_CildIndex == 3)
        {
            // The dress tab sends the raw dress id and takes its worth from the current gender
            // list. The send stops when that id is not in the list.
            string uids = string.Join(",", CurrentSelectUids);
            DressInfo dressInfo = _currentDressInfoList?.Find(dressInfoItem => dressInfoItem.id == m_CurrentGiftId);
            if (dressInfo == null) return;
            TW_RoomMod.Inst.GiveDress(m_CurrentGiftId, CurrentGiftCount, uids, dressInfo.worth);
        }
    }

    /// <summary>
    /// Handler for the open panel. 866 opens DlgMagic, 873 opens DlgMagicGold, and any other id
    /// does nothing.
    /// </summary>
    public void OnOpenClick(int arg1, object arg2)
    {
        int id = GetNextDigit(m_CurrentGiftId);
        if(id == 866)
        {
            DlgMagic._ins.Open(null, null, new object[] { id, 0 });
        }
        else if(id == 873 )
        {
            DlgMagicGold._ins.Open(null, null, new object[] { id, 0 });   
        }
    }

    /// <summary>
    /// Routes by mode. Magic gifts in private-message mode pass an extra true flag, and plain gifts
    /// use SendGift in every listed mode. Modes outside these lists send nothing.
    /// </summary>
    private void SendGiftOrMagicGift(bool isMagic,int giftId, int count, string receiverId, bool isOpen)
    {
        if (isMagic)
        {
            if (_curMode == GIFT_MODE_CHAT_ROOM || _curMode == GIFT_COMMON || _curMode == GIFT_Auction || _curMode == GIFT_DRESS || _curMode == GIFT_SEND_PKTEAM)
            {
                TW_RoomMod.Inst.SendMagicGift(giftId, count, receiverId, isOpen);
            }
            else if (_curMode == GIFT_MODE_NIM_PRIVATE)
            {
                TW_RoomMod.Inst.SendMagicGift(giftId, count, receiverId, isOpen, true);
            }
        }
        else
        {
            if (_curMode == GIFT_MODE_CHAT_ROOM || _curMode == GIFT_COMMON || _curMode == GIFT_Auction || _curMode == GIFT_DRESS || _curMode == GIFT_MODE_NIM_PRIVATE || _curMode == GIFT_SEND_PKTEAM)
            {
                TW_RoomMod.Inst.SendGift(giftId, count, receiverId);
            }
        }
    }

    /// <summary>
    /// Stores the packed id and looks up the item by real id in the current list; when several
    /// match, the last one wins. For a type-7 bag item the recipient menu shows the box intro and
    /// is locked. Otherwise the recipient name is restored. Highlights follow the selection: Worth
    /// appears only when the tag flag is 1, and Question appears for type 7 or for 873 on the magic
    /// tab.
    /// </summary>
    private void setCurrentToggle(int id)
    {
        m_CurrentGiftId = id;
        int first = GetFirstDigit(m_CurrentGiftId);
        int next = GetNextDigit(m_CurrentGiftId);
        List<GiftItemResponse> currentList = GetListByIndex();
        GiftItemResponse Info = null;
        int type = 0;
        for (int i = 0; i < currentList.Count; ++i)
        {
            if (currentList[i].id == next)
            {
                type = currentList[i].Type;
                Info = currentList[i];
            }
        }
        if (type == 7 && m_CildIndex == 2)
        {
            // The same leading phrase is removed from Intro because it is placed in front of the
            // coloured text, so it would otherwise appear twice.
            string str = "";
            if (!string.IsNullOrEmpty(Info.Intro))
            {
                str = Regex.Replace(Info.Intro, "有机会获得", "");
            }
            (m_Cmp["UIPopMenu"] as UIPopMenu).SetText("有机会获得<color=#ff6691>" + str + "</color>");
            (m_Cmp["UIPopMenu"] as UIPopMenu).IsCanClick = false;
        }
        else
        {
            (m_Cmp["UIPopMenu"] as UIPopMenu).SetText(currentSelectName);
            (m_Cmp["UIPopMenu"] as UIPopMenu).IsCanClick = true;
        }
        if (m_Cmp.ContainsKey("bagTrs"))
        {
            foreach (var item in m_Cmp["bagTrs"] as List<object>)
            {
                Dictionary<string, object> bagTrs = item as Dictionary<string, object>;
                if (bagTrs.ContainsKey("Current"))
                {
                    (bagTrs["Current"] as GameObject).SetActive((bagTrs["btn"] as UIButton).value == id);
                    if ((bagTrs["btn"] as UIButton).value == id)
                    {
                        (bagTrs["Worth"] as GameObject).SetActive(first == 1);
                        (bagTrs["Question"] as GameObject).SetActive(type == 7 || ((Info.id == 873) && m_CildIndex == 1));
                    }
                    else
                    {
                        (bagTrs["Worth"] as GameObject).SetActive(false);
                        (bagTrs["Question"] as GameObject).SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Renders page num as 10 slots. realIndex = num*10 + i, so page 2 slot 3 is item 23, and slots
    /// past the list end stay hidden. The bagTrs cache is shared with the recipient and dress items
    /// and matched by transform.
    /// </summary>
    public void OnItemUpdate(int arg1, object arg2)
    {
        object[] param = arg2 as object[];
        int num = (int)param[0];
        Transform trs = param[1] as Transform;
        int index = (int)param[2];
        GameObject[] itemList = trs.GetComponent<UIItem>().relatedGameObject;
        for (int i = 0; i < itemList.Length; ++i)
        {
            itemList[i].SetActive(false);
            Transform child = (itemList[i]).transform;
            if (!m_Cmp.ContainsKey("bagTrs"))
                m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
            Dictionary<string, object> item = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], child);
            if (item == null)
            {
                item = GiftListItem.Make(child);
                MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], item);
            }
            int realIndex = num * 10 + i;
            GiftItemResponse Info = null;
            List<GiftItemResponse> currentList = GetListByIndex();
            if (currentList != null && realIndex < currentList.Count)
            {
                Info = currentList[realIndex];
                if (Info != null)
                {
                    GiftListItem.SetItem(item, Info, m_CildIndex);
                    int next = GetNextDigit(m_CurrentGiftId);
                    int first = GetFirstDigit(m_CurrentGiftId);
                    GiftListItem.SetCurrent(item, Info.id == next ,first == 1, Info.Type == 7 || ((Info.id == 873) && m_CildIndex == 1));
                }
                (itemList[i]).SetActive(true);
            }

            // In VIP mode, the slot whose button value equals vipGiftId triggers a layout rebuild
            // and a jump to its page using the grid cell width. Clearing posVip makes this happen
            // once.
            if (posVip)
            {
                if (itemList[i].GetComponent<UIButton>().value == vipGiftId)
                {
                    var scrollView = trs.GetComponentInParent<UIScrollView>();
                    GridLayoutGroup grid = scrollView.content.GetComponent<GridLayoutGroup>();
                    LayoutRebuilder.ForceRebuildLayoutImmediate(scrollView.content);
                    GiftListToPage(scrollView.content, num, grid.cellSize.x);
                    posVip = false;
                }

            }
        }
    }
    /// <summary>
    /// Moves content left by whole pages: page 2 with width 700 gives x = -1400.
    /// </summary>
    private void GiftListToPage(RectTransform content, int pageId, float pageWidth)
    {
        float targetX = -pageId * pageWidth;
        content.anchoredPosition = new Vector2(targetX, content.anchoredPosition.y);
    }

    /// <summary>
    /// Low decimal digit of a packed id, which is the tag flag: 1551 gives 1, and -1 gives -1.
    /// </summary>
    public int GetFirstDigit(int number)
    {
        return number % 10;
    }

    /// <summary>
    /// Integer division strips the flag: 1551 gives 155, and -1 gives 0.
    /// </summary>
    private int GetNextDigit(int number)
    {
        return number / 10;
    }

    /// <summary>
    /// Tab 2 and any other value, including the dress tab, return the bag list.
    /// </summary>
    private List<GiftItemResponse> GetListByIndex()
    {
        if(m_CildIndex == 0)
        {
            return GiftList;
        }
        else if(m_CildIndex == 1)
        {
            return GiftMagicList;
        }
        else
        {
            return GiftBagList;
        }
    }

    /// <summary>
    /// Clears the selection and shows the list view. An empty list triggers a request whose
    /// callback fills and draws it. Otherwise the first item becomes selected, packed with its tag
    /// flag, and the pages are redrawn. The dress tab either requests data, which re-enters here
    /// through GetGiftDressListData, or shows the remembered dress page.
    /// </summary>
    private void RefrenshList()
    {
        m_CurrentGiftId = 0;
        _giftUIScrollView.SetActive(true);
        _dressUIScrollView.SetActive(false);
        if (m_CildIndex == 0)
        {
            if(GiftList.Count == 0)
            {
                GetGiftList();
                return;
            }
            Utils.SafeActive(m_Cmp["Empty"] as GameObject, false);
            int id = GiftList[0].id;
            int first = string.IsNullOrEmpty(GiftList[0].Tag) ? 0 : 1;
            // Packing by string concatenation: id 42 with a non-empty Tag gives "421", which is
            // 421.
            m_CurrentGiftId = Convert.ToInt32(id.ToString() + first.ToString());


            int total = GiftList.Count / 10 ;
            if (GiftList.Count % 10 > 0)
            {
                total += 1;
            }
            (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(total, m_CurrentGiftId,true, true);
        }
        else if (m_CildIndex == 1)
        {
            if (GiftMagicList.Count == 0)
            {
                GetMagicList();
                return;
            }
            Utils.SafeActive(m_Cmp["Empty"] as GameObject, false);
            int id = GiftMagicList[0].id;
            int first = string.IsNullOrEmpty(GiftMagicList[0].Tag) ? 0 : 1;
            m_CurrentGiftId = Convert.ToInt32(id.ToString() + first.ToString());
            int total = GiftMagicList.Count / 10;
            if (GiftMagicList.Count % 10 > 0)
            {
                total += 1;
            }
            (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(total, m_CurrentGiftId, false, true);
        }
        else if(m_CildIndex == 2)
        {
            if (GiftBagList.Count == 0)
            {
                GetBagList();
                return;
            }
            Utils.SafeActive(m_Cmp["Empty"] as GameObject, false);
            int id = GiftBagList[0].id;
            int first = string.IsNullOrEmpty(GiftBagList[0].Tag) ? 0 : 1;
            m_CurrentGiftId = Convert.ToInt32(id.ToString() + first.ToString());
            int total = GiftBagList.Count / 10;
            if (GiftBagList.Count % 10 > 0)
            {
                total += 1;
            }
            (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(total, m_CurrentGiftId, false, true);
        }
        else if (m_CildIndex == 3)
        {
            Debugger.Log("dlg giftDressList:" + _giftDressListData);
            (m_Cmp["UIPopMenu"] as UIPopMenu).SetText(currentSelectName);
            (m_Cmp["UIPopMenu"] as UIPopMenu).IsCanClick = true;
            if (_giftDressListData == null)
            {
                TW_RoomMod.Inst.RequestDressList();
            }
            else
            {
                Utils.SafeActive(m_Cmp["Empty"] as GameObject, false);
                _giftUIScrollView.SetActive(false);
                _dressUIScrollView.SetActive(true);
                _dressPageMgr.Page2Index(_dressPageId);
            }
        }
    }

    /// <summary>
    /// The callback replaces GiftList, toggles the Empty placeholder, and selects the first item.
    /// In VIP mode the last gift of type 17 in the list overrides that selection.
    /// </summary>
    private void GetGiftList()
    {
        TW_RoomMod.Inst.RequestGiftList((response) =>
        {
            if(response != null)
            {
                GiftList = response.data;
                Utils.SafeActive(m_Cmp["Empty"] as GameObject, (GiftList.Count == 0));
                if (GiftList.Count == 0)
                {
                    (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(0, 0, true, false);
                    return;
                }
                int first = string.IsNullOrEmpty(GiftList[0].Tag) ? 0 : 1;
                m_CurrentGiftId = Convert.ToInt32(GiftList[0].id.ToString() + first.ToString());
                pageCount = GiftList.Count / 10;
                if (GiftList.Count % 10 > 0)
                {
                    pageCount += 1;
                }
                if (posVip)
                {
                    string find = null;
                    foreach (var gift in GiftList)
                    {
                        if (gift.Type == 17)
                        {
                            find = String.Format("{0}{1}", gift.id, (string.IsNullOrEmpty(gift.Tag) ? 0 : 1));
                            Debug.Log("发现VIP礼物：" + find);
                        }
                    }

                    if (!string.IsNullOrEmpty(find))
                    {
                        vipGiftId = Convert.ToInt32(find);
                        m_CurrentGiftId = vipGiftId;
                    }
                }
                (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(pageCount, m_CurrentGiftId, true, true);
            }
        });
    }

    /// <summary>
    /// index 0 selects the first item. With index 1 or 2, id stays -1 unless index 2 finds the
    /// current item missing or out of stock, and a -1 result is then replaced by the first item's
    /// packed id. Only index 0 passes true as the third SetDataNum argument.
    /// </summary>
    private void GetMagicList(int index = 0)
    {
        TW_RoomMod.Inst.RequestMagicList((response) =>
        {
            if (response != null)
            {
                GiftMagicList = response.data;
                Utils.SafeActive(m_Cmp["Empty"] as GameObject, (GiftMagicList.Count == 0));
                if (GiftMagicList.Count == 0)
                {
                    (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(0, 0, true, false);
                    return;
                }
                int id = index == 0 ? GiftMagicList[0].id : -1;
                int first = string.IsNullOrEmpty(GiftMagicList[0].Tag) ? 0 : 1;
                if(index == 2)
                {
                    GiftItemResponse info = getGiftById();
                    if(info == null || info.Num <= 0)
                    {
                        id = GiftMagicList[0].id;
                        first = string.IsNullOrEmpty(GiftMagicList[0].Tag) ? 0 : 1;
                    }
                }
                m_CurrentGiftId = id == -1 ? -1 : Convert.ToInt32(id.ToString() + first.ToString());
                if(m_CurrentGiftId == -1)
                {
                    int id1 = GiftMagicList[0].id;
                    int first1 = string.IsNullOrEmpty(GiftMagicList[0].Tag) ? 0 : 1;
                    m_CurrentGiftId = Convert.ToInt32(id1.ToString() + first1.ToString());
                }
                int total = GiftMagicList.Count / 10;
                if (GiftMagicList.Count % 10 > 0)
                {
                    total += 1;
                }
                (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(total, m_CurrentGiftId, index == 0, true);
            }
        });
    }

    /// <summary>
    /// Same selection rules as GetMagicList without the final fallback, so a -1 result reaches the
    /// wrap list and WrapContentInitDone ignores it. Type-24 items are filtered out before anything
    /// is counted or shown.
    /// </summary>
    private void GetBagList(int index = 0)
    {
        TW_RoomMod.Inst.RequestBagList((response) =>
        {
            if (response != null)
            {
                GiftBagList = response.data;
                _FilterGift(GiftBagList);
                Utils.SafeActive(m_Cmp["Empty"] as GameObject, (GiftBagList.Count == 0));
                if (GiftBagList.Count == 0)
                {
                    (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(0, 0, true, false);
                    return;
                }
                int id = index == 0 ? GiftBagList[0].id : -1;
                int first = string.IsNullOrEmpty(GiftBagList[0].Tag) ? 0 : 1;
                if (index == 2)
                {
                    GiftItemResponse info = getGiftById();
                    if (info == null || info.Num <= 0)
                    {
                        id = GiftBagList[0].id;
                        first = string.IsNullOrEmpty(GiftBagList[0].Tag) ? 0 : 1;
                    }
                }
                m_CurrentGiftId = id == -1 ? -1 : Convert.ToInt32(id.ToString() + first.ToString());
                int total = GiftBagList.Count / 10;
                if (GiftBagList.Count % 10 > 0)
                {
                    total += 1;
                }
                (m_Cmp["List_Content"] as UIWrapContent).SetDataNum(total, m_CurrentGiftId, index == 0, true);
            }
        });
    }

    /// <summary>
    /// Removes every item of filterType in place. i-- makes the loop re-check the element that
    /// shifted into slot i, so types [24,24,3] leave only [3].
    /// </summary>
    private void _FilterGift(List<GiftItemResponse> list, int filterType = 24)//过滤背包数据
    {
        if (list.Count == 0)
        {
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Type == filterType)
            {
                list.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Matches both the real id and the tag flag: 1551 matches id 155 only when its Tag is
    /// non-empty. It returns null when nothing matches, as with -1, whose flag of -1 never equals 0
    /// or 1.
    /// </summary>
    private GiftItemResponse getGiftById()
    {
        List<GiftItemResponse> currentList = GetListByIndex();
        int next = GetNextDigit(m_CurrentGiftId);
        int first = GetFirstDigit(m_CurrentGiftId);
        foreach (GiftItemResponse Info in currentList)
        {
            int firstNow = string.IsNullOrEmpty(Info.Tag) ? 0 : 1;
            if(Info.id == next && firstNow == first)
            {
                return Info;
            }
        }
        return null;
    }

    private void OnShopClick(int a, object b)
    {
        DlgBottomRecharge._ins.Open(null, null, null);
    }

    /// <summary>
    /// b is converted to a gift id that picks a help page for 155/156, 866 or 873. Other ids pass
    /// an empty string to RALBETOR.OpenWebView.
    /// </summary>
    private void OnQuestionClick(int a, object b)
    {
        int giftId = Convert.ToInt32(b);
        string url = "";
        if (giftId == 155 || giftId == 156)
        {
            url = "https://web.example/activity/36C33a2de?v=1742870689450#/";
        }
        else if (giftId == 866)
        {
            url = "https://web.example/activity/340Cb43562?v=1742870676059#/";
        }
        else if (giftId == 873)
        {
            url = "https://web.example/activity/354C139769?v=1742870759906#/";
        }
        RALBETOR.OpenWebView(url, "", 0);
    }

    private void OnTabClick(int a, object b)
    {
        m_CildIndex = Convert.ToInt32(b);
        SetTabInfo();
    }

    /// <summary>
    /// The active tab text turns black and the others grey, then the tab's content is reloaded.
    /// </summary>
    private void SetTabInfo()
    {
        (m_Cmp["Btn_Gift"] as UIText).color =  m_CildIndex == 0 ? new Color32(0, 0, 0, 255) : new Color32(159, 156, 176, 255);
        (m_Cmp["Btn_Magic"] as UIText).color =  m_CildIndex == 1 ? new Color32(0, 0, 0, 255) : new Color32(159, 156, 176, 255);
        (m_Cmp["Btn_Bag"] as UIText).color = m_CildIndex == 2 ? new Color32(0, 0, 0, 255) : new Color32(159, 156, 176, 255);
        (m_Cmp["BtnDress"] as UIText).color = m_CildIndex == 3 ? new Color32(0, 0, 0, 255) : new Color32(159, 156, 176, 255);
        RefrenshList();
        
    }

    /// <summary>
    /// Slides the panel out over 0.25 seconds, then closes. The name is popped only if this dialog
    /// is on top of UINameStack, and TopUIName then moves to the next entry.
    /// </summary>
    private void OnCloseButtonClick(int a, object b)
    {
        Sequence s = DOTween.Sequence();
        Ease ease = Ease.OutBack;
        s.Append(Center.DOLocalMoveY(m_EndY, 0.25f).SetEase(ease)).AppendCallback(() =>
        {
            Close();
            if (UINameStack.Count > 0)
            {
                if (UINameStack.Peek() == mz_Name)
                {
                    UINameStack.Pop();
                    if (UINameStack.Count > 0)
                    {
                        TopUIName = UINameStack.Peek();
                    }
                }
            }
        }).Play();
    }

    /// <summary>
    /// The back button acts only while this dialog is the top UI.
    /// </summary>
    public override void NativeBackBtnEvent(object param)
    {
        if(TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
        m_CildIndex = 0;
    }

    /// <summary>
    /// Sizes the recipient menu to the number of built entries.
    /// </summary>
    private void OnPopPlayerInit(int index, object param)
    {
        object[] arg = (object[])param;
        var menu = (UIPopMenuContent)arg[0];
        menu.ReSize(m_PlayerDropDown.Count, 4, 0);
    }
    /// <summary>
    /// Linear search by value that returns null when no entry has it.
    /// </summary>
    private DropdpwnData GetDropData(int value)
    {
        foreach(var item in m_PlayerDropDown)
        {
            if(item.value == value)
            {
                return item;
            }
        }
        return null;
    }

    //pk组队赠送限定房间数据
    private bool IsRedPKTeam(int pos)
    {
        if (pos <= 2) return false;
        return (pos % 2) == 1;
    }
    private bool IsBluePKTeam(int pos)
    {
        if (pos <= 2) return false;
        return (pos % 2) == 0;
    }
    /// <summary>
    /// value -100 or -101 selects every seat of that team. 0 selects every seat and hides the
    /// auction panel. n &gt; 0 selects the (n-1)th WheatMap entry, so 2 picks the second seat, and
    /// in auction mode the panel is shown only if an auction is running and that uid takes part.
    /// </summary>
    private void OnClickPlayerDropDown(int a, object param)
    {
        int value = Convert.ToInt32(param);
        (m_Cmp["UIPopMenu"] as UIPopMenu).SetText(GetDropData(value).title);
        currentSelectName = GetDropData(value).title;
        (m_Cmp["UIPopMenu"] as UIPopMenu).OnCloseClick();

        CurrentSelectUids.Clear();

        if(value < 0)
        {
            if(value == -100)
            {
                CurrentSelectUids.Clear();
                foreach(var item in WheatMap)
                {
                    if (IsRedPKTeam(item.Key))
                    {
                        CurrentSelectUids.Add(item.Value.uid);
                    }
                }
            }
            else if(value == -101)
            {
                CurrentSelectUids.Clear();
                foreach (var item in WheatMap)
                {
                    if (IsBluePKTeam(item.Key))
                    {
                        CurrentSelectUids.Add(item.Value.uid);
                    }
                }
            }
        }
        else if(value == 0)
        {
            CurrentSelectUids = TotalGiftUids.ToList();
            if(_curMode == GIFT_Auction)//礼物选择房间有待竞拍用户再显示
            {
                (m_Cmp["Auc"] as GameObject).SetActive(false);
            }
        }
        else
        {
            int uid = WheatMap.ToList()[value - 1].Value.uid;
            CurrentSelectUids.Add(uid);

            if (_curMode == GIFT_Auction)//礼物选择房间有待竞拍用户再显示
            {
                if(TW_RoomMod.Inst.IsAuctionProcessing() && TW_RoomMod.Inst.IsAuctionPlayer(uid))
                {
                    (m_Cmp["Auc"] as GameObject).SetActive(true);
                }
                else
                {
                    (m_Cmp["Auc"] as GameObject).SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// num indexes m_PlayerDropDown directly, and slots beyond its end are left unchanged.
    /// </summary>
    private void OnPopPlayerItemUpdate(int index, object param)
    {
        object[] arg = (object[])param;
        int num = (int)arg[0];
        int realIndex = (int)arg[1];
        Transform trs = (Transform)arg[2];
        if (!m_Cmp.ContainsKey("bagTrs"))
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        Dictionary<string, object> item = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], trs);
        if (item == null)
        {
            item = DropDownPlayerItem.Make(trs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], item);
        }
        DropdpwnData drop = null;
        var _list = m_PlayerDropDown;
        if(_list != null && num < _list.Count)
        {
            drop = _list[num];
        }
        if(drop != null)
        {
            DropDownPlayerItem.SetItem(item, drop);
        }
    }

    /// <summary>
    /// Remembers the page and, for 0 or 1, turns on the matching toggle and fills that gender's
    /// list. Other values are only stored.
    /// </summary>
    private void OnPageChange(int arg1, object arg2)
    {
        object[] param = arg2 as object[];
        if (param == null) return;
        int num = (int)param[0];
        _dressPageId = num;
        switch (num)
        {
            case 0:
                _boyDressToggle.isOn = true;
                InitBoyDressView();
                break;
            case 1:
                _girlDressToggle.isOn = true;
                InitGirlDressView();
                break;
        }
    }

    /// <summary>
    /// Child page slots are 0 wrap list, 1 empty placeholder and 2 scroll view. This requires
    /// _giftDressListData, which RefrenshList checks before showing the dress view. The first
    /// dress's raw id becomes the selection.
    /// </summary>
    private void InitBoyDressView()
    {
        UIItem dressChildItem = _boyDressChildPage.GetComponent<UIItem>();
        UIWrapContent uiWrapContent = dressChildItem.relatedGameObject[0].GetComponent<UIWrapContent>();
        GameObject uiScrollView = dressChildItem.relatedGameObject[2];
        GameObject placeholder = dressChildItem.relatedGameObject[1];
        List<DressInfo> dressInfoList = _giftDressListData.manList;
        _currentDressInfoList = dressInfoList;
        if (dressInfoList == null || dressInfoList.Count == 0)
        {
            placeholder.SetActive(true);
            uiScrollView.SetActive(false);
            return;
        }

        m_CurrentGiftId = _currentDressInfoList[0].id;
        placeholder.SetActive(false);
        uiScrollView.SetActive(true);
        uiWrapContent.SetDataNum(dressInfoList.Count, 0, true, true);
    }

    /// <summary>
    /// Same as the boy page but reads womanList, and selects the first woman's dress id.
    /// </summary>
    private void InitGirlDressView()
    {
        UIItem dressChildItem = _girlDressChildPage.GetComponent<UIItem>();
        UIWrapContent uiWrapContent = dressChildItem.relatedGameObject[0].GetComponent<UIWrapContent>();
        GameObject uiScrollView = dressChildItem.relatedGameObject[2];
        GameObject placeholder = dressChildItem.relatedGameObject[1];
        List<DressInfo> dressInfoList = _giftDressListData.womanList;
        _currentDressInfoList = dressInfoList;
        if (dressInfoList == null || dressInfoList.Count == 0)
        {
            placeholder.SetActive(true);
            uiScrollView.SetActive(false);
            return;
        }

        m_CurrentGiftId = _currentDressInfoList[0].id;
        placeholder.SetActive(false);
        uiScrollView.SetActive(true);
        uiWrapContent.SetDataNum(dressInfoList.Count, 0, true, true);
    }

    /// <summary>
    /// index addresses the current gender list directly. The highlight compares the raw dress id
    /// with m_CurrentGiftId.
    /// </summary>
    private void OnDressChildPageItemUpdate(int arg1, object arg2)
    {
        object[] objs = arg2 as object[];
        if (objs == null) return;

        int index = (int)objs[0];
        Transform trs = objs[1] as Transform;
        if (!m_Cmp.ContainsKey("bagTrs"))
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        Dictionary<string, object> item = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], trs);
        if (item == null)
        {
            item = DressChildPageItem.Make(trs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], item);
        }

        DressInfo info = null;
        var dressList = _currentDressInfoList;
        if (dressList != null && index < dressList.Count)
        {
            info = dressList[index];
        }
        if (info != null)
        {
            DressChildPageItem.SetItem(item, info, index);
            DressChildPageItem.SetCurrent(item, info.id == m_CurrentGiftId);
        }
    }

    /// <summary>
    /// Stores the dress data and redraws only when the dress tab is active.
    /// </summary>
    private void GetGiftDressListData(object param = null)
    {
        if (param == null) return;
        GiftDressListData value = param as GiftDressListData;
        _giftDressListData = value;
        if (m_CildIndex == 3)
        {
            RefrenshList();
        }
    }

    /// <summary>
    /// A value of 1 shows the dress tab button and its divider. Any other value hides both.
    /// </summary>
    private void RefreshDressBtnShowOrHide(object param = null)
    {
        if (param == null) return;
        (m_Cmp["BtnDress"] as UIText).gameObject.SetActive(Convert.ToInt32(param) == 1);
        _dressLine.SetActive(Convert.ToInt32(param) == 1);
    }

    /// <summary>
    /// Toggle clicks turn pages, and the resulting OnPageChange fills the list.
    /// </summary>
    private void OnDressPageToggleClick(int arg1, object arg2)
    {
        if (arg2 == null) return;
        int id = Convert.ToInt32(arg2);
        _dressPageMgr.Page2Index(id);
    }

    /// <summary>
    /// Null and negative ids are ignored. Otherwise the raw dress id is selected and the send
    /// button refreshed.
    /// </summary>
    private void OnDressItemClick(int arg1, object arg2)
    {
        if (arg2 == null) return;
        if (Convert.ToInt32(arg2) < 0) return;
        SetCurrentClick(Convert.ToInt32(arg2));
        SetSendBtnInfo();
    }

    /// <summary>
    /// Only cached dress items carry SelectBg, so gift and recipient items in the shared cache are
    /// skipped.
    /// </summary>
    private void SetCurrentClick(int id)
    {
        m_CurrentGiftId = id;
        if (!m_Cmp.ContainsKey("bagTrs")) return;
        List<object> currentList = m_Cmp["bagTrs"] as List<object>;
        if (currentList == null) return;
        foreach (var item in currentList)
        {
            Dictionary<string, object> child = item as Dictionary<string, object>;
            if (child.ContainsKey("SelectBg"))
            {
                (child["SelectBg"] as UIImage).gameObject.SetActive((child["Button"] as UIButton).value == id);
            }
        }
    }

    /// <summary>
    /// Opens the avatar dialog with the origin that matches the mode, then closes this dialog.
    /// </summary>
    private void OnSelreVioShowClick(int arg1, object arg2)
    {
        if(_curMode == GIFT_MODE_NIM_PRIVATE)
        {
            DlgAvatar._ins.Open(null, null, ConstDefine.AvatarOpenFrom.Nim);
        }
        else
        {
            DlgAvatar._ins.Open(null, null, ConstDefine.AvatarOpenFrom.Gift);
        }
        Close();
    }
}
