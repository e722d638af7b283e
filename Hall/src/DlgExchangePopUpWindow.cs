/*
 * Runs the confirmation popup for buying or giving a shop item. Open stores a
 * DlgExchangePopUpWindowData, and OnShow builds the title and confirmation text from it and from
 * its chosen MoneyList. OnConfirm sends the purchase or give request that matches the type string
 * and isGive flag, then closes the popup. Confirm and cancel both pop the dialog's name from
 * UINameStack when it is on top, which keeps TopUIName in step for the native back button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Parameters passed to Open. ChooseMoneyListByType supplies the price shown in the text and the
/// num and money values sent on confirm.
/// </summary>
public class DlgExchangePopUpWindowData
{
    public string payTypeTitle;
    public string typeTitle;
    public string title;
    public string type;
    public int payType;
    public int id;
    public MoneyList ChooseMoneyListByType;
    /// <summary>
    /// When true, the item is given to uid and nickName is shown as the recipient instead of the
    /// item being bought.
    /// </summary>
    public bool isGive;
    public int uid;
    public string nickName;
}

public class DlgExchangePopUpWindow : DlgBase
    
{
    public static DlgExchangePopUpWindow _ins = new DlgExchangePopUpWindow();
    
    public MoneyList ChooseMoneyListByType;
    private DlgExchangePopUpWindowData _data;
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        // With a null param, the data from the previous Open is kept and shown again.
        if(param != null)
        {
            _data = ((DlgExchangePopUpWindowData)param);
        }
        LoadPrefab("DlgExchangePopUpWindow", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }
    
    public override void OnInit(GameObject go)
    {
        GameObject[] array = m_Dlg.relatedGameObject;
        m_Cmp["Title"] = array[0].GetComponent<UIText>();
        m_Cmp["Content"] = array[1].GetComponent<UIText>();
        SetEvent(10, 1, OnConfirm);
        SetEvent(10, 2, OnCancelBtnClick);
        SetEvent(10, 3, OnCancelBtnClick);
    }
    
    public override void OnShow()
    {
        base.OnShow();
        // Copied into the public field, which OnConfirm reads when it builds the request.
        MoneyList chooseMoneyListByType = _data.ChooseMoneyListByType;
        ChooseMoneyListByType = chooseMoneyListByType;
        if(!_data.isGive)
        {
            // money_pack titles put typeTitle before payTypeTitle and leave num and unit out of
            // the text. Other types reverse the title order and add num and unit in brackets.
            if(_data.type == "money_pack")
            {
                Tp<UIText>.Get(m_Cmp["Title"]).SetText(_data.typeTitle + _data.payTypeTitle);
                Debugger.Log("=====text:" + Tp<UIText>.Get(m_Cmp["Content"]) + "  chooseM:" + chooseMoneyListByType);
                // If no MoneyList is chosen, the content text keeps whatever it showed before.
                if(chooseMoneyListByType != null)
                {
                    Tp<UIText>.Get(m_Cmp["Content"]).SetText("确认花费" + chooseMoneyListByType.real_pay_money + chooseMoneyListByType.real_pay_title + "," + _data.payTypeTitle + _data.title + "吗?");
                }
            }
            else
            {
                Tp<UIText>.Get(m_Cmp["Title"]).SetText(_data.payTypeTitle + _data.typeTitle);
                Debugger.Log("=====text:" + Tp<UIText>.Get(m_Cmp["Content"]) + "  chooseM:" + chooseMoneyListByType);
                if(chooseMoneyListByType != null)
                {
                    Tp<UIText>.Get(m_Cmp["Content"]).SetText(string.Format("确认花费{0}{1},{2}{3}{4}({5}{6})吗?", chooseMoneyListByType.real_pay_money, chooseMoneyListByType.real_pay_title, _data.payTypeTitle, _data.title, _data.typeTitle, chooseMoneyListByType.num, chooseMoneyListByType.unit));
                }
            }
        }
        else
        {
            Tp<UIText>.Get(m_Cmp["Title"]).SetText("赠送" + _data.typeTitle);
            Debugger.Log("zengsong uid:" + _data.uid + " nickName:" + _data.nickName);
            // The gift text names the recipient's nickname, the title, typeTitle, and the quantity
            // with its unit.
            if(chooseMoneyListByType != null)
            {
                Tp<UIText>.Get(m_Cmp["Content"]).SetText(string.Format("您将为{0}赠送{1}{2}({3}{4})", _data.nickName, _data.title, _data.typeTitle, chooseMoneyListByType.num, chooseMoneyListByType.unit));
            }
        }
    }
    
    private void OnConfirm(int a, object b)
    {
        if(!_data.isGive)
        {
            // pack, money_pack and every other type each have their own buy call with the same
            // arguments. Giving uses one call for all types and adds the recipient uid.
            if(_data.type == "pack")
            {
                IxsaRa.Singleton<TW_ShopMode>.Inst.ShopBuyPackV2(_data.type, _data.payType, _data.id, ChooseMoneyListByType.num, ChooseMoneyListByType.money);
            }
            else if(_data.type == "money_pack")
            {
                IxsaRa.Singleton<TW_ShopMode>.Inst.ShopBuyMoneyPackV2(_data.type, _data.payType, _data.id, ChooseMoneyListByType.num, ChooseMoneyListByType.money);
            }
            else
            {
                IxsaRa.Singleton<TW_ShopMode>.Inst.ShopBuyV2(_data.type, _data.payType, _data.id, ChooseMoneyListByType.num, ChooseMoneyListByType.money);
            }
        }
        else
        {
            IxsaRa.Singleton<TW_ShopMode>.Inst.ShopBuyV2Give(_data.type, _data.payType, _data.id, ChooseMoneyListByType.num, ChooseMoneyListByType.money, _data.uid);
        }
        // Closes right after the request is sent, without waiting for a reply.
        Close();
        if(UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if(UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }
    
    private void OnCancelBtnClick(int a, object b)
    {
        Close();
        if(UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if(UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }
    
    public override void NativeBackBtnEvent(object b)
    {
        if(TopUIName == mz_Name)
        {
            OnCancelBtnClick(0, null);
        }
    }
}
