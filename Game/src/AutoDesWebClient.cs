/*
 * Subclasses WebClient so that HTTP requests ask for gzip or deflate responses and decompress them
 * automatically before returning them.
 */
using System;
using System.Net;

public class AutoDesWebClient : WebClient
{
    protected override WebRequest GetWebRequest(Uri address)
    {
        var request = base.GetWebRequest(address);
        var httpRequest = request as HttpWebRequest;
        if (httpRequest != null)
        {
            httpRequest.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
        }
        return request;
    }
}
