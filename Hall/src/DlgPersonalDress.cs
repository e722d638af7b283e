/*
 * Shows owned decoration items grouped into tabs, one per category in
 * TW_MyMod.m_PersonalDressList, with a swipeable page for each tab. OnShow fetches the categories,
 * and InitTypeList builds one toggle and one page for each, both keyed by the same index i. A
 * toggle click pages the PageMgr; its page-change event turns the matching toggle on, and PageTo
 * fetches that category's items into _DressList and sizes the current page's list. OnItemUpdate
 * then binds rows through PersonalDressItem. Use, unuse and renew buttons act on _DressList by the
 * row index stored on each button, and wear changes re-fetch the current category.
 */
using System;
using System.Collections.Generic;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;


public class DlgPersonalDress:DlgBase
{
    public static DlgPersonalDress _ins = new DlgPersonalDress();
    GameObject PersonalDressTypeContent;
    GameObject PersonalDressContent;
    PageMgr _pageView;
    List<PersonalDressListData> _DressList = new List<PersonalDressListData>();
    /// <summary>
    /// Category type of the selected tab; it is sent with wear requests and passed to
    /// PersonalDressItem.SetItem to pick the row layout.
    /// </summary>
    public string cur_type = "";
    private List<UIToggle> tg_list = new List<UIToggle>();

