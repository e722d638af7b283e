/*
 * Reads configuration rows from SQLite tables through SqliteManager's helper for a table type and
 * turns each row into a T with the caller's create function. The results are cached in static
 * dictionaries keyed first by table name and then by the row's first column. Int-keyed lookups
 * check the cache before querying. String-keyed lookups query every time and only reuse an object
 * already built for that key. Whole-table reads fill both a per-table list and the int-keyed
 * cache, so later single-row reads of that table come from memory. ClearCache empties all three
 * caches.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SqliteDriver;

/// <summary>
/// Static fields of a generic class exist once per closed type, so each T has its own caches. Two
/// tables read with the same T share those caches but stay apart by table name.
/// </summary>
public class ConfigHelper<T>
    {
        /// <summary>
        /// 以int类型id为参数读取表
        /// </summary>
        public static T Get(SqliteDriver.EDataTableType dataTableType, int id, string confName, System.Func<DataTable, T> create)
        {
            T res;
            GetConfig(dataTableType, id, confName, create, out res);
            return res;
        }
        /// <summary>
        /// 以string类型id为参数读取表
        /// </summary>
        public static T Get(SqliteDriver.EDataTableType dataTableType, string id, string confName, System.Func<DataTable, T> create)
        {
            T res;

            SQLiteHelper helper = SqliteManager.GetSqLiteHelper(dataTableType);
            if (helper != null)
            {
                DataTable sqReader = helper.GetSelectWhere(confName, id);
                if (sqReader != null)
                {
                    try
                    {
                        int colLen = 0;
                        // Read is called once before HasRows decides between a found row and an
                        // empty result.
                        sqReader.Read();
                        if (sqReader.HasRows)
                            res = GetConfByDic2(sqReader, confName, create);
                        else
                            return default(T);
                    }catch(Exception ex)
                    {
                        helper.OnError(string.Format("{0} 表找不到SN={1} 的数据\n{2}", confName, id, ex));
                        return default(T);
                    }
                    return res;

                }
            }

            return default(T);
        }
        /// <summary>
        /// 以string类型id为参数读取表
        /// </summary>
        public static bool GetConfig(SqliteDriver.EDataTableType dataTableType, string id, string confName, System.Func<DataTable, T> create, out T config)
        {
            SQLiteHelper helper = SqliteManager.GetSqLiteHelper(dataTableType);
            if (helper == null)
            {
                config = default(T);
                return false;
            }
            if (string.IsNullOrEmpty(id))
            {
                config = default(T);
                return false;
            }
            DataTable sqReader = helper.GetSelectWhere(confName, id);
            if (sqReader != null)
            {
                try
                {
                    sqReader.Read();
                    if (sqReader.HasRows)
                        config = GetConfByDic2(sqReader, confName, create);
                    else
                    {
                        config = default(T);
                        return false;
                    }
                    return true;
                }
                catch(Exception ex)
                {
                    helper.OnError(string.Format("{0} 表找不到SN={1} 的数据\n{2}", confName, id, ex));
                    config = default(T);
                    return false;
                }
            }
            config = default(T);
            return false;
        }

        /// <summary>
        /// 以int类型id为参数读取表
        /// 每张数据库表，都对应一个ConfigHelper<>单例。
        /// </summary>
        public static bool GetConfig(SqliteDriver.EDataTableType dataTableType, int id, string confName, System.Func<DataTable, T> create, out T config)
        {
            SQLiteHelper helper = SqliteManager.GetSqLiteHelper(dataTableType);
            if (helper == null)
            {
                config = default(T);
                Debugger.LogError("SQLiteHelper.Instance() == null");
                return false;
            }

            Dictionary<int, T> dic;
            // The per-table dictionary is created on first use and is shared with GetConfByDic and
            // GetArrayList.
            if (!_dictionary.TryGetValue(confName, out dic))
            {
                dic = new Dictionary<int, T>();
                _dictionary[confName] = dic;
            }
            if (dic.TryGetValue(id, out config))
            {
                if (config != null)
                    return true;
                else
                    return false;
            }

            DataTable sqReader = helper.GetSelectWhere(confName, id);
            if (sqReader != null)
            {
            try
            {
                    sqReader.Read();
                    if (sqReader.HasRows)
                        config = GetConfByDic(sqReader, confName, create);
                    else
                    {
                        config = default(T);
                        // Records the miss so that repeated lookups of an absent id skip the
                        // database.
                        dic[id] = config;
                        Debugger.Log(string.Format("table<{0}>,sn {1},sqReader.HasRows==false", confName, id));
                        return false;
                    }
                    // Stores the object under the requested id; GetConfByDic has already stored
                    // the same object under the row's first column.
                    dic[id] = config;
                    return true;
            }
                catch (Exception ex)
                {
                    helper.OnError(string.Format("{0} 表找不到SN={1} 的数据\n{2}", confName, id, ex));
                    Debugger.LogError(string.Format("table<{0}>,sn {1},exception={2}", confName, id, ex.Message));
                    Debugger.Log(string.Format("table<{0}>,sn {1},have exception", confName, id));
                    config = default(T);
                    return false;
                }

            }
            Debugger.Log(string.Format("table<{0}>,sn {1},sqReader==null", confName, id));
            config = default(T);
            return false;

        }
    /// <summary>
    /// 以string类型id为参数读取表,主键字符串
    /// </summary>
    private static T GetConfByDic2(DataTable reader, string conf, System.Func<DataTable, T> create)
    {
       var  id = reader.GetString(0);

        RegisterOnSqlConfigReload();

        Dictionary<string, T> dic;
        if (!_strDictionary.TryGetValue(conf, out dic))
        {
            dic = new Dictionary<string, T>();
            _strDictionary[conf] = dic;
        }
        else
        {
            T config;
            if (dic.TryGetValue(id, out config))
            {
                return config;
            }
        }

        T res = create(reader);
        dic[id] = res;
        return res;
    }
    /// <summary>
    /// 以int类型id为参数读取表
    /// </summary>
    private static T GetConfByDic(DataTable reader, string conf, System.Func<DataTable, T> create)
        {
            int id = reader.GetInt32(0);

            RegisterOnSqlConfigReload();

            Dictionary<int, T> dic;
            if (!_dictionary.TryGetValue(conf, out dic))
            {
                dic = new Dictionary<int, T>();
                _dictionary[conf] = dic;
            }
            else
            {
                T config;
                if (dic.TryGetValue(id, out config))
                {
                    return config;
                }
            }

            T res = create(reader);
            dic[id] = res;
            return res;
        }


        #region 获取ForEach
        /// <summary>
        /// 遍历整张数据表，整张数据表都存入内存中
        /// </summary>
        public static void ForEach(SqliteDriver.EDataTableType dataTableType, System.Action<T> action, string conf, System.Func<DataTable, T> create)
        {
            List<T> configs = GetArrayList(dataTableType, conf, create);
            foreach (var item in configs)
            {
                action(item);
            }
        }
        
    /// <summary>
    /// 以数组形式 获取整表数据;
    /// </summary>
    public static List<T> GetArrayList(SqliteDriver.EDataTableType dataTableType, string conf, System.Func<DataTable, T> create)
        {
            List<T> res;
            if (_cache.TryGetValue(conf, out res))
            {
                return res;
            }

            // When there is no helper or no reader, res is null from the failed lookup, and it is
            // returned without caching.
            SQLiteHelper helper = SqliteManager.GetSqLiteHelper(dataTableType);
            if (helper != null)
            {
                DataTable sqReader = helper.GetReadFullTable(conf);
                if (sqReader != null)
                {
                    res = new List<T>();
                    while (sqReader.Read())
                    {
                        // This also fills the int-keyed cache, so GetConfig with an int id for
                        // this table finds these rows without a query.
                        T config = GetConfByDic(sqReader, conf, create);

                        res.Add(config);
                    }
                    _cache[conf] = res;
                }

            }

            return res;
        }
        #endregion

        #region 通过自定义条件 字符串查询
    /// <summary>
    /// 通过字符串条件进行查询获取数据
    /// </summary>
    public static bool GetConfigByCondition(SqliteDriver.EDataTableType dataTableType, string confName, string condition, System.Func<DataTable, T> create, out T res)
    {
        SQLiteHelper helper = SqliteManager.GetSqLiteHelper(dataTableType);
        if (helper != null)
        {
            DataTable sqReader = helper.GetSelectWhereConditionStr(confName, condition);
            if (sqReader != null)
            {
                try
                {
                    while (sqReader.Read())
                    {
                        if (sqReader.HasRows)
                        {
                            res = GetConfByDic(sqReader, confName, create);
                            return true;
                        }
                        else
                        {
                            res = default(T);
                            helper.OnError(confName + " not found condition=" + condition);
                            return false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    helper.OnError(string.Format("{0} condition={1} \n {2}", confName, condition, ex));
                }
            }
        }
        res = default(T);

        return false;
    }
    /// <summary>
    /// 通过字符串条件进行查询获取数据
    /// </summary>
    public static bool GetConfigByCondition(SqliteDriver.EDataTableType dataTableType, string confName, string condition, System.Func<DataTable, T> create, out List<T> list)
    {
        SQLiteHelper helper = SqliteManager.GetSqLiteHelper(dataTableType);
        if (helper != null)
        {
            DataTable sqReader = helper.GetSelectWhereConditionStr(confName, condition);
            if (sqReader != null)
            {
                list = new List<T>();
                try
                {
                    while (sqReader.Read())
                    {
                        if (sqReader.HasRows)
                        {
                            T res = GetConfByDic(sqReader, confName, create);
                            list.Add(res);
                        }
                        else
                        {
                            T res = default(T);
                            helper.OnError(confName + " not found condition=" + condition);
                            return false;
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    helper.OnError(string.Format("{0} condition={1} \n {2}", confName, condition, ex));
                    return false;
                }
            }
        }
        list = null;

        return false;
    }
    #endregion


    /// <summary>
    /// Holds the whole-table lists from GetArrayList, keyed by table name.
    /// </summary>
    private static Dictionary<string, List<T>> _cache = new Dictionary<string, List<T>>();
    /// <summary>
    /// Holds the int-keyed rows per table name, filled by GetConfByDic and by the miss entries that
    /// GetConfig stores.
    /// </summary>
    private static Dictionary<string, Dictionary<int, T>> _dictionary = new Dictionary<string, Dictionary<int, T>>();

    /// <summary>
    /// 读取string类型缓存
    /// </summary>
    private static Dictionary<string, Dictionary<string, T>> _strDictionary = new Dictionary<string, Dictionary<string, T>>();


    /// <summary>
    /// 是否已注册
    /// </summary>
    private static bool _registered = false;

        private static void RegisterOnSqlConfigReload()
        {
            if (_registered)
                return;

            _registered = true;
        }

        /// <summary>
        /// After this runs, every lookup and whole-table read goes back to the database and builds
        /// fresh objects.
        /// </summary>
        private static void ClearCache()
        {
            _cache.Clear();
            _dictionary.Clear();
        _strDictionary.Clear();
    }

}
