/*
 * Shows a dialog where the user enters naming text of at most four characters for the item
 * described by a TitleTitleWindowData passed to Open. Open keeps that data and pushes the window's
 * name onto UINameStack. OnInit binds the widgets, and OnShow fills them, or closes at once when
 * no data was given. Confirm and cancel forward the data's ids to TW_RoomMod. Cancel also asks the
 * web view to reappear, as does an external close event.
 */
using System;
using DG.Tweening;
using Game;
using UnityEngine;

public class DlgTitleTileWindow : DlgBase
{
    private TitleTitleWindowData _titleTitleWindowData = null;
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // The `as` cast yields null for a parameter of any other type, and OnShow then closes
            // the window.
            _titleTitleWindowData = param as TitleTitleWindowData;
        }
        base.LoadPrefab("DlgTitleTileWindow", closeF, trs, "");
        // The stack top becomes this window so that OnCancelButtonClick can later pop only its own
        // entry.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
        _title = "";
        _desc = "";
        _num = "";
        _time = "";
    }

    public static DlgTitleTileWindow _ins = new DlgTitleTileWindow();
    private string _title = "";
    private string _desc = "";
    private string _num = "";
    private string _time = "";

    private UIText titleText;
    private UIText descText;
    private UIText numText;
    private UIText timeText;

    private UIInputField _uiInputField;

    public override void OnInit(GameObject Go)
    {
        GameObject[] objs = m_Dlg.relatedGameObject;

        // The relatedGameObject slots are positional: 0–3 are the title, description, number and
        // time labels, and 4 is the input field.
        titleText = objs[0].GetComponent<UIText>();
        descText = objs[1].GetComponent<UIText>();
        numText = objs[2].GetComponent<UIText>();
        timeText = objs[3].GetComponent<UIText>();
        _uiInputField = objs[4].GetComponent<UIInputField>();
        
        SetEvent(10, 101, OnCancelButtonClick);
        SetEvent(10, 100, OnSureButtonClick);
        SetEvent(62, 600, OnInputValueChange);
    }

    private void InitUI()
    {
        // The show name is wrapped in quotes and coloured by a rich-text tag, between the prefix
        // and suffix text.
        var title = $"对" + $"<color='#FF6691'>\"" + _titleTitleWindowData.ShowName + $"\"</color>" +$"进行冠名";
        titleText.SetText(title);
        descText.SetText("冠名内容");
        timeText.SetText($"{_titleTitleWindowData.CheckNamingV1.day}天");
    }
    
    private void OnInputValueChange(int a, object b)
    {
        Debugger.Log("OnInputFieldEndEdit:"+b?.ToString());
        string inputStr = b as string;
        // This trims overlong input to its first four characters, so typing "ABCDEF" leaves "ABCD"
        // in the field.
        if (inputStr != null && inputStr.Length > 4)
        {
            _uiInputField.text = inputStr.Substring(0, 4); 
        }
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Event_Mgr.Get().DelEvent("UI_OnCloseBrandWindow", OnCloseWindow);
    }

    public override void OnShow()
    {
        base.OnShow();
        // The listener is registered before the null check, so a window that closes immediately
        // still goes through OnHide, which removes it.
        LE_Event_Mgr.Get().AddEvent("UI_OnCloseBrandWindow", OnCloseWindow);
        if (_titleTitleWindowData == null)
        {
            Close();
            return;
        }
        InitUI();
    }

    private void OnSureButtonClick(int a, object b)
    {
        IxsaRa.Singleton<TW_RoomMod>.Inst.SetNamingV1(_titleTitleWindowData.CheckNamingV1.ids, _uiInputField.text);
    }
    
    
    private void OnCancelButtonClick(int a, object b)
    {
        // The stack is popped only when this window is on top, so it never removes another
        // dialog's entry.
        if(UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }

        IxsaRa.Singleton<TW_RoomMod>.Inst.CancelNamingV1(_titleTitleWindowData.CheckNamingV1.ids);
        LE_Event_Mgr.Get().DispatchEvent("UI_OnShowLoveTreeWebView",null);
        Close();
    }
    
    public override void NativeBackBtnEvent(object b)
    {
        this.OnCancelButtonClick(0, null);
    }

    /// <summary>
    /// Unlike cancel, this path sends no CancelNamingV1 request and leaves UINameStack untouched.
    /// </summary>
    private void OnCloseWindow(object b)
    {
        LE_Event_Mgr.Get().DispatchEvent("UI_OnShowLoveTreeWebView",null);
        Close();
    }
    
}
