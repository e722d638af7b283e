/*
 * Shows a modal date picker. Callers pass a DatePickData to Open, which loads the prefab, keeps
 * the data, and pushes the dialog's name onto UINameStack. OnShow fills the title and starts the
 * picker group with the default, minimum and maximum dates. Confirm hands the selected date to the
 * callback and then closes. Back, by button or native key, closes without calling the callback.
 */
using System;
using UnityEngine;

/*默认时间
 * 最小时间
 * 最大时间
 */
public class DatePickData
{
    public string title;
    public DateTime defaultDateTime;
    public DateTime MinDateTime;
    public DateTime MaxDateTime;
    public Action<bool, DateTime> callback;
}

/// <summary>
/// 日期选择组件
/// </summary>
public class DlgDatePicker : DlgBase
{
    public static DlgDatePicker _ins = new DlgDatePicker();
    private DatePickData curData;
    private DatePickerGroup _datePickerGroup;
    private UIText title;

    public override void OnInit(GameObject Go)
    {
        GameObject[] objs = m_Dlg.relatedGameObject;

        _datePickerGroup = objs[0].GetComponent<DatePickerGroup>();
        title = objs[1].GetComponent<UIText>();

        SetEvent(UIWidget.Button, 2, GoBack);
        SetEvent(UIWidget.Button, 100, EnsureClick);
    }

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgDatePicker", closeF, trs);

        // The param is cast directly, so it must be a DatePickData or null. With null, OnShow
        // leaves the widgets unchanged.
        curData = (DatePickData)param;

        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnShow()
    {
        base.OnShow();
        if (curData == null)
            return;

        title.text = curData.title;
        _datePickerGroup.Init(curData.defaultDateTime, curData.MinDateTime, curData.MaxDateTime);
    }


    void GoBack(int a, object b)
    {
        Close();

        // Pops only when this dialog is on top of the stack, so closing never removes another
        // dialog's entry.
        if (UINameStack.Count > 0)
        {
            if (UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                    TopUIName = UINameStack.Peek();
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        // Acts only while this dialog is the topmost named UI, so a native back press reaches just
        // the dialog on top.
        if (TopUIName == mz_Name)
        {
            GoBack(0, null);
        }
    }

    void EnsureClick(int arg1, object arg2)
    {
        // The callback always gets true here and runs before the dialog closes.
        curData.callback(true, _datePickerGroup._selectDate);
        GoBack(0, null);
    }
}
