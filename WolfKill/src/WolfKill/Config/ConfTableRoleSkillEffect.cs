/*
 * Maps rows of conf_TableRoleSkillEffect to ConfTableRoleSkillEffect records with readonly fields
 * and looks them up through ConfigHelper<ConfTableRoleSkillEffect>. Create reads ordinals 0 to 16
 * in order and hands the 17 values by position to the full constructor. Lookups pass
 * eTable_TableRoleSkillConf like the other classes here, and confName picks this table.
 */
using SqliteDriver;
using System;
using System.Collections.Generic;

namespace WolfKill.Config
{
public class ConfTableRoleSkillEffect
{
	/// <summary>
	/// Leaves every field at its default: 0 for ints and null for strings and arrays.
	/// </summary>
	public ConfTableRoleSkillEffect()
	{
	}

	/// <summary>
	/// Stores the arguments as given, with arrays kept by reference; no field is validated here.
	/// </summary>
	public ConfTableRoleSkillEffect(int sn, string name, string des, int logicType, int settlementTime, int settlementOrder, int effectiveCondition, int[] effectiveConditionParam, int[] followEffectSns, int followEffectCast, int[] param1, int[] param2, int[] param3, int[] param4, int[] param5, int[] param6, string param7)
	{
	this.sn = sn;
	this.name = name;
	this.des = des;
	this.logicType = logicType;
	this.settlementTime = settlementTime;
	this.settlementOrder = settlementOrder;
	this.effectiveCondition = effectiveCondition;
	this.effectiveConditionParam = effectiveConditionParam;
	this.followEffectSns = followEffectSns;
	this.followEffectCast = followEffectCast;
	this.param1 = param1;
	this.param2 = param2;
	this.param3 = param3;
	this.param4 = param4;
	this.param5 = param5;
	this.param6 = param6;
	this.param7 = param7;
	}
	public readonly int sn;
	public readonly string name;
	public readonly string des;
	public readonly int logicType;
	public readonly int settlementTime;
	public readonly int settlementOrder;
	public readonly int effectiveCondition;
	public readonly int[] effectiveConditionParam;
	public readonly int[] followEffectSns;
	public readonly int followEffectCast;
	public readonly int[] param1;
	public readonly int[] param2;
	public readonly int[] param3;
	public readonly int[] param4;
	public readonly int[] param5;
	public readonly int[] param6;
	/// <summary>
	/// param7 is the only param field held as a single string rather than int[]; Create reads it
	/// with GetString from ordinal 16.
	/// </summary>
	public readonly string param7;
public static List<ConfTableRoleSkillEffect> array{ get {return ConfigHelper<ConfTableRoleSkillEffect>.GetArrayList(EDataTableType.eTable_TableRoleSkillConf, confName, Create);} }
	/// <summary>
	/// Public and writable; every lookup reads it at call time, so changing it redirects them all.
	/// </summary>
	public static string confName = "conf_TableRoleSkillEffect";
	public static bool GetConfig(int id, out ConfTableRoleSkillEffect config)
	{
		return ConfigHelper<ConfTableRoleSkillEffect>.GetConfig(EDataTableType.eTable_TableRoleSkillConf, id, confName, Create, out config);
	}
	public static ConfTableRoleSkillEffect Get(int id)
	{
		return ConfigHelper<ConfTableRoleSkillEffect>.Get(EDataTableType.eTable_TableRoleSkillConf, id, confName, Create);
	}
	public static void ForEach(Action<ConfTableRoleSkillEffect> action)
	{
		ConfigHelper<ConfTableRoleSkillEffect>.ForEach(EDataTableType.eTable_TableRoleSkillConf, action, confName, Create);	}
	public static bool GetConfigByCondition(string condition, out List<ConfTableRoleSkillEffect> res)
	{
		return ConfigHelper<ConfTableRoleSkillEffect>.GetConfigByCondition(EDataTableType.eTable_TableRoleSkillConf, confName, condition, Create, out res);
	}	public static bool GetConfigByCondition(string condition, out ConfTableRoleSkillEffect res)
	{
		return ConfigHelper<ConfTableRoleSkillEffect>.GetConfigByCondition(EDataTableType.eTable_TableRoleSkillConf, confName, condition, Create, out res);
	}
	/// <summary>
	/// Reads by fixed ordinal: ints at 0, 3 to 6 and 9, strings at 1, 2 and 16, and int[] arrays at
	/// 7, 8 and 10 to 15. Adding or moving a column shifts every read after it.
	/// </summary>
	public static ConfTableRoleSkillEffect Create(DataTable reader)
	{
		int sn = reader.GetInt32(0);
		string name = reader.GetString(1);
		string des = reader.GetString(2);
		int logicType = reader.GetInt32(3);
		int settlementTime = reader.GetInt32(4);
		int settlementOrder = reader.GetInt32(5);
		int effectiveCondition = reader.GetInt32(6);
		// Array reads pass 11 together with the int[] cast, as every int[] column in these tables
		// does; a result of another type throws InvalidCastException at the cast.
		int[] effectiveConditionParam = (int[])SqliteUtil.GetArrayData(reader, 7, 11);
		int[] followEffectSns = (int[])SqliteUtil.GetArrayData(reader, 8, 11);
		int followEffectCast = reader.GetInt32(9);
		int[] param1 = (int[])SqliteUtil.GetArrayData(reader, 10, 11);
		int[] param2 = (int[])SqliteUtil.GetArrayData(reader, 11, 11);
		int[] param3 = (int[])SqliteUtil.GetArrayData(reader, 12, 11);
		int[] param4 = (int[])SqliteUtil.GetArrayData(reader, 13, 11);
		int[] param5 = (int[])SqliteUtil.GetArrayData(reader, 14, 11);
		int[] param6 = (int[])SqliteUtil.GetArrayData(reader, 15, 11);
		string param7 = reader.GetString(16);
		// Positional call: the order of these arguments is the only link between each read above
		// and its field.
		return new ConfTableRoleSkillEffect(sn, name, des, logicType, settlementTime, settlementOrder, effectiveCondition, effectiveConditionParam, followEffectSns, followEffectCast, param1, param2, param3, param4, param5, param6, param7);
	}
}
}
