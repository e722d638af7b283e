/*
 * Maps rows of the change-color table into objects with an id, an editor label, two color strings
 * and a float intensity. Its static lookups pass ConfigHelper the Conf table type, confName and
 * Create.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace Common.Config
{
public class ConfChangeColor
{
	#region conf_Items标准SQLite元数据
	public static string confName = "conf_ChangeColor";
	#endregion

	public readonly int sn; // A列-ID
	public readonly string editor_name; // B列-编辑器显示
	/// <summary>
	/// Both colors are kept as the strings stored in the table, and nothing here parses them.
	/// </summary>
	public readonly string color_UI; // C列-ui颜色
	public readonly string color; // D列-场景三渲二颜色
	public readonly float intensity; // E列-场景三渲二发光强度
	
	/// <summary>
	/// Each read calls GetArrayList again.
	/// </summary>
	public static List<ConfChangeColor> array => ConfigHelper<ConfChangeColor>.GetArrayList(EDataTableType.Conf, confName, Create);

	public ConfChangeColor()
	{
	}

	public ConfChangeColor(int sn,string editor_name,string color_UI,string color,float intensity)
	{
		this.sn = sn;
		this.editor_name = editor_name;
		this.color_UI = color_UI;
		this.color = color;
		this.intensity = intensity;
	}

    public static bool GetConfig(int id, out ConfChangeColor config)
    {
        return ConfigHelper<ConfChangeColor>.GetConfig(EDataTableType.Conf, id, confName, Create, out config);
    }

    /// <summary>
    /// 获取不到返回Null
    /// </summary>
    public static ConfChangeColor Get(int id)
    {
        return ConfigHelper<ConfChangeColor>.Get(EDataTableType.Conf, id, confName, Create);
    }

    public static void ForEach(Action<ConfChangeColor> action)
    {
        ConfigHelper<ConfChangeColor>.ForEach(EDataTableType.Conf, action, confName, Create);
    }

    public static bool GetConfigByCondition(string condition, out List<ConfChangeColor> res)
    {
        return ConfigHelper<ConfChangeColor>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create, out res);
    }

    public static bool GetConfigByCondition(string condition, out ConfChangeColor res)
    {
        return ConfigHelper<ConfChangeColor>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create,
            out res);
    }
    /// <summary>
    /// All five columns are scalars read by position 0 to 4. intensity is the only float and is
    /// read with GetFloat at ordinal 4 (column E).
    /// </summary>
    public static ConfChangeColor Create(SqliteDriver.DataTable reader)
    {
       int _sn = reader.GetInt32(0);
       string _editor_name = reader.GetString(1);
       string _color_UI = reader.GetString(2);
       string _color = reader.GetString(3);
       float _intensity = reader.GetFloat(4);
       return new ConfChangeColor( sn: _sn, editor_name: _editor_name, color_UI: _color_UI, color: _color, intensity: _intensity);
    }
}
}
