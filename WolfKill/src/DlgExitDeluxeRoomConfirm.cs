/*
 * Popup asking the player to confirm leaving a deluxe room, showing a message string passed to
 * Open. Confirm dispatches NotifyExitDeluxeRoom with no payload and closes; every other bound
 * button just closes. Any exit work happens in listeners of that event.
 */
using DG.Tweening;
using IxsaRa;
using UnityEngine;

public class DlgExitDeluxeRoomConfirm : DlgBase
{
    public static DlgExitDeluxeRoomConfirm _ins = new DlgExitDeluxeRoomConfirm();
    private long _diamond;
    private long _amethyst;
    private double _currency;


    private string _showTip;
    private GameObject _popWindow;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A non-string param throws on the cast; a null param leaves the previous message in
            // place.
            _showTip = (string)param;
        }
        LoadPrefab("DlgExitDeluxeRoomConfirm", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        //这样写只是避免大改1.0的prafab 
        GameObject[] objs = m_Dlg.relatedGameObject;

        this.m_Cmp["Tips"] = objs[0].GetComponent<UIText>();

        // The pop window sits at slot 2 of relatedGameObject.
        this._popWindow = objs[2];

        SetEvent(UIWidgetType.BtnClick, UIBtnName.Close, OnCancelBtnClick);
        SetEvent(UIWidgetType.BtnClick, UIBtnName.TopClose, OnCancelBtnClick);

        SetEvent(UIWidgetType.BtnClick, UIBtnName.ConfirmBn, this.OnConfirm);
        SetEvent(UIWidgetType.BtnClick, UIBtnName.BindInputField, this.OnCancelBtnClick);

        //弹窗动画
        _popWindow.transform.localScale = Vector3.zero;
        _popWindow.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    public override void OnShow()
    {
        base.OnShow();

        ShowTip();
    }

    void ShowTip()
    {
        Tp<UIText>.Get(m_Cmp["Tips"]).SetText(_showTip);
    }

    private void OnCancelBtnClick(int a, object b)
    {
        Close();
    }

    private void OnConfirm(int a, object b)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("NotifyExitDeluxeRoom", null);
        Close();
    }
}
