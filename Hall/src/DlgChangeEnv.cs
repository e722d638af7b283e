/*
 * Runs a developer dialog that switches the environment and the dev model. OnInit binds two
 * background images and four buttons, then tints the images from AppConst.devModel. The
 * environment button saves its value and quits the app. The dev-model button saves its value and
 * re-tints the images at once. The settings button opens DlgDevSetting.
 */
using System;
using UnityEngine;

/// <summary>
/// 测试环境选择
/// </summary>
public class DlgChangeEnv : DlgBase
{
    public static DlgChangeEnv _ins = new DlgChangeEnv();

    UIImage developBg;
    UIImage normalBg;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgChangeEnv", closeF, trs);
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] objs = m_Dlg.relatedGameObject;

        developBg = objs[0].GetComponent<UIImage>();
        normalBg = objs[1].GetComponent<UIImage>();

        SetEvent(UIWidget.Button, -1, GoBack);
        SetEvent(UIWidget.Button, 1001, OnChangeClick);
        SetEvent(UIWidget.Button, 1002, OnDevModelChangeClick);
        SetEvent(UIWidget.Button, 1003, OnDevSettingClick);

        RefreshDevModel();
    }

    public override void OnShow()
    {
        base.OnShow();

    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);

    }

    void GoBack(int a, object b)
    {
        // Sets DlgAbout's isCanChange flag back to true before closing.
        DlgAbout._ins.isCanChange = true;
        Close();
    }

    void OnChangeClick(int a,object b)
    {
        // The button's parameter is converted to an int and stored under "HallDevMode", and then
        // the application quits.
        int value = Convert.ToInt32(b);

        PlayerPrefs.SetInt("HallDevMode", value);

        UnityEngine.Application.Quit();
    }

    void OnDevModelChangeClick(int a, object b)
    {
        int value = Convert.ToInt32(b);
        // Writes to both the runtime AppConst value and PlayerPrefs, so the change applies now and
        // is also saved.
        AppConst.devModel = value;
        PlayerPrefs.SetInt("DevModel",value);
        RefreshDevModel();
    }

    void OnDevSettingClick(int a, object b)
    {
        DlgDevSetting._ins.Open(null, null, null);
    }

    void RefreshDevModel()
    {
        // A devModel of 0 turns normalBg green and developBg white. Any other value, such as 1,
        // does the reverse.
        developBg.color = AppConst.devModel == 0 ? Color.white : Color.green;
        normalBg.color = AppConst.devModel == 0 ? Color.green : Color.white;
    }
}
