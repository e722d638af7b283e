/*
 * Turns rows of the conf_TableBotAction table into read-only objects of nine values. Columns 0 to
 * 4 are read as des (a string) plus four integers; columns 5 to 8 are four Int32 arrays in the
 * order node_1, weight_1, node_2, weight_2. All static accessors forward to ConfigHelper with the
 * Lite table type, confName and Create.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableBotAction
	{
		public readonly int sn ;
		public readonly string des ;
		/// <summary>
		/// gameType, speech_id and strategy come from columns 2, 3 and 4 by GetInt32.
		/// </summary>
		public readonly int gameType ;
		public readonly int speech_id ;
		public readonly int strategy ;
		/// <summary>
		/// node_1 and weight_1 are columns 5 and 6; node_2 and weight_2 are columns 7 and 8. Each
		/// node array is directly followed by its weight array.
		/// </summary>
		public readonly int[] node_1 ;
		public readonly int[] weight_1 ;
		public readonly int[] node_2 ;
		public readonly int[] weight_2 ;

		/// <summary>
		/// Calls ConfigHelper every time it is read.
		/// </summary>
		public static System.Collections.Generic.List<ConfTableBotAction> array {
			get { return ConfigHelper<ConfTableBotAction>.GetArrayList(SqliteDriver.EDataTableType.EDataTableType_Lite, confName, Create); }
		}

		/// <summary>
		/// Produces an object whose integers are 0 and whose string and arrays are null.
		/// </summary>
		public ConfTableBotAction ()
		{
		}

		public ConfTableBotAction (int sn
			,string des
			,int gameType
			,int speech_id
			,int strategy
			,int[] node_1
			,int[] weight_1
			,int[] node_2
			,int[] weight_2)
		{
			this.sn = sn;
			this.des = des;
			this.gameType = gameType;
			this.speech_id = speech_id;
			this.strategy = strategy;
			this.node_1 = node_1;
			this.weight_1 = weight_1;
			this.node_2 = node_2;
			this.weight_2 = weight_2;
		}

		/// <summary>
		/// The bool comes from ConfigHelper and the object arrives through config; Get returns the
		/// object alone.
		/// </summary>
		public static bool GetConfig (int id, out ConfTableBotAction config)
		{
			return ConfigHelper<ConfTableBotAction>.GetConfig(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create, out config);
		}
		public static ConfTableBotAction Get (int id)
		{
			return ConfigHelper<ConfTableBotAction>.Get(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create);
		}

		public static void ForEach (Action<ConfTableBotAction> action)
		{
			ConfigHelper<ConfTableBotAction>.ForEach(SqliteDriver.EDataTableType.EDataTableType_Lite, action, confName, Create);
		}

		/// <summary>
		/// Passes the condition string through untouched; the out type picks a list or a single
		/// object.
		/// </summary>
		public static bool GetConfigByCondition (string condition, out System.Collections.Generic.List<ConfTableBotAction> res)
		{
			return ConfigHelper<ConfTableBotAction>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition (string condition, out ConfTableBotAction res)
		{
			return ConfigHelper<ConfTableBotAction>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		/// <summary>
		/// Create stores the four decoded arrays as they are and does not compare their lengths.
		/// Reordering the table's columns would misassign fields, or make GetInt32 or the Int32[]
		/// cast fail.
		/// </summary>
		public static ConfTableBotAction Create (SqliteDriver.DataTable reader)
		{
			var sn = reader.GetInt32(0);
			var des = reader.GetString(1);
			var gameType = reader.GetInt32(2);
			var speech_id = reader.GetInt32(3);
			var strategy = reader.GetInt32(4);
			var node_1 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 5, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var weight_1 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 6, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var node_2 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 7, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var weight_2 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 8, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			return new ConfTableBotAction (sn
				,des
				,gameType
				,speech_id
				,strategy
				,node_1
				,weight_1
				,node_2
				,weight_2);
		}

		/// <summary>
		/// Read by each accessor on every call; assigning it retargets all of them.
		/// </summary>
		public static string confName = "conf_TableBotAction";
	}
}
