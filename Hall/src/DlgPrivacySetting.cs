/*
 * Shows five permission rows and keeps their state in PermissionDic, keyed by tags 1–5 in OnInit's
 * row order: Notice, Storage, Mic, Camera, Float. OnShow queries each tag through
 * RALBETOR.PermissionAuth with mode 1 and registers OnAuthFinish for Permission messages; OnHide
 * unregisters it. Each JSON reply updates the dictionary and that row's label. A row click then
 * asks again with mode 3 if the permission is granted or mode 2 if not. Open pushes the dialog
 * name onto DlgBase.UINameStack and GoBack pops it, so the native back button acts only while this
 * dialog is on top.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Selrevio;
using IxsaRa;
using UnityEngine;

public class DlgPrivacySetting : DlgBase {
    public static DlgPrivacySetting _ins = new DlgPrivacySetting();
    /// <summary>
    /// All five tags start false, so a click before any reply arrives uses mode 2.
    /// </summary>
    Dictionary<int, bool> PermissionDic = new Dictionary<int, bool>{{1, false},{2, false},{3, false},{4, false},{5, false}};
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgPrivacySetting", closeF, trs);
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        var cs = m_Dlg.relatedGameObject;
        m_Cmp["Notice"] = cs[0].GetComponent<UIText>();
        m_Cmp["Storage"] = cs[1].GetComponent<UIText>();
        m_Cmp["Mic"] = cs[2].GetComponent<UIText>();
        m_Cmp["Camera"] = cs[3].GetComponent<UIText>();
        m_Cmp["Float"] = cs[4].GetComponent<UIText>();
        SetEvent((int) CtrlActionType.OnClick, 2, GoBack);
        SetEvent((int)CtrlActionType.OnClick, 1001, AuthPermissionClick);
        SetEvent((int)CtrlActionType.OnClick, 1002, OnRuleClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        
        //请求权限
        RALBETOR.PermissionAuth(1,1,null);
        RALBETOR.PermissionAuth(2,1,null);
        RALBETOR.PermissionAuth(3,1,null);
        RALBETOR.PermissionAuth(4,1,null);
        RALBETOR.PermissionAuth(5,1,null);

        // Added on every show and removed in OnHide, so replies are handled only while the dialog
        // is showing.
        AMessageProcess.AddMessageListenerStr(AReceiveMessageType.Permission, OnAuthFinish);
    }

    public override void OnHide(int Code)
    {
        AMessageProcess.DelMessageListenerStr(AReceiveMessageType.Permission, OnAuthFinish);
        base.OnHide(Code);
    }
    
    private void OnAuthFinish(string response)
    {
        // A reply whose code is not 0 changes nothing. A tag outside 1–5 updates neither the
        // dictionary nor any label.
        var ret = JsonConvert.DeserializeObject<SDKBackData>(response);

        if (ret.code == 0)
        {
            if (PermissionDic.ContainsKey(ret.tag))
            {
                PermissionDic[ret.tag] = ret.auth == 1;
            }
            
            if (ret.tag == 1)
            {
                ((UIText) m_Cmp["Notice"]).SetText(ret.auth == 1 ? "已开启" : "去设置");
            }
            else if(ret.tag == 2)
            {
                ((UIText) m_Cmp["Storage"]).SetText(ret.auth == 1 ? "已开启" : "去设置");
            }
            else if(ret.tag == 3)
            {
                ((UIText) m_Cmp["Mic"]).SetText(ret.auth == 1 ? "已开启" : "去设置");
            }
            else if (ret.tag== 4)
            {
                ((UIText) m_Cmp["Camera"]).SetText(ret.auth == 1 ? "已开启" : "去设置");
            }
            else if(ret.tag == 5)
            {
                ((UIText) m_Cmp["Float"]).SetText(ret.auth == 1 ? "已开启" : "去设置");
            }
        }
        
    }

    void OnReceivePerssion(NetResponse obj)
    {
        Singleton<TW_RoomMod>.Inst.OnReceivePerssion(obj);
    }

    private void AuthPermissionClick(int a, object b)
    {
        // The click parameter is converted to an int tag. Values other than 1–5 are ignored.
        int operate = Convert.ToInt32(b);
        if (PermissionDic.ContainsKey(operate))
        {
            // Tag 3 with Mic granted sends PermissionAuth(3, 3, null); if not granted it sends
            // PermissionAuth(3, 2, null).
            RALBETOR.PermissionAuth(operate,PermissionDic[operate] == true ? 3:2,null);
        }
    }
    
    private void GoBack(int a, object b) {
        // Closes first, then pops only if this dialog's name is on top of the stack. It moves
        // TopUIName to the new top, and an emptied stack leaves TopUIName unchanged.
        Close();
        if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count > 0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        // Ignores the hardware back button unless this dialog is the top UI.
        if (DlgBase.TopUIName == mz_Name)
        {
            GoBack(0,null);
        }
    }
    
    private void OnRuleClick(int a, object b)
    {
        RALBETOR.OpenWebView(@"https://y.app.example/perlist");
    }
}
