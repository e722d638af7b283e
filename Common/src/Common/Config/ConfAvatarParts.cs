/*
 * Maps rows of the avatar parts table, thirty columns from A to AD, into objects with read-only
 * fields and static lookups. Create reads each column by position and passes the values to the
 * full constructor. Array columns go through SqliteUtil.GetArrayData with a DT_INT or DT_STRING
 * element type. Besides the thirty column fields, the class keeps one derived field, type, which
 * the constructor copies from get_type. All lookups delegate to ConfigHelper with the Conf table
 * type, confName and Create.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace Common.Config
{
public class ConfAvatarParts
{
	#region conf_Items标准SQLite元数据
	/// <summary>
	/// This value is read at each lookup call. It is not readonly, so reassigning it redirects
	/// every lookup in this class.
	/// </summary>
	public static string confName = "conf_AvatarParts";
	#endregion

	public readonly int sn; // A列-ID
	public readonly string editor_name; // B列-编辑器显示
	public readonly int cloth_name; // C列-正装使用的服饰部位
	public readonly string prefab_name; // D列-预制体名字
	public readonly string icon; // E列-服饰部位图标
	/// <summary>
	/// cloth_type is an array, while cloth_subtype at ordinal 6 is a single int. Create reads them
	/// with GetArrayData and GetInt32 respectively, so the table must keep that shape.
	/// </summary>
	public readonly int[] cloth_type; // F列-服饰部位大类型
	public readonly int cloth_subtype; // G列-服饰部位子类型
	public readonly int[] mutex_subtype; // H列-互斥的类型
	public readonly int currency_type; // I列-货币类型
	public readonly int cost; // J列-花费多少wep
	public readonly int cloth_gender; // K列-服装性别0=女1=男，贴片饰品都是预制体
	public readonly int grounding; // L列-是否落地
	public readonly int sortWeight; // M列-排序权重
	public readonly int suitID; // N列-套装ID
	public readonly int[] change_color; // O列-预制体的变色
	public readonly int quality_level; // P列-品质等级
	/// <summary>
	/// dis_part and defaultChangeTexture are the two string-array columns, read with DT_STRING at
	/// ordinals 16 and 25.
	/// </summary>
	public readonly string[] dis_part; // Q列-预制体的Transform挂点
	public readonly int[] act_id; // R列-绑定的actionID
	public readonly string act_effect; // S列-小棒槌动画展示
	public readonly string act_timeline; // T列-小棒槌动画展示
	public readonly int[] avatar_link_id; // U列-关联绑定
	public readonly int default_type; // V列-默认状态对应类型
	public readonly int bubbles_bg; // W列-气泡底框
	public readonly int bubbles_text; // X列-气泡文字
	public readonly int changeTextureEnable; // Y列-可变眼睛颜色
	public readonly string[] defaultChangeTexture; // Z列-替代Mat的预制体
	/// <summary>
	/// release_time is kept as the raw string from column AA, and nothing here parses it.
	/// </summary>
	public readonly string release_time; // AA列-上架时间
	public readonly int off_cost; // AB列-打折价格
	public readonly int get_type; // AC列-获取方式
	public readonly string get_tips; // AD列-获取提示
	/// <summary>How the part is had (get_type), as the dressing page asks it.</summary>
	public readonly int type;
	
	/// <summary>
	/// Each read calls GetArrayList again.
	/// </summary>
	public static List<ConfAvatarParts> array => ConfigHelper<ConfAvatarParts>.GetArrayList(EDataTableType.Conf, confName, Create);

	/// <summary>
	/// Every field, type included, stays at its default value: zero for numbers, null for strings
	/// and arrays.
	/// </summary>
	public ConfAvatarParts()
	{
	}

	public ConfAvatarParts(int sn,string editor_name,int cloth_name,string prefab_name,string icon,int[] cloth_type,int cloth_subtype,int[] mutex_subtype,int currency_type,int cost,int cloth_gender,int grounding,int sortWeight,int suitID,int[] change_color,int quality_level,string[] dis_part,int[] act_id,string act_effect,string act_timeline,int[] avatar_link_id,int default_type,int bubbles_bg,int bubbles_text,int changeTextureEnable,string[] defaultChangeTexture,string release_time,int off_cost,int get_type,string get_tips)
	{
		this.sn = sn;
		this.editor_name = editor_name;
		this.cloth_name = cloth_name;
		this.prefab_name = prefab_name;
		this.icon = icon;
		this.cloth_type = cloth_type;
		this.cloth_subtype = cloth_subtype;
		this.mutex_subtype = mutex_subtype;
		this.currency_type = currency_type;
		this.cost = cost;
		this.cloth_gender = cloth_gender;
		this.grounding = grounding;
		this.sortWeight = sortWeight;
		this.suitID = suitID;
		this.change_color = change_color;
		this.quality_level = quality_level;
		this.dis_part = dis_part;
		this.act_id = act_id;
		this.act_effect = act_effect;
		this.act_timeline = act_timeline;
		this.avatar_link_id = avatar_link_id;
		this.default_type = default_type;
		this.bubbles_bg = bubbles_bg;
		this.bubbles_text = bubbles_text;
		this.changeTextureEnable = changeTextureEnable;
		this.defaultChangeTexture = defaultChangeTexture;
		this.release_time = release_time;
		this.off_cost = off_cost;
		this.get_type = get_type;
		this.get_tips = get_tips;
		// type receives the same argument as get_type, so the two fields are equal in every
		// instance built here. Create reads no separate column for it, which keeps the row at
		// thirty columns.
		this.type = get_type;
	}

    public static bool GetConfig(int id, out ConfAvatarParts config)
    {
        return ConfigHelper<ConfAvatarParts>.GetConfig(EDataTableType.Conf, id, confName, Create, out config);
    }

    /// <summary>
    /// 获取不到返回Null
    /// </summary>
    public static ConfAvatarParts Get(int id)
    {
        return ConfigHelper<ConfAvatarParts>.Get(EDataTableType.Conf, id, confName, Create);
    }

    public static void ForEach(Action<ConfAvatarParts> action)
    {
        ConfigHelper<ConfAvatarParts>.ForEach(EDataTableType.Conf, action, confName, Create);
    }

    public static bool GetConfigByCondition(string condition, out List<ConfAvatarParts> res)
    {
        return ConfigHelper<ConfAvatarParts>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create, out res);
    }

    public static bool GetConfigByCondition(string condition, out ConfAvatarParts res)
    {
        return ConfigHelper<ConfAvatarParts>.GetConfigByCondition(EDataTableType.Conf, confName, condition, Create,
            out res);
    }
    /// <summary>
    /// Ordinals run from 0 to 29. Two-letter columns continue after Z, so AA is 26 and AD is 29,
    /// which is where get_tips is read.
    /// </summary>
    public static ConfAvatarParts Create(SqliteDriver.DataTable reader)
    {
       int _sn = reader.GetInt32(0);
       string _editor_name = reader.GetString(1);
       int _cloth_name = reader.GetInt32(2);
       string _prefab_name = reader.GetString(3);
       string _icon = reader.GetString(4);
       int[] _cloth_type = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 5, SqliteDriver.DataType.DT_INT);
       int _cloth_subtype = reader.GetInt32(6);
       int[] _mutex_subtype = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 7, SqliteDriver.DataType.DT_INT);
       int _currency_type = reader.GetInt32(8);
       int _cost = reader.GetInt32(9);
       int _cloth_gender = reader.GetInt32(10);
       int _grounding = reader.GetInt32(11);
       int _sortWeight = reader.GetInt32(12);
       int _suitID = reader.GetInt32(13);
       int[] _change_color = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 14, SqliteDriver.DataType.DT_INT);
       int _quality_level = reader.GetInt32(15);
       // The value is cast to string[] because the requested element type is DT_STRING. A
       // mismatched runtime type makes the cast throw.
       string[] _dis_part = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 16, SqliteDriver.DataType.DT_STRING);
       int[] _act_id = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 17, SqliteDriver.DataType.DT_INT);
       string _act_effect = reader.GetString(18);
       string _act_timeline = reader.GetString(19);
       int[] _avatar_link_id = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 20, SqliteDriver.DataType.DT_INT);
       int _default_type = reader.GetInt32(21);
       int _bubbles_bg = reader.GetInt32(22);
       int _bubbles_text = reader.GetInt32(23);
       int _changeTextureEnable = reader.GetInt32(24);
       string[] _defaultChangeTexture = (string[])SqliteDriver.SqliteUtil.GetArrayData(reader, 25, SqliteDriver.DataType.DT_STRING);
       string _release_time = reader.GetString(26);
       int _off_cost = reader.GetInt32(27);
       int _get_type = reader.GetInt32(28);
       string _get_tips = reader.GetString(29);
       // Named arguments bind by name, so their order here need not match the constructor. The
       // ordinals above must still match the table.
       return new ConfAvatarParts( sn: _sn, editor_name: _editor_name, cloth_name: _cloth_name, prefab_name: _prefab_name, icon: _icon, cloth_type: _cloth_type, cloth_subtype: _cloth_subtype, mutex_subtype: _mutex_subtype, currency_type: _currency_type, cost: _cost, cloth_gender: _cloth_gender, grounding: _grounding, sortWeight: _sortWeight, suitID: _suitID, change_color: _change_color, quality_level: _quality_level, dis_part: _dis_part, act_id: _act_id, act_effect: _act_effect, act_timeline: _act_timeline, avatar_link_id: _avatar_link_id, default_type: _default_type, bubbles_bg: _bubbles_bg, bubbles_text: _bubbles_text, changeTextureEnable: _changeTextureEnable, defaultChangeTexture: _defaultChangeTexture, release_time: _release_time, off_cost: _off_cost, get_type: _get_type, get_tips: _get_tips);
    }
}
}
