/// <summary>
/// Date and time fields, year at 0 down to second at 5, largest unit first.
/// </summary>
public enum DateType
{
    _year = 0,
    _month = 1,
    _day = 2,
    _hour = 3,
    _minute = 4,
    _second = 5,
}
