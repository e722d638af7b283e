/*
 * One-to-one chat screen with a single peer, keyed by _uid. Open reads the peer and entry context
 * from an object[] and loads the prefab. OnShow subscribes to message, gift, follow and
 * CheckChatV4 events, then InitView fills _msgList from the per-user cache in TW_NimMod or from a
 * local history query. LoadData flattens _msgList into _data rows with time separators, and the
 * UIListView calls OnMsgItemChange to bind each row to one of three cell views. Received or sent
 * messages trigger a one-message query whose result is prepended, and OnHide unsubscribes and
 * clears the lists.
 */
using NIM;
using IxsaRa;
using Selrevio;
using UnityEngine;
using NIM.Messagelog;
using NIM.User;
using NIM.Session;
using System;
using NimUtility;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// One row of the list view: a time separator, a centred notice or a chat bubble.
/// </summary>
public class PrivateMsgCellData
{
    /// <summary>
    /// Holds -1, 0 or 1. OnMsgItemChange adds 1 to pick the cell view, so -1 uses view 0, 0
    /// (centred rows) uses view 1, and 1 (messages addressed to the peer) uses view 2.
    /// </summary>
    public int cellType;
    /// <summary>
    /// Set to 40 for centred rows; bubble rows keep the default 0.
    /// </summary>
    public float cellSize;
    /// <summary>
    /// Null for time separator rows.
    /// </summary>
    public NIMIMMessage nimMsg;
    /// <summary>
    /// Position of the row in _data.
    /// </summary>
    public int dataIndex;
    public string midTime = "";
}

public class DlgPrivateMsg : DlgBase
{
    /// <summary>Where the chat is opened from: the first entry of Open's data, nonzero in a room.</summary>
    public enum SourceType
    {
        DlgUserCenter = 0,
    }

    /// <summary>
    /// Peer's user id, set from Open's parameter and used in every query and event filter.
    /// </summary>
    public int _uid;

    /// <summary>
    /// Rows built by LoadData, oldest first, and read by the list view.
    /// </summary>
    private readonly List<PrivateMsgCellData> _data = new List<PrivateMsgCellData>();

    /// <summary>
    /// Page size for the history query and the size cap for the per-user cache list.
    /// </summary>
    private const int Limit = 20;

    /// <summary>
    /// Reset to 0 by InitView before the history query.
    /// </summary>
    private long _startTime = 0;
    /// <summary>
    /// Client ids of the messages in _msgList, used to skip duplicates; synthetic CheckChatV4
    /// entries are not added here.
    /// </summary>
    private List<string> _msgIdList;
    /// <summary>
    /// The newest entry is at index 0: new messages are inserted at the front, and LoadData walks
    /// from the end.
    /// </summary>
    private List<NIMIMMessage> _msgList;
    private Action _closeF;
    private string _title = "";
    private string _svga;
    /// <summary>
    /// Follow state, set by OnAttent and read by OnClickAttent.
    /// </summary>
    private AttentState _attentState;
    public bool isOpen = false;

    GmTimer _gmTimer;
    public Dictionary<string, string> AudioDownloadDic = new Dictionary<string, string>();
    public static DlgPrivateMsg _ins = new DlgPrivateMsg();

    public UIListView m_ViewList;
    /// <summary>
    /// LoadData does nothing unless this is true; it is set on init, hide and back, and whenever
    /// new messages are added.
    /// </summary>
    bool isDataDirty = false;
    /// <summary>
    /// Entry source from Open's third item; a nonzero value makes the back button close the
    /// floating window.
    /// </summary>
    int from;
    CheckChatV4Data _checkChatV4Data;

