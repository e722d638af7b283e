/// <summary>
/// Notification IDs; each value must stay distinct from the others.
/// </summary>
public class NotifyConst
{
    /// <summary>
    /// 下载
    /// </summary>
    public const int DOWNLOAD = 1;
    //下载进度

    public const int DOWNLOAD_PROGRESS = 2;

    /// <summary>
    /// 上传
    /// </summary>
    public const int UPLOAD = 3;
    //上传进度

    public const int UPLOAD_PROGRESS = 4;

    public NotifyConst()
    {
    }
}
