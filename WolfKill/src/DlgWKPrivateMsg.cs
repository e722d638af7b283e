/*
 * Shows a private chat with one user. Open takes that user's uid. OnShow opens an expression
 * panel, subscribes event handlers, requests profile info, and asks for the message list unless
 * wkEventOff is set. Messages arrive through GetNewNimMessage, which drops duplicates by
 * ClientMsgID. LoadData turns the stored messages into row data with time separators and centered
 * system rows, then resizes the list view. OnMsgItemChange binds each row as it is shown. OnHide
 * removes the same handlers, and isDataDirty decides whether LoadData rebuilds.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GameCode.Scripts.Manager;
using Game;
using Cinemachine;
using LitJson;
using Newtonsoft.Json;
using IxsaRa;
using Spine.Unity;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// 私聊详情
/// </summary>
public class DlgWKPrivateMsg : DlgBase
{
    public static DlgWKPrivateMsg _ins = new DlgWKPrivateMsg();

    public override void Open(Action closeF, Transform trs, object param)
    {
        _closeF = closeF;
        LoadPrefab("DlgWKPrivateMsg", closeF, trs, "");
        if (param != null)
        {
            // param must be an object[] with at least two entries. Index 1 is the chat partner's
            // uid, and the optional index 2 is the source.
            object[] ar = (object[])param;
            _uid = Convert.ToInt32(ar[1]);
            if (ar.Length >= 3)
            {
                from = Convert.ToInt32(ar[2]); //来源
            }
        }
    }

    public override void Clear()
    {
        // The exit event is dispatched before base.Clear runs, and the cached lists are emptied
        // after it.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("EXITPRIVATECHATDETAIL", null);
        base.Clear();
        _msgIdList?.Clear();
        _msgList?.Clear();
        cellTransDic?.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        // The related objects are read by fixed index 1 to 12, so the prefab's relatedGameObject
        // order must match these slots.
        var cr = m_Dlg.relatedGameObject;
        //标题内容
        m_Cmp["title_name"] = cr[1].GetComponent<UIText>();
        //编辑按钮
        m_Cmp["btn_activated"] = cr[2].GetComponent<UIButton>();
        //文本输入
        m_Cmp["input_field"] = cr[3].GetComponent<UIInputField>();
        //表情按钮
        m_Cmp["btn_emoji"] = cr[4].GetComponent<UIButton>();
        //麦克风按钮
        m_Cmp["btn_mic"] = cr[5].GetComponent<UIButton>();
        //图片按钮
        m_Cmp["btn_image"] = cr[6].GetComponent<UIButton>();
        //相机按钮
        m_Cmp["btn_camera"] = cr[7].GetComponent<UIButton>();
        //礼物按钮
        m_Cmp["btn_gift"] = cr[8].GetComponent<UIButton>();
        m_Cmp["PrefabSvga"] = cr[9];
        m_Cmp["ShowSvga"] = cr[10];
        m_Cmp["AttentText"] = cr[11].GetComponent<UIText>();
        m_ViewList = cr[12].GetComponent<UIListView>();
    }

    public override void OnShow()
    {
        base.OnShow();
        isOpen = true;
        isDataDirty = true;
        // Cached row transforms are dropped on every show, so RefreshCellIcon only reaches rows
        // bound since this show.
        cellTransDic?.Clear();
        // The same open struct is passed to one of two expression panel variants, chosen by
        // AppConst.IsImport. OnClickBack closes the matching variant.
        if (AppConst.IsImport)
        {
            DlgWKPrivateMsgExpression_DD._ins.Open(null, null, new DlgWKPrivateMsgExpression_DD.PrivateMsgExpressionOpenStruct()
            {
                isTextInputMode = false,
                to_userid = _uid.ToString()
            });
        }
        else
        {
            DlgWKPrivateMsgExpression._ins.Open(null, null, new DlgWKPrivateMsgExpression.PrivateMsgExpressionOpenStruct()
            {
                isTextInputMode = false,
                to_userid = _uid.ToString()
            });
        }
        // Each handler added here is removed in OnHide. Adding or removing one in only one place
        // leaves the two out of step.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("NIM_EVENT_SEND_GIFT_WK", OnSendGift);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshAttentState_WK", OnAttent);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("REFRESH_ONE_NIM_NEW_MESSAGE_WK", OnReceivedNimMsg);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SET_PRIVATE_CHAT_SENDER_NAME", SetSenderName);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GET_PRIVATE_CHAT_NEW_MESSAGE", GetNewNimMessage);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GET_HISTORY_MESSAGE_AND_LOAD_DATA", LoadDataEvent);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GET_HISTORY_MESSAGE_WK", GetHistoryMessage);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("PRIVATE_CHAT_SET_CALL_ICON_WK", RefreshCellIcon);
        WKNimMod.Inst.GetTeacherMainInfoWK(_uid.ToString(), Store.userData.uid.ToString());
        InitView();
        // When wkEventOff is set, the sender name is never requested, so the title stays unchanged
        // until SET_PRIVATE_CHAT_SENDER_NAME arrives.
        if (WKNimMod.Inst.wkEventOff)
        {
            return;
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GET_PRIVATE_CHAT_SENDER_NAME", _uid);
    }

    private void InitView()
    {
        // Fresh lists on every show mean messages from the previous visit are gone before the list
        // request goes out.
        _msgIdList = new List<string>();
        _msgList = new List<WKNIMConcreteMessage>();
        InitEvent();
        if(WKNimMod.Inst.wkEventOff) 
        {
            return;
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GET_USER_MESSAGE_LIST_WK", _uid);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        from = 0;
        isOpen = false;
        isDataDirty = true;
        LE_Single<LE_Event_Mgr>.Get().DelEvent("NIM_EVENT_SEND_GIFT_WK", OnSendGift);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshAttentState_WK", OnAttent);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("REFRESH_ONE_NIM_NEW_MESSAGE_WK", OnReceivedNimMsg);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SET_PRIVATE_CHAT_SENDER_NAME", SetSenderName);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GET_PRIVATE_CHAT_NEW_MESSAGE", GetNewNimMessage);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GET_HISTORY_MESSAGE_AND_LOAD_DATA", LoadDataEvent);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GET_HISTORY_MESSAGE_WK", GetHistoryMessage);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("PRIVATE_CHAT_SET_CALL_ICON_WK", RefreshCellIcon);
    }

    private void SetSenderName(object obj)
    {
        // The name is stored even when the title component is missing. The key check makes the
        // handler do nothing to the UI if m_Cmp has not been filled yet.
        _title = obj.ToString();
        if (m_Cmp.ContainsKey("title_name"))
        {
            Tp<UIText>.Get(m_Cmp["title_name"])
                .SetText(_title);
        }
    }

    /// <summary>
    /// 事件
    /// </summary>
    private void InitEvent()
    {
        // Controls -1, 100, 101, 102 and 200 are bound to the back, edit, follow, share and
        // attention handlers. Control 1000 receives list row changes.
        SetEvent(10, -1, OnClickBack);
        SetEvent(10, 100, OnClickNameEdit);
        SetEvent(10, 101, OnClickFollow);
        SetEvent(10, 102, OnClickShare);
        SetEvent(10, 200, OnClickAttent);

        SetEvent(120, 1000, OnMsgItemChange);
    }

    private void OnClickBack(int a, object b)
    {
        // The partner close callback runs first when set. In both branches the expression panel
        // variant chosen in OnShow is then closed.
        if (AppConst.IsImport)
        {
            if (_closeF != null)
            {
                _closeF();
                DlgWKPrivateMsgExpression_DD._ins.Close();
            }
            else
            {
                DlgWKPrivateMsgExpression_DD._ins.Close();
            }
        }
        else
        {
            if (_closeF != null)
            {
                _closeF();
                DlgWKPrivateMsgExpression._ins.Close();
            }
            else
            {
                DlgWKPrivateMsgExpression._ins.Close();
            }
        }

        // Marking the data dirty makes the next LoadData rebuild after the dialog reopens.
        isDataDirty = true;
        Close();
    }

    private void OnClickNameEdit(int a, object b)
    {
        CommonUIUtils.ShowToast(10190027);
    }
    
    private void OnClickFollow(int a, object b)
    {
        CommonUIUtils.ShowToast(10190027);
    }
    
    private void OnClickShare(int a, object b)
    {
    }

    private void OnClickAttent(int a, object b)
    {
        // The loading overlay is hidden inside each request callback, including the empty-response
        // path.
        CommonUIUtils.ShowLoading(15f, 10180006);
        // Attent and AttentBack both send an add request. Any other state, such as Attented, sends
        // a cancel request.
        if (_attentState == AttentState.Attent || _attentState == AttentState.AttentBack)
        {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.AddAttention, _uid), "", delegate(string json)
            {
                CommonUIUtils.HideLoading();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                WKCommonRootResponse response = JsonConvert.DeserializeObject<WKCommonRootResponse>(json);
                Debugger.Log("AddAttention:" + response.error);
                if (response.error != 0)
                {
                    // A nonzero error code returns silently, leaving the state and label
                    // unchanged.
                    return;
                }
                CommonUIUtils.ShowToast("关注成功");
                Tp<UIText>.Get(m_Cmp["AttentText"]).SetText("已关注");
                _attentState = AttentState.Attented;
            });
            return;
        }
        
        HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.CancelAttention, _uid), "", delegate(string json)
        {
            CommonUIUtils.HideLoading();
            if (string.IsNullOrEmpty(json))
            {
                CommonUIUtils.ShowToast("数据获取失败");
                return;
            }

            WKCommonRootResponse response = JsonConvert.DeserializeObject<WKCommonRootResponse>(json);
            if (response.error != 0)
            {
                return;
            }
            // After a cancel, the state is not set here. It is refreshed by requesting the profile
            // info again.
            WKNimMod.Inst.GetTeacherMainInfoWK(_uid.ToString(), Store.userData.uid.ToString());
        });
    }

    private readonly List<WKPrivateMsgCellData> _data = new List<WKPrivateMsgCellData>();
    private string _title = "";

    /// <summary>
    /// isUpdate is the value passed through LoadData. True calls UpdateInfoList; false calls
    /// ReSize, both with the current row count.
    /// </summary>
    private void ResizeScroller(bool isUpdate = false)
    {
        if (isUpdate)
        {
            m_ViewList.UpdateInfoList(_data.Count, true);
        }
        else
        {
            m_ViewList.ReSize(_data.Count, 0, true, true);
        }
    }

    private void OnMsgItemChange(int a, object b)
    {
        // b is an object[] holding the row index and its Transform. Indexes at or past _data.Count
        // leave the row untouched.
        object[] ar = b as object[];
        int index = (int)ar[0];
        Transform trs = (Transform)ar[1];
        if (_data.Count > index)
        {
            GameObject[] cr = trs.GetComponent<UIItem>().relatedGameObject;
            cr[0].SetActive(false);
            cr[1].SetActive(false);
            cr[2].SetActive(false);
            // cellType -1, 0 and 1 map to related objects 0, 1 and 2. Only that one layout is
            // shown and given the row data.
            int idx = _data[index].cellType + 1;
            cr[idx].SetActive(true);
            cr[idx].GetComponent<WKPrivateMsgCellView>().SetData(_data[index]);
            // Each bound row's transform is remembered by data index so a later icon update can
            // find the view.
            cellTransDic[index] = trs;
        }
    }
    
    
    private void RefreshCellIcon(object obj)
    {
        // args is an object[] holding a data index and an icon URL. The update is applied only if
        // that index was bound by OnMsgItemChange.
        object[] args = (object[])obj;
        int index = (int)args[0];
        string url = args[1].ToString();
        if (_data.Count > index)
        {
            if (cellTransDic.TryGetValue(index, out var trs))
            {
                WKPrivateMsgCellData dt = _data[index];
                GameObject[] cr = trs.GetComponent<UIItem>().relatedGameObject;
                int idx = dt.cellType + 1;
                cr[idx].GetComponent<WKPrivateMsgCellView>().SetIcon(url);
            }
        }
    }

    private void LoadDataEvent(object obj)
    {
        LoadData((bool)obj);
    }
    
    private void LoadData(bool isUpdate = false)
    {
        // Returning on clean data prevents repeated events from rebuilding the same rows.
        if (!isDataDirty)
        {
            return;
        }

        // The flag is cleared before the empty check. With no messages, _data keeps its old rows
        // and a later call does nothing until something sets the flag again.
        isDataDirty = false;

        if (_msgList.Count < 1)
        {
            return;
        }

        _data.Clear();

        int virtualIdx = 0;
        long lastTime = 0;
        // _msgList is stored newest first, so walking from the last index down adds rows oldest to
        // newest.
        for (int dynamicIdx = _msgList.Count - 1; dynamicIdx >= 0; dynamicIdx--)
        {
            WKNIMConcreteMessage msg = _msgList[dynamicIdx];
            //发送的时间与上一条相差
            if (msg.TimeStamp - lastTime > 300000)
            {
                _data.Add(new WKPrivateMsgCellData
                {
                    cellType = 0,
                    nimMsg = null,
                    dataIndex = virtualIdx,
                    midTime = WKDateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestamp(msg.TimeStamp, true, true),
                    cellSize = 40
                });
                virtualIdx += 1;
                lastTime = msg.TimeStamp;
            }

            // Every message that is not refused is marked read locally, including tips. A status
            // event is sent unless wkEventOff is set.
            if (msg.MsgLogStatus != WKNIMMsgLogStatus.kNIMMsgLogStatusRefused)
            {
                msg.MsgLogStatus = WKNIMMsgLogStatus.kNIMMsgLogStatusRead;
                if (!WKNimMod.Inst.wkEventOff)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SET_MESSAGE_LOG_STATUS", msg.ClientMsgID);
                }
            }
            //提示语
            if (msg.MessageType == WKNIMMessageType.kNIMMessageTypeTips)
            {
                _data.Add(new WKPrivateMsgCellData
                {
                    cellType = 0,
                    nimMsg = msg,
                    dataIndex = virtualIdx,
                    midTime = WKDateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestamp(msg.TimeStamp, true, true),
                    cellSize = 40
                });
                virtualIdx += 1;
                continue;
            }

            switch (msg.MessageType)
            {
                //自定义消息
                case WKNIMMessageType.kNIMMessageTypeCustom:
                    var customMsg = msg as WKNIMCustomMessage<object>;
                    // The JSON is read from Extention when it is set. Otherwise it comes from
                    // CustomContent with literal backslash-r-backslash-n sequences removed.
                    WKNimMsgResponse mgr = JsonConvert.DeserializeObject<WKNimMsgResponse>(string.IsNullOrEmpty(customMsg.Extention) ? 
                        customMsg.CustomContent.ToString().Replace("\\r\\n", "") : customMsg.Extention);
                    // Custom types 11, 13, 14 and 20 fall through to a normal left or right
                    // bubble. Every other custom type becomes a centered row.
                    if (mgr.type != 11 && mgr.type != 13 && mgr.type != 14 && mgr.type != 20)
                    {
                        _data.Add(new WKPrivateMsgCellData
                        {
                            cellType = 0,
                            nimMsg = msg,
                            dataIndex = virtualIdx,
                            midTime = WKDateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestamp(msg.TimeStamp, true, true),
                            cellSize = 40
                        });
                        virtualIdx += 1;
                        continue;
                    }
                    break;
            }

            _data.Add(new WKPrivateMsgCellData
            {
                cellType = msg.ReceiverID == _uid.ToString() ? 1 : -1,
                nimMsg = msg,
                dataIndex = virtualIdx,
            });
            virtualIdx += 1;
        }

        ResizeScroller(isUpdate);
    }

    /// <summary>
    /// 获取云端历史消息
    /// </summary>
    private void GetHistoryMessage(object obj)
    {
        // Differs from GetLatestHistoryMessage only in its first two arguments (1 and 20 instead
        // of 2 and 1). Both pass the known message ids.
        WKNimMod.Inst.GetSessionMessageLogLocallyWK(1, _uid.ToString(), 20, 0, _msgIdList);
    }

    private void GetLatestHistoryMessage()
    {
        WKNimMod.Inst.GetSessionMessageLogLocallyWK(2, _uid.ToString(), 1, 0, _msgIdList);
    }

    private WKNIMConcreteMessage GetNimMessage(WKNIMConcreteMessage msg, string msgStr)
    {
        // The same JSON is parsed again into the subclass matching the MessageType read from the
        // base parse. Other types keep the base object.
        switch (msg.MessageType)
        {
            case WKNIMMessageType.kNIMMessageTypeText:
                msg = JsonConvert.DeserializeObject<WKNIMTextMessage>(msgStr);
                break;
            case WKNIMMessageType.kNIMMessageTypeImage:
                msg = JsonConvert.DeserializeObject<WKNIMImageMessage>(msgStr);
                break;
            case WKNIMMessageType.kNIMMessageTypeAudio:
                msg = JsonConvert.DeserializeObject<WKNIMAudioMessage>(msgStr);
                break;
            case WKNIMMessageType.kNIMMessageTypeTips:
                msg = JsonConvert.DeserializeObject<WKNIMTipMessage>(msgStr);
                break;
            case WKNIMMessageType.kNIMMessageTypeCustom:
                msg = JsonConvert.DeserializeObject<WKNIMCustomMessage<object>>(msgStr);
                break;
        }

        return msg;
    }

    private void GetNewNimMessage(object obj)
    {
        object[]
            args = (object[])obj;
        // Events with fewer than two arguments are ignored.
        if (args.Length < 2)
        {
            return;
        }
        int function = Convert.ToInt32(args[0]); //0:发送 1:接收
        string msgStr = args[1].ToString();
        
        WKNIMConcreteMessage msg = JsonConvert.DeserializeObject<WKNIMConcreteMessage>(msgStr);
        msg = GetNimMessage(msg, msgStr);

        if (function == 1)
        {
            // A message whose ClientMsgID is already known is dropped.
            if (_msgIdList.Contains(msg.ClientMsgID))
            {
                return;
            }

            // Appended entries end up at the start of the rebuilt rows. This branch does not mark
            // the data dirty, so a separate LoadData trigger is needed for them to show.
            _msgList.Add(msg);
            _msgIdList.Add(msg.ClientMsgID);
        }
        else
        {
            if (_msgIdList.Contains(msg.ClientMsgID))
            {
                return;
            }
            // Inserting at index 0 places the message at the newest end of the rows, and the data
            // is marked dirty so the next LoadData shows it.
            _msgList.Insert(0, msg);
            _msgIdList.Add(msg.ClientMsgID);
            isDataDirty = true;
        }
    }
    
    private void OnReceivedNimMsg(object obj)
    {
        GetLatestHistoryMessage();
    }

    private void OnAttent(object obj)
    {
        // obj must be a boxed int. Values 1, 2 and 0 set Attented, AttentBack and Attent with
        // matching labels; any other value changes nothing.
        int attent = (int)obj;
        if (attent == 1)
        {
            _attentState = AttentState.Attented;
            Tp<UIText>.Get(m_Cmp["AttentText"]).SetText("已关注");
        }
        else if (attent == 2)
        {
            _attentState = AttentState.AttentBack;
            Tp<UIText>.Get(m_Cmp["AttentText"]).SetText("回关");
        }
        else if (attent == 0)
        {
            _attentState = AttentState.Attent;
            Tp<UIText>.Get(m_Cmp["AttentText"]).SetText("关注");
        }
    }

    public Dictionary<string, string> AudioDownloadDic = new Dictionary<string, string>();
     /// <summary>
     /// Maps a data index to the row transform it was last bound to. It is filled by
     /// OnMsgItemChange and read by RefreshCellIcon.
     /// </summary>
     public Dictionary<int, Transform> cellTransDic = new Dictionary<int, Transform>();

     private GmTimer _gmTimer;
     
    /// <summary>
    /// 赠送礼物
    /// </summary>
    private void OnSendGift(object obj)
    {
        // An empty or null path plays nothing.
        _svga = (string) obj;
        if (!string.IsNullOrEmpty(_svga))
        {
            int loopNum = 1;
            //播放svga
            string url = HttpMgr.ReplacePath(_svga);
            // A copy of the SVGA prefab is placed under ShowSvga at unit scale and zero position.
            // It plays once and is destroyed when playback completes.
            GameObject go = Object.Instantiate(m_Cmp["PrefabSvga"] as GameObject);
            go.transform.parent = (m_Cmp["ShowSvga"] as GameObject).transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<SvgaComponent>().PlaySvga(url, null, loopNum, delegate
            {
                Object.DestroyImmediate(go);
            });
            _svga = "";
        }
        
    }
    
    private string _svga;
    private AttentState _attentState;
    /// <summary>
    /// The chat partner's uid from Open. It is compared as a string against message ReceiverID
    /// values.
    /// </summary>
    private int _uid;
    private int _cellDataIdx;
    public bool isOpen = false;
    /// <summary>
    /// 每页的条数
    /// </summary>
    private const int Limit = 20;
    /// <summary>
    /// Holds the ClientMsgID of every message accepted into _msgList. It is used to drop duplicates
    /// and is passed along with history requests.
    /// </summary>
    private List<string> _msgIdList;
    /// <summary>
    /// Kept newest first: sent messages are inserted at 0 and received ones are appended.
    /// </summary>
    private List<WKNIMConcreteMessage> _msgList;
    private Action _closeF;
    /// <summary>
    /// 数据是否需要重新加载
    /// </summary>
    private bool isDataDirty = true;

    private int from = 0;

    public UIListView m_ViewList;
}