    UIScrollView _UIScroll;
    /// <summary>
    /// Index of the selected tab; it picks which page receives fetched items and is the starting
    /// point of the scroll animation.
    /// </summary>
    private int _currentKaiHeiToggleIndex;
    private List<GameObject> m_PageList=new List<GameObject>();
    /// <summary>
    /// 0 when opened without a parameter; GoBack reopens DlgBottom only for 0.
    /// </summary>
    private int OpenMode;
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgBottom._ins.Close();
        if (param != null) {
            OpenMode = Convert.ToInt32(param);
        }
        else {
            OpenMode = 0;
        }
         base.LoadPrefab("DlgPersonalDress", closeF, trs,"");
         DlgBase.UINameStack.Push(mz_Name);
         DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }
    
    public override void OnInit(GameObject Go)
    {
        // Prefab order of relatedGameObject: 0 tab template, 1 tab container, 2 PageMgr, 3 page
        // template, 5 scroll view, 6 page container.
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        m_Cmp["PersonalDressTypeItem"] = relatedGameObject[0];
        PersonalDressTypeContent = relatedGameObject[1];
        m_Cmp["Wrap_DressList"] = relatedGameObject[3];
        _UIScroll = relatedGameObject[5].GetComponent<UIScrollView>();
        PersonalDressContent = relatedGameObject[6];
    
        base.SetEvent(10, 2, GoBack);
        base.SetEvent(10, 1002, OnClickUse);
        base.SetEvent(10, 1003, OnClickUnUse);
        base.SetEvent(10, 1004, OnClickRenew);
        // Tab toggles are created with controlID 4000, which matches this binding.
        base.SetEvent(22, 4000, OnToggleTypeClick);
        base.SetEvent(53, 300, OnItemUpdate);
        _pageView = relatedGameObject[2].GetComponent<PageMgr>();
        base.SetEvent(160, 101, OnPageChange);
    }

    void OnPageChange(int a, object b)
    {
        // b carries the new page index; an index with no matching toggle is ignored.
        var index = (int) (b as object[])[0];
        if (tg_list.Count > index)
        {
            tg_list[index].isOn = true;
            PageTo(index);
        }
    }
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removes the refresh listener added in OnShow.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("REFRENSH_PERSONALDRESS_LIST", RefreshEvent);
    }

    public override void Clear()
    {
        base.Clear();
        _DressList.Clear();
        tg_list.Clear();
    }

    public override void OnShow() {
        base.OnShow();
        // Tabs are built only after the category list arrives, because InitTypeList reads
        // m_PersonalDressList.
        Singleton<TW_MyMod>.Inst.GetPersonalDressList(() => {
            InitTypeList();
        });
        LE_Single<LE_Event_Mgr>.Get().AddEvent("REFRENSH_PERSONALDRESS_LIST", RefreshEvent);
    }

    private void RefreshEvent(object b = null)
    {
        RefrenshDress();
    }

    void InitTypeList() {
        // The page list and PageMgr list are emptied before rebuilding so indices restart at 0.
        m_PageList.Clear();
        _pageView.pageLst.Clear();
        ToggleGroup tg = PersonalDressTypeContent.GetComponent<ToggleGroup>();
        for (int i = 0; i < Singleton<TW_MyMod>.Inst.m_PersonalDressList.Count; i++) {
            PersonalDressNav tn = Singleton<TW_MyMod>.Inst.m_PersonalDressList[i];
            GameObject go = GameObject.Instantiate(m_Cmp["PersonalDressTypeItem"] as GameObject);
            GameObject[] relatedGameObject = go.GetComponent<UIItem>().relatedGameObject;
            UIToggle ut = relatedGameObject[0].GetComponent<UIToggle>();
            // The value i is what OnToggleTypeClick receives as b and turns into the page index.
            ut.controlID = 4000;
            ut.value = i;
            ((Text) relatedGameObject[0].GetComponent<UIText>()).text = tn.name;
            ((Text) relatedGameObject[1].GetComponent<UIText>()).text = tn.name;
            ((Text) relatedGameObject[2].GetComponent<UIText>()).text = tn.name;
            Debugger.Log("InitTypeList reddot:"+tn.reddot);
            relatedGameObject[3].SetActive(tn.reddot);
            ((Toggle) ut).group = tg;
            go.transform.parent = PersonalDressTypeContent.transform;
            go.transform.localScale = Vector3.one;
            ut.SetMode();
            ((Toggle) ut).isOn = (i == 0);
            tg_list.Add(ut);
            
            // Each tab gets its own clone of the list page, added to PageMgr at the same index i
            // as its toggle, so toggle and page indices always match.
            GameObject go1 = GameObject.Instantiate(m_Cmp["Wrap_DressList"] as GameObject);
            go1.transform.parent = PersonalDressContent.transform;
            go1.transform.localScale = Vector3.one;
            m_PageList.Add(go1);
            _pageView.AddChild(i,go1.transform);
        }
        // Selects the first tab through the same handler a click uses.
        OnToggleTypeClick(4000,0);
    }

    void GoBack(int _,object b)
    {
        Close();
        // When the dialog was opened with a non-zero parameter, the bottom bar stays closed on
        // return.
        if (OpenMode == 0) {
            DlgBottom._ins.Open();
        }
        if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count > 0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }
        }
     
    }  
    public override void NativeBackBtnEvent(object b)
    {
        if (DlgBase.TopUIName == mz_Name) {
            GoBack(0, null);
        }
    }
    void OnClickUnUse(int _, object b) {
        int index = Convert.ToInt32(b);
        // -2 is the unwear status and OnClickUse sends 1. RefrenshList picks the toast by sign, so
        // 1 gives the wear message and -2 the cancel message.
        RefrenshList(index,-2);
    }

    void RefrenshList(int index,int status) {
        // index comes from the row button and must be valid for _DressList as it was when the rows
        // were bound.
        int id =  _DressList[index].id;
        Singleton<TW_MyMod>.Inst.WearPersonalDressByType(id,cur_type,status,()=>  {
            UIHallUtils.ShowToast(status > 0 ? "佩戴成功" : "取消佩戴成功");
            RefrenshDress();
        });
    }
    private void RefrenshDress()
    {
        // Re-fetches the current type and resets the item count on the selected page.
        Singleton<TW_MyMod>.Inst.GetPersonalDressListByType(cur_type,(list) => {
            _DressList = list;
            m_PageList[_currentKaiHeiToggleIndex].GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIWrapContent>().SetDataNum(_DressList.Count);
        });
    }

    void OnClickUse(int _, object b) {
        int index = Convert.ToInt32(b);
        RefrenshList(index,1);
    }


    

    void OnClickRenew(int _, object b) {
        int index = Convert.ToInt32(b);
        // Opens the renew dialog with the whole entry as its parameter.
        DlgPersonalDressRenew._ins.Open(null,null,_DressList[index]);
    }

         private void PageTo(int index) {
             // The target position is index*1.1 divided by the category count, and the second
             // argument grows with tab distance; e.g. with 4 tabs, going from tab 0 to tab 2 gives
             // 0.55 and 24. It must run before _currentKaiHeiToggleIndex is updated, because it
             // needs the previous tab.
             _UIScroll.GetComponent<KaiHeiTabScrollViewAnimation>().PlayScrollAnimation(index*1.1f/ Singleton<TW_MyMod>.Inst.m_PersonalDressList.Count,12*Mathf.Abs(_currentKaiHeiToggleIndex-index));
             _currentKaiHeiToggleIndex = index;
         if (Singleton<TW_MyMod>.Inst.m_PersonalDressList != null && Singleton<TW_MyMod>.Inst.m_PersonalDressList.Count > index) {
             cur_type = Singleton<TW_MyMod>.Inst.m_PersonalDressList[index].type;
             Singleton<TW_MyMod>.Inst.GetPersonalDressListByType(cur_type,(list) => {
                 _DressList = list;
                 GameObject[] relatedGameObject = m_PageList[_currentKaiHeiToggleIndex].GetComponent<UIItem>().relatedGameObject;
                 UIWrapContent cmp = relatedGameObject[0].GetComponent<UIWrapContent>();
                 // Child 2 of the page is shown only when the category has no items.
                 relatedGameObject[2].SetActive(_DressList.Count == 0);
                 cmp.SetDataNum(_DressList.Count,0,true,true);
             });
         }
     }
     void OnToggleTypeClick(int _, object b) {
        int index =  Convert.ToInt32(b);
         // Moves the PageMgr to the tab's page; this handler loads no data itself.
         _pageView.Page2Index(index, true);
     }

    public void OnItemUpdate(int a, object b)
    {
        var data = b as object[];
        var dataIndex = (int) data[0];
        var itemTrs = (Transform) data[1];

        // Each pooled transform is wrapped once by PersonalDressItem.Make and reused through this
        // cache.
        if (!m_Cmp.ContainsKey("bagTrs")) {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        var trans = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], itemTrs);
        if (trans == null)
        {
            trans = PersonalDressItem.Make(itemTrs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], trans);
        }

        PersonalDressListData itemInfo = null;
        List<PersonalDressListData> lst = _DressList;
        if (lst != null && dataIndex < lst.Count) {
            itemInfo = lst[dataIndex];
        }

        if (itemInfo != null) {
            // cur_type decides the row layout, so rows use the type of the tab selected when they
            // are bound.
            PersonalDressItem.SetItem(trans, cur_type, dataIndex, itemInfo);
        }
    }
}
