// Stand-in for the plant's host server (HostServer): its tag observation store, a SQLite file
// (Mono.Data.Sqlite). TAGOBSERVATION has the columns the station's DBManager reads, so the TDS
// endpoint (TdsServer) can run DBManager's SQL against the same rows.
using System;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace HostServer
{
    public class HostStore
    {
        private readonly object _lock = new object();

        public string DatabasePath { get; private set; }

        public HostStore(string databasePath)
        {
            DatabasePath = Path.GetFullPath(databasePath);
            if (!File.Exists(DatabasePath))
            {
                SqliteConnection.CreateFile(DatabasePath);
            }
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText =
                    "CREATE TABLE IF NOT EXISTS TAGOBSERVATION (" +
                    " TAGID BIGINT NOT NULL," +
                    " STATUS_CODE NVARCHAR(6) NOT NULL," +
                    " OBSV_DTTM DATETIME NOT NULL," +
                    " EPC NVARCHAR(64)," +
                    " STATION_ID NVARCHAR(50)," +
                    " READERID INT," +
                    " ANTENNA INT," +
                    " PARAM_LOCATION NVARCHAR(50)," +
                    " PARAM_USER NVARCHAR(50)," +
                    " PARAM_LOCCODE NVARCHAR(50)," +
                    " PARAM_DEFECTCODE NVARCHAR(50)," +
                    " COMMENT NVARCHAR(255)," +
                    " PROVIDER_BASED_SCRAP BIT," +
                    " GROUP_ID NVARCHAR(50))";
                cmd.ExecuteNonQuery();
            }
        }

        public SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection("Data Source=" + DatabasePath + ";Version=3");
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Stores the observation and returns its record id. A genesis observation of a tag that
        /// already has one is reported as a duplicate; stationDuplicate when the earlier one came
        /// from the same station.
        /// </summary>
        public int AddObservation(Observation obs, string genesisCode, out bool duplicate, out bool stationDuplicate)
        {
            duplicate = false;
            stationDuplicate = false;
            DateTime ts = DateTime.ParseExact(obs.Timestamp, Wire.DateFormat, CultureInfo.InvariantCulture);
            lock (_lock)
            {
                using (SqliteConnection conn = Open())
                {
                    if (obs.TagId != 0 && !string.IsNullOrEmpty(genesisCode) && obs.StatusCode == genesisCode)
                    {
                        using (SqliteCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "SELECT STATION_ID FROM TAGOBSERVATION WHERE TAGID = @TAGID AND STATUS_CODE = @STATUS ORDER BY OBSV_DTTM";
                            cmd.Parameters.AddWithValue("@TAGID", unchecked((long)obs.TagId));
                            cmd.Parameters.AddWithValue("@STATUS", genesisCode);
                            using (SqliteDataReader reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    duplicate = true;
                                    if (!reader.IsDBNull(0) && reader.GetString(0) == obs.Station)
                                    {
                                        stationDuplicate = true;
                                    }
                                }
                            }
                        }
                    }
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText =
                            "INSERT INTO TAGOBSERVATION (TAGID, STATUS_CODE, OBSV_DTTM, EPC, STATION_ID, READERID, ANTENNA, PARAM_LOCATION, PARAM_USER, PARAM_LOCCODE, PARAM_DEFECTCODE, COMMENT, PROVIDER_BASED_SCRAP, GROUP_ID)" +
                            " VALUES (@TAGID, @STATUS, @DTTM, @EPC, @STATION, @READERID, @ANTENNA, @LOCATION, @USER, @LOCCODE, @DEFECT, @COMMENT, @PBS, @GROUP);" +
                            " SELECT last_insert_rowid();";
                        cmd.Parameters.AddWithValue("@TAGID", unchecked((long)obs.TagId));
                        cmd.Parameters.AddWithValue("@STATUS", obs.StatusCode ?? "");
                        cmd.Parameters.AddWithValue("@DTTM", ts);
                        cmd.Parameters.AddWithValue("@EPC", (object)obs.Epc ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@STATION", (object)obs.Station ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@READERID", obs.ReaderId);
                        cmd.Parameters.AddWithValue("@ANTENNA", obs.Antenna);
                        cmd.Parameters.AddWithValue("@LOCATION", (object)obs.Location ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@USER", (object)obs.UserId ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@LOCCODE", (object)obs.LocationCode ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@DEFECT", (object)obs.DefectCode ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@COMMENT", (object)obs.Comment ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@PBS", obs.ProviderBasedScrap);
                        cmd.Parameters.AddWithValue("@GROUP", (object)obs.GroupId ?? DBNull.Value);
                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
        }

        /// <summary>Number of stored observations of the tag with the given status code.</summary>
        public int CountObservations(ulong tagId, string statusCode)
        {
            lock (_lock)
            {
                using (SqliteConnection conn = Open())
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM TAGOBSERVATION WHERE TAGID = @TAGID AND STATUS_CODE = @STATUS";
                    cmd.Parameters.AddWithValue("@TAGID", unchecked((long)tagId));
                    cmd.Parameters.AddWithValue("@STATUS", statusCode ?? "");
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }
    }
}
