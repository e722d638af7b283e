/*
 * Maps rows of the level animation table, a quality level and an effect name, into objects. It
 * offers the shared ConfigHelper lookups, each passing the Conf table type, confName and Create.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace Common.Config
{
public class ConfLevelAnime
{
	#region conf_Items标准SQLite元数据
	public static string confName = "conf_LevelAnime";
	#endregion


	
	/// <summary>
	/// This class has no sn field, so the first column, ordinal 0, fills qualityLevel instead.
	/// </summary>
	public readonly int qualityLevel; // A列-品质ID
	public readonly string rewardAnimeName; // B列-特效名字
	
	/// <summary>
	/// Each read calls GetArrayList again.
	/// </summary>
	public static List<ConfLevelAnime> array => ConfigHelper<ConfLevelAnime>.GetArrayList(EDataTableType.Conf, confName, Create);

	public ConfLevelAnime()
	{
	}

	public ConfLevelAnime(int qualityLevel,string rewardAnimeName)
	{
		this.qualityLevel = qualityLevel;
		this.rewardAnimeName = rewardAnimeName;
	}

    public static bool GetConfig(int id, out ConfLevelAnime config)
    {
        return ConfigHelper<ConfLevelAnime>.GetConfig(EDataTableType.Conf, id, confName, Create, out config);
    }

    /// <summary>
    /// 获取不到返回Null
    /// </summary>
    public static ConfLevelAnime Get(int id)
    {
        return ConfigHelper<ConfLevelAnime>.Get(EDataTableType.Conf, id, confName, Create);
    }

    public static void ForEach(Action<ConfLevelAnime> action)
    {
        ConfigHelper<ConfLevelAnime>.ForEach(EDataTableType.Conf, action, confName, Create);
    }

    public static bool GetConfigByCondition(string condition, out List<ConfLevelAnime> res)
    {
        return ConfigHelper<ConfLevelAnime>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create, out res);
    }

    public static bool GetConfigByCondition(string condition, out ConfLevelAnime res)
    {
        return ConfigHelper<ConfLevelAnime>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create,
            out res);
    }
    /// <summary>
    /// Reads only two columns: ordinal 0 as an int and ordinal 1 as a string.
    /// </summary>
    public static ConfLevelAnime Create(SqliteDriver.DataTable reader)
    {
        int _qualityLevel = reader.GetInt32(0);
        string _rewardAnimeName = reader.GetString(1);
        return new ConfLevelAnime( qualityLevel: _qualityLevel, rewardAnimeName: _rewardAnimeName);
    }
}
}
