// Stand-in for the outside company library's SQL Server Compact helper
// (RenleTro.Data.SqlCeConnectionManager): not the vendor's code. It holds one SqlCeConnection (the
// System.Data.SqlServerCe stand-in, a SQLite file) and runs queries on it; the static value helpers
// come from SqlConnectionManager.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;

namespace RenleTro.Data
{
    public class SqlCeConnectionManager : SqlConnectionManager
    {
        private SqlCeConnection _ceConnection;
        private readonly List<SqlCeDataReader> _readers = new List<SqlCeDataReader>();

        public SqlCeConnectionManager() { }

        /// <summary>True while the database is open.</summary>
        public new bool IsOpen
        {
            get { return _ceConnection != null && _ceConnection.State == ConnectionState.Open; }
        }

        /// <summary>Opens the database file the connection string names. False (logged) on failure.</summary>
        public new bool OpenDatabase(string cs)
        {
            CloseDatabase();
            try
            {
                _ceConnection = new SqlCeConnection(cs);
                _ceConnection.Open();
                return true;
            }
            catch (Exception ex)
            {
                RenleTro.Logger.AppLogger.LogMsg(RenleTro.Logger.LogLevel.Error, "OpenDatabase failed: {0}", ex.Message);
                _ceConnection = null;
                return false;
            }
        }

        /// <summary>Closes the database, and with it every reader still open on it.</summary>
        public new void CloseDatabase()
        {
            foreach (SqlCeDataReader r in _readers)
            {
                try { r.Close(); } catch (Exception) { }
            }
            _readers.Clear();
            if (_ceConnection != null)
            {
                try { _ceConnection.Close(); } catch (Exception) { }
                _ceConnection = null;
            }
        }

        /// <summary>Runs the query; the caller closes the reader (CloseDatabase closes any left open). Throws on failure.</summary>
        public new SqlCeDataReader ExecuteQuery(string sql)
        {
            SqlCeDataReader reader = NewCommand(sql).ExecuteReader();
            _readers.RemoveAll(r => r.IsClosed);
            _readers.Add(reader);
            return reader;
        }

        /// <summary>Runs the statement and returns the number of rows it changed. Throws on failure.</summary>
        public int ExecuteNonQuery(string sql)
        {
            return NewCommand(sql).ExecuteNonQuery();
        }

        /// <summary>The count (first column of the first row) the query returns; 0 for no row. Throws on failure.</summary>
        public int ExecuteCountQuery(string sql)
        {
            return GetIntegerValue(NewCommand(sql).ExecuteScalar(), 0);
        }

        /// <summary>The integer (first column of the first row) the query returns; 0 (logged) for no row or on failure.</summary>
        public int ExecuteSingleIntegerQuery(string sql)
        {
            try
            {
                return GetIntegerValue(NewCommand(sql).ExecuteScalar(), 0);
            }
            catch (Exception ex)
            {
                RenleTro.Logger.AppLogger.LogMsg(RenleTro.Logger.LogLevel.Error, "ExecuteSingleIntegerQuery failed: {0}", ex.Message);
                return 0;
            }
        }

        private SqlCeCommand NewCommand(string sql)
        {
            if (!IsOpen) throw new InvalidOperationException("The database is not open.");
            SqlCeCommand cmd = _ceConnection.CreateCommand();
            cmd.CommandText = sql;
            return cmd;
        }
    }
}
