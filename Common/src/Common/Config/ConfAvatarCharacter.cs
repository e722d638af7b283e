/*
 * Turns rows of the avatar character table into objects that hold one read-only field per column,
 * and offers static lookups over them. Create reads one row by column position and passes the
 * values to the full constructor. Every static member hands ConfigHelper the Conf table type,
 * confName and Create, so the helper can build an instance from each row it fetches. The field
 * list, the constructor parameters and the ordinals in Create all follow the same column order.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace Common.Config
{
public class ConfAvatarCharacter
{
	#region conf_Items标准SQLite元数据
	/// <summary>
	/// This field is public and not readonly. Every lookup reads it at call time, so a changed
	/// value changes the table that all of them query.
	/// </summary>
	public static string confName = "conf_AvatarCharacter";
	#endregion

	public readonly int sn; // A列-ID
	public readonly string dis_icon; // B列-角色图标
	public readonly string name; // C列-名字
	public readonly string bodyRes; // D列-角色身体资源路径
	public readonly string headRes; // E列-角色头部资源路径
	public readonly int[] clothList; // F列-最小镜头需要的服饰
	public readonly int[] clothList_game; // G列-游戏需要的服饰
	public readonly int sortWeight; // H列-排序权重
	public readonly string editor_name; // I列-策划看用
	public readonly string act_timeline; // J列-暂时没有
	public readonly string idel_clipname; // K列-暂时没有
	public readonly int[] act_id; // L列-暂时没有
	public readonly string act_effect; // M列-结合做权限预览
	public readonly int bgname; // N列-照片预制体用
	public readonly int new_days; // O列-是否显示这个标识
	public readonly long upload_time; // P列-上传时间
	public readonly int show_inshop; // Q列-是否在商店显示这个角色
	public readonly int show_hideUI; // R列-跳过UI时角色不播语音
	
	/// <summary>
	/// The property is expression-bodied, so each read calls GetArrayList again instead of storing
	/// a list in this class.
	/// </summary>
	public static List<ConfAvatarCharacter> array => ConfigHelper<ConfAvatarCharacter>.GetArrayList(EDataTableType.Conf, confName, Create);

	/// <summary>
	/// Every field keeps its default value: numbers are zero, and strings and arrays are null.
	/// </summary>
	public ConfAvatarCharacter()
	{
	}

	/// <summary>
	/// The readonly fields are set only here. For the array fields this fixes the reference but not
	/// the elements, which any holder of the object can still change.
	/// </summary>
	public ConfAvatarCharacter(int sn,string dis_icon,string name,string bodyRes,string headRes,int[] clothList,int[] clothList_game,int sortWeight,string editor_name,string act_timeline,string idel_clipname,int[] act_id,string act_effect,int bgname,int new_days,long upload_time,int show_inshop,int show_hideUI)
	{
		this.sn = sn;
		this.dis_icon = dis_icon;
		this.name = name;
		this.bodyRes = bodyRes;
		this.headRes = headRes;
		this.clothList = clothList;
		this.clothList_game = clothList_game;
		this.sortWeight = sortWeight;
		this.editor_name = editor_name;
		this.act_timeline = act_timeline;
		this.idel_clipname = idel_clipname;
		this.act_id = act_id;
		this.act_effect = act_effect;
		this.bgname = bgname;
		this.new_days = new_days;
		this.upload_time = upload_time;
		this.show_inshop = show_inshop;
		this.show_hideUI = show_hideUI;
	}

    public static bool GetConfig(int id, out ConfAvatarCharacter config)
    {
        return ConfigHelper<ConfAvatarCharacter>.GetConfig(EDataTableType.Conf, id, confName, Create, out config);
    }

    /// <summary>
    /// 获取不到返回Null
    /// </summary>
    public static ConfAvatarCharacter Get(int id)
    {
        return ConfigHelper<ConfAvatarCharacter>.Get(EDataTableType.Conf, id, confName, Create);
    }

    public static void ForEach(Action<ConfAvatarCharacter> action)
    {
        ConfigHelper<ConfAvatarCharacter>.ForEach(EDataTableType.Conf, action, confName, Create);
    }

    /// <summary>
    /// The two GetConfigByCondition overloads differ only in their out type. The compiler picks the
    /// list form or the single-row form from the variable passed.
    /// </summary>
    public static bool GetConfigByCondition(string condition, out List<ConfAvatarCharacter> res)
    {
        return ConfigHelper<ConfAvatarCharacter>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create, out res);
    }

    public static bool GetConfigByCondition(string condition, out ConfAvatarCharacter res)
    {
        return ConfigHelper<ConfAvatarCharacter>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create,
            out res);
    }
    /// <summary>
    /// Columns are read by zero-based position, so a column letter maps as A to 0, F to 5 and R to
    /// 17. Inserting a column in the table shifts every later ordinal here.
    /// </summary>
    public static ConfAvatarCharacter Create(SqliteDriver.DataTable reader)
    {
       int _sn = reader.GetInt32(0);
       string _dis_icon = reader.GetString(1);
       string _name = reader.GetString(2);
       string _bodyRes = reader.GetString(3);
       string _headRes = reader.GetString(4);
       // GetArrayData returns an object that is cast to int[]. If it returns another array type
       // the cast throws InvalidCastException, while null passes through as null.
       int[] _clothList = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 5, SqliteDriver.DataType.DT_INT);
       int[] _clothList_game = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 6, SqliteDriver.DataType.DT_INT);
       int _sortWeight = reader.GetInt32(7);
       string _editor_name = reader.GetString(8);
       string _act_timeline = reader.GetString(9);
       string _idel_clipname = reader.GetString(10);
       int[] _act_id = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 11, SqliteDriver.DataType.DT_INT);
       string _act_effect = reader.GetString(12);
       int _bgname = reader.GetInt32(13);
       int _new_days = reader.GetInt32(14);
       // upload_time is the only 64-bit column here and is read with GetInt64 at ordinal 15
       // (column P).
       long _upload_time = reader.GetInt64(15);
       int _show_inshop = reader.GetInt32(16);
       int _show_hideUI = reader.GetInt32(17);
       return new ConfAvatarCharacter( sn: _sn, dis_icon: _dis_icon, name: _name, bodyRes: _bodyRes, headRes: _headRes, clothList: _clothList, clothList_game: _clothList_game, sortWeight: _sortWeight, editor_name: _editor_name, act_timeline: _act_timeline, idel_clipname: _idel_clipname, act_id: _act_id, act_effect: _act_effect, bgname: _bgname, new_days: _new_days, upload_time: _upload_time, show_inshop: _show_inshop, show_hideUI: _show_hideUI);
    }
}
}
