/*
 * Runs the in-game private chat panel. It inserts emoji into a text field, sends the field's text
 * to the chat target's seat, and shows one-tap preset phrase buttons. When not in emoji-only mode
 * it also shows a tab menu of expression groups filled from server responses. Open stores the
 * target and loads the prefab, OnInit binds prefab objects and UI event ids, and OnShow subscribes
 * to module events before building the menu; OnHide removes those subscriptions. m_TableId picks
 * the current tab, which keys the cached lists in _curExpressionDataListDict, and _curWrapContent
 * is the grid those lists are pushed into. A _chatSeatId of -1 disables input and suppresses
 * sending.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WolfKill;
using IxsaRa;
using WolfKill.Config;
using GameCode.Scripts.Manager;


public class DlgWKGamingPrivateMsgExpression : DlgBase
{
    /// <summary>
    /// Values run 1 to 4. The code compares them through GetHashCode, which for an int-backed enum
    /// returns the underlying value, so Emoji compares as 3.
    /// </summary>
    public enum ExpressionType
    {
        GifCat = 1,

        GifGirl,

        Emoji,

        Favorites
    }

    /// <summary>
    /// Parameter passed to Open. Its chatSeadId and selfSeadId are copied into _chatSeatId and
    /// _selfSeatId.
    /// </summary>
    public struct PrivateMsgExpressionOpenStruct
    {
        public bool isTextInputMode;
        public string to_userid;
        public int chatSeadId;
        public int selfSeadId;
    }

    public static DlgWKGamingPrivateMsgExpression _ins = new DlgWKGamingPrivateMsgExpression();

    /// <summary>
    /// While true, GetMenuInfo skips the server menu request and shows only the local emoji grid on
    /// tab 0, and OnItemClick treats every click as an emoji click.
    /// </summary>
    private bool TestOnlyEmoji = true;

    /// <summary>
    /// OnEmojiIconClick does nothing unless this is true.
    /// </summary>
    private bool TestCanOpenExpression = true;

    private Transform Center;

    /// <summary>
    /// Index of the selected tab. It indexes _menuInfoData and keys _curExpressionDataListDict.
    /// </summary>
    private int m_TableId;

    private bool _isTextInputMode;

    private string _toUid;

    private int _selfSeatId;

    private int m_SelectExpressionId;

    private List<ChatExpressionMenuResponse> _menuInfoData;

    /// <summary>
    /// Expression lists cached per tab index. They are filled by server responses or by the locally
    /// built emoji list.
    /// </summary>
    private Dictionary<int, List<GeneralExpressionData>> _curExpressionDataListDict;

    /// <summary>
    /// Number of tab buttons, bound in OnInit as Btn_Exp0 to Btn_Exp6 from goList[3] to goList[9].
    /// </summary>
    private const int _EXPRESSION_GROUP_COUNT = 7;

    /// <summary>
    /// -1 means no chat target: CheckInputEnable disables input and the send paths skip the send
    /// call.
    /// </summary>
    private int _chatSeatId = -1;

    /// <summary>
    /// Built once from EmojiHelper.EMOJI_STRS and reused until the pair count changes.
    /// </summary>
    private List<GeneralExpressionData> _emojiExpressionDataList;

    private UIWrapContent _curWrapContent;

    private bool _isAudioCaptureLongPress = false;

    private Tweener _audioCaptureBtnTweener;

    private Vector2 _audioCaptureBtnOriginalScale;

    private float _distanceFromAudioBtnCenter;

    private bool _enterIntoAudioBtnOutSide;

    private GmTimer _gmTimer;

    /// <summary>
    /// Points at either npcBtnStrs or normalBtnStrs. A quick button's value is an index into
    /// whichever list was chosen when the buttons were built.
    /// </summary>
    private List<string> useBtnStrs;

    private List<string> npcBtnStrs = new List<string>();
    private List<string> normalBtnStrs = new List<string>();
    private List<GameObject> btnList = new List<GameObject>();

    /// <summary>
    /// Last click time per quick button index, read in ServerTime units to throttle repeated sends.
    /// </summary>
    private Dictionary<int, long> _lastQuickInputClickDict = new Dictionary<int, long>();
    
    /// <summary>
    /// When param is present it is unboxed as PrivateMsgExpressionOpenStruct, so any other type
    /// throws. When it is null, only text mode is reset and the previous target fields are kept.
    /// The dictionary is created once and kept across opens, so cached tab lists survive reopening.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            PrivateMsgExpressionOpenStruct tempData = (PrivateMsgExpressionOpenStruct)param;
            _toUid = tempData.to_userid;
            _chatSeatId = tempData.chatSeadId;
            _selfSeatId = tempData.selfSeadId;
            _isTextInputMode = tempData.isTextInputMode;
        }
        else
        {
            _isTextInputMode = false;
        }
        if (_curExpressionDataListDict == null)
        {
            _curExpressionDataListDict = new Dictionary<int, List<GeneralExpressionData>>();
        }

        LoadPrefab("DlgWKGamingPrivateMsgExpression", closeF, trs, "");
        
    }

    /// <summary>
    /// The NPC list is a fixed set of string ids. The normal list starts with one fixed phrase and
    /// then depends on camp: camp 1 adds one phrase formatted with the player's own role name, and
    /// camp 3 adds one per id in GoodRoleNoSelectIds that has a role config. Any other camp keeps
    /// only the first phrase. It runs from OnInit, so the lists reflect the player's state at that
    /// moment.
    /// </summary>
    private void InitQuickInputBtnStrs()
    {
        npcBtnStrs.Clear();
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000041));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000042));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000043));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000044));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000046));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000048));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000050));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000052));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000054));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000056));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000058));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000060));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000062));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000064));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000066));
        npcBtnStrs.Add(WkStrHelper.GetSafeStr(231000070));

        normalBtnStrs.Clear();
        // With no self player, the name stays empty and camp stays 0, so only the first normal
        // phrase is added.
        string self_name = string.Empty;
        int camp = 0;
        var self = TablePlayerMod.Inst.GetSelf();
        if(self != null)
        {
            self_name= self.GetRoleName();
            camp = self.CampType;
        }
        normalBtnStrs.Add(WkStrHelper.GetSafeStr(231000068));
        if (camp == 1)
        {
            normalBtnStrs.Add(string.Format(WkStrHelper.GetSafeStr(231000069),self_name ));
        }
        else if (camp == 3)
        {
            List<int> ids = TableBoardMod.Inst.GoodRoleNoSelectIds;
            if (ids != null)
            {
                foreach (var id in ids)
                {
                    var config = ConfTableRoleBase.Get(id);
                    if (config != null)
                    {
                        normalBtnStrs.Add(string.Format(WkStrHelper.GetSafeStr(231000069),config.name));
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Resets the selection and forgets quick-input click times so throttling starts fresh.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        m_SelectExpressionId = -1;

        _lastQuickInputClickDict.Clear();
    }

    /*重写输入框的点击事件*/
    private void AddInputNameClickEvent()
    {
        // Adds a PointerClick entry to the field's EventTrigger. Each call appends another entry,
        // and OnInit calls it once.
        var gameObject = m_Cmp["EmojiInputFiled"].Get<UIInputField>().gameObject;
        var trigger = gameObject.GetOrAddComponent<EventTrigger>();
        UnityEngine.Events.UnityAction<BaseEventData> callBack = OnInputFieldClicked;
        var entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
        entry.callback.AddListener(callBack);
        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// Tapping the text field collapses the emoji area and tells listeners the expression area
    /// closed.
    /// </summary>
    private void OnInputFieldClicked(BaseEventData data)
    {
        var extentionLayoutObj = m_Cmp["EmojiContent"].Get<GameObject>();
        if (extentionLayoutObj.activeSelf)
        {
            extentionLayoutObj.SetActive(false);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GamingPrivateChatOpenExpressionArea", false);
        }
    }

    /// <summary>
    /// Binds components by position in the prefab's relatedGameObject list, so these indexes must
    /// match the prefab order. goList[0] supplies both the expression grid and its ToggleGroup, and
    /// goList[17] holds the separate emoji grid.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        InitQuickInputBtnStrs();
        var goList = m_Dlg.relatedGameObject;

        m_Cmp["List_Content"] = goList[0].GetComponent<UIWrapContent>();
        m_Cmp["List_Content_Emoji"] = goList[17].GetComponent<UIWrapContent>();
        m_Cmp["List_ToggleGroup"] = goList[0].GetComponent<ToggleGroup>();
        Center = goList[1].transform;
        m_Cmp["UIPanel_Chat"] = goList[2];
        m_Cmp["EmojiInputFiled"] = goList[10].GetComponent<UIInputField>();
        m_Cmp["EmojiInputUIText"] = goList[11].GetComponent<UIText>();
        m_Cmp["EmojiInputPlaceholderUIText"] = goList[12].GetComponent<UIText>();
        m_Cmp["EmojiInputBtn"] = goList[13].GetComponent<UIButton>();
        m_Cmp["EmojiInputMsgSendBtn"] = goList[14].GetComponent<UIButton>();
        m_Cmp["EmojiContent"] = goList[15];
        m_Cmp["root_bg"] = goList[16];

        m_Cmp["AudioCaptureTip"] = goList[18];
        m_Cmp["AudioCapture"] = goList[19];
        m_Cmp["MicBg"] = goList[20].GetComponent<UIImage>();

        m_Cmp["QuickInputArea"] = goList[21];
        m_Cmp["QuickInputBtnsContent"] = goList[22];
        m_Cmp["QuickInputBtnsScroll"] = goList[23];

        Tp<GameObject>.Get(m_Cmp["root_bg"]).SetActive(false);
        // Tab button i comes from goList[3 + i], e.g. Btn_Exp2 from goList[5].
        for (int i = 0; i < _EXPRESSION_GROUP_COUNT; i++)
        {
            m_Cmp[string.Format("Btn_Exp{0}", i)] = goList[3 + i].GetComponent<UIImage>();
        }

        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 100, OnTabClick);

        SetEvent(61, 300, OnInputFieldEndEdit);
        SetEvent(10, 301, OnInputBtnClick);

        SetEvent(10, 310, OnEmojiIconClick);
        SetEvent(10, 311, OnEmojiMsgSend);

        SetEvent(10, 1000, OnItemClick);

        SetEvent(10, 1100, OnQuickInputBtnClick);

        SetEvent(53, 200, OnItemUpdate);

        // goList[15] is the same object stored as EmojiContent, so the emoji area starts
        // collapsed.
        goList[15].SetActive(false);

        AddInputNameClickEvent();
    }

    /// <summary>
    /// Removes exactly the four listeners OnShow adds, so a hidden panel stops reacting and the
    /// next show does not register them twice.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetChatExpressionMenuInfo", GetChatExpressionMenuInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetChatFavoritesExpressionInfoByChatMsg", GetChatFavoritesExpressionInfoByChatMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetChatExpressionListByChatMsg", GetChatExpressionListByChatMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GamingPrivateChatChangeTarget", OnGamingPrivateChatChangeTarget); 
       }

    public override void OnShow()
    {
        base.OnShow();
        // Listeners are added before GetMenuInfo so a menu or list response triggered by it is
        // caught.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetChatExpressionMenuInfo", GetChatExpressionMenuInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetChatFavoritesExpressionInfoByChatMsg", GetChatFavoritesExpressionInfoByChatMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetChatExpressionListByChatMsg", GetChatExpressionListByChatMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GamingPrivateChatChangeTarget", OnGamingPrivateChatChangeTarget);
        GetMenuInfo();
        if (_isTextInputMode)
        {
            //获取焦点
            var inputField = m_Cmp["EmojiInputFiled"].Get<UIInputField>();
            inputField.ActivateInputField();
        }

        CheckInputEnable();
        CheckShowQuickInputBtns();
    }

    private void CheckInputEnable()
    {
        // Any seat other than -1 counts as a valid target.
        bool interactable = _chatSeatId == -1 ? false : true;
        m_Cmp["EmojiInputFiled"].Get<UIInputField>().interactable = interactable;
        m_Cmp["EmojiInputMsgSendBtn"].Get<UIButton>().interactable = interactable;
        m_Cmp["EmojiInputBtn"].Get<UIButton>().interactable = interactable;
    }

    /// <summary>
    /// Stores the server's tab menu and rebuilds the tabs for the current m_TableId.
    /// </summary>
    private void GetChatExpressionMenuInfo(object obj)
    {
        if (obj == null)
        {
            return;
        }

        _menuInfoData = obj as List<ChatExpressionMenuResponse>;

        SetTabInfo();
    }

    /// <summary>
    /// The list is cached under the response's tab even when another tab is showing, but the grid
    /// is refreshed only for the current tab. SetDataNum receives the item count and the first
    /// item's id as the current selection.
    /// </summary>
    private void GetChatFavoritesExpressionInfoByChatMsg(object obj)
    {
        ChatFavoritesExpressionData tempData = obj as ChatFavoritesExpressionData;
        if (tempData == null)
        {
            return;
        }
        _curExpressionDataListDict[tempData.tableId] = tempData.ChatFavoritesExpressionResponseV2s.ToGeneralExpressionDataList();
        if (tempData.tableId != m_TableId)
        {
            return;
        }

        List<GeneralExpressionData> curExpressionList;
        if (_curExpressionDataListDict.TryGetValue(m_TableId, out curExpressionList))
        {
            if (curExpressionList != null)
            {
                _curWrapContent.SetDataNum(curExpressionList.Count, curExpressionList[0].id, true, true);
            }
            else
            {
                _curWrapContent.SetDataNum(0, 0, true, true);
            }
        }
        else
        {
            _curWrapContent.SetDataNum(0, 0, true, true);
        }

    }

    /// <summary>
    /// Same flow as the favorites handler, for regular expression lists keyed by TableId.
    /// </summary>
    private void GetChatExpressionListByChatMsg(object obj)
    {
        ChatExpressionResponseData tempData = obj as ChatExpressionResponseData;
        if (tempData == null)
        {
            return;
        }
        _curExpressionDataListDict[tempData.TableId] = tempData.ChatExpressionResponses.ToGeneralExpressionDataList();

        if (tempData.TableId != m_TableId)
        {
            return;
        }

        List<GeneralExpressionData> curExpressionList;
        if (_curExpressionDataListDict.TryGetValue(m_TableId, out curExpressionList))
        {
            if (curExpressionList != null)
            {
                _curWrapContent.SetDataNum(curExpressionList.Count, curExpressionList[0].id, true, true);
            }
            else
            {
                _curWrapContent.SetDataNum(0, 0, true, true);
            }
        }
        else
        {
            _curWrapContent.SetDataNum(0, 0, true, true);
        }

    }

    /// <summary>
    /// 表情列表中item的更新，有wrapContent调用
    /// </summary>
    public void OnItemUpdate(int a, object b)
    {
        //第一个参数为Item的Id， 第二个参数为WrapContent的游戏物体，第三个参数为当前选中的Id
        var objs = b as object[];
        // objs holds the item index, the row Transform and the currently clicked index, in that
        // order.
        var index = (int)objs[0];
        Transform trs = (Transform)objs[1];
        var curClickedIndex = (int)objs[2];

        // Row views are cached in "bagTrs" by Transform, so recycled rows reuse their
        // WKGamingExpressionListItem instead of building a new one.
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }
        var itemDic = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], trs);
        if (itemDic == null)
        {
            itemDic = WKGamingExpressionListItem.Make(trs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], itemDic);
        }

        List<GeneralExpressionData> curExpressionList;
        if (_curExpressionDataListDict.TryGetValue(m_TableId, out curExpressionList))
        {
            GeneralExpressionData tempData = null;
            // An index past the end of the list leaves the row unchanged.
            if (curExpressionList != null && index < curExpressionList.Count)
            {
                tempData = curExpressionList[index];
            }

            if (tempData != null)
            {
                WKGamingExpressionListItem.SetItem(itemDic, tempData, index);
                if (curClickedIndex >= 0)
                {
                    // The highlight marks only the item whose id equals the first item's id,
                    // matching the selection passed to SetDataNum.
                    WKGamingExpressionListItem.SetCurrent(itemDic, tempData.id == curExpressionList[0].id);
                }
            }
        }
    }

    public void OnItemClick(int a, object b)
    {
        // b is the clicked item index. A negative index is ignored.
        var i = System.Convert.ToInt32(b);

        if (i < 0)
        {
            return;
        }

        int expressType = 0;
        if (TestOnlyEmoji)
        {
            expressType = ExpressionType.Emoji.GetHashCode();
        }
        else
        {
            expressType = _menuInfoData[m_TableId].type_id;
        }


        if (expressType == ExpressionType.Emoji.GetHashCode())
        {
            // EMOJI_STRS stores pairs, with even entries as the inserted text and odd entries as
            // the image, so item 2 appends entry 4. The caret then moves to the end.
            string str = EmojiHelper.EMOJI_STRS[i * 2];
            var inputField = m_Cmp["EmojiInputFiled"].Get<UIInputField>();
            inputField.text = inputField.text + str;
            inputField.caretPosition = inputField.text.Length;
        }
    }

    private void OnInputFieldEndEdit(int a, object b)
    {
        SendInputFieldTxt();
    }

    /// <summary>
    /// Whitespace-only text is cleared and not sent. With no target (-1), the text is still cleared
    /// even though nothing is sent.
    /// </summary>
    private void SendInputFieldTxt()
    {
        UIInputField EmojiInputField = m_Cmp["EmojiInputFiled"].Get<UIInputField>();
        string data = EmojiInputField.text;
        if (string.IsNullOrWhiteSpace(data))
        {
            EmojiInputField.text = string.Empty;
            return;
        }
        if (_chatSeatId != -1)
        {
            GamingChatMod.Inst.SendSimpleTextMsg(_chatSeatId, _selfSeatId, data);
        }

        EmojiInputField.text = string.Empty;
    }

    /// <summary>
    /// Toggles the emoji area, and root_bg follows its state. Opening also reports an input-area
    /// click. In both directions an open audio capture panel is closed and the mic icon reset.
    /// </summary>
    private void OnEmojiIconClick(int a, object b)
    {
        if (!TestCanOpenExpression)
        {
            return;
        }
        var obj = m_Cmp["EmojiContent"].Get<GameObject>();
        if (obj.activeSelf)
        {
            obj.SetActive(false);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GamingPrivateChatOpenExpressionArea", false);
            Tp<GameObject>.Get(m_Cmp["root_bg"]).SetActive(false);
        }
        else
        {
            obj.SetActive(true);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GamingPrivateChatClickInputArea", true);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GamingPrivateChatOpenExpressionArea", true);
            Tp<GameObject>.Get(m_Cmp["root_bg"]).SetActive(true);
        }

        if(Tp<GameObject>.Get(m_Cmp["AudioCapture"]).activeSelf)
        {
            Tp<GameObject>.Get(m_Cmp["AudioCapture"]).SetActive(false);
            Tp<UIImage>.Get(m_Cmp["MicBg"]).SetSprite("icon_msg_mic_wk");
        }
    }

    /// <summary>
    /// Focuses the field with the caret at the end and collapses the emoji area so the keyboard
    /// input has room.
    /// </summary>
    private void OnInputBtnClick(int a, object b)
    {
        var controlGo = m_Cmp["EmojiInputFiled"].Get<UIInputField>();
        controlGo.ActivateInputField();
        controlGo.caretPosition = controlGo.text.Length;
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GamingPrivateChatClickInputArea", true);
        Tp<GameObject>.Get(m_Cmp["EmojiContent"]).SetActive(false);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GamingPrivateChatOpenExpressionArea", false);
    }

    /// <summary>
    /// Same rules as SendInputFieldTxt, but it first reports an input-area click.
    /// </summary>
    private void OnEmojiMsgSend(int a, object b)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GamingPrivateChatClickInputArea", true);
        UIInputField EmojiInputField = m_Cmp["EmojiInputFiled"].Get<UIInputField>();
        string data = EmojiInputField.text;
        if (string.IsNullOrWhiteSpace(data))
        {
            EmojiInputField.text = string.Empty;
            return;
        }
        if(_chatSeatId != -1)
        {
            GamingChatMod.Inst.SendSimpleTextMsg(_chatSeatId, _selfSeatId, data);
        }

        EmojiInputField.text = string.Empty;
    }

    /// <summary>
    /// Acts only when the current tab is the emoji type. It builds and caches the local emoji list
    /// on first use. When no emoji strings exist, null is cached and the grid is set to zero items.
    /// </summary>
    private void RefreshEmojiList()
    {
        if (_menuInfoData[m_TableId].type_id != ExpressionType.Emoji.GetHashCode())
        {
            return;
        }
        List<GeneralExpressionData> curExpressionList;
        if (!_curExpressionDataListDict.TryGetValue(m_TableId, out curExpressionList))
        {
            curExpressionList = GetEmojiExpressionDataList();
            _curExpressionDataListDict[m_TableId] = curExpressionList;
        }

        List<GeneralExpressionData> curExpressionListTemp;
        if (_curExpressionDataListDict.TryGetValue(m_TableId, out curExpressionListTemp))
        {
            if (curExpressionListTemp != null)
            {
                _curWrapContent.SetDataNum(curExpressionListTemp.Count, curExpressionListTemp[0].id, true, true);
            }
            else
            {
                _curWrapContent.SetDataNum(0, 0, true, true);
            }
        }
        else
        {
            _curWrapContent.SetDataNum(0, 0, true, true);
        }
    }

    /// <summary>
    /// Favorites are requested with 1 and the tab index, other non-emoji types are requested by
    /// type id, and emoji needs no request because it is built locally. Responses return through
    /// the event handlers, tagged with the tab index.
    /// </summary>
    private void RequestExpressionData()
    {
        int expressType = _menuInfoData[m_TableId].type_id;
        if (expressType == ExpressionType.Favorites.GetHashCode())
        {
            // 获取用户常用表情
            RoomMod.Inst.RequestChatFavoritesExpressionByChatMsg(1, m_TableId);
        }
        else if (expressType != ExpressionType.Emoji.GetHashCode())
        {
            // 获取表情数据列表
            RoomMod.Inst.RequestChatExpressionListByChatMsg(expressType, m_TableId);
        }
    }

    private List<GeneralExpressionData> GetEmojiExpressionDataList()
    {
        // Pair count by integer division, e.g. 10 entries give 5 items with ids 0 to 4. A trailing
        // unpaired entry is ignored.
        var strLength = (EmojiHelper.EMOJI_STRS.Length / 2);
        if (strLength < 1)
        {
            return null;
        }
        if (_emojiExpressionDataList == null)
        {
            _emojiExpressionDataList = new List<GeneralExpressionData>();
        }

        // The list is rebuilt only when the pair count differs from the cached count.
        if (_emojiExpressionDataList.Count != strLength)
        {
            _emojiExpressionDataList.Clear();
            for (int i = 0; i < strLength; i++)
            {
                var temp = new GeneralExpressionData
                {
                    id = i,
                    img = EmojiHelper.EMOJI_STRS[i * 2 + 1],
                    expresson_type_id = ExpressionType.Emoji.GetHashCode(),
                    desc = EmojiHelper.EMOJI_STRS[i * 2]
                };
                _emojiExpressionDataList.Add(temp);
            }
        }
        return _emojiExpressionDataList;
    }

    /// <summary>
    /// 头部的按钮列表的点击回调
    /// </summary>
    private void OnTabClick(int a, object b)
    {
        var i = System.Convert.ToInt32(b);
        if (i == m_TableId)
        {
            return;
        }

        m_TableId = i;
        SetTabInfo();
    }

    private void SetCurWrapContent()
    {
        UIWrapContent expressionWrapContent = m_Cmp["List_Content"].Get<UIWrapContent>();
        
        // The grid's grandparent object is what gets shown or hidden, so the whole scroll area
        // toggles.
        var expressionParentGo = expressionWrapContent.transform.parent.parent.gameObject;
        UIWrapContent emojiWrapContent = m_Cmp["List_Content_Emoji"].Get<UIWrapContent>();
        var emojiParentGo = emojiWrapContent.transform.parent.parent.gameObject;

        var expressType = _menuInfoData[m_TableId].type_id;
        emojiParentGo.SetActive(expressType == ExpressionType.Emoji.GetHashCode());
        expressionParentGo.SetActive((expressType != ExpressionType.Emoji.GetHashCode()));

        if (expressType == ExpressionType.Emoji.GetHashCode())
        {
            _curWrapContent = emojiWrapContent;
        }
        else
        {
            _curWrapContent = expressionWrapContent;
        }

        // Emptying the grid here clears the previous tab's items until the new data arrives.
        _curWrapContent.SetDataNum(0, 0, true, true);
    }

    /// <summary>
    /// The grid is chosen first because the later request responses and RefreshEmojiList both write
    /// into _curWrapContent.
    /// </summary>
    private void SetTabInfo()
    {
        SetCurWrapContent();

        if (_menuInfoData != null)
        {
            // Tabs past the menu count are hidden. The selected tab loads select_img and the
            // others load img.
            for (int i = 0; i < 7; i++)
            {
                if (i >= _menuInfoData.Count)
                {
                    m_Cmp[string.Format("Btn_Exp{0}", i)].Get<UIImage>().gameObject.SetActive(false);
                }
                else
                {
                    var tempData = _menuInfoData[i];
                    HttpLoad.inst.LoadImage(m_TableId == i ? tempData.select_img : tempData.img, m_Cmp[string.Format("Btn_Exp{0}", i)].Get<UIImage>());
                }
            }
        }

        RequestExpressionData();
        RefreshEmojiList();

    }

    /// <summary>
    /// Only collapses the emoji and audio areas; the panel itself stays open.
    /// </summary>
    private void OnCloseButtonClick(int a, object b)
    {
        Tp<GameObject>.Get(m_Cmp["EmojiContent"]).SetActive(false);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GamingPrivateChatOpenExpressionArea", false);
        Tp<GameObject>.Get(m_Cmp["root_bg"]).SetActive(false);

        if (Tp<GameObject>.Get(m_Cmp["AudioCapture"]).activeSelf)
        {
            Tp<GameObject>.Get(m_Cmp["AudioCapture"]).SetActive(false);
            Tp<UIImage>.Get(m_Cmp["MicBg"]).SetSprite("icon_msg_mic_wk");
        }
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }

    private void GetMenuInfo()
    {
        if (TestOnlyEmoji)
        {
            // Emoji-only mode always starts on tab 0, the key its emoji list is cached under.
            m_TableId = 0;
            SetTabInfoForOnlyEmoji();
        }
        else
        {
            // The menu arrives later through GetChatExpressionMenuInfo.
            RoomMod.Inst.RequestChatExpressionMenuInfoByChatMsg();
        }
    }

    /// <summary>
    /// Linear search of the current tab's list, returning null when no id matches. The dictionary
    /// indexer throws if the tab has no entry.
    /// </summary>
    private string GetCurExpressionImgUrl(int id)
    {
        foreach (var item in _curExpressionDataListDict[m_TableId])
        {
            if (item.id == id)
                return item.img;
        }
        return null;
    }

    private void OnGamingPrivateChatChangeTarget(object obj)
    {
        // objs holds the new user id and the new chat seat, in that order.
        object[] objs = obj as object[];
        string newUid = (string)objs[0];
        int newChatSeatId = (int)objs[1];
        Debugger.LogError("OnGamingPrivateChatChangeTarget,curUId:" + _toUid + " newUId:" + newUid);
        // The UI is reset before the target changes, so text typed for the old target is
        // discarded. Input enablement and the quick buttons are then re-evaluated for the new
        // seat.
        ResetUI();
        _toUid = newUid;
        _chatSeatId = newChatSeatId;
        CheckInputEnable();
        CheckShowQuickInputBtns();
    }

    /// <summary>
    /// Collapses the emoji and audio areas and empties the text field.
    /// </summary>
    private void ResetUI()
    {
        Tp<GameObject>.Get(m_Cmp["EmojiContent"]).SetActive(false);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GamingPrivateChatOpenExpressionArea", false);
        Tp<GameObject>.Get(m_Cmp["root_bg"]).SetActive(false);

        if (Tp<GameObject>.Get(m_Cmp["AudioCapture"]).activeSelf)
        {
            Tp<GameObject>.Get(m_Cmp["AudioCapture"]).SetActive(false);
            Tp<UIImage>.Get(m_Cmp["MicBg"]).SetSprite("icon_msg_mic_wk");
        }

        UIInputField EmojiInputField = m_Cmp["EmojiInputFiled"].Get<UIInputField>();
        if (!string.IsNullOrEmpty(EmojiInputField.text))
        {
            EmojiInputField.text = string.Empty;
        }
    }

    #region 只有表情
    /// <summary>
    /// Shows only the emoji grid and hides all seven tab buttons.
    /// </summary>
    private void SetTabInfoForOnlyEmoji()
    {
        UIWrapContent expressionWrapContent = m_Cmp["List_Content"].Get<UIWrapContent>();
        GameObject expressionParentGo = expressionWrapContent.transform.parent.parent.gameObject;
        UIWrapContent emojiWrapContent = m_Cmp["List_Content_Emoji"].Get<UIWrapContent>();
        var emojiParentGo = emojiWrapContent.transform.parent.parent.gameObject;

        emojiParentGo.SetActive(true);
        expressionParentGo.SetActive(false);

        _curWrapContent = emojiWrapContent;
        _curWrapContent.SetDataNum(0, 0, true, true);

        for (int i = 0; i < 7; i++)
        {
            m_Cmp[string.Format("Btn_Exp{0}", i)].Get<UIImage>().gameObject.SetActive(false);
        }

        RefreshEmojiListForOnlyEmoji();
    }

    /// <summary>
    /// Same as RefreshEmojiList without the tab-type check.
    /// </summary>
    private void RefreshEmojiListForOnlyEmoji()
    {
        List<GeneralExpressionData> curExpressionList;
        if (!_curExpressionDataListDict.TryGetValue(m_TableId, out curExpressionList))
        {
            curExpressionList = GetEmojiExpressionDataList();
            _curExpressionDataListDict[m_TableId] = curExpressionList;
        }

        List<GeneralExpressionData> curExpressionListTemp;
        if (_curExpressionDataListDict.TryGetValue(m_TableId, out curExpressionListTemp))
        {
            if (curExpressionListTemp != null)
            {
                _curWrapContent.SetDataNum(curExpressionListTemp.Count, curExpressionListTemp[0].id, true, true);
            }
            else
            {
                _curWrapContent.SetDataNum(0, 0, true, true);
            }
        }
        else
        {
            _curWrapContent.SetDataNum(0, 0, true, true);
        }
    }

    #endregion
    #region quick input

    /// <summary>
    /// Minimum gap between two clicks on the same quick button, in TimerManager.ServerTime units.
    /// </summary>
    private const int QuickInputMinDeltaTime = 1000;

    public void OnQuickInputBtnClick(int a, object b)
    {
        // b is the button's value, set in CheckShowQuickInputBtns to the phrase index.
        var i = System.Convert.ToInt32(b);

        if (i < 0)
        {
            return;
        }

        long currentTick = TimerManager.ServerTime;
        long lastClickTimeTick;
        if (_lastQuickInputClickDict.TryGetValue(i,out lastClickTimeTick))
        {
            // A stored time of 0 counts as never clicked. Example: last 5000 and now 5600 gives
            // 600, which is below 1000, so the click is ignored; at 6000 it goes through.
            if(lastClickTimeTick != 0 && (currentTick - lastClickTimeTick) < QuickInputMinDeltaTime)
            {
                Debugger.Log("quick input too often");
                return;
            }
        }

        // The time is recorded before sending, so even a send skipped for a missing target starts
        // the throttle.
        _lastQuickInputClickDict[i] = currentTick;
        string str = useBtnStrs[i];

        var inputField = m_Cmp["EmojiInputFiled"].Get<UIInputField>();
        inputField.text = str;
        inputField.caretPosition = inputField.text.Length;
        // The phrase replaces the field's text and is sent through the normal path, which clears
        // the field afterwards.
        SendInputFieldTxt();
    }

    public void CheckShowQuickInputBtns()
    {
        // Click times are cleared because button indexes may now refer to a different phrase list.
        _lastQuickInputClickDict.Clear();
        var quickInputArea = m_Cmp["QuickInputArea"].Get<GameObject>();
        quickInputArea.SetActive(true);
        var quickInputBtnsContent = m_Cmp["QuickInputBtnsContent"].Get<GameObject>();
        var scrView = m_Cmp["QuickInputBtnsScroll"].Get<GameObject>().GetComponent<UIScrollView>();
        scrView.StopMovement();
        scrView.horizontalNormalizedPosition = 0;
        // The first related object of the content is the template cloned for each button.
        GameObject mItem = quickInputBtnsContent.GetComponent<UIItem>().relatedGameObject[0];

        //清除之前的按钮
        for (int i = 0; i < btnList.Count; i++)
        {
            // DestroyImmediate removes the old buttons now, so the layout rebuild below does not
            // count them.
            GameObject.DestroyImmediate(btnList[i]);
        }
        btnList.Clear();

        useBtnStrs = normalBtnStrs;
        // Seat 999 switches to the NPC phrase list.
        if (_chatSeatId == 999)
        {
            useBtnStrs = npcBtnStrs;
        }

        if (mItem != null)
        {
            for (int i = 0; i < useBtnStrs.Count; i++)
            {
                GameObject go = GameObject.Instantiate(mItem);
                go.transform.parent = quickInputBtnsContent.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                UIItem itemcmp = go.GetComponent<UIItem>();
                // The button value is the phrase index that OnQuickInputBtnClick reads back.
                itemcmp.relatedGameObject[0].GetComponent<UIButton>().value = i;
                itemcmp.relatedGameObject[1].GetComponent<UIText>().text = useBtnStrs[i];
                btnList.Add(go);
            }
        }
        // Forces the layout to recompute immediately so the scroll content size matches the new
        // buttons.
        LayoutRebuilder.ForceRebuildLayoutImmediate(quickInputBtnsContent.transform.rectTransform());
    }

    #endregion
}
