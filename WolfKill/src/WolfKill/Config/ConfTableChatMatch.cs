/*
 * Turns rows of the conf_TableChatMatch table into read-only objects: an integer, a keyWord string
 * and two Int32 arrays from columns 0 to 3. The static accessors hand the Lite table type,
 * confName and Create to ConfigHelper, and Create defines the column mapping.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableChatMatch
	{
		public readonly int sn ;
		/// <summary>
		/// Read from column 1 with GetString. Nothing here checks or normalises it.
		/// </summary>
		public readonly string keyWord ;
		/// <summary>
		/// triggerSkillResponse is column 2 and keyWordReplyingTXT column 3; Create decodes both as
		/// Int32 arrays and stores them by reference.
		/// </summary>
		public readonly int[] triggerSkillResponse ;
		public readonly int[] keyWordReplyingTXT ;

		/// <summary>
		/// Each read of the property goes back to ConfigHelper.
		/// </summary>
		public static System.Collections.Generic.List<ConfTableChatMatch> array {
			get { return ConfigHelper<ConfTableChatMatch>.GetArrayList(SqliteDriver.EDataTableType.EDataTableType_Lite, confName, Create); }
		}

		/// <summary>
		/// Fields stay at their defaults: 0 and three nulls.
		/// </summary>
		public ConfTableChatMatch ()
		{
		}

		public ConfTableChatMatch (int sn
			,string keyWord
			,int[] triggerSkillResponse
			,int[] keyWordReplyingTXT)
		{
			this.sn = sn;
			this.keyWord = keyWord;
			this.triggerSkillResponse = triggerSkillResponse;
			this.keyWordReplyingTXT = keyWordReplyingTXT;
		}

		/// <summary>
		/// The out parameter carries the object and the return value ConfigHelper's result; Get
		/// returns only the object.
		/// </summary>
		public static bool GetConfig (int id, out ConfTableChatMatch config)
		{
			return ConfigHelper<ConfTableChatMatch>.GetConfig(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create, out config);
		}
		public static ConfTableChatMatch Get (int id)
		{
			return ConfigHelper<ConfTableChatMatch>.Get(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create);
		}

		public static void ForEach (Action<ConfTableChatMatch> action)
		{
			ConfigHelper<ConfTableChatMatch>.ForEach(SqliteDriver.EDataTableType.EDataTableType_Lite, action, confName, Create);
		}

		/// <summary>
		/// The condition string is handed on unchanged; the out variable's type selects the list or
		/// single-object overload.
		/// </summary>
		public static bool GetConfigByCondition (string condition, out System.Collections.Generic.List<ConfTableChatMatch> res)
		{
			return ConfigHelper<ConfTableChatMatch>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition (string condition, out ConfTableChatMatch res)
		{
			return ConfigHelper<ConfTableChatMatch>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		/// <summary>
		/// Columns are read by position, so a table laid out other than sn, keyWord, then the two
		/// arrays gives wrong fields or a cast failure.
		/// </summary>
		public static ConfTableChatMatch Create (SqliteDriver.DataTable reader)
		{
			var sn = reader.GetInt32(0);
			var keyWord = reader.GetString(1);
			var triggerSkillResponse = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 2, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var keyWordReplyingTXT = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 3, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			return new ConfTableChatMatch (sn
				,keyWord
				,triggerSkillResponse
				,keyWordReplyingTXT);
		}

		/// <summary>
		/// Public and mutable, and read by each accessor at call time.
		/// </summary>
		public static string confName = "conf_TableChatMatch";
	}
}
