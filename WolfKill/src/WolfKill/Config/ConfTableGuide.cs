/*
 * Maps each row of the conf_TableGuide data table to a read-only ConfTableGuide object and offers
 * static lookups over that table. Every static accessor passes ConfigHelper<ConfTableGuide> three
 * things: EDataTableType.AssetBundle, the current confName and Create as the row factory. All of
 * them therefore see rows built the same way, and Create is the one place that knows the column
 * layout.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableGuide
	{
		public readonly int sn;
		public readonly int tipsTypeId;
		public readonly int targetId;
		public readonly int targetType;
		public readonly int priority;
		public readonly int textId;
		public readonly int showText;
		/// <summary>
		/// One of two array fields: showEffect comes from column 7 and validBoardMode from column
		/// 15, both decoded as int arrays instead of being read with GetInt32.
		/// </summary>
		public readonly int[] showEffect;
		public readonly int skillId;
		public readonly string audioName;
		/// <summary>
		/// The only float field, read with GetFloat from column 10; every other scalar here is an
		/// int except audioName.
		/// </summary>
		public readonly float audioTime;
		public readonly int showLimit;
		public readonly int showTime;
		public readonly int delayTime;
		public readonly int param;
		public readonly int[] validBoardMode;

		/// <summary>
		/// Expression-bodied, so each read calls GetArrayList again; no list is held in this class.
		/// </summary>
		public static List<ConfTableGuide> array => ConfigHelper<ConfTableGuide>.GetArrayList(EDataTableType.AssetBundle, confName, Create);

		public ConfTableGuide() { }
		public ConfTableGuide(int sn, int tipsTypeId, int targetId, int targetType, int priority, int textId, int showText, int[] showEffect, int skillId, string audioName, float audioTime, int showLimit, int showTime, int delayTime, int param, int[] validBoardMode)
		{
            this.sn = sn;
            this.tipsTypeId = tipsTypeId;
            this.targetId = targetId;
            this.targetType = targetType;
            this.priority = priority;
            this.textId = textId;
            this.showText = showText;
            this.showEffect = showEffect;
            this.skillId = skillId;
            this.audioName = audioName;
            this.audioTime = audioTime;
            this.showLimit = showLimit;
            this.showTime = showTime;
            this.delayTime = delayTime;
            this.param = param;
            this.validBoardMode = validBoardMode;
		}

		/// <summary>
		/// Not readonly, and every accessor reads it at call time, so assigning a new name
		/// redirects all later lookups for this type.
		/// </summary>
		public static string confName = "conf_TableGuide";

		public static bool GetConfig(int id, out ConfTableGuide config) => ConfigHelper<ConfTableGuide>.GetConfig(EDataTableType.AssetBundle, id, confName, Create, out config);

		public static ConfTableGuide Get(int id) => ConfigHelper<ConfTableGuide>.Get(EDataTableType.AssetBundle, id, confName, Create);
		
		public static void ForEach(System.Action<ConfTableGuide> action) => ConfigHelper<ConfTableGuide>.ForEach(EDataTableType.AssetBundle, action, confName, Create);

		public static bool GetConfigByCondition(string condition, out List<ConfTableGuide> res) => ConfigHelper<ConfTableGuide>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		public static bool GetConfigByCondition(string condition, out ConfTableGuide res) => ConfigHelper<ConfTableGuide>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		/// <summary>
		/// Reads columns by fixed position 0 to 15, in the same order as the constructor
		/// parameters, so the table's column order must match; adding or moving a column means
		/// updating these indexes.
		/// </summary>
		public static ConfTableGuide Create(DataTable reader)
		{
            int sn_ = reader.GetInt32(0);
            int tipsTypeId_ = reader.GetInt32(1);
            int targetId_ = reader.GetInt32(2);
            int targetType_ = reader.GetInt32(3);
            int priority_ = reader.GetInt32(4);
            int textId_ = reader.GetInt32(5);
            int showText_ = reader.GetInt32(6);
            // The explicit cast throws InvalidCastException if GetArrayData returns anything other
            // than an int[]; a null result stays null.
            int[] showEffect_ = (int[])SqliteUtil.GetArrayData(reader, 7, EArrayType.INT);
            int skillId_ = reader.GetInt32(8);
            string audioName_ = reader.GetString(9);
            float audioTime_ = reader.GetFloat(10);
            int showLimit_ = reader.GetInt32(11);
            int showTime_ = reader.GetInt32(12);
            int delayTime_ = reader.GetInt32(13);
            int param_ = reader.GetInt32(14);
            int[] validBoardMode_ = (int[])SqliteUtil.GetArrayData(reader, 15, EArrayType.INT);
            return new ConfTableGuide(sn_, tipsTypeId_, targetId_, targetType_, priority_, textId_, showText_, showEffect_, skillId_, audioName_, audioTime_, showLimit_, showTime_, delayTime_, param_, validBoardMode_);
		}
	}
}
