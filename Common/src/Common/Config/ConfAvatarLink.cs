/*
 * Loads rows of the avatar link table into objects that hold an id, two names, a root name and a
 * float array. It offers the same ConfigHelper lookups as the other config classes, each passing
 * the Conf table type, confName and Create.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace Common.Config
{
public class ConfAvatarLink
{
	#region conf_Items标准SQLite元数据
	/// <summary>
	/// Every lookup reads this value at call time, and it is not readonly, so reassigning it
	/// redirects them all.
	/// </summary>
	public static string confName = "conf_AvatarLink";
	#endregion

	public readonly int sn; // A列-ID
	public readonly string editor_name; // B列-编辑器显示
	public readonly string prefab_name; // C列-预制体名字
	public readonly string root_name; // D列-根节点名字
	public readonly float[] angle; // E列-需需要旋转角度
	
	/// <summary>
	/// Each read calls GetArrayList anew, so a loop that reads it on every pass repeats the call.
	/// </summary>
	public static List<ConfAvatarLink> array => ConfigHelper<ConfAvatarLink>.GetArrayList(EDataTableType.Conf, confName, Create);

	public ConfAvatarLink()
	{
	}

	public ConfAvatarLink(int sn,string editor_name,string prefab_name,string root_name,float[] angle)
	{
		this.sn = sn;
		this.editor_name = editor_name;
		this.prefab_name = prefab_name;
		this.root_name = root_name;
		this.angle = angle;
	}

    public static bool GetConfig(int id, out ConfAvatarLink config)
    {
        return ConfigHelper<ConfAvatarLink>.GetConfig(EDataTableType.Conf, id, confName, Create, out config);
    }

    /// <summary>
    /// 获取不到返回Null
    /// </summary>
    public static ConfAvatarLink Get(int id)
    {
        return ConfigHelper<ConfAvatarLink>.Get(EDataTableType.Conf, id, confName, Create);
    }

    public static void ForEach(Action<ConfAvatarLink> action)
    {
        ConfigHelper<ConfAvatarLink>.ForEach(EDataTableType.Conf, action, confName, Create);
    }

    public static bool GetConfigByCondition(string condition, out List<ConfAvatarLink> res)
    {
        return ConfigHelper<ConfAvatarLink>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create, out res);
    }

    public static bool GetConfigByCondition(string condition, out ConfAvatarLink res)
    {
        return ConfigHelper<ConfAvatarLink>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create,
            out res);
    }
    /// <summary>
    /// Reads five columns at ordinals 0 to 4, which match letters A to E, in the same order as the
    /// constructor parameters.
    /// </summary>
    public static ConfAvatarLink Create(SqliteDriver.DataTable reader)
    {
       int _sn = reader.GetInt32(0);
       string _editor_name = reader.GetString(1);
       string _prefab_name = reader.GetString(2);
       string _root_name = reader.GetString(3);
       // angle is requested as DT_FLOAT and cast to float[]. A different runtime array type would
       // make the cast throw.
       float[] _angle = (float[])SqliteDriver.SqliteUtil.GetArrayData(reader, 4, SqliteDriver.DataType.DT_FLOAT);
       return new ConfAvatarLink( sn: _sn, editor_name: _editor_name, prefab_name: _prefab_name, root_name: _root_name, angle: _angle);
    }
}
}
