/*
 * Holds the station's process-wide state: the loaded configuration, the current operation mode,
 * and helpers that read that configuration. The static constructor loads the configuration on
 * first use of App. If loading fails, it archives the bad file, recreates a default configuration
 * and logs the error. Do_Defaults then makes sure the list of enabled modes is non-null and
 * non-empty. IsOpModeEnabled, GetStationName and both connection-string getters read this shared
 * configuration; the two connection strings share server and credentials and differ only in
 * catalog.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

using RenleTro.Logger;

namespace CabineTRACK.CALVENEX.RGStation
{
    public enum OperationMode
    {
        /// <summary>
        /// Startup also works as a switch: BadgeControl runs its monitor loop only when Startup is
        /// in the configured list of enabled modes.
        /// </summary>
        Startup = 0,
        Recode,
        Clamping,
        ReadTags,
        AutoPOTS,
        InitPlacard,
        SingleTagRSSI,
        RepairFinishTag,
        ScrapRepair,
        Initialize,
        KillTag
    }

    public static class App
    {
        #region PRIVATE VARIABLES...
        private static AppConfig m_ProgramConfig = null;
        private static string m_sCommonDataFolder = null;
        private static OperationMode m_CurrentOpMode;
        #endregion

        /// <summary>
        /// Replacing the configuration here does not run Do_Defaults again, so a new object's mode
        /// list is used exactly as it is.
        /// </summary>
        public static AppConfig Configuration
        {
            get { return m_ProgramConfig; }
            set { m_ProgramConfig = value; }
        }

        public static OperationMode CurrentOpMode
        {
            get { return m_CurrentOpMode; }
            set { m_CurrentOpMode = value; }
        }

        /// <summary>
        /// Startup reads as no mode set, and any value outside the enum, such as a cast integer,
        /// gives "Unknown".
        /// </summary>
        public static string ModeToString(OperationMode OpMode)
        {
            switch (OpMode)
            {
                case OperationMode.Recode: return "Recode";
                case OperationMode.Initialize: return "Initialize";
                case OperationMode.Clamping: return "Clamping";
                case OperationMode.ScrapRepair: return "Scrap/Repair";
                case OperationMode.AutoPOTS: return "Auto POTS";
                case OperationMode.InitPlacard: return "Initialize Placard";
                case OperationMode.RepairFinishTag: return "Repair Finish Tag";
                case OperationMode.KillTag: return "Kill Tag";
                case OperationMode.ReadTags: return "Read Tags";
                case OperationMode.SingleTagRSSI: return "Single Tag RSSI";
                case OperationMode.Startup: return "[NONE SET]";
                default: return "Unknown";
            }
        }

        public static bool IsOpModeEnabled(OperationMode OpMode)
        {
            // This is a linear scan that relies on Do_Defaults having made the list non-null.
            foreach (OperationMode mode in Configuration.operationModes)
            {
                if (OpMode == mode)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs once, before any App member is first used, so every other member can assume a
        /// loaded configuration.
        /// </summary>
        static App()
        {
            // Load the default configuration file.
            m_ProgramConfig = new AppConfig();
            try
            {
                m_ProgramConfig.Initialize();
                Do_Defaults();
            }
            catch (Exception configException)
            {
                // In case there is an error in the configuration file...
                //
                // Move the existing file to an archive (human readable level).
                string sConfigFileName = ((Westwind.Utilities.Configuration.JsonFileConfigurationProvider <AppConfig>)m_ProgramConfig.Provider).JsonConfigurationFile;
                string sConfigNewName = Path.Combine(Path.GetDirectoryName(sConfigFileName),
                    string.Format("{0}_ErrorArchive_{1:yyyy-MM-dd-HH-mm-ss}",
                        Path.GetFileNameWithoutExtension(sConfigFileName),
                        DateTime.Now));
                // The faulty file is moved aside before the second AppConfig initializes, so that
                // attempt starts from defaults. If this move or the second load throws, the
                // exception leaves the static constructor and App can no longer be used.
                File.Move(sConfigFileName, sConfigNewName);

                // Create a new config file with default values.
                m_ProgramConfig = new AppConfig();
                m_ProgramConfig.Initialize();
                Do_Defaults();

                AppLogger.LogMsgUncond(RenleTro.Logger.LogLevel.System, "Critical error encountered while reading the configuration: {0}", configException);
            }
        }


        /// <summary>
        /// A missing list becomes empty, and an empty list is filled with every mode in
        /// AppConfig.AvailableOperationModes, so "none listed" means "all enabled"; a non-empty
        /// list is left as it is, duplicates included.
        /// </summary>
        private static void Do_Defaults()
        {
            // Initialize operation modes.
            if (Configuration.operationModes == null)
            {
                Configuration.operationModes = new System.Collections.Generic.List<OperationMode>();
            }

            if (Configuration.operationModes.Count == 0)
            {
                Configuration.operationModes.AddRange(AppConfig.AvailableOperationModes);
            }
        }

        #region UTILITY METHODS...
        /// <summary>True while a debugger is attached; Auto POTS does not start then.</summary>
        internal static bool IsInDebugMode => System.Diagnostics.Debugger.IsAttached;

        /// <summary>
        /// Builds the path once and caches it: the common application data folder, then the company
        /// and product names with illegal file-name characters replaced by underscores. The folder
        /// is not created here.
        /// </summary>
        internal static string GetCommonDataFolder()
        {
            if (m_sCommonDataFolder == null)
            {
                m_sCommonDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                m_sCommonDataFolder = Path.Combine(m_sCommonDataFolder, RenleTro.Utility.Misc.RemoveIllegalCharsInFileName(AppConfig.AssemblyInfo.CompanyName, "_"));
                m_sCommonDataFolder = Path.Combine(m_sCommonDataFolder, RenleTro.Utility.Misc.RemoveIllegalCharsInFileName(AppConfig.AssemblyInfo.ProductName, "_"));
            }
            return m_sCommonDataFolder;
        }
        #endregion
        internal static string GetStationName(int AntId)
        {
            // Pads the name to at least eight characters and appends the first character of the
            // id's decimal text. For example, "RG1" and 23 give "RG1     _2". Longer names are
            // kept whole, and a negative id contributes "-".
            return Configuration.StationName.PadRight(8, ' ') + "_" + AntId.ToString()[0];
        }

        internal static string GetCabineTRACKConnString()
        {
            return ConnString(Configuration.SQLDataSource, Configuration.SQLCabineTRACKInitialCatalog, Configuration.SQLIntegratedSecurity, Configuration.SQLUser, Configuration.SQLPassword);
        }

        internal static string GetSnapshotConnString()
        {
            return ConnString(Configuration.SQLDataSource, Configuration.SQLSnapshotInitialCatalog, Configuration.SQLIntegratedSecurity, Configuration.SQLUser, Configuration.SQLPassword);
        }
        /// <summary>
        /// The five-second connect timeout limits how long opening a connection waits for an
        /// unreachable server.
        /// </summary>
        private static string ConnString(string DataSource, string Catalog, bool bIntegratedSecurity, string User, string Password)
        {
            // Create and configure the connection builder.
            SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder();
            connBuilder.ApplicationName = AppConfig.AssemblyInfo.ProductName;
            connBuilder.ConnectTimeout = 5;
            connBuilder.DataSource = DataSource;
            connBuilder.InitialCatalog = Catalog;
            // Turns off transparent network IP resolution, so the driver does not try addresses in
            // parallel when the data source has several.
            // Mono's SqlClient does not implement this setting and throws; it has no parallel
            // resolution to turn off there.
            try { connBuilder.TransparentNetworkIPResolution = false; } catch (NotImplementedException) { }

            // Handle integrated security; if off then append user ID and password.
            if (bIntegratedSecurity)
            {
                // Only one credential style goes into the string; with integrated security the
                // configured user and password are ignored.
                connBuilder.IntegratedSecurity = true;
            }
            else
            {
                connBuilder.IntegratedSecurity = false;
                connBuilder.UserID = User;
                connBuilder.Password = Password;
            }

            return connBuilder.ConnectionString;
        }
    }
}
