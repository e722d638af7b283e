/*
 * Drives the private-chat input bar of a dialog: a text field, an expression picker with up to
 * seven tabs, a hold-to-record voice button, and image, camera and gift buttons. Open stores the
 * recipient id and the text-mode flag. OnShow subscribes to event-manager replies and requests the
 * tab menu, and the menu reply runs SetTabInfo, which picks the visible list, paints the tab icons
 * and requests or builds that tab's expressions. Replies are cached per tab id in a dictionary
 * that outlives each showing, only the current tab's reply resizes the visible list, and
 * OnItemUpdate fills its rows on demand. Voice recording runs through long-press, hold-move and
 * release handlers that share two flags, a scale tween and a one-second timer.
 */
using DG.Tweening;
using GameCode.Scripts.Manager;
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using IxsaRa;
using WolfKill;

public class DlgWKPrivateMsgExpression : DlgBase
{
    /// <summary>
    /// Shared instance that other code opens this dialog through, so field values such as the cache
    /// and the recipient carry over between openings.
    /// </summary>
    public static DlgWKPrivateMsgExpression _ins = new DlgWKPrivateMsgExpression();

    /** 表情类型 1猫gif 2美女gif 3emoji 4收藏 */
    public enum ExpressionType
    {
        /// <summary>
        /// 猫GIF
        /// </summary>
        GifCat = 1,
        /// <summary>
        /// 美女GIF
        /// </summary>
        GifGirl = 2,
        /// <summary>
        /// Emoji
        /// </summary>
        Emoji = 3,
        /// <summary>
        /// 收藏
        /// </summary>
        Favorites = 4
    }

    /// <summary>
    /// 私聊表情和输入框打开传递的参数
    /// </summary>
    public struct PrivateMsgExpressionOpenStruct
    {
        //是否开启输入框
        public bool isTextInputMode;
        //私聊对象id
        public string to_userid;
    }
    
