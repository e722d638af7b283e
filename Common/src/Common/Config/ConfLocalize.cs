/*
 * Maps rows of the localize table, an id, a text string, an editor label and a text path, into
 * objects. It offers the shared ConfigHelper lookups, each passing the Conf table type, confName
 * and Create.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace Common.Config
{
public class ConfLocalize
{
	#region conf_Items标准SQLite元数据
	public static string confName = "conf_Localize";
	#endregion

	public readonly int sn; // A列-唯一ID
	/// <summary>
	/// Holds the text as stored in column B, with no fallback or formatting applied here.
	/// </summary>
	public readonly string str; // B列-中文
	public readonly string editor_name; // C列-编辑器显示
	public readonly string editor_path; // D列-文本路径
	
	/// <summary>
	/// Each read calls GetArrayList again.
	/// </summary>
	public static List<ConfLocalize> array => ConfigHelper<ConfLocalize>.GetArrayList(EDataTableType.Conf, confName, Create);

	public ConfLocalize()
	{
	}

	public ConfLocalize(int sn,string str,string editor_name,string editor_path)
	{
		this.sn = sn;
		this.str = str;
		this.editor_name = editor_name;
		this.editor_path = editor_path;
	}

    public static bool GetConfig(int id, out ConfLocalize config)
    {
        return ConfigHelper<ConfLocalize>.GetConfig(EDataTableType.Conf, id, confName, Create, out config);
    }

    /// <summary>
    /// 获取不到返回Null
    /// </summary>
    public static ConfLocalize Get(int id)
    {
        return ConfigHelper<ConfLocalize>.Get(EDataTableType.Conf, id, confName, Create);
    }

    public static void ForEach(Action<ConfLocalize> action)
    {
        ConfigHelper<ConfLocalize>.ForEach(EDataTableType.Conf, action, confName, Create);
    }

    public static bool GetConfigByCondition(string condition, out List<ConfLocalize> res)
    {
        return ConfigHelper<ConfLocalize>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create, out res);
    }

    public static bool GetConfigByCondition(string condition, out ConfLocalize res)
    {
        return ConfigHelper<ConfLocalize>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create,
            out res);
    }
    /// <summary>
    /// Reads four columns at ordinals 0 to 3. str is at ordinal 1, so a column inserted before it
    /// would shift the text into another field.
    /// </summary>
    public static ConfLocalize Create(SqliteDriver.DataTable reader)
    {
       int _sn = reader.GetInt32(0);
       string _str = reader.GetString(1);
       string _editor_name = reader.GetString(2);
       string _editor_path = reader.GetString(3);
       return new ConfLocalize( sn: _sn, str: _str, editor_name: _editor_name, editor_path: _editor_path);
    }
}
}
