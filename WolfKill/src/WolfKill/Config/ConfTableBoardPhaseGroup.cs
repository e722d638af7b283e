/*
 * Turns rows of the conf_TableBoardPhaseGroup table into read-only objects and offers static
 * lookups over them. Every static accessor passes the Lite table type, confName and the Create
 * factory to ConfigHelper, so Create alone decides how a row becomes an object. Create reads
 * columns strictly by position, from column 0 (an integer) through column 6 (the last integer
 * array).
 */
using System;
using System.Data;
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableBoardPhaseGroup
	{
		/// <summary>
		/// Filled from column 0 by Create.
		/// </summary>
		public readonly int sn ;
		public readonly string des ;
		/// <summary>
		/// params1 through params5 come from columns 2 to 6, each decoded as an Int32 array. The
		/// constructor stores the array reference it is given, so readonly keeps the field fixed
		/// but not the array's elements.
		/// </summary>
		public readonly int[] params1 ;
		public readonly int[] params2 ;
		public readonly int[] params3 ;
		public readonly int[] params4 ;
		public readonly int[] params5 ;

		/// <summary>
		/// The getter calls ConfigHelper on every access and returns whatever list it gets back.
		/// </summary>
		public static System.Collections.Generic.List<ConfTableBoardPhaseGroup> array {
			get { return ConfigHelper<ConfTableBoardPhaseGroup>.GetArrayList(SqliteDriver.EDataTableType.EDataTableType_Lite, confName, Create); }
		}

		/// <summary>
		/// Leaves every field at its default: 0 for sn, and null for des and all five arrays.
		/// </summary>
		public ConfTableBoardPhaseGroup ()
		{
		}

		public ConfTableBoardPhaseGroup (int sn
			,string des
			,int[] params1
			,int[] params2
			,int[] params3
			,int[] params4
			,int[] params5)
		{
			this.sn = sn;
			this.des = des;
			this.params1 = params1;
			this.params2 = params2;
			this.params3 = params3;
			this.params4 = params4;
			this.params5 = params5;
		}

		/// <summary>
		/// Returns ConfigHelper's bool and sets the object through the out parameter. Get below
		/// takes the same id and returns the object directly.
		/// </summary>
		public static bool GetConfig (int id, out ConfTableBoardPhaseGroup config)
		{
			return ConfigHelper<ConfTableBoardPhaseGroup>.GetConfig(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create, out config);
		}
		public static ConfTableBoardPhaseGroup Get (int id)
		{
			return ConfigHelper<ConfTableBoardPhaseGroup>.Get(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create);
		}

		public static void ForEach (Action<ConfTableBoardPhaseGroup> action)
		{
			ConfigHelper<ConfTableBoardPhaseGroup>.ForEach(SqliteDriver.EDataTableType.EDataTableType_Lite, action, confName, Create);
		}

		/// <summary>
		/// The condition string goes to ConfigHelper unchanged. The type of the caller's out
		/// variable picks the overload: this one yields a list, the next one a single object.
		/// </summary>
		public static bool GetConfigByCondition (string condition, out System.Collections.Generic.List<ConfTableBoardPhaseGroup> res)
		{
			return ConfigHelper<ConfTableBoardPhaseGroup>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition (string condition, out ConfTableBoardPhaseGroup res)
		{
			return ConfigHelper<ConfTableBoardPhaseGroup>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		/// <summary>
		/// Column positions are hard-coded, so a table whose columns are not in the order sn, des,
		/// params1..params5 yields wrong fields or fails in GetInt32 or the cast. A null from
		/// GetArrayData passes through the cast as null; any other object that is not an Int32[]
		/// throws InvalidCastException.
		/// </summary>
		public static ConfTableBoardPhaseGroup Create (SqliteDriver.DataTable reader)
		{
			var sn = reader.GetInt32(0);
			var des = reader.GetString(1);
			var params1 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 2, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var params2 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 3, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var params3 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 4, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var params4 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 5, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var params5 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 6, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			return new ConfTableBoardPhaseGroup (sn
				,des
				,params1
				,params2
				,params3
				,params4
				,params5);
		}

		/// <summary>
		/// Every accessor reads this static field when it is called, so assigning a new value sends
		/// all later lookups to that table name.
		/// </summary>
		public static string confName = "conf_TableBoardPhaseGroup";
	}
}
