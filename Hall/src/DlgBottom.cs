using System;
using UnityEngine;

/// <summary>
/// The hall's bottom bar: one tab a page (home, team-up, messages, my page, square). A page that
/// opens marks its tab (SetCurrentType); choosing a tab opens its page (ChangeSelectedType).
/// </summary>
public class DlgBottom : DlgBase
{
    public static DlgBottom _ins = new DlgBottom();

    /// <summary>The tab of the page shown now.</summary>
    public int CurrentType { get; private set; } = BottomComponent.HallPageType.DlgHomePage;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgBottom", closeF, trs);
    }

    public void SetCurrentType(int type)
    {
        CurrentType = type;
    }

    /// <summary>Opens the page of the tab unless it is the page shown now.</summary>
    public void ChangeSelectedType(int type)
    {
        if (type == CurrentType)
        {
            return;
        }
        SetCurrentType(type);
        switch (type)
        {
            case BottomComponent.HallPageType.DlgHomePage:
                DlgHomePage._ins.Open(null, null, null);
                break;
            case BottomComponent.HallPageType.GangUp:
                DlgGangUpPage_New._ins.Open(null, null, null);
                break;
            case BottomComponent.HallPageType.Message:
                DlgMessageUserList._ins.Open(null, null, null);
                break;
            case BottomComponent.HallPageType.My:
                DlgMy._ins.Open(null, null, null);
                break;
            case BottomComponent.HallPageType.Square:
                DlgSquarePageNew._ins.Open(null, null, null);
                break;
        }
    }
}

/// <summary>The bottom bar's tabs.</summary>
public static class BottomComponent
{
    public static class HallPageType
    {
        public const int DlgHomePage = 0;
        public const int GangUp = 1;
        public const int Message = 2;
        public const int My = 3;
        public const int Square = 4;
    }
}

/// <summary>The bottom bar's toggles, by tab.</summary>
public static class UIHallButtonToggle
{
    public static class EType
    {
        public const int My = BottomComponent.HallPageType.My;
    }
}
