/*
 * Loads rows of the conf_TableRoleBase table, 31 columns wide, into objects of integers, strings
 * and five integer arrays. ConfigHelper carries out every read for the static accessors, given the
 * table kind, confName and Create. Create builds one instance per row purely by column position.
 * Columns 0 to 5 mix integers and text, 6 to 10 are JSON-encoded arrays, 11 to 17 are integers, 18
 * is text, 19 an integer and 20 to 30 text.
 */
using System;
using System.Collections.Generic;
namespace WolfKill.Config
{
    public class ConfTableRoleBase
    {
        public readonly int sn;
public readonly string name;
public readonly string nickname;
public readonly int campType;
public readonly int campTypeDesc;
public readonly int identityType;
/// <summary>
/// The five skill arrays come from columns 6 to 10 in declaration order, each decoded from JSON.
/// </summary>
public readonly int[] skills;
public readonly int[] skills_85;
public readonly int[] skills_81;
public readonly int[] skillsMimicable;
public readonly int[] skillsMimicable2;
/// <summary>
/// The roleSkillDes fields take columns 11 to 16 and roleTargetDes takes column 17, all as
/// integers.
/// </summary>
public readonly int roleSkillDes;
public readonly int roleSkillDes4;
public readonly int roleSkillDes6;
public readonly int roleSkillDes9;
public readonly int roleSkillDes10;
public readonly int roleSkillDes12;
public readonly int roleTargetDes;
public readonly string roleGuidance;
public readonly int visibleType;
/// <summary>
/// The eleven strings from roleIcon to roleSloganCocos fill columns 20 to 30 in declaration order.
/// </summary>
public readonly string roleIcon;
public readonly string roleImage;
public readonly string roleHeadshot;
public readonly string roleSlogan;
public readonly string roleIconCocos;
public readonly string roleImageCocos;
public readonly string roleImageBuyRoleCocos;
public readonly string roleImageSCocos;
public readonly string roleImageOnActorShowCocos;
public readonly string replayRoleIconCocos;
public readonly string roleSloganCocos;
        /// <summary>
        /// Evaluated again on each read, calling GetArrayList every time.
        /// </summary>
        public static List<ConfTableRoleBase> array => ConfigHelper<ConfTableRoleBase>.GetArrayList(SqliteDriver.EDataTableType.table, confName, Create);
        /// <summary>
        /// Integer fields stay 0, and strings and arrays stay null.
        /// </summary>
        public ConfTableRoleBase()
        {
        }
        /// <summary>
        /// There are 31 positional parameters with long runs of the same type, such as the eleven
        /// trailing strings, so a misplaced argument compiles silently. This order must match the
        /// call at the end of Create exactly.
        /// </summary>
        public ConfTableRoleBase(int sn, string name, string nickname, int campType, int campTypeDesc, int identityType, int[] skills, int[] skills_85, int[] skills_81, int[] skillsMimicable, int[] skillsMimicable2, int roleSkillDes, int roleSkillDes4, int roleSkillDes6, int roleSkillDes9, int roleSkillDes10, int roleSkillDes12, int roleTargetDes, string roleGuidance, int visibleType, string roleIcon, string roleImage, string roleHeadshot, string roleSlogan, string roleIconCocos, string roleImageCocos, string roleImageBuyRoleCocos, string roleImageSCocos, string roleImageOnActorShowCocos, string replayRoleIconCocos, string roleSloganCocos)
        {
            this.sn = sn;
this.name = name;
this.nickname = nickname;
this.campType = campType;
this.campTypeDesc = campTypeDesc;
this.identityType = identityType;
// Array references are kept as passed, so elements stay writable through any holder even though
// the fields are readonly.
this.skills = skills;
this.skills_85 = skills_85;
this.skills_81 = skills_81;
this.skillsMimicable = skillsMimicable;
this.skillsMimicable2 = skillsMimicable2;
this.roleSkillDes = roleSkillDes;
this.roleSkillDes4 = roleSkillDes4;
this.roleSkillDes6 = roleSkillDes6;
this.roleSkillDes9 = roleSkillDes9;
this.roleSkillDes10 = roleSkillDes10;
this.roleSkillDes12 = roleSkillDes12;
this.roleTargetDes = roleTargetDes;
this.roleGuidance = roleGuidance;
this.visibleType = visibleType;
this.roleIcon = roleIcon;
this.roleImage = roleImage;
this.roleHeadshot = roleHeadshot;
this.roleSlogan = roleSlogan;
this.roleIconCocos = roleIconCocos;
this.roleImageCocos = roleImageCocos;
this.roleImageBuyRoleCocos = roleImageBuyRoleCocos;
this.roleImageSCocos = roleImageSCocos;
this.roleImageOnActorShowCocos = roleImageOnActorShowCocos;
this.replayRoleIconCocos = replayRoleIconCocos;
this.roleSloganCocos = roleSloganCocos;
        }
        public static bool GetConfig(int id, out ConfTableRoleBase config)
        {
            return ConfigHelper<ConfTableRoleBase>.GetConfig(SqliteDriver.EDataTableType.table, id, confName, Create, out config);
        }
        public static ConfTableRoleBase Get(int id)
        {
            return ConfigHelper<ConfTableRoleBase>.Get(SqliteDriver.EDataTableType.table, id, confName, Create);
        }
        public static void ForEach(Action<ConfTableRoleBase> action)
        {
            ConfigHelper<ConfTableRoleBase>.ForEach(SqliteDriver.EDataTableType.table, action, confName, Create);
        }
        public static bool GetConfigByCondition(string condition, out List<ConfTableRoleBase> res)
        {
            return ConfigHelper<ConfTableRoleBase>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        public static bool GetConfigByCondition(string condition, out ConfTableRoleBase res)
        {
            return ConfigHelper<ConfTableRoleBase>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        /// <summary>
        /// Create reads by ordinal, so a reordered table, or a row with fewer than 31 columns, no
        /// longer lines up with these indices.
        /// </summary>
        public static ConfTableRoleBase Create(SqliteDriver.DataTable reader)
        {
            int __sn = reader.GetInt32(0); 
string __name = reader.GetString(1); 
string __nickname = reader.GetString(2); 
int __campType = reader.GetInt32(3); 
int __campTypeDesc = reader.GetInt32(4); 
int __identityType = reader.GetInt32(5); 
// Each array column goes through GetArrayData with the JSON type and a cast to int[]. A returned
// object of another type throws InvalidCastException and stops construction of this row.
int[] __skills = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 6, (int)SqliteDriver.DBType.JSON); 
int[] __skills_85 = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 7, (int)SqliteDriver.DBType.JSON); 
int[] __skills_81 = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 8, (int)SqliteDriver.DBType.JSON); 
int[] __skillsMimicable = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 9, (int)SqliteDriver.DBType.JSON); 
int[] __skillsMimicable2 = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 10, (int)SqliteDriver.DBType.JSON); 
// As an example of the position mapping, column 14 becomes roleSkillDes9 and column 17 becomes
// roleTargetDes.
int __roleSkillDes = reader.GetInt32(11); 
int __roleSkillDes4 = reader.GetInt32(12); 
int __roleSkillDes6 = reader.GetInt32(13); 
int __roleSkillDes9 = reader.GetInt32(14); 
int __roleSkillDes10 = reader.GetInt32(15); 
int __roleSkillDes12 = reader.GetInt32(16); 
int __roleTargetDes = reader.GetInt32(17); 
// roleGuidance at column 18 is the only text between the integer blocks, and visibleType follows
// at column 19.
string __roleGuidance = reader.GetString(18); 
int __visibleType = reader.GetInt32(19); 
string __roleIcon = reader.GetString(20); 
string __roleImage = reader.GetString(21); 
string __roleHeadshot = reader.GetString(22); 
string __roleSlogan = reader.GetString(23); 
string __roleIconCocos = reader.GetString(24); 
string __roleImageCocos = reader.GetString(25); 
string __roleImageBuyRoleCocos = reader.GetString(26); 
string __roleImageSCocos = reader.GetString(27); 
string __roleImageOnActorShowCocos = reader.GetString(28); 
string __replayRoleIconCocos = reader.GetString(29); 
string __roleSloganCocos = reader.GetString(30); 
            return new ConfTableRoleBase(__sn, __name, __nickname, __campType, __campTypeDesc, __identityType, __skills, __skills_85, __skills_81, __skillsMimicable, __skillsMimicable2, __roleSkillDes, __roleSkillDes4, __roleSkillDes6, __roleSkillDes9, __roleSkillDes10, __roleSkillDes12, __roleTargetDes, __roleGuidance, __visibleType, __roleIcon, __roleImage, __roleHeadshot, __roleSlogan, __roleIconCocos, __roleImageCocos, __roleImageBuyRoleCocos, __roleImageSCocos, __roleImageOnActorShowCocos, __replayRoleIconCocos, __roleSloganCocos);
        }
    	/// <summary>
    	/// Mutable static, and every helper call in this class uses its current value.
    	/// </summary>
    	public static string confName = "conf_TableRoleBase";
    }
}
