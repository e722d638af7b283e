/*
 * A popup chat panel for one private conversation that sends text, emoji, image expressions,
 * gallery or camera pictures, gifts and voice messages to the user id given in Open. Open stores
 * the target and input mode, OnInit caches the prefab's widgets into m_Cmp and binds handlers, and
 * OnShow subscribes to event-manager callbacks before requesting the expression menu; OnHide
 * removes those subscriptions. SetTabInfo picks a grid for the selected tab and requests or builds
 * that tab's expressions, and the response callbacks fill _curExpressionDataListDict so
 * OnItemUpdate can render rows. Voice recording is a state machine shared by the long-press, drag
 * and release handlers through _isAudioCaptureLongPress, _enterIntoAudioBtnOutSide, the pulse
 * tweener and a one-second timer.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GameCode.Scripts.Manager;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[UISystemFlag(uiType = UIType.UIType_PopUp)]
public class DlgPrivateMsgExpression : DlgBase
{
    private Transform Center;
    /// <summary>
    /// Index of the selected tab, used both into _menuInfoData and as the key of
    /// _curExpressionDataListDict; it starts at 0, so the first menu entry is selected initially.
    /// </summary>
    private int m_TableId;

    /// <summary>
    /// Android runtime permission that must be granted before a long press starts recording.
    /// </summary>
    string permission_mic = "android.permission.RECORD_AUDIO";

    /// <summary>
    /// Compared with the menu's type_id through GetHashCode, which for an int-backed enum returns
    /// the underlying value, so Emoji compares as 3 and Favorites as 4.
    /// </summary>
    public enum ExpressionType
    {
        GifCat = 1,
        GifGirl = 2,
        Emoji = 3,
        Favorites = 4, //收藏(新加类型)
    }

    /// <summary>
    /// Open unboxes its param into this struct, so any other non-null param type throws
    /// InvalidCastException.
    /// </summary>
    public struct PrivateMsgExpressionOpenStruct
    {
        public bool isTextInputMode;
        public string to_userid;
    }

    private bool _isTextInputMode;
    private string _toUid;
    private int m_SelectExpressionId;
    /// <summary>
    /// Tab list from the menu response, indexed by m_TableId; null until the first reply arrives,
    /// which OnTabClick checks before rebuilding tabs.
    /// </summary>
    private List<ChatExpressionMenuResponse> _menuInfoData = null;
    /// <summary>
    /// Expression lists per tab id; Open creates it only when null, so lists fetched in an earlier
    /// opening stay cached.
    /// </summary>
    private Dictionary<int, List<GeneralExpressionData>> _curExpressionDataListDict;
    public static DlgPrivateMsgExpression _ins = new DlgPrivateMsgExpression();
    /// <summary>
    /// Number of tab buttons Btn_Exp0 to Btn_Exp6 bound in OnInit; menu entries past the seventh
    /// get no button.
    /// </summary>
    private const int _EXPRESSION_GROUP_COUNT = 7; //表情组大小
    private List<GeneralExpressionData> _emojiExpressionDataList;
    private UIWrapContent _curWrapContent;
    /// <summary>
    /// Set by a permitted long press and cleared on release; it gates the drag handler and makes
    /// the close button do nothing while recording.
    /// </summary>
    private bool _isAudioCaptureLongPress;
    private Tweener _audioCaptureBtnTweener;
    /// <summary>
    /// Scale of the record button captured when recording starts, restored whenever the pulse tween
    /// is stopped.
    /// </summary>
    private Vector2 _audioCaptureBtnOriginalScale;
    private float _distanceFromAudioBtnCenter; //中心阈值
    /// <summary>
    /// True while the drag has passed the cancel threshold, so the next release cancels the capture
    /// instead of sending it.
    /// </summary>
    private bool _enterIntoAudioBtnOutSide;
    /// <summary>
    /// Repeating one-second timer that advances the duration slider; removed on release.
    /// </summary>
    private GmTimer _gmTimer;

    /// <summary>
    /// A null param only resets the input mode; _toUid keeps whatever target the previous opening
    /// set.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            var openParam = (PrivateMsgExpressionOpenStruct) param;
            _toUid = openParam.to_userid;
            _isTextInputMode = openParam.isTextInputMode;
        }
        else
        {
            _isTextInputMode = false;
        }

        if (_curExpressionDataListDict == null)
        {
            _curExpressionDataListDict = new Dictionary<int, List<GeneralExpressionData>>();
        }

        LoadPrefab("DlgPrivateMsgExpression", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
        m_SelectExpressionId = -1;
    }

    /// <summary>
    /// Adds a PointerClick entry to the input field's EventTrigger so tapping the field hides the
    /// emoji panel; each call appends another entry, and OnInit calls it once.
    /// </summary>
    private void AddInputNameClickEvent()
    {
        var trigger = ((UIInputField) m_Cmp["EmojiInputFiled"]).gameObject.GetOrAddComponent<EventTrigger>();
        UnityAction<BaseEventData> onInputFieldClick = new UnityAction<BaseEventData>(OnInputFieldClicked);
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
        entry.callback.AddListener(onInputFieldClick);
        trigger.triggers.Add(entry);
    }

    private void OnInputFieldClicked(BaseEventData data)
    {
        var emojiContent = (GameObject) m_Cmp["EmojiContent"];
        if (emojiContent.activeSelf)
        {
            emojiContent.SetActive(false);
        }
    }

    /// <summary>
    /// Widgets come from fixed positions in relatedGameObject: 0 is the image-expression grid, 17
    /// the emoji grid, 3 to 9 the tab buttons, and 10 to 20 the input, panels and mic icon.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        GameObject[] objs = m_Dlg.relatedGameObject;

        m_Cmp["List_Content"] = objs[0].GetComponent<UIWrapContent>();
        m_Cmp["List_Content_Emoji"] = objs[17].GetComponent<UIWrapContent>();
        m_Cmp["List_ToggleGroup"] = objs[0].GetComponent<ToggleGroup>();
        Center = objs[1].transform;

        m_Cmp["UIPanel_Chat"] = objs[2];
        m_Cmp["EmojiInputFiled"] = objs[10].GetComponent<UIInputField>();
        m_Cmp["EmojiInputUIText"] = objs[11].GetComponent<UIText>();
        m_Cmp["EmojiInputPlaceholderUIText"] = objs[12].GetComponent<UIText>();
        m_Cmp["EmojiInputBtn"] = objs[13].GetComponent<UIButton>();
        m_Cmp["EmojiInputMsgSendBtn"] = objs[14].GetComponent<UIButton>();
        m_Cmp["EmojiContent"] = objs[15];
        m_Cmp["root_bg"] = objs[16];
        m_Cmp["AudioCaptureTip"] = objs[18];
        m_Cmp["AudioCapture"] = objs[19];
        m_Cmp["MicBg"] = objs[20].GetComponent<UIImage>();
        ((GameObject) m_Cmp["root_bg"]).SetActive(false);
        // Tab i takes objs[i + 3], so tab 0 is objs[3] and tab 6 is objs[9], just before the input
        // field at objs[10].
        for (int i = 0; i < _EXPRESSION_GROUP_COUNT; ++i)
        {
            m_Cmp[$"Btn_Exp{i}"] = objs[i + 3].GetComponent<UIImage>(); //表情切换入口 gif girl
        }

        // Each SetEvent pairs an event code with an id used by the prefab; id 600 appears with two
        // codes, routing to OnClickAudioCaptureUp and OnClickAudioBtnLongPress respectively.
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 100, OnTabClick);
        SetEvent(53, 200, OnItemUpdate);
        SetEvent(10, 1000, OnItemClick);
        SetEvent(10, 301, OnInputBtnClick);
        SetEvent(61, 300, OnInputFieldEndEdit); // 键盘中的send enter PC and 手机
        SetEvent(10, 310, OnEmojiIconClick);
        SetEvent(10, 311, OnEmojiMsgSend);
        SetEvent(10, 320, OnClickMic);
        SetEvent(10, 321, OnClickBtnImage);
        SetEvent(10, 322, OnClickBtnCamera);
        SetEvent(10, 323, OnClickBtnGift);

        SetEvent(12, 600, OnClickAudioCaptureUp);
        SetEvent(82, 500, OnClickAudioCaptureHold);
        SetEvent(13, 600, OnClickAudioBtnLongPress);

        // objs[15] is EmojiContent, so the emoji panel starts hidden.
        objs[15].SetActive(false);

        AddInputNameClickEvent();
    }

    /// <summary>
    /// Removes exactly the four subscriptions added in OnShow, so replies that arrive while hidden
    /// no longer touch the widgets.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("NIM_EVENT_SEND_AUDIO", OnSendAudio);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetChatExpressionMenuInfo", GetChatExpressionMenuInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetChatFavoritesExpressionInfo", GetChatFavoritesExpressionInfoByChatMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetChatExpressionListByChatMsg", GetChatExpressionListByChatMsg);
        _isAudioCaptureLongPress = false;
    }

    /// <summary>
    /// Handlers are registered before GetMenuInfo sends the request, so the menu reply has a
    /// listener when it comes back.
    /// </summary>
    public override void OnShow()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("NIM_EVENT_SEND_AUDIO", OnSendAudio);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetChatExpressionMenuInfo", GetChatExpressionMenuInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetChatFavoritesExpressionInfo", GetChatFavoritesExpressionInfoByChatMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetChatExpressionListByChatMsg", GetChatExpressionListByChatMsg);

        GetMenuInfo();
        // In text input mode the native keyboard opens as soon as the dialog shows.
        if (_isTextInputMode)
        {
            ((UIInputField) m_Cmp["EmojiInputFiled"]).ActivateInputFieldNative();
        }
    }

    /// <summary>
    /// A payload that is not a menu list becomes null through the as cast; otherwise the tabs are
    /// rebuilt around the current m_TableId.
    /// </summary>
    private void GetChatExpressionMenuInfo(object obj)
    {
        if (obj == null)
        {
            return;
        }

        _menuInfoData = obj as List<ChatExpressionMenuResponse>;
        SetTabInfo(); // 只设置菜单表情
    }

    /// <summary>
    /// Favorites reply: the list is cached under its own tableId first, and the grid is refreshed
    /// only when that tab is still selected, so a late reply for a tab the user has left only fills
    /// the cache.
    /// </summary>
    private void GetChatFavoritesExpressionInfoByChatMsg(object obj)
    {
        ChatFavoritesExpressionData expressionInfo = obj as ChatFavoritesExpressionData;
        if (expressionInfo == null)
        {
            return;
        }

        _curExpressionDataListDict[expressionInfo.tableId] = expressionInfo.ChatFavoritesExpressionResponseV2s.ToGeneralExpressionDataList();

        // 只设置菜单表情
        if (expressionInfo.tableId != m_TableId)
        {
            return;
        }

        if (_curExpressionDataListDict.TryGetValue(m_TableId, out List<GeneralExpressionData> exps))
        {
            if (exps != null && exps.Count > 0)
            {
                // The wrap content gets the row count and the first item's id, e.g. 12 favorites
                // whose first id is 40 give SetDataNum(12, 40); an empty list gives SetDataNum(0,
                // 0).
                _curWrapContent.SetDataNum(exps.Count, exps[0].id);
            }
            else
            {
                _curWrapContent.SetDataNum(0, 0);
            }
        }
        else
        {
            _curWrapContent.SetDataNum(0, 0);
        }
    }

    /// <summary>
    /// Same flow as the favorites reply for ordinary expression groups, keyed by the reply's
    /// TableId.
    /// </summary>
    private void GetChatExpressionListByChatMsg(object obj)
    {
        ChatExpressionResponseData expressionInfo = obj as ChatExpressionResponseData;
        if (expressionInfo == null)
        {
            return;
        }

        _curExpressionDataListDict[expressionInfo.TableId] = expressionInfo.ChatExpressionResponses.ToGeneralExpressionDataList();

        // 只设置菜单表情
        if (expressionInfo.TableId != m_TableId)
        {
            return;
        }

        if (_curExpressionDataListDict.TryGetValue(m_TableId, out List<GeneralExpressionData> exps))
        {
            if (exps != null && exps.Count > 0)
            {
                _curWrapContent.SetDataNum(exps.Count, exps[0].id);
            }
            else
            {
                _curWrapContent.SetDataNum(0, 0);
            }
        }
        else
        {
            _curWrapContent.SetDataNum(0, 0);
        }
    }

    /// <summary>
    /// Sends the recorded audio to the current target; with no target nothing is sent.
    /// </summary>
    private void OnSendAudio(object obj)
    {
        Debugger.Log("=dev=  send audio");
        if (!string.IsNullOrEmpty(_toUid))
        {
            TW_NimMod.Inst.SendAudioMsg(_toUid);
        }
    }


    /// <summary>
    /// b is an object[] of data index, row transform and real row index; row widgets are kept in
    /// the bagTrs list, created on the first call, so each recycled transform builds its
    /// ExpressionListItem once and reuses it.
    /// </summary>
    public void OnItemUpdate(int a, object b)
    {
        object[] os = b as object[];

        int idx = (int) os[0]; // data里的idx
        Transform tr = (Transform) os[1]; // item的tr
        int index = (int) os[2]; // Item的真正index

        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        var ItemCmp = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], tr);
        if (ItemCmp == null)
        {
            ItemCmp = ExpressionListItem.Make(tr);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], ItemCmp);
        }

        if (_curExpressionDataListDict.TryGetValue(m_TableId, out List<GeneralExpressionData> exps))
        {
            GeneralExpressionData item = null;
            // A data index past the end of the tab's list leaves the row as it was.
            if (exps != null && idx < exps.Count)
            {
                item = exps[idx];
            }

            if (item != null)
            {
                ExpressionListItem.SetItem(ItemCmp, item, idx);
                // Rows with a non-negative real index are marked current when their id equals the
                // first entry's id.
                if (index >= 0)
                {
                    ExpressionListItem.SetCurrent(ItemCmp, item.id == exps[0].id);
                }
            }
        }
    }


    /// <summary>
    /// b carries the clicked expression id; a negative id is ignored.
    /// </summary>
    public void OnItemClick(int a, object b)
    {
        int id = Convert.ToInt32(b);
        if (id < 0)
        {
            return;
        }

        var expType = _menuInfoData[m_TableId].type_id;
        if (expType == ExpressionType.Emoji.GetHashCode())
        {
            // Emoji ids index pairs in EMOJI_STRS, whose even slot holds the text to insert, e.g.
            // id 3 reads EMOJI_STRS[6], the same string GetEmojiExpressionDataList stores as desc.
            var emojiId = EmojiHelper.EMOJI_STRS[id * 2];
            var emojiInputField = (UIInputField) m_Cmp["EmojiInputFiled"];
            emojiInputField.text += emojiId;
            emojiInputField.caretPosition = emojiInputField.text.Length; // 将光标设置为文本的末尾
        }
        else //表情
        {
            // Other tabs look up the id's image url in the current tab's list and send it as a 240
            // by 240 image message.
            var tmp = GetCurExpressionImgUrl(id);
            if (!string.IsNullOrEmpty(_toUid))
            {
                TW_NimMod.Inst.SendImageMsg(tmp, 240, 240, _toUid);
            }
        }
    }

    private void OnInputFieldEndEdit(int a, object b)
    {
        SendInputFieldTxt();
    }

    /// <summary>
    /// Empty text sends nothing and leaves the field as is; after sending the field is cleared and
    /// the dialog stays open.
    /// </summary>
    private void SendInputFieldTxt()
    {
        var inputField = (UIInputField) m_Cmp["EmojiInputFiled"];
        string text = inputField.text;
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        if (!string.IsNullOrEmpty(_toUid))
        {
            TW_NimMod.Inst.SendTextMsg(text, _toUid);
        }

        inputField.text = string.Empty;
    }

    /// <summary>
    /// Toggles the emoji panel together with its backdrop, and closes the recording panel with its
    /// mic icon reset so both are never open at once.
    /// </summary>
    private void OnEmojiIconClick(int a, object b)
    {
        var emojiContent = (GameObject) m_Cmp["EmojiContent"];
        if (emojiContent.activeSelf)
        {
            emojiContent.SetActive(false);
            ((GameObject) m_Cmp["root_bg"]).SetActive(false);
        }
        else
        {
            emojiContent.SetActive(true);
            ((GameObject) m_Cmp["root_bg"]).SetActive(true);
        }

        if (((GameObject) m_Cmp["AudioCapture"]).activeSelf)
        {
            ((GameObject) m_Cmp["AudioCapture"]).SetActive(false);
            ((UIImage) m_Cmp["MicBg"]).SetSprite("icon_msg_mic");
        }
    }

    private void OnInputBtnClick(int a, object b)
    {
        ((UIInputField) m_Cmp["EmojiInputFiled"]).ActivateInputFieldNative();
        ((GameObject) m_Cmp["EmojiContent"]).SetActive(false);
    }

    /// <summary>
    /// Send button: same empty-text rule as SendInputFieldTxt, but it also calls CloseDlg after
    /// clearing the field.
    /// </summary>
    private void OnEmojiMsgSend(int a, object b)
    {
        var inputField = (UIInputField) m_Cmp["EmojiInputFiled"];

        string text = inputField.text;
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        if (!string.IsNullOrEmpty(_toUid))
        {
            TW_NimMod.Inst.SendTextMsg(text, _toUid);
        }

        inputField.text = "";
        CloseDlg();
    }

    /// <summary>
    /// Toggles the recording panel, showing the red mic icon while it is open, then closes the
    /// emoji panel so only one panel stays open.
    /// </summary>
    private void OnClickMic(int a, object b)
    {
        if (((GameObject) m_Cmp["AudioCapture"]).activeSelf)
        {
            ((GameObject) m_Cmp["AudioCapture"]).SetActive(false);
            ((UIImage) m_Cmp["MicBg"]).SetSprite("icon_msg_mic");
            ((GameObject) m_Cmp["root_bg"]).SetActive(false);
        }
        else
        {
            ((GameObject) m_Cmp["AudioCapture"]).SetActive(true);
            ((UIImage) m_Cmp["MicBg"]).SetSprite("icon_msg_mic_red");
            ((GameObject) m_Cmp["root_bg"]).SetActive(true);
        }

        var emojiContent = (GameObject) m_Cmp["EmojiContent"];
        if (emojiContent.activeSelf)
        {
            emojiContent.SetActive(false);
            ((GameObject) m_Cmp["root_bg"]).SetActive(false);
        }
    }

    private void OnClickAudioCapture(int a, object b)
    {
        UIHallUtils.ShowToast("功能开发中");
    }

    /// <summary>
    /// Drag handler during a press: param[7] is read as the drag measure when the array has more
    /// than eight entries, otherwise it stays 0.
    /// </summary>
    private void OnClickAudioCaptureHold(int a, object b)
    {
        Debugger.Log("OnClickAudioCaptureHold dirM");

        object[] param = b as object[];
        float dirM = 0f;
        if (param.Length > 7)
        {
            dirM = (float) param[7];
        }

        if (_isAudioCaptureLongPress)
        {
            // Past 0.9 enters the cancel state: the pulse stops, the scale is restored and the
            // button and tip switch to delete look; e.g. 0.95 cancels, and a later 0.5 returns to
            // recording.
            if (dirM > 0.9)
            {
                var audioBtn = ((GameObject) m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[0];
                _audioCaptureBtnTweener.Pause();
                audioBtn.GetComponent<RectTransform>().localScale = _audioCaptureBtnOriginalScale;
                _audioCaptureBtnTweener = null;
                audioBtn.GetComponent<UIImage>().SetSprite("icon_voice_delete");
                var captureTip = ((GameObject) m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
                captureTip.SetText("松开取消");
                captureTip.color = new Color32(232, 113, 127, 255);
                _enterIntoAudioBtnOutSide = true;
            }
            else
            {
                // Back below the threshold after cancelling starts a new yoyo pulse, restores the
                // normal icon and grey tip, and leaves the cancel state.
                if (_enterIntoAudioBtnOutSide)
                {
                    var audioBtn = ((GameObject) m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[0];
                    audioBtn.GetComponent<UIImage>().SetSprite("icon_voice_bg");
                    _audioCaptureBtnTweener = audioBtn.GetComponent<RectTransform>()
                        .DOScale(new Vector2(1.1f, 1.1f), 1f).SetLoops(-1, LoopType.Yoyo);
                    var captureTip = ((GameObject) m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
                    captureTip.SetText("上滑取消");
                    captureTip.color = new Color32(153, 153, 153, 255);
                    _enterIntoAudioBtnOutSide = false;
                }
            }
        }
    }

    /// <summary>
    /// Without microphone permission it only requests it, on the isHuaWei path after an explanation
    /// prompt, and returns, so the user must long-press again once permission is granted.
    /// </summary>
    private void OnClickAudioBtnLongPress(int p1, object p2)
    {
        if (!Permission.HasUserAuthorizedPermission(permission_mic))
        {
            if (AppConst.isHuaWei)
            {
                RALBETOR.OpenPerssionTip(3, "发送语音消息", o => { Permission.RequestUserPermission(permission_mic); });
            }
            else
            {
                Permission.RequestUserPermission(permission_mic);
            }

            return;
        }

        Debugger.Log("OnClickAudioCaptureHold long");

        // A press while already recording is ignored; otherwise the chat panel is hidden, the tip
        // shows a zeroed slider and "(00\")", the timer starts and the button pulses between its
        // scale and 1.1 every second.
        if (!_isAudioCaptureLongPress)
        {
            // 播放动画
            _isAudioCaptureLongPress = true;
            _gmTimer = TimerManager.Instance.CreateTimer(TimerType.Repeat, true, 1f, UpdateTimerSlider);
            ((GameObject) m_Cmp["UIPanel_Chat"]).gameObject.SetActive(false);
            ((GameObject) m_Cmp["AudioCaptureTip"]).gameObject.SetActive(true);
            ((GameObject) m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[2].GetComponent<UISlider>().value = 0;
            ((GameObject) m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>().SetText("(00\")");
            ((GameObject) m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>().gameObject.SetActive(false);

            _audioCaptureBtnOriginalScale = ((GameObject) m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[0].GetComponent<RectTransform>()
                .localScale;
            _audioCaptureBtnTweener = ((GameObject) m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[0].GetComponent<RectTransform>()
                .DOScale(new Vector2(1.1f, 1.1f), 1f).SetLoops(-1, LoopType.Yoyo);
            TW_NimMod.Inst.StartAudioCapture();
        }
    }

    /// <summary>
    /// Each tick sets the slider maximum to 50, adds one and shows the value padded to two digits,
    /// e.g. 7 shows "(07\")" and 12 shows "(12\")".
    /// </summary>
    private void UpdateTimerSlider()
    {
        var uiSlider = ((GameObject) m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[2].GetComponent<UISlider>();
        uiSlider.maxValue = 50;
        uiSlider.value += 1;

        var uiText = ((GameObject) m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>();
        if (uiSlider.value < 10)
        {
            uiText.SetText($"(0{uiSlider.value}\")");
            return;
        }

        uiText.SetText($"({uiSlider.value}\")");
    }

    /// <summary>
    /// Release: in the cancel state the capture is cancelled, the tip reset and hidden and the
    /// recording panel left open; otherwise the capture is stopped, the pulse and scale restored
    /// and the recording panel closed.
    /// </summary>
    private void OnClickAudioCaptureUp(int a, object b)
    {
        Debugger.Log("OnClickAudioCaptureUp");

        if (_isAudioCaptureLongPress)
        {
            if (_enterIntoAudioBtnOutSide) //取消发送
            {
                ((GameObject) m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>().SetSprite("icon_voice_bg");
                ((GameObject) m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[1].SetActive(true);
                var captureTip = ((GameObject) m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
                captureTip.SetText("上滑取消");
                captureTip.color = new Color32(153, 153, 153, 255);
                ((GameObject) m_Cmp["AudioCaptureTip"]).SetActive(false);
                TW_NimMod.Inst.CancelAudioCapture();
                ((GameObject) m_Cmp["UIPanel_Chat"]).gameObject.SetActive(true);
                _enterIntoAudioBtnOutSide = false;
            }
            else
            {
                ((GameObject) m_Cmp["UIPanel_Chat"]).gameObject.SetActive(true);
                ((GameObject) m_Cmp["AudioCaptureTip"]).gameObject.SetActive(false);
                TW_NimMod.Inst.StopAudioCapture();
                if (_audioCaptureBtnTweener.IsPlaying())
                {
                    _audioCaptureBtnTweener.Pause();
                    ((GameObject) m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[0].GetComponent<RectTransform>().localScale =
                        _audioCaptureBtnOriginalScale;
                    ((GameObject) m_Cmp["AudioCapture"]).GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>().gameObject.SetActive(true);
                    _audioCaptureBtnTweener = null;
                }

                ((GameObject) m_Cmp["AudioCapture"]).SetActive(false);
                ((UIImage) m_Cmp["MicBg"]).SetSprite("icon_msg_mic");
            }

            // Both release paths remove the timer and clear the long-press flag.
            if (_gmTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_gmTimer);
            }

            _isAudioCaptureLongPress = false;
        }

        // The slider returns to 0 on every release, even when no recording was running.
        var uiSlider = ((GameObject) m_Cmp["AudioCaptureTip"]).GetComponent<UIItem>().relatedGameObject[2].GetComponent<UISlider>();
        uiSlider.value = 0;
    }

    private void OnClickBtnImage(int a, object b)
    {
        TW_NimMod.Inst.ChoosePictureFromNative();
        TW_NimMod.Inst.ReceiverId = _toUid;
    }

    private void OnClickBtnCamera(int a, object b)
    {
        TW_NimMod.Inst.TakePhotoFromNative();
        TW_NimMod.Inst.ReceiverId = _toUid;
    }

    private void OnClickBtnGift(int a, object b)
    {
        // _toUid must parse as an int, otherwise Convert.ToInt32 throws; the gift dialog opens
        // inside the callback once the user info arrives.
        TW_PlayerMod.Inst.GetUserInfoByUid(Convert.ToInt32(_toUid), (userinfo) => { DlgGift._ins.Open(null, null, new object[] {1, userinfo}); });
        if (((GameObject) m_Cmp["AudioCapture"]).activeSelf)
        {
            ((GameObject) m_Cmp["AudioCapture"]).SetActive(false);
            ((UIImage) m_Cmp["MicBg"]).SetSprite("icon_msg_mic");
        }
    }

    /// <summary>
    /// Only the emoji tab builds its list locally; the list is cached under the tab id on first
    /// use, then its size and first id are passed to the wrap content.
    /// </summary>
    private void RefreshEmojiList()
    {
        if (_menuInfoData[m_TableId].type_id != ExpressionType.Emoji.GetHashCode())
        {
            return;
        }

        if (!_curExpressionDataListDict.TryGetValue(m_TableId, out List<GeneralExpressionData> exps))
        {
            exps = GetEmojiExpressionDataList();
            _curExpressionDataListDict[m_TableId] = exps;
        }

        if (_curExpressionDataListDict.TryGetValue(m_TableId, out exps))
        {
            if (exps != null)
            {
                _curWrapContent.SetDataNum(exps.Count, exps[0].id);
            }
            else
            {
                _curWrapContent.SetDataNum(0, 0);
            }
        }
        else
        {
            _curWrapContent.SetDataNum(0, 0);
        }
    }

    /// <summary>
    /// Favorites request with 1 and the tab id, other non-emoji types pass their type id, and the
    /// emoji tab requests nothing because RefreshEmojiList fills it.
    /// </summary>
    private void RequestExpressionData()
    {
        var expType = _menuInfoData[m_TableId].type_id;

        if (expType == ExpressionType.Favorites.GetHashCode())
        {
            TW_RoomMod.Inst.RequestChatFavoritesExpression(1, m_TableId);
        }
        else if (expType != ExpressionType.Emoji.GetHashCode())
        {
            TW_RoomMod.Inst.RequestChatExpressionListByChatMsg(expType, m_TableId);
        }
    }

    /// <summary>
    /// EMOJI_STRS is a flat list of pairs, text at even and image at odd positions, so 10 strings
    /// give 5 emoji; fewer than 2 strings return null.
    /// </summary>
    private List<GeneralExpressionData> GetEmojiExpressionDataList()
    {
        int emojiTextCount = EmojiHelper.EMOJI_STRS.Length / 2;
        if (emojiTextCount < 1)
        {
            return null;
        }

        if (_emojiExpressionDataList == null)
        {
            _emojiExpressionDataList = new List<GeneralExpressionData>();
        }

        // The cached list is rebuilt only when the pair count differs from its size; otherwise the
        // same instance is returned.
        if (_emojiExpressionDataList.Count != emojiTextCount)
        {
            _emojiExpressionDataList.Clear();
            for (int i = 0; i < emojiTextCount; ++i)
            {
                var data = new GeneralExpressionData {id = i, img = EmojiHelper.EMOJI_STRS[i * 2 + 1], expresson_type_id = ExpressionType.Emoji.GetHashCode(), desc = EmojiHelper.EMOJI_STRS[i * 2]};
                _emojiExpressionDataList.Add(data);
            }
        }

        return _emojiExpressionDataList;
    }

    /// <summary>
    /// Clicking the selected tab does nothing; the new index is stored even before the menu
    /// arrives, so the menu reply later builds that tab.
    /// </summary>
    private void OnTabClick(int a, object b)
    {
        int id = Convert.ToInt32(b);
        if (id == m_TableId)
        {
            return;
        }

        m_TableId = id;
        if (_menuInfoData == null)
        {
            return;
        }

        SetTabInfo();
    }

    /// <summary>
    /// Both grids are reconfigured on each call, 5 columns of 108-pixel cells for images and 7
    /// columns of 60-pixel cells for emoji; each list's grandparent is shown only for its tab type.
    /// </summary>
    private void SetCurWrapContent()
    {
        var expList = (UIWrapContent) m_Cmp["List_Content"];
        var expGrid = expList.transform.GetComponent<GridLayoutGroup>();
        expGrid.constraintCount = 5;
        expGrid.padding = new RectOffset(26, 26, 12, 12);
        expGrid.spacing = new Vector2(38, 38);
        expGrid.cellSize = new Vector2(108, 108);
        expGrid.constraintCount = 5;
        var exp = expList.transform.parent.parent.gameObject;

        var emojiList = (UIWrapContent) m_Cmp["List_Content_Emoji"];
        var emojiGrid = emojiList.transform.GetComponent<GridLayoutGroup>();
        emojiGrid.constraintCount = 7;
        emojiGrid.padding = new RectOffset(30, 30, 12, 12);
        emojiGrid.spacing = new Vector2(44, 64);
        emojiGrid.cellSize = new Vector2(60, 60);
        emojiGrid.constraintCount = 7;
        var emoji = emojiList.transform.parent.parent.gameObject;

        int expType = _menuInfoData[m_TableId].type_id;
        emoji.SetActive(expType == ExpressionType.Emoji.GetHashCode());
        exp.SetActive(expType != ExpressionType.Emoji.GetHashCode());

        if (expType == ExpressionType.Emoji.GetHashCode())
        {
            _curWrapContent = (UIWrapContent) m_Cmp["List_Content_Emoji"];
        }
        else
        {
            _curWrapContent = (UIWrapContent) m_Cmp["List_Content"];
        }

        // Resetting to zero rows clears the previous tab's items until the new data arrives.
        _curWrapContent.SetDataNum(0, 0);
    }

    /// <summary>
    /// The grid is chosen first so _curWrapContent is set before RequestExpressionData and
    /// RefreshEmojiList use it; the selected tab loads select_img and the others img, and buttons
    /// past the menu length are hidden.
    /// </summary>
    private void SetTabInfo()
    {
        SetCurWrapContent();
        if (_menuInfoData != null)
        {
            for (int i = 0; i < _EXPRESSION_GROUP_COUNT; ++i)
            {
                if (i >= _menuInfoData.Count)
                {
                    ((UIImage) m_Cmp[$"Btn_Exp{i}"]).gameObject.SetActive(false);
                }
                else
                {
                    var expld = _menuInfoData[i];
                    GameCode.Scripts.Manager.HttpLoad.inst.LoadImage((i == m_TableId) ? expld.select_img : expld.img, (UIImage) m_Cmp[$"Btn_Exp{i}"]);
                }
            }
        }

        RequestExpressionData();
        RefreshEmojiList();
    }

    /// <summary>
    /// Ignored while recording; otherwise it closes the emoji panel, backdrop and recording panel
    /// but leaves the dialog open.
    /// </summary>
    private void OnCloseButtonClick(int a, object b)
    {
        if (_isAudioCaptureLongPress)
        {
            return;
        }

        ((GameObject) m_Cmp["EmojiContent"]).SetActive(false);
        ((GameObject) m_Cmp["root_bg"]).SetActive(false);
        if (((GameObject) m_Cmp["AudioCapture"]).activeSelf)
        {
            ((GameObject) m_Cmp["AudioCapture"]).SetActive(false);
            ((UIImage) m_Cmp["MicBg"]).SetSprite("icon_msg_mic");
        }
    }

    private void CloseDlg()
    {
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }

    private void GetMenuInfo()
    {
        TW_RoomMod.Inst.RequestChatExpressionMenuInfoByChatMsg();
    }

    /// <summary>
    /// Linear search of the current tab's cached list, returning null when no entry has the id; a
    /// tab with no cached list makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    private string GetCurExpressionImgUrl(int id)
    {
        foreach (var exp in _curExpressionDataListDict[m_TableId])
        {
            if (exp.id == id)
                return exp.img;
        }

        return null;
    }
}
