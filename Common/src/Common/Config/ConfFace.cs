/*
 * Maps rows of the face table into objects: an id, an editor label, a string key, a default int
 * value, a sort weight and a release-time string. It offers the shared ConfigHelper lookups, each
 * passing the Conf table type, confName and Create.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace Common.Config
{
public class ConfFace
{
	#region conf_Items标准SQLite元数据
	public static string confName = "conf_Face";
	#endregion

	public readonly int sn; // A列-ID
	public readonly string editor_name; // B列-编辑器显示
	/// <summary>
	/// The int-based lookups take an id, not this key string.
	/// </summary>
	public readonly string key; // C列-索引
	public readonly int value; // D列-默认值
	public readonly int sortWeight; // E列-排序
	/// <summary>
	/// Kept as the raw string from column F, and nothing here parses it.
	/// </summary>
	public readonly string release_time; // F列-特殊商品上架时间
	
	/// <summary>
	/// Each read calls GetArrayList again.
	/// </summary>
	public static List<ConfFace> array => ConfigHelper<ConfFace>.GetArrayList(EDataTableType.Conf, confName, Create);

	public ConfFace()
	{
	}

	public ConfFace(int sn,string editor_name,string key,int value,int sortWeight,string release_time)
	{
		this.sn = sn;
		this.editor_name = editor_name;
		this.key = key;
		this.value = value;
		this.sortWeight = sortWeight;
		this.release_time = release_time;
	}

    public static bool GetConfig(int id, out ConfFace config)
    {
        return ConfigHelper<ConfFace>.GetConfig(EDataTableType.Conf, id, confName, Create, out config);
    }

    /// <summary>
    /// 获取不到返回Null
    /// </summary>
    public static ConfFace Get(int id)
    {
        return ConfigHelper<ConfFace>.Get(EDataTableType.Conf, id, confName, Create);
    }

    public static void ForEach(Action<ConfFace> action)
    {
        ConfigHelper<ConfFace>.ForEach(EDataTableType.Conf, action, confName, Create);
    }

    public static bool GetConfigByCondition(string condition, out List<ConfFace> res)
    {
        return ConfigHelper<ConfFace>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create, out res);
    }

    public static bool GetConfigByCondition(string condition, out ConfFace res)
    {
        return ConfigHelper<ConfFace>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create,
            out res);
    }
    /// <summary>
    /// Reads six scalar columns by position, from A at 0 through F at 5, in constructor order.
    /// </summary>
    public static ConfFace Create(SqliteDriver.DataTable reader)
    {
       int _sn = reader.GetInt32(0);
       string _editor_name = reader.GetString(1);
       string _key = reader.GetString(2);
       int _value = reader.GetInt32(3);
       int _sortWeight = reader.GetInt32(4);
       string _release_time = reader.GetString(5);
       return new ConfFace( sn: _sn, editor_name: _editor_name, key: _key, value: _value, sortWeight: _sortWeight, release_time: _release_time);
    }
}
}
