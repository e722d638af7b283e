using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The start's resource update: reads the server's file list (lines of DownloadFile.GetStr),
/// checks each file in resourcesPath by md5 on ThreadManager's thread, and downloads those that
/// are missing or differ. isFinish turns true when it is over, also when the list can't be had.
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
        var request = UnityWebRequest.Get(url + "filelist.txt");
        yield return request.SendWebRequest();
        if (!string.IsNullOrEmpty(request.error))
        {
            Debugger.LogError("<UpdateManager> file list: " + request.error + " " + url);
            isFinish = true;
            yield break;
        }
        var remote = new Dictionary<string, DownloadFile>();
        UnpackFileList(request.downloadHandler.text.Split('\n'), remote);

        var changed = new List<DownloadFile>();
        bool checkedAll = false;
        ThreadManager.instance.AddEvent(() =>
        {
            foreach (var file in remote.Values)
            {
                string path = AppConst.resourcesPath + file.name;
                if (!File.Exists(path) || DownLoadMgr.md5File(path) != file.md5)
                {
                    lock (changed) changed.Add(file);
                }
            }
            checkedAll = true;
        });
        while (!checkedAll) yield return null;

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
        }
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
