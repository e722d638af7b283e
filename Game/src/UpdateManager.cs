using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The start's resource update: reads the server's file list "filelist" (lines of
/// DownloadFile.GetStr), checks on ThreadManager's thread each listed file that the package holds
/// (pacagefilelist) against the copy the start would load (the one in resourcesPath, else the
/// package's), and downloads those that differ into resourcesPath; then keeps there the server's
/// list as "filelist" and the package's list as the client now holds it as "pacagefilelist", which
/// the hall's updates compare to take the files the package lacks. isFinish
/// turns true when it is over, also when the list can't be had.
/// </summary>
public class UpdateManager : MonoBehaviour
{
    public static UpdateManager instance;
    public bool isFinish = false;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public void BeginUpdate()
    {
        isFinish = false;
        StartCoroutine(DoUpdate());
    }

    private IEnumerator DoUpdate()
    {
        string url = DownLoadMgr._ins.mz_DownLoadUrl;
        var request = UnityWebRequest.Get(url + "filelist");
        yield return request.SendWebRequest();
        if (!string.IsNullOrEmpty(request.error))
        {
            Debugger.LogError("<UpdateManager> file list: " + request.error + " " + url);
            isFinish = true;
            yield break;
        }
        var remote = new Dictionary<string, DownloadFile>();
        UnpackFileList(request.downloadHandler.text.Split('\n'), remote);
        var package = new Dictionary<string, DownloadFile>();
        TextAsset packageList = ResourceManager.instance.LoadAsset<TextAsset>("pacagefilelist", "pacagefilelist", "_001");
        if (packageList != null)
        {
            UnpackFileList(packageList, package);
            ResourceManager.instance.UnloadAssetBundle("pacagefilelist", "_001", true);
        }

        var changed = new List<DownloadFile>();
        bool checkedAll = false;
        ThreadManager.instance.AddEvent(() =>
        {
            foreach (var file in remote.Values)
            {
                string path = AppConst.resourcesPath + file.name;
                if (package.ContainsKey(file.name) && (File.Exists(path) ? DownLoadMgr.md5File(path) : package[file.name].md5) != file.md5)
                {
                    lock (changed) changed.Add(file);
                }
            }
            checkedAll = true;
        });
        while (!checkedAll) yield return null;
        // The package's list as the client now holds it: a copy that matches the server's counts as
        // held, so the hall's updates, which compare the server's list with this one, skip it.
        foreach (var file in remote.Values)
        {
            if (package.ContainsKey(file.name) && !changed.Contains(file)) package[file.name] = file;
        }

        foreach (var file in changed)
        {
            var fileRequest = UnityWebRequest.Get(url + file.name);
            yield return fileRequest.SendWebRequest();
            if (!string.IsNullOrEmpty(fileRequest.error))
            {
                Debugger.LogError("<UpdateManager> " + file.name + ": " + fileRequest.error);
                continue;
            }
            string path = AppConst.resourcesPath + file.name;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, fileRequest.downloadHandler.data);
            package[file.name] = file;
        }
        Directory.CreateDirectory(AppConst.resourcesPath);
        File.WriteAllText(AppConst.resourcesPath + "filelist", request.downloadHandler.text);
        var held = new List<string>();
        foreach (var file in package.Values) held.Add(file.GetStr());
        File.WriteAllText(AppConst.resourcesPath + "pacagefilelist", string.Join("\n", held));
        Debugger.Log("<UpdateManager> updated " + changed.Count + " of " + remote.Count);
        isFinish = true;
    }

    public static void UnpackFileList(TextAsset fileList, Dictionary<string, DownloadFile> files)
    {
        UnpackFileList(fileList.text.Split('\n'), files);
    }

    /// <summary>
    /// Reads "name|md5|size|downTp" lines into files by name; a later line for a name wins, and a
    /// line of fewer fields is skipped.
    /// </summary>
    public static void UnpackFileList(string[] lines, Dictionary<string, DownloadFile> files)
    {
        foreach (var raw in lines)
        {
            var fields = raw.Trim().Split('|');
            if (fields.Length < 4) continue;
            int.TryParse(fields[2], out int size);
            int.TryParse(fields[3], out int downTp);
            files[fields[0]] = new DownloadFile(fields[0], size, fields[1], downTp);
        }
    }
}
