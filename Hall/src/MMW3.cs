/*
 * Pairs a download file name with an MWebClient; Clear resets the name and stops that client.
 */
using System;
using Selrevio;
using Random = UnityEngine.Random;

public class MMW3
{
    public void Clear()
    {
        mzCurDownLoadFileName = "";
        w3.Stop();
    }

    public string mzCurDownLoadFileName = "";
    public MWebClient w3 = new MWebClient();
}
