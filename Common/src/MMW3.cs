/// <summary>
/// Pairs a current download file name with a web client; Clear blanks the name and stops the
/// client.
/// </summary>
public class MMW3
{
    public void  Clear()
    {
        mzCurDownLoadFileName = "";
        w3.Stop();
    }

    public string mzCurDownLoadFileName = "";
    public MWebClient w3 = new MWebClient();
}
