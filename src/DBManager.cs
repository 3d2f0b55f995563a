/*
 * Reads rows from the TAGOBSERVATION table and turns each one into a TagObservation. One query
 * filters by tag and status code over a connection it opens and disposes itself. The other lists
 * all of a tag's observations in time order over the inherited connection, which it opens on
 * demand with the string stored here. On failure both log the exception and return false.
 */
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.Data;
using RenleTro.Logger;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace CabineTRACK.CALVENEX.RGStation
{
    // DBManager class - data access layer for the station
    internal class DBManager : SqlConnectionManager
    {
        protected bool UseSQLServerCl;
        /// <summary>
        /// Used only by GetTagObservationsByTagId when the inherited connection is closed, so
        /// changing it has no effect on a connection that is already open.
        /// </summary>
        private string connectionString;

        public string Get_ConnectionString()
        {
            return connectionString;
        }
        public void Set_ConnectionString(string value)
        {
            connectionString = value;
        }

        /// <summary>
        /// Nothing is opened here; the stored string is first used by the first call that finds the
        /// inherited connection closed.
        /// </summary>
        public DBManager(string connString) : base()
        {
           this.Set_ConnectionString(connString);
        }

        /// <summary>
        /// Opens the caller's connection and reports whether it reached the Open state; the caller
        /// keeps ownership and the connection stays open on success. Any exception from Open is
        /// logged as a warning and returned in errMsg, which stays null on success.
        /// </summary>
        internal static bool CheckServerConnection(SqlConnection connection, out string errMsg)
        {
            bool flag = false;
            errMsg = null;
            try
            {
                connection.Open();
                flag = connection.State == ConnectionState.Open;
            }
            catch (Exception ex)
            {
                flag = false;
                errMsg = ex.Message;
                AppLogger.LogMsg(LogLevel.Warning, "Database connection error: " + ex.Message);
            }
            return flag;
        }

        /// <summary>
        /// Uses its own connection from App.GetCabineTRACKConnString(), not the string stored on this
        /// instance. It is disposed when the method returns.
        /// </summary>
        public bool GetTagObservationsByObsType(ulong tagID, TagObservation.ObservationType theObsType, out List<TagObservation> tagObservations)
        {
            tagObservations = null;

            using (SqlConnection conn = new SqlConnection(App.GetCabineTRACKConnString()))
            {
                if (!DBManager.CheckServerConnection(conn, out _))
                {
                    // A failed connection reports the same result as a failed query.
                    return false;
                }

                try
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.CommandText = "select * from TAGOBSERVATION where TAGID = @TAGID and STATUS_CODE = @PARAM_STATUS";
                        command.Parameters.Add(AsSqlParameter("@TAGID", tagID));
                        // The status sent is the string form of the observation type, and each
                        // row's STATUS_CODE is read back into the item through SetObsType.
                        command.Parameters.Add(AsSqlParameter("@PARAM_STATUS", TagObservation.ObservationTypeToString(theObsType), 6, false));

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            // The list exists only once the reader does, so false with a null list
                            // means failure before the query ran; a failure during a later row
                            // returns false alongside the rows already added.
                            tagObservations = new List<TagObservation>();

                            while (reader.Read())
                            {
                                // Null columns fall back to DateTime.MinValue, 0, false or an
                                // empty string, except location, user and location code, whose
                                // fallback is null.
                                TagObservation item = new TagObservation()
                                {
                                    Timestamp = GetDateValue(reader["OBSV_DTTM"], DateTime.MinValue),
                                    EPCData = GetStringValue(reader["EPC"], "", true),
                                    StationName = GetStringValue(reader["STATION_ID"], "", true),
                                    ReaderId = GetIntegerValue(reader["READERID"], 0),
                                    Antenna = GetIntegerValue(reader["ANTENNA"], 0),
                                    Location = GetStringValue(reader["PARAM_LOCATION"], null, true),
                                    UserId = GetStringValue(reader["PARAM_USER"], null, true),
                                    LocationCode = GetStringValue(reader["PARAM_LOCCODE"], null, true),
                                    DefectCode = GetStringValue(reader["PARAM_DEFECTCODE"], "", true),
                                    Comment = GetStringValue(reader["COMMENT"], "", true),
                                    ProviderBasedScrap = GetBooleanValue(reader["PROVIDER_BASED_SCRAP"], false),
                                    GroupId = GetStringValue(reader["GROUP_ID"], "", true)
                                };

                                item.SetObsType(GetStringValue(reader["STATUS_CODE"], string.Empty, true));
                                tagObservations.Add(item);
                            }
                            // Returning inside the using blocks still disposes the reader, command
                            // and connection.
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppLogger.LogMsg(LogLevel.Error, string.Format("DBManager::GetTagObservationsByObsType exception {0}", ex));
                }
            }
            return false;
        }


        public bool GetTagObservationsByTagId(ulong tagId, out List<TagObservation> tagObservations)
        {
            tagObservations = null;

            // The inherited connection persists across calls, so it is opened only when the base
            // reports it closed.
            if (!base.IsOpen)
            {
                base.OpenDatabase(this.Get_ConnectionString(), 5);
            }

            // Checked again because OpenDatabase can leave it closed, and then the out list stays
            // null.
            if (!base.IsOpen)
            {
                return false;
            }

            // The tag id goes into the SQL text through AsValueString rather than a parameter, and
            // rows come back oldest first by observation time.
            string sql = string.Format(" SELECT TAGOBSERVATION.* FROM TAGOBSERVATION  WHERE TAGID = {0} ORDER BY TAGOBSERVATION.OBSV_DTTM ", SqlConnectionManager.AsValueString(tagId));

            SqlDataReader reader = null;
            try
            {
                // If ExecuteQuery throws, both the reader and the list stay null.
                reader = this.ExecuteQuery(sql);
                tagObservations = new List<TagObservation>();
                while (reader.Read())
                {
                    TagObservation item = new TagObservation
                    {
                        Timestamp = SqlConnectionManager.GetDateValue(reader["OBSV_DTTM"], DateTime.MinValue),
                        EPCData = SqlConnectionManager.GetStringValue(reader["EPC"], "", true),
                        StationName = SqlConnectionManager.GetStringValue(reader["STATION_ID"], "", true),
                        ReaderId = SqlConnectionManager.GetIntegerValue(reader["READERID"], 0),
                        Antenna = SqlConnectionManager.GetIntegerValue(reader["ANTENNA"], 0),
                        Location = SqlConnectionManager.GetStringValue(reader["PARAM_LOCATION"], null, true),
                        UserId = SqlConnectionManager.GetStringValue(reader["PARAM_USER"], null, true),
                        LocationCode = SqlConnectionManager.GetStringValue(reader["PARAM_LOCCODE"], null, true),
                        DefectCode = SqlConnectionManager.GetStringValue(reader["PARAM_DEFECTCODE"], "", true),
                        Comment = SqlConnectionManager.GetStringValue(reader["COMMENT"], "", true),
                        ProviderBasedScrap = SqlConnectionManager.GetBooleanValue(reader["PROVIDER_BASED_SCRAP"], false),
                        GroupId = SqlConnectionManager.GetStringValue(reader["GROUP_ID"], "", true)
                    };
                    item.SetObsType(SqlConnectionManager.GetStringValue(reader["STATUS_CODE"], string.Empty, true));
                    tagObservations.Add(item);
                }
                return true;
            }
            catch (Exception ex2)
            {
                AppLogger.LogMsg(LogLevel.Error, string.Format("GetTagObservationsByTagId exception {0}", ex2));
            }
            finally
            {
                // Only the reader is closed; the inherited connection is left open for later
                // calls.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return false;
        }
    }
}
