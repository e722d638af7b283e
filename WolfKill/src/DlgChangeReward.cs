/*
 * A confirm dialog for switching daily task rewards. It shows the description and price from
 * DeluxeRoomMod's DailyTaskRewardsData each time it is shown. Confirming calls
 * ChangeDailyTaskRewards and closes, and every other button simply closes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using WolfKill;

public class DlgChangeReward : DlgBase
{
    public static DlgChangeReward _ins = new DlgChangeReward();

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgChangeReward", closeF, trs, "");
    }

    private GameObject _popWindow;

    /// <summary>
    /// relatedGameObject indexes 0 to 2 must match the prefab's order. Buttons 100, 200 and 500 all
    /// cancel. The window pops in from zero scale with an OutBack ease.
    /// </summary>
    public override void OnInit(GameObject go)
    {
        var array = m_Dlg.relatedGameObject;
        m_Cmp["BuyTips"] = array[0].GetComponent<UIText>();
        m_Cmp["Price"] = array[1].GetComponent<UIText>();
        _popWindow = array[2];
        SetEvent(10, 100, OnCancelBtnClick);
        SetEvent(10, 200, OnCancelBtnClick);
        SetEvent(10, 300, OnConfirm);
        SetEvent(10, 500, OnCancelBtnClick);
        _popWindow.transform.localScale = Vector3.zero;
        _popWindow.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    public override void OnShow()
    {
        base.OnShow();
        ShowTip();
    }
    
    private void ShowTip()
    {
        // Read again on every show, so the values reflect the module's current data.
        Tp<UIText>.Get(m_Cmp["BuyTips"]).SetText(IxsaRa.Singleton<DeluxeRoomMod>.Inst.DailyTaskRewardsData.transferRewardsTypeDesc);
        Tp<UIText>.Get(m_Cmp["Price"]).SetText(IxsaRa.Singleton<DeluxeRoomMod>.Inst.DailyTaskRewardsData.transferRewardsTypePrice.ToString());
    }

    private void OnConfirm(int a, object b)
    {
        IxsaRa.Singleton<DeluxeRoomMod>.Inst.ChangeDailyTaskRewards();
        Close();
    }
    
    private void OnCancelBtnClick(int a, object b)
    {
        Close();
    }
}
