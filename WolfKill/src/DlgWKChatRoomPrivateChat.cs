/*
 * Shows a private chat panel with one other user, whose uid arrives through Open. On show it
 * subscribes to four event-manager events and asks WKNimMod for a page of locally stored history.
 * Messages come back through GetNewNimMessage, which parses each JSON string into its concrete
 * message class and stores it in _msgList, with its client id in _msgIdList to skip duplicates.
 * LoadData, fired by an event, rebuilds the _data rows and resizes the list view, and
 * OnMsgItemChange binds each visible row. The panel slides up when initialised and slides down
 * before closing, and OnHide unsubscribes and empties the message lists.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DlgWKChatRoomPrivateChat : DlgBase
{
    /// <summary>
    /// A single shared instance, created when the class is first used, so field values carry over
    /// between openings.
    /// </summary>
    public static DlgWKChatRoomPrivateChat _ins = new DlgWKChatRoomPrivateChat();

    /// <summary>
    /// Row data for the list view; a row's position here is the index the list view passes back to
    /// OnMsgItemChange.
    /// </summary>
    private readonly List<WKPrivateMsgCellData> _data = new List<WKPrivateMsgCellData>();
    public Dictionary<string, string> AudioDownloadDic = new Dictionary<string, string>();

    /// <summary>
    /// Maps a row index to the Transform last bound for it, so RefreshCellIcon can update a cell
    /// that is already on screen.
    /// </summary>
    public Dictionary<int, Transform> cellTransDic = new Dictionary<int, Transform>();

    /// <summary>
    /// Page size for history requests.
    /// </summary>
    private const int Limit = 3;
    private const float DoTweenTime = 0.3f;
    /// <summary>
    /// Set together with Uid in Open and used as the session id in every WKNimMod request.
    /// </summary>
    private int _uid;
    public int Uid;
    /// <summary>
    /// Reset to 0 on each show and passed as the history start time.
    /// </summary>
    private long _startTime;
    /// <summary>
    /// Client ids of messages already held; GetNewNimMessage checks it for duplicates, and it is
    /// handed to WKNimMod with each request.
    /// </summary>
    private List<string> _msgIdList;
    private List<WKNIMConcreteMessage> _msgList;
    private UIListView _viewList;
    /// <summary>
    /// LoadData only rebuilds while this is set; OnInit and inserts with a leading value other than
    /// 1 set it, and LoadData and OnHide clear it.
    /// </summary>
    private bool _isDataDirty;

    private UIInputField _inputField;
    private Transform _popWindowTransform;

    private GameObject panelEmpty;

    private UIButton _sendBtn;

    private Transform _targetTransform;
    private float _windowEndY, _windowStartY;

    private Tweener _showTweener;

    /// <summary>
    /// Resting position captured in OnInit; the hidden position is 500 units below it.
    /// </summary>
    private Vector2 _popWindowOriginalPos;

    /// <summary>
    /// Convert.ToInt32 accepts either a numeric or a string uid; a null param keeps the uid from
    /// the previous opening.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            _uid = Convert.ToInt32(param);
            Uid = _uid;
        }
        base.LoadPrefab("DlgWKChatRoomPrivateChat", closeF, trs);
    }

    /// <summary>
    /// Drops messages and cached cell transforms; _data and the uid are left as they are.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        _msgIdList?.Clear();
        _msgList?.Clear();
        cellTransDic?.Clear();
    }

    public override void OnInit(GameObject go)
    {
        var rectTransform = go.transform.rectTransform();

        // Zero offsets stretch the panel to fill its parent.
        rectTransform.offsetMin = new Vector2(0, 0);
        rectTransform.offsetMax = new Vector2(0, 0);

        // Widgets are fetched by position in the prefab's related object array, so these indexes
        // must match the prefab.
        var widgets = m_Dlg.relatedGameObject;
        m_Cmp["input_field"] = widgets[3].GetComponent<UIInputField>();
        _viewList = widgets[0].GetComponent<UIListView>();
        _inputField = widgets[1].GetComponent<UIInputField>();
        _popWindowTransform = widgets[2].transform;
        panelEmpty = widgets[3];
        _targetTransform = widgets[4].transform;
        _sendBtn = widgets[6].GetComponent<UIButton>();
        _isDataDirty = true;

        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(120, 1000, OnMsgItemChange);
        SetEvent(10, 311, OnSendButtonClick);

        AddInputNameClickEvent();

        // The panel starts 500 units below its rest position and tweens to 12 units above it in
        // 0.2 s; only when that finishes are offsetMin zeroed and the input field and send button
        // shown.
        _popWindowOriginalPos = _popWindowTransform.localPosition;
        _popWindowTransform.rectTransform().localPosition =
            new Vector2(_popWindowOriginalPos.x, _popWindowOriginalPos.y - 500);
        _showTweener = _popWindowTransform.rectTransform().DOLocalMoveY((_popWindowOriginalPos.y + 12), 0.2f)
            .OnComplete(() =>
            {
                _popWindowTransform.rectTransform().offsetMin = new Vector2(0, 0);
                _inputField.gameObject.SetActive(true);
                _sendBtn.gameObject.SetActive(true);
            });
    }

    /// <summary>
    /// b is an object array of [row index, cell Transform]; indexes past the end of _data are
    /// ignored. Both child views are hidden first so a reused cell never shows both: cellType -1
    /// shows child 0, any other value shows child 1.
    /// </summary>
    private void OnMsgItemChange(int a, object b)
    {
        var param = b as object[];
        var index = (int)param[0];
        var trans = param[1] as Transform;

        if (_data.Count > index)
        {
            var item = _data[index];

            var go = trans.GetComponent<UIItem>().relatedGameObject;

            go[0].SetActive(false);
            go[1].SetActive(false);
            int targetIndex = item.cellType == -1 ? 0 : 1;
            go[targetIndex].SetActive(true);
            go[targetIndex].GetComponent<WKChatRoomPrivateMsgCellView>().SetData(item);
            cellTransDic[index] = trans;
        }
    }

    /// <summary>
    /// obj is [row index, icon url]; only a row already bound through OnMsgItemChange is updated,
    /// and the same child choice by cellType is used.
    /// </summary>
    private void RefreshCellIcon(object obj)
    {
        object[] param = (object[]) obj;
        int index = (int) param[0];
        string iconUrl = param[1].ToString();

        Transform item;
        if (_data.Count > index && cellTransDic.TryGetValue(index, out item))
        {
            var data = _data[index];

            GameObject[] go = item.GetComponent<UIItem>().relatedGameObject;
            int targetIndex = data.cellType == -1 ? 0 : 1;
            go[targetIndex].GetComponent<WKChatRoomPrivateMsgCellView>().SetIcon(iconUrl);
        }
    }

    /// <summary>
    /// The four subscriptions here are removed one for one in OnHide.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("REFRESH_ONE_NIM_NEW_MESSAGE_WK", OnReceivedNimMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GET_PRIVATE_CHAT_NEW_MESSAGE", GetNewNimMessage);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GET_HISTORY_MESSAGE_AND_LOAD_DATA", LoadDataEvent);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("PRIVATE_CHAT_SET_CALL_ICON_WK",RefreshCellIcon);
        InitView();
    }

    /// <summary>
    /// New lists mean ids held during an earlier opening no longer block messages as duplicates.
    /// </summary>
    private void InitView()
    {
        _startTime = 0;
        cellTransDic?.Clear();

        _msgIdList = new List<string>();
        _msgList = new List<WKNIMConcreteMessage>();

        GetHistoryMessage(_startTime);
    }

    private void OnInputFieldEndEdit(int arg1, object arg2)
    {
        SendInputFieldTxt();
    }

    private void SendInputFieldTxt()
    {
        Debugger.Log("[DlgWKChatRoomPrivateChat]SendInputFieldTxt");

        string text = _inputField.text;

        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        if (!string.IsNullOrEmpty(_uid.ToString()))
        {
            IxsaRa.Singleton<WKNimMod>.Inst.SendTextMsgWK(text, _uid.ToString());
        }
        // The field is cleared only after a send was attempted; empty text returns early and
        // leaves it alone.
        _inputField.text = string.Empty;
    }

    private void AddInputNameClickEvent()
    {
        var eventTrigger = _inputField.gameObject.GetOrAddComponent<EventTrigger>();
        var clickEntry = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerClick
        };
        eventTrigger.triggers.Add(clickEntry);
    }

    private void GetHistoryMessage(long startTime)
    {
        // Requests up to Limit (3) stored messages from _startTime, with a leading argument of 1.
        IxsaRa.Singleton<WKNimMod>.Inst.GetSessionMessageLogLocallyWK(1, _uid.ToString(), Limit, startTime, _msgIdList);
    }

    private void OnReceivedNimMsg(object obj)
    {
        // A new-message notification requests just one message from start time 0, with a leading
        // argument of 2.
        IxsaRa.Singleton<WKNimMod>.Inst.GetSessionMessageLogLocallyWK(2, _uid.ToString(), 1, 0, _msgIdList);

    }

    private void GetNewNimMessage(object obj)
    {
        // info is [leading value, message JSON]; anything shorter than two elements is ignored.
        object[] info = (object[])obj;
        if (info.Length < 2)
            return;

        int limitIndex = Convert.ToInt32(info[0]);
        string msgStrTemp = info[1].ToString();
        Debugger.LogError("msgStr1===" + msgStrTemp);
        // The first parse only reads MessageType; the JSON is then parsed again into the matching
        // subclass so its type-specific fields are kept. Any other type stays as the base class.
        WKNIMConcreteMessage msgTemp = JsonConvert.DeserializeObject<WKNIMConcreteMessage>(msgStrTemp);
        Debugger.LogError("消息类型===" + ((int) msgTemp.MessageType));
        if (msgTemp.MessageType == WKNIMMessageType.kNIMMessageTypeText)
        {
            msgTemp = JsonConvert.DeserializeObject<WKNIMTextMessage>(msgStrTemp);
            Debugger.LogError("文本类型消息");
        }
        else if (msgTemp.MessageType == WKNIMMessageType.kNIMMessageTypeImage)
        {
            msgTemp = JsonConvert.DeserializeObject<WKNIMImageMessage>(msgStrTemp);
            Debugger.LogError("图片类型消息");
        }
        else if (msgTemp.MessageType == WKNIMMessageType.kNIMMessageTypeAudio)
        {
            msgTemp = JsonConvert.DeserializeObject<WKNIMAudioMessage>(msgStrTemp);
        }
        else if (msgTemp.MessageType == WKNIMMessageType.kNIMMessageTypeTips)
        {
            msgTemp = JsonConvert.DeserializeObject<WKNIMTipMessage>(msgStrTemp);
        }
        else if (msgTemp.MessageType == WKNIMMessageType.kNIMMessageTypeCustom)
        {
            msgTemp = JsonConvert.DeserializeObject<WKNIMCustomMessage<object>>(msgStrTemp);
        }

        if (limitIndex == 1)
        {
            // With a leading value of 1 a new message is appended at the end, and the dirty flag
            // is not set.
            if (_msgIdList.Contains(msgTemp.ClientMsgID))
                return;
            _msgList.Add(msgTemp);
            _msgIdList.Add(msgTemp.ClientMsgID);
        }
        else
        {
            if (_msgIdList.Contains(msgTemp.ClientMsgID))
                return;

            // Otherwise the message goes to the front and the lists stay capped at three. Example:
            // messages [A,B,C] with ids [a,b,c], adding D, gives [D,A,B] and ids [a,b,d].
            if (_msgList.Count >= 3)
            {
                _msgList.RemoveAt(2);
            }
            _msgList.Insert(0, msgTemp);
            if (_msgIdList.Count >= 3)
            {
                _msgIdList.RemoveAt(2);
            }
            _msgIdList.Add(msgTemp.ClientMsgID);
            _isDataDirty = true;
        }
    }

    private void LoadDataEvent(object obj)
    {
        // obj must be a bool; true updates the list in place, false resizes it.
        LoadData((bool)obj);
    }

    private void LoadData(bool isUpdate = false)
    {
        if (!_isDataDirty)
        {
            return;
        }

        // The flag is cleared before the empty check, so an empty list shows the empty panel and
        // nothing more happens until the flag is set again.
        _isDataDirty = false;

        if (_msgList.Count < 1)
        {
            panelEmpty.SetActive(true);
            return;
        }

        panelEmpty.SetActive(false);
        _data.Clear();
        var tempIndex = 0;
        long addTimeMS = 0;
        // Walks _msgList from end to start, so the message at index 0, where GetNewNimMessage
        // inserts, becomes the last row.
        for (var i = _msgList.Count - 1; i >= 0; i--)
        {
            var nimMsg = _msgList[i];
            //起始时间比Cell中最上面的时间大于5分钟
            if (nimMsg.TimeStamp - addTimeMS > 5 * 60 * 1000)
            {
                addTimeMS = nimMsg.TimeStamp;
            }

            // Every message that is not refused is marked read, including tips and custom messages
            // that are skipped below. SET_MESSAGE_LOG_STATUS is sent only while wkEventOff is
            // false.
            if (nimMsg.MsgLogStatus != WKNIMMsgLogStatus.kNIMMsgLogStatusRefused)
            {
                nimMsg.MsgLogStatus = WKNIMMsgLogStatus.kNIMMsgLogStatusRead;
                if (!IxsaRa.Singleton<WKNimMod>.Inst.wkEventOff)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SET_MESSAGE_LOG_STATUS",
                        nimMsg.ClientMsgID);
                }
            }

            if (nimMsg.MessageType == WKNIMMessageType.kNIMMessageTypeTips)
            {
                continue;
            }

            if (nimMsg.MessageType == WKNIMMessageType.kNIMMessageTypeCustom)
            {
                // The serialize and deserialize round trip gives a custom-message object whatever
                // the runtime class. Its payload is read from Extention when that is not empty,
                // otherwise from CustomContent with literal backslash-r-backslash-n sequences
                // removed.
                var customMsg = JsonConvert.DeserializeObject<WKNIMCustomMessage<object>>(JsonConvert.SerializeObject(nimMsg));
                // Only payload types 11, 13, 14 and 20, as listed in the comment block, become
                // rows.
                var notificationCustomMessage = JsonConvert.DeserializeObject<WKNimMsgResponse>(string.IsNullOrEmpty(customMsg.Extention)?customMsg.CustomContent.ToString().Replace("\\r\\n", ""):customMsg.Extention);
                /*{"type":14,"uid":"45","rv":64}——送出致命链接
 * {"type":13,"text":"{\"error_code\":0,\"error_message\":\"OK\"}","uid":"45"}——送出致命链接情况回复
 * {"type":11,"rv":64.0,"uid":"35"}——代表送出礼物
 * {"type":20,"friendLvl":7,"uid":"20"}——代表送出代表送出亲密度等级的礼物*/
                if (notificationCustomMessage.type != 11 && notificationCustomMessage.type != 13 &&
                    notificationCustomMessage.type != 14 && notificationCustomMessage.type != 20)
                    continue;
            }

            // tempIndex advances only when a row is added, so dataIndex always matches the row's
            // position in _data.
            var item = new WKPrivateMsgCellData
            {
                cellType = nimMsg.ReceiverID == _uid.ToString() ? 1 : -1, //1：自己发送；-1：自己接收
                nimMsg = nimMsg,
                dataIndex = tempIndex
            };
            _data.Add(item);
            tempIndex++;
        }

        ResizeScroller(isUpdate);
    }

    private void ResizeScroller(bool isUpdate = false)
    {
        if (isUpdate)
        {
            _viewList.UpdateInfoList(_data.Count, true);
        }
        else
        {
            _viewList.ReSize(_data.Count, 0, true, true);
        }
    }

    /// <summary>
    /// DOTween.Kill with complete set to true runs the show tween's OnComplete before killing it,
    /// so the input and send button are still shown. The panel is then put back at its hidden
    /// position.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("REFRESH_ONE_NIM_NEW_MESSAGE_WK", OnReceivedNimMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GET_PRIVATE_CHAT_NEW_MESSAGE", GetNewNimMessage);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GET_HISTORY_MESSAGE_AND_LOAD_DATA", LoadDataEvent);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("PRIVATE_CHAT_SET_CALL_ICON_WK", RefreshCellIcon);

        if (_showTweener != null)
        {
            DOTween.Kill(_showTweener, true);
        }

        _msgIdList?.Clear();
        _msgList?.Clear();
        _isDataDirty = false;
        _popWindowTransform.localPosition =
            new Vector2(_popWindowOriginalPos.x, _popWindowOriginalPos.y - 500);
    }

    private void OnCloseButtonClick(int a, object b)
    {
        // The exit event is sent at once, before the slide-out animation.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("EXITPRIVATECHATDETAIL",null);
        DoTweenOutAndClose();
    }

    private void OnSendButtonClick(int a, object b)
    {
        SendInputFieldTxt();
    }

    /// <summary>
    /// Slides the panel 500 units down over DoTweenTime (0.3 s), and Close runs only after the
    /// slide finishes.
    /// </summary>
    private void DoTweenOutAndClose()
    {
        var seq = DOTween.Sequence();
        var outTween =
            _popWindowTransform.rectTransform()
                .DOLocalMoveY((_popWindowOriginalPos.y - 500), DoTweenTime);
        seq.Append(outTween);
        seq.AppendCallback(Close);
        seq.Play();
    }
}
