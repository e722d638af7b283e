/*
 * Turns rows of the conf_TableBotSpeechPool table into read-only objects of 35 columns. The row
 * starts with sn, des and gender in columns 0 to 2. Then come 16 pairs, each a string list
 * followed by an Int32 array whose field name ends in _time. The static accessors forward to
 * ConfigHelper with the Lite table type, confName and Create. Create decodes each pair with two
 * GetArrayData calls, one in StringList mode and one in Int32 mode.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableBotSpeechPool
	{
		/// <summary>
		/// sn is column 0 and gender column 2, both read with GetInt32; des at column 1 is read
		/// with GetString.
		/// </summary>
		public readonly int sn ;
		public readonly string des ;
		public readonly int gender ;
		/// <summary>
		/// Pair layout: the k-th pair (k from 0) has its string list at column 3+2k and its _time
		/// array at 4+2k. test_mic is pair 0, at columns 3 and 4.
		/// </summary>
		public readonly string[] test_mic ;
		public readonly int[] test_mic_time ;
		/// <summary>
		/// night1_knifed is pair 1, at columns 5 and 6. The night1_ groups that follow use columns
		/// 7 to 18.
		/// </summary>
		public readonly string[] night1_knifed ;
		public readonly int[] night1_knifed_time ;
		/// <summary>
		/// The three night1_safe lists are first, last and middle, in that order, at columns 7, 9
		/// and 11; their _time arrays sit at 8, 10 and 12.
		/// </summary>
		public readonly string[] night1_safe_first ;
		public readonly int[] night1_safe_first_time ;
		public readonly string[] night1_safe_last ;
		public readonly int[] night1_safe_last_time ;
		public readonly string[] night1_safe_middle ;
		public readonly int[] night1_safe_middle_time ;
		/// <summary>
		/// The night1_not_safe lists follow the same first, last, middle order at columns 13, 15
		/// and 17, with _time at 14, 16 and 18.
		/// </summary>
		public readonly string[] night1_not_safe_first ;
		public readonly int[] night1_not_safe_first_time ;
		public readonly string[] night1_not_safe_last ;
		public readonly int[] night1_not_safe_last_time ;
		public readonly string[] night1_not_safe_middle ;
		public readonly int[] night1_not_safe_middle_time ;
		/// <summary>
		/// The night_ groups repeat the night1_ pattern one block later: night_safe at columns 19,
		/// 21, 23 and night_not_safe at 25, 27, 29, each with _time one column after.
		/// </summary>
		public readonly string[] night_safe_first ;
		public readonly int[] night_safe_first_time ;
		public readonly string[] night_safe_last ;
		public readonly int[] night_safe_last_time ;
		public readonly string[] night_safe_middle ;
		public readonly int[] night_safe_middle_time ;
		public readonly string[] night_not_safe_first ;
		public readonly int[] night_not_safe_first_time ;
		public readonly string[] night_not_safe_last ;
		public readonly int[] night_not_safe_last_time ;
		public readonly string[] night_not_safe_middle ;
		public readonly int[] night_not_safe_middle_time ;
		/// <summary>
		/// last_day is pair 14: 3+2*14=31 for the text and 32 for last_day_time.
		/// </summary>
		public readonly string[] last_day ;
		public readonly int[] last_day_time ;
		/// <summary>
		/// day_voted is the last pair, 15, at columns 33 and 34, which ends the row.
		/// </summary>
		public readonly string[] day_voted ;
		public readonly int[] day_voted_time ;

		/// <summary>
		/// ConfigHelper is called on each access to produce the list.
		/// </summary>
		public static System.Collections.Generic.List<ConfTableBotSpeechPool> array {
			get { return ConfigHelper<ConfTableBotSpeechPool>.GetArrayList(SqliteDriver.EDataTableType.EDataTableType_Lite, confName, Create); }
		}

		/// <summary>
		/// Leaves sn and gender at 0 and des plus all 32 arrays null.
		/// </summary>
		public ConfTableBotSpeechPool ()
		{
		}

		/// <summary>
		/// Each argument is assigned to the field of the same name, arrays by reference. The
		/// constructor does not check that a string list and its _time array have the same length.
		/// </summary>
		public ConfTableBotSpeechPool (int sn
			,string des
			,int gender
			,string[] test_mic
			,int[] test_mic_time
			,string[] night1_knifed
			,int[] night1_knifed_time
			,string[] night1_safe_first
			,int[] night1_safe_first_time
			,string[] night1_safe_last
			,int[] night1_safe_last_time
			,string[] night1_safe_middle
			,int[] night1_safe_middle_time
			,string[] night1_not_safe_first
			,int[] night1_not_safe_first_time
			,string[] night1_not_safe_last
			,int[] night1_not_safe_last_time
			,string[] night1_not_safe_middle
			,int[] night1_not_safe_middle_time
			,string[] night_safe_first
			,int[] night_safe_first_time
			,string[] night_safe_last
			,int[] night_safe_last_time
			,string[] night_safe_middle
			,int[] night_safe_middle_time
			,string[] night_not_safe_first
			,int[] night_not_safe_first_time
			,string[] night_not_safe_last
			,int[] night_not_safe_last_time
			,string[] night_not_safe_middle
			,int[] night_not_safe_middle_time
			,string[] last_day
			,int[] last_day_time
			,string[] day_voted
			,int[] day_voted_time)
		{
			this.sn = sn;
			this.des = des;
			this.gender = gender;
			this.test_mic = test_mic;
			this.test_mic_time = test_mic_time;
			this.night1_knifed = night1_knifed;
			this.night1_knifed_time = night1_knifed_time;
			this.night1_safe_first = night1_safe_first;
			this.night1_safe_first_time = night1_safe_first_time;
			this.night1_safe_last = night1_safe_last;
			this.night1_safe_last_time = night1_safe_last_time;
			this.night1_safe_middle = night1_safe_middle;
			this.night1_safe_middle_time = night1_safe_middle_time;
			this.night1_not_safe_first = night1_not_safe_first;
			this.night1_not_safe_first_time = night1_not_safe_first_time;
			this.night1_not_safe_last = night1_not_safe_last;
			this.night1_not_safe_last_time = night1_not_safe_last_time;
			this.night1_not_safe_middle = night1_not_safe_middle;
			this.night1_not_safe_middle_time = night1_not_safe_middle_time;
			this.night_safe_first = night_safe_first;
			this.night_safe_first_time = night_safe_first_time;
			this.night_safe_last = night_safe_last;
			this.night_safe_last_time = night_safe_last_time;
			this.night_safe_middle = night_safe_middle;
			this.night_safe_middle_time = night_safe_middle_time;
			this.night_not_safe_first = night_not_safe_first;
			this.night_not_safe_first_time = night_not_safe_first_time;
			this.night_not_safe_last = night_not_safe_last;
			this.night_not_safe_last_time = night_not_safe_last_time;
			this.night_not_safe_middle = night_not_safe_middle;
			this.night_not_safe_middle_time = night_not_safe_middle_time;
			this.last_day = last_day;
			this.last_day_time = last_day_time;
			this.day_voted = day_voted;
			this.day_voted_time = day_voted_time;
		}

		/// <summary>
		/// Returns ConfigHelper's success flag and puts the object in config; Get below returns the
		/// object with no flag.
		/// </summary>
		public static bool GetConfig (int id, out ConfTableBotSpeechPool config)
		{
			return ConfigHelper<ConfTableBotSpeechPool>.GetConfig(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create, out config);
		}
		public static ConfTableBotSpeechPool Get (int id)
		{
			return ConfigHelper<ConfTableBotSpeechPool>.Get(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create);
		}

		public static void ForEach (Action<ConfTableBotSpeechPool> action)
		{
			ConfigHelper<ConfTableBotSpeechPool>.ForEach(SqliteDriver.EDataTableType.EDataTableType_Lite, action, confName, Create);
		}

		/// <summary>
		/// The condition text goes straight to ConfigHelper. Use this overload when several rows
		/// may match and the next one when a single object is wanted.
		/// </summary>
		public static bool GetConfigByCondition (string condition, out System.Collections.Generic.List<ConfTableBotSpeechPool> res)
		{
			return ConfigHelper<ConfTableBotSpeechPool>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition (string condition, out ConfTableBotSpeechPool res)
		{
			return ConfigHelper<ConfTableBotSpeechPool>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		/// <summary>
		/// All 35 positions are fixed in the calls below. Adding or removing one column shifts
		/// every later pair, so text lists would land in _time fields and the casts would then
		/// throw.
		/// </summary>
		public static ConfTableBotSpeechPool Create (SqliteDriver.DataTable reader)
		{
			var sn = reader.GetInt32(0);
			var des = reader.GetString(1);
			var gender = reader.GetInt32(2);
			// StringList mode is expected to yield something castable to string[]. If the cell
			// yields another type, the cast throws InvalidCastException; a null stays null.
			var test_mic = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 3, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			// The _time arrays use Int32 mode and the Int32[] cast, exactly as for the other
			// integer arrays in these config types.
			var test_mic_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 4, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			// Column numbering continues strictly in pairs, text then time, with no integer column
			// in between.
			var night1_knifed = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 5, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night1_knifed_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 6, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var night1_safe_first = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 7, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night1_safe_first_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 8, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var night1_safe_last = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 9, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night1_safe_last_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 10, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var night1_safe_middle = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 11, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night1_safe_middle_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 12, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var night1_not_safe_first = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 13, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night1_not_safe_first_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 14, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var night1_not_safe_last = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 15, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night1_not_safe_last_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 16, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var night1_not_safe_middle = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 17, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night1_not_safe_middle_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 18, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			// Column 19 starts the night_ block, directly after night1_not_safe_middle_time at 18.
			var night_safe_first = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 19, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night_safe_first_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 20, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var night_safe_last = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 21, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night_safe_last_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 22, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var night_safe_middle = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 23, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night_safe_middle_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 24, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var night_not_safe_first = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 25, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night_not_safe_first_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 26, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var night_not_safe_last = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 27, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night_not_safe_last_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 28, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			var night_not_safe_middle = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 29, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var night_not_safe_middle_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 30, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			// last_day and last_day_time are read from columns 31 and 32.
			var last_day = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 31, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var last_day_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 32, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			// Columns 33 and 34 are the last ones read; a table with fewer columns fails here or
			// earlier.
			var day_voted = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 33, (int)SqliteDriver.SqliteUtil.ResolveArrayType.StringList);
			var day_voted_time = (System.Int32[])SqliteDriver.SqliteUtil.GetArrayData(reader, 34, (int)SqliteDriver.SqliteUtil.ResolveArrayType.Int32);
			// The argument order must match the constructor's parameter list exactly. Most
			// adjacent arguments share a type, so a swap between two text lists or two _time
			// arrays would compile without error.
			return new ConfTableBotSpeechPool (sn
				,des
				,gender
				,test_mic
				,test_mic_time
				,night1_knifed
				,night1_knifed_time
				,night1_safe_first
				,night1_safe_first_time
				,night1_safe_last
				,night1_safe_last_time
				,night1_safe_middle
				,night1_safe_middle_time
				,night1_not_safe_first
				,night1_not_safe_first_time
				,night1_not_safe_last
				,night1_not_safe_last_time
				,night1_not_safe_middle
				,night1_not_safe_middle_time
				,night_safe_first
				,night_safe_first_time
				,night_safe_last
				,night_safe_last_time
				,night_safe_middle
				,night_safe_middle_time
				,night_not_safe_first
				,night_not_safe_first_time
				,night_not_safe_last
				,night_not_safe_last_time
				,night_not_safe_middle
				,night_not_safe_middle_time
				,last_day
				,last_day_time
				,day_voted
				,day_voted_time);
		}

		/// <summary>
		/// Every accessor reads this field when called, so a new value redirects all lookups.
		/// </summary>
		public static string confName = "conf_TableBotSpeechPool";
	}
}
