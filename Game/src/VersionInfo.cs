/*
 * Plain data holders for a version entry and for one downloadable file, which can render itself as
 * a pipe-separated line.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using LitJson;
using System.IO.Compression;
using System.Security.Cryptography;
using DG.Tweening;

public class VersionInfo
{
    public string platform;//平台
    public string id;//id
    public string address;//地址
    public string hides;

    public VersionInfo()
    {

    }
}

public class DownloadFile
{
    public string name = "";//文件名称
    public int size = 0;//文件大小
    public string md5 = string.Empty;//文件Md5
    public int downTp = 0;//下载类型 0 No压缩  1 压缩
    
    //名字|md5|size|isZip


    public DownloadFile(string name1, int size1, string md51, int downTp1)
    {
        name = name1;
        size = size1;
        md5 = md51;
        downTp = downTp1;
    }

    public string GetStr()
    {
        // Fields go out as name, md5, size, downTp, which is not constructor order; ("a", 10, "x",
        // 1) gives a|x|10|1.
        string str = string.Format("{0}|{1}|{2}|{3}", name, md5, size, downTp);
        return str;
    }

}
