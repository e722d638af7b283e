/*
 * Keeps at most one SQLiteHelper per EDataTableType in a static dictionary: Initialize opens or
 * replaces the helper for a kind, GetSqLiteHelper looks it up, and CloseSql closes it and drops
 * it.
 */
using System;
using System.Collections.Generic;

namespace SqliteDriver
{
    public class SqliteException : Exception
    {
        public SqliteException(string message) : base(message)
        {
        }
    }

    public class SqliteManager
    {
        /// <summary>
        /// The 3 is only the starting capacity; more kinds can be added.
        /// </summary>
        private static Dictionary<EDataTableType, SQLiteHelper> _liteHelpers =
            new Dictionary<EDataTableType, SQLiteHelper>(3);

        /// <summary>
        /// For a kind already present, the existing helper is closed and replaced by a new one
        /// built from dbPath, onLog and onError.
        /// </summary>
        public static SQLiteHelper Initialize(EDataTableType dataTableType, string dbPath, Action<string> onLog,
            Action<string> onError)
        {
            if (_liteHelpers.ContainsKey(dataTableType))
            {
                _liteHelpers[dataTableType].CloseSql();
                _liteHelpers[dataTableType] = new SQLiteHelper(dbPath, onLog, onError);
            }
            else
            {
                SQLiteHelper liteHelper = new SQLiteHelper(dbPath, onLog, onError);
                _liteHelpers.Add(dataTableType, liteHelper);
            }

            // Returns the helper just stored, so callers get the new instance even when an old one
            // was replaced.
            return _liteHelpers[dataTableType];
        }

        public static void CloseSql(EDataTableType dataTableType)
        {
            if (_liteHelpers.ContainsKey(dataTableType))
            {
                _liteHelpers[dataTableType].CloseSql();
                // Removing after closing means a later GetSqLiteHelper returns null until
                // Initialize is called again.
                _liteHelpers.Remove(dataTableType);
            }
        }

        public static SQLiteHelper GetSqLiteHelper(EDataTableType dataTableType)
        {
            if (_liteHelpers.ContainsKey(dataTableType))
            {
                return _liteHelpers[dataTableType];
            }

            // Null for a kind never initialized or already closed; callers must check before use.
            return null;
        }
    }
}