    public override void Open(Action closeF, Transform trs, object param)
    {
        _closeF = closeF;
        LoadPrefab("DlgPrivateMsg", closeF, trs);
        if (param != null)
        {
            // Expected layout: [0] is nonzero when opened from a room, [1] is the peer uid,
            // optional [2] is the source, and optional [3] is the follow state as a boxed int,
            // because it is cast rather than converted.
            object[] objs = param as object[];
            _uid = Convert.ToInt32(objs[1]);
            if (Convert.ToInt32(objs[0]) != 0)
            {
                DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.PrivateMsg;
            }

            if (objs.Length >= 3)
            {
                from = Convert.ToInt32(objs[2]);
            }

            if (objs.Length >= 4)
            {
                // Applies the initial follow state through the same handler as the refresh event,
                // passing the peer uid so its user filter passes.
                OnAttent(new object[] { _uid, (int)objs[3] });
            }

            QueryUserCard();
        }
        else
        {
            // Without parameters the room hide page is still set, and _uid keeps its previous
            // value.
            DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.PrivateMsg;
        }

        // With a close callback, the floating window gets the current room's title, cover and cid.
        if (_closeF != null)
        {
            DlgFloatData data = new DlgFloatData();
            data.m_Desc = TW_RoomMod.Inst.RoomInfo.Title;
            data.m_LoadUrl = TW_RoomMod.Inst.RoomInfo.ImgCover;
            data.m_Cid = TW_RoomMod.Inst.RoomInfo.Cid;
            DlgFloat._ins.floatdata = data;
        }

        DlgBottom._ins.Close();
        // Pushes this dialog's name; OnClickBack pops it only if it is still on top.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
        // Null-conditional because the lists exist only after InitView has run once.
        _msgIdList?.Clear();
        _msgList?.Clear();
        from = 0;
    }

    void UpdateTitle()
    {
        // m_Cmp gets its entries in OnInit; before that only _title is stored, and InitView shows
        // it later.
        if (m_Cmp.ContainsKey("title_name"))
        {
            ((UIText)m_Cmp["title_name"]).SetText(_title);
        }
    }

    void QueryUserCard()
    {
        // The title falls back to the uid text, and a cached card with an empty nickname keeps
        // that fallback.
        _title = _uid.ToString();
        UserNameCard nameCard;
        if (TW_NimMod.Inst.mUserCardDict.TryGetValue(_uid.ToString(), out nameCard))
        {
            if (nameCard != null && !string.IsNullOrEmpty(nameCard.NickName))
            {
                _title = nameCard.NickName;
                UpdateTitle();
            }
        }
        else
        {
            // On a cache miss, the async query's callback is queued onto the main thread before it
            // touches the UI.
            TW_NimMod.Inst.QueryUserCard(_uid.ToString(), (user) =>
            {
                NIM.Dispatcher.QueueOnMainThread(() =>
                {
                    if (user != null)
                    {
                        _title = user.NickName;
                        UpdateTitle();
                    }
                });
            });
        }
    }


    public override void OnInit(GameObject Go)
    {
        var go = m_Dlg.relatedGameObject;
        // Prefab order in relatedGameObject: 1 is the title, 2 to 8 the input controls, 9 the gift
        // animation template, 10 its parent, 11 the follow icon and 12 the list view.
        m_Cmp["title_name"] = go[1].GetComponent<UIText>();
        m_Cmp["btn_activated"] = go[2].GetComponent<UIButton>();
        m_Cmp["input_field"] = go[3].GetComponent<UIInputField>();
        m_Cmp["btn_emoji"] = go[4].GetComponent<UIButton>();
        m_Cmp["btn_mic"] = go[5].GetComponent<UIButton>();
        m_Cmp["btn_image"] = go[6].GetComponent<UIButton>();
        m_Cmp["btn_camera"] = go[7].GetComponent<UIButton>();
        m_Cmp["btn_gift"] = go[8].GetComponent<UIButton>();
        m_Cmp["PrefabSvga"] = go[9];
        m_Cmp["ShowSvga"] = go[10];
        m_Cmp["AttentBtn"] = go[11].GetComponent<UIImage>();
        m_ViewList = go[12].GetComponent<UIListView>();
        // Marks the data dirty so the first LoadData after init builds rows.
        isDataDirty = true;
    }

    void InitView()
    {
        UpdateTitle();
        _startTime = 0;
        // New lists on each show; OnHide cleared the old ones.
        _msgIdList = new List<string>();
        _msgList = new List<NIMIMMessage>();
        InitEvent();

        List<NIMIMMessage> nIMIMMessages;
        // Cached messages for this peer are copied in, skipping repeated client ids, and shown at
        // once; otherwise up to Limit messages are read from local history.
        bool finish = TW_NimMod.Inst.UserToNimImMessages.TryGetValue(_uid, out nIMIMMessages);
        if (finish)
        {
            for (int i = 0; i < nIMIMMessages.Count; i++)
            {
                NIMIMMessage message = nIMIMMessages[i];
                if (!_msgIdList.Contains(message.ClientMsgID))
                {
                    _msgList.Add(message);
                    _msgIdList.Add(message.ClientMsgID);
                }
            }

            LoadData();
        }
        else
        {
            GetHistoryMessage(_startTime);
        }
    }

