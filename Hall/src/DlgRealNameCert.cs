/*
 * Collects a real name and an ID card number, and submits them through TW_RoomMod.CardSet. Edits
 * to either field and changes to the confirmation toggle all go through CheckCanCommitInfo, which
 * sets _canSumbit and restyles the commit button. OnClickSubmit acts only when that flag is set. A
 * successful reply sets _authenOk and closes the dialog, and OnHide clears the close callback
 * unless _authenOk is set.
 */
using System;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

public class DlgRealNameCert : DlgBase
{
    public static DlgRealNameCert _ins = new DlgRealNameCert();	//实例化窗体，方便其它地方调用

    // 这里是逻辑部分
    private bool _canSumbit;
    /// <summary>
    /// Reset on each show and set only by a successful CardSet reply.
    /// </summary>
    private bool _authenOk;

    // 对话框的打开和关闭
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgRealNameCert", closeF, trs);
        // Pushing the name lets NativeBackBtnEvent and OnClickClose check whether this dialog is
        // on top.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    // 用于清理上次但是的残留数据
    public override void Clear()
    {
        base.Clear();
    }

    // 对窗体的所有UI元素初始化，从资源管理器遍历并创建指定控件
    public override void OnInit(GameObject Go)
    {
        var Center = Go.transform.rectTransform();

        // Each index is tied to the prefab's relatedGameObject order.
        m_Cmp["input-name"] = m_Dlg.relatedGameObject[0].GetComponent<UIInputField>();
        m_Cmp["input-idcard"] = m_Dlg.relatedGameObject[1].GetComponent<UIInputField>();
        m_Cmp["btn-commit"] = m_Dlg.relatedGameObject[2].GetComponent<UIButton>();
        m_Cmp["btn-check"] = m_Dlg.relatedGameObject[3].GetComponent<UIToggle>();
        m_Cmp["help-cert"] = m_Dlg.relatedGameObject[4].GetComponent<UIButton>();
        m_Cmp["help-child"] = m_Dlg.relatedGameObject[5].GetComponent<UIButton>();
        m_Cmp["txt-commit"] = m_Dlg.relatedGameObject[6].GetComponent<UIText>();

        _canSumbit = false;
        _authenOk = false;

        InitEvent();
    }

    // 窗体打开时显示数据
    public override void OnShow()
    {
        // Resetting here keeps a success from an earlier opening from preserving the close
        // callback on a later unsuccessful close.
        _authenOk = false;
        
        base.OnShow();
        Debugger.Log("[dev] OnShow DlgRealNameCert");
    }

    // 窗体隐藏时清理数据
    public override void OnHide(int Code)
    {
        // m_CloseFunc is cleared before base.OnHide is called, so a close by the button or the
        // back key passes no callback onward.
        if(_authenOk == false)
        {
            // 认证失败时不触发回调
            m_CloseFunc = null;
        }

        base.OnHide(Code);
        Debugger.Log("[dev] OnHide DlgRealNameCert");
    }

    private void OnCloseButtonClick(int a, object b)
    {
        Close();
    }

    private void InitEvent()
    {
        SetEvent((int)UIEventType.Click, -1, OnClickClose);     // 关闭
        // Id -2 is a second close control; both close ids share the same handler.
        SetEvent((int)UIEventType.Click, -2, OnClickClose);     // 关闭，android、ios兼容左上或者右下
        SetEvent((int)UIInputFieldEventType.OnEndEdit, 100, OnSubmitInputName);  // 姓名输入
        SetEvent((int)UIInputFieldEventType.OnEndEdit, 200, OnSubmitInputIdcard);    // 身份证输入
        SetEvent((int)UIEventType.Click, 300, OnClickSubmit);   // 提交
        SetEvent((int)UIToggleEventType.OnValueChange, 400, OnClickCheckSel);   // 确认无误点击选择
        SetEvent((int)UIEventType.Click, 500, OnClickCertHelp);   // 实名认证帮助中心
        SetEvent((int)UIEventType.Click, 600, OnClickChildHelp);   // 未成年人保护帮助
    }

    private void OnClickClose(int a, object b)
    {
        Close();

        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if(UINameStack.Count > 0)
                TopUIName = UINameStack.Peek();
        }
    }

    public override void NativeBackBtnEvent(object obj)
    {
        if (TopUIName == mz_Name)
        {
            OnClickClose(0, null);
        }
    }

    private void OnSubmitInputName(int a, object b)
    {
        CheckCanCommitInfo();
    }

    private void OnSubmitInputIdcard(int a, object b)
    {
        CheckCanCommitInfo();
    }

    private void OnClickSubmit(int a, object b)
    {
        
        // When the flag is false, the click does nothing and shows no message.
        if(_canSumbit == true)
        {
            string name = ((InputField)m_Cmp["input-name"]).text;
            string idCard = ((InputField)m_Cmp["input-idcard"]).text;
            // A nonzero error shows errorMsg as a toast and keeps the dialog open for another try.
            TW_RoomMod.Inst.CardSet(name, idCard, (int error, string errorMsg) =>
            {
                Debugger.Log($"[dev] 认证结果：{error},{errorMsg}");
                if (error != 0)
                {
                    UIHallUtils.ShowToast(errorMsg);
                }
                else
                {
                    _authenOk = true;
                    Close();
                }
            });
        }
    }

    private void OnClickCheckSel(int a, object b)
    {
        CheckCanCommitInfo();
    }

    private void OnClickCertHelp(int a, object b)
    {
        RALBETOR.OpenWebView(string.Format("https://web.example/shimingfuwu?platform={0}", AppConst.platform), "", 0);
    }
    private void OnClickChildHelp(int a, object b)
    {
        RALBETOR.OpenWebView(string.Format("https://web.example/childbaohu?={0}", AppConst.platform), "", 0);
    }

    private void CheckCanCommitInfo()
    {
        string name = ((InputField)(m_Cmp["input-name"])).text;
        string idCard = ((InputField)m_Cmp["input-idcard"]).text;
        bool isCheck = ((UIToggle)m_Cmp["btn-check"]).isOn;

        // For example, name "x" with an empty ID card and the toggle on gives false; both fields
        // filled with the toggle off also gives false.
        if(string.IsNullOrEmpty(name) == true || string.IsNullOrEmpty(idCard) == true|| isCheck == false)
        {
            _canSumbit = false;
        }
        else
        {
            _canSumbit = true;
        }

        UIText txt = ((UIText)m_Cmp["txt-commit"]);
        UIImage bg = ((UIButton)m_Cmp["btn-commit"]).GetComponent<UIImage>();
        // The disabled state uses half-transparent white text and the real_name_bg_1 sprite; the
        // enabled state uses opaque text and real_name_bg_2.
        txt.color = _canSumbit ? Color.white : new Color(1f, 1f, 1f, 0.5f);
        bg.SetSprite(_canSumbit ? "real_name_bg_2" : "real_name_bg_1");
    }


}
