/*
 * Bare dialog: opening it first closes the shared DlgBottom instance and then loads the
 * DlgListViewPageDemo prefab; the other overrides just call the base class, and OnInit wires no
 * events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Newtonsoft.Json;
public class DlgListViewPageDemo : DlgBase
{
    public static DlgListViewPageDemo _ins = new DlgListViewPageDemo();


    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgBottom._ins.Close();
        LoadPrefab("DlgListViewPageDemo", closeF, trs);
    }
    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
    }


    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {
        base.OnShow();
    }
    void OnCloseButtonClick(int a, object b)
    {
        Close();
    }
}
