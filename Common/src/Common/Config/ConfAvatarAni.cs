/*
 * Holds one row of the conf_AvatarAni table as an immutable record and offers static lookups over
 * that table. Every static accessor hands its work to ConfigHelper<ConfAvatarAni>. Each call
 * passes EDataTableType.Static, confName and Create, so within this class Create is the only place
 * where a DataTable row becomes a ConfAvatarAni.
 */
using System;
using System.Collections.Generic;
using SqliteDriver;

namespace Common.Config
{
    public class ConfAvatarAni
    {
        public static string confName = "conf_AvatarAni" ;
        public readonly int sn;
        public readonly string editor_name;
        public readonly string change_act;
        public readonly float act_time;
        
        /// <summary>
        /// Returns the list ConfigHelper builds for the whole table, with Create applied to each
        /// row; being a property, every read calls into ConfigHelper again.
        /// </summary>
        public static List<ConfAvatarAni> array
        {
            get { return ConfigHelper<ConfAvatarAni>.GetArrayList(EDataTableType.Static, confName, Create); }
        }
        /// <summary>
        /// Leaves every readonly field at its default (0, null, 0f), since readonly fields can only
        /// be assigned inside a constructor.
        /// </summary>
        public ConfAvatarAni()
        {
        }

            public ConfAvatarAni(int sn,string editor_name,string change_act,float act_time)
            {
                this.sn = sn;
                this.editor_name = editor_name;
                this.change_act = change_act;
                this.act_time = act_time;
            }
            
        public static bool GetConfig(int id,out ConfAvatarAni config)
        {
            return ConfigHelper<ConfAvatarAni>.GetConfig(EDataTableType.Static, id, confName, Create, out config);
        }
        
        public static ConfAvatarAni Get(int id)
        {
            return ConfigHelper<ConfAvatarAni>.Get(EDataTableType.Static, id, confName, Create);
        }
        
        public static void ForEach(Action<ConfAvatarAni> action)
        {
            ConfigHelper<ConfAvatarAni>.ForEach(EDataTableType.Static, action, confName, Create);
        }

        public static bool GetConfigByCondition(string condition, out List<ConfAvatarAni> res)
        {
            return ConfigHelper<ConfAvatarAni>.GetConfigByCondition(EDataTableType.Static, confName, condition, Create, out res);
        }
        /// <summary>
        /// Single-record overload of the query above: same table and condition string, but the
        /// result comes back as one ConfAvatarAni in res.
        /// </summary>
        public static bool GetConfigByCondition(string condition, out ConfAvatarAni res)
        {
            return ConfigHelper<ConfAvatarAni>.GetConfigByCondition(EDataTableType.Static, confName, condition, Create, out res);
        }

        /// <summary>
        /// Reads columns by position (0 sn, 1 editor_name, 2 change_act, 3 act_time), so the
        /// table's column order must match; a reordered column would feed the wrong field or fail
        /// the typed read.
        /// </summary>
        public static ConfAvatarAni Create(DataTable reader)
        {
            int _sn = reader.GetInt32(0);
            string _editor_name = reader.GetString(1);
            string _change_act = reader.GetString(2);
            float _act_time = reader.GetFloat(3);
            return new ConfAvatarAni(_sn, _editor_name, _change_act, _act_time);
        }
    }
}
