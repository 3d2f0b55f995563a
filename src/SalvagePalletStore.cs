/*
 * Keeps a local SQL Server Compact database of salvage pallet tag reads, one row per EPC, and
 * signals a wait handle while any rows are stored. Initialize must run first: it creates the
 * database file and schema if needed, opens the shared DBManager connection and loads the row
 * count. AddRow and DeleteRow then change the database through DBManager and adjust the cached
 * count m_numRows, recounting from the table whenever a change fails. GetResults reads stored rows
 * back as POLL observations without removing them; the caller removes each one with DeleteRow.
 * SetResultsEvents keeps HaveResultsEvent signaled exactly while the cached count is above zero.
 */
#region Using Directives


using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlServerCe;
using System.Threading;

using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.Data;
using RenleTro.Logger;
using System.Data;


#endregion // Using Directives


namespace CabineTRACK.CALVENEX.RGStation
{





	partial class SalvagePalletStore
	{
		#region Structs, enums and Subclasses
		

		/// <summary>
		/// Describes one table: its name, the CREATE statement, and any index statements that are
		/// run right after the table is created.
		/// </summary>
		private class TABLE_SCHEMA
		{
			public string				TableName;
			public List<string>         ColumnList;
			public string				CreateSql;
			public List<string>			IndexSql;

			public TABLE_SCHEMA(string tableName, string createSql)
			{
				TableName = tableName;
				CreateSql = createSql;
				IndexSql = new List<string>();
			}

			public TABLE_SCHEMA(string tableName, string createSql, List<string> indexSql) : this(tableName, createSql)
			{
				IndexSql = indexSql;
			}

			/// <summary>
			/// Fills ColumnList from the array; IndexSql is left as the empty list set by the
			/// chained constructor.
			/// </summary>
			public TABLE_SCHEMA(string tableName, string createSql, string columnTag, string [] columnList) : this(tableName, createSql)
			{
				ColumnList = new List<string>(columnList);
			}
		} // TABLE_SCHEMA







		#region DBManager Sub Class
		/// <summary>
		/// Runs every query on the connection inherited from SqlCeConnectionManager, which
		/// Initialize opens. NewDatabase is the exception: it builds a new file over a connection
		/// of its own.
		/// </summary>
		private class DBManager : SqlCeConnectionManager
		{
			public bool IsDatabaseFile(string dbPath)
			{
				return File.Exists(dbPath);
			}




			/// <summary>
			/// Returns false only when the catalog query throws. On success tableList holds every
			/// user table name, and is empty in a new database.
			/// </summary>
			public bool GetTableList(ref List<string> tableList)
			{
				tableList = null;
				try
				{
					tableList = new List<string>();
					IDataReader reader = ExecuteQuery(
						"select TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_TYPE = N'TABLE'"
					);
					while (reader.Read())
					{
						tableList.Add(SqlConnectionManager.GetStringValue(reader["TABLE_NAME"], "", true));
					}
					reader.Close();
					return true;
				}
				catch (Exception err) { AppLogger.LogMsg(LogLevel.ERROR, "GetTableList(): " + err); }
				return false;
			}



			/// <summary>
			/// Returns true whenever the catalog query runs. A missing table shows up as an empty
			/// colList rather than a false result.
			/// </summary>
			public bool TableExists(string tableName, ref List<string> colList)
			{
				colList = null;
				try
				{
					colList = new List<string>();
					IDataReader reader = ExecuteQuery(string.Format(
						"select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = {0}",
						SqlConnectionManager.AsValueString(tableName, 128, false)
					));
					while (reader.Read())
					{
						colList.Add(SqlConnectionManager.GetStringValue(reader["COLUMN_NAME"], "", true));
					}
					reader.Close();
					return true;
				}
				catch (Exception err) { AppLogger.LogMsg(LogLevel.ERROR, "TableExists(): " + err); }
				return false;
			}



