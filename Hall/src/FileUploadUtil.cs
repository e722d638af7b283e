/*
 * Static helpers for uploads: mapping a file extension to a MIME type, reading an image file into
 * a Base64 string under a size cap, and hashing text to hex MD5. The methods are independent and
 * share no state besides the read-only extension table.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;


public static class FileUploadUtil
{
    /// <summary>
    /// Keys are lowercase and include the leading dot, which matches the lowered lookup below.
    /// </summary>
    private static readonly Dictionary<string, string> _mimeTypes = new Dictionary<string, string>
    {
        { ".txt", "text/plain" },
        { ".html", "text/html" },
        { ".css", "text/css" },
        { ".js", "application/javascript" },
        { ".json", "application/json" },
        { ".jpg", "image/jpeg" },
        { ".jpeg", "image/jpeg" },
        { ".png", "image/png" },
        { ".gif", "image/gif" },
        { ".svg", "image/svg+xml" },
        { ".mp3", "audio/mpeg" },
        { ".ogg", "audio/ogg" },
        { ".mp4", "video/mp4" },
        { ".mpg", "video/mpeg" },
        { ".pdf", "application/pdf" },
        { ".doc", "application/msword" },
        { ".docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
        { ".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
        { ".xls", "application/vnd.ms-excel" },
        { ".ppt", "application/vnd.ms-powerpoint" },
        { ".pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation" },
        { ".zip", "application/zip" },
        { ".rar", "application/x-rar-compressed" },
        { ".tar", "application/x-tar" },
        { ".wav", "audio/wav" },
        { ".xml", "application/xml" },
    };
    public static string GetContentTypeFromExtension(string fileExtension)
    {
        // Lowering the case makes ".PNG" match ".png". An extension without its dot, such as
        // "png", misses and falls back to octet-stream, and a null extension throws before the
        // lookup.
        if (_mimeTypes.TryGetValue(fileExtension.ToLower(), out string contentType))
        {
            return contentType;
        }

        return "application/octet-stream"; // 默认返回二进制流类型
    }

    public static string ImgToBase64String(string path)
    {
        try
        {
            using (FileStream fileStream = new FileStream(path, FileMode.Open, System.IO.FileAccess.Read))
            {
                // 6291456 bytes is 6 × 1024 × 1024. A larger file returns an empty string, while
                // an open or read failure returns null, so callers can tell the two cases apart.
                if (fileStream.Length > 6291456)
                {
                    //image size over limit
                    return string.Empty;
                }

                // The size cap above keeps Length well within int range for this buffer and the
                // cast.
                byte[] bt = new byte[fileStream.Length];
                fileStream.Read(bt, 0, (int)fileStream.Length);//read image to byte[]   
                string str = Convert.ToBase64String(bt);//convert byte[] to base64 string   
                Debugger.Log($"获取当前图片base64为---{str}");
                return str;
            }
        }
        catch (Exception e)
        {
            Debugger.Log($"ImgToBase64String 转换失败:{e.Message}");
            return null;
        }

    }

    /// <summary>
    /// Produces 32 lowercase hex characters, two per hash byte, from the UTF-8 bytes of the input.
    /// </summary>
    public static string GetMD5Hash(string input)
    {
        using (MD5 md5Hash = MD5.Create())
        {
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            return sBuilder.ToString();
        }
    }

}
