using System;
using System.Globalization;

namespace SqliteDriver
{
    /// <summary>
    /// The element type of an array column: the numbers the table readers pass (11 ints, 12 strings,
    /// 13 floats).
    /// </summary>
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
    /// Reads an array held in one TEXT column: elements split by commas, the list optionally in
    /// square brackets, strings optionally in double quotes. An empty or NULL cell is an empty array.
    /// </summary>
    public static class SqliteUtil
    {
        public enum ResolveArrayType
        {
            Int32 = DataType.DT_INT,
            StringList = DataType.DT_STRING,
            Single = DataType.DT_FLOAT,
        }

        public static object GetArrayData(DataTable reader, int column, DataType type)
        {
            return GetArrayData(reader, column, (int)type);
        }

        public static object GetArrayData(DataTable reader, int column, EArrayType type)
        {
            return GetArrayData(reader, column, (int)type);
        }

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
                    return Array.ConvertAll(items, s => s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s);
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, "no such array type");
            }
        }

        public static T[] GetArrayData<T>(DataTable reader, int column, int type)
        {
            return (T[])GetArrayData(reader, column, type);
        }

        private static string[] Split(string text)
        {
            text = (text ?? "").Trim();
            if (text.StartsWith("[") && text.EndsWith("]")) text = text.Substring(1, text.Length - 2).Trim();
            if (text.Length == 0) return new string[0];
            return Array.ConvertAll(text.Split(','), s => s.Trim());
        }
    }
}
