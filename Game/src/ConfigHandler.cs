using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// A settings file of "key=value" lines (app.txt, version.txt, user.txt ...). Blank lines and
/// lines starting with '#' are skipped, as CacheHandler reads them; the first '=' splits a line.
/// </summary>
public class ConfigHandler
{
    private readonly List<string> _keys = new List<string>();
    private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
    private string _fileName = "";

    public bool Open(string fileName)
    {
        _fileName = fileName;
        return Load(FileUtil.GetDataFromFile(fileName));
    }

    public bool OpenFromStreamingAssets(string fileName)
    {
        _fileName = Application.streamingAssetsPath + "/" + fileName;
        return Load(FileUtil.GetDataFromWWW(_fileName));
    }

    private bool Load(byte[] data)
    {
        Clear();
        var lines = new CacheHandler();
        if (data == null || !lines.OpenFromMemory(data)) return false;
        for (int i = 0; i < lines.GetNum(); i++)
        {
            string line = lines.Get(i);
            int at = line.IndexOf('=');
            if (at <= 0) continue;
            Set(line.Substring(0, at).Trim(), line.Substring(at + 1).Trim());
        }
        return true;
    }

    private void Set(string key, string value)
    {
        if (!_values.ContainsKey(key)) _keys.Add(key);
        _values[key] = value;
    }

    /// <summary>
    /// The value under key, or defaultValue when the file has no such key.
    /// </summary>
    public string ReadValue(string key, string defaultValue)
    {
        return _values.TryGetValue(key, out var value) ? value : defaultValue;
    }

    /// <summary>
    /// Sets key to value. The file is rewritten unless isDelaySave is true, so a run of writes
    /// saves once, with its last call.
    /// </summary>
    public void WriteValue(string key, object value, bool isDelaySave)
    {
        Set(key, value + "");
        if (isDelaySave) return;
        var sb = new StringBuilder();
        foreach (var k in _keys)
        {
            sb.Append(k).Append('=').Append(_values[k]).Append("\r\n");
        }
        FileUtil.WriteFile(_fileName, sb.ToString());
    }

    /// <summary>
    /// Forgets the values read; the file stays as it is.
    /// </summary>
    public void Clear()
    {
        _keys.Clear();
        _values.Clear();
    }
}
