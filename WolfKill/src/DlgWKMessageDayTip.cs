/*
 * A yes/no message dialog with a "don't show today" toggle. Open copies the positional arguments
 * into fields, OnShow writes the non-empty ones into the prefab's texts, and the buttons call the
 * stored callbacks before closing. Clear resets the fields so one opening does not carry over into
 * the next. When the toggle is on, confirming stores an expiry time under the target PlayerPrefs
 * key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DlgWKMessageDayTip : DlgBase
{
    public static DlgWKMessageDayTip _ins = new DlgWKMessageDayTip();private string _title = "";
    private string _desc = "";
    private string _sure = "";
    private string _cancle = "";
    private string target = "";

    private Action _callback_sure;
    private Action _callback_cancle;
    
    private UIToggle toggle;
    /// <summary>
    /// param must be an object[] with at least seven entries, in the order ShowMessageBoxByDay
    /// builds. A null entry keeps the field's current value. A non-string in a text slot throws on
    /// the cast, while a wrong type in an Action slot becomes null.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        var objParams = param as object[];
        if (objParams[0] != null)
            _title = (string) objParams[0];
        if (objParams[1] != null)
            _desc = (string) objParams[1];
        if (objParams[2] != null)
            _callback_sure = objParams[2] as Action;
        if (objParams[3] != null)
            _sure = (string) objParams[3];
        if (objParams[4] != null)
            _callback_cancle = objParams[4] as Action;
        if (objParams[5] != null)
            _cancle = (string) objParams[5];
        if (objParams[6] != null)
            target = (string)objParams[6];
        LoadPrefab("DlgWKMessageDayTip", closeF, trs, "");
    }

    public override void Clear()
    {
        base.Clear();
        _title = "";
        _desc = "";
        _sure = "";
        _cancle = "";
        target = "";
        _callback_sure = null;
        _callback_cancle = null;
    }

    /// <summary>
    /// Index 4 must hold the toggle. Event -1 is cancel and event 1 is confirm.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        m_Cmp["Title"] = relatedGameObject[0].GetComponent<UIText>();
        m_Cmp["Desc"] = relatedGameObject[1].GetComponent<UIText>();
        m_Cmp["T_Sure"] = relatedGameObject[2].GetComponent<UIText>();
        m_Cmp["T_Cancle"] = relatedGameObject[3].GetComponent<UIText>();
        toggle = relatedGameObject[4].GetComponent<UIToggle>();

        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 1, OnSureButtonClick);
    }

    /// <summary>
    /// Empty fields leave the prefab's default text in place.
    /// </summary>
    void InitUI()
    {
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

    /// <summary>
    /// The expiry is 86400 units past Utils.GetCurrentTime(). It is saved under target before the
    /// callback runs, so the key is already set when the callback executes.
    /// </summary>
    void OnSureButtonClick(int a, object b)
    {
        if (toggle.isOn)
        {
            var endTime = Utils.GetCurrentTime() + 86400;
            PlayerPrefs.SetString(target, endTime.ToString());
        }
        if (_callback_sure != null)
            _callback_sure();
        Close();
    }

    void OnCloseButtonClick(int a, object b)
    {
        if (_callback_cancle != null)
            _callback_cancle();
        Close();
    }
}
