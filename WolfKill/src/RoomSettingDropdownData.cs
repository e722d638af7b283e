/// <summary>
/// This is one dropdown row: its shown text, its item id and whether it is chosen.
/// </summary>
public class RoomSettingDropdownData
{
    /// <summary>
    /// 是否被选择中了
    /// </summary>
    public bool IsChoose { get; set; }

    /// <summary>
    /// 标签值
    /// </summary>
    public string Value { set; get; }

    /// <summary>
    /// id
    /// </summary>
    public int Id { get; set; }
}
