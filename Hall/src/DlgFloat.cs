using System;
using UnityEngine;

/// <summary>
/// The floating shortcut back to the room the user left: it shows while it holds a room
/// (floatdata). Close hides it and keeps the room; RealClose forgets the room too.
/// </summary>
public class DlgFloat : DlgBase
{
    public static DlgFloat _ins = new DlgFloat();

    public DlgFloatData floatdata;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (floatdata == null)
        {
            return;
        }
        LoadPrefab("DlgFloat", closeF, trs);
    }

    public void RealClose()
    {
        floatdata = null;
        Close();
    }
}

/// <summary>The room a floating shortcut leads back to: its id, title and cover.</summary>
public class DlgFloatData
{
    public int m_Cid;
    public string m_Desc;
    public string m_LoadUrl;
}
