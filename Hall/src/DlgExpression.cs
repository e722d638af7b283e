/*
 * Drives a chat expression panel: a row of up to seven category tabs built from a menu list, a
 * recycled grid that shows the selected category's items, and a text field that can collect emoji
 * or send plain text. Open reads the mode flags from its parameter array and pushes the dialog
 * name on the shared UI name stack. OnInit binds components and events and slides the Center panel
 * in, and OnShow subscribes to the event manager and asks for the menu. The menu reply reaches
 * RefreshExpressionMenu, which calls SetTabInfo; that picks the active grid, loads the tab images
 * and calls RefrenshList to fill _curExpressionDataListDict, and the grid then pulls its rows
 * through OnItemUpdate. Item clicks either append emoji text or send an image message, other
 * buttons hand off to native picture, camera or keyboard, and every exit path pops this dialog's
 * name from the stack.
 */
using IxsaRa;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Selrevio;
using DG.Tweening;
using GameCode.Scripts.Manager;

/// <summary>
/// 表情栏
/// </summary>
public class DlgExpression : DlgBase
{
    /// <summary>
    /// The numeric values are compared, through GetHashCode, with type_id from the menu data, so
    /// the numbers matter and the declaration order does not.
    /// </summary>
    public enum ExpressionType
    {
        GifGirl = 2,        //gif女生表情
        Favorites = 4,      //用户收藏的表情
        GifCat = 1,         //gif萌宠表情
        Emoji = 3,          //emoji表情
    }


    /// <summary>
    /// A single static instance, so fields such as the cached expression lists persist between
    /// openings of the panel.
    /// </summary>
    public static DlgExpression _ins = new DlgExpression();

    private GameObject notifyIcon;
    /// <summary>
    /// Set by Open: it is true unless a second parameter says otherwise, and OnShow applies it to
    /// notifyIcon.
    /// </summary>
    private bool shownotifyIcon;

    private Transform Center;
    /// <summary>
    /// The selected tab index. It indexes _menuInfoData and the Btn_Exp buttons and is the key in
    /// _curExpressionDataListDict; it is not a type id.
    /// </summary>
    private int m_TableId;
    /// <summary>
    /// Y target for the slide-in in expression mode; m_StartY2 below is the target in text input
    /// mode.
    /// </summary>
    private float m_StartY;
    private float m_StartY2;
    private bool _isTextInputMode;//是否为文本输入模式
    private int m_SelectExpressionId;
    private List<ChatExpressionMenuResponse> _menuInfoData;
    /// <summary>
    /// Keyed by tab index. For the favorites tab, the list starts with the add-picture placeholder
    /// inserted by GetChatFavoritesExpressionInfo.
    /// </summary>
    private Dictionary<int, List<GeneralExpressionData>> _curExpressionDataListDict;//各分类表情数据列表字典
    /// <summary>
    /// Matches the seven Btn_Exp components bound in OnInit; SetTabInfo hides any button past the
    /// menu count.
    /// </summary>
    private const int _EXPRESSION_GROUP_COUNT = 7;
    /// <summary>
    /// Center starts at this Y before sliding in and moves back to it in CloseDlg.
    /// </summary>
    private float m_EndY = -20f;

    //Emoji表情数据
    private List<GeneralExpressionData> _emojiExpressionDataList;
    /// <summary>
    /// Emptied whenever text is sent through SendInputFieldTxt or when editing ends.
    /// </summary>
    private string _cacheSendMsgTxt = "";//发送信息框缓存文本

    /// <summary>
    /// Whichever of the two wrap contents SetCurWrapContent made visible; RefrenshList and the
    /// favorites callback push their item counts into it.
    /// </summary>
    private UIWrapContent _curWrapContent;

