/*
 * A dialog shell that hands gift display to a NativeShowGift. OnInit creates the player and points
 * its onClose at OnGiftClose, and OnShow passes it the parameters stored by Open. Close and OnHide
 * stop the player instead of the dialog, and the dialog itself closes when the player reports that
 * it has closed.
 */
using UnityEngine;
using DG.Tweening;
using Common;
using Selrevio;
using Selrevio.Proto;
using Color = UnityEngine.Color;
using Vector2 = UnityEngine.Vector2;

public class DlgShowGiftNew : DlgBase
{
    public static DlgShowGiftNew _ins = new DlgShowGiftNew();
    private IShowGift showGift;
    private object[] paramArr;
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        if (DlgRoomRank_New._ins.m_OnOpen || DlgIosRecharge._ins.m_OnOpen || DlgComplaint._ins.m_OnOpen || DlgChatSetting._ins.m_OnOpen)
        {
            return;
        }
        paramArr = param as object[];
        LoadPrefab("DlgShowGiftNew", closeF, trs, "");
    }

    public override void OnInit(GameObject Go)
    {
        showGift = new NativeShowGift();
        showGift.onClose = OnGiftClose;
        showGift.Init(m_Dlg.relatedGameObject);
    }

    public override void OnShow()
    {
        showGift.Show(paramArr);
    }

    public override void OnHide(int Code)
    {
        showGift?.Close();
    }

    public override void Close()
    {
        showGift?.Close();
    }

    public override void Clear()
    {
        base.Clear();
        showGift?.Dispose();
    }

    /// <summary>
    /// Close and OnHide come back here through the player's onClose, so base.Close runs only while
    /// the dialog is marked open.
    /// </summary>
    protected virtual void OnGiftClose()
    {
        if (!m_OnOpen)
        {
            return;
        }
        base.Close();
    }
}
