/*
 * Lets the player pick a donation amount and choose whether to send a notice, then passes both on
 * through the UI_PetConfirmCrowPay event. The amount starts at the first dropdown entry. It can be
 * chosen from a popup built from the PetDonateDropdpwnData list given to Open, or stepped by 50
 * with the plus and minus buttons. Popup cells are wrapped once through PetDonateDropDownItem and
 * cached by transform, so recycled cells reuse their wrappers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DlgPetDonate : DlgBase
{
    // 当前金额
    int m_CurrentSelectCoinCount = 100;

    private List<int> _currentMoneyList;

    private List<PetDonateDropdpwnData> m_CoinDropDown;

    public static DlgPetDonate _ins = new DlgPetDonate();


    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            m_CoinDropDown = param as List<PetDonateDropdpwnData>;
        }
        base.LoadPrefab("DlgPetDonate", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        UIPopMenu popMenu = relatedGameObject[0].GetComponent<UIPopMenu>();
        
        // Kept in m_Cmp so that every handler reaches the popup through Tp<UIPopMenu>.Get.
        m_Cmp["UIPopMenu"] = (object) popMenu;
        
        
        _uiToggle = relatedGameObject[3].GetComponent<UIToggle>();
        
        SetEvent((int) UI_EVENT_TYPE.Click, 100, OnCloseBtnClick);
        SetEvent((int) UI_EVENT_TYPE.Click, 200, OnAddBtnClick);
        SetEvent((int) UI_EVENT_TYPE.Click, 300, OnMinusBtnClick);
        SetEvent((int) UI_EVENT_TYPE.Toggle, 400, OnToggleClick);
        SetEvent((int) UI_EVENT_TYPE.Click, 500, OnDonateBtnClick);
        
        // Popup events use ID 10000, while row buttons carry ID 8000 and so reach
        // OnClickPlayerDropDown.
        SetEvent((int)UI_EVENT_TYPE.PopOpen, 10000, OnPopPCoinChooseInit);
        
        SetEvent((int) UI_EVENT_TYPE.PopCellSet, 10000, OnPopPlayerItemUpdate);
        SetEvent((int) UI_EVENT_TYPE.Click, 8000, OnClickPlayerDropDown);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetView", null);
        
        object popCmp1 = m_Cmp["UIPopMenu"];
        // Reads index 0, so Open must have been given a non-empty list before the dialog is shown.
        Tp<UIPopMenu>.Get(popCmp1).SetText(m_CoinDropDown[0].CoinCount.ToString());
        m_CurrentSelectCoinCount = m_CoinDropDown[0].CoinCount;
    }
    
    // 是否通知
    private UIToggle _uiToggle;
    private bool _isNotice = false;
    private void OnToggleClick(int a, object b)
    {
        _isNotice = _uiToggle.isOn;
        Debugger.Log("OnToggleClick:"+_isNotice);
    }

    private void OnPopPCoinChooseInit(int a, object b)
    {
        UIPopMenuContent popMenuContent = (UIPopMenuContent)((object[])b)[0];
        Debugger.Log("OnPopPlayerInit: "+m_CoinDropDown.Count);
        // Sizes the popup to one cell per dropdown entry.
        popMenuContent.ReSize(m_CoinDropDown.Count, 4, 0);
        
    }

    private void OnPopPlayerItemUpdate(int a, object b)
    {
        var objects = (object[])b;
        var i = (int)objects[0];
        int UIPopMenuObjectIndex = (int)objects[1];
        Transform trs = (Transform)objects[2];

        // The wrapper cache is created on the first cell update. A cell seen before is found by
        // its transform and is not wrapped again.
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = (object)MakeWrapContent.CreateList();
        }

        var value = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], trs);
        if (value == null)
        {
            value = PetDonateDropDownItem.Make(trs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], value);
        }

        PetDonateDropdpwnData data = null;
        List<PetDonateDropdpwnData> _playerList = m_CoinDropDown;
        if (_playerList != null)
        {
            // A cell index past the end of the list leaves that cell as it was.
            if (i < _playerList.Count)
            {
                data = _playerList[i];
            }
        }

        if (data != null)
        {
            PetDonateDropDownItem.SetItem(value, data);
        }
    }

    private void OnClickPlayerDropDown(int a, object b)
    {
        // The click argument is used as an index into m_CoinDropDown. After the amount is shown,
        // the popup is closed and its options are cleared.
        var currentSelectMoneyIndex  = Convert.ToInt32(b);
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText(m_CoinDropDown[currentSelectMoneyIndex].CoinCount.ToString());
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).OnCloseClick();
        m_CurrentSelectCoinCount = Convert.ToInt32(m_CoinDropDown[currentSelectMoneyIndex].CoinCount);
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).ClearOptions();
    }


    private void OnCloseBtnClick(int a, object b)
    {
        Close();
        
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            OnCloseBtnClick(0, null);
        }
    }

    private void OnAddBtnClick(int a, object b)
    {
        m_CurrentSelectCoinCount += 50;
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText(m_CurrentSelectCoinCount.ToString());
    }

    private void OnMinusBtnClick(int a, object b)
    {
        // Steps down by 50 but never below 1: 30 becomes -20 and is clamped to 1, and 50 reaches 0
        // and also becomes 1.
        m_CurrentSelectCoinCount -= 50;
        if (m_CurrentSelectCoinCount <= 0)
        {
            m_CurrentSelectCoinCount = 1;
        }
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText(m_CurrentSelectCoinCount.ToString());
    }

    private void OnDonateBtnClick(int a, object b)
    {
        Debugger.Log("Click");
        // The notice flag follows the amount, sent as 1 or 0.
        object[] args = new object[]{m_CurrentSelectCoinCount, _isNotice?1:0};
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PetConfirmCrowPay", args);
    }
}
