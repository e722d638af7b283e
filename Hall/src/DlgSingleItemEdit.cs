/*
 * Provides a generic one-field edit dialog. The caller passes a SingleItemEditInfo as Open's param
 * with the title, current value, placeholder, label, value type, height flag and callback. OnShow
 * fills the widgets from it, and a value-change listener keeps a length counter against 30.
 * EnsureClick rejects empty text, non-int text for Number, and CJK ideographs for
 * NoChineseCharacters, showing the placeholder as a toast each time. Valid input goes to
 * callback(true, operateId, text), then GoBack closes the dialog and pops UINameStack.
 */
using System;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单一属性编辑数据
/// </summary>
public class SingleItemEditInfo
{
     /// <summary>
     /// 显示的标题
     /// </summary>
     public string title ;
     
     /// <summary>
     /// 编辑区域显示的value值
     /// </summary>
     public string curValue ;

     /// <summary>
     /// 输入框文字提示
     /// </summary>
     public string placeHolder;

     /// <summary>
     /// 编辑区域提示标签
     /// </summary>
     public string label ;

     /// <summary>
     /// Returned unchanged to the callback, so one callback can tell several fields apart.
     /// </summary>
     public int operateId;

     /// <summary>
     /// Number switches the input to integer content and requires int.TryParse at confirm.
     /// NoChineseCharacters is checked only at confirm. Any other value accepts any non-empty text.
     /// </summary>
     public SinglePropertyValueType valueType;

     /// <summary>
     /// True sets the input height to 250, false to 70; the width is kept.
     /// </summary>
     public bool fullSize;

     /// <summary>
     /// 回调 bool：confirm是否确认  int：operateId操作码，string：输入的值
     /// </summary>
     public Action<bool, int, string> callback;
}

public class DlgSingleItemEdit : DlgBase
{
    /// <summary>
    /// 单例引用
    /// </summary>
    public static DlgSingleItemEdit _ins = new DlgSingleItemEdit();

    /// <summary>
    /// Set by a direct cast in Open. A null param leaves it null, and OnShow then skips filling the
    /// widgets.
    /// </summary>
    private SingleItemEditInfo curEditInfo;
    
    /// <summary>
    /// 标题
    /// </summary>
    public UIText titleText;
    
    /// <summary>
    /// 输入框
    /// </summary>
    public UIInputField inputField;
    
    /// <summary>
    /// 输入框默认提示文本
    /// </summary>
     public UIText placeHolderText;

     /// <summary>
     /// 输入框左边的标签提示文字
     /// </summary>
    public UIText labelText;

    /// <summary>
    /// 清除按钮
    /// </summary>
    public GameObject clearBtn;

    /// <summary>
    /// 字符限制提示
    /// </summary>
    private UIText tipText;
    
    public override void OnInit(GameObject Go)
    {
        var cs = m_Dlg.relatedGameObject;
        titleText = cs[0].GetComponent<UIText>();
        inputField = cs[1].GetComponent<UIInputField>();
        placeHolderText = cs[2].GetComponent<UIText>();
        labelText = cs[3].GetComponent<UIText>();
        clearBtn = cs[4];
        tipText = cs[5].GetComponent<UIText>();
        
        // Shows only the current length, e.g. "abc" gives "3/30"; this listener does not cut input
        // at 30.
        inputField.onValueChanged.AddListener(s =>
        {
            tipText.text = $"{inputField.text.Length}/30";
        });
        
        SetEvent((int)CtrlActionType.OnClick, 2, GoBack);
        SetEvent((int)CtrlActionType.OnClick, 99, ClearClick);
        SetEvent((int)CtrlActionType.OnClick, 100, EnsureClick);
    }

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgSingleItemEdit", closeF, trs);
        curEditInfo = (SingleItemEditInfo)param;
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }
    
    public override void OnShow()
    {
        base.OnShow();
        if (curEditInfo == null)
        {
            return;
        }
        
        titleText.text = curEditInfo.title;
        inputField.text = curEditInfo.curValue;
        // Set here too, so the counter matches the preset value right after it is filled in.
        tipText.text = $"{inputField.text.Length}/30";
        placeHolderText.text = curEditInfo.placeHolder;
        labelText.text = curEditInfo.label;
        inputField.rectTransform().sizeDelta = new Vector2(inputField.rectTransform().sizeDelta.x, curEditInfo.fullSize ? 250 : 70);
        inputField.contentType = curEditInfo.valueType == SinglePropertyValueType.Number ? InputField.ContentType.IntegerNumber : InputField.ContentType.Standard;
    }

    private void GoBack(int a, object b) {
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
        if (DlgBase.TopUIName == mz_Name)
        {
            GoBack(0,null);
        }
    }

    private void ClearClick(int arg1, object arg2)
    {
        inputField.text = string.Empty;
    }

    private void EnsureClick(int arg1, object arg2)
    {
        if (string.IsNullOrEmpty(inputField.text))
        {
            UIHallUtils.ShowToast(curEditInfo.placeHolder);
            return;
        }

        switch (curEditInfo.valueType)
        {
            case SinglePropertyValueType.Number:
                // Text outside int range fails too, e.g. "99999999999", as does "12a".
                if (!int.TryParse(inputField.text, out var _))
                {
                    UIHallUtils.ShowToast(curEditInfo.placeHolder);
                    return;
                }
                break;
            case SinglePropertyValueType.NoChineseCharacters:
                if (IsContainChinese(inputField.text))
                {
                    UIHallUtils.ShowToast(curEditInfo.placeHolder);
                    return;
                }
                break;
        }
        // The callback is only ever invoked with true, here; leaving by the back button or GoBack
        // never calls it.
        curEditInfo?.callback?.Invoke(true,curEditInfo.operateId,inputField.text);
        GoBack(0, null);
    }
    
    /// <summary>
    /// 是否包含汉字
    /// </summary>
    /// <param name="str"></param>
    public bool IsContainChinese(string str)
    {
        foreach (var c in str)
        {
            // 0x4E00–0x9FA5 is the main CJK Unified Ideographs range, so "abc中" returns true. CJK
            // punctuation and full-width letters are not counted.
            if (0x4e00 <= c && c <= 0x9fa5)
                return true;
        }
 
        return false;
    }
}
