/*
 * Shows and changes one message on/off switch. On show, the toggle is set from im_switch in the
 * user info, and a state event is subscribed so that outside changes update the toggle; hiding
 * unsubscribes. Toggle clicks send the new state through TW_MyMod, and a help button opens
 * DlgMsgSettingDesc.
 */
using System;
using UnityEngine;

public class DlgMsgSetting : DlgBase
{
    public static DlgMsgSetting _ins = new DlgMsgSetting();

    private UIToggle _toggle;
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgMsgSetting", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        _toggle = relatedGameObject[0].GetComponent<UIToggle>();
        SetEvent(10, 1, GoBack);
        SetEvent(10, 2, GoMsgSettingDesc);
        // Event type 22 is the toggle itself, unlike the button events of type 10.
        SetEvent(22, 100, ToggleClick);
    }

    private void ToggleClick(int a, object data)
    {
        if (data == null)
        {
            return;
        }
        // Event id 0 sends 1 (on) and id 1 sends 0 (off); any other value sends nothing.
        int id = Convert.ToInt32(data);
        if (id == 0)
        {
            TW_MyMod.Inst.ImSetSwitch(1);
        }
        else if (id == 1)
        {
            //这是关闭的0
           TW_MyMod.Inst.ImSetSwitch(0);
        }
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Must match the AddEvent in OnShow so that a hidden dialog stops reacting to switch
        // changes.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_MsgSettingSwitchState", MsgSettingSwitchState);
    }
    
    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_MsgSettingSwitchState", MsgSettingSwitchState);
        
        // Only 1 counts as on; any other value shows off.
        if (TW_MyMod.Inst.MyUserInfoResponse.im_switch == 1)
        {
            _toggle.isOn = true;
            _toggle.value = 1;
        }
        else
        {
            _toggle.isOn = false;
            _toggle.value = 0;
        }
    }

    private void MsgSettingSwitchState(object data)
    {
        if (data == null)
        {
            return;
        }
        // Here 1 means on and 0 off; other values leave the toggle as it is.
        int id = Convert.ToInt32(data);
        if (id == 1)
        {
            _toggle.isOn = true;
            _toggle.value= 1;
        }
        else if (id == 0)
        {
            //这是关闭的0
            _toggle.isOn = false;
            _toggle.value = 0;
        }
    }

    private void GoBack(int a, object b)
    {
        // Closes first, then pops the name stack only if this dialog's name is on top.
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
            GoBack(0, null);
        }
    }

    private void GoMsgSettingDesc(int a, object b)
    {
        DlgMsgSettingDesc._ins.Open(null, null, null);
    }
}
