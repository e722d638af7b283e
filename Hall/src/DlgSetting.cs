/*
 * Runs the hall settings page. Open shows the status bar, closes the bottom bar, sets
 * DlgChatRoom's hidden page to Setting and pushes the dialog onto UINameStack. GoBack reverses
 * this: it pops the stack, reopens DlgMy, closes itself and reopens the bottom bar. OnShow reads
 * the total cache size and prints it in M. Clearing the cache asks for confirmation, deletes all
 * cache directories and resets the label. Most buttons open another dialog or a DlgFullH5 page
 * with a URL from RALBETOR; real-name auth and youth mode depend on TW_LoginMod state.
 */
using System;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

public class DlgSetting : DlgBase {
    public static DlgSetting _ins = new DlgSetting();
    /// <summary>
    /// Holds the size last read in OnShow, printed as-is, so 12.5 shows "12.5M".
    /// </summary>
    private double _cacheSize = 0;
    public override void Open(Action closeF, Transform trs, object param)
    {
        StatusBarController.Inst.Show();
        DlgBottom._ins.Close();
        DlgChatRoom._ins.RoomHidePage= RoomCurrentHidePage.Setting;
        LoadPrefab("DlgSetting", closeF, trs);
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    public override void OnShow()
    {
        base.OnShow();
        _cacheSize= FilePathName.Instance.GetAllCacheSize();
        ((UIText)m_Cmp["Cache"]).SetText($"{_cacheSize}M");
    }
    
    public override void OnInit(GameObject Go)
    {
        var cs = m_Dlg.relatedGameObject;
        // Only the cache label is bound as a component; every other control acts through its click
        // id.
        m_Cmp["Cache"] = cs[0].GetComponent<UIText>();
        // Ids 0, 1 and 2 are logout, the placeholder toast and back. Ids 100 and 1001–1009 map to
        // the other settings entries.
        SetEvent((int) CtrlActionType.OnClick, 0, LoginOut);
        SetEvent((int) CtrlActionType.OnClick, 1, CenterClick);
        SetEvent((int) CtrlActionType.OnClick, 2, GoBack);
        SetEvent((int) CtrlActionType.OnClick, 100, TeenageMode);
        SetEvent((int) CtrlActionType.OnClick, 1001, MsgSettingClick);
        SetEvent((int) CtrlActionType.OnClick, 1002, PersonalPushClick);
        SetEvent((int) CtrlActionType.OnClick, 1003, PrivacyProtocolClick);
        SetEvent((int) CtrlActionType.OnClick, 1004,YouthClick);
        SetEvent((int) CtrlActionType.OnClick, 1005, PrivacySetting);
        SetEvent((int) CtrlActionType.OnClick, 1006, LogoutClick);
        SetEvent((int)CtrlActionType.OnClick, 1007, OnClearCacheClick);
        SetEvent((int)CtrlActionType.OnClick, 1008, RealNameAuth);
        SetEvent((int)CtrlActionType.OnClick, 1009, About);
        
    }

    private void MsgSettingClick(int a, object b)
    {
        Debugger.Log("MsgSettingClick");
        DlgMsgSetting._ins.Open();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }
    
    private void LoginOut(int a, object b)
    {
        DlgLoginOutSecondConfirm._ins.Open();
    }
    
    private void CenterClick(int a, object b)
    {
        UIHallUtils.ShowToast("敬请期待");
    }

    private void GoBack(int a, object b) {
        // The pop happens only when this dialog is on top; DlgMy opens before this dialog closes,
        // and the bottom bar reopens last.
        if (DlgBase.UINameStack.Count>0 && DlgBase.UINameStack.Peek() == mz_Name)
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count>0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }
        }
        DlgMy._ins.Open();
        Close();
        DlgBottom._ins.Open();
    }
    
    public override void NativeBackBtnEvent(object b)
    {
        if (DlgBase.TopUIName == mz_Name)
        {
            GoBack(0,null);
        }
    }

    private void PrivacySetting(int a, object b)
    {
        Debugger.Log("隐私权限设置");
        DlgPrivacySetting._ins.Open();

    }
    
    private void About(int a, object b)
    {
        Debugger.Log("关于应用");
        DlgAbout._ins.Open();
    }
    private void TeenageMode(int a, object b)
    {
        Debugger.Log("青少年模式");
        // Without m_YouthData nothing opens. Otherwise OpenYouth gets code 0 and the stored pwd.
        if (Singleton<TW_LoginMod>.Inst.m_YouthData != null) {
            RALBETOR.OpenYouth(0, Singleton<TW_LoginMod>.Inst.m_YouthData.pwd);
        }
    }

    private void RealNameAuth(int a, object b)
    {
        Debugger.Log("实名认证");
        
        // An already verified player gets a toast only. Otherwise GetCardCheck runs and the flag
        // is checked again in its callback. If still unverified, OpenYouth opens with code 4 plus
        // the youth pwd and force_tips, or with 0, 0 when there is no youth data.
        if (Singleton<TW_LoginMod>.Inst.playerCardChecked)
        {
            UIHallUtils.ShowToast("实名认证已完成");
            return;
        }
        else
        {
            Singleton<TW_LoginMod>.Inst.GetCardCheck(() =>
            {
                if (Singleton<TW_LoginMod>.Inst.playerCardChecked)
                {
                    UIHallUtils.ShowToast("实名认证已完成");
                    return;
                }else
                {
                    if (Singleton<TW_LoginMod>.Inst.m_YouthData != null) {
                        RALBETOR.OpenYouth(4, Singleton<TW_LoginMod>.Inst.m_YouthData.pwd, Singleton<TW_LoginMod>.Inst.m_YouthData.force_tips);
                    } else {
                        RALBETOR.OpenYouth(4, 0, 0);
                    }
                }
            });
        }
    }
    
    private void PersonalPushClick(int a, object b)
    {
        // DlgFullH5 takes an array of a URL and three flags; the four web-page entries pass the
        // same false, true, true.
        DlgFullH5.Ins.Open(null,null,new object[]{RALBETOR.GetPersonalPushUrl(),false,true,true});    
    }
    
    private void PrivacyProtocolClick(int a, object b)
    {
        DlgFullH5.Ins.Open(null,null,new object[]{RALBETOR.GetPrivacyProtocolUrl(),false,true,true});
    }

    private void YouthClick(int a, object b) {
        DlgFullH5.Ins.Open(null, null, new object[] { RALBETOR.GetYouthProtocolUrl(), false, true, true });
    }

    private void LogoutClick(int a, object b) {
        DlgFullH5.Ins.Open(null, null, new object[] { RALBETOR.GetLogoutUrl(), false, true, true });
    }
    
    private void OnClearCacheClick(int a, object b)
    {
        // ClearCache runs only if the confirm box is accepted.
        UIHallUtils.ShowMessageBox("清除缓存", "您确认要清除缓存么？", () => { ClearCache(); });
    }

    void ClearCache()
    {
        // The label is set to "0M" without re-reading the size, so _cacheSize keeps its old value
        // until the next OnShow.
        FilePathName.Instance.DeleteAllDirectory();
        ((UIText)m_Cmp["Cache"]).SetText("0M");
        UIHallUtils.ShowToast("清理完成");
    }
    
    private void ShareClick(int a, object b)
    {
        Debugger.Log("fenxiang");
        var tchannle = Convert.ToInt32(b);
        // Channel 1 and 2 use the two WX share calls and 3 uses the QQ one; any other value shares
        // nothing.
        if (tchannle == 1)
        {
            RALBETOR.ShareWithWX("标题", "https://blog.csdn.net/sample_user/article/details/120785118", "这是描述", "https://img3.cdn.example/uploads/chatroom/20230117/4179551673951312.jpg");
        }else if(tchannle == 2)
        {
            RALBETOR.ShareWithWXFriend("标题", "https://blog.csdn.net/sample_user/article/details/120785118", "这是描述", "https://img3.cdn.example/uploads/chatroom/20230117/4179551673951312.jpg");
        }
        if (tchannle == 3)
        {
            RALBETOR.ShareWithQQ("标题", "https://blog.csdn.net/sample_user/article/details/120785118", "这是描述", "https://img3.cdn.example/uploads/chatroom/20230117/4179551673951312.jpg");
        }
    }
}
