/*
 * Shows a text tip with a confirm button and a cancel button. Open reads the title, description,
 * labels and callbacks from a six-slot object array and loads the prefab. OnInit stores the four
 * text components in m_Cmp, and OnShow writes only the non-empty strings. Each button runs its
 * callback, if there is one, and closes the dialog. Clear returns every field to empty or null.
 */
using UnityEngine;

/// <summary>
/// 文字提示对话框
/// 最多2个按钮
/// data1：标题
/// data2：文字
/// data3：确定
/// data4：取消
/// </summary>
// ReSharper disable once InconsistentNaming
public class DlgMessageTip : DlgBase
{
    public static DlgMessageTip _ins = new DlgMessageTip();

    private string _title = "";
    private string _desc = "";
    private string _sure = "";
    private string _cancle = "";
    private System.Action _callback_sure;
    private System.Action _callback_cancle;

    #region init

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        // param must be an object[] of at least six entries: title, description, confirm action,
        // confirm label, cancel action and cancel label. Null slots keep the current value.
        object[] o = param as object[];
        if (o[0] != null)
            _title = (string)o[0];
        if (o[1] != null)
            _desc = (string)o[1];
        // The "as" cast yields null for a non-Action value, which clears any stored callback.
        if (o[2] != null)
            _callback_sure = o[2] as System.Action;
        if (o[3] != null)
            _sure = (string)o[3];
        if (o[4] != null)
            _callback_cancle = o[4] as System.Action;
        if (o[5] != null)
            _cancle = (string)o[5];
        LoadPrefab("DlgMessageTip", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
        _title = "";
        _desc = "";
        _sure = "";
        _cancle = "";

        _callback_sure = null;
        _callback_cancle = null;
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] ges = m_Dlg.relatedGameObject;
        m_Cmp["Title"] = ges[0].GetComponent<UIText>();
        m_Cmp["Desc"] = ges[1].GetComponent<UIText>();
        m_Cmp["T_Sure"] = ges[2].GetComponent<UIText>();
        m_Cmp["T_Cancle"] = ges[3].GetComponent<UIText>();
        // Event -1 leads to the cancel handler and event 1 to the confirm handler, and both end in
        // Close.
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 1, OnSureButtonClick);
    }

    private void InitUI()
    {
        // Skipping empty strings lets unset labels keep whatever text the prefab shows.
        if (!string.IsNullOrEmpty(_title))
            Tp<UIText>.Get(m_Cmp["Title"]).SetText(_title);
        if (!string.IsNullOrEmpty(_desc))
            Tp<UIText>.Get(m_Cmp["Desc"]).SetText(_desc);
        if (!string.IsNullOrEmpty(_sure))
            Tp<UIText>.Get(m_Cmp["T_Sure"]).SetText(_sure);
        if (!string.IsNullOrEmpty(_cancle))
            Tp<UIText>.Get(m_Cmp["T_Cancle"]).SetText(_cancle);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {
        base.OnShow();
        InitUI();
    }
    #endregion

    #region event response

    private void OnSureButtonClick(int a, object b)
    {
        if (_callback_sure != null)
            _callback_sure();
        Close();
    }

    private void OnCloseButtonClick(int a, object b)
    {
        if (_callback_cancle != null)
            _callback_cancle();
        Close();
    }
    #endregion
}
