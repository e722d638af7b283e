// Stand-in of the update server (not rebuilt), on the hall server's listener: answers the version
// call (app.txt's VersionHost) and hands out the files of a folder (app.txt's UpdateHost). The
// version's third part, the resource version, is the folder's version.txt Resource_Version (0 when
// there is none); the file list "filelist" is computed from the folder's files as the build
// computes the package's; the update is on while the folder holds a file. Whether a file is newer
// is the client's to find, by comparing the lists.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

public static class UpdateFolder
{
    /// <summary>Answers a request under /version/ or /update/ from dir; false for any other path
    /// or when no folder is given.</summary>
    public static bool Answer(HttpListenerContext ctx, string dir)
    {
        string path = ctx.Request.Url.AbsolutePath;
        if (dir == null) return false;
        if (path.StartsWith("/version/"))
        {
            // The client appends its query to the host as it is: "/version/platform=...&version=1.0.0".
            var query = HttpUtility.ParseQueryString(path.Substring("/version/".Length));
            string[] app = (query["version"] ?? "").Split('.');
            string version = (app.Length > 1 ? app[0] + "." + app[1] : "1.0") + "." + ResourceVersion(dir);
            bool update = Directory.GetFiles(dir).Length > 0;
            Write(ctx.Response, JsonSerializer.SerializeToUtf8Bytes(new { error = 0, data = new { version, selrevio3DVersionData = "twUpdate:" + (update ? "true" : "false") } }), 0);
            return true;
        }
        if (!path.StartsWith("/update/")) return false;
        // /update/<platform>/<resource version>/<name>: the folder holds one version's files.
        string name = Uri.UnescapeDataString(path.Substring(path.LastIndexOf('/') + 1));
        byte[] bytes = name == "filelist" ? Encoding.UTF8.GetBytes(FileList.Of(dir, "*"))
            : name.Length > 0 && File.Exists(Path.Combine(dir, name)) ? File.ReadAllBytes(Path.Combine(dir, name)) : null;
        if (bytes == null)
        {
            ctx.Response.StatusCode = 404;
            return true;
        }
        // The downloader asks the length with HEAD, then the bytes from where its copy ends.
        string range = ctx.Request.Headers["Range"];
        int from = range != null && range.StartsWith("bytes=") && int.TryParse(range.Substring(6).Split('-')[0], out int n) ? Math.Min(n, bytes.Length) : 0;
        if (from > 0) ctx.Response.StatusCode = 206;
        ctx.Response.ContentType = "application/octet-stream";
        if (ctx.Request.HttpMethod == "HEAD") ctx.Response.ContentLength64 = bytes.Length;
        else Write(ctx.Response, bytes, from);
        return true;
    }

    static string ResourceVersion(string dir)
    {
        string file = Path.Combine(dir, "version.txt");
        string line = File.Exists(file) ? File.ReadAllLines(file).FirstOrDefault(l => l.StartsWith("Resource_Version=")) : null;
        return line == null ? "0" : line.Substring("Resource_Version=".Length).Trim();
    }

    static void Write(HttpListenerResponse response, byte[] bytes, int from)
    {
        response.ContentLength64 = bytes.Length - from;
        response.OutputStream.Write(bytes, from, bytes.Length - from);
    }
}
