/*
 * Drives the About dialog. Open loads its prefab and pushes its name onto the shared UI name
 * stack, and GoBack pops it again. OnInit shows the app version together with a resource version
 * read from version.txt, and it wires the buttons to close, dial a phone number, open the
 * customer-service web view and open a web page. The logo also works as a long press: the press
 * records the time, and a click at least 5 seconds later opens the environment-change dialog once
 * for that press.
 */
using System;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.UI;

// 关于界面
public class DlgAbout : DlgBase
{
    /// <summary>
    /// Real-time timestamp of the latest logo press; it is reset to 0 once the environment dialog
    /// has opened.
    /// </summary>
    private float iconDelayTime = 0;
    public bool isCanChange = true;
    /// <summary>
    /// Shared instance that other code uses to open this dialog.
    /// </summary>
    public static DlgAbout _ins = new DlgAbout();

    public override void Open(Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgAbout", closeF, trs);
        // Pushing the name here pairs with the pop in GoBack, which keeps TopUIName pointing at
        // the visible dialog.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] arr = m_Dlg.relatedGameObject;
        m_Cmp["Version"] = arr[0].GetComponent<UIText>();
        int resource_version = 0;
        ConfigHandler vs = new ConfigHandler();
        // If the file can't be opened, the displayed resource version stays 0.
        if (vs.Open(AppConst.configPath + "version.txt"))
            resource_version = int.Parse(vs.ReadValue("Resource_Version", "0").ToString());
        Tp<UIText>.Get(m_Cmp["Version"]).SetText($"乐享v{Application.version}({resource_version})");

        SetEvent((int) EImageButton.ECLOSE, (int) EImageButton.EIMGBACK, GoBack);
        SetEvent((int) EImageButton.ECLOSE, (int) EImageButton.EBTN1, OnCallPhoneClick);
        SetEvent((int) EImageButton.ECLOSE, (int) EImageButton.EBTN2, OnServiceClick);
        SetEvent((int) EImageButton.ECLOSE, (int) EImageButton.EBTN3, OnVersionClick);
        SetEvent((int) EImageButton.EUIPRESS, (int) EImageButton.EIMGLOGO, OnIconClickBegin);
        SetEvent((int) EImageButton.EUICLICK, (int) EImageButton.EIMGLOGO, OnIconClick);
        SetEvent((int) EImageButton.EUIRELEASE, (int) EImageButton.EIMGLOGO, OnIconClickEnd);
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    private void GoBack(int a, object b)
    {
        Close();
        // The stack is popped only when this dialog is on top, so another dialog's entry is never
        // removed by mistake; TopUIName keeps its old value if the stack becomes empty.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }
	
    /// <summary>
    /// The device back button takes the same path as the on-screen back image.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        GoBack(0,null);
    }

    private void OnCallPhoneClick(int a, object b)
    {
        Application.OpenURL("tel://010-55550123");
    }

    private void OnServiceClick(int a, object b)
    {
        RALBETOR.OpenWebView(RALBETOR.GetCustomServiceUrl());
    }

    private void OnVersionClick(int a, object b)
    {
        Application.OpenURL("www.vendor.example");
    }

    private void OnIconClickBegin(int a, object b)
    {
        isCanChange = true;
        iconDelayTime = Time.realtimeSinceStartup;
    }

    private void OnIconClick(int a, object b)
    {
        // For example, a press at 100.0 s and a click at 105.2 s give 5.2 ≥ 5, so the dialog
        // opens; isCanChange then blocks repeats until the next press.
        if (isCanChange && Time.realtimeSinceStartup - iconDelayTime >= 5f)
        {
            iconDelayTime = 0;
            isCanChange = false;
            DlgChangeEnv._ins.Open(null, null, null);
        }
    }


    private void OnIconClickEnd(int a, object b)
    {
    }
}
