/*
 * Shows a pager over a list of photo entries with a "current/total" counter. Open reads the list
 * and the starting index from an object array, then pushes this dialog's name onto the shared
 * UINameStack so back-button handling can tell which dialog is on top. OnShow subscribes to
 * PhotoPageChange and hands the list and index to the UserMainPageController. Each event updates
 * currentIndex and the counter, and OnHide unsubscribes again.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using IxsaRa;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class DlgUserMainPhotoPage : DlgBase
{
    public static DlgUserMainPhotoPage _ins = new DlgUserMainPhotoPage();

    /// <summary>
    /// Set by reference from the first Open parameter; a null slot keeps whatever list was here
    /// before.
    /// </summary>
    private List<string> _data = new List<string>();

    private UserMainPageController _midPageController;
    /// <summary>
    /// Zero-based, shown one-based: index 2 of 5 entries reads "3/5".
    /// </summary>
    private int currentIndex = 0;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgUserMainPhotoPage", closeF, trs);

        // param must be an object[] with at least two slots: [0] is the List<string> and [1] is
        // the start index.
        object[] parm = param as object[];
        if (parm[0] != null)
        {
            _data = (List<string>)parm[0];
        }
        if (parm[1] != null)
        {
            currentIndex = Convert.ToInt32(parm[1]);
        }

        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();

    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] gameObject = m_Dlg.relatedGameObject;
        // Slot 0 of relatedGameObject holds the page controller and slot 1 holds the counter text.
        _midPageController = gameObject[0].GetComponent<UserMainPageController>();
        m_Cmp["Name"] = gameObject[1].GetComponent<UIText>();

        this.SetEvent(10, -1, OnCloseButtonClick);
    }

    private void OnCloseButtonClick(int a, object b)
    {
        Close();
        // Pops only when this dialog is on top, so a dialog pushed later keeps its entry.
        if (UINameStack.Count > 0)
        {
            if (UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        Debugger.Log("NativeBackBtnEvent TopUIName:" + TopUIName + " mzName:" + mz_Name);
        // The native back button only closes this dialog while it is the topmost name.
        if (TopUIName == mz_Name)
        {
            Debugger.Log("NativeBackBtnEvent TopUIName1:" + TopUIName + " mzName:" + mz_Name);
            OnCloseButtonClick(0, null);
        }
    }

    public override void OnHide(int Code)
    {
        // Pairs with AddEvent in OnShow, so a hidden page stops receiving page changes.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("PhotoPageChange", OnPhotoPageChange);
        base.OnHide(Code);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("PhotoPageChange", OnPhotoPageChange);

        // An empty or single-entry list shows no counter.
        if (_data.Count > 1)
        {
            Tp<UIText>.Get(m_Cmp["Name"]).SetText($"{currentIndex + 1}/{_data.Count}");
        }
        else
        {
            Tp<UIText>.Get(m_Cmp["Name"]).text = "";
        }

        _midPageController.SetNavId(_data, currentIndex);
    }

    private void OnPhotoPageChange(object b = null)
    {
        // The payload is the new zero-based index; Convert.ToInt32 turns a null payload into 0.
        int a = Convert.ToInt32(b);

        currentIndex = a;

        if (_data.Count > 1)
        {
            Tp<UIText>.Get(m_Cmp["Name"]).SetText($"{currentIndex + 1}/{_data.Count}");
        }
        else
        {
            Tp<UIText>.Get(m_Cmp["Name"]).text = "";
        }
    }
}
