/*
 * Holds one row of the conf_AvatarBG table as an immutable record and offers static lookups over
 * that table. Every static accessor hands its work to ConfigHelper<ConfAvatarBG>, passing
 * EDataTableType.Static, confName and Create as the row factory. Create reads fifteen columns in a
 * fixed order and builds the record through the full constructor. Two of those columns, angle and
 * position, hold arrays that are decoded separately from the scalar reads.
 */
using System;
using System.Collections.Generic;
using SqliteDriver;

namespace Common.Config
{
    public class ConfAvatarBG
    {
        public static string confName = "conf_AvatarBG" ;
        public readonly int sn;
        public readonly string editor_name;
        public readonly int background_name;
        public readonly string prefab_name;
        public readonly string icon;
        public readonly string effect_name;
        public readonly int currency_type;
        public readonly int cost;
        public readonly int isDefault;
        public readonly int order;
        /// <summary>
        /// angle and position are each stored in a single column and turned into a float array by
        /// SqliteUtil.GetArrayData inside Create.
        /// </summary>
        public readonly float[] angle;
        public readonly float[] position;
        public readonly float scale;
        public readonly int grounding;
        public readonly int sortWeight;
        
        public static List<ConfAvatarBG> array
        {
            get { return ConfigHelper<ConfAvatarBG>.GetArrayList(EDataTableType.Static, confName, Create); }
        }
        /// <summary>
        /// Leaves every readonly field at its default, so arrays and strings are null and numbers
        /// are zero.
        /// </summary>
        public ConfAvatarBG()
        {
        }

            public ConfAvatarBG(int sn,string editor_name,int background_name,string prefab_name,string icon,string effect_name,int currency_type,int cost,int isDefault,int order,float[] angle,float[] position,float scale,int grounding,int sortWeight)
            {
                this.sn = sn;
                this.editor_name = editor_name;
                this.background_name = background_name;
                this.prefab_name = prefab_name;
                this.icon = icon;
                this.effect_name = effect_name;
                this.currency_type = currency_type;
                this.cost = cost;
                this.isDefault = isDefault;
                this.order = order;
                this.angle = angle;
                this.position = position;
                this.scale = scale;
                this.grounding = grounding;
                this.sortWeight = sortWeight;
            }
            
        public static bool GetConfig(int id,out ConfAvatarBG config)
        {
            return ConfigHelper<ConfAvatarBG>.GetConfig(EDataTableType.Static, id, confName, Create, out config);
        }
        
        public static ConfAvatarBG Get(int id)
        {
            return ConfigHelper<ConfAvatarBG>.Get(EDataTableType.Static, id, confName, Create);
        }
        
        public static void ForEach(Action<ConfAvatarBG> action)
        {
            ConfigHelper<ConfAvatarBG>.ForEach(EDataTableType.Static, action, confName, Create);
        }

        public static bool GetConfigByCondition(string condition, out List<ConfAvatarBG> res)
        {
            return ConfigHelper<ConfAvatarBG>.GetConfigByCondition(EDataTableType.Static, confName, condition, Create, out res);
        }
        public static bool GetConfigByCondition(string condition, out ConfAvatarBG res)
        {
            return ConfigHelper<ConfAvatarBG>.GetConfigByCondition(EDataTableType.Static, confName, condition, Create, out res);
        }

        /// <summary>
        /// Columns are read strictly by position, from 0 (sn) to 14 (sortWeight), matching the
        /// constructor's parameter order. Inserting or moving a column in the table shifts every
        /// later field, and a type mismatch makes the typed read fail. Both overloads of
        /// GetConfigByCondition, as well as Get, GetConfig, ForEach and array, reach this method as
        /// the factory.
        /// </summary>
        public static ConfAvatarBG Create(DataTable reader)
        {
            int _sn = reader.GetInt32(0);
            string _editor_name = reader.GetString(1);
            int _background_name = reader.GetInt32(2);
            string _prefab_name = reader.GetString(3);
            string _icon = reader.GetString(4);
            string _effect_name = reader.GetString(5);
            int _currency_type = reader.GetInt32(6);
            int _cost = reader.GetInt32(7);
            int _isDefault = reader.GetInt32(8);
            int _order = reader.GetInt32(9);
            // The cast throws InvalidCastException if GetArrayData returns anything other than a
            // float[] for these columns; both array reads pass the same second argument of 13.
            float[] _angle = (float[])SqliteUtil.GetArrayData(reader, 10,13);
            float[] _position = (float[])SqliteUtil.GetArrayData(reader, 11,13);
            float _scale = reader.GetFloat(12);
            int _grounding = reader.GetInt32(13);
            int _sortWeight = reader.GetInt32(14);
            return new ConfAvatarBG(_sn, _editor_name, _background_name, _prefab_name, _icon, _effect_name, _currency_type, _cost, _isDefault, _order, _angle, _position, _scale, _grounding, _sortWeight);
        }
    }
}
