// Stand-in for the outside company library's SQL Server helper (RenleTro.Data.SqlConnectionManager):
// not the vendor's code. It holds one System.Data.SqlClient connection, runs queries on it and
// offers static helpers that build parameters, write values as SQL literals and read column
// values with defaults for NULL.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace RenleTro.Data
{
    public class SqlConnectionManager
    {
        private SqlConnection _connection;

        public SqlConnectionManager() { }

        /// <summary>True while the connection is open.</summary>
        public bool IsOpen
        {
            get { return _connection != null && _connection.State == ConnectionState.Open; }
        }

        /// <summary>The open connection, or null.</summary>
        protected SqlConnection Connection { get { return _connection; } }

        /// <summary>Opens the connection; timeoutSeconds replaces the connect timeout of the string. False (logged) on failure.</summary>
        public bool OpenDatabase(string cs, int timeoutSeconds = 15)
        {
            CloseDatabase();
            try
            {
                SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(cs);
                b.ConnectTimeout = timeoutSeconds;
                _connection = new SqlConnection(b.ConnectionString);
                _connection.Open();
                return true;
            }
            catch (Exception ex)
            {
                RenleTro.Logger.AppLogger.LogMsg(RenleTro.Logger.LogLevel.Error, "OpenDatabase failed: {0}", ex.Message);
                if (_connection != null) _connection.Dispose();
                _connection = null;
                return false;
            }
        }

        public void CloseDatabase()
        {
            if (_connection != null)
            {
                try { _connection.Close(); } catch (Exception) { }
                _connection.Dispose();
                _connection = null;
            }
        }

        /// <summary>Runs the query on the open connection; the caller closes the reader.</summary>
        public SqlDataReader ExecuteQuery(string sql)
        {
            if (!IsOpen) throw new InvalidOperationException("The database is not open.");
            using (SqlCommand cmd = _connection.CreateCommand())
            {
                cmd.CommandText = sql;
                return cmd.ExecuteReader();
            }
        }

        #region Static helpers

        public static SqlParameter AsSqlParameter(string name, object value)
        {
            // SqlClient has no UInt64 type: a tag id (56 bits) goes as bigint.
            if (value is ulong) value = unchecked((long)(ulong)value);
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        /// <summary>An nvarchar parameter of the given size; a null value becomes DBNull when nullable, else "". Longer text is cut.</summary>
        public static SqlParameter AsSqlParameter(string name, string value, int size, bool nullable)
        {
            SqlParameter p = new SqlParameter(name, SqlDbType.NVarChar, size);
            if (value == null)
                p.Value = nullable ? (object)DBNull.Value : "";
            else
                p.Value = (size > 0 && value.Length > size) ? value.Substring(0, size) : value;
            return p;
        }

        /// <summary>The value as an SQL literal: NULL, numbers invariant, text and dates quoted with quotes doubled, bools 1/0.</summary>
        public static string AsValueString(object value)
        {
            if (value == null || value is DBNull) return "NULL";
            if (value is string) return Quote((string)value);
            if (value is bool) return ((bool)value) ? "1" : "0";
            if (value is DateTime) return Quote(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            if (value is Enum) return Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
            IFormattable f = value as IFormattable;
            if (f != null) return f.ToString(null, CultureInfo.InvariantCulture);
            return Quote(value.ToString());
        }

        /// <summary>Text cut to maxLength (0 or less: no limit) and quoted; null gives NULL when nullable, else ''.</summary>
        public static string AsValueString(string value, int maxLength, bool nullable)
        {
            if (value == null) return nullable ? "NULL" : "''";
            if (maxLength > 0 && value.Length > maxLength) value = value.Substring(0, maxLength);
            return Quote(value);
        }

        /// <summary>The date formatted and quoted; DateTime.MinValue gives NULL when nullable.</summary>
        public static string AsValueString(DateTime value, string format, bool nullable)
        {
            if (nullable && value == DateTime.MinValue) return "NULL";
            return Quote(value.ToString(format, CultureInfo.InvariantCulture));
        }

        private static string Quote(string s)
        {
            return "'" + s.Replace("'", "''") + "'";
        }

        public static DateTime GetDateValue(object value, DateTime defaultValue)
        {
            if (value == null || value is DBNull) return defaultValue;
            if (value is DateTime) return (DateTime)value;
            DateTime d;
            return DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : defaultValue;
        }

        public static string GetStringValue(object value, string defaultValue)
        {
            return GetStringValue(value, defaultValue, false);
        }

        /// <summary>The value as text, trimmed when trim is set; NULL gives the default.</summary>
        public static string GetStringValue(object value, string defaultValue, bool trim)
        {
            if (value == null || value is DBNull) return defaultValue;
            string s = Convert.ToString(value, CultureInfo.InvariantCulture);
            return trim ? s.Trim() : s;
        }

        public static int GetIntegerValue(object value, int defaultValue)
        {
            if (value == null || value is DBNull) return defaultValue;
            try { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }
            catch (Exception) { return defaultValue; }
        }

        public static bool GetBooleanValue(object value, bool defaultValue)
        {
            if (value == null || value is DBNull) return defaultValue;
            if (value is bool) return (bool)value;
            string s = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            bool b;
            if (bool.TryParse(s, out b)) return b;
            long n;
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return n != 0;
            if (s.Equals("Y", StringComparison.OrdinalIgnoreCase)) return true;
            if (s.Equals("N", StringComparison.OrdinalIgnoreCase)) return false;
            return defaultValue;
        }

        #endregion
    }
}
