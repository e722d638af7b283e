using System;
using UnityEngine;

/// <summary>The confession window a confession gift opens: param is { uid, name, check data }.</summary>
public class DlgConfessionWindow : DlgBase
{
    public static DlgConfessionWindow _ins = new DlgConfessionWindow();

    public object[] Param { get; private set; }

    public override void Open(Action closeF, Transform trs, object param)
    {
        Param = param as object[];
        LoadPrefab("DlgConfessionWindow", closeF, trs);
    }
}
