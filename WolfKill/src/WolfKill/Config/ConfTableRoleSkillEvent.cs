/*
 * Maps rows of conf_TableRoleSkillEvent to ConfTableRoleSkillEvent records with readonly fields
 * and looks them up through ConfigHelper<ConfTableRoleSkillEvent>, passing the shared
 * eTable_TableRoleSkillConf type with this class's confName. Create reads ordinals 0 to 10 and
 * passes the 11 values by position to the constructor.
 */
using SqliteDriver;
using System;
using System.Collections.Generic;

namespace WolfKill.Config
{
public class ConfTableRoleSkillEvent
{
	/// <summary>
	/// Leaves every field at its default: 0 for numbers and null for strings and arrays.
	/// </summary>
	public ConfTableRoleSkillEvent()
	{
	}

	/// <summary>
	/// Assigns each argument to its field unchecked; the four int[] arrays are shared with the
	/// caller, not copied.
	/// </summary>
	public ConfTableRoleSkillEvent(int sn, string name, string des, int triggerType, int triggerParam, float triggerTime, int eventType, int[] eventParam1, int[] eventParam2, int[] eventParam1_1, int[] eventParam2_1)
	{
	this.sn = sn;
	this.name = name;
	this.des = des;
	this.triggerType = triggerType;
	this.triggerParam = triggerParam;
	this.triggerTime = triggerTime;
	this.eventType = eventType;
	this.eventParam1 = eventParam1;
	this.eventParam2 = eventParam2;
	this.eventParam1_1 = eventParam1_1;
	this.eventParam2_1 = eventParam2_1;
	}
	public readonly int sn;
	public readonly string name;
	public readonly string des;
	public readonly int triggerType;
	public readonly int triggerParam;
	/// <summary>
	/// triggerTime is the only float field, read with GetFloat at ordinal 5.
	/// </summary>
	public readonly float triggerTime;
	public readonly int eventType;
	public readonly int[] eventParam1;
	public readonly int[] eventParam2;
	/// <summary>
	/// The _1 fields come from ordinals 9 and 10, right after eventParam1 and eventParam2 at 7 and
	/// 8.
	/// </summary>
	public readonly int[] eventParam1_1;
	public readonly int[] eventParam2_1;
public static List<ConfTableRoleSkillEvent> array{ get {return ConfigHelper<ConfTableRoleSkillEvent>.GetArrayList(EDataTableType.eTable_TableRoleSkillConf, confName, Create);} }
	/// <summary>
	/// Public and writable; every lookup below reads it when called.
	/// </summary>
	public static string confName = "conf_TableRoleSkillEvent";
	public static bool GetConfig(int id, out ConfTableRoleSkillEvent config)
	{
		return ConfigHelper<ConfTableRoleSkillEvent>.GetConfig(EDataTableType.eTable_TableRoleSkillConf, id, confName, Create, out config);
	}
	public static ConfTableRoleSkillEvent Get(int id)
	{
		return ConfigHelper<ConfTableRoleSkillEvent>.Get(EDataTableType.eTable_TableRoleSkillConf, id, confName, Create);
	}
	public static void ForEach(Action<ConfTableRoleSkillEvent> action)
	{
		ConfigHelper<ConfTableRoleSkillEvent>.ForEach(EDataTableType.eTable_TableRoleSkillConf, action, confName, Create);	}
	public static bool GetConfigByCondition(string condition, out List<ConfTableRoleSkillEvent> res)
	{
		return ConfigHelper<ConfTableRoleSkillEvent>.GetConfigByCondition(EDataTableType.eTable_TableRoleSkillConf, confName, condition, Create, out res);
	}	public static bool GetConfigByCondition(string condition, out ConfTableRoleSkillEvent res)
	{
		return ConfigHelper<ConfTableRoleSkillEvent>.GetConfigByCondition(EDataTableType.eTable_TableRoleSkillConf, confName, condition, Create, out res);
	}
	/// <summary>
	/// Columns are read in constructor order. Reordering either side without the other silently
	/// mismatches same-typed fields, such as the four int[] parameters.
	/// </summary>
	public static ConfTableRoleSkillEvent Create(DataTable reader)
	{
		int sn = reader.GetInt32(0);
		string name = reader.GetString(1);
		string des = reader.GetString(2);
		int triggerType = reader.GetInt32(3);
		int triggerParam = reader.GetInt32(4);
		float triggerTime = reader.GetFloat(5);
		int eventType = reader.GetInt32(6);
		int[] eventParam1 = (int[])SqliteUtil.GetArrayData(reader, 7, 11);
		int[] eventParam2 = (int[])SqliteUtil.GetArrayData(reader, 8, 11);
		int[] eventParam1_1 = (int[])SqliteUtil.GetArrayData(reader, 9, 11);
		int[] eventParam2_1 = (int[])SqliteUtil.GetArrayData(reader, 10, 11);
		// Eleven arguments, in the same order as the reads above.
		return new ConfTableRoleSkillEvent(sn, name, des, triggerType, triggerParam, triggerTime, eventType, eventParam1, eventParam2, eventParam1_1, eventParam2_1);
	}
}
}
