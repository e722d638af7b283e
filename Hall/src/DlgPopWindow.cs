/*
 * Shows a pop-up with an optional title, description, confirm button and cancel button, hiding
 * each part whose text is empty. Open unpacks a six-slot object array, and OnInit binds seven
 * related objects in a fixed order. OnShow shows or hides and fills each part, and sets the
 * description padding according to its height. Each button runs its callback, if set, and closes;
 * Clear resets all texts and callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 文字提示对话框
/// 最多2个按钮
/// data1：标题
/// data2：文字
/// data3：确定
/// data4：取消
/// </summary>
// ReSharper disable once InconsistentNaming
public class DlgPopWindow : DlgBase
{
    public static DlgPopWindow _ins = new DlgPopWindow();

    private string _title = "";
    private string _desc = "";
    private string _sure = "";
    private string _cancle = "";
    private System.Action _callback_sure;
    private System.Action _callback_cancle;

    #region init

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        // The slots are 0 title, 1 description, 2 confirm action, 3 confirm label, 4 cancel action
        // and 5 cancel label. param must be an object[] of at least six entries, and null slots
        // keep the current value.
        object[] o = param as object[];
        if (o[0] != null)
            _title = (string)o[0];
        if (o[1] != null)
            _desc = (string)o[1];
        if (o[2] != null)
            _callback_sure = o[2] as System.Action;
        if (o[3] != null)
            _sure = (string)o[3];
        if (o[4] != null)
            _callback_cancle = o[4] as System.Action;
        if (o[5] != null)
            _cancle = (string)o[5];
        LoadPrefab("DlgPopWindow", closeF, trs);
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
        // The relatedGameObject order matters: title, description layout, description text,
        // confirm button, its label, cancel button, its label.
        titleText = ges[0].GetComponent<UIText>();
        descSpace = ges[1].GetComponent<VerticalLayoutGroup>();
        descText = ges[2].GetComponent<UIText>();
        sureBtn = ges[3];
        sureText = ges[4].GetComponent<UIText>();
        cancelBtn = ges[5];
        cancelText = ges[6].GetComponent<UIText>();
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 1, OnSureButtonClick);
    }

    #region UI
    private UIText titleText;
    private VerticalLayoutGroup descSpace;
    private UIText descText;
    private GameObject sureBtn;
    private UIText sureText;
    private GameObject cancelBtn;
    private UIText cancelText;
    #endregion

    /// <summary>
    /// An empty or null string hides the matching element instead of leaving the prefab's text.
    /// </summary>
    private void InitUI()
    {
        if (!string.IsNullOrEmpty(_title))
        {
            titleText.gameObject.SetActive(true);
            titleText.SetText(_title);
        }
        else
        {
            titleText.gameObject.SetActive(false);
        }
        if (!string.IsNullOrEmpty(_desc))
        {
            descSpace.gameObject.SetActive(true);
            descText.SetText(_desc);
            // Vertical padding depends on the text height. A 60-high text gets no top or bottom
            // padding, while a 30-high one gets 15 above and 25 below.
            if (descText.rectTransform().rect.height > 40)
            {
                descSpace.padding.bottom = 0;
                descSpace.padding.top = 0;
            }
            else
            {
                descSpace.padding.top = 15;
                descSpace.padding.bottom = 25;
            }
        }
        else
        {
            descSpace.gameObject.SetActive(false);
        }
        if (!string.IsNullOrEmpty(_sure))
        {
            sureBtn.SetActive(true);
            sureText.SetText(_sure);
        }
        else
        {
            // A missing confirm label hides the whole confirm button, and a missing cancel label
            // does the same to the cancel button below.
            sureBtn.SetActive(false);
        }
        if (!string.IsNullOrEmpty(_cancle))
        {
            cancelBtn.SetActive(true);
            cancelText.SetText(_cancle);
        }
        else
        {
            cancelBtn.SetActive(false);
        }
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
        // Runs the cancel callback, if any, and then closes.
        if (_callback_cancle != null)
            _callback_cancle();
        Close();
    }
    #endregion
}
