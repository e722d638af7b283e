/*
 * Shows the activity banner dialog. Opening hides the bottom bar and pushes this dialog's name on
 * the shared UI name stack. OnInit wires close, row-update and row-click events, then fetches the
 * activity list over HTTP and sets the wrap list's row count, which drives OnItemUpdate to fill
 * each recycled row. Closing pops the stack, and OnHide reopens the bottom bar.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;

public class DlgActivity : DlgBase
{
    public static DlgActivity _ins = new DlgActivity();
    private List<BannerResponse> m_AcitvityList = new List<BannerResponse>();

    protected override string daDianName
    {
        get { return "operation"; }
    }

    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgBottom._ins.Close();
        LoadPrefab("DlgActivity", closeF, trs, "");
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] aChild = m_Dlg.relatedGameObject;
        m_Cmp["Wrap_ActivityList"] = aChild[0].GetComponent<UIWrapContent>();
        
        SetEvent(Tw_Enum_SignalType.BUTTON_CLICK, -1, OnCloseButtonClick);//关闭界面
        SetEvent(Tw_Enum_SignalType.UIITEM_UPDATE, 200, OnItemUpdate);
        SetEvent(Tw_Enum_SignalType.BUTTON_CLICK, 1009, OnItemClick);
        
        RefrenshGiftRankList();
    }

    private void OnCloseButtonClick(int a, object b)
    {
        // It pops only if this dialog is on top, so a dialog opened above it keeps its entry.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
        }
        if (UINameStack.Count > 0)
        {
            TopUIName = UINameStack.Peek();
        }
        Close();
    }

    private void OnItemClick(int a, object b)
    {
        var index = Convert.ToInt32(b);
        // The index is the button value set by ActivityListItem.SetItem; indices beyond the
        // current list are ignored.
        if (index < m_AcitvityList.Count)
        {
            RALBETOR.OpenWebView(m_AcitvityList[index].value);
        }
    }

    public void OnItemUpdate(int a, object b)
    {
        // The payload is [row index, row Transform]. Row dictionaries are cached in bagTrs by
        // Transform, so each recycled row is built only once.
        object[] list = b as object[];
        int index = (int)list[0];
        Transform tr = (Transform)list[1];

        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        var aItem = MakeWrapContent.FindItemTrs((List<object>)m_Cmp["bagTrs"], tr);
        if (aItem == null)
        {
            aItem = ActivityListItem.Make(tr);
            MakeWrapContent.AddNewItem((List<object>)m_Cmp["bagTrs"], aItem);
        }

        BannerResponse data = null;
        var listCache = m_AcitvityList;
        if (listCache != null && index < listCache.Count)
        {
            data = listCache[index];
        }

        // Rows past the end of the list keep their previous contents.
        if (data != null)
        {
            ActivityListItem.SetItem(aItem, index, data);
        }
    }
    
    private void RefrenshGiftRankList()
    {
        HttpRequestUtil.AsyncGet(LE_API_Hall.GET_ACTIVITY_LIST, "", (string json) =>
        {
            Debugger.Log(json);
            var response = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (response.error == 0)
            {
                // The banner field is turned back into text and parsed as the list. A nonzero
                // error leaves the old list and row count in place.
                m_AcitvityList = JsonConvert.DeserializeObject<List<BannerResponse>>(response.banner.ToString());
                var wrap = m_Cmp["Wrap_ActivityList"];
                Tp<UIWrapContent>.Get(wrap).SetDataNum(m_AcitvityList.Count);
            }
        });
    }
    
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        DlgBottom._ins.Open();
    }

    public override void OnShow()
    {
        base.OnShow();
    }
}