    private Transform Center;
    /// <summary>
    /// Index of the selected tab, used both as an index into _menuInfoData and as the key into
    /// _curExpressionDataListDict; it starts at 0, so the first menu entry is selected by default.
    /// </summary>
    private int m_TableId;
    private bool _isTextInputMode = false; //是否直接打开输入框 而不是表情
    /// <summary>
    /// Recipient id for every send path; each send is skipped while it is null or empty, and
    /// opening without a parameter keeps the previous value.
    /// </summary>
    private string _toUid;
    private int m_SelectExpressionId;
    /// <summary>
    /// 后台配置的表情菜单信息
    /// </summary>
    private List<ChatExpressionMenuResponse> _menuInfoData;
    /// <summary>
    /// 缓存的表情数据 Key：当前的表情tabiD
    /// </summary>
    private Dictionary<int, List<GeneralExpressionData>> _curExpressionDataListDict;
    /// <summary>
    /// 表情分组按钮数量
    /// </summary>
    private const int _EXPRESSION_GROUP_COUNT = 7;
    private List<GeneralExpressionData> _emojiExpressionDataList;//表情
    /// <summary>
    /// Points at either the emoji list or the general list, depending on the current tab's type;
    /// SetCurWrapContent sets it, and the reply handlers and RefreshEmojiList resize it.
    /// </summary>
    private UIWrapContent _curWrapContent; //当前显示的滑动列表
    /// <summary>
    /// True from the first long-press event until release, so repeated long-press events start only
    /// one capture and hold or release events outside a recording do nothing.
    /// </summary>
    private bool _isAudioCaptureLongPress;//是否点击语音输入                     
    private Tweener _audioCaptureBtnTweener;//语音长按图标btn小动画效果
    /// <summary>
    /// Scale of the record button captured before the pulse tween starts, written back whenever the
    /// pulse is stopped so the button does not stay part-way through the scale.
    /// </summary>
    private Vector2 _audioCaptureBtnOriginalScale;//语音长按图标btn小动画效果
    private float _distanceFromAudioBtnCenter;//计算手指到语音btn的位移
    /// <summary>
    /// Set while the finger has moved past the cancel threshold; release then cancels the recording
    /// instead of stopping it, and moving back below the threshold clears it and restarts the
    /// pulse.
    /// </summary>
    private bool _enterIntoAudioBtnOutSide;
    /// <summary>
    /// Handle of the one-second timer started on long-press; it is kept so release can remove it.
    /// </summary>
    private GmTimer _gmTimer;
    /// <summary>
    /// Reads the recipient and text-mode flag from the optional parameter, which must be a
    /// PrivateMsgExpressionOpenStruct or the cast throws. The expression cache is created only
    /// once, so tab data fetched in an earlier opening is reused.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            PrivateMsgExpressionOpenStruct paramStruct = (PrivateMsgExpressionOpenStruct)param;
            _toUid = paramStruct.to_userid;
            _isTextInputMode = paramStruct.isTextInputMode;
        }
        else
        {
            _isTextInputMode = false;
        }

        if (_curExpressionDataListDict == null)
        {
            _curExpressionDataListDict = new Dictionary<int, List<GeneralExpressionData>>();
        }

        // Loads the dialog prefab; OnInit, OnShow and the handlers below depend on the objects it
        // provides.
        LoadPrefab("DlgWKPrivateMsgExpression", closeF, trs, "");
    }

    public override void Clear()
    {
        base.Clear();
        // Resets the selected expression id to -1 after the base class clears the dialog.
        m_SelectExpressionId = -1;
    }

    /// <summary>
    /// Registers a pointer-click entry on the text field's EventTrigger, fetching or adding the
    /// component first; OnInit calls it once so the field reports taps to OnInputFieldClicked.
    /// </summary>
    void AddInputNameClickEvent()
    {
        EventTrigger trigger = ((UIInputField)m_Cmp["EmojiInputFiled"]).gameObject.GetOrAddComponent<EventTrigger>();
        UnityEngine.Events.UnityAction<BaseEventData> call = new UnityEngine.Events.UnityAction<BaseEventData>(OnInputFieldClicked);
        EventTrigger.Entry entry = new EventTrigger.Entry() { eventID = EventTriggerType.PointerClick };
        entry.callback.AddListener(call);
        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// Tapping the text field hides the expression panel so the keyboard and the picker are not
    /// shown together; the backdrop is left as it is.
    /// </summary>
    private void OnInputFieldClicked(BaseEventData data)
    {
        var expesionGo = (GameObject)m_Cmp["EmojiContent"];
        if (expesionGo.activeSelf)
        {
            expesionGo.SetActive(false);
        }
    }

    public override void OnInit(GameObject Go)
    {

        // Maps the prefab's related objects by position: 0 is the general list and its toggle
        // group, 17 is the emoji list, 3 to 9 are the seven tab buttons, and 10 to 20 are the
        // input, panels and mic parts. Changing the prefab's object order breaks these lookups.
        GameObject[] arr = m_Dlg.relatedGameObject;
        {
            m_Cmp["List_Content"] = arr[0].GetComponent<UIWrapContent>();
            m_Cmp["List_Content_Emoji"] = arr[17].GetComponent<UIWrapContent>();
            m_Cmp["List_ToggleGroup"] = arr[0].GetComponent<ToggleGroup>();
            Center = arr[1].transform;
            m_Cmp["UIPanel_Chat"] = arr[2];
            m_Cmp["EmojiInputFiled"] = arr[10].GetComponent<UIInputField>();
            m_Cmp["EmojiInputUIText"] = arr[11].GetComponent<UIText>();
            m_Cmp["EmojiInputPlaceholderUIText"] = arr[12].GetComponent<UIText>();
            m_Cmp["EmojiInputBtn"] = arr[13].GetComponent<UIButton>();
            m_Cmp["EmojiInputMsgSendBtn"] = arr[14].GetComponent<UIButton>();
            m_Cmp["EmojiContent"] = arr[15];
            m_Cmp["root_bg"] = arr[16];

            m_Cmp["AudioCaptureTip"] = arr[18];
            m_Cmp["AudioCapture"] = arr[19];
            m_Cmp["MicBg"] = arr[20].GetComponent<UIImage>();

            ((GameObject)m_Cmp["root_bg"]).SetActive(false);
            
            //表情btn
            for (int i = 0; i < _EXPRESSION_GROUP_COUNT; i++)
            {
                // With seven groups, i runs 0 to 6, giving keys Btn_Exp0 to Btn_Exp6 bound to
                // objects 3 to 9.
                m_Cmp[string.Format("Btn_Exp{0}", i)] = arr[i + 3].GetComponent<UIImage>();
            }
        }

        // Binds each prefab button to its handler by the numbers the prefab uses; the item, hold,
        // release, long-press and row-update handlers below depend on these bindings.
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 100, OnTabClick);
        SetEvent(10, 301, OnInputBtnClick);
        SetEvent(10, 310, OnEmojiIconClick);
        SetEvent(10, 311, OnEmojiMsgSend);
        
        SetEvent(10, 320, OnClickMic);
        SetEvent(10, 321, OnClickBtnImage);
        SetEvent(10, 322, OnClickBtnCamera);
        SetEvent(10, 323, OnClickBtnGift);
        
        //item点击
        SetEvent(10, 1000, OnItemClick);

        //mic松开
        SetEvent(12, 600, OnClickAudioCaptureUp);
        //mic移动时按下手指状态
        SetEvent(82, 500, OnClickAudioCaptureHold);
        
        SetEvent(13, 600, OnClickAudioBtnLongPress);
        SetEvent(53, 200, OnItemUpdate);

        ((GameObject)m_Cmp["EmojiContent"]).SetActive(false);
        
        AddInputNameClickEvent();

    }  
    
    /// <summary>
    /// Removes the four event-manager listeners added in OnShow, so replies arriving while the
    /// dialog is hidden do not touch its components.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("NIM_EVENT_SEND_AUDIO_WK", OnSendAudio);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetChatExpressionMenuInfo", GetChatExpressionMenuInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetChatFavoritesExpressionInfoByChatMsg", GetChatFavoritesExpressionInfoByChatMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetChatExpressionListByChatMsg", GetChatExpressionListByChatMsg);
    }

    /// <summary>
    /// Subscribes to the event-manager replies before sending the menu request, so the reply finds
    /// a listener, and in text-input mode focuses the text field at once.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("NIM_EVENT_SEND_AUDIO_WK", OnSendAudio);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetChatExpressionMenuInfo", GetChatExpressionMenuInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetChatFavoritesExpressionInfoByChatMsg", GetChatFavoritesExpressionInfoByChatMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetChatExpressionListByChatMsg", GetChatExpressionListByChatMsg);
     

        GetMenuInfo();

        if (_isTextInputMode)
        {
            var inputField = ((UIInputField) m_Cmp["EmojiInputFiled"]);
            inputField.ActivateInputField();
        }
    }

    /// <summary>
    /// Handles the menu reply: a null payload is ignored, and otherwise the list is stored and
    /// SetTabInfo rebuilds the tabs for the current index.
    /// </summary>
    private void GetChatExpressionMenuInfo(object obj)
    {
        if(obj == null)
        {
            return;
        }
        _menuInfoData = obj as List<ChatExpressionMenuResponse>;
        SetTabInfo();
    }

    /// <summary>
    /// Handles a favorites reply. The list is cached under the tab id carried in the reply even if
    /// the user has since changed tabs, so returning to that tab needs no wait, but only a reply
    /// for the current tab resizes the visible list.
    /// </summary>
    private void GetChatFavoritesExpressionInfoByChatMsg(object obj)
    {
        var data = obj as ChatFavoritesExpressionData ;
        if (data == null)
        {
            return;
        }
        _curExpressionDataListDict[data.tableId] = data.ChatFavoritesExpressionResponseV2s.ToGeneralExpressionDataList();
        if (data.tableId != m_TableId)
        {
            return;
        }
        if (_curExpressionDataListDict.TryGetValue(m_TableId, out List<GeneralExpressionData> val))
        {
            if (val != null && val.Count > 0)
            {
                // Passes the count and the first item's id; for example, 12 favorites whose first
                // id is 5 give SetDataNum(12, 5, true, true), and an empty or null list gives zero
                // rows.
                _curWrapContent.SetDataNum(val.Count, val[0].id, true, true);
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
    /// Same flow as the favorites handler for ordinary expression lists: cache by the reply's tab
    /// id, then resize the visible list only when that id matches the current tab.
    /// </summary>
    private void GetChatExpressionListByChatMsg(object obj)
    {
        var data = obj as ChatExpressionResponseData;
        if (data == null)
        {
            return;
        }
        _curExpressionDataListDict[data.TableId] = data.ChatExpressionResponses.ToGeneralExpressionDataList();
        if (data.TableId != m_TableId)
        {
            return;
        }
        if (_curExpressionDataListDict.TryGetValue(m_TableId, out List<GeneralExpressionData> val))
        {
            if (val != null && val.Count > 0)
            {
                _curWrapContent.SetDataNum(val.Count, val[0].id, true, true);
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
    /// Runs on the audio-send event and asks the chat module to send the recorded audio to the
    /// current recipient, doing nothing when no recipient is set.
    /// </summary>
    private void OnSendAudio(object obj)
    {
        if (!string.IsNullOrEmpty(_toUid))
        { 
            WKNimMod.Inst.SendAudioMsgWK(_toUid);
        }
    }

    /// <summary>
    /// Fills one recycled list row. The argument array holds the data index, the row's transform
    /// and a parent index in that order.
    /// </summary>
    public void OnItemUpdate(int id, object arg)
    {
        object[] args = arg as object[];
        
        int dataIndex = (int)args[0];
        Transform itemTransform = (Transform)args[1];
        int parentIndex = (int)args[2];

        // Creates the row pool once; it maps each row transform to its stored component
        // references, so recycled rows are not searched again.
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        //通过item的transform在可回收列表数据中查找对应的数据（map对象）
        Dictionary<string, object> item = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], itemTransform);
        if (item == null)
        {
            //没有通过transform在列表中找到数据则创建一份存储在可回收列表中（储存item中的组件引用）
            item = ExpressionListItem.Make(itemTransform);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], item);
        }

        // Rows whose index is past the end of the current tab's list, or whose tab has no cached
        // list, are left unchanged.
        if (_curExpressionDataListDict.TryGetValue(m_TableId, out List<GeneralExpressionData> val))
        {
            GeneralExpressionData expressionData = null;
            if (val != null && dataIndex < val.Count)
            {
                expressionData = val[dataIndex];
            }

            if (expressionData != null)
            {
                ExpressionListItem.SetItem(item, expressionData, dataIndex);
                if (parentIndex >= 0)
                {
               
                    // Marks the row as current when its id equals the first entry's id, which
                    // highlights the first item of the list; this is done only when the parent
                    // index is zero or more.
                    ExpressionListItem.SetCurrent(item, expressionData.id == val[0].id);

                }
            }
        }
    }

    /// <summary>
    /// Handles a tap on an expression: negative arguments are ignored. On an emoji tab it appends
    /// the emoji key to the text field; on other tabs it looks up the image by id and sends it as a
    /// 240×240 image message.
    /// </summary>
    public void OnItemClick(int btnID, object arg)
    {
        int index = Convert.ToInt32(arg);
        if (index < 0)
        {
            return;
        }

        int type = _menuInfoData[m_TableId].type_id;
        
        //emoji
        if (type == (int) ExpressionType.Emoji)
        {
            var inputField = ((UIInputField) m_Cmp["EmojiInputFiled"]);
            // Emoji strings are stored in pairs, key then image, so item 3 reads EMOJI_STRS[6];
            // this matches the layout that GetEmojiExpressionDataList builds from.
            string key = EmojiHelper.EMOJI_STRS[index * 2];
            inputField.text += key;
            // Moves the caret to the end so the next typed or inserted emoji follows the one just
            // added.
            inputField.caretPosition = inputField.text.Length;
        }
        else
        {
            string expressionImgUrl = GetCurExpressionImgUrl(index);
            if (!string.IsNullOrEmpty(_toUid))
            {
                WKNimMod.Inst.SendImageMsgWK(expressionImgUrl, 240, 240,  _toUid);
            }
        }
    }

    private void OnInputFieldEndEdit(int btnID, object arg)
    {
        // Passes the end-edit event to the shared text-send routine.
        SendInputFieldTxt();
    }

    /// <summary>
    /// Sends the text field's contents to the recipient and then empties the field. Empty text
    /// returns before anything happens, while non-empty text is cleared even when no recipient is
    /// set.
    /// </summary>
    private void SendInputFieldTxt()
    {
        var inputField = ((UIInputField) m_Cmp["EmojiInputFiled"]);
        string val = inputField.text;
        if (string.IsNullOrEmpty(val))
        {
            return;
        }
        
        if (!string.IsNullOrEmpty(_toUid))
        {
            WKNimMod.Inst.SendTextMsgWK(val,_toUid);
        }

        inputField.text = string.Empty;
    }

    /// <summary>
    /// Toggles the expression panel together with its backdrop, then closes the voice panel and
    /// turns the mic icon grey, so the picker and the voice panel are not left open together.
    /// </summary>
    private void OnEmojiIconClick(int button, object arg)
    {
        var expesionGo = (GameObject)m_Cmp["EmojiContent"];
        if (expesionGo.activeSelf)
        {
            expesionGo.SetActive(false);
            ((GameObject)m_Cmp["root_bg"]).SetActive(false);
        }
        else
        {
            expesionGo.SetActive(true);
            ((GameObject)m_Cmp["root_bg"]).SetActive(true);
        }
        
        //如果有模拟语音打开的话
        if (((GameObject)m_Cmp["AudioCapture"]).activeSelf)
        {
            ((GameObject)m_Cmp["AudioCapture"]).SetActive(false);
            //语音icon由红->灰
            ((UIImage)m_Cmp["MicBg"]).SetSprite("icon_msg_mic_wk");

        }

    }

    /// <summary>
    /// Focuses the text field with the caret at the end of any existing text and hides the
    /// expression panel so the keyboard has the space.
    /// </summary>
    private void OnInputBtnClick(int btnID, object arg)
    {
        var inputField = ((UIInputField) m_Cmp["EmojiInputFiled"]);

        inputField.ActivateInputField();
        inputField.caretPosition = inputField.text.Length; 
        
        ((GameObject)m_Cmp["EmojiContent"]).SetActive(false);
    }

    /// <summary>
    /// Send-button handler with the same rules as SendInputFieldTxt: empty text is ignored, and the
    /// field is cleared after the send attempt.
    /// </summary>
    private void OnEmojiMsgSend(int btnID, object arg)
    {
      
        var inputField = ((UIInputField) m_Cmp["EmojiInputFiled"]);
        string val = inputField.text;
        if (string.IsNullOrEmpty(val))
        {
            return;
        }
        if (!string.IsNullOrEmpty(_toUid))
        {
            WKNimMod.Inst.SendTextMsgWK(val,_toUid);
        }
        

        inputField.text = "";
    }

    /// <summary>
    /// Toggles the voice panel, switches the mic icon between red (open) and grey (closed) and sets
    /// the backdrop to match, then closes the expression panel if it was open.
    /// </summary>
    private void OnClickMic(int index, object arg)
    {
        if (((GameObject)m_Cmp["AudioCapture"]).activeSelf)
        {
            ((GameObject)m_Cmp["AudioCapture"]).SetActive(false);
            ((UIImage)m_Cmp["MicBg"]).SetSprite("icon_msg_mic_wk");
            
            ((GameObject)m_Cmp["root_bg"]).SetActive(false);

        }
        else
        {
            ((GameObject)m_Cmp["AudioCapture"]).SetActive(true);
            //语音icon由灰->红
            ((UIImage)m_Cmp["MicBg"]).SetSprite("icon_msg_mic_red_wk");
            ((GameObject)m_Cmp["root_bg"]).SetActive(true);
        }
        
        var expesionGo = (GameObject)m_Cmp["EmojiContent"];
        //如果表情打开，则关闭
        if (expesionGo.activeSelf)
        {
            expesionGo.SetActive(false);
            
            ((GameObject)m_Cmp["root_bg"]).SetActive(false);

        }
    }
    /// <summary>
    /// 初始点击Ui
    /// </summary>
    /// <param name="index"></param>
    /// <param name="arg"></param>
    private void OnClickAudioCapture(int index, object arg)
    {
        // Shows a toast chosen by its message id.
        CommonUIUtils.ShowToast(10190027);
    }
    /// <summary>
    /// Tracks the finger while the record button is held. Entry 7 of the argument array, read only
    /// when the array has more than seven entries and otherwise 0, is compared with 0.9. Above it,
    /// the pulse stops, the delete icon and a red release-to-cancel hint appear, and the cancel
    /// flag is set. At or below it, after having been above, the pulse restarts and the grey hint
    /// returns.
    /// </summary>
    private void OnClickAudioCaptureHold(int index, object arg)
    {
        Debugger.Log("OnClickAudioCaptureHold dirM");
        object[] args = (object[])arg;
        float moveSpeed = 0;
        if (args.Length > 7)
        {
            moveSpeed = (float)args[7];
        }

        if (_isAudioCaptureLongPress)
        {
            if (moveSpeed>0.9)
            {
                //仿微信小动画效果
                GameObject btnGo = ((GameObject)m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[0];
                // Pausing leaves the button at whatever scale the loop had reached, so the saved
                // scale is written back on the next line.
                _audioCaptureBtnTweener.Pause();
                btnGo.GetComponent<RectTransform>().localScale = _audioCaptureBtnOriginalScale;
                _audioCaptureBtnTweener = null;
                btnGo.GetComponent<UIImage>().SetSprite("icon_voice_delete_wk");
                //提示 
                UIText text = ((GameObject)m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
                text.SetText("松开取消");
                text.color = new Color32(232, 113, 127, 255);
                _enterIntoAudioBtnOutSide = true;
            }
            else
            {
                // Runs only on the move back below the threshold, so staying below it does not
                // restart the tween on every event.
                if (_enterIntoAudioBtnOutSide)
                {
                    GameObject btnGo = ((GameObject)m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[0];
                    btnGo.GetComponent<UIImage>().SetSprite("icon_voice_bg_wk");

                    _audioCaptureBtnTweener =
                        btnGo.GetComponent<RectTransform>().DOScale(new Vector2(1.1f, 1.1f), 1.0f)
                            .SetLoops(-1, LoopType.Restart);
                    //提示 
                    UIText text = ((GameObject)m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>()
                        .relatedGameObject[0].GetComponent<UIText>();
                    text.SetText("上滑取消");
                    text.color = new Color32(153, 153, 153, 255);

                    _enterIntoAudioBtnOutSide = false;
                }
            }
        }
    }
    
    /// <summary>
    /// 处理模拟语音长按的
    /// </summary>
    /// <param name="index"></param>
    /// <param name="arg"></param>
    private void OnClickAudioBtnLongPress(int index, object arg)
    {
        // Starts a recording once per press: it starts the one-second timer, hides the chat bar,
        // shows the tip with the slider at 0 and the label at 00, hides the second voice-panel
        // object, saves the button's scale and starts a pulse that grows it to 1.1 over one second
        // and restarts endlessly, then starts capture.
        Debugger.Log("OnClickAudioCaptureHold long");
        if (!_isAudioCaptureLongPress)
        {
            _isAudioCaptureLongPress = true;
            //启动定时器
            _gmTimer = TimerManager.Instance.CreateTimer(TimerType.RealTime, true, 1f, UpdateTimerSlider);
          
            ((GameObject)m_Cmp["UIPanel_Chat"]).gameObject.SetActive(false);
            ((GameObject)m_Cmp["AudioCaptureTip"]).gameObject.SetActive(true);
            ((Slider)((GameObject)m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[2]
                .GetComponent<UISlider>()).value = 0;
            ((GameObject)m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[1]
                .GetComponent<UIText>().SetText("(00\")");
            //语音长按图标
            ((GameObject)m_Cmp["AudioCapture"]).GetComponent<UIItem>()
                .relatedGameObject[1].GetComponent<UIImage>().gameObject.SetActive(false);
            GameObject btnGo = ((GameObject)m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[0];
            // Saved before the tween begins, because the hold and release handlers restore exactly
            // this value.
            _audioCaptureBtnOriginalScale = btnGo.GetComponent<RectTransform>().localScale;

      
            //仿微信小动画效果
            _audioCaptureBtnTweener = btnGo.GetComponent<RectTransform>().DOScale(new Vector2(1.1f, 1.1f), 1.0f)
                .SetLoops(-1, LoopType.Restart);

            //开启模拟发送音频
            WKNimMod.Inst.StartAudioCapture();
        }
    }
    
    /// <summary>
    /// 更新进度条的逻辑
    /// </summary>
    private void UpdateTimerSlider()
    {
        // Timer tick: advances the slider by one per second against a maximum of 50 and writes the
        // elapsed seconds into the tip label.
        UISlider slider= ((GameObject)m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>()
            .relatedGameObject[2].GetComponent<UISlider>();
        //用于列表进度条滑动
        slider.maxValue = 50;
        slider.value += 1;
        //用于改变文字提示
        UIText text = ((GameObject)m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>();
        // Pads single digits with a zero, so 7 seconds shows as (07") and 23 as (23").
        if (slider.value < 10)
        {
            text.SetText(string.Format("(0{0}\")", ((Slider)slider).value));
        }
        else
        {
            text.SetText(string.Format("({0}\")", ((Slider)slider).value));

        }
        
        
    }
    /// <summary>
    /// 松开Ui停止
    /// </summary>
    /// <param name="index"></param>
    /// <param name="arg"></param>
    private void OnClickAudioCaptureUp(int index, object arg)
    {
        
        // Ends a recording on release. In the cancel state it restores the button icon and second
        // object, resets the hint, hides the tip, cancels capture, shows the chat bar and clears
        // the cancel flag. Otherwise it shows the chat bar, hides the tip, stops capture, stops
        // the pulse with scale restored, hides the voice panel and turns the mic grey.
        Debugger.Log("OnClickAudioCaptureUp");
        if (_isAudioCaptureLongPress)
        {
            if (_enterIntoAudioBtnOutSide==true)//已经到达外面
            {
                //小红点默认红色输入
                ((GameObject)m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[0].
                    GetComponent<UIImage>().SetSprite("icon_voice_bg_wk");
                ((GameObject)m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[1].
                    SetActive(true);
                
                UIText text = ((GameObject)m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
                text.SetText("上滑取消");
                text.color = new Color32(153, 153, 153, 255);
                ((GameObject)m_Cmp["AudioCaptureTip"]).SetActive(false);
                WKNimMod.Inst.CancelAudioCapture();
                ((GameObject)m_Cmp["UIPanel_Chat"]).gameObject.SetActive(true);
                _enterIntoAudioBtnOutSide = false;
            }
            else
            {
                ((GameObject)m_Cmp["UIPanel_Chat"]).gameObject.SetActive(true);
                ((GameObject)m_Cmp["AudioCaptureTip"]).gameObject.SetActive(false);
                //模拟发送语音的停止
                WKNimMod.Inst.StopAudioCapture();
                // Only a playing pulse is stopped and its scale restored; the second voice-panel
                // object is shown again inside this branch.
                if (_audioCaptureBtnTweener.IsPlaying())
                {
                    _audioCaptureBtnTweener.Pause();
                    ((GameObject)m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[0]
                             .GetComponent<RectTransform>().localScale = _audioCaptureBtnOriginalScale;

                    ((GameObject)m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[1]
                        .GetComponent<UIImage>().gameObject.SetActive(true);
                    _audioCaptureBtnTweener = null;
                }
                ((GameObject)m_Cmp["AudioCapture"]).SetActive(false);
                //语音icon由红->灰
                ((UIImage)m_Cmp["MicBg"]).SetSprite("icon_msg_mic_wk");
            }

            //关闭定时器
            if (_gmTimer != null)
            {
                // Removes the tick timer so the slider stops counting, then clears the long-press
                // flag so the next press can start a new recording.
                TimerManager.Instance.RemoveTimer(_gmTimer);
            }
            _isAudioCaptureLongPress = false;
        }
                
        ((Slider)((GameObject)m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[2]
            .GetComponent<UISlider>()).value = 0;
    }

    /// <summary>
    /// Opens the device picture picker through the chat module and records the current recipient on
    /// the module as the receiver.
    /// </summary>
    private void OnClickBtnImage(int a, object b)
    {
        WKNimMod.Inst.ChoosePictureFromNative();
        WKNimMod.Inst.ReceiverId = _toUid;
    }

    /// <summary>
    /// Same as the image button, but opens the device camera instead of the picker.
    /// </summary>
    private void OnClickBtnCamera(int a, object b)
    {
        WKNimMod.Inst.TakePhotoFromNative();
        WKNimMod.Inst.ReceiverId = _toUid;
    }

    /// <summary>
    /// Looks up the recipient's user info by the recipient id parsed as an integer, then opens the
    /// gift dialog from the callback with 1 and that info. It also closes the voice panel and turns
    /// the mic grey.
    /// </summary>
    private void OnClickBtnGift(int a, object b)
    {
        TablePlayerMod.Inst.GetUserInfoByUid(Convert.ToInt32(_toUid), (userinfo) =>
        {
            DlgWKGift._ins.Open(null, null, new object[]
            {
                1,
                userinfo
            });
        });

        //关闭麦克风图标
        if (((GameObject)m_Cmp["AudioCapture"]).activeSelf)
        {
            ((GameObject)m_Cmp["AudioCapture"]).SetActive(false);
            //语音icon由红->灰
            ((UIImage)m_Cmp["MicBg"]).SetSprite("icon_msg_mic_wk");

        }
    }

    /// <summary>
    /// Only acts on an emoji tab. It builds the emoji list locally on first use, caches it under
    /// the tab id, and resizes the visible list from the cache.
    /// </summary>
    private void RefreshEmojiList()
    {
        if (_menuInfoData[m_TableId].type_id != (int) ExpressionType.Emoji)
        {
            return;
        }
        if (!_curExpressionDataListDict.TryGetValue(m_TableId, out List<GeneralExpressionData> val))
        {
            val = GetEmojiExpressionDataList();
            _curExpressionDataListDict[m_TableId] = val;
        }

        if (_curExpressionDataListDict.TryGetValue(m_TableId, out List<GeneralExpressionData> temp))
        {
            if (temp != null)
            {
                // A non-null list here always has entries, because the builder returns null rather
                // than an empty list, so reading temp[0] is covered by the null check.
                _curWrapContent.SetDataNum(temp.Count, temp[0].id, true, true);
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
    /// Requests data for the current tab by type. Favorites ask with 1 and the tab id, emoji tabs
    /// request nothing because RefreshEmojiList builds them, and any other type asks with its type
    /// id and tab id. The tab id is sent so the reply handlers can match it back.
    /// </summary>
    private void RequestExpressionData()
    {
        //获取表情数据
        var type = _menuInfoData[m_TableId].type_id;
        
        //收藏
        if (type == (int) ExpressionType.Favorites)
        {
            RoomMod.Inst.RequestChatFavoritesExpressionByChatMsg(1, m_TableId);
        }
        //Emoji
        else if (type == (int) ExpressionType.Emoji)
        {
        }
        //表情
        else
        {
            RoomMod.Inst.RequestChatExpressionListByChatMsg(type, m_TableId);
        }
    }

    /// <summary>
    /// Turns the pair-laid-out emoji string table into list data: 10 strings give 5 entries with
    /// ids 0 to 4, the even string as description and the odd one as image. An empty table returns
    /// null.
    /// </summary>
    private List<GeneralExpressionData> GetEmojiExpressionDataList()
    {
        int count = EmojiHelper.EMOJI_STRS.Length / 2;
        if (count < 1)
        {
            return null;
        }

        if (_emojiExpressionDataList == null)
        {
            _emojiExpressionDataList = new List<GeneralExpressionData>();
        }

        // The list object is reused and rebuilt only when the pair count differs from the cached
        // count.
        if (_emojiExpressionDataList.Count != count)
        {
            _emojiExpressionDataList.Clear();
            for (int i = 0; i < count; i++)
            {
                var item = new GeneralExpressionData
                {
                    id = i,
                    img = EmojiHelper.EMOJI_STRS[i * 2 + 1],
                    expresson_type_id = (int) ExpressionType.Emoji,
                    desc = EmojiHelper.EMOJI_STRS[i * 2]
                };
                _emojiExpressionDataList.Add(item);
            }
        }
        
        return _emojiExpressionDataList;
    }

    /// <summary>
    /// Switches tabs: tapping the current tab does nothing, and any other tab id becomes the
    /// current index before SetTabInfo rebuilds the view.
    /// </summary>
    private void OnTabClick(int index, object arg)
    {
        int id = Convert.ToInt32(arg);

        if (id == m_TableId)
        {
            return;
        }

        m_TableId = id;
 
        SetTabInfo();
    }

    /// <summary>
    /// Shows the emoji list's grandparent on emoji tabs and the general list's grandparent on
    /// others, makes the shown one current, and empties it so the previous tab's rows disappear
    /// until new data arrives.
    /// </summary>
    private void SetCurWrapContent()
    {
        UIWrapContent content = (UIWrapContent) m_Cmp["List_Content"];
        GameObject contentParent = content.transform.parent.parent.gameObject;
        
        UIWrapContent contentEmoji = (UIWrapContent) m_Cmp["List_Content_Emoji"];
        GameObject contentEmojiParent = contentEmoji.transform.parent.parent.gameObject;

        int type = _menuInfoData[m_TableId].type_id;
        contentEmojiParent.SetActive(type == (int) ExpressionType.Emoji);
        contentParent.SetActive(type != (int) ExpressionType.Emoji);

        _curWrapContent = type == (int) ExpressionType.Emoji ? contentEmoji : content;
        _curWrapContent.SetDataNum(0, 0, true, true);
    }

    /// <summary>
    /// Rebuilds the view for the current tab. The list is switched first so replies and the emoji
    /// refresh resize the right one. Buttons beyond the menu's length are hidden; menu entries past
    /// the seventh get no button. The selected tab loads select_img and the others load img.
    /// </summary>
    private void SetTabInfo()
    {
        SetCurWrapContent();

        if (_menuInfoData != null)
        {
            for (int i = 0; i < _EXPRESSION_GROUP_COUNT; i++)
            {
                if (i >= _menuInfoData.Count)
                {
                    ((UIImage)m_Cmp[string.Format("Btn_Exp{0}", i)]).gameObject.SetActive(false);
                    continue;
                }

                var data = _menuInfoData[i];
                var image = m_TableId == i ? data.select_img : data.img;
                HttpLoad.inst.LoadImage(image, (UIImage)m_Cmp[string.Format("Btn_Exp{0}", i)]);
            }
        }

        // Data is requested after the tab icons are set; for emoji tabs the request does nothing
        // and the following refresh fills the list.
        RequestExpressionData();
        
        RefreshEmojiList();
    }

    /// <summary>
    /// Closes the expression panel, its backdrop and the voice panel, and turns the mic icon grey.
    /// </summary>
    private void OnCloseButtonClick(int index, object arg)
    {
        var expesionGo = (GameObject)m_Cmp["EmojiContent"];
        expesionGo.SetActive(false);
        
        ((GameObject)m_Cmp["root_bg"]).SetActive(false);

        //关闭麦克风图标
        if (((GameObject)m_Cmp["AudioCapture"]).activeSelf)
        {
            ((GameObject)m_Cmp["AudioCapture"]).SetActive(false);
            //语音icon由红->灰
            ((UIImage)m_Cmp["MicBg"]).SetSprite("icon_msg_mic_wk");

        }
    }

    public override void SetShowDefault()
    {
        // Keeps the base default-show behaviour unchanged.
        base.SetShowDefault();
    }

    private void GetMenuInfo()
    {
        // Sends the tab menu request; the reply comes back through the
        // UI_GetChatExpressionMenuInfo event subscribed in OnShow.
        RoomMod.Inst.RequestChatExpressionMenuInfoByChatMsg();
    }

    /// <summary>
    /// Scans the current tab's cached list for a matching id and returns its image, or null if no
    /// id matches. The current tab must already have a cached list, because the dictionary indexer
    /// throws for a missing key.
    /// </summary>
    private string GetCurExpressionImgUrl(int id)
    {
        foreach (var item in _curExpressionDataListDict[m_TableId])
        {
            if (item.id == id)
            {
                return item.img;
            }
        }

        return null;
    }
}
