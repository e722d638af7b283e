using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace SqliteDriver
{
    /// <summary>
    /// One open data file. A row is found by its first column, the key that ConfigHelper caches
    /// rows under; every query hands back its rows as a DataTable.
    /// </summary>
    public class SQLiteHelper
    {
        private SqliteConnection _connection;
        private readonly string _dbPath;
        private readonly Action<string> _onLog;
        private readonly Action<string> _onError;

        public SQLiteHelper(string dbPath, Action<string> onLog, Action<string> onError)
        {
            _dbPath = dbPath;
            _onLog = onLog;
            _onError = onError;
            OpenSql();
        }

        private void OpenSql()
        {
            try
            {
                // With pooling off, disposing the connection in CloseSql releases the file itself
                // rather than keeping it in a pool.
                _connection = new SqliteConnection(new SqliteConnectionStringBuilder
                {
                    DataSource = _dbPath,
                    Mode = SqliteOpenMode.ReadOnly,
                    Pooling = false,
                }.ToString());
                _connection.Open();
                _onLog?.Invoke("<SQLiteHelper> open " + _dbPath);
            }
            catch (Exception e)
            {
                // A null connection marks the file as closed, so EnsureOpen tries again on the
                // next query.
                _connection = null;
                OnError("<SQLiteHelper> open " + _dbPath + " failed: " + e.Message);
            }
        }

        /// <summary>
        /// Closes the file. A later query opens it again.
        /// </summary>
        public void CloseSql()
        {
            _connection?.Dispose();
            _connection = null;
        }

        public void OnError(string message)
        {
            _onError?.Invoke(message);
        }

        public DataTable GetReadFullTable(string tableName)
        {
            return Query("SELECT * FROM " + Quote(tableName), null);
        }

        public DataTable GetSelectWhere(string tableName, int id)
        {
            return SelectByKey(tableName, id);
        }

        public DataTable GetSelectWhere(string tableName, string id)
        {
            return SelectByKey(tableName, id);
        }

        /// <summary>
        /// condition is the caller's own SQL for the WHERE clause.
        /// </summary>
        public DataTable GetSelectWhereConditionStr(string tableName, string condition)
        {
            return Query("SELECT * FROM " + Quote(tableName) + " WHERE " + condition, null);
        }

        private DataTable SelectByKey(string tableName, object id)
        {
            string key = KeyColumn(tableName);
            // A missing table answers null without running the select; KeyColumn has already
            // reported it.
            if (key == null) return null;
            // The id goes in as the $id parameter, so an int or string key is matched without
            // being spliced into the SQL; table and column names cannot be parameters, so they are
            // quoted instead.
            return Query("SELECT * FROM " + Quote(tableName) + " WHERE " + Quote(key) + " = $id", id);
        }

        /// <summary>
        /// The name of the table's first column, or null when the table is not there.
        /// </summary>
        private string KeyColumn(string tableName)
        {
            if (!EnsureOpen()) return null;
            using var command = _connection.CreateCommand();
            // cid numbers the columns in declared order, so LIMIT 1 takes the first; a table that
            // is not there gives no row, and ExecuteScalar then answers null.
            command.CommandText = "SELECT name FROM pragma_table_info($table) ORDER BY cid LIMIT 1";
            command.Parameters.AddWithValue("$table", tableName);
            var name = command.ExecuteScalar() as string;
            if (name == null) OnError("<SQLiteHelper> no table " + tableName);
            return name;
        }

        private DataTable Query(string sql, object id)
        {
            if (!EnsureOpen()) return null;
            try
            {
                using var command = _connection.CreateCommand();
                command.CommandText = sql;
                // Only SelectByKey passes an id; the full-table and condition queries carry no
                // parameter.
                if (id != null) command.Parameters.AddWithValue("$id", id);
                using var reader = command.ExecuteReader();
                var rows = new List<object[]>();
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    // GetValues fills the array with the current row's values in column order.
                    reader.GetValues(row);
                    rows.Add(row);
                }
                return new DataTable(rows);
            }
            catch (Exception e)
            {
                OnError("<SQLiteHelper> " + sql + ": " + e.Message);
                return null;
            }
        }

        private bool EnsureOpen()
        {
            if (_connection == null) OpenSql();
            return _connection != null;
        }

        /// <summary>
        /// Doubles any double quote inside the name and wraps it in quotes, e.g. my"t becomes
        /// "my""t".
        /// </summary>
        private static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
    }
}
