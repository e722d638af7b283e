/*
 * Turns rows of the conf_TableBoardRoleMark table into read-only objects holding seven values: one
 * integer and six strings. The static accessors all hand the Lite table type, confName and Create
 * to ConfigHelper, and Create builds each object by reading columns 0 to 6 in order.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableBoardRoleMark
	{
		/// <summary>
		/// Read from column 0 with GetInt32; the remaining columns are all read with GetString.
		/// </summary>
		public readonly int sn ;
		/// <summary>
		/// The six image-name fields come from columns 1 to 6 in declaration order. Create passes
		/// each string through as read, without checking or changing it.
		/// </summary>
		public readonly string roleMarkImageName ;
		public readonly string gameCardMarkImageName ;
		public readonly string roleMarkImageNameCocos ;
		public readonly string gameCardImageNameCocos ;
		public readonly string gameCardRoleBgCocos ;
		public readonly string gameCardChooseBgCocos ;

		/// <summary>
		/// ConfigHelper is asked again on each read of this property; no list is held by this
		/// class.
		/// </summary>
		public static System.Collections.Generic.List<ConfTableBoardRoleMark> array {
			get { return ConfigHelper<ConfTableBoardRoleMark>.GetArrayList(SqliteDriver.EDataTableType.EDataTableType_Lite, confName, Create); }
		}

		/// <summary>
		/// Leaves sn at 0 and all six strings null, since only the other constructor assigns the
		/// readonly fields.
		/// </summary>
		public ConfTableBoardRoleMark ()
		{
		}

		public ConfTableBoardRoleMark (int sn
			,string roleMarkImageName
			,string gameCardMarkImageName
			,string roleMarkImageNameCocos
			,string gameCardImageNameCocos
			,string gameCardRoleBgCocos
			,string gameCardChooseBgCocos)
		{
			this.sn = sn;
			this.roleMarkImageName = roleMarkImageName;
			this.gameCardMarkImageName = gameCardMarkImageName;
			this.roleMarkImageNameCocos = roleMarkImageNameCocos;
			this.gameCardImageNameCocos = gameCardImageNameCocos;
			this.gameCardRoleBgCocos = gameCardRoleBgCocos;
			this.gameCardChooseBgCocos = gameCardChooseBgCocos;
		}

		/// <summary>
		/// Reports through its bool whether ConfigHelper produced a value for id, and returns that
		/// value through config. Get is the same lookup with a direct return.
		/// </summary>
		public static bool GetConfig (int id, out ConfTableBoardRoleMark config)
		{
			return ConfigHelper<ConfTableBoardRoleMark>.GetConfig(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create, out config);
		}
		public static ConfTableBoardRoleMark Get (int id)
		{
			return ConfigHelper<ConfTableBoardRoleMark>.Get(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create);
		}

		public static void ForEach (Action<ConfTableBoardRoleMark> action)
		{
			ConfigHelper<ConfTableBoardRoleMark>.ForEach(SqliteDriver.EDataTableType.EDataTableType_Lite, action, confName, Create);
		}

		/// <summary>
		/// Both overloads pass the condition text on as given. The list overload suits conditions
		/// that may match several rows.
		/// </summary>
		public static bool GetConfigByCondition (string condition, out System.Collections.Generic.List<ConfTableBoardRoleMark> res)
		{
			return ConfigHelper<ConfTableBoardRoleMark>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition (string condition, out ConfTableBoardRoleMark res)
		{
			return ConfigHelper<ConfTableBoardRoleMark>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		/// <summary>
		/// A swap of two string columns in the table would not fail here; it would quietly exchange
		/// the two image names. Only a change to column 0's type shows up, as a GetInt32 failure.
		/// </summary>
		public static ConfTableBoardRoleMark Create (SqliteDriver.DataTable reader)
		{
			var sn = reader.GetInt32(0);
			var roleMarkImageName = reader.GetString(1);
			var gameCardMarkImageName = reader.GetString(2);
			var roleMarkImageNameCocos = reader.GetString(3);
			var gameCardImageNameCocos = reader.GetString(4);
			var gameCardRoleBgCocos = reader.GetString(5);
			var gameCardChooseBgCocos = reader.GetString(6);
			return new ConfTableBoardRoleMark (sn
				,roleMarkImageName
				,gameCardMarkImageName
				,roleMarkImageNameCocos
				,gameCardImageNameCocos
				,gameCardRoleBgCocos
				,gameCardChooseBgCocos);
		}

		/// <summary>
		/// Public and not readonly, and read by every accessor at call time; a new value here
		/// redirects all of them.
		/// </summary>
		public static string confName = "conf_TableBoardRoleMark";
	}
}
