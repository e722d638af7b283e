/// <summary>
/// Plain holder for a post's content, Bizid, label text and attachment count.
/// </summary>
public class SquarePostData
{
    public string PostContent;         // 帖子标题
    public string Bizid;
    public string LabelStr;            // 帖子标签
    public int AttachmentCount;        // 附件数量
}