    public override void OnShow()
    {
        StatusBarController.Inst.Show();
        base.OnShow();
        isOpen = true;
        // Opens the expression and input panel for this peer; OnHide closes it.
        DlgPrivateMsgExpression._ins.Open(null, null, new DlgPrivateMsgExpression.PrivateMsgExpressionOpenStruct
        {
            isTextInputMode = false,
            to_userid = _uid.ToString()
        });

        // Listeners are added before InitView and the CheckChatV4 request, so a reply to that
        // request reaches CheckChatV4; OnHide removes each of them.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("Nim_Event_OnReceived_Msg", OnReceivedNimMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("Nim_Event_SendMsgSuccess", OnSendNimMsgSuccess);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("Nim_Event_SendGift", OnSendGift);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshAttentState", OnAttent);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CheckChatV4", CheckChatV4);

        TW_NimMod.Inst.GetTeacherMainInfo(_uid.ToString(), TW_PlayerMod.Inst.m_SelfUserInfo.uid.ToString());


        InitView();

        TW_NimMod.Inst.CheckChatV4(_uid);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        DlgPrivateMsgExpression._ins.Close();
        LE_Single<LE_Event_Mgr>.Get().DelEvent("Nim_Event_OnReceived_Msg", OnReceivedNimMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("Nim_Event_SendMsgSuccess", OnSendNimMsgSuccess);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("Nim_Event_SendGift", OnSendGift);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshAttentState", OnAttent);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CheckChatV4", CheckChatV4);
        isOpen = false;
        // Dirty again so the next OnShow rebuilds the rows from scratch.
        isDataDirty = true;
        _msgIdList?.Clear();
        _msgList?.Clear();
        from = 0;
    }

    void InitEvent()
    {
        SetEvent(10, -1, OnClickBack); //返回
        SetEvent(10, 100, OnClickNameEdit); //备注
        SetEvent(10, 101, OnClickFollow); //关注
        SetEvent(10, 102, OnClickShare); //分享
        SetEvent(10, 200, OnClickAttent); //关注
        SetEvent(120, 1000, OnMsgItemChange); //Item刷新
        SetEvent(10, 6088, OnUserMainClick); // 用户个人主页
    }

    void OnUserMainClick(int arg1, object arg2)
    {
        TW_PlayerMod.Inst.GetUserInfoByUid(_uid, (userinfo) =>
        {
            if (userinfo != null)
            {
                // The home page opens only when teacher is 1 or vip is above 1; a failed lookup
                // shows the same toast.
                if (userinfo.teacher == 1 || userinfo.vip > 1)
                {
                    DlgUserMainPage._ins.Open(null, null, new object[] { _uid, 1 });
                }
                else
                {
                    UIHallUtils.ShowToast("暂无法查看该用户个人主页");
                }
            }
            else
            {
                UIHallUtils.ShowToast("暂无法查看该用户个人主页");
            }
        });
    }

    void OnClickBack(int a, object b)
    {
        // Clears the peer's unread marker in the user list only while logged in to NIM.
        if (TW_NimMod.Inst.IsLogin)
        {
            DlgMessageUserList._ins.ClearRed(_uid);
        }

        if (from != 0)
        {
            DlgFloat._ins.Close();
        }

        if (_closeF != null)
        {
            _closeF();
        }

        isDataDirty = true;
        Close();
        // Pops only when this dialog is on top, then exposes the next name as TopUIName.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
        
    }

    protected override void OnEsc()
    {
        OnClickBack(0, null);
        
    }

    void OnClickNameEdit(int a, object b)
    {
        UIHallUtils.ShowToast("功能开发中");
    }

    void OnClickFollow(int a, object b)
    {
        UIHallUtils.ShowToast("功能开发中");
    }

    void OnClickShare(int a, object b)
    {
        DlgChatSetting._ins.Open(null, null, _uid);
    }

    void OnClickAttent(int a, object b)
    {
        // Attent and AttentBack call Attend; any other state, such as Attented, calls UnAttend, so
        // the button toggles.
        if (_attentState == AttentState.Attent || _attentState == AttentState.AttentBack)
        {
            TW_NimMod.Inst.Attend(_uid);
        }
        else
        {
            TW_NimMod.Inst.UnAttend(_uid);
        }
    }

    void ResizeScroller(bool isUpdate = false)
    {
        // Incremental loads (LoadData(true)) refresh through UpdateInfoList, while full loads call
        // ReSize.
        if (isUpdate)
        {
            m_ViewList.UpdateInfoList(_data.Count, true);
        }
        else
        {
            m_ViewList.ReSize(_data.Count, 0, true);
        }
    }

