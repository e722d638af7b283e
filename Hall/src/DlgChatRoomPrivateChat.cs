/*
 * Shows the private chat with one user, whose uid is passed to Open, as a window that slides up
 * and holds a message list and an input field. OnShow subscribes to the NIM received and
 * send-success events and loads up to Limit messages from the local log. Each later event fetches
 * only the newest message and merges it into the capped list. Every callback moves to the main
 * thread, drops ids already seen, copies the batch into TW_NimMod's per-user cache and calls
 * LoadData, which rebuilds cell data only while _isDataDirty is set. UINameStack and TopUIName
 * decide whether the back button belongs to this dialog, and raising the input field blocks
 * closing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Game.Common;
using NIM;
using NIM.Session;
using IxsaRa;
using GameCode.Scripts.Manager;

public class DlgChatRoomPrivateChat : DlgBase
{
    #region 单例
    /// <summary>
    /// Shared instance; DlgChatRoomPrivateChatMessageList opens the chat through it, so fields such
    /// as _uid persist between opens.
    /// </summary>
    public static DlgChatRoomPrivateChat _ins = new DlgChatRoomPrivateChat();
    #endregion
    
    #region 外部参数

    /// <summary>
    /// Peer account as an int, turned into a string for every NIM call and for the ReceiverID
    /// comparison in LoadData. A null param in Open leaves it unchanged, so the previous peer is
    /// reused.
    /// </summary>
    private int _uid;
    
    public int Uid;

    /// <summary>
    /// Page size of the history query, and the cap on _msgList, _msgIdList and the cached list when
    /// newer messages arrive.
    /// </summary>
    private const int Limit = 3;
    
    /// <summary>
    /// Start time passed to the first history query; InitView resets it to 0.
    /// </summary>
    private long _startTime;

    /// <summary>
    /// Client message ids already taken in, checked before adding so a message returned by both the
    /// history and the latest-message queries appears once.
    /// </summary>
    private List<string> _msgIdList;

    /// <summary>
    /// The latest-message path inserts at index 0 and LoadData walks from the last index, so index
    /// 0 is treated as the newest message.
    /// </summary>
    private List<NIMIMMessage> _msgList;

    public Dictionary<string, string> AudioDownloadDic = new Dictionary<string, string>();
    #endregion
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // Convert.ToInt32 throws if the param is not a number.
            _uid = Convert.ToInt32(param);
            Uid = _uid;
        }
        
        LoadPrefab("DlgChatRoomPrivateChat", closeF, trs, "");
        
        // Pushing the name makes this the top dialog, which NativeBackBtnEvent checks; Close pops
        // it again.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
        // Null-conditional because the lists are first created in InitView, so they are null
        // before the first show.
        _msgIdList?.Clear();
        _msgList?.Clear();
    }

    #region 内部参数
    
    /// <summary>
    /// Rebuilt by LoadData with one entry per displayed message, oldest first; OnMsgItemChange
    /// reads it by index.
    /// </summary>
    private readonly List<PrivateMsgCellData> _data = new List<PrivateMsgCellData>();
    
    // 列表
    private UIListView _viewList;

    /// <summary>
    /// Gate for LoadData: set in OnInit and whenever the latest-message callback adds a message,
    /// cleared by LoadData and OnHide.
    /// </summary>
    private bool _isDataDirty;
    
    private UIInputField _inputField;

    private Transform _popWindowTransform;

    private UIText _msgEmptyTextDesc;
    
    private UIButton _sendBtn;
    
    private Transform _targetTransform;
    
    private float _windowEndY;
    private float _windowStartY;
    private const float DoTweenTime = 0.3f;
    private Tweener _showTweener;
    private Vector2 _popWindowOriginalPos;
    /// <summary>
    /// True while the input field is raised; OnCloseButtonClick ignores clicks while it is set.
    /// </summary>
    private bool _isShowInputField;
    #endregion
    
    public override void OnInit(GameObject go)
    {
        RectTransform rect = go.transform.rectTransform();
        rect.offsetMin = new Vector2(0, 0);
        rect.offsetMax = new Vector2(0, 0);

        var related_go = m_Dlg.relatedGameObject;
        
        m_Cmp["input_field"] = related_go[3].GetComponent<UIInputField>();

        _viewList = related_go[0].GetComponent<UIListView>();
        _inputField = related_go[1].GetComponent<UIInputField>();
        _popWindowTransform = related_go[2].transform;
        _msgEmptyTextDesc = related_go[3].GetComponent<UIText>();
        _targetTransform = related_go[4].transform;
        _sendBtn = related_go[6].GetComponent<UIButton>();

        // Starts dirty so the first history load builds the list.
        _isDataDirty = true;
        
        SetEvent(10, -1, OnCloseButtonClick);
        // OnMsgItemChange fills each list cell when the list view asks for it.
        SetEvent(120, 1000, OnMsgItemChange);
        
        SetEvent(61, 100, OnInputFieldEndEdit);
        SetEvent(64, 100, OnInputFieldClick);
        SetEvent(63, 100, OnInputFieldEndClick);
        
        SetEvent(10, 311, OnSendButtonClick);
        
        AddInputNameClickEvent();

        // Stored once so every slide is measured from the layout position.
        _popWindowOriginalPos = _popWindowTransform.localPosition;

        RectTransform rect1 = _popWindowTransform.rectTransform();
        
        // Parks the window 500 units below its place; the tween slides it to 12 units above that
        // place in 0.2 s, then resets offsetMin and shows the input field and send button.
        rect1.localPosition = new Vector2(_popWindowOriginalPos.x, _popWindowOriginalPos.y - 500f);
        
        
        _showTweener = _popWindowTransform.rectTransform().DOLocalMoveY(_popWindowOriginalPos.y + 12f, 0.2f).OnComplete(() =>
        {
            RectTransform rect2 = _popWindowTransform.rectTransform();
            rect2.offsetMin = new Vector2(0, 0);
            _inputField.gameObject.SetActive(true);
            _sendBtn.gameObject.SetActive(true);
        });
    }

    public override void OnShow()
    {
        base.OnShow();
        // Subscribed here and removed in OnHide, so messages that arrive while the dialog is
        // hidden do not reach it.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("Nim_Event_OnReceived_Msg", OnReceivedNimMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("Nim_Event_SendMsgSuccess", OnSendNimMsgSuccess);
        InitView();
    }

    private void InitView()
    {
        // Fresh lists on each show, so ids from the previous peer cannot block messages of this
        // one.
        _startTime = 0;
        _msgIdList = new List<string>();
        _msgList = new List<NIMIMMessage>();
        GetHistoryMessage(this._startTime);
    }

    private void OnInputFieldEndEdit(int a, object b)
    {
        // Ending the edit both sends the text and starts lowering the window.
        SendInputFieldTxt();
        UIManager.instance.StartCoroutine(PopWindowBack());
    }
    
    private void OnInputFieldClick(int a, object b)
    {
        Debugger.Log("OnInputFieldClick==1");
        _isShowInputField = true;
        // Raises the window 650 units above its place and hides the send button until
        // PopWindowBack shows it again.
        _popWindowTransform.rectTransform().DOLocalMoveY(_popWindowOriginalPos.y + 650f, 0.2f).OnComplete(() =>
        {
            RectTransform rect2 = _popWindowTransform.rectTransform();
            rect2.offsetMin = new Vector2(0, 0);
            _sendBtn.gameObject.SetActive(false);
        });
    }
    
    private void OnInputFieldEndClick(int a, object b)
    {
        Debugger.Log("OnInputFieldClick==2");
        UIManager.instance.StartCoroutine(PopWindowBack());
    }

    /// <summary>
    /// Run on UIManager.instance; waits 0.1 s, then clears _isShowInputField and slides the window
    /// back, showing the input field and send button again.
    /// </summary>
    private IEnumerator PopWindowBack()
    {
        yield return new WaitForSeconds(0.1f);
        _isShowInputField = false;
        _popWindowTransform.rectTransform().DOLocalMoveY(_popWindowOriginalPos.y, 0.2f).OnComplete(() =>
        {
            RectTransform rect2 = _popWindowTransform.rectTransform();
            rect2.offsetMin = new Vector2(0, 0);
            _inputField.gameObject.SetActive(true);
            _sendBtn.gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    private void SendInputFieldTxt()
    {
        Debugger.Log("SendInputFieldTxt");
        string content = _inputField.text;
        // Empty input does nothing and leaves the field as it is. Otherwise the text goes to the
        // peer and the field is cleared; the sent message enters the list later through the
        // send-success event.
        if (string.IsNullOrEmpty(content))
        {
            return;
        }
        
        if (!string.IsNullOrEmpty(_uid.ToString()))
        {
            IxsaRa.Singleton<TW_NimMod>.Inst.SendTextMsg(content, _uid.ToString(), false);
        }
        
        _inputField.text = string.Empty;
    }

    #region 输入框点击事件
    private void AddInputNameClickEvent()
    {
        EventTrigger eventTrigger = _inputField.gameObject.GetOrAddComponent<EventTrigger>();
        UnityAction<BaseEventData> call = OnInputFieldClicked;
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
        entry.callback.AddListener(call);
        eventTrigger.triggers.Add(entry);
    }
    
    private void OnInputFieldClicked(BaseEventData data)
    {
        
    }
    #endregion
    
    /// <summary>
    /// 获取历史消息
    /// </summary>
    /// <param name="startTime"></param>
    private void GetHistoryMessage(long startTime)
    {
        // Reads only the local log: up to Limit messages of the P2P session with the peer, from
        // startTime, which InitView sets to 0.
        IxsaRa.Singleton<TW_NimMod>.Inst.GetSessionMessageLogLocally(_uid.ToString(), 
            NIMSessionType.kNIMSessionTypeP2P,
            Limit,
            startTime,
            GetHistoryMessageCallback);
    }
    
    private void GetHistoryMessageCallback(ResponseCode code, string accountId, NIMSessionType sType, NIM.Messagelog.MsglogQueryResult result)
    {
        // Queued to the main thread because the body changes Unity objects, which must be used
        // from that thread.
        Dispatcher.QueueOnMainThread(() =>
        {
            Debugger.Log("[chat] GetHistoryMessageCallback");
            if (code == ResponseCode.kNIMResSuccess)
            {
                List<NIMIMMessage> nimIMMessages = new List<NIMIMMessage>();
                for (int i = 0; i < result.Count; i++)
                {
                    NIMIMMessage item = result.MsglogCollection[i];
                    // Each new message is appended to both lists and to the batch stored below.
                    if (!_msgIdList.Contains(item.ClientMsgID))
                    {
                        _msgList.Add(item);
                        Debugger.Log($"[chat] query msg: {i}:{item}");
                        _msgIdList.Add(item.ClientMsgID);
                        nimIMMessages.Add(item);
                    }
                }

                // Replaces the cached entry for this peer with only the messages that were new in
                // this query.
                IxsaRa.Singleton<TW_NimMod>.Inst.ChatRoomUserToNimImMessages[_uid] = nimIMMessages;
                // LoadData rebuilds only if _isDataDirty is set at this point.
                LoadData();
            }
            else
            {
                Debugger.LogError($"获取 accountId={accountId}，NIMSessionType={sType}，发生错误，错误码：{code}");
            }
        });
    }

    private void OnMsgItemChange(int a, object b)
    {
        // param holds the cell index and the cell transform. Both child views are hidden and then
        // one is shown, so a reused cell does not keep the other layout; indexes past _data leave
        // the cell untouched.
        object[] param = (object[])b;
        int index = (int)param[0];
        Transform item = (Transform)param[1];

        if (_data.Count > index)
        {
            var ary = item.GetComponent<UIItem>().relatedGameObject;
            ary[0].SetActive(false);
            ary[1].SetActive(false);
            int t = _data[index].cellType == -1 ? 0 : 1;
            ary[t].SetActive(true);
            ary[t].GetComponent<ChatRoomPrivateMsgCellView>().SetData(_data[index]);
        }
    }

    private void OnReceivedNimMsg(object obj)
    {
        // Any received message triggers a fetch of only the newest log entry, not a full reload.
        GetLatestHistoryMessage();
    }
    
    private void GetLatestHistoryMessage()
    {
        // Limit 1 with start time 0 reads only the newest message of the session.
        IxsaRa.Singleton<TW_NimMod>.Inst.GetSessionMessageLogLocally(_uid.ToString(), 
            NIM.Session.NIMSessionType.kNIMSessionTypeP2P,
            1,
            0,
            GetLatestHistoryMessageCallBack);
    }
    
    private void GetLatestHistoryMessageCallBack(ResponseCode code, string accountId, NIMSessionType sType, NIM.Messagelog.MsglogQueryResult result)
    {
        Dispatcher.QueueOnMainThread(() =>
        {
            if (code == ResponseCode.kNIMResSuccess)
            {
                for (int i = 0; i < result.Count; i++)
                {
                    NIMIMMessage item = result.MsglogCollection[i];
                    if (!_msgIdList.Contains(item.ClientMsgID))
                    {
                        // Example with Limit 3 and _msgList [C,B,A]: the new message D removes
                        // index 2 (A) and is inserted at 0, giving [D,C,B]. _msgIdList also drops
                        // its index 2 entry but appends the new id at its end.
                        if (_msgList.Count >= Limit)
                        {
                            _msgList.RemoveAt(Limit - 1);
                        }
                        _msgList.Insert(0, item);

                        if (_msgIdList.Count >= Limit)
                        {
                            _msgIdList.RemoveAt(Limit - 1);
                        }
                        _msgIdList.Add(item.ClientMsgID);

                        // A repeated id leaves the flag clear, so LoadData below returns without
                        // work.
                        _isDataDirty = true;

                        List<NIMIMMessage> nimIMMessages;
                        // The cached list changes only if the history query stored one for this
                        // peer; at Limit or more entries it drops its last entry before the new
                        // message goes in at 0.
                        if(IxsaRa.Singleton<TW_NimMod>.Inst.ChatRoomUserToNimImMessages.TryGetValue(_uid, out nimIMMessages))
                        {
                            if (nimIMMessages.Count >= Limit)
                            {
                                nimIMMessages.RemoveAt(nimIMMessages.Count - 1);
                                nimIMMessages.Insert(0, item);
                            }
                            else
                            {
                                nimIMMessages.Insert(0, item);
                            }
                        }
                    }
                }

                // isUpdate true asks the list view to refresh its items instead of resizing from
                // scratch.
                LoadData(true);
            }
            else
            {
                Debugger.LogError($"获取 accountId={accountId}，NIMSessionType={sType}，发生错误，错误码：{code}");
            }
        });
    }

    /// <summary>
    /// 加载数据 isUpdate是局部刷新
    /// </summary>
    private void LoadData(bool isUpdate = false)
    {
        if (!_isDataDirty) {
            return;
        }

        _isDataDirty = false;

        // An empty list only shows the empty hint; _data and the list view keep their previous
        // contents.
        if (_msgList.Count < 1)
        {
            _msgEmptyTextDesc.gameObject.SetActive(true);
            return;
        }
        _msgEmptyTextDesc.gameObject.SetActive(false);
        Debugger.Log("LoadData");
        
        _data.Clear();

        int index = 0;
        long lastTimeShow = 0L;
        // Walks from the last index to 0 so cells come out oldest first; dataIndex counts only the
        // messages that are kept.
        for (int i = _msgList.Count - 1; i >= 0; i--) {

            NIMIMMessage item = _msgList[i];
            if (item.TimeStamp - lastTimeShow > 5.0 * 60 * 1000) {
                lastTimeShow = item.TimeStamp;
            }

            // Each message that is not refused is marked read, both on the object and in the NIM
            // log, before the type filters below, so skipped messages are marked too.
            if (item.MsgLogStatus != NIM.Messagelog.NIMMsgLogStatus.kNIMMsgLogStatusRefused)
            {
                item.MsgLogStatus = NIM.Messagelog.NIMMsgLogStatus.kNIMMsgLogStatusRead;
                NIM.Messagelog.MessagelogAPI.SetMsglogStatus(item.ClientMsgID, NIM.Messagelog.NIMMsgLogStatus.kNIMMsgLogStatusRead, (code, msgId) => { });
            }

            if (item.MessageType == NIMMessageType.kNIMMessageTypeTips) {
                continue;
            }

            if (item.MessageType == NIMMessageType.kNIMMessageTypeCustom)
            {
                var custom = item as NIMCustomMessage<object>;
                // Parses Extention when it is present; otherwise it parses the custom content with
                // the literal "\r\n" escape pairs removed.
                string msgString = string.IsNullOrEmpty(custom.Extention) ? custom.CustomContent.ToString().Replace("\\r\\n","") : custom.Extention;
            
                Debugger.Log("[chat] giftMsg.msgJson=" + msgString);
            
                NimMsgResponse data = null;
                try
                {
                    data = Newtonsoft.Json.JsonConvert.DeserializeObject<NimMsgResponse>(msgString);
                }
                catch (Exception e)
                {
                    Debugger.LogError("[chat] custom msg parse failed: " + e.Message);
                }
                // A parse failure or any type other than 11, 13 or 14 drops the message.
                if (data == null || (data.type != 11 && data.type != 13 && data.type != 14))
                {
                    continue;
                }
            }

            // cellType 1 when the message was sent to the peer and -1 otherwise; OnMsgItemChange
            // shows child 0 for -1 and child 1 for 1.
            _data.Add(new PrivateMsgCellData {
                cellType = item.ReceiverID == _uid.ToString() ? 1 : -1,
                nimMsg = item,
                dataIndex = index
            });
            index++;
        }

        ResizeScroller(isUpdate);
    }

    private void ResizeScroller(bool isUpdate = false)
    {
        if(isUpdate)
            _viewList.UpdateInfoList(_data.Count, true);
        else
            _viewList.ReSize(_data.Count, 0, true, true);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("Nim_Event_OnReceived_Msg", OnReceivedNimMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("Nim_Event_SendMsgSuccess", OnSendNimMsgSuccess);
        
        if (_showTweener != null)
        {
            // Completes and kills the intro tween if it is still running.
            DOTween.Kill(_showTweener, true);    
        }

        // InitView recreates the lists on the next show.
        _msgIdList?.Clear();
        _msgList?.Clear();
        
        _isDataDirty = false;

        // Puts the window back 500 units below its place, so the next build starts from the same
        // position.
        _popWindowTransform.localPosition = new Vector2(_popWindowOriginalPos.x, _popWindowOriginalPos.y - 500f);
    }

    public override void Close()
    {
        base.Close();
        
        // Pops only when this dialog is on top, so closing under another dialog leaves the stack
        // unchanged.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    public void OnCloseButtonClick(int a, object b)
    {
        Debugger.Log("OnInputFieldClick==3" + _isShowInputField);
        // While the input is raised, this button and the back button, which calls this handler,
        // are both ignored.
        if (_isShowInputField)
        {
            return;
        }
        DoTweenOutAndClose();
    }

    private void OnSendButtonClick(int a, object b)
    {
        SendInputFieldTxt();
    }

    public override void NativeBackBtnEvent(object b)
    {
        // Reacts only when this dialog is the top one on UINameStack.
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }

    #region 动效

    private void DoTweenOutAndClose()
    {
        // Slides the window 500 units down over DoTweenTime and then closes. Close already pops
        // this name when it is on top, so the check here pops again only if the next entry is the
        // same name.
        DOTween.Sequence()
            .Append(_popWindowTransform.rectTransform().DOLocalMoveY(_popWindowOriginalPos.y - 500f, DoTweenTime))
            .AppendCallback(() =>
            {
                Close();
                    
                if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
                {
                    UINameStack.Pop();
                    if (UINameStack.Count > 0)
                    {
                        TopUIName = UINameStack.Peek();
                    }
                }
            })
            .Play();
    }
    #endregion
    
    private void OnSendNimMsgSuccess(object obj)
    {
        // A sent message reaches the list the same way as a received one, through a fetch of the
        // newest log entry.
        GetLatestHistoryMessage();
    } 
}
