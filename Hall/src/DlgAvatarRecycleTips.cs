/*
 * Shows the currency gained from a recycle. Open takes an object[] of {currency type, amount} and
 * pushes the dialog's name on UINameStack. OnShow turns on only the row matching the type and
 * writes "+amount" into all three texts. The close button and the native back button both pop the
 * stack and close.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Common.Config;

/// <summary>
/// View holding one row and one amount text for each of the three currencies.
/// </summary>
public class AvatarRecycleTipsUI : MonoBehaviour
{
    public GameObject xiuQuan;
    public GameObject coin;
    public GameObject diamond;
    public UIText xiuQuanNum;
    public UIText coinNum;
    public UIText diamondNum;
}

public class DlgAvatarRecycleTips : DlgBase
{
    public static DlgAvatarRecycleTips _ins = new DlgAvatarRecycleTips();

    AvatarRecycleTipsUI UI;

    /// <summary>
    /// 货币类型：钻石、金币、修券
    /// </summary>
    int type;

    int num;
    #region

    /// <summary>
    /// 点击关闭
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    void OnCloseButtonClick(int a, object b)
    {
        // Pops only when this dialog is on top, then resets TopUIName to whatever remains on the
        // stack.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
        Close();
    }
    #endregion
    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }
    public override void Open(Action closeF,Transform trs, object param)
    {
        object[] parameters = param as object[];
        // Both entries must be boxed ints, or the casts throw.
        type = (int)parameters[0];
        num = (int)parameters[1];
        LoadPrefab("DlgAvatarRecycleTips", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        UI = Go.GetComponent<AvatarRecycleTipsUI>();
        SetEvent(10, -1, OnCloseButtonClick);// close
    }

    public override void OnShow()
    {
        base.OnShow();
        // A type matching none of the three currencies leaves every row hidden.
        UI.xiuQuan.SetActive(type == (int)CurrencyType.xiuTicket);
        UI.coin.SetActive(type == (int)CurrencyType.coin);
        UI.diamond.SetActive(type == (int)CurrencyType.diamond);
        // All three texts get the same amount because only the active row is visible.
        UI.xiuQuanNum.text = string.Format("+{0}", num);
        UI.coinNum.text = string.Format("+{0}", num);
        UI.diamondNum.text = string.Format("+{0}", num);
        // Rebuilding the active row's layout at once lets the row fit the new text in this frame.
        // Inactive rows are skipped.
        if (UI.xiuQuan.activeInHierarchy)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(UI.xiuQuan.transform as RectTransform);
        }
        if (UI.coin.activeInHierarchy)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(UI.coin.transform as RectTransform);
        }
        if (UI.diamond.activeInHierarchy)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(UI.diamond.transform as RectTransform);
        }
    }
}
