/*
 * Maps each row of the conf_TableRoleSkill table to a ConfTableRoleSkill record whose fields are
 * all readonly, and offers static lookups over those records. Create reads one row by column
 * ordinal, 0 through 76, and hands the 77 values to the full constructor in the same order. The
 * table's column order, the reads in Create and the constructor's parameter list must therefore
 * stay in step. Every static lookup passes the same table type, the current confName and Create to
 * ConfigHelper<ConfTableRoleSkill>, which runs the query. This class only supplies the row shape
 * and the row factory.
 */
using SqliteDriver;
using System;
using System.Collections.Generic;

namespace WolfKill.Config
{
/// <summary>
/// One record per table row; every field is public readonly and only the constructors assign them,
/// so a record's scalar values are fixed once Create returns it.
/// </summary>
public class ConfTableRoleSkill
{
	/// <summary>
	/// Leaves every field at its language default: 0 for numbers, false for the two bool flags and
	/// null for every string and array.
	/// </summary>
	public ConfTableRoleSkill()
	{
	}

	/// <summary>
	/// Stores each argument in the field of the same name with no checks, so a null string or array
	/// passes straight through. Arrays are kept by reference and not copied, so the caller's array
	/// and the record share the same elements.
	/// </summary>
	public ConfTableRoleSkill(int sn, string name, string des, string skillDes, string buttonStr, string skillReviewName, int skillReviewOrder, int[] skillEffects, int skillType, int skillGroup, int skillParam, int[] usableTimes, int startDay, int[] tableID, int[] phaseID, int effectiveCount, int[] selectableTargetTypes, int[] selectableTargetBuffTypes, int IsAutoUseSkill, int targetSelectType, int selectableCount, int selectableCountType, int isBroadcast, int actionActivedTip, int isRecordShow, int actionTip, int actionResultTip, int actionResultOtherTip, int IfShowInTinyJudger, int actionGiveupTip, string skillCanChooseFrame, string skillResultIcon, string skillResultFrame, string skillDeathIconOnSelfView, string skillDeathIconOnOtherView, string skillDeathIconOnWolfView, int finalDeathReasonStr, string skillTargetAnimName, string skillSpine, string skillSpineSound, float skillSpineToPerformanceTime, string skillPerformance, int[] skillPerformanceNoGender, int skillPerformanceParam, string skillBeHitAnimName, string skillBeHitSound, string skillAudioPath, bool actionHintFlag, string actionHint, string actionMsg, float actionMsgHideDelay, string actionSparkle, int skillSignRemoveType, int actionMsgType, string actionMsgIdentityType, bool actionMsgNoFly, float[] actionMsgDelay, float AVTactionMsgDelay, string canChooseFrameCocos, string skillResultFrameCocos, string chosenIconCocos, string skillResultIconCocos, string skillResultIconParamCocos, string[] buttonStrCocos, string skillDeathIconOnSelfViewCocos, string skillDeathIconOnOtherViewCocos, string skillDeathIconOnWolfViewCocos, int actionTipChooseCocos, int actionTipChosenCocos, int actionTipConfirmedCocos, int actionTipCanceledCocos, int boxSkillLevel, int numInGame12, string boxSkillIcon, string boxSkillName, string boxSkillReplayIcon, string boxSkillReplayNameIcon)
	{
	this.sn = sn;
	this.name = name;
	this.des = des;
	this.skillDes = skillDes;
	this.buttonStr = buttonStr;
	this.skillReviewName = skillReviewName;
	this.skillReviewOrder = skillReviewOrder;
	this.skillEffects = skillEffects;
	this.skillType = skillType;
	this.skillGroup = skillGroup;
	this.skillParam = skillParam;
	this.usableTimes = usableTimes;
	this.startDay = startDay;
	this.tableID = tableID;
	this.phaseID = phaseID;
	this.effectiveCount = effectiveCount;
	this.selectableTargetTypes = selectableTargetTypes;
	this.selectableTargetBuffTypes = selectableTargetBuffTypes;
	this.IsAutoUseSkill = IsAutoUseSkill;
	this.targetSelectType = targetSelectType;
	this.selectableCount = selectableCount;
	this.selectableCountType = selectableCountType;
	this.isBroadcast = isBroadcast;
	this.actionActivedTip = actionActivedTip;
	this.isRecordShow = isRecordShow;
	this.actionTip = actionTip;
	this.actionResultTip = actionResultTip;
	this.actionResultOtherTip = actionResultOtherTip;
	this.IfShowInTinyJudger = IfShowInTinyJudger;
	this.actionGiveupTip = actionGiveupTip;
	this.skillCanChooseFrame = skillCanChooseFrame;
	this.skillResultIcon = skillResultIcon;
	this.skillResultFrame = skillResultFrame;
	this.skillDeathIconOnSelfView = skillDeathIconOnSelfView;
	this.skillDeathIconOnOtherView = skillDeathIconOnOtherView;
	this.skillDeathIconOnWolfView = skillDeathIconOnWolfView;
	this.finalDeathReasonStr = finalDeathReasonStr;
	this.skillTargetAnimName = skillTargetAnimName;
	this.skillSpine = skillSpine;
	this.skillSpineSound = skillSpineSound;
	this.skillSpineToPerformanceTime = skillSpineToPerformanceTime;
	this.skillPerformance = skillPerformance;
	this.skillPerformanceNoGender = skillPerformanceNoGender;
	this.skillPerformanceParam = skillPerformanceParam;
	this.skillBeHitAnimName = skillBeHitAnimName;
	this.skillBeHitSound = skillBeHitSound;
	this.skillAudioPath = skillAudioPath;
	this.actionHintFlag = actionHintFlag;
	this.actionHint = actionHint;
	this.actionMsg = actionMsg;
	this.actionMsgHideDelay = actionMsgHideDelay;
	this.actionSparkle = actionSparkle;
	this.skillSignRemoveType = skillSignRemoveType;
	this.actionMsgType = actionMsgType;
	this.actionMsgIdentityType = actionMsgIdentityType;
	this.actionMsgNoFly = actionMsgNoFly;
	this.actionMsgDelay = actionMsgDelay;
	this.AVTactionMsgDelay = AVTactionMsgDelay;
	this.canChooseFrameCocos = canChooseFrameCocos;
	this.skillResultFrameCocos = skillResultFrameCocos;
	this.chosenIconCocos = chosenIconCocos;
	this.skillResultIconCocos = skillResultIconCocos;
	this.skillResultIconParamCocos = skillResultIconParamCocos;
	this.buttonStrCocos = buttonStrCocos;
	this.skillDeathIconOnSelfViewCocos = skillDeathIconOnSelfViewCocos;
	this.skillDeathIconOnOtherViewCocos = skillDeathIconOnOtherViewCocos;
	this.skillDeathIconOnWolfViewCocos = skillDeathIconOnWolfViewCocos;
	this.actionTipChooseCocos = actionTipChooseCocos;
	this.actionTipChosenCocos = actionTipChosenCocos;
	this.actionTipConfirmedCocos = actionTipConfirmedCocos;
	this.actionTipCanceledCocos = actionTipCanceledCocos;
	this.boxSkillLevel = boxSkillLevel;
	this.numInGame12 = numInGame12;
	this.boxSkillIcon = boxSkillIcon;
	this.boxSkillName = boxSkillName;
	this.boxSkillReplayIcon = boxSkillReplayIcon;
	this.boxSkillReplayNameIcon = boxSkillReplayNameIcon;
	}
	public readonly int sn;
	public readonly string name;
	public readonly string des;
	public readonly string skillDes;
	public readonly string buttonStr;
	public readonly string skillReviewName;
	public readonly int skillReviewOrder;
	/// <summary>
	/// readonly fixes only the reference; the elements of this and every other array field can
	/// still be written by anyone holding the record, and every other holder of the same object
	/// sees those writes.
	/// </summary>
	public readonly int[] skillEffects;
	public readonly int skillType;
	public readonly int skillGroup;
	public readonly int skillParam;
	public readonly int[] usableTimes;
	public readonly int startDay;
	public readonly int[] tableID;
	public readonly int[] phaseID;
	public readonly int effectiveCount;
	public readonly int[] selectableTargetTypes;
	public readonly int[] selectableTargetBuffTypes;
	public readonly int IsAutoUseSkill;
	public readonly int targetSelectType;
	public readonly int selectableCount;
	public readonly int selectableCountType;
	public readonly int isBroadcast;
	public readonly int actionActivedTip;
	public readonly int isRecordShow;
	public readonly int actionTip;
	public readonly int actionResultTip;
	public readonly int actionResultOtherTip;
	public readonly int IfShowInTinyJudger;
	public readonly int actionGiveupTip;
	public readonly string skillCanChooseFrame;
	public readonly string skillResultIcon;
	public readonly string skillResultFrame;
	public readonly string skillDeathIconOnSelfView;
	public readonly string skillDeathIconOnOtherView;
	public readonly string skillDeathIconOnWolfView;
	/// <summary>
	/// Held as an int despite its name, read with GetInt32 from column 36.
	/// </summary>
	public readonly int finalDeathReasonStr;
	public readonly string skillTargetAnimName;
	public readonly string skillSpine;
	public readonly string skillSpineSound;
	public readonly float skillSpineToPerformanceTime;
	public readonly string skillPerformance;
	public readonly int[] skillPerformanceNoGender;
	public readonly int skillPerformanceParam;
	public readonly string skillBeHitAnimName;
	public readonly string skillBeHitSound;
	public readonly string skillAudioPath;
	public readonly bool actionHintFlag;
	public readonly string actionHint;
	public readonly string actionMsg;
	public readonly float actionMsgHideDelay;
	public readonly string actionSparkle;
	public readonly int skillSignRemoveType;
	public readonly int actionMsgType;
	public readonly string actionMsgIdentityType;
	public readonly bool actionMsgNoFly;
	public readonly float[] actionMsgDelay;
	public readonly float AVTactionMsgDelay;
	public readonly string canChooseFrameCocos;
	public readonly string skillResultFrameCocos;
	public readonly string chosenIconCocos;
	public readonly string skillResultIconCocos;
	public readonly string skillResultIconParamCocos;
	public readonly string[] buttonStrCocos;
	public readonly string skillDeathIconOnSelfViewCocos;
	public readonly string skillDeathIconOnOtherViewCocos;
	public readonly string skillDeathIconOnWolfViewCocos;
	public readonly int actionTipChooseCocos;
	public readonly int actionTipChosenCocos;
	public readonly int actionTipConfirmedCocos;
	public readonly int actionTipCanceledCocos;
	public readonly int boxSkillLevel;
	public readonly int numInGame12;
	public readonly string boxSkillIcon;
	public readonly string boxSkillName;
	public readonly string boxSkillReplayIcon;
	public readonly string boxSkillReplayNameIcon;
/// <summary>
/// Each read of this property calls ConfigHelper.GetArrayList afresh, passing the table type,
/// confName and Create as the row factory.
/// </summary>
public static List<ConfTableRoleSkill> array{ get {return ConfigHelper<ConfTableRoleSkill>.GetArrayList(EDataTableType.eTable_TableRoleSkillConf, confName, Create);} }
	/// <summary>
	/// Public and not readonly: every lookup below reads it at call time, so assigning a new name
	/// redirects all later calls of this class to that table.
	/// </summary>
	public static string confName = "conf_TableRoleSkill";
	/// <summary>
	/// Try-style lookup by id: the bool from ConfigHelper.GetConfig is returned, and the record
	/// comes back through config.
	/// </summary>
	public static bool GetConfig(int id, out ConfTableRoleSkill config)
	{
		return ConfigHelper<ConfTableRoleSkill>.GetConfig(EDataTableType.eTable_TableRoleSkillConf, id, confName, Create, out config);
	}
	/// <summary>
	/// Same lookup as GetConfig but returns the record directly with no success flag; callers that
	/// need the flag should use GetConfig.
	/// </summary>
	public static ConfTableRoleSkill Get(int id)
	{
		return ConfigHelper<ConfTableRoleSkill>.Get(EDataTableType.eTable_TableRoleSkillConf, id, confName, Create);
	}
	/// <summary>
	/// Hands action to ConfigHelper.ForEach, which applies it to records built by Create.
	/// </summary>
	public static void ForEach(Action<ConfTableRoleSkill> action)
	{
		ConfigHelper<ConfTableRoleSkill>.ForEach(EDataTableType.eTable_TableRoleSkillConf, action, confName, Create);	}
	/// <summary>
	/// The condition string goes to ConfigHelper unchanged; this overload returns the matching
	/// records as a list in res.
	/// </summary>
	public static bool GetConfigByCondition(string condition, out List<ConfTableRoleSkill> res)
	{
		return ConfigHelper<ConfTableRoleSkill>.GetConfigByCondition(EDataTableType.eTable_TableRoleSkillConf, confName, condition, Create, out res);
	}	public static bool GetConfigByCondition(string condition, out ConfTableRoleSkill res)
	{
		// Same query as the list overload, but res holds a single record. The two overloads differ
		// only in the out parameter's type, so overload resolution picks one by the type of the
		// variable passed.
		return ConfigHelper<ConfTableRoleSkill>.GetConfigByCondition(EDataTableType.eTable_TableRoleSkillConf, confName, condition, Create, out res);
	}
	/// <summary>
	/// Builds one record from the reader's current row. Every value is read by a fixed ordinal, so
	/// inserting, removing or reordering a column shifts every later read. For example, a new
	/// column at ordinal 8 would be read as skillType, and skillGroup would then get what is now
	/// skillType's column.
	/// </summary>
	public static ConfTableRoleSkill Create(DataTable reader)
	{
		int sn = reader.GetInt32(0);
		string name = reader.GetString(1);
		string des = reader.GetString(2);
		string skillDes = reader.GetString(3);
		string buttonStr = reader.GetString(4);
		string skillReviewName = reader.GetString(5);
		int skillReviewOrder = reader.GetInt32(6);
		// Array columns go through SqliteUtil.GetArrayData with a second number beside the
		// ordinal: 11 for every int[] read, 13 for the float[] read and 12 for the string[] read.
		// The result is cast explicitly, so if GetArrayData returns an object of another type the
		// cast throws InvalidCastException and no record is built.
		int[] skillEffects = (int[])SqliteUtil.GetArrayData(reader, 7, 11);
		int skillType = reader.GetInt32(8);
		int skillGroup = reader.GetInt32(9);
		int skillParam = reader.GetInt32(10);
		int[] usableTimes = (int[])SqliteUtil.GetArrayData(reader, 11, 11);
		int startDay = reader.GetInt32(12);
		int[] tableID = (int[])SqliteUtil.GetArrayData(reader, 13, 11);
		int[] phaseID = (int[])SqliteUtil.GetArrayData(reader, 14, 11);
		int effectiveCount = reader.GetInt32(15);
		int[] selectableTargetTypes = (int[])SqliteUtil.GetArrayData(reader, 16, 11);
		int[] selectableTargetBuffTypes = (int[])SqliteUtil.GetArrayData(reader, 17, 11);
		int IsAutoUseSkill = reader.GetInt32(18);
		int targetSelectType = reader.GetInt32(19);
		int selectableCount = reader.GetInt32(20);
		int selectableCountType = reader.GetInt32(21);
		int isBroadcast = reader.GetInt32(22);
		int actionActivedTip = reader.GetInt32(23);
		int isRecordShow = reader.GetInt32(24);
		int actionTip = reader.GetInt32(25);
		int actionResultTip = reader.GetInt32(26);
		int actionResultOtherTip = reader.GetInt32(27);
		int IfShowInTinyJudger = reader.GetInt32(28);
		int actionGiveupTip = reader.GetInt32(29);
		string skillCanChooseFrame = reader.GetString(30);
		string skillResultIcon = reader.GetString(31);
		string skillResultFrame = reader.GetString(32);
		string skillDeathIconOnSelfView = reader.GetString(33);
		string skillDeathIconOnOtherView = reader.GetString(34);
		string skillDeathIconOnWolfView = reader.GetString(35);
		int finalDeathReasonStr = reader.GetInt32(36);
		string skillTargetAnimName = reader.GetString(37);
		string skillSpine = reader.GetString(38);
		string skillSpineSound = reader.GetString(39);
		// Float scalars use GetFloat, at ordinals 40, 50 and 57 in this table.
		float skillSpineToPerformanceTime = reader.GetFloat(40);
		string skillPerformance = reader.GetString(41);
		int[] skillPerformanceNoGender = (int[])SqliteUtil.GetArrayData(reader, 42, 11);
		int skillPerformanceParam = reader.GetInt32(43);
		string skillBeHitAnimName = reader.GetString(44);
		string skillBeHitSound = reader.GetString(45);
		string skillAudioPath = reader.GetString(46);
		// Ordinals 47 and 55 are the only columns read with GetBoolean. Fields named with is or
		// If, such as isBroadcast, are int columns read with GetInt32.
		bool actionHintFlag = reader.GetBoolean(47);
		string actionHint = reader.GetString(48);
		string actionMsg = reader.GetString(49);
		float actionMsgHideDelay = reader.GetFloat(50);
		string actionSparkle = reader.GetString(51);
		int skillSignRemoveType = reader.GetInt32(52);
		int actionMsgType = reader.GetInt32(53);
		string actionMsgIdentityType = reader.GetString(54);
		bool actionMsgNoFly = reader.GetBoolean(55);
		// The only float[] column, so it is cast to float[] and read with 13 where the int[]
		// columns use 11. In these reads the cast and the number beside the ordinal always change
		// together with the element type.
		float[] actionMsgDelay = (float[])SqliteUtil.GetArrayData(reader, 56, 13);
		float AVTactionMsgDelay = reader.GetFloat(57);
		string canChooseFrameCocos = reader.GetString(58);
		string skillResultFrameCocos = reader.GetString(59);
		string chosenIconCocos = reader.GetString(60);
		string skillResultIconCocos = reader.GetString(61);
		string skillResultIconParamCocos = reader.GetString(62);
		// The only string[] column, cast to string[] and read with 12.
		string[] buttonStrCocos = (string[])SqliteUtil.GetArrayData(reader, 63, 12);
		string skillDeathIconOnSelfViewCocos = reader.GetString(64);
		string skillDeathIconOnOtherViewCocos = reader.GetString(65);
		string skillDeathIconOnWolfViewCocos = reader.GetString(66);
		int actionTipChooseCocos = reader.GetInt32(67);
		int actionTipChosenCocos = reader.GetInt32(68);
		int actionTipConfirmedCocos = reader.GetInt32(69);
		int actionTipCanceledCocos = reader.GetInt32(70);
		int boxSkillLevel = reader.GetInt32(71);
		int numInGame12 = reader.GetInt32(72);
		string boxSkillIcon = reader.GetString(73);
		string boxSkillName = reader.GetString(74);
		string boxSkillReplayIcon = reader.GetString(75);
		string boxSkillReplayNameIcon = reader.GetString(76);
		// Arguments are passed by position in the same order as the reads above. Neighbouring
		// parameters of the same type, such as the runs of string columns, would still compile if
		// swapped, so check the order by name against the constructor.
		return new ConfTableRoleSkill(sn, name, des, skillDes, buttonStr, skillReviewName, skillReviewOrder, skillEffects, skillType, skillGroup, skillParam, usableTimes, startDay, tableID, phaseID, effectiveCount, selectableTargetTypes, selectableTargetBuffTypes, IsAutoUseSkill, targetSelectType, selectableCount, selectableCountType, isBroadcast, actionActivedTip, isRecordShow, actionTip, actionResultTip, actionResultOtherTip, IfShowInTinyJudger, actionGiveupTip, skillCanChooseFrame, skillResultIcon, skillResultFrame, skillDeathIconOnSelfView, skillDeathIconOnOtherView, skillDeathIconOnWolfView, finalDeathReasonStr, skillTargetAnimName, skillSpine, skillSpineSound, skillSpineToPerformanceTime, skillPerformance, skillPerformanceNoGender, skillPerformanceParam, skillBeHitAnimName, skillBeHitSound, skillAudioPath, actionHintFlag, actionHint, actionMsg, actionMsgHideDelay, actionSparkle, skillSignRemoveType, actionMsgType, actionMsgIdentityType, actionMsgNoFly, actionMsgDelay, AVTactionMsgDelay, canChooseFrameCocos, skillResultFrameCocos, chosenIconCocos, skillResultIconCocos, skillResultIconParamCocos, buttonStrCocos, skillDeathIconOnSelfViewCocos, skillDeathIconOnOtherViewCocos, skillDeathIconOnWolfViewCocos, actionTipChooseCocos, actionTipChosenCocos, actionTipConfirmedCocos, actionTipCanceledCocos, boxSkillLevel, numInGame12, boxSkillIcon, boxSkillName, boxSkillReplayIcon, boxSkillReplayNameIcon);
	}
}
}
