/*
 * Shows a pop-up that explains a luxury room's renewal price and currency unit. Open stores the
 * RenewInfo and loads the prefab. OnInit binds three prefab children, wires the cancel button and
 * plays the pop-in. OnShow builds the sentence from renewPrice and renewCostType. Cancel plays the
 * pop-out, which ends in Close.
 */
using WolfKill;
using System;
using UnityEngine;

/// <summary>
/// Explains the renewal cost in words, using the same RenewInfo as the renewal dialog.
/// </summary>
public class DlgWKDeluxeRoomRenewDesc : DlgBase
{
    public static DlgWKDeluxeRoomRenewDesc _ins = new DlgWKDeluxeRoomRenewDesc();

    private RenewInfo _renewInfo;
    private GameObject _popWindow;
    private UIImage _blackBg;
    private UIText _desc;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // A null param returns before LoadPrefab, so nothing loads and any earlier _renewInfo is
        // kept.
        if (param == null)
        {
            return;
        }

        this._renewInfo = (RenewInfo)param;
        this.LoadPrefab("DlgWKDeluxeRoomRenewDesc", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        // The prefab order is fixed: description text, pop window, then the black background that
        // both animations use.
        GameObject[] obj = this.m_Dlg.relatedGameObject;
        this._desc = obj[0].GetComponent<UIText>();
        this._popWindow = obj[1];
        this._blackBg = obj[2].GetComponent<UIImage>();

        this.SetEvent(10, 100, new Action<int, object>(this.OnCancelBtnClick));
        CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
    }
    public override void OnShow()
    {
        base.OnShow();
        string typeStr = "";
        // An unknown cost type leaves the unit empty. Price 100 with type 1 reads
        // "续费将消耗100钻石并延长豪华房有效期一年。".
        switch (_renewInfo.renewCostType)
        {
            case 1:
                typeStr = "钻石";
                break;
            case 2:
                typeStr = "金币";
                break;
            case 3:
                typeStr = "点点币";
                break;
            case 4:
                typeStr = "人民币";
                break;
        }
        _desc.SetText("续费将消耗" + _renewInfo.renewPrice + typeStr + "并延长豪华房有效期一年。");
    }

    private void OnCancelBtnClick(int a, object b)
    {
        // Close is passed as the pop-out animation's callback rather than called directly.
        CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
    }
}
