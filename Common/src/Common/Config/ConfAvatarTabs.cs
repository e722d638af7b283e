/*
 * Maps rows of the avatar tabs table into objects. Each row has fifteen columns: per-gender icons,
 * ordering and gender values, two int lists and a camera position. Create reads each column by
 * position, and the static lookups pass ConfigHelper the Conf table type, confName and Create.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace Common.Config
{
public class ConfAvatarTabs
{
	#region conf_Items标准SQLite元数据
	/// <summary>
	/// This value is read on every lookup call and is not readonly, so reassigning it changes the
	/// table that every lookup in this class queries.
	/// </summary>
	public static string confName = "conf_AvatarTabs";
	#endregion

	public readonly int sn; // A列-ID
	public readonly string editor_name; // B列-编辑器显示
	/// <summary>
	/// The icons come as four strings: an unselected and a selected icon for each of two genders.
	/// This class does not choose between them.
	/// </summary>
	public readonly string dis_icon_woman; // C列-未选中icon
	public readonly string open_icon_woman; // D列-选中icon
	public readonly string dis_icon_man; // E列-未选中icon
	public readonly string open_icon_man; // F列-选中icon
	public readonly int tab_type; // G列-打开页类型
	public readonly int tab_order; // H列-页签排序
	public readonly int tab_gender; // I列-当前页签的性别
	public readonly int show; // J列-当前页签是否显示
	public readonly int change_type; // K列-页签类型
	public readonly int[] cloth_list; // L列-当前页签显示的配饰列表
	public readonly int[] defaultId; // M列-该分类下默认配饰
	public readonly int color_show; // N列-是否需要变色（1需要， 0不需要）
	/// <summary>
	/// This field has no column comment. Create reads it at ordinal 14, which is column O, as an
	/// int array.
	/// </summary>
	public readonly int[] cameraPos;
	
	/// <summary>
	/// Each read calls GetArrayList again.
	/// </summary>
	public static List<ConfAvatarTabs> array => ConfigHelper<ConfAvatarTabs>.GetArrayList(EDataTableType.Conf, confName, Create);

	/// <summary>
	/// Every field is left at its default, so cloth_list, defaultId and cameraPos are null in such
	/// an instance.
	/// </summary>
	public ConfAvatarTabs()
	{
	}

	public ConfAvatarTabs(int sn,string editor_name,string dis_icon_woman,string open_icon_woman,string dis_icon_man,string open_icon_man,int tab_type,int tab_order,int tab_gender,int show,int change_type,int[] cloth_list,int[] defaultId,int color_show,int[] cameraPos)
	{
		this.sn = sn;
		this.editor_name = editor_name;
		this.dis_icon_woman = dis_icon_woman;
		this.open_icon_woman = open_icon_woman;
		this.dis_icon_man = dis_icon_man;
		this.open_icon_man = open_icon_man;
		this.tab_type = tab_type;
		this.tab_order = tab_order;
		this.tab_gender = tab_gender;
		this.show = show;
		this.change_type = change_type;
		this.cloth_list = cloth_list;
		this.defaultId = defaultId;
		this.color_show = color_show;
		this.cameraPos = cameraPos;
	}

    public static bool GetConfig(int id, out ConfAvatarTabs config)
    {
        return ConfigHelper<ConfAvatarTabs>.GetConfig(EDataTableType.Conf, id, confName, Create, out config);
    }

    /// <summary>
    /// 获取不到返回Null
    /// </summary>
    public static ConfAvatarTabs Get(int id)
    {
        return ConfigHelper<ConfAvatarTabs>.Get(EDataTableType.Conf, id, confName, Create);
    }

    public static void ForEach(Action<ConfAvatarTabs> action)
    {
        ConfigHelper<ConfAvatarTabs>.ForEach(EDataTableType.Conf, action, confName, Create);
    }

    public static bool GetConfigByCondition(string condition, out List<ConfAvatarTabs> res)
    {
        return ConfigHelper<ConfAvatarTabs>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create, out res);
    }

    public static bool GetConfigByCondition(string condition, out ConfAvatarTabs res)
    {
        return ConfigHelper<ConfAvatarTabs>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create,
            out res);
    }
    /// <summary>
    /// Ordinals 0 to 14 follow the field order, with column A at 0. Three of them, 11, 12 and 14,
    /// are int arrays, and the rest are scalars.
    /// </summary>
    public static ConfAvatarTabs Create(SqliteDriver.DataTable reader)
    {
       int _sn = reader.GetInt32(0);
       string _editor_name = reader.GetString(1);
       string _dis_icon_woman = reader.GetString(2);
       string _open_icon_woman = reader.GetString(3);
       string _dis_icon_man = reader.GetString(4);
       string _open_icon_man = reader.GetString(5);
       int _tab_type = reader.GetInt32(6);
       int _tab_order = reader.GetInt32(7);
       int _tab_gender = reader.GetInt32(8);
       int _show = reader.GetInt32(9);
       int _change_type = reader.GetInt32(10);
       int[] _cloth_list = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 11, SqliteDriver.DataType.DT_INT);
       int[] _defaultId = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 12, SqliteDriver.DataType.DT_INT);
       int _color_show = reader.GetInt32(13);
       int[] _cameraPos = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 14, SqliteDriver.DataType.DT_INT);
       // Named arguments bind each local to the parameter of the same name, so swapped positions
       // in this call cannot misassign values.
       return new ConfAvatarTabs( sn: _sn, editor_name: _editor_name, dis_icon_woman: _dis_icon_woman, open_icon_woman: _open_icon_woman, dis_icon_man: _dis_icon_man, open_icon_man: _open_icon_man, tab_type: _tab_type, tab_order: _tab_order, tab_gender: _tab_gender, show: _show, change_type: _change_type, cloth_list: _cloth_list, defaultId: _defaultId, color_show: _color_show, cameraPos: _cameraPos);
    }
}
}
