/*
 * Turns rows of conf_TableRoleSkillBuff into ConfTableRoleSkillBuff records with readonly fields
 * and exposes the same static lookups as the skill class. Create reads ordinals 0 through 22 in
 * order and passes the 23 values by position to the full constructor, so table columns, reads and
 * parameters must stay aligned. Lookups go through ConfigHelper<ConfTableRoleSkillBuff> with
 * eTable_TableRoleSkillConf, the same table type the skill class passes; only confName differs
 * between them.
 */
using SqliteDriver;
using System;
using System.Collections.Generic;

namespace WolfKill.Config
{
public class ConfTableRoleSkillBuff
{
	/// <summary>
	/// Leaves every field at its default: 0 for ints and null for strings and arrays.
	/// </summary>
	public ConfTableRoleSkillBuff()
	{
	}

	/// <summary>
	/// Copies each argument into its field without validation; the int[] arguments are kept by
	/// reference, not copied.
	/// </summary>
	public ConfTableRoleSkillBuff(int sn, string name, string des, int logicType, int showingType, int effectiveTimes, int ifBuffConsumable, int buffSettlementPriority, string specialIdentityIcon, string buffShowingIcon, string buffShowingFrame, int stackCount, int endTime, int endPhase, int triggerConditionType, int[] triggerSkillEffects, int skillsGroup, int triggeredDeletion, int[] param1, int[] param2, int[] param3, int[] param4, int[] param5)
	{
	this.sn = sn;
	this.name = name;
	this.des = des;
	this.logicType = logicType;
	this.showingType = showingType;
	this.effectiveTimes = effectiveTimes;
	this.ifBuffConsumable = ifBuffConsumable;
	this.buffSettlementPriority = buffSettlementPriority;
	this.specialIdentityIcon = specialIdentityIcon;
	this.buffShowingIcon = buffShowingIcon;
	this.buffShowingFrame = buffShowingFrame;
	this.stackCount = stackCount;
	this.endTime = endTime;
	this.endPhase = endPhase;
	this.triggerConditionType = triggerConditionType;
	this.triggerSkillEffects = triggerSkillEffects;
	this.skillsGroup = skillsGroup;
	this.triggeredDeletion = triggeredDeletion;
	this.param1 = param1;
	this.param2 = param2;
	this.param3 = param3;
	this.param4 = param4;
	this.param5 = param5;
	}
	public readonly int sn;
	public readonly string name;
	public readonly string des;
	public readonly int logicType;
	public readonly int showingType;
	public readonly int effectiveTimes;
	public readonly int ifBuffConsumable;
	public readonly int buffSettlementPriority;
	public readonly string specialIdentityIcon;
	public readonly string buffShowingIcon;
	public readonly string buffShowingFrame;
	public readonly int stackCount;
	public readonly int endTime;
	public readonly int endPhase;
	public readonly int triggerConditionType;
	public readonly int[] triggerSkillEffects;
	public readonly int skillsGroup;
	public readonly int triggeredDeletion;
	/// <summary>
	/// param1 to param5 come from consecutive columns 18 to 22, all as int[]; readonly does not
	/// stop their elements being changed.
	/// </summary>
	public readonly int[] param1;
	public readonly int[] param2;
	public readonly int[] param3;
	public readonly int[] param4;
	public readonly int[] param5;
public static List<ConfTableRoleSkillBuff> array{ get {return ConfigHelper<ConfTableRoleSkillBuff>.GetArrayList(EDataTableType.eTable_TableRoleSkillConf, confName, Create);} }
	/// <summary>
	/// Every lookup below reads this name when it is called, so assigning another name switches
	/// them all to that table.
	/// </summary>
	public static string confName = "conf_TableRoleSkillBuff";
	public static bool GetConfig(int id, out ConfTableRoleSkillBuff config)
	{
		return ConfigHelper<ConfTableRoleSkillBuff>.GetConfig(EDataTableType.eTable_TableRoleSkillConf, id, confName, Create, out config);
	}
	public static ConfTableRoleSkillBuff Get(int id)
	{
		return ConfigHelper<ConfTableRoleSkillBuff>.Get(EDataTableType.eTable_TableRoleSkillConf, id, confName, Create);
	}
	public static void ForEach(Action<ConfTableRoleSkillBuff> action)
	{
		ConfigHelper<ConfTableRoleSkillBuff>.ForEach(EDataTableType.eTable_TableRoleSkillConf, action, confName, Create);	}
	public static bool GetConfigByCondition(string condition, out List<ConfTableRoleSkillBuff> res)
	{
		return ConfigHelper<ConfTableRoleSkillBuff>.GetConfigByCondition(EDataTableType.eTable_TableRoleSkillConf, confName, condition, Create, out res);
	}	public static bool GetConfigByCondition(string condition, out ConfTableRoleSkillBuff res)
	{
		return ConfigHelper<ConfTableRoleSkillBuff>.GetConfigByCondition(EDataTableType.eTable_TableRoleSkillConf, confName, condition, Create, out res);
	}
	/// <summary>
	/// Reads the current row by fixed ordinal. A column inserted at ordinal 5 would be read as
	/// effectiveTimes, and every later field would get the value of the column before its own.
	/// </summary>
	public static ConfTableRoleSkillBuff Create(DataTable reader)
	{
		int sn = reader.GetInt32(0);
		string name = reader.GetString(1);
		string des = reader.GetString(2);
		int logicType = reader.GetInt32(3);
		int showingType = reader.GetInt32(4);
		int effectiveTimes = reader.GetInt32(5);
		int ifBuffConsumable = reader.GetInt32(6);
		int buffSettlementPriority = reader.GetInt32(7);
		string specialIdentityIcon = reader.GetString(8);
		string buffShowingIcon = reader.GetString(9);
		string buffShowingFrame = reader.GetString(10);
		int stackCount = reader.GetInt32(11);
		int endTime = reader.GetInt32(12);
		int endPhase = reader.GetInt32(13);
		int triggerConditionType = reader.GetInt32(14);
		// Every int[] column here goes through GetArrayData with 11 and an explicit cast, which
		// throws InvalidCastException if another type comes back.
		int[] triggerSkillEffects = (int[])SqliteUtil.GetArrayData(reader, 15, 11);
		int skillsGroup = reader.GetInt32(16);
		int triggeredDeletion = reader.GetInt32(17);
		int[] param1 = (int[])SqliteUtil.GetArrayData(reader, 18, 11);
		int[] param2 = (int[])SqliteUtil.GetArrayData(reader, 19, 11);
		int[] param3 = (int[])SqliteUtil.GetArrayData(reader, 20, 11);
		int[] param4 = (int[])SqliteUtil.GetArrayData(reader, 21, 11);
		int[] param5 = (int[])SqliteUtil.GetArrayData(reader, 22, 11);
		// Argument order must match both the reads above and the constructor's parameters.
		// Same-typed neighbours such as param1 to param5 would still compile if swapped.
		return new ConfTableRoleSkillBuff(sn, name, des, logicType, showingType, effectiveTimes, ifBuffConsumable, buffSettlementPriority, specialIdentityIcon, buffShowingIcon, buffShowingFrame, stackCount, endTime, endPhase, triggerConditionType, triggerSkillEffects, skillsGroup, triggeredDeletion, param1, param2, param3, param4, param5);
	}
}
}
