/// <summary>
/// Holds public string and int fields only, with no methods.
/// </summary>
public class SearchRoomInfo
{
    public string title_ext;
    public string tags_color;
    public string tags;
    public int num;
    public string host;
    public string img_cover;
    public int cid;
}
