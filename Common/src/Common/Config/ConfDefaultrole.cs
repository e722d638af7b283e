/*
 * Maps rows of the default-role table, an id and a gender value, into objects. It exposes the
 * shared ConfigHelper lookups, each passing the Conf table type, confName and Create.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace Common.Config
{
public class ConfDefaultrole
{
	#region conf_Items标准SQLite元数据
	public static string confName = "conf_Defaultrole";
	#endregion


	
	public readonly int sn; // A列-ID
	/// <summary>
	/// Stored as the raw int from column B. This class gives the values no meaning.
	/// </summary>
	public readonly int tab_gender; // B列-性别
	
	/// <summary>
	/// Each read calls GetArrayList again.
	/// </summary>
	public static List<ConfDefaultrole> array => ConfigHelper<ConfDefaultrole>.GetArrayList(EDataTableType.Conf, confName, Create);

	public ConfDefaultrole()
	{
	}

	public ConfDefaultrole(int sn,int tab_gender)
	{
		this.sn = sn;
		this.tab_gender = tab_gender;
	}

    public static bool GetConfig(int id, out ConfDefaultrole config)
    {
        return ConfigHelper<ConfDefaultrole>.GetConfig(EDataTableType.Conf, id, confName, Create, out config);
    }

    /// <summary>
    /// 获取不到返回Null
    /// </summary>
    public static ConfDefaultrole Get(int id)
    {
        return ConfigHelper<ConfDefaultrole>.Get(EDataTableType.Conf, id, confName, Create);
    }

    public static void ForEach(Action<ConfDefaultrole> action)
    {
        ConfigHelper<ConfDefaultrole>.ForEach(EDataTableType.Conf, action, confName, Create);
    }

    public static bool GetConfigByCondition(string condition, out List<ConfDefaultrole> res)
    {
        return ConfigHelper<ConfDefaultrole>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create, out res);
    }

    public static bool GetConfigByCondition(string condition, out ConfDefaultrole res)
    {
        return ConfigHelper<ConfDefaultrole>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create,
            out res);
    }
    /// <summary>
    /// Reads ordinal 0 for sn and ordinal 1 for tab_gender, so the table must keep those two
    /// columns first.
    /// </summary>
    public static ConfDefaultrole Create(SqliteDriver.DataTable reader)
    {
        int _sn = reader.GetInt32(0);
        int _tab_gender = reader.GetInt32(1);
        return new ConfDefaultrole( sn: _sn, tab_gender: _tab_gender);
    }
}
}
