/*
 * Holds the trimmed, non-blank lines not starting with '#' from an asset, a file or
 * StreamingAssets, and serves them by index. Loading goes through OpenFromMemory. Add, Remove,
 * Modify and Clear rewrite the whole list to the stored file name, one CRLF-ended line per entry,
 * so they write to the name set by the last Open or OpenFromStreamingAssets call and dropped lines
 * are not written back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CacheHandler
{
	/// <summary>
	/// Index order is file order, as used by Get, Modify and Remove.
	/// </summary>
	private List<string> _list;

	private string _fileName;

	public CacheHandler()
	{
		this._fileName = "";
		this._list = new List<string>();
	}

	public bool OpenFromData(string fileName)
	{
		// Clears the file name but not the list, so lines are appended to any already held; the
		// asset is tried first, then the package data path.
		this._fileName = "";
		TextAsset textAsset = null;
		if (ResourceManager.instance != null)
		{
			textAsset = ResourceManager.instance.LoadAsset<TextAsset>("data", fileName, "data");
		}
		if (textAsset == null)
		{
			byte[] dataFromWWW = FileUtil.GetDataFromWWW(AppConst.packageDataPath + fileName);
			if (dataFromWWW == null)
			{
				return false;
			}
			return this.OpenFromMemory(dataFromWWW);
		}
		return this.OpenFromMemory(textAsset.ToString());
	}

	public bool Open(string fileName)
	{
		this._list.Clear();
		this._fileName = fileName;
		byte[] dataFromFile = FileUtil.GetDataFromFile(fileName);
		if (dataFromFile == null)
		{
			return false;
		}
		return this.OpenFromMemory(dataFromFile);
	}

	public bool OpenFromStreamingAssets(string fileName)
	{
		this._list.Clear();
		this._fileName = Application.streamingAssetsPath + "/" + fileName;
		byte[] dataFromWWW = FileUtil.GetDataFromWWW(this._fileName);
		if (dataFromWWW == null)
		{
			return false;
		}
		return this.OpenFromMemory(dataFromWWW);
	}

	public bool OpenFromMemory(byte[] memory)
	{
		string content = StringUtil.ByteToString(memory);
		return this.OpenFromMemory(content);
	}

	public bool OpenFromMemory(string content)
	{
		string[] array = null;
		string text = null;
		// CRLF becomes LF first so no '\r' stays on split lines. Whitespace-only entries survive
		// the split but are dropped after Trim, and false comes back only when the split yields
		// nothing, e.g. "a\r\n#x\r\n b " keeps "a" and "b".
		content = content.Replace("\r\n", "\n");
		array = content.Split(new char[]
		{
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		if (array.Length < 1)
		{
			return false;
		}
		for (int i = 0; i < array.Length; i++)
		{
			text = array[i].Trim();
			if (!(text == ""))
			{
				if (text[0] != '#')
				{
					this._list.Add(text);
				}
			}
		}
		return true;
	}

	public void Add(string value)
	{
		this._list.Add(value);
		StringBuilder stringBuilder = new StringBuilder();
		foreach (string line in this._list)
		{
			stringBuilder.Append(line);
			stringBuilder.Append("\r\n");
		}
		FileUtil.WriteFile(this._fileName, stringBuilder.ToString());
	}

	public void Remove(int index)
	{
		// Unlike Modify and Get, the index is not checked here, so RemoveAt throws
		// ArgumentOutOfRangeException when it is out of range.
		this._list.RemoveAt(index);
		StringBuilder stringBuilder = new StringBuilder();
		foreach (string value in this._list)
		{
			stringBuilder.Append(value);
			stringBuilder.Append("\r\n");
		}
		FileUtil.WriteFile(this._fileName, stringBuilder.ToString());
	}

	public void Modify(int index, string value)
	{
		if (index < 0 || index >= this._list.Count)
		{
			return;
		}
		this._list[index] = value;
		StringBuilder stringBuilder = new StringBuilder();
		foreach (string line in this._list)
		{
			stringBuilder.Append(line);
			stringBuilder.Append("\r\n");
		}
		FileUtil.WriteFile(this._fileName, stringBuilder.ToString());
	}

	public void Clear()
	{
		this._list.Clear();
		FileUtil.WriteFile(this._fileName, "");
	}

	public string Get(int index)
	{
		if (index < 0 || index >= this._list.Count)
		{
			return "";
		}
		return this._list[index];
	}

	public int GetNum()
	{
		return this._list.Count;
	}
}
