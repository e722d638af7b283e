using System;
using System.Collections.Generic;
using System.Globalization;

namespace SqliteDriver
{
    /// <summary>The element type of an array column: 11 integers, 12 strings, 13 numbers with a fraction.</summary>
    public enum DataType
    {
        DT_INT = 11,
        DT_STRING = 12,
        DT_FLOAT = 13,
    }

    public enum EArrayType
    {
        INT = DataType.DT_INT,
        STRING = DataType.DT_STRING,
        FLOAT = DataType.DT_FLOAT,
    }

    public enum ArrayValueType
    {
        NumberArray = DataType.DT_INT,
        StringArray = DataType.DT_STRING,
    }

    /// <summary>How a column is written: JSON, an array of integers.</summary>
    public enum DBType
    {
        JSON = DataType.DT_INT,
    }

    /// <summary>
    /// Reads an array column of the config tables. A cell holds the array as JSON ("[1,2]",
    /// "[\"a\",\"b\"]") or as values separated by commas; an empty cell is an empty array.
    /// </summary>
    public static class SqliteUtil
    {
        public enum ResolveArrayType
        {
            Int32 = DataType.DT_INT,
            StringList = DataType.DT_STRING,
        }

        public static object GetArrayData(DataTable reader, int column, DataType type)
        {
            return GetArrayData(reader, column, (int)type);
        }

        public static object GetArrayData(DataTable reader, int column, EArrayType type)
        {
            return GetArrayData(reader, column, (int)type);
        }

        /// <summary>type is a DataType value: the array comes back as int[], string[] or float[].</summary>
        public static object GetArrayData(DataTable reader, int column, int type)
        {
            string[] items = Split(reader.GetString(column));
            switch ((DataType)type)
            {
                case DataType.DT_INT:
                    return Array.ConvertAll(items, s => int.Parse(s, CultureInfo.InvariantCulture));
                case DataType.DT_FLOAT:
                    return Array.ConvertAll(items, s => float.Parse(s, CultureInfo.InvariantCulture));
                case DataType.DT_STRING:
                    return items;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, "not an array type");
            }
        }

        private static string[] Split(string cell)
        {
            string text = (cell ?? "").Trim();
            if (text.StartsWith("[") && text.EndsWith("]"))
                text = text.Substring(1, text.Length - 2);
            if (text.Trim().Length == 0)
                return Array.Empty<string>();
            var items = new List<string>();
            foreach (string part in text.Split(','))
                items.Add(part.Trim().Trim('"'));
            return items.ToArray();
        }
    }
}
