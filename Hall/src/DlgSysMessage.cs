/*
 * Page that lists system messages in a pooled list view. On show it draws from the response cached
 * in TW_UserMessageMod, or requests one if none is cached. A response delivered through the
 * UI_RefreshSysMessage event rebuilds the cell data and resizes the list; the handler is
 * subscribed in OnShow and removed in OnHide. The list view calls OnMsgItemChange to bind each
 * pooled row, and button clicks carry a response-list index that is used to open that message's
 * link. Open and OnClickBack push and pop the page's name on UINameStack.
 */
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Per-row data; index is the message's position in the response list, not its position in display
/// order.
/// </summary>
public class SysMsgCellData
{

    public float cellSize;

    public SysMsgItemData sysMsgItemData;

    public int index;

}

public class DlgSysMessage : DlgBase
{
    public static DlgSysMessage _ins = new DlgSysMessage();

    private SysMessageResponse _curSysMessageResponse;

    /// <summary>
    /// The response list in reverse order, one entry per message.
    /// </summary>
    SmallList<SysMsgCellData> _data;

    public EnhancedScroller m_Scroller;
    public GameObject m_ItemGameObj;
    public SysMessageCellView m_SysMessageCellView;

    private UIListView m_ListView;

    bool _dragging;
    bool _pullToRefresh;
    bool _calculateLayout;

    IEnhancedScrollerDelegate _enhancedScrollerDelegateImplementation;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.SysMessage;
        LoadPrefab("DlgSysMessage", closeF, trs, "");
        // The page's name becomes the top of the UI name stack until OnClickBack pops it.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();

    }
    public override void Clear()
    {
        base.Clear();
        _curSysMessageResponse = null;
        _curSysMessageResponse = null;
    }
    public override void OnInit(GameObject Go)
    {
        GameObject[] relateObjs = m_Dlg.relatedGameObject;
        m_ListView = relateObjs[1].GetComponent<UIListView>();

        SetEvent((int)UIWidgets.Button, -1, OnClickBack);
        SetEvent((int)UIWidgets.ScrollView, (int)Events.PointerDrag, OnScrollViewDrag);
        SetEvent((int)UIWidgets.Button, 2000, OnClickMsgBox);
        SetEvent((int)UIWidgets.Button, 3000, OnClickLink);

        SetEvent((int)UIWidgets.ListView, (int)Events.ChangeObjInPool, OnMsgItemChange);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Event_Mgr.Get().AddEvent("UI_RefreshSysMessage", RefreshSysMessage);

        if (IxsaRa.Singleton<TW_UserMessageMod>.Inst.CurSysMessageResponse != null)
        {
            InitView(IxsaRa.Singleton<TW_UserMessageMod>.Inst.CurSysMessageResponse);
        }
        else
        {

            // Nothing is drawn here; the list fills only when a response reaches
            // RefreshSysMessage.
            IxsaRa.Singleton<TW_UserMessageMod>.Inst.GetSysMessageResponseByPageAsyncTwo(0, 1, 20);
        }
    }
    
    void RefreshSysMessage(object b = null)
    {
        // A null payload leaves the current list unchanged.
        if (b == null)
        {
            return;
        }
        SysMessageResponse obj = b as SysMessageResponse;
        _curSysMessageResponse = null;
        _curSysMessageResponse = obj;
        InitEnhancedScroller();
        // Resizes the list view to one row per message; OnMsgItemChange then binds each row the
        // pool hands out.
        m_ListView.ReSize(_data.Count, 0, true, true);
        
    }

    void InitView(SysMessageResponse data)
    {
        _curSysMessageResponse = data;
        InitEnhancedScroller();
        m_ListView.ReSize(_data.Count, 0, true, true);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Event_Mgr.Get().DelEvent("UI_RefreshSysMessage", RefreshSysMessage);
    }

   

   
    void InitEnhancedScroller()
    {
        _data = new SmallList<SysMsgCellData>();
        // Rows are built back to front: a response [A, B, C] gives rows C(2), B(1), A(0), so
        // clicks still resolve against the response list.
        for (int i = _curSysMessageResponse.list.Count - 1; i >= 0; i--)
        {
            var obj = _curSysMessageResponse.list[i];
            _data.Add(new SysMsgCellData()
            {
                sysMsgItemData = obj,
                index = i
            });
        }
    }


    public void OnClickBack(int a, object b)
    {
        DlgMessageUserList._ins.Open();
        Close();
        // The stack is popped only when this page's name is on top, and TopUIName follows the new
        // top if any names remain.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }


    /// <summary>
    /// Esc behaves like the back button.
    /// </summary>
    protected override void OnEsc()
    {
        OnClickBack(0, null);
    }

    public void OnScrollViewDrag(int a, object b)
    {
    }

    public void OnClickMsgBox(int a,object b)
    {
        int num = Convert.ToInt32(b);
        ShowSysMessageByIndex(num);
    }

    public void OnClickLink(int a, object b)
    {
        var num = Convert.ToInt32(b);
        ShowSysMessageByIndex(num);

    }

    /// <summary>
    /// An out-of-range index, a missing response or an empty link does nothing.
    /// </summary>
    void ShowSysMessageByIndex(int index)
    {
        if (index < 0)
        {
            return;
        }
        if(_curSysMessageResponse == null)
        {
            return;
        }
        if (index >= _curSysMessageResponse.list.Count)
        {
            return;
        }
        var card = _curSysMessageResponse.list[index];
        var title = card.title;
        var url = card.link;
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        RALBETOR.OpenWebView(url);
    }

    public void OnBeginDrag(PointerEventData data)
    {
        _dragging = true;
    }

    public void OnEndDrag(PointerEventData data)
    {
        _dragging = false;
        if (_pullToRefresh)
        {
            for (int i = 0; i < 3; i++)
            {

            }
            _pullToRefresh = false;
        }
    }

    private void OnMsgItemChange(int a, object b)
    {
        object[] p = b as object[];
        int index = (int)p[0];
        Transform t = (Transform)p[1];
        // Pool positions past the end of the data are left unbound.
        if (_data.Count > index)
        {
            t.GetComponent<SysMessageCellView>().SetData(_data[index]);
        }
    }


    
}
