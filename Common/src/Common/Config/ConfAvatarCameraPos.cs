/*
 * Holds one row of the conf_AvatarCameraPos table as an immutable record and offers static lookups
 * over that table. Every static accessor hands its work to ConfigHelper<ConfAvatarCameraPos>,
 * passing EDataTableType.Static, confName and Create, so Create is the single place in this class
 * where a row becomes a record.
 */
using System;
using System.Collections.Generic;
using SqliteDriver;

namespace Common.Config
{
    public class ConfAvatarCameraPos
    {
        public static string confName = "conf_AvatarCameraPos" ;
        public readonly int sn;
        public readonly string tips;
        public readonly string pos_name;
        public readonly float fov;
        
        public static List<ConfAvatarCameraPos> array
        {
            get { return ConfigHelper<ConfAvatarCameraPos>.GetArrayList(EDataTableType.Static, confName, Create); }
        }
        /// <summary>
        /// Leaves sn and fov at zero and both strings null, as readonly fields can only be set by a
        /// constructor.
        /// </summary>
        public ConfAvatarCameraPos()
        {
        }

            public ConfAvatarCameraPos(int sn,string tips,string pos_name,float fov)
            {
                this.sn = sn;
                this.tips = tips;
                this.pos_name = pos_name;
                this.fov = fov;
            }
            
        public static bool GetConfig(int id,out ConfAvatarCameraPos config)
        {
            return ConfigHelper<ConfAvatarCameraPos>.GetConfig(EDataTableType.Static, id, confName, Create, out config);
        }
        
        public static ConfAvatarCameraPos Get(int id)
        {
            return ConfigHelper<ConfAvatarCameraPos>.Get(EDataTableType.Static, id, confName, Create);
        }
        
        public static void ForEach(Action<ConfAvatarCameraPos> action)
        {
            ConfigHelper<ConfAvatarCameraPos>.ForEach(EDataTableType.Static, action, confName, Create);
        }

        public static bool GetConfigByCondition(string condition, out List<ConfAvatarCameraPos> res)
        {
            return ConfigHelper<ConfAvatarCameraPos>.GetConfigByCondition(EDataTableType.Static, confName, condition, Create, out res);
        }
        /// <summary>
        /// Single-record overload: the same condition query, but the result comes back as one
        /// ConfAvatarCameraPos in res.
        /// </summary>
        public static bool GetConfigByCondition(string condition, out ConfAvatarCameraPos res)
        {
            return ConfigHelper<ConfAvatarCameraPos>.GetConfigByCondition(EDataTableType.Static, confName, condition, Create, out res);
        }

        /// <summary>
        /// Reads columns by position (0 sn, 1 tips, 2 pos_name, 3 fov); the table's column order
        /// must match, or fields receive the wrong values or the typed read fails.
        /// </summary>
        public static ConfAvatarCameraPos Create(DataTable reader)
        {
            int _sn = reader.GetInt32(0);
            string _tips = reader.GetString(1);
            string _pos_name = reader.GetString(2);
            float _fov = reader.GetFloat(3);
            return new ConfAvatarCameraPos(_sn, _tips, _pos_name, _fov);
        }
    }
}
