/// <summary>
/// Complaint categories with explicit values 1, 3 and 5 to 9; no member holds 2 or 4.
/// </summary>
public enum ComplaintType
{
    SheZheng=1,
    SheHuang = 3,
    RuMa = 6 ,
    WaRen=8,
    TaoXian = 9,
    WeiChengNian =7,
    Other = 5,
}
