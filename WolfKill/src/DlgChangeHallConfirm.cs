/*
 * Confirmation popup for a hall switch, fed a DlgChangeHallConfirmData built by DlgChangeHall.
 * Open stores the data before loading the prefab, because OnShow reads it. OnInit binds prefab
 * objects and buttons and plays a scale-in. OnShow fills the title, message, price and
 * refresh-time text. Confirm runs the stored action and closes; the other bound buttons only
 * close.
 */
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// price is shown as a plain number, des is the finished message, time is the refresh time in
/// seconds, and action runs on confirm.
/// </summary>
public class DlgChangeHallConfirmData
{
    public int price;
    public string des;
    public int time;
    public Action action;
}
public class DlgChangeHallConfirm : DlgBase
{
    public static DlgChangeHallConfirm _ins = new DlgChangeHallConfirm();
    private GameObject _popWindow;

    private Transform priceRoot;

    private UIText titile;
    private UIText priceDes;
    private UIText refrenshTime;
    private DlgChangeHallConfirmData confirmData;
    public override void Open(Action closeF, Transform trs, object param)
    {
        // The cast throws if param is not a DlgChangeHallConfirmData.
        confirmData = (DlgChangeHallConfirmData)param;

        LoadPrefab("DlgChangeHallConfirm", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        //这样写只是避免大改1.0的prafab 
        GameObject[] objs = m_Dlg.relatedGameObject;

        this.m_Cmp["BuyTips"] = objs[0].GetComponent<UIText>();
        this.m_Cmp["Price"] = objs[1].GetComponent<UIText>();
        this._popWindow = objs[2];

        priceRoot = objs[3].transform;

        titile = objs[4].GetComponent<UIText>();
        priceDes = objs[5].GetComponent<UIText>();
        refrenshTime = objs[6].GetComponent<UIText>();

        SetEvent(UIWidgetType.BtnClick, UIBtnName.Close, OnCancelBtnClick);
        SetEvent(UIWidgetType.BtnClick, UIBtnName.TopClose, OnCancelBtnClick);

        SetEvent(UIWidgetType.BtnClick, UIBtnName.ConfirmBn, this.OnConfirm);
        // The BindInputField button is also wired to cancel.
        SetEvent(UIWidgetType.BtnClick, UIBtnName.BindInputField, this.OnCancelBtnClick);

        //弹窗动画
        _popWindow.transform.localScale = Vector3.zero;
        _popWindow.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    public override void OnShow()
    {
        base.OnShow();

        titile.text = WolfKill.Config.ConfStrDictionary.Get(10190101).str;
        priceDes.text = WolfKill.Config.ConfStrDictionary.Get(10190104).str;

        string timeTip = "";
        if (confirmData.time > 0)
        {
            //超过1天。  超过了显示xx 天
            int d = confirmData.time / 86400;
            var dayStr = d <= 0 ? "<1" : d.ToString();
            timeTip = string.Format(WolfKill.Config.ConfStrDictionary.Get(10190109).str, dayStr);
        }

        refrenshTime.text = timeTip;

        ShowTip();

        // Rebuilds the price layout after the text changes so its size fits the new content.
        CommonUIUtils.ForceRebuildLayoutImmediate(priceRoot);
    }

    void ShowTip()
    {
        Tp<UIText>.Get(m_Cmp["BuyTips"]).SetText(confirmData.des);
        Tp<UIText>.Get(m_Cmp["Price"]).SetText(confirmData.price.ToString());
    }

    private void OnConfirm(int a, object b)
    {
        // A null action is skipped, and the popup still closes.
        this.confirmData.action?.Invoke();
        this.Close();
    }

    private void OnCancelBtnClick(int a, object b)
    {
        Close();
    }
}
