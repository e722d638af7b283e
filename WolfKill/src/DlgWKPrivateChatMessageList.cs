/*
 * Shows the private-chat conversation list as a panel that slides up when built and slides down
 * before closing. While shown, it listens for a refresh event carrying a JSON array of
 * conversations, and on showing it requests that list with an update event. Each refresh tears
 * down the rows and rebuilds them from the data. Each row's button carries the peer uid, and
 * clicking it clears that session's unread count (unless the chat module's event switch is off),
 * opens the private chat dialog for that uid and closes this one.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class DlgWKPrivateChatMessageList : DlgBase
{
    public static DlgWKPrivateChatMessageList _ins = new DlgWKPrivateChatMessageList();
    /// <summary>
    /// Conversations keyed by uid as a string; written on every rebuild and emptied only in Clear,
    /// so it can still hold uids from earlier refreshes.
    /// </summary>
    private Dictionary<string, MessageUserData> _conversationDic = new Dictionary<string, MessageUserData>();
    private Transform rootTrans;

    private GameObject panelEmpty;

    // 会话list
    private List<MessageUserData> data_list = new List<MessageUserData>();

    private GameObject _msgItemPrefab;

    private Transform contentTrans;

    private float _windowEndY = 0f;
    private float _windowStartY = 0f;
    private Tweener _showTweener;
    private Vector2 rtOriPos;
    private const float DoTweenTime = 0.3f;

    /// <summary>
    /// Distance the root panel sits below its resting spot while hidden, and the distance both
    /// slide tweens travel.
    /// </summary>
    private const float MovePosY = 600f;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgWKPrivateChatMessageList", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        RectTransform rt = go.transform.rectTransform();
        rt.offsetMin = new Vector2(0, 0);
        rt.offsetMax = new Vector2(0, 0);

        // Related object slots: 0 is the row parent, 1 the row template, 2 the sliding root and 3
        // the empty-list placeholder.
        var ca = m_Dlg.relatedGameObject;
        contentTrans = ca[0].transform;
        _msgItemPrefab = ca[1];
        rootTrans = ca[2].transform;

        panelEmpty = ca[3];

        // Control 10 with id -1 is the close button, and id 1000 covers the row buttons, whose
        // value is the uid set in UpdateTeamList.
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 1000, OnMsgItemClick);
        //获取基础坐标 用于弹出动画
        rtOriPos = rootTrans.localPosition;
        //先设置隐藏一定距离
        rootTrans.rectTransform().localPosition = new Vector2(rtOriPos.x, rtOriPos.y - MovePosY);
        //播放动画
        rootTrans.rectTransform().DOLocalMoveY(rtOriPos.y, 0.2f);
    }

    public override void OnShow()
    {
        base.OnShow();
        // The handler is added before the update request is dispatched, so a reply delivered
        // during that dispatch already reaches RefreshRoomPrivateChatMsgList.
        LE_Single<LE_Event_Mgr>.Get()
            .AddEvent("WK_REFRESH_ROOM_PRIVATE_CHAT_MSGLIST", RefreshRoomPrivateChatMsgList);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UPDATE_MESSAGE_LIST", null);
    }

    public override void Clear()
    {
        _conversationDic.Clear();
        base.Clear();
    }

    public override void OnHide(int code)
    {
        base.OnHide(code);
        // Removes the handler added in OnShow so a hidden dialog stops rebuilding rows; the root
        // is then put back MovePosY below its resting spot so the panel starts off-screen again.
        LE_Single<LE_Event_Mgr>.Get()
            .DelEvent("WK_REFRESH_ROOM_PRIVATE_CHAT_MSGLIST", RefreshRoomPrivateChatMsgList);
        //销毁动画组件
        if (_showTweener != null)
        {
            DOTween.Kill(_showTweener, true);
        }
        //还原位置
        rootTrans.localPosition = new Vector2(rtOriPos.x, rtOriPos.y - MovePosY);
    }

    /// <summary>
    /// Adds one conversation from JSON unless its uid is already in _conversationDic, keeping at
    /// most three: with three entries and a new uid, index 0 is dropped before appending, so the
    /// count stays three; all rows are then rebuilt.
    /// </summary>
    private void AddRoomPrivateChatMsgList(object b)
    {
        MessageUserData tmpData = JsonConvert.DeserializeObject<MessageUserData>(b.ToString());

        if (!_conversationDic.ContainsKey(tmpData.uid.ToString()))
        {
            if (data_list.Count >= 3)
            {
                data_list.RemoveAt(0);
            }

            data_list.Add(tmpData);
        }

        UpdateTeamList(data_list);
    }

    private void RefreshRoomPrivateChatMsgList(object b)
    {
        // Expects the payload's ToString to be a JSON array of MessageUserData.
        List<MessageUserData> tmpData = JsonConvert.DeserializeObject<List<MessageUserData>>(b.ToString());
        UpdateTeamList(tmpData);
    }

    private void UpdateTeamList(List<MessageUserData> dataList)
    {
        // Keeps the passed list itself as data_list, so later additions go into the list last
        // rendered.
        data_list = dataList;
        // Old rows are removed first so each call shows exactly the given list; an empty list
        // leaves only the placeholder visible.
        Utils.ClearChild(contentTrans);
        panelEmpty.SetActive(dataList.Count == 0);
        foreach (var userData in dataList)
        {
            _conversationDic[userData.uid.ToString()] = userData;
            GameObject obj = GameObject.Instantiate(_msgItemPrefab, contentTrans);
            obj.SetActive(true);
            // Row sub-objects 0 to 3 are the avatar image, name text, title text and the button
            // that carries the uid.
            GameObject[] gameobjects = obj.GetComponent<UIItem>().relatedGameObject;
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(userData.iconUrl, gameobjects[0].GetComponent<UIImage>());
            gameobjects[1].GetComponent<UIText>().SetText(userData.name);
            gameobjects[2].GetComponent<UIText>().SetText(userData.title);
            gameobjects[3].GetComponent<UIButton>().value = userData.uid;
        }
    }

    private void OnCloseButtonClick(int a, object b)
    {
        DoTweenOutAndClose();
    }

    private void OnMsgItemClick(int a, object b)
    {
        if (b == null)
        {
            return;
        }

        // The button value is the uid stored by UpdateTeamList, converted back to int.
        int userId = Convert.ToInt32(b);

        if (!IxsaRa.Singleton<WKNimMod>.Inst.wkEventOff)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SET_SESSION_UNREAD_COUNT_ZERO", userId);
        }

        DlgWKChatRoomPrivateChat._ins.Open(null, null, userId);
        Close();
    }

    private void DoTweenOutAndClose()
    {
        // Slides the root down by MovePosY over DoTweenTime seconds and calls Close only after the
        // slide finishes.
        var sq = DOTween.Sequence();
        sq.Append(rootTrans.rectTransform().DOLocalMoveY(rtOriPos.y - MovePosY, DoTweenTime))
            .AppendCallback(Close)
            .Play();
    }
}
