/*
 * Dialog that confirms a purchase needing currency conversion. Open unpacks the parameters, and
 * OnShow fills the view from the first conversion entry. Confirming either runs a supplied
 * callback or buys the stored item set through DlgAvatar, then closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgAvatarBuyConvert : DlgBase
{
    private AvatarBuyConvertUI UI;

    private PurchaseSC.ConvertData convertData;
    private HashSet<int> purchaseList;
    private Action action;

    public static DlgAvatarBuyConvert _ins = new DlgAvatarBuyConvert();

    //打开界面
    public override void Open(Action closeF, Transform trs, object param)
    {
        // param must be an object[] holding a ConvertData list at [0], a HashSet<int> at [1] and
        // an optional Action at [2]. A null or empty list falls back to a default ConvertData.
        var datas = (object[])param;

        var list = (List<PurchaseSC.ConvertData>)datas[0];
        convertData = list != null && list.Count > 0 ? list[0] : new PurchaseSC.ConvertData();

        purchaseList = datas[1] as HashSet<int>;
        action = datas.Length > 2 ? datas[2] as Action :null;

        LoadPrefab("DlgAvatarBuyConvert", closeF, trs);
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        UI = Go.GetComponent<AvatarBuyConvertUI>();
        SetEvent(10, -1, (a, b) => { Close(); }); //关闭界面
        SetEvent(10, 6, OnBtnConfirmClick); //确定购买
    }

    //打开做一些事情，如：刷新界面
    public override void OnShow()
    {
        base.OnShow();
        UI.SetUI(convertData);
    }

    /// <summary>
    /// A network error reported by DlgAvatar returns early and leaves the dialog open. A supplied
    /// callback takes precedence over the default purchase of purchaseList.
    /// </summary>
    public void OnBtnConfirmClick(int a, object b)
    {
        if (DlgAvatar._ins.CheckNetError())
        {
            return;
        }

        if (action != null)
        {
            action?.Invoke();
        }
        else
        {
            DlgAvatar._ins.Purchase(purchaseList);
        }
        Close();
    }
}
