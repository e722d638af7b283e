/*
 * Shows a renewal popup for a deluxe room from a RenewInfo, giving the room number and name, the
 * current and next expiry text, and the price with an icon chosen by cost type. OnInit binds the
 * widgets, wires three buttons and plays the pop-in animation. Both the cancel and renew buttons
 * play the pop-out animation, which closes the dialog. Renew then acts on renewStatus, and the
 * question button opens the renewal description with the same RenewInfo.
 */
using WolfKill;
using System;
using UnityEngine;

public class DlgWKDeluxeRoomRenew : DlgBase
{
    public static DlgWKDeluxeRoomRenew _ins = new DlgWKDeluxeRoomRenew();

    private RenewInfo _renewInfo;
    private UIText _roomNumDesc;
    private UIText _roomNameDesc;
    private UIText _timeValidityDesc;
    private UIText _timeRenewDesc;
    private UIText _renewPrice;
    private UIImage _priceIcon;
    private GameObject _popWindow;
    private UIImage _blackBg;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if(param == null)
        {
            return;
        }

        // A null param returns before the prefab loads; a param of another type makes this cast
        // throw.
        this._renewInfo = (RenewInfo)param;
        this.LoadPrefab("DlgWKDeluxeRoomRenew", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        GameObject[] obj = this.m_Dlg.relatedGameObject;
        _roomNumDesc = obj[0].GetComponent<UIText>();
        _roomNameDesc = obj[1].GetComponent<UIText>();
        _timeValidityDesc = obj[2].GetComponent<UIText>();
        _timeRenewDesc = obj[3].GetComponent<UIText>();
        _renewPrice = obj[4].GetComponent<UIText>();
        _priceIcon = obj[5].GetComponent<UIImage>();
        _popWindow = obj[6];
        _blackBg = obj[7].GetComponent<UIImage>();

        SetEvent(10, 100, new Action<int, object>(this.OnCancelBtnClick));
        SetEvent(10, 200, new Action<int, object>(this.OnRenewBtnClick));
        SetEvent(10, 300, new Action<int, object>(this.OnQuestionBtnClick));

        // The pop-in animation runs once per OnInit, on the popup window and its dark background.
        CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
    }

    public override void OnShow()
    {
        base.OnShow();
        _roomNumDesc.SetText(_renewInfo.roomNum.ToString());
        _roomNameDesc.SetText(_renewInfo.roomName);
        _timeValidityDesc.SetText(_renewInfo.currExpTime);
        _timeRenewDesc.SetText(_renewInfo.nextExpTime);
        _renewPrice.SetText("续费 " + _renewInfo.renewPrice);
        // Cost type 1 uses the diamond icon, 2 the coin icon and 3 a fixed sprite. Type 4 hides
        // the icon and adds a currency sign to the price instead. Other values leave the icon as
        // it was.
        switch (_renewInfo.renewCostType)
        {
            case 1:
                _priceIcon.SetSprite(WkCommonMod.GetMoneyIconNameByType(eCostType.Diamond));
                break;
            case 2:
                _priceIcon.SetSprite(WkCommonMod.GetMoneyIconNameByType(eCostType.Coin));
                break;
            case 3:
                _priceIcon.SetSprite("diandian_money_icon");
                break;
            case 4:
                _priceIcon.gameObject.SetActive(false);
                _renewPrice.SetText("续费 " + _renewInfo.renewPrice + "￥");
                break;
        }
    }

    private void OnCancelBtnClick(int a, object b)
    {
        // Close is passed as the animation's callback, so the dialog closes when the pop-out ends.
        CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
    }

    private void OnRenewBtnClick(int a, object b)
    {
        // The close animation starts before the status check, so the dialog closes whatever the
        // outcome. Status 0 only shows a toast, 1 sends the renewal and other values do nothing.
        CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        switch (_renewInfo.renewStatus)
        {
            case 0:
                CommonUIUtils.ShowToast("有效期还很长，请勿超前续费！");
                break;
            case 1:
                IxsaRa.Singleton<RoomMod>.Inst.Renew();
                break;
            default:
                break;
        }
    }

    private void OnQuestionBtnClick(int a, object b)
    {
        DlgWKDeluxeRoomRenewDesc._ins.Open(null, null, this._renewInfo);
    }
}