    public override void Open(Action closeF, Transform trs, object param)
    {
        //str[0]  是否为文本输入模式
        object[] strs = param as object[];
        // Parameter layout: null or empty gives expression mode with the icon shown; one element
        // sets the mode from [0]; two or more also take the icon flag from [1]. The elements must
        // be boxed bools, or the casts throw. Example: new object[]{ true } gives text input mode
        // with the icon shown.
        if (strs == null || strs.Length == 0)
        {
            _isTextInputMode = false;
            shownotifyIcon = true;
        }
        else if (strs.Length == 1)
        {
            _isTextInputMode = (bool)strs[0];
            shownotifyIcon = true;
        }
        else if (strs.Length >= 2)
        {
            _isTextInputMode = (bool)strs[0];
            shownotifyIcon = (bool)strs[1];
        }

        // Created only once, because the static instance keeps it, so category lists loaded
        // earlier survive a reopen.
        if(this._curExpressionDataListDict == null)
        {
            this._curExpressionDataListDict = new Dictionary<int, List<GeneralExpressionData>>();
        }

        base.LoadPrefab("DlgExpression", closeF, trs, "");
        // The pushed name lets NativeBackBtnEvent, PopUIName and CloseDlg check whether this
        // dialog is on top.
        DlgBase.UINameStack.Push(this.mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
        // -1 marks that no expression is selected.
        this.m_SelectExpressionId = -1;
    }

    /// <summary>
    /// 添加输入框点击事件
    /// </summary>
    private void AddInputNameClickEvent()
    {
        // Each call adds one more PointerClick entry to the input field's EventTrigger; OnInit is
        // the only caller.
        UIInputField inputField = m_Cmp["EmojiInputFiled"] as UIInputField;
        GameObject inputFieldGameObj = inputField.gameObject;
        EventTrigger eventTrigger = inputFieldGameObj.GetOrAddComponent<EventTrigger>();
        UnityEngine.Events.UnityAction<BaseEventData> eventAction = new UnityEngine.Events.UnityAction<BaseEventData>(this.OnInputFieldClicked);
        EventTrigger.Entry entry = new EventTrigger.Entry() { eventID = EventTriggerType.PointerClick };
        entry.callback.AddListener(eventAction);
        eventTrigger.triggers.Add(entry);
    }

    private void OnInputFieldClicked( BaseEventData data )
    {
        
    }

    public override void OnInit(GameObject Go) // 组件初始化，只执行一次
    {
        GameObject[] relatedGameObjects = m_Dlg.relatedGameObject;

        // Components are stored in m_Cmp under string keys and cast back with "as" elsewhere, so a
        // key or type mismatch yields null at the point of use.
        m_Cmp["List_Content"] = relatedGameObjects[(int)Compent_Index.Index_List_Content].GetComponent<UIWrapContent>();
        m_Cmp["List_Content_Emoji"] = relatedGameObjects[(int)Compent_Index.Index_List_Content_Emoji].GetComponent<UIWrapContent>();
        m_Cmp["List_ToggleGroup"]  = relatedGameObjects[(int)Compent_Index.Index_List_Content].GetComponent<ToggleGroup>();
        Center = relatedGameObjects[(int)Compent_Index.Index_Center].transform;
        m_Cmp["UIPanel_Chat"] = relatedGameObjects[(int)Compent_Index.Index_UIPanel_Chat];

        m_Cmp["EmojiInputFiled"] = relatedGameObjects[(int)Compent_Index.Index_EmojiInputFiled].GetComponent<UIInputField>();
        m_Cmp["EmojiInputUIText"] = relatedGameObjects[(int)Compent_Index.Index_EmojiInputUIText].GetComponent<UIText>();
        m_Cmp["EmojiInputPlaceholderUIText"] = relatedGameObjects[(int)Compent_Index.Index_EmojiInputPlaceholderUIText].GetComponent<UIText>();
        m_Cmp["EmojiInputBtn"] = relatedGameObjects[(int)Compent_Index.Index_EmojiInputBtn].GetComponent<UIButton>();
        m_Cmp["EmojiInputMsgSendBtn"] = relatedGameObjects[(int)Compent_Index.Index_EmojiInputMsgSendBtn].GetComponent<UIButton>();

        m_Cmp["EmojiContent"] = relatedGameObjects[(int)Compent_Index.Index_EmojiContent];
        notifyIcon = relatedGameObjects[(int)Compent_Index.Index_NotifyIcon];

        // Btn_Exp0 sits at index 3, and the next six indices hold the other tab buttons, so i maps
        // Btn_Exp{i} to relatedGameObject[3 + i].
        for(int i=0;i < 7;i++)
        {
            m_Cmp[string.Format("Btn_Exp{0}", i)] = relatedGameObjects[(int)Compent_Index.Index_Btn_Exp0 + i].GetComponent<UIImage>();
        }

        // Event ids come from Event_Index. The item click handler receives the expression id as
        // its param, and the tab click handler receives the tab index.
        base.SetEvent((int)SK_UIEventType.UI_EVENT_CLICK, (int)Event_Index.Index_Close, OnCloseButtonClick);
        base.SetEvent((int)SK_UIEventType.UI_EVENT_CLICK, (int)Event_Index.Index_Tab, OnTabClick);
        base.SetEvent((int)SK_UIEventType.UI_ITEM_UPDATE, (int)Event_Index.Index_Item_Update, OnItemUpdate);
        base.SetEvent((int)SK_UIEventType.UI_EVENT_CLICK, (int)Event_Index.Index_Item_Click, OnItemClick);

        //表情输入
        base.SetEvent((int)IxsaRa.SK_UIEventType.UI_EVENT_INPUTFIELD_SELECT, (int)Event_Index.Index_EmojiInput, OnInputBtnClick);
        base.SetEvent((int)IxsaRa.SK_UIEventType.UI_EVENT_INPUTFIELD_ENDEDIT, (int)Event_Index.Index_EmojiInput, OnInputFieldEndEdit);
        base.SetEvent((int)IxsaRa.SK_UIEventType.UI_EVENT_INPUTFIELD_SUBMIT, (int)Event_Index.Index_EmojiInput, OnInputFieldSubmit);
        base.SetEvent((int)SK_UIEventType.UI_EVENT_CLICK, (int)Event_Index.ReDisplayKeyboard, OnCallKeyboardBtnClick);
        base.SetEvent((int)SK_UIEventType.UI_EVENT_CLICK, (int)Event_Index.Index_EmojiMsgSend, OnEmojiMsgSend);
        base.SetEvent((int)SK_UIEventType.UI_EVENT_CLICK, (int)Event_Index.Index_TakePhoto, OnTakePhotoBtnClick);

        // Open sets _isTextInputMode before LoadPrefab, so the mode is already known here. Text
        // mode hides the emoji content and slides Center to m_StartY2; expression mode shows it
        // and slides to m_StartY, both over 0.25 s with an InBack ease.
        if (this._isTextInputMode)//若为文本输入模式
        {
            relatedGameObjects[(int)Compent_Index.Index_EmojiContent].SetActive(false);

            this.Center.localPosition = new Vector3(0, this.m_EndY);
            this.Center.DOLocalMoveY(this.m_StartY2, 0.25f).SetEase(Ease.InBack);
        }
        else//为表情显示模式
        {
            relatedGameObjects[(int)Compent_Index.Index_EmojiContent].SetActive(true);

            this.Center.localPosition = new Vector3(0, this.m_EndY);
            this.Center.DOLocalMoveY(this.m_StartY, 0.25f).SetEase(Ease.InBack);
        }

        UIInputField inputField = m_Cmp["EmojiInputFiled"] as UIInputField;
        inputField.onlyDispatchEvent = true;
        AddInputNameClickEvent();
    }

    private void SetNotifyIconActive(bool active)
    {
        // The null-conditional does nothing if notifyIcon has not been bound yet.
        notifyIcon?.SetActive(active);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removes the same three handlers that OnShow adds, so each show registers each handler
        // once.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetChatFavoritesExpressionInfo", new EventFunction(this.GetChatFavoritesExpressionInfo));
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_NotifyGetFavoriteExpression", new EventFunction(this.NotifyGetFavoriteExpression));
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshExpressionMenu", new EventFunction(this.RefreshExpressionMenu));
    }

    public override void OnShow()
    {
        base.OnShow();
        this.SetNotifyIconActive(shownotifyIcon);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetChatFavoritesExpressionInfo", new EventFunction(this.GetChatFavoritesExpressionInfo));
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_NotifyGetFavoriteExpression", new EventFunction(this.NotifyGetFavoriteExpression));
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshExpressionMenu", new EventFunction(this.RefreshExpressionMenu));

        // The reply comes back through the UI_RefreshExpressionMenu handler registered just above,
        // so this call must stay after the AddEvent calls.
        this.GetMenuInfo();

        if (this._isTextInputMode)//若为文本输入模式
        {
            UIInputField inputField = m_Cmp["EmojiInputFiled"] as UIInputField;
            // In text mode the native input is opened straight away.
            inputField.ActivateInputFieldNative();
        }
    }

    public void OnItemUpdate(int TableID, object param)
    {
        object[] paramst = param as object[];

        // Param layout: [0] data index, [1] row transform, [2] a flag that must be >= 0 for the
        // current-row mark to be set. Each row's built view is cached in bagTrs by transform, so
        // recycled rows are not rebuilt.
        int wrapIdx = (int)paramst[0];
        Transform childTrans = (Transform)paramst[1];
        int showflag = (int)paramst[2];
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }
        Dictionary<string, object> Trsobjsdit = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], childTrans);
        if (null == Trsobjsdit)
        {
            Trsobjsdit = ExpressionListItem.Make(childTrans);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], Trsobjsdit);
        }

        GeneralExpressionData expressionData = null;
        // If the tab has no list yet, or the index is past the end of the list, the row is left as
        // it is.
        if (this._curExpressionDataListDict.TryGetValue(this.m_TableId, out List<GeneralExpressionData> dataList))
        {
            if (null != dataList && wrapIdx < dataList.Count)
            {
                expressionData = dataList[wrapIdx];
            }
            if (null != expressionData)
            {
                ExpressionListItem.SetItem(Trsobjsdit, expressionData, wrapIdx);
                if (showflag >= 0)
                {
                    // Marks only the row whose id equals the first item's id. Example: a favorites
                    // list [placeholder, 15, 22] marks only row 0, the add-picture tile.
                    ExpressionListItem.SetCurrent(Trsobjsdit, expressionData.id == dataList[0].id);
                }
            }
        }
    }

    /// <summary>
    /// 点击表情
    /// </summary>
    /// <param name="tableID"></param>
    /// <param name="param"></param>
    public void OnItemClick(int tableID, object param)
    {
        // The add-picture id is negative, so it has to be checked before the negative-id return
        // below, which would otherwise swallow it.
        int selectExpressionID = System.Convert.ToInt32(param);
        if(selectExpressionID == DlgExpression.AddPicToFavoriteID)
        {
            Debugger.Log("OnItemClick:"+selectExpressionID.ToString());
            //调用Native选取图片
            TW_RoomMod.Inst.ChoosePictureFromNative();
            return;
        }
        if (selectExpressionID < 0)
        {
            return;
        }
        int typeid = this._menuInfoData[this.m_TableId].type_id;
        if(typeid == ExpressionType.Emoji.GetHashCode())
        {
            // An emoji id is its pair position i, so EMOJI_STRS[i * 2] is the same text
            // GetEmojiExpressionDataList stores as desc. Example: id 3 reads entry 6. The caret
            // then moves to the end of the text.
            string emojiStr = EmojiHelper.EMOJI_STRS[selectExpressionID * 2];
            UIInputField inputField = m_Cmp["EmojiInputFiled"] as UIInputField;

            inputField.text = inputField.text + emojiStr;
            inputField.caretPosition = inputField.text.Length;
        }
        else//表情发送
        {
            // Looks the id up in the current tab's list to get the image url and ratio.
            GeneralExpressionData expressionData = GetCurExpressionImgUrl(selectExpressionID);

            Debugger.Log("DlgExpression OnItemClick:" + selectExpressionID.ToString());

            //设置当前玩家表情动作
            if(typeid == ExpressionType.GifGirl.GetHashCode())
            {
                if (TW_PlayerMod.Inst.JudgeSelfOnWheat())
                {
                    var roomMod = TW_RoomMod.Inst;
                    roomMod.PlayFaceAfterSend(selectExpressionID, 2);
                }
                else
                {
                    TW_RoomMod.Inst.SendChatImageMsg(2, expressionData.img, expressionData.img, expressionData.ratio, false);
                }
            }
            else
            {
                TW_RoomMod.Inst.SendChatImageMsg(2, expressionData.img, expressionData.img, expressionData.ratio, false);
            }

            // Sending an image closes the panel, while emoji picks leave it open for more typing.
            this.CloseDlg();
        }
    }

    /// <summary>
    /// 输入框提交
    /// </summary>
    /// <param name="tableID"></param>
    /// <param name="param"></param>
    private void OnInputFieldSubmit(int tableID, object param)
    {
        this.SendInputFieldTxt();
    }

    /// <summary>
    /// Leaving the field discards any typed text and closes the panel.
    /// </summary>
    private void OnInputFieldEndEdit(int tableID, object param)
    {
        UIInputField inputField = m_Cmp["EmojiInputFiled"] as UIInputField;
        inputField.text = string.Empty;
        this._cacheSendMsgTxt = string.Empty;
        this.CloseDlg();
    }

    /// <summary>
    /// Empty text does nothing and keeps the panel open.
    /// </summary>
    private void SendInputFieldTxt()
    {
        UIInputField inputField = m_Cmp["EmojiInputFiled"] as UIInputField;
        string msgTxt = inputField.text;
        if (string.IsNullOrEmpty(msgTxt))
        {
            return;
        }
        TW_RoomMod.Inst.SendChatTextMsg(msgTxt);
        inputField.text = string.Empty;
        this._cacheSendMsgTxt = string.Empty;
        this.CloseDlg();
    }

    /// <summary>
    /// Toggles the emoji content, asks the native side for its keyboard, then closes at once
    /// without the slide-out used by CloseDlg.
    /// </summary>
    private void OnInputBtnClick(int tableID, object param)
    {
        GameObject emojiContentGameObj = m_Cmp["EmojiContent"] as GameObject; 
        if(emojiContentGameObj.activeSelf)
        {
            emojiContentGameObj.SetActive(false);
        }
        else
        {
            emojiContentGameObj.SetActive(true);
        }
        Debugger.Log("OnInputBtnClick");
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PullUpNativeKeyBoard", "");
        this.Close();
        this.PopUIName();
    }

    /// <summary>
    /// 表情消息发送
    /// </summary>
    /// <param name="tableID"></param>
    /// <param name="param"></param>
    private void OnEmojiMsgSend(int tableID, object param)
    {
        // Works like SendInputFieldTxt, but leaves _cacheSendMsgTxt untouched.
        UIInputField inputField = m_Cmp["EmojiInputFiled"] as UIInputField;
        string msgTxt = inputField.text;
        if(string.IsNullOrEmpty(msgTxt))
        {
            return;
        }
        TW_RoomMod.Inst.SendChatTextMsg(msgTxt);
        inputField.text = "";
        this.CloseDlg();
    }

    /// <summary>
    /// 点击拍照按钮
    /// </summary>
    /// <param name="tableID"></param>
    /// <param name="param"></param>
    private void OnTakePhotoBtnClick(int tableID, object param)
    {
        // Hands off to the native camera and closes without animation.
        TW_RoomMod.Inst.TakePhotoFromNative();
        this.Close();
        this.PopUIName();
    }

    /// <summary>
    /// 唤醒原生键盘
    /// </summary>
    /// <param name="tableID"></param>
    /// <param name="param"></param>
    private void OnCallKeyboardBtnClick(int tableID, object param)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PullUpNativeKeyBoard", "");
        this.Close();
        this.PopUIName();
    }

    private void PopUIName()
    {
        // Pops only when this dialog's name is on top, so a dialog opened above it keeps its
        // entry. TopUIName is not changed when the stack becomes empty.
        if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == this.mz_Name)
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count > 0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }
        }
    }

    //请求表情列表数据
    private void RefrenshList()
    {
        // Three paths. Favorites requests page 1 for this tab, and the grid fills later in
        // GetChatFavoritesExpressionInfo. Emoji builds its list once per tab. Other types get a
        // list back from RequestChatExpressionList; a null or empty result keeps any list already
        // stored for the tab.
        int typeid = this._menuInfoData[this.m_TableId].type_id;
        if(typeid == ExpressionType.Favorites.GetHashCode())
        {
            //请求并刷新我收藏的表情
            TW_RoomMod.Inst.RequestChatFavoritesExpression(1, this.m_TableId);
        }
        else
        {
            if (typeid == ExpressionType.Emoji.GetHashCode())
            {
                if(!this._curExpressionDataListDict.TryGetValue(this.m_TableId,out List<GeneralExpressionData> generalExpressionDatas))
                {
                    generalExpressionDatas = GetEmojiExpressionDataList();
                    this._curExpressionDataListDict[this.m_TableId] = generalExpressionDatas;
                }
            }
            else
            {
                List<ChatExpressionResponse> expressionList = TW_RoomMod.Inst.RequestChatExpressionList(typeid);
                if (null != expressionList && expressionList.Count > 0)
                {
                    this._curExpressionDataListDict[this.m_TableId] = expressionList.ToGeneralExpressionDataList(); 
                }
            }
            //请求并刷新右表对应的表情
            if (this._curExpressionDataListDict.TryGetValue(this.m_TableId, out List<GeneralExpressionData> dataList))
            {
                if(null != dataList)
                {
                    // The grid gets the item count and the first item's id. A null list, such as
                    // the one stored when there are no emoji, shows an empty grid.
                    this._curWrapContent.SetDataNum(dataList.Count, dataList[0].id, true, true);
                }
                else
                {
                    this._curWrapContent.SetDataNum(0, 0, true, true);
                }
                
            }
            else
            {
                this._curWrapContent.SetDataNum(0, 0, true, true);
            }
        }
    }

    /// <summary>
    /// 处理收藏的表情回调
    /// </summary>
    /// <param name="obj"></param>
    private void GetChatFavoritesExpressionInfo(object obj)
    {
        // Any other payload type casts to null and is ignored.
        ChatFavoritesExpressionData chatFavoriteData = obj as ChatFavoritesExpressionData;

        if (chatFavoriteData == null)
        {
            return;
        }
        // A placeholder with AddPicToFavoriteID goes at the front, so the first cell is the add
        // tile, which OnItemClick routes to the native picture picker. Example: two favorites give
        // three cells.
        var adddata = new ChatFavoritesExpressionResponseV2()
        {
            id = DlgExpression.AddPicToFavoriteID,
        };
        var datas = chatFavoriteData.ChatFavoritesExpressionResponseV2s.ToGeneralExpressionDataList();
        datas.Insert(0, adddata);
        // Stored under the reply's tab even if the user has switched tabs; the grid is refreshed
        // only when that tab is still selected.
        this._curExpressionDataListDict[chatFavoriteData.tableId] = datas;
        if (chatFavoriteData.tableId != this.m_TableId)
        {
            return;
        }

        if (this._curExpressionDataListDict.TryGetValue(this.m_TableId, out List<GeneralExpressionData> dataList))
        {
            if (null != dataList)
            {
                this._curWrapContent.SetDataNum(dataList.Count, dataList[0].id, true, true);
            }
            else
            {
                this._curWrapContent.SetDataNum(0, 0, true, true);
            }
        }
        else
        {
            this._curWrapContent.SetDataNum(0, 0, true, true);
        }
    }

    private void NotifyGetFavoriteExpression(object obj)
    {
        // Any favorites change re-requests the first page for the favorites tab.
        // GetChatFavoritesExpressionInfo updates the visible list only if the reply's tab is still
        // selected.
        int favIdx = this._menuInfoData == null ? -1 : this._menuInfoData.FindIndex(m => m.type_id == ExpressionType.Favorites.GetHashCode());
        // Passes the tab index, because favorites replies are stored and matched by tab index.
        if (favIdx < 0)
        {
            return;
        }
        TW_RoomMod.Inst.RequestChatFavoritesExpression(1, favIdx);
    }

    /// <summary>
    /// 刷新表情菜单栏
    /// </summary>
    /// <param name="obj"></param>
    private void RefreshExpressionMenu(object obj)
    {
        if (obj == null)
        {
            return;
        }
        // A payload that is not a menu list becomes null, and the tabs are then not rebuilt.
        this._menuInfoData = obj as List<ChatExpressionMenuResponse>;

        if (null != this._menuInfoData)
        {
            this.SetTabInfo();
        }
    }

    private List<GeneralExpressionData> GetEmojiExpressionDataList()
    {
        // EMOJI_STRS is read as pairs, with the text at even positions and the image at odd ones.
        // Integer division drops an unpaired last entry; for example, 11 entries give 5 emoji.
        int totalEmojiNum = EmojiHelper.EMOJI_STRS.Length / 2;//emoji数量

        if (totalEmojiNum < 1)
        {
            return null;
        }

        if (this._emojiExpressionDataList == null)
        {
            _emojiExpressionDataList = new List<GeneralExpressionData>();
        }

        // The same list instance is returned each time, so every dictionary entry that holds it
        // sees the rebuilt contents.
        if (this._emojiExpressionDataList.Count != totalEmojiNum)
        {
            this._emojiExpressionDataList.Clear();

            for (int i = 0; i < totalEmojiNum; i++)
            {
                GeneralExpressionData emojiData = new GeneralExpressionData
                {
                    id = i,
                    img = EmojiHelper.EMOJI_STRS[i * 2 + 1],
                    expresson_type_id = ExpressionType.Emoji.GetHashCode(),
                    desc = EmojiHelper.EMOJI_STRS[i * 2],
                };
                this._emojiExpressionDataList.Add(emojiData);
            }
        }
        return this._emojiExpressionDataList;
    }

    private void OnTabClick(int TableID, object param)
    {
        int tableIdx = System.Convert.ToInt32(param);
        // Clicking the tab that is already selected does nothing.
        if (tableIdx == this.m_TableId)
        {
            return;
        }
        this.m_TableId = tableIdx;
        this.SetTabInfo();
    }

    private void SetCurWrapContent()
    {
        // Both grids are configured on each tab change: images use 5 columns of 108 px cells, and
        // emoji use 7 columns of 60 px cells with wider row spacing. Visibility is switched on
        // each grid's grandparent.
        UIWrapContent originWrapContent = m_Cmp["List_Content"] as UIWrapContent;
        GridLayoutGroup originGridLayoutGroup = ((Component)originWrapContent.transform).GetComponent<GridLayoutGroup>();
        originGridLayoutGroup.constraintCount = 5;
        originGridLayoutGroup.padding = new RectOffset(26, 26, 12, 12);
        originGridLayoutGroup.spacing = new Vector2(38f, 38f);
        originGridLayoutGroup.cellSize = new Vector2(108f, 108f);
        originGridLayoutGroup.constraintCount = 5;
        GameObject originParnetGameObj = originWrapContent.transform.parent.parent.gameObject;

        UIWrapContent emojiWrapContent = m_Cmp["List_Content_Emoji"] as UIWrapContent;
        GridLayoutGroup emojiGridLayoutGroup = ((Component)emojiWrapContent.transform).GetComponent<GridLayoutGroup>();
        emojiGridLayoutGroup.constraintCount = 7;
        emojiGridLayoutGroup.padding = new RectOffset(30, 30, 12, 12);
        emojiGridLayoutGroup.spacing = new Vector2(44f, 64f);
        emojiGridLayoutGroup.cellSize = new Vector2(60f, 60f);
        emojiGridLayoutGroup.constraintCount = 7;
        GameObject emojiParentGameObj = emojiWrapContent.transform.parent.parent.gameObject;

        // Requires m_TableId to be a valid index into _menuInfoData.
        int typeid = this._menuInfoData[this.m_TableId].type_id;
        emojiParentGameObj.SetActive(typeid == ExpressionType.Emoji.GetHashCode());
        originParnetGameObj.SetActive(!(typeid == ExpressionType.Emoji.GetHashCode()));
        if (typeid == ExpressionType.Emoji.GetHashCode())
        {
            this._curWrapContent = emojiWrapContent;
        }
        else
        {
            this._curWrapContent = originWrapContent;
        }

        // Resets the shown count to zero, so rows from the previous tab are not shown while the
        // new data loads.
        this._curWrapContent.SetDataNum(0, 0, true, true);
    }

    /// <summary>
    /// 设置当前选中的表情菜单信息
    /// </summary>
    private void SetTabInfo()
    {
        // The grid is chosen first, because RefrenshList at the end writes into _curWrapContent.
        this.SetCurWrapContent();
        if (this._menuInfoData != null)
        {
            for (int i = 0; i < DlgExpression._EXPRESSION_GROUP_COUNT; i++)
            {
                if (i >= this._menuInfoData.Count)
                {
                    (m_Cmp[string.Format("Btn_Exp{0}", i)] as UIImage).gameObject.SetActive(false);
                }
                else
                {
                    ChatExpressionMenuResponse menuData = this._menuInfoData[i];
                    var httpLoad = HttpLoad.inst;
                    // The selected tab loads select_img and every other tab loads img, which is
                    // how the selection is shown.
                    if (this.m_TableId == i)//选中的表情菜单
                    {
                        httpLoad.LoadImage(menuData.select_img, m_Cmp[string.Format("Btn_Exp{0}", i)] as UIImage);
                    }
                    else//未选中的表情菜单
                    {
                        httpLoad.LoadImage(menuData.img, m_Cmp[string.Format("Btn_Exp{0}", i)] as UIImage);
                    }
                }
            } 
        }

        //请求并刷新当前分类的表情
        this.RefrenshList();
    }

    private void OnCloseButtonClick(int TableID, object param)
    {
        this.CloseDlg();
    }

    private void CloseDlg()
    {
        // Slides Center back to m_EndY over 0.25 s with an OutBack ease, then closes and pops the
        // name in the callback, so the dialog stays until the animation ends.
        Sequence endSeng = DOTween.Sequence();
        Ease easeType = Ease.OutBack;
        endSeng.Append(this.Center.DOLocalMoveY(this.m_EndY, 0.25f).SetEase(easeType)).AppendCallback(delegate ()
        {
            this.Close();
            if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == this.mz_Name)
            {
                DlgBase.UINameStack.Pop();
                if (DlgBase.UINameStack.Count > 0)
                {
                    DlgBase.TopUIName = DlgBase.UINameStack.Peek();
                }
            }
        }).Play();
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The back button acts only when this dialog is the top UI.
        if (DlgBase.TopUIName == this.mz_Name)
        {
            this.OnCloseButtonClick(0, null);
        }
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }

    //获取表情菜单数据
    private void GetMenuInfo()
    {
        // The menu reply arrives as UI_RefreshExpressionMenu, so the handler registered in OnShow
        // must already be in place.
        TW_RoomMod.Inst.RequestChatExpressionMenuInfo();
    }

    //获取当前表情对应的url
    private GeneralExpressionData GetCurExpressionImgUrl(int id)
    {
        GeneralExpressionData rsp = null;

        // Linear search that returns the first item with the id, or null if none matches. The
        // indexer expects the current tab to have a stored list.
        foreach (GeneralExpressionData l in this._curExpressionDataListDict[this.m_TableId])
        {
            if (l.id == id)
            {
                rsp = l;
                break;
            }
        }
        return rsp;
    }

    /// <summary>
    /// Positions in m_Dlg.relatedGameObject. The Btn_Exp entries must stay contiguous from 3 to 9,
    /// because OnInit reaches them by offset.
    /// </summary>
    public enum Compent_Index
    {
        Index_List_Content = 0,
        Index_Center = 1,
        Index_UIPanel_Chat = 2,
        Index_Btn_Exp0 = 3,
        Index_Btn_Exp1 = 4,
        Index_Btn_Exp2 = 5,
        Index_Btn_Exp3 = 6,
        Index_Btn_Exp4 = 7,
        Index_Btn_Exp5 = 8,
        Index_Btn_Exp6 = 9,
        Index_EmojiInputFiled = 10,
        Index_EmojiInputUIText = 11,
        Index_EmojiInputPlaceholderUIText = 12,
        Index_EmojiInputBtn = 13,
        Index_EmojiInputMsgSendBtn = 14,
        Index_EmojiContent = 15,
        Index_List_Content_Emoji = 16,
        Index_NotifyIcon = 17
    }

    /// <summary>
    /// Ids passed to SetEvent to route UI events to handlers; Index_EmojiInput is shared by the
    /// three input field events.
    /// </summary>
    public enum Event_Index
    {
        Index_Tab = 100,
        Index_Item_Update = 200,
        Index_Item_Click = 1000,
        Index_Close = -1,
        Index_EmojiInput = 10000,
        ReDisplayKeyboard = 20000,
        Index_EmojiMsgSend = 30000,
        Index_TakePhoto = 50000
    }

    /// <summary>
    /// Id of the add-picture placeholder at the head of the favorites list; OnItemClick checks for
    /// it before any other handling.
    /// </summary>
    private const int AddPicToFavoriteID = -6999;
}