    void OnMsgItemChange(int a, object b)
    {
        // b is { row index, item Transform }; an index past the end of _data is ignored.
        object[] objs = b as object[];
        int index = (int)objs[0];
        Transform tra = (Transform)objs[1];

        if (_data.Count > index)
        {
            GameObject[] loadObj = tra.GetComponent<UIItem>().relatedGameObject;
            // All three cell views are hidden, then the one at cellType + 1 is shown and bound to
            // the row.
            loadObj[0].SetActive(false);
            loadObj[1].SetActive(false);
            loadObj[2].SetActive(false);

            int playerType = _data[index].cellType + 1;
            loadObj[playerType].SetActive(true);
            loadObj[playerType].GetComponent<PrivateMsgCellView>().SetData(_data[index]);
        }
    }


    //加载数据
    void LoadData(bool isUpdate = false)
    {
        if (!isDataDirty)
        {
            return;
        }

        // The flag is cleared first, so an empty _msgList also consumes it and leaves the list
        // view untouched.
        isDataDirty = false;

        if (_msgList.Count < 1)
        {
            return;
        }

        _data.Clear();

        // Five minutes in milliseconds (300000).
        const long timestampInterval = 5 * 60 * 1000;
        int curIndex = 0;
        // Starting at 0 gives the oldest message a separator.
        long latestTimeStamp = 0;
        for (int i = _msgList.Count - 1; i >= 0; i--)
        {
            NIMIMMessage message = _msgList[i];
            // A separator is added when more than 5 minutes have passed since the last separator,
            // not the last message: messages at 0, 3 and 6 minutes get separators before the first
            // and the third.
            if (message.TimeStamp - latestTimeStamp > timestampInterval)
            {
                string midTime = DateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestamp(message.TimeStamp, true, true);
                _data.Add(new PrivateMsgCellData()
                    {cellType = 0, nimMsg = null, dataIndex = curIndex, midTime = midTime, cellSize = 40});
                curIndex++;
                latestTimeStamp = message.TimeStamp;
            }

            // Every message that was not refused is marked read both in memory and in the local
            // log; the status callback ignores its result.
            if (NIMMsgLogStatus.kNIMMsgLogStatusRefused != message.MsgLogStatus)
            {
                message.MsgLogStatus = NIMMsgLogStatus.kNIMMsgLogStatusRead;
                NIM.Messagelog.MessagelogAPI.SetMsglogStatus(message.ClientMsgID,
                    NIMMsgLogStatus.kNIMMsgLogStatusRead, (code, msgId) =>
                    {
                    });
            }

            // Tip messages and type-2000 messages become centred rows carrying their own time
            // text.
            if (message.MessageType == NIMMessageType.kNIMMessageTypeTips)
            {
                _data.Add(new PrivateMsgCellData()
                {
                    cellType = 0, cellSize = 40, nimMsg = message, dataIndex = curIndex,
                    midTime = DateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestamp(message.TimeStamp, true, true)
                });
                curIndex++;
            }
            else if ((int)message.MessageType == 2000)
            {
                _data.Add(new PrivateMsgCellData()
                {
                    cellType = 0, cellSize = 40, nimMsg = message, dataIndex = curIndex,
                    midTime = DateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestamp(message.TimeStamp, true, true)
                });
                curIndex++;
            }
            else if (message.MessageType == NIMMessageType.kNIMMessageTypeCustom)
            {
                NIMCustomMessage<object> cmsg = message as NIM.NIMCustomMessage<object>;
                // Uses the extension when it is set; otherwise it uses the custom content with
                // literal backslash-r-backslash-n text removed. The result is then parsed as
                // NimMsgResponse.
                string extStr = string.IsNullOrEmpty(cmsg.Extention)
                    ? cmsg.CustomContent.ToString().Replace("\\r\\n", "")
                    : cmsg.Extention;
                Debugger.Log($"kNIMMessageTypeCustom={extStr}");
                NimMsgResponse rsp = null;
                try
                {
                    rsp = JsonConvert.DeserializeObject<NimMsgResponse>(extStr);
                }
                catch (Exception e)
                {
                    Debugger.LogError("kNIMMessageTypeCustom parse failed: " + e.Message);
                }
                // A payload that does not parse is skipped.
                if (rsp == null)
                {
                    continue;
                }
                // Only response types 11, 13, 14 and 20 get bubble rows; other parsed types get a
                // centred row.
                if (rsp.type != 11
                    && rsp.type != 13
                    && rsp.type != 14
                    && rsp.type != 20)
                {
                    _data.Add(new PrivateMsgCellData()
                    {
                        cellType = 0, cellSize = 40, nimMsg = message, dataIndex = curIndex,
                        midTime = DateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestamp(message.TimeStamp, true, true)
                    });
                    curIndex++;
                    continue;
                }

                // The bubble side is 1 when the message is addressed to the peer, otherwise -1.
                _data.Add(new PrivateMsgCellData()
                    {cellType = message.ReceiverID == _uid.ToString() ? 1 : -1, nimMsg = message, dataIndex = curIndex});
                curIndex++;
            }
            else
            {
                _data.Add(new PrivateMsgCellData()
                    {cellType = message.ReceiverID == _uid.ToString() ? 1 : -1, nimMsg = message, dataIndex = curIndex});
                curIndex++;
            }
        }

        ResizeScroller(isUpdate);
    }

