/*
 * Runs a developer settings dialog. OnInit binds two debug toggles, a resolution label and a
 * quality dropdown by their index in relatedGameObject. OnShow loads the current state into these
 * widgets. The toggles create or close the Debugger log and the in-game console. The dropdown
 * applies a graphics quality level and then refreshes the resolution label.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 开发者设置
/// </summary>
public class DlgDevSetting : DlgBase
{
    public static DlgDevSetting _ins = new DlgDevSetting();

    UIToggle debugEnableToggle;
    UIToggle debugGUIEnableToggle;
    UIText resolutionText;
    Dropdown qualityDropdown;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgDevSetting", closeF, trs);
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);

        debugEnableToggle = m_Dlg.relatedGameObject[0].GetComponent<UIToggle>();
        debugGUIEnableToggle = m_Dlg.relatedGameObject[1].GetComponent<UIToggle>();
        resolutionText = m_Dlg.relatedGameObject[2].GetComponent<UIText>();
        qualityDropdown = m_Dlg.relatedGameObject[3].GetComponent<Dropdown>();

        SetEvent(UIWidget.Button, -1, OnBackBtnClick);
        SetEvent(UIWidget.Toggle, 100, OnDebugEnableToggleChanged);
        SetEvent(UIWidget.Toggle, 101, OnDebugEnableGUIToggleChanged);
        qualityDropdown.onValueChanged.AddListener(OnQualityValueChanged);
    }

    public override void OnShow()
    {
        base.OnShow();

        resolutionText.text = $"[{AppConst.screenWidth}*{AppConst.screenHeight}]";

        debugEnableToggle.isOn = Debugger.UseLog;
        debugGUIEnableToggle.isOn = Debugger.LogGUIEnable;

        int optionCount = qualityDropdown.options.Count;
        // Clamps a stored level that is too high to the last option. For example, with 3 options,
        // a level of 5 becomes index 2. Setting a UI Dropdown's value raises onValueChanged when
        // the value differs, so this line can trigger OnQualityValueChanged.
        qualityDropdown.value = AppConst.qualityLevel >= optionCount ? optionCount - 1 : AppConst.qualityLevel;
    }

    protected void OnBackBtnClick(int a, object b)
    {
        Close();
    }

    protected void OnDebugEnableToggleChanged(int a, object b)
    {
        // The toggle event passes its new state as a boxed bool.
        bool v = (bool)b;

        if (v) Debugger.Create(AppConst.logPath);
        else Debugger.Close();
    }

    protected void OnDebugEnableGUIToggleChanged(int a, object b)
    {
        bool v = (bool)b;

        if (v) Debugger.LoadIngameDebugConsole();
        else Debugger.DestroyIngameDebugConsole();
    }

    protected void OnQualityValueChanged(int value)
    {
        // The dropdown index is passed as a string. The screen size is read again afterwards so
        // the label shows any change made while applying the quality.
        GraphicQuality.SetQuality(value.ToString());
        resolutionText.text = string.Format("[{0}*{1}]", AppConst.screenWidth, AppConst.screenHeight);
    }
}