			public bool IndexExists(string tableName, string indexName, ref bool result)
			{
				result = false;
				
				try
				{
					int cnt = 0; // Cannot Use BINARY for case sensitivity....
					cnt = ExecuteCountQuery(string.Format(
						 "select COUNT(*) from INFORMATION_SCHEMA.INDEXES where TABLE_NAME = {0} and INDEX_NAME = {1}"
						, SqlConnectionManager.AsValueString(tableName, 128, false)
						, SqlConnectionManager.AsValueString(indexName, 128, false)
					));
					// Only an exact count of one counts as found; zero or more than one gives
					// false.
					result = (cnt == 1);
					return true;
				}
				catch (Exception err) { AppLogger.LogMsg(LogLevel.ERROR, "IndexExists(): " + err); }
				return false;
			}



			/// <summary>
			/// Creates only tables that are absent; the columns of existing tables are not checked.
			/// Returns false if the connection is closed, if the table list cannot be read, or if
			/// any creation fails.
			/// </summary>
			public bool VerifySchema()
			{
				bool rc = false;
				List<string> tableList = null;

				if (!IsOpen)
				{
					return false;			// Sanity Check
				}

				if (GetTableList(ref tableList))
				{
					rc = true;
					// Walks the static schema list that the constructor fills, so a table added
					// there is created on the next verification.
					foreach (KeyValuePair<string, TABLE_SCHEMA> kvp in s_tableSchemaDict)
					{
						if (!tableList.Contains(kvp.Key))
						{

							AppLogger.LogMsg(LogLevel.INFORMATION, "Creating Table: " + kvp.Key);

							try
							{
								ExecuteNonQuery(kvp.Value.CreateSql);
								foreach (string indexStr in kvp.Value.IndexSql)
								{
									ExecuteNonQuery(indexStr);
								}

								AppLogger.LogMsg(LogLevel.INFORMATION, "Created Table: " + kvp.Key);
							}
							catch (Exception err) {
								AppLogger.LogMsg(LogLevel.WARNING, "VerifySchema error: " + err);
								// The failure is recorded, but the loop still goes on to try the
								// remaining missing tables.
								rc = false;
							}
						}
					}
				}

				return rc;
			}



			/// <summary>
			/// Creates the folder if needed and then the .sdf file, and builds the tables in it.
			/// Returns false if any step throws, such as when the file already exists.
			/// </summary>
			public bool NewDatabase(string filePath, string dbConnectStr)
			{
				try
				{
					string tmpDirPath = Path.GetDirectoryName(filePath);
					if (!Directory.Exists(tmpDirPath))
					{
						Directory.CreateDirectory(tmpDirPath);
					}

					using (SqlCeEngine eng = new SqlCeEngine(dbConnectStr))
						eng.CreateDatabase();
					using (SqlCeConnection conn = new SqlCeConnection(dbConnectStr))
					{
						conn.Open();

						// Tables are built on this short-lived connection, which is closed again
						// before Initialize opens the manager's own connection.
						CreateTables(conn);

						conn.Close();
					}

					return true;
				}
				catch (Exception err) {
					AppLogger.LogMsg(LogLevel.ERROR, "NewDatabase():", err);
				}

				return false;
			}



