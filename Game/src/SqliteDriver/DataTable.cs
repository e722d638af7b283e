using System;
using System.Collections.Generic;

namespace SqliteDriver
{
    /// <summary>
    /// The rows of one query, read into memory so that the connection is free again. Read moves to
    /// the next row, as a data reader does; the getters read a column of the current row.
    /// </summary>
    public class DataTable
    {
        private readonly List<object[]> _rows;
        private int _index = -1;

        public DataTable(List<object[]> rows)
        {
            _rows = rows;
        }

        public bool HasRows => _rows.Count > 0;

        public bool Read()
        {
            if (_index + 1 >= _rows.Count) return false;
            _index++;
            return true;
        }

        private object Value(int column) => _rows[_index][column];

        public string GetString(int column) => Convert.ToString(Value(column));
        public int GetInt32(int column) => Convert.ToInt32(Value(column));
        public long GetInt64(int column) => Convert.ToInt64(Value(column));
        public float GetFloat(int column) => Convert.ToSingle(Value(column));
        public bool GetBoolean(int column) => Convert.ToBoolean(Value(column));
    }
}