    /// <summary>
    /// 加载历史消息
    /// </summary>
    void GetHistoryMessage(long startTime)
    {
        // Reads up to Limit messages of the P2P session from the local store, starting at
        // startTime.
        TW_NimMod.Inst.GetSessionMessageLogLocally(_uid.ToString(), NIMSessionType.kNIMSessionTypeP2P, Limit,
            startTime, GetHistoryMessageCallback);
    }

    /// <summary>
    /// 加载最新消息
    /// </summary>
    void GetLatestHistoryMessage()
    {
        // Reads just one message with start time 0; this runs after each receive or send event.
        TW_NimMod.Inst.GetSessionMessageLogLocally(_uid.ToString(), NIMSessionType.kNIMSessionTypeP2P, 1, 0,
            GetLatestHistoryMessageCallBack);
    }

    void GetLatestHistoryMessageCallBack(ResponseCode code, string accountId, NIMSessionType sType,
        MsglogQueryResult result)
    {
        // The work is queued onto the main thread because it changes the lists and the list view.
        Dispatcher.QueueOnMainThread(() =>
        {
            if (code == ResponseCode.kNIMResSuccess)
            {
                for (int i = 0; i < result.Count; i++)
                {
                    NIMIMMessage msg = result.MsglogCollection[i];

                    if (!_msgIdList.Contains(msg.ClientMsgID))
                    {
                        // Unseen messages go to the front of _msgList as the newest entries.
                        _msgList.Insert(0, msg);
                        _msgIdList.Add(msg.ClientMsgID);
                        isDataDirty = true;

                        bool finish =
                            TW_NimMod.Inst.UserToNimImMessages.TryGetValue(_uid, out var nIMIMMessages);
                        if (finish)
                        {
                            // Keeps the cache from growing once it holds Limit entries: at 20 the
                            // last entry is dropped before the new one is inserted, leaving 20.
                            if (nIMIMMessages.Count >= Limit)
                            {
                                nIMIMMessages.RemoveAt(nIMIMMessages.Count - 1);
                                nIMIMMessages.Insert(0, msg);
                            }
                            else
                            {
                                nIMIMMessages.Insert(0, msg);
                            }
                        }
                    }
                }

                // If no message was new, LoadData returns early unless the flag was already set.
                LoadData(true);
            }
            else
            {
                Debugger.LogError($"获取 accountId={accountId}，NIMSessionType={sType}，发生错误，错误码：{code}");
            }
        });
    }

    void GetHistoryMessageCallback(ResponseCode code, string accountId, NIMSessionType sType,
        MsglogQueryResult result)
    {
        Dispatcher.QueueOnMainThread(() =>
        {
            Debugger.Log("[dev] GetHistoryMessageCallback:" + result.Count.ToString());
            if (code == ResponseCode.kNIMResSuccess)
            {
                List<NIMIMMessage> itemList = new List<NIMIMMessage>();
                for (int i = 0; i < result.Count; i++)
                {
                    NIMIMMessage msg = result.MsglogCollection[i];
                    if (!_msgIdList.Contains(msg.ClientMsgID))
                    {
                        _msgList.Add(msg);
                        Debugger.Log($"[dev] query msg: {i}:{msg.ToString()}");
                        _msgIdList.Add(msg.ClientMsgID);
                        itemList.Add(msg);
                    }
                }

                // The cache for this peer is replaced by only the messages that were new to
                // _msgList in this batch.
                TW_NimMod.Inst.UserToNimImMessages[_uid] = itemList;

                LoadData();
            }
            else
            {
                Debugger.LogError($"获取 accountId={accountId}，NIMSessionType={sType}，发生错误，错误码：{code}");
            }
        });
    }

