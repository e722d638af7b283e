/*
 * Turns rows of the conf_TableBoardRoleRandom table into read-only objects spread over 20 columns.
 * The row starts with sn, des, Type, the DropType_0 array and RandomType in columns 0 to 4. Five
 * groups follow, each holding an integer array (content_k), DropRate_k and Count_k. The static
 * accessors hand the Lite table type, confName and Create to ConfigHelper, which uses Create for
 * each row it turns into an object.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableBoardRoleRandom
	{
		public readonly int sn ;
		public readonly string des ;
		/// <summary>
		/// Type is column 2 and RandomType column 4, read with GetInt32; DropType_0 between them at
		/// column 3 is an Int32 array.
		/// </summary>
		public readonly int Type ;
		public readonly int[] DropType_0 ;
		public readonly int RandomType ;
		/// <summary>
		/// Each numbered group k occupies three consecutive columns: content_k at 5+3(k-1),
		/// DropRate_k at 6+3(k-1), Count_k at 7+3(k-1). For k=1 that gives columns 5, 6 and 7.
		/// </summary>
		public readonly int[] content_1 ;
		public readonly int DropRate_1 ;
		public readonly int Count_1 ;
		public readonly int[] content_2 ;
		public readonly int DropRate_2 ;
		public readonly int Count_2 ;
		public readonly int[] content_3 ;
		public readonly int DropRate_3 ;
		public readonly int Count_3 ;
		public readonly int[] content_4 ;
		public readonly int DropRate_4 ;
		public readonly int Count_4 ;
		/// <summary>
		/// Group 5 ends the row: content_5 at 17, DropRate_5 at 18, Count_5 at 19.
		/// </summary>
		public readonly int[] content_5 ;
		public readonly int DropRate_5 ;
		public readonly int Count_5 ;

		/// <summary>
		/// Fetched anew from ConfigHelper each time the getter runs.
		/// </summary>
		public static System.Collections.Generic.List<ConfTableBoardRoleRandom> array {
			get { return ConfigHelper<ConfTableBoardRoleRandom>.GetArrayList(SqliteDriver.EDataTableType.EDataTableType_Lite, confName, Create); }
		}

		/// <summary>
		/// All integers stay 0 and the string and six arrays stay null, because no readonly field
		/// is assigned here.
		/// </summary>
		public ConfTableBoardRoleRandom ()
		{
		}

		/// <summary>
		/// The parameters are stored as passed, arrays by reference. Nothing here relates
		/// DropRate_k or Count_k to the length of content_k.
		/// </summary>
		public ConfTableBoardRoleRandom (int sn
			,string des
			,int Type
			,int[] DropType_0
			,int RandomType
			,int[] content_1
			,int DropRate_1
			,int Count_1
			,int[] content_2
			,int DropRate_2
			,int Count_2
			,int[] content_3
			,int DropRate_3
			,int Count_3
			,int[] content_4
			,int DropRate_4
			,int Count_4
			,int[] content_5
			,int DropRate_5
			,int Count_5)
		{
			this.sn = sn;
			this.des = des;
			this.Type = Type;
			this.DropType_0 = DropType_0;
			this.RandomType = RandomType;
			this.content_1 = content_1;
			this.DropRate_1 = DropRate_1;
			this.Count_1 = Count_1;
			this.content_2 = content_2;
			this.DropRate_2 = DropRate_2;
			this.Count_2 = Count_2;
			this.content_3 = content_3;
			this.DropRate_3 = DropRate_3;
			this.Count_3 = Count_3;
			this.content_4 = content_4;
			this.DropRate_4 = DropRate_4;
			this.Count_4 = Count_4;
			this.content_5 = content_5;
			this.DropRate_5 = DropRate_5;
			this.Count_5 = Count_5;
		}

		/// <summary>
		/// Sets config via out and returns ConfigHelper's bool; Get gives back the object without
		/// the flag.
		/// </summary>
		public static bool GetConfig (int id, out ConfTableBoardRoleRandom config)
		{
			return ConfigHelper<ConfTableBoardRoleRandom>.GetConfig(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create, out config);
		}
		public static ConfTableBoardRoleRandom Get (int id)
		{
			return ConfigHelper<ConfTableBoardRoleRandom>.Get(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create);
		}

		public static void ForEach (Action<ConfTableBoardRoleRandom> action)
		{
			ConfigHelper<ConfTableBoardRoleRandom>.ForEach(SqliteDriver.EDataTableType.EDataTableType_Lite, action, confName, Create);
		}

		/// <summary>
		/// The condition is forwarded verbatim; choose this overload to receive a list, or the next
		/// one for one object.
		/// </summary>
		public static bool GetConfigByCondition (string condition, out System.Collections.Generic.List<ConfTableBoardRoleRandom> res)
		{
			return ConfigHelper<ConfTableBoardRoleRandom>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition (string condition, out ConfTableBoardRoleRandom res)
		{
			return ConfigHelper<ConfTableBoardRoleRandom>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		/// <summary>
		/// Positions are fixed in code. Example for group 4: 5+3*3=14 gives content_4, then
		/// DropRate_4 at 15 and Count_4 at 16, which matches the calls below. Inserting a column
		/// anywhere shifts every later group and breaks the mapping.
		/// </summary>
		public static ConfTableBoardRoleRandom Create (SqliteDriver.DataTable reader)
		{
			var sn = reader.GetInt32(0);
			var des = reader.GetString(1);
			var Type = reader.GetInt32(2);
			// The cast turns a null from GetArrayData into a null array; a non-null result of
			// another type throws InvalidCastException.
			var DropType_0 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 3, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var RandomType = reader.GetInt32(4);
			var content_1 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 5, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var DropRate_1 = reader.GetInt32(6);
			var Count_1 = reader.GetInt32(7);
			var content_2 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 8, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var DropRate_2 = reader.GetInt32(9);
			var Count_2 = reader.GetInt32(10);
			var content_3 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 11, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var DropRate_3 = reader.GetInt32(12);
			var Count_3 = reader.GetInt32(13);
			var content_4 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 14, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var DropRate_4 = reader.GetInt32(15);
			var Count_4 = reader.GetInt32(16);
			var content_5 = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 17, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var DropRate_5 = reader.GetInt32(18);
			var Count_5 = reader.GetInt32(19);
			return new ConfTableBoardRoleRandom (sn
				,des
				,Type
				,DropType_0
				,RandomType
				,content_1
				,DropRate_1
				,Count_1
				,content_2
				,DropRate_2
				,Count_2
				,content_3
				,DropRate_3
				,Count_3
				,content_4
				,DropRate_4
				,Count_4
				,content_5
				,DropRate_5
				,Count_5);
		}

		/// <summary>
		/// Each accessor reads this field at call time, so changing it changes the table every
		/// lookup targets.
		/// </summary>
		public static string confName = "conf_TableBoardRoleRandom";
	}
}
