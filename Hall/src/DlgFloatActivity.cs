using System;
using UnityEngine;

/// <summary>The floating activity entry of the hall's pages.</summary>
public class DlgFloatActivity : DlgBase
{
    public static DlgFloatActivity _ins = new DlgFloatActivity();

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgFloatActivity", closeF, trs);
    }
}