    /// <summary>
    /// The event payload is not used; the newest stored message is fetched instead.
    /// </summary>
    void OnReceivedNimMsg(object obj)
    {
        GetLatestHistoryMessage();
    }

    void OnAttent(object obj)
    {
        if (obj == null)
        {
            return;
        }

        // data is { user id, state }; events for other users are ignored.
        object[] data = obj as object[];
        int userId = Convert.ToInt32(data[0]);
        int state = Convert.ToInt32(data[1]);

        if (userId != _uid)
        {
            return;
        }

        // 1 maps to Attented, 2 to AttentBack and 0 to Attent, each with its own icon; other
        // values change nothing.
        if (state == 1)
        {
            _attentState = AttentState.Attented;
            ((UIImage)m_Cmp["AttentBtn"]).SetSprite("icon_has_attent");
        }
        else if (state == 2)
        {
            _attentState = AttentState.AttentBack;
            ((UIImage)m_Cmp["AttentBtn"]).SetSprite("attent_back");
        }
        else if (state == 0)
        {
            _attentState = AttentState.Attent;
            ((UIImage)m_Cmp["AttentBtn"]).SetSprite("attent");
        }
    }

    void CheckChatV4(object obj)
    {
        if (obj == null)
        {
            return;
        }

        // 私聊推送
        var lst = obj as List<CheckChatV4Data>;
        if (lst != null)
        {
            for (int i = 0; i < lst.Count; i++)
            {
                // Type 1 becomes a synthetic image message, and type 2 with a cid above 0 a
                // jump-to-room message. Both are sent as from the peer and stamped with the
                // current UTC time in ms; other types are dropped.
                if (lst[i].type == 1)
                {
                    CheckChatV4Data newData = lst[i];
                    //addpic属性
                    NimSelreVioExtendMsgImage timg = new NimSelreVioExtendMsgImage()
                    {
                        content = newData.content,
                        pic = newData.pic,
                        address = newData.address,
                        sex = newData.sex,
                        age = newData.age,
                        SenderID = _uid.ToString(),
                        TimeStamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                    };
                    // Inserted at the front as the newest entry; no client id is recorded in
                    // _msgIdList.
                    _msgList.Insert(0, timg);
                    isDataDirty = true;
                }
                else if (lst[i].type == 2)
                {
                    CheckChatV4Data newData = lst[i];
                    if (newData.cid > 0) //cid=0时,cid不处理
                    {
                        NimSelreVioExtendMsgJumpToRoom jtrMsg = new NimSelreVioExtendMsgJumpToRoom()
                        {
                            cid = newData.cid,
                            typeid = newData.typeid,
                            channel = newData.channel,
                            title = newData.title,
                            gameid = newData.gameid,
                            SenderID = _uid.ToString(),
                            TimeStamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                        };
                        _msgList.Insert(0, jtrMsg);
                        isDataDirty = true;
                    }
                }
            }

            // Runs even when nothing was added; the dirty flag decides whether the rows are
            // rebuilt.
            LoadData(true);
        }
    }

    void OnSendGift(object obj)
    {
        // The cast throws for a payload that is not a string.
        _svga = (string)obj;
        Debugger.Log("OnSendGift svga:" + _svga);
        if (!string.IsNullOrEmpty(_svga))
        {
            int count = 1;
            string url = HttpMgr.ReplacePath(_svga);
            // Each gift gets its own copy of the template under ShowSvga, which plays once and is
            // destroyed when playback ends.
            GameObject newBG = UnityEngine.Object.Instantiate(m_Cmp["PrefabSvga"] as UnityEngine.GameObject);
            newBG.transform.parent = (m_Cmp["ShowSvga"] as GameObject).transform;
            newBG.transform.localScale = Vector3.one;
            newBG.transform.localPosition = Vector3.zero;
            newBG.GetComponent<SvgaComponent>().PlaySvga(url, null, count, () =>
            {
                UnityEngine.Object.DestroyImmediate(newBG);
            });
            _svga = "";
        }
    }

    void OnSendNimMsgSuccess(object obj)
    {
        // Same refresh as on receive: fetch the newest stored message.
        GetLatestHistoryMessage();
    }
}
