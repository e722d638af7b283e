using System;
using UnityEngine;

/// <summary>
/// The date wheels of DlgDatePicker: Init shows the default date kept between the earliest and
/// the latest one, and _selectDate is the date picked (the default until the wheels turn).
/// </summary>
public class DatePickerGroup : MonoBehaviour
{
    public DateTime _selectDate;

    public void Init(DateTime defaultDate, DateTime minDate, DateTime maxDate)
    {
        _selectDate = defaultDate < minDate ? minDate : defaultDate > maxDate ? maxDate : defaultDate;
    }
}
