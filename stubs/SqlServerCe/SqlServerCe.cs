// Stand-in for Microsoft SQL Server Compact (System.Data.SqlServerCe): not the vendor's code.
// It keeps the ".sdf" database as a SQLite file (Mono.Data.Sqlite) at the path the connection
// string's Data Source names, and translates the few SQL Server Compact forms the program's SQL
// uses (see SqlCeSql) before SQLite runs them. Only the members the program calls exist.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>Reads the Data Source of an SQL Server Compact connection string.</summary>
    internal static class SqlCeConnectionString
    {
        /// <summary>The SQLite connection string for the file the SQL CE string names.</summary>
        public static string ToSqlite(string connectionString, bool failIfMissing)
        {
            string path = null;
            foreach (string part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string key = part.Substring(0, eq).Replace(" ", "").Trim().ToLowerInvariant();
                // Only Data Source is taken from the string; other keywords such as Password are
                // ignored in this stub, whereas SQL Server Compact applies them.
                if (key == "datasource")
                {
                    path = part.Substring(eq + 1).Trim().Trim('"', '\'');
                }
            }
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("The connection string names no Data Source.");
            SqliteConnectionStringBuilder b = new SqliteConnectionStringBuilder();
            b.DataSource = path;
            b.FailIfMissing = failIfMissing;
            return b.ConnectionString;
        }

        public static string FilePath(string connectionString)
        {
            return new SqliteConnectionStringBuilder(ToSqlite(connectionString, false)).DataSource;
        }
    }

    public class SqlCeEngine : IDisposable
    {
        private readonly string _connectionString;

        public SqlCeEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>Creates the empty database file; throws if it already exists.</summary>
        public void CreateDatabase()
        {
            string path = SqlCeConnectionString.FilePath(_connectionString);
            // An existing file gives an IOException in this stub, whereas SQL Server Compact's
            // CreateDatabase throws a SqlCeException.
            if (File.Exists(path))
                throw new IOException("The database file already exists: " + path);
            SqliteConnection.CreateFile(path);
        }

        public void Dispose() { }
    }

    public class SqlCeConnection : IDisposable
    {
        private readonly string _connectionString;
        private SqliteConnection _connection;

        public SqlCeConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        public string ConnectionString { get { return _connectionString; } }

        public ConnectionState State
        {
            get { return _connection == null ? ConnectionState.Closed : _connection.State; }
        }

        internal SqliteConnection Inner { get { return _connection; } }

        /// <summary>Opens the existing database file; a missing file throws, as SQL CE does.</summary>
        public void Open()
        {
            // Opening a connection that is already open returns without effect in this stub,
            // whereas SQL Server Compact's SqlCeConnection.Open throws InvalidOperationException.
            if (_connection != null && _connection.State == ConnectionState.Open) return;
            _connection = new SqliteConnection(SqlCeConnectionString.ToSqlite(_connectionString, true));
            _connection.Open();
        }

        public void Close()
        {
            if (_connection != null)
            {
                _connection.Close();
                _connection.Dispose();
                _connection = null;
            }
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(null, this);
        }

        public void Dispose() { Close(); }
    }

    public class SqlCeCommand : IDisposable
    {
        public SqlCeCommand() { }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public SqlCeConnection Connection { get; set; }

        private SqliteCommand NewInner()
        {
            if (Connection == null || Connection.Inner == null)
                throw new InvalidOperationException("The connection is not open.");
            SqliteCommand cmd = Connection.Inner.CreateCommand();
            cmd.CommandText = SqlCeSql.Translate(CommandText);
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = NewInner())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = NewInner())
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>The caller closes the reader; closing it also releases the command.</summary>
        public SqlCeDataReader ExecuteReader()
        {
            SqliteCommand cmd = NewInner();
            try
            {
                return new SqlCeDataReader(cmd.ExecuteReader(), cmd);
            }
            catch
            {
                cmd.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub; each SQLite command is created per call and disposed
        /// there, or by the reader that wraps it.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>Forwards every call to the SQLite reader it wraps.</summary>
    public class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteDataReader _reader;
        private readonly SqliteCommand _command;

        internal SqlCeDataReader(SqliteDataReader reader, SqliteCommand command)
        {
            _reader = reader;
            _command = command;
        }

        public override void Close()
        {
            if (!_reader.IsClosed) _reader.Close();
            _command.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override bool Read() { return _reader.Read(); }
        public override bool NextResult() { return _reader.NextResult(); }
        public override int Depth { get { return _reader.Depth; } }
        public override int FieldCount { get { return _reader.FieldCount; } }
        public override bool HasRows { get { return _reader.HasRows; } }
        public override bool IsClosed { get { return _reader.IsClosed; } }
        public override int RecordsAffected { get { return _reader.RecordsAffected; } }
        public override object this[int ordinal] { get { return _reader.GetValue(ordinal); } }
        public override object this[string name] { get { return _reader.GetValue(_reader.GetOrdinal(name)); } }
        public override bool GetBoolean(int ordinal) { return _reader.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return _reader.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return _reader.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return _reader.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return _reader.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return _reader.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return _reader.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return _reader.GetEnumerator(); }
        public override Type GetFieldType(int ordinal) { return _reader.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return _reader.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return _reader.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return _reader.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return _reader.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return _reader.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return _reader.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _reader.GetOrdinal(name); }
        public override DataTable GetSchemaTable() { return _reader.GetSchemaTable(); }
        public override string GetString(int ordinal) { return _reader.GetString(ordinal); }
        public override object GetValue(int ordinal) { return _reader.GetValue(ordinal); }
        public override int GetValues(object[] values) { return _reader.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return _reader.IsDBNull(ordinal); }
    }
}