            /// <summary>
            /// Errors in one table's statements are logged and skipped, so the remaining tables are
            /// still attempted.
            /// </summary>
            private bool CreateTables(SqlCeConnection conn)
            {
                try
                {
                    foreach (TABLE_SCHEMA ts in s_tableSchemaDict.Values)
                    {
                        try
                        {
                            SqlCeCommand cmd = conn.CreateCommand();
                            cmd.CommandText = ts.CreateSql;
                            cmd.ExecuteNonQuery();
                            foreach (string indexSql in ts.IndexSql)
                            {
                                cmd.CommandText = indexSql;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        catch (Exception err) { AppLogger.LogMsg(LogLevel.ERROR, "ValidateSchema(): " + err); }
                    }
                    return true;
                }
                catch (Exception err) { AppLogger.LogMsg(LogLevel.ERROR, "ValidateSchema(): " + err); }
                return false;
            }




            public int GetNumRows()
            {
                return ExecuteSingleIntegerQuery("SELECT COUNT(*) FROM SalvagePallet");
            }



			/// <summary>
			/// Inserts one read stamped with the local time, formatted to the millisecond. The
			/// length limits 60, 10 and 25 match the nvarchar widths in
			/// CREATE_SalvagePallet_TABLE_SQL.
			/// </summary>
			public bool AddRow(string epcStr, string groupId, int reader, int antenna, string uid)
			{
				DateTime now = DateTime.Now;
				bool rc = false;
				try
				{
					string sqlStr = string.Format(
						"INSERT INTO SalvagePallet" + 
						" (EPCData, GroupId, ReaderId, Antenna, UserId, Timestamp)" +
						" VALUES({0}, {1}, {2}, {3}, {4}, {5})"
						, AsValueString(epcStr, 60, false)
						, AsValueString(groupId, 10, true)
						, AsValueString(reader)
						, AsValueString(antenna)
						, AsValueString(uid, 25, true)
						, AsValueString(now, "yyyy-MM-dd HH:mm:ss.fff", false)
					);

					// Because EPCData is the primary key, inserting an EPC that is already stored
					// makes SQL Server Compact throw. That lands in the catch and gives false.
					rc = ExecuteNonQuery(sqlStr) == 1;
				}
				catch (Exception err) { AppLogger.LogMsg(LogLevel.ERROR, "Store.AddRow():" + err.Message); rc = false; }
				return rc;
			}



            /// <summary>
            /// results is replaced with a new list even on failure, so callers never get null. Rows
            /// read before an error stay in it.
            /// </summary>
            public bool GetResults(int maxRows, ref List<TagObservation> results)
            {

				#region NEWSTDLIB-420	: Recovery sequence at RG station modification
				bool success = false;
				results = new List<TagObservation>();
				try
				{
					// With maxRows 50 the statement reads at most 50 rows, in no ORDER BY order.
					SqlCeDataReader reader = ExecuteQuery(string.Format("select DISTINCT TOP({0}) * FROM SalvagePallet", AsValueString(maxRows)));

					if (reader != null)
					{
						try
						{
							while (reader.Read())
							{
								TagObservation data = new TagObservation();
								data.EPCData = SqlCeConnectionManager.GetStringValue(reader["EPCData"], null);
								data.GroupId = SqlCeConnectionManager.GetStringValue(reader["GroupId"], null);
								// Null columns fall back to 1 for ReaderId and Antenna and to the
								// current time for Timestamp.
								data.ReaderId = SqlCeConnectionManager.GetIntegerValue(reader["ReaderId"], 1);
								data.Antenna = SqlCeConnectionManager.GetIntegerValue(reader["Antenna"], 1);
								data.UserId = SqlCeConnectionManager.GetStringValue(reader["UserId"], null);
								data.Timestamp = SqlCeConnectionManager.GetDateValue(reader["Timestamp"], DateTime.Now);
								data.ObsType = TagObservation.ObservationType.POLL;
								success = true;
								results.Add(data);
							}
							// Set after the loop, so an empty table still counts as success and
							// gives an empty list.
							success = true;
						}
						catch (Exception err) { AppLogger.LogMsg(LogLevel.ERROR, "Store.GetResults():" + err); success = false; }
						finally { reader.Close(); }
					}
				}
				catch (Exception err) { AppLogger.LogMsg(LogLevel.ERROR, "Store.GetResults():" + err); }

				return success;
				#endregion
			}



            public bool DeleteRow(string epcStr, int ret)
            {
                bool rc = false;
                try
                {
                    // EPCData is the primary key, so this deletes at most one row.
                    string sqlStr = string.Format("DELETE FROM SalvagePallet WHERE EPCData = {0}"
                        , AsValueString(epcStr, 60, false)
                        , AsValueString(ret));

                    // A missing EPC affects zero rows and so returns false.
                    rc = ExecuteNonQuery(sqlStr) == 1;

                }
                catch (Exception err)
                {
                    AppLogger.LogMsg(LogLevel.ERROR, string.Format("Store.DeleteRow(): {0}", err));
                    rc = false;
                }
                return rc;
            }
        } // DBManager
		#endregion
		#endregion // Structs, enums and Subclasses




		#region Constants
		/// <summary>
		/// Combined with the folder passed to the constructor to form the database path.
		/// </summary>
		const string						kDataStoreFilename = "SalvagePalletStore.sdf";

		// The station keeps salvage pallet rows, so AddRow stores them.
		const bool							IS_READER_APP = false;

		/// <summary>
		/// Written to the version file. A file holding any other first line triggers the rename in
		/// InvalidateDataOnVersionChange.
		/// </summary>
		const string						DB_SCHEMA_VERSION = "1.0";
		const string						SalvagePalletDBVersionName = "DBVersionSalvagePallet";


		/// <summary>
		/// The primary key on EPCData makes each tag appear at most once in the table.
		/// </summary>
		const string						CREATE_SalvagePallet_TABLE_SQL = 
				"CREATE TABLE SalvagePallet("
			  +		" EPCData nvarchar(60) NOT NULL,"
			  +		" GroupId nvarchar(10) NULL,"
			  +		" ReaderId int NOT NULL,"
			  +		" Antenna int NOT NULL,"
			  +		" UserId nvarchar(25),"
			  +		" Timestamp datetime NOT NULL,"
			  +		" CONSTRAINT [PK_Palletization_1] PRIMARY KEY ( EPCData )"
			  +	" )";

		#endregion // Constants



		#region Private 
		private static string[] SalvagePalletColumns = new string[]
				 { "EPCData"
				 , "GroupId"
				 , "ReaderId"
				 , "Antenna"
				 , "UserId"
				 , "Timestamp"
				 };

		#endregion // Private Members


		#region Member Variables
		private string						m_dbConnectStr;
		private string						m_dataStoreFile;

		private string						m_schemaVersionFile;

		private DBManager					m_dbMgr;

		/// <summary>
		/// True once VerifySchema has succeeded on the current open connection; Close clears it.
		/// </summary>
		private bool						m_verified;

		/// <summary>
		/// Static, yet each constructor call assigns a new list to it, so all instances share the
		/// last one built.
		/// </summary>
		private static SortedList<string, TABLE_SCHEMA> s_tableSchemaDict;




		private ManualResetEvent			m_mreRowAvail;					// RESET when empty
		/// <summary>
		/// Cached row count. It moves by one on each successful add or delete and is reread from
		/// the table after any failure.
		/// </summary>
		private int							m_numRows;
		#endregion // Members




		#region Constructors
		/// <summary>
		/// Only builds paths and objects; no file is touched until Initialize.
		/// </summary>
		public SalvagePalletStore(string dataStorePath)
		{
			m_dbMgr = new DBManager();

			m_mreRowAvail = new ManualResetEvent(false);					// RESET when empty

			s_tableSchemaDict = new SortedList<string, TABLE_SCHEMA>()
			{
				{ "SalvagePallet",			new TABLE_SCHEMA("SalvagePallet",			CREATE_SalvagePallet_TABLE_SQL) }
			};

			m_dataStoreFile = Path.Combine(dataStorePath, kDataStoreFilename);
			m_schemaVersionFile = Path.Combine(dataStorePath, "VersionSalvagePalletStore");
			// Uses the file name as the data source with no password.
			m_dbConnectStr = "Datasource =" + m_dataStoreFile + ";Persist Security Info=False;";
		}
		#endregion // Constructors




		#region Properties
		public int	NumRows
		{
			get { return m_numRows; }
		}

		public bool	IsEmpty
		{
			get { return m_numRows == 0; }
		}

		public WaitHandle HaveResultsEvent
		{
			get { return m_mreRowAvail; }
		}
		#endregion // Properties




		#region Public methods
		/// <summary>
		/// Can be called again after Close. Each call reopens the database, verifies the schema if
		/// it has not been verified yet, and reloads the count.
		/// </summary>
		public void Initialize()
		{
			InvalidateDataOnVersionChange();

			if (!m_dbMgr.IsDatabaseFile(m_dataStoreFile))
			{
				m_dbMgr.NewDatabase(m_dataStoreFile, m_dbConnectStr);
			}

			// Runs even if NewDatabase failed; IsOpen decides below whether the store is usable.
			m_dbMgr.OpenDatabase(m_dbConnectStr);

			if (m_dbMgr.IsOpen)
			{
				if (!m_verified) { m_verified = m_dbMgr.VerifySchema(); }

				m_numRows = m_dbMgr.GetNumRows();
			}
			else
			{
				// When the database cannot be opened the store reports empty, so the event below
				// is reset.
				m_numRows = 0;
			}

			SetResultsEvents();
		}




		/// <summary>
		/// If the version structure has changed, it invalidates the datasotre structure and
		/// it deletes it.
		/// Just call it upon the start of the app.
		/// </summary>
		private void InvalidateDataOnVersionChange()
		{
			// The whole check runs only when IS_READER_APP is true.
			if (IS_READER_APP)
			{
				bool writeIt = false;
				string dbVer = "";

				string dirPath = Path.GetDirectoryName(m_dataStoreFile);
				if (!Directory.Exists(dirPath)) { Directory.CreateDirectory(dirPath); }

				if (File.Exists(m_schemaVersionFile))
				{
					using (StreamReader sr = new StreamReader(m_schemaVersionFile)) // Important to close stream
					{
						dbVer = sr.ReadLine();
						// Only the first line is compared. A file whose first line is "1.0" keeps
						// the data; anything else marks it for replacement.
						if (dbVer != DB_SCHEMA_VERSION) { writeIt = true; }
					}
				}
				else
				{
					dbVer = "No Schema File found";
					writeIt = true;
				}

				if (writeIt)
				{
					AppLogger.LogMsgUncond(LogLevel.INFORMATION, "Renaming previous SalvagePallet Data ver. " + dbVer + " to include version");

					string newFileName = Path.Combine(Path.GetDirectoryName(m_schemaVersionFile)
														, "SAVED_BAD_VERSION_" + dbVer + "_DATA_SalvagePalletStore.sdf");
					if (File.Exists(m_dataStoreFile))
					{
						// Copies rather than moves, overwriting an older copy with the same name,
						// and then deletes the live file. Initialize then creates a fresh
						// database.
						File.Copy(m_dataStoreFile, newFileName, true);
					}
					File.Delete(m_dataStoreFile);

					using (StreamWriter sw = new StreamWriter(m_schemaVersionFile, false, System.Text.Encoding.UTF8))
					{
						sw.WriteLine(DB_SCHEMA_VERSION);
					}

					AppLogger.LogMsgUncond(LogLevel.INFORMATION, "RENAMED previous SalvagePallet Data ver. " + dbVer + " to include version");
                }
			}
		}



		/// <summary>
		/// Clearing m_verified makes the next Initialize verify the schema again.
		/// </summary>
		public void Close()
		{
			m_dbMgr.CloseDatabase();
			m_verified = false;
		}




		/// <summary>
		/// On success the count goes up by one; on failure it is reloaded, since the insert may or
		/// may not have taken effect.
		/// </summary>
		public void AddRow(string epcStr, string groupId, int reader, int antenna, string uid)
		{
            #region Debugging
            if (IS_READER_APP)
            {
                return;
            }
            #endregion

			if (m_dbMgr.AddRow(epcStr, groupId, reader, antenna, uid))
			{
				m_numRows += 1;
			}
			else
			{
				AppLogger.LogMsg(LogLevel.ERROR,
					"Store.AddRow(): bad row: " + epcStr + "," + groupId + "," + uid);

				m_numRows = m_dbMgr.GetNumRows();
			}

			SetResultsEvents();
		}


        #region NEWSTDLIB-420	: Recovery sequence at RG station modification

        /// <summary>
        /// Reading does not change m_numRows or the event; only DeleteRow shrinks the store.
        /// </summary>
        public bool GetResults(int maxResults, ref List<TagObservation> results)
		{
			return m_dbMgr.GetResults(maxResults, ref results);
		}

		public void DeleteRow(string epcStr, int ret)
		{
			if (m_dbMgr.DeleteRow(epcStr,ret))
			{
				// With one row stored, a successful delete drops the count to 0 and
				// SetResultsEvents resets the event.
				m_numRows -= 1;
			}
			else
			{
				AppLogger.LogMsg(LogLevel.ERROR, string.Format("Store.DeleteRow(): {0},{1}", epcStr, ret));
				m_numRows = m_dbMgr.GetNumRows();
			}

			SetResultsEvents();
		}
		#endregion
		#endregion // Public methods







		#region Private methods
		/// <summary>
		/// The event is manual-reset, so waiters stay released until the count returns to zero.
		/// </summary>
		private void SetResultsEvents()
		{
			if (m_numRows > 0) { m_mreRowAvail.Set(); } else { m_mreRowAvail.Reset(); }
		}
		#endregion // Private methods
	}
}
