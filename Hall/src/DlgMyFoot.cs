/*
 * Shows a scrollable list of room entries fetched from TW_MyMod, each with a title, cover, host
 * and time, and falls back to a list of recommended rooms when there are none. Open loads the
 * prefab and pushes the dialog name onto the shared UINameStack. OnInit wires the prefab objects
 * and event handlers, and OnShow resets the panels, subscribes to the recommendation event and
 * requests the list. The fetch callback appends a marker row with typeid -1 to any non-empty list,
 * and InitUI then switches the empty, list and clear panels from the final count. Closing pops the
 * stack only when this dialog is on top, then reopens DlgBottom and DlgMy.
 */
using System;
using System.Collections.Generic;
using IxsaRa;
using Selrevio.Proto;
using UnityEngine;
using Hall;

public class DlgMyFoot:DlgBase
{
    /// <summary>
    /// Single shared instance; other dialogs open and close this one through it.
    /// </summary>
    public static DlgMyFoot _ins = new DlgMyFoot() ;
    /// <summary>
    /// Rooms for the recommendation list; RefreshSearchRecommendInfo replaces it as a whole and
    /// OnItemUpdate reads it.
    /// </summary>
    private List<RoomItemResponse> m_RoomList = new List<RoomItemResponse>();
    private UIListView m_ViewList;
    /// <summary>
    /// Rows of the main list, including the trailing typeid -1 marker row once a non-empty list has
    /// been received.
    /// </summary>
    List<FootListResponse> _footList = new List<FootListResponse>();
    private UIWrapContent m_HotList;

    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.Foot;
        DlgBottom._ins.Close();
        base.LoadPrefab("DlgMyFoot", closeF, trs,"");
        // Pushing the name makes this dialog TopUIName, which NativeBackBtnEvent checks before it
        // handles the back button.
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }
    
    public override void Clear()
    {
       base.Clear();
       _footList.Clear();
       m_RoomList.Clear();
    }

    public override void OnInit(GameObject Go)
    {
       // The prefab's relatedGameObject order is fixed: 0 main list, 1 empty panel, 2 list panel,
       // 3 recommendation list, 4 clear button, 5 reload button. Reordering the prefab breaks
       // these lookups.
       GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
       m_ViewList = relatedGameObject[0].GetComponent<UIListView>();
       m_Cmp["Empty"] = relatedGameObject[1];
       m_Cmp["Foot"] = relatedGameObject[2];
       m_HotList = relatedGameObject[3].GetComponent<UIWrapContent>();
       m_Cmp["Clear"] = relatedGameObject[4];
       m_Cmp["Reload"] = relatedGameObject[5];
       
       
       // Each SetEvent binds a handler to an event-type and control-id pair; OnFootChange fills
       // main-list rows and OnItemUpdate fills recommendation rows.
       base.SetEvent(10, -1, OnCloseButtonClick);
       base.SetEvent(120, 1001, OnFootChange);
       base.SetEvent(10, 1002, OnClearButtonClick);
       base.SetEvent(10, 501, OnFootButtonClick);
       base.SetEvent(10, 8002, OnReloadClick);
       base.SetEvent(53, 1003, OnItemUpdate);
    }
    /// <summary>
    /// Fills one recommendation row; b carries the data index and the pooled row transform.
    /// </summary>
    public void OnItemUpdate(int a, object b)
    {
        var data = b as object[];
        var dataIndex = (int) data[0];
        var itemTrs = (Transform) data[1];

        // The "bagTrs" cache maps each pooled transform to its HomePageHallRoomItem wrapper, so
        // each transform is wrapped once and then reused as the list scrolls.
        if (!m_Cmp.ContainsKey("bagTrs")) {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        var trans = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], itemTrs);
        if (trans == null)
        {
            trans = HomePageHallRoomItem.Make(itemTrs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], trans);
        }

        RoomItemResponse itemInfo = null;
        List<RoomItemResponse> lst = m_RoomList;
        // An index at or beyond m_RoomList.Count leaves the row as it was instead of throwing.
        if (lst != null && dataIndex < lst.Count) {
            itemInfo = lst[dataIndex];
        }

        if (itemInfo != null) {
            HomePageHallRoomItem.SetItem(trans, itemInfo, dataIndex);
        }
    }
    private void OnReloadClick(int a, object b)
    {
        GetFootList();

    }

    /// <summary>
    /// Binds one row of the main list by index; an index beyond _footList is ignored.
    /// </summary>
    void OnFootChange(int a, object b)
     {
         object[] dataArr = (object[])b;
         var index = (int)dataArr[0];
         Transform item = (Transform)dataArr[1];
         if (_footList.Count > index)
         {
             var relatedGameObject = item.GetComponent<UIItem>().relatedGameObject;
             // The typeid -1 marker row shows child 5 instead of child 4 and gets no text or
             // image.
             if (_footList[index].typeid == -1)
             {
                 relatedGameObject[4].SetActive(false);
                 relatedGameObject[5].SetActive(true);
             }
             else
             {
                 relatedGameObject[4].SetActive(true);
                 relatedGameObject[5].SetActive(false);
                 relatedGameObject[0].GetComponent<UIText>().SetText(_footList[index].title);
                 // Storing the index on the button lets OnFootButtonClick read it back as b to
                 // find the clicked entry.
                 relatedGameObject[6].GetComponent<UIButton>().value = index;
                 GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(_footList[index].img_cover,
                     relatedGameObject[1].GetComponent<UIImage>());
                 // An empty or null host shows a placeholder instead of a host label.
                 if (string.IsNullOrEmpty(_footList[index].host))
                 {
                     relatedGameObject[2].GetComponent<UIText>().SetText("【暂无主持】");
                 }
                 else
                 {
                     relatedGameObject[2].GetComponent<UIText>().SetText("主持:" + _footList[index].host);
                 }
                 relatedGameObject[3].GetComponent<UIText>().SetText(_footList[index].time);
             }
         }
     }
    /// <summary>
    /// Called after each change to _footList so the panels match its count.
    /// </summary>
    private void InitUI()
    {
        (m_Cmp["Empty"] as GameObject).SetActive(_footList.Count==0);
        (m_Cmp["Foot"] as GameObject).SetActive(_footList.Count>0);
        (m_Cmp["Clear"] as GameObject).SetActive(_footList.Count>0);
        ResizeScroller();
        // GetFootList hands InitUI either an empty list or at least two rows (entries plus
        // marker), so this request fires only when there are no real entries. For example, 0 rows
        // requests recommendations, while 3 entries become 4 rows and do not.
        if (_footList.Count <= 1)
        {
            Singleton<TW_HallMod>.Inst.GetSearchRecommendInfo();
        }
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removes the handler added in OnShow so the hidden dialog stops receiving recommendation
        // results.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetSearchRecommendInfo", RefreshSearchRecommendInfo);
    }

    private void ResizeScroller(bool isUpdate = false)
    {
        if (isUpdate)
        {
            m_ViewList.UpdateInfoList(_footList.Count, true);
        }
        else
        {
            // InitUI uses this default path, sizing the list to _footList.Count with the marker
            // row counted.
            m_ViewList.ReSize(_footList.Count, 0, true, true);
        }
    }
    public override void OnShow()
    {
        base.OnShow();
        TextureLoader.Inst.CleanLoadList();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetSearchRecommendInfo",RefreshSearchRecommendInfo);
        
        // The list and panels are reset before the request so rows and panels from a previous
        // visit are not shown while it is pending.
        _footList.Clear();

        (m_Cmp["Empty"] as GameObject).SetActive(false);
        (m_Cmp["Foot"] as GameObject).SetActive(false);
        (m_Cmp["Reload"] as GameObject).SetActive(false);
        GetFootList();
    }
    private void GetFootList()
    {
        // On failure the second callback shows the Reload button, whose click calls GetFootList
        // again.
        Singleton<TW_MyMod>.Inst.GetFootList(
            (list) =>
            {
                // m_OnOpen guards against a response that arrives after the dialog was closed; in
                // that case nothing is touched.
                if (m_OnOpen)
                {
                    (m_Cmp["Reload"] as GameObject).SetActive(false);
                    _footList = list;
                    if (_footList.Count>0)
                    {
                        // The marker row goes last so it follows the real entries; an empty list
                        // stays empty so the empty panel can appear.
                        FootListResponse footListResponse = new FootListResponse();
                        footListResponse.typeid = -1;
                        _footList.Add(footListResponse);
                    }
                    InitUI();
                }
            },()=>
            {
                (m_Cmp["Reload"] as GameObject).SetActive(true);
            });
    }
    private void RefreshSearchRecommendInfo(object b = null)
    {
        // An event with no payload is ignored; otherwise the response's rooms replace m_RoomList
        // and the recommendation list is resized to that count.
        if (b == null)
        {
            return;
        }
        SearchRecommendInfo s = b as SearchRecommendInfo;
        m_RoomList = s.data.rooms;
        m_HotList.SetDataNum(m_RoomList.Count, 0, true, true);
    }
   
  
    private void OnFootButtonClick(int a, object b)
    {
        // b is the index that OnFootChange stored on the row button.
        var index = Convert.ToInt32(b); 
        if (_footList.Count>index)
        {
            var data = _footList[index];
            // Hands title, cover and cid to DlgFloat and closes it before requesting room info for
            // the entry's cid.
            DlgFloatData dlgFloatData = new DlgFloatData();
            dlgFloatData.m_Desc = data.title;
            dlgFloatData.m_LoadUrl = data.img_cover;
            dlgFloatData.m_Cid = data.cid;
            DlgFloat._ins.floatdata = dlgFloatData;
            DlgFloat._ins.Close();
            Singleton<TW_RoomMod>.Inst.GetRoomInfo(data.cid);
        }
       
    }
    private void OnClearButtonClick(int a, object b)
    {
        // Clearing happens only after the user confirms the message box.
        UIHallUtils.ShowMessageBox("确认清空", "清空后，以往记录不再展示", () =>
        {
            ClearFootList();
        });
      
    }

    void ClearFootList()
    {
        // The server-side clear runs first. The local list is emptied only in its success callback
        // and only while the dialog is open, and InitUI then shows the empty panel and requests
        // recommendations.
        Singleton<TW_MyMod>.Inst.ClearFootList(()=>
        {
            if (m_OnOpen)
            {
                
                _footList.Clear();
                InitUI();
            }
        });
       
    }

    void OnCloseButtonClick(int a, object b)
    {
        // Pops only when this dialog's name is on top, so a stack another dialog has already
        // changed is left alone; TopUIName is updated only if something remains.
        if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count > 0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }
        }
       
        DlgBottom._ins.Open();
        DlgMy._ins.Open();
        Close();
    }  
    public override void NativeBackBtnEvent(object b)
    {
        // Back-button presses are handled only while this dialog is TopUIName.
        if (DlgBase.TopUIName == mz_Name) {
            OnCloseButtonClick(0, null);
        }
    }
}
