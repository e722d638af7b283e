/*
 * Describes one queued download: URL prefix, file name, output folder, and a hash name that serves
 * as the output name when the file name is empty.
 */
using UnityEngine;

public class MDownLoadInfo
{
    public string mz_DownLoadUrl;
    public string mz_FileName;
    public string mz_OutPath;
    public string mz_HashName;

    public string _outPutFileName
    {
        get
        {
            if(string.IsNullOrEmpty(mz_FileName))
            {
                return mz_HashName;
            }
            else
                return mz_FileName;
        }
    }

    /// <summary>
    /// True makes Load3WFile delete any local copy first; false resumes from the existing file's
    /// size.
    /// </summary>
    public bool isNewLoad = true;
}
