/*
 * Reads game setting values from ConfParam by serial number and parses them as string, int, float
 * or comma-separated arrays. Each value type has its own static cache, filled on first read and
 * returned on every later read until Clear empties all caches. The int, float and array getters
 * also cache the fallback when a setting is missing, while GetString caches only values it found.
 */
using System;
using System.Collections.Generic;
using Common.Config;

namespace IxsaRa
{
    /// <summary>
    /// 游戏设置表读取
    /// </summary>
    public static class ParamUtils
    {
        /// <summary>
        /// Caches are per value type, so reading the same sn with GetInt and GetFloat parses the
        /// config text once for each.
        /// </summary>
        static Dictionary<int, string> mCacheStrs = new Dictionary<int, string>();
        static Dictionary<int, int> mCacheInts = new Dictionary<int, int>();
        static Dictionary<int, float> mCacheFloats = new Dictionary<int, float>();
        static Dictionary<int, int[]> mCacheIntArrays = new Dictionary<int, int[]>();
        static Dictionary<int, float[]> mCacheFloatArrays = new Dictionary<int, float[]>();
        static Dictionary<int, string[]> mCacheStringArrays = new Dictionary<int, string[]>();

        /// <summary>
        /// A missing sn returns an empty string without caching it, so every later call queries
        /// ConfParam again.
        /// </summary>
        public static string GetString(int sn)
        {
            if (mCacheStrs.TryGetValue(sn, out var str))
            {
                return str;
            }

            if (ConfParam.GetConfig(sn, out var param))
            {
                mCacheStrs[sn] = param.value;
                return param.value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Caches whatever it returns, including the fallback: if sn 5 is missing, GetInt(5, 10)
        /// logs, stores and returns 10, and a later GetInt(5, 20) returns the cached 10. Text that
        /// is not an integer makes int.Parse throw before anything is cached.
        /// </summary>
        public static int GetInt(int sn, int defaultValue = default)
        {
            if (mCacheInts.TryGetValue(sn, out var intV))
            {
                return intV;
            }
            if (ConfParam.GetConfig(sn, out var param))
            {
                if (!string.IsNullOrEmpty(param.value))
                    defaultValue = int.Parse(param.value);
                else
                    Debugger.LogError($"ConfParam, SN: {sn} val=null");
            }
            else
            {
                Debugger.LogError("can not find ConfParam, SN: {0}", sn);
            }
            mCacheInts[sn] = defaultValue;
            return defaultValue;
        }

        /// <summary>
        /// float.Parse uses the current culture, so a value such as "1.5" reads differently under a
        /// culture whose decimal separator is a comma.
        /// </summary>
        public static float GetFloat(int sn, float defaultValue = default)
        {
            if (mCacheFloats.TryGetValue(sn, out var floatV))
            {
                return floatV;
            }

            if (ConfParam.GetConfig(sn, out var param))
            {
                if (!string.IsNullOrEmpty(param.value))
                    defaultValue = float.Parse(param.value);
                else
                    Debugger.LogError($"ConfParam, SN: {sn} val=null");
            }
            else
            {
                Debugger.LogError("can not find ConfParam, SN: {0}", sn);
            }
            mCacheFloats[sn] = defaultValue;
            return defaultValue;
        }

        /// <summary>
        /// "1,2,3" becomes [1, 2, 3]; int.Parse accepts spaces around each item. A missing sn logs
        /// an error and caches null, and an empty value splits to one empty item, which int.Parse
        /// rejects.
        /// </summary>
        public static int[] GetIntArray(int sn)
        {
            if (mCacheIntArrays.TryGetValue(sn, out var intArray))
            {
                return intArray;
            }

            if (ConfParam.GetConfig(sn, out var param))
            {
                var strs = param.value.Split(',');
                intArray = new int[strs.Length];
                for (int i = 0; i < strs.Length; i++)
                {
                    intArray[i] = int.Parse(strs[i]);
                }
            }
            else
            {
                Debugger.LogError($"can not find ConfParam SN:{sn}");
            }
            mCacheIntArrays[sn] = intArray;
            return intArray;
        }

        /// <summary>
        /// Same parsing and caching as GetIntArray, with each item read by float.Parse under the
        /// current culture.
        /// </summary>
        public static float[] GetFloatArray(int sn)
        {
            if (mCacheFloatArrays.TryGetValue(sn, out var floats))
            {
                return floats;
            }

            if (ConfParam.GetConfig(sn, out var param))
            {
                var strs = param.value.Split(',');
                floats = new float[strs.Length];
                for (int i = 0; i < strs.Length; i++)
                {
                    floats[i] = float.Parse(strs[i]);
                }
            }
            else
            {
                Debugger.LogError($"can not find ConfParam SN:{sn}");
            }
            mCacheFloatArrays[sn] = floats;
            return floats;
        }

        /// <summary>
        /// Items are not trimmed: "a, b" gives "a" and " b". A missing sn caches and returns null.
        /// </summary>
        public static string[] GetStringArray(int sn)
        {
            if (mCacheStringArrays.TryGetValue(sn, out var values))
            {
                return values;
            }

            if (ConfParam.GetConfig(sn, out var param))
            {
                values = param.value.Split(',');
            }
            else
            {
                Debugger.LogError($"can not find ConfParam SN:{sn}");
            }
            mCacheStringArrays[sn] = values;
            return values;
        }

        /// <summary>
        /// Empties every cache, so the next read of each sn goes back to ConfParam and picks up
        /// changed values.
        /// </summary>
        public static void Clear()
        {
            mCacheStrs.Clear();
            mCacheInts.Clear();
            mCacheFloats.Clear();
            mCacheIntArrays.Clear();
            mCacheFloatArrays.Clear();
            mCacheStringArrays.Clear();
        }
    }
}
