/*
 * Lists the users that have private chat messages, taken from TW_RoomMod, and opens
 * DlgChatRoomPrivateChat for the one clicked. OnShow builds one row per user and subscribes to a
 * refresh event that rebuilds the rows. OnHide removes that subscription and parks the window 500
 * units below its place. Clicking a row asks NIM to zero that session's unread count, closes this
 * dialog without waiting for the answer, and opens the chat with the row's uid. Both dialogs push
 * their names on UINameStack, so the back button acts on whichever one is on top.
 */
using System;
using GameCode.Scripts.Manager;
using UnityEngine;
using DG.Tweening;
using Newtonsoft.Json;
using NIM;
using NIM.Session;
using IxsaRa;
using UnityEngine.UI;

public class DlgChatRoomPrivateChatMessageList : DlgBase
{
    #region 单例
    public static DlgChatRoomPrivateChatMessageList _ins = new DlgChatRoomPrivateChatMessageList();
    #endregion
    
    #region 内部参数

    private GameObject _msgItemPrefab;
    
    private RectTransform _scrollViewContentRectTransform;
    
    private Transform _popWindowTransform;

    private UIText _msgEmptyTextDesc;
    
    private Transform _targetTransform;
    
    private float _windowEndY;
    
    private float _windowStartY;
    
    private const float DoTweenTime = 0.3f;
    
    private Tweener _showTweener;
    
    private Vector2 _popWindowOriginalPos;
    #endregion

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgChatRoomPrivateChatMessageList", closeF, trs, "");
        
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    #region 基础

    public override void OnInit(GameObject go)
    {
        RectTransform rect = go.transform.rectTransform();
        rect.offsetMin = new Vector2(0, 0);
        rect.offsetMax = new Vector2(0, 0);

        var related_go = m_Dlg.relatedGameObject;

        _scrollViewContentRectTransform = related_go[0].transform.rectTransform();
        _msgItemPrefab = related_go[1];
        _popWindowTransform = related_go[2].transform;
        _msgEmptyTextDesc = related_go[3].GetComponent<UIText>();
        _targetTransform = related_go[4].transform;

        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 1000, OnMsgItemClick);

        _popWindowOriginalPos = _popWindowTransform.localPosition;

        _popWindowTransform.rectTransform().localPosition = new Vector2(_popWindowOriginalPos.x, _popWindowOriginalPos.y - 500f);
        // Slides the window up from 500 units below into place over 0.2 s each time the dialog is
        // built.
        _popWindowTransform.rectTransform().DOLocalMoveY(_popWindowOriginalPos.y, 0.2f);
    }

    public override void OnShow()
    {
        base.OnShow();
        
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_Refresh_ROOM_PRIVATE_CHAT_MSGLIST", RefreshRoomPrivateChatMsgList);
        // Rows are rebuilt on each show and again whenever the refresh event fires while the
        // dialog is visible.
        UpdateTeamList();
    }

    public override void OnHide(int code)
    {
        base.OnHide(code);
        
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_Refresh_ROOM_PRIVATE_CHAT_MSGLIST", RefreshRoomPrivateChatMsgList);

        if (_showTweener != null)
        {
            DOTween.Kill(_showTweener, true);
        }
        
        _popWindowTransform.localPosition = new Vector2(_popWindowOriginalPos.x, _popWindowOriginalPos.y - 500f);
    }
    #endregion

    private void RefreshRoomPrivateChatMsgList(object b = null)
    {
        Debugger.Log("RefreshRoomPrivateChatMsgList"); UpdateTeamList();
    }
    
    #region 领域
    
    private void UpdateTeamList()
    {
        // Destroys the existing rows first, so each refresh builds the list from scratch.
        Utils.ClearChild(_scrollViewContentRectTransform);

        var peoples = IxsaRa.Singleton<TW_RoomMod>.Inst.PrivateChatMessageUserDataList;

        // The empty hint shows only when the user list has no entries.
        _msgEmptyTextDesc.gameObject.SetActive(peoples.Count == 0);
        
        foreach (var people in peoples)
        {
            // Each row is a clone of the template, activated, with the user's icon, name and
            // title; its button keeps the uid as its value.
            GameObject itemGo = GameObject.Instantiate(_msgItemPrefab, _scrollViewContentRectTransform);
            itemGo.SetActive(true);
            UIItem item = itemGo.GetComponent<UIItem>();
            // The icon is loaded from the user's URL through HttpLoad.LoadGif into the row's first
            // image.
            HttpLoad.inst.LoadGif(people.iconUrl, item.relatedGameObject[0].GetComponent<UIImage>());
            item.relatedGameObject[1].GetComponent<UIText>().SetText(people.name);
            item.relatedGameObject[2].GetComponent<UIText>().SetText(people.title);
            item.relatedGameObject[3].GetComponent<UIButton>().value = people.uid;
        }
    }
    #endregion
    
    #region 点击事件
    
    private void OnCloseButtonClick(int a, object b)
    {
        DoTweenOutAndClose();
    }

    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }

    private void OnMsgItemClick(int a, object b)
    {
        // A click that carries no value is ignored.
        if (b == null)
        {
            return;
        }
        
        int uid = Convert.ToInt32(b);
        
        Debugger.Log("OnMsgItemClick:" + uid);
        
        // The unread reset runs asynchronously; on success the main thread zeroes unreadCount on
        // the cached contact whose key matches the result's session id.
        IxsaRa.Singleton<TW_NimMod>.Inst.SetSessionUnreadCountZero(NIMSessionType.kNIMSessionTypeP2P, 
            uid.ToString(),
            (rescode, result, totalUnreadCounts) =>
            {
                Dispatcher.QueueOnMainThread(() =>
                {
                    if (rescode == (int)ResponseCode.kNIMResSuccess )
                    {
                        Debugger.Log("OnMsgItemClick:" + uid);
                        
                        ContactSessionData session;
                        if(IxsaRa.Singleton<TW_NimMod>.Inst.mContacts.TryGetValue(result.Id, out session))
                        {
                            session.unreadCount = 0;
                        }
                    }
                });
            });
        
        // Closes and pops this name before the chat opens, so the chat dialog becomes the top
        // entry.
        this.Close();
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
        
        DlgChatRoomPrivateChat._ins.Open(null, null, uid);
    }
    #endregion
    
    #region 动效

    private void DoTweenOutAndClose()
    {
        // Slides the window 500 units down over DoTweenTime and then closes; the repeated stack
        // check pops again only if the next entry is this same name.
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
}
