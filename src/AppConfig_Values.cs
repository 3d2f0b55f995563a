/*
 * Declares the saved settings and the values they start with. Each public auto-property is a
 * setting that the JSON provider reads and writes, and each Default constant or readonly field
 * next to it is copied in by SetDefaults when an AppConfig is built. Point and TimeSpan defaults
 * are readonly fields because those types cannot be const, and the TimeSpan ones are parsed for
 * each instance. The static array of operation modes is shared by all instances and, being static,
 * is not one of the saved properties.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using Westwind.Utilities.Configuration;
using System.Collections.Generic;


namespace CabineTRACK.CALVENEX.RGStation
{
    //*********************************************************************
    //  AppConfig
    //
    /// <summary>Persistable app config data</summary>
    //*********************************************************************
    public partial class AppConfig : AppConfiguration
    {
        /// <summary>
        /// This is internal and const, so code in this assembly gets the text compiled in. It is
        /// not a setting, and SetDefaults does not touch it.
        /// </summary>
        internal const string ApplicationName = "CabineTrack.CALVENEX.RGStation";

        #region Default settings values
        //*********************************************************************
        /// <summary>Default values for the application settings</summary>
        //*********************************************************************
        private const string             DefaultCoreEndpointName = "netTCP_DP";
        /// <summary>
        /// The host address and the SQL data source default to the same address but are separate
        /// settings, so changing one in the file leaves the other as it was.
        /// </summary>
        private const string             DefaultHostIPAdrs = "10.0.26.1";
        private const string             DefaultSQLDataSource = @"10.0.26.1\SQLExpress";     
        private const bool               DefaultVerboseLoggingEnabled  = false;
        private static readonly Point    DefaultLocation = new Point(0, 0);
        private static readonly FormWindowState DefaultWindowState = FormWindowState.Normal;
        /// <summary>
        /// These four defaults are assigned as written. All four are named in PropertiesToEncrypt
        /// in OnCreateDefaultProvider, so the file holds them in encrypted form rather than as
        /// these literals.
        /// </summary>
        private const string DefaultInstalledResourceCode = "VszE3PyWU0sG/AwIowG+JPE7SRSE1dmElTzA26m7uJo=";
        private const string DefaultInstalledResourceCode2 = "IuRt0b0Wzqjnj3dIbqMTrD+K8PVMfD9WvHN7IAE8ktQ=";
        private const string DefaultInstalledResourceCode3 = "8nGhIr9CMMfCF7TLimb4tDJbnBghYn3KFpJP/zLWqnE=";
        private const string DefaultInstalledResourceCode4 = "zmA3dBNWmemr39ZesfJzN3TaWK+ReCUo6C71+e/bj7o=";
        private const string DefaultRG900_SerialNumber = "";
        private const int    DefaultRG900_Antenna = 1;  
        /// <summary>
        /// This reader default is 21 dBm, while the per-mode powers below start at 20 or 25 dBm.
        /// </summary>
        private const double DefaultRG900_TxPower_dBm = 21;
        private const int    DefaultHostPort = 14230;
        private const string DefaultSQLSnapshotInitialCatalog = "CALVENEXSnapshot";
        private const string DefaultSQLCabineTRACKInitialCatalog = "CabineTRACK";
        private const bool   DefaultSQLIntegratedSecurity = false;
        /// <summary>
        /// SQLPassword is in the encrypted list but SQLUser is not, so the user name is written to
        /// the file as plain text.
        /// </summary>
        private const string DefaultSQLUser = "rgstation";
        private const string DefaultSQLPassword = "rgstation";
        /// <summary>
        /// The four CALVENEX96 defaults are bytes, so a stored value above 255 cannot be loaded into
        /// these properties.
        /// </summary>
        private const byte   DefaultCALVENEX96_FilterValue = 0;
        private const byte  DefaultCALVENEX96_MfrCode = 1;
        private const byte  DefaultCALVENEX96_PlantCode = 0;
        private const byte  DefaultCALVENEX96_StationId = 0;
        private const int   DefaultLastShiftNum = 0;
        /// <summary>
        /// The property is also ushort, so LastSerialNumber holds 0..65535, and a stored value
        /// outside that range cannot be loaded.
        /// </summary>
        private const ushort DefaultLastSerialNumber = 0;
        private const string DefaultLastItemNumber = "";
        /// <summary>
        /// TimeSpan.Parse runs whenever an AppConfig is built, so these texts must stay well-formed
        /// times (the shifts start at 06:00, 14:00 and 22:00). These are instance fields, not
        /// static, because they are readonly and not const.
        /// </summary>
        private readonly TimeSpan DefaultShift1StartTime = TimeSpan.Parse("06:00:00");  
        private readonly TimeSpan DefaultShift2StartTime = TimeSpan.Parse("14:00:00"); 
        private readonly TimeSpan DefaultShift3StartTime = TimeSpan.Parse("22:00:00");  
        /// <summary>
        /// This goes through the same parse; the default inactivity timeout is 15 minutes.
        /// </summary>
        private readonly TimeSpan DefaultInactivityTimeout = TimeSpan.Parse("00:15:00");
        #endregion

        #region User settings values
        //*********************************************************************
        /// <summary>Default values for the user settings</summary>
        //*********************************************************************
        private const double DefaultRecodeTxPower_dBm = 25.0;
        /// <summary>
        /// Initialize is the only per-mode power that starts at 20.0 dBm; every other mode power
        /// here starts at 25.0.
        /// </summary>
        private const double DefaultInitializeTxPower_dBm = 20.0;
        private const double DefaultClampingTxPower_dBm = 25.0;
        private const double DefaultScrapRepairTxPower_dBm = 25.0;
        private const string DefaultDefectLocationTypeSR = "PQMSOL";
        private const string DefaultDefectLocationCodeSR = "WWDRS";
        private const string DefaultDefectLocationType_StainedSR = "";
        private const string DefaultDefectLocationCode_StainedSR = "";
        private const string DefaultDefectLocationType_FinishedSR = "";
        private const string DefaultDefectLocationCode_FinishedSR = "";
        private const string DefaultDefectLocationType_GlazedSR = "";
        private const string DefaultDefectLocationCode_GlazedSR = "";
        /// <summary>
        /// Nothing in this class limits these ints to one or five digits. A prefix of 1, a next
        /// serial of 1 and the suffix "HM" are only starting values.
        /// </summary>
        private const int DefaultReportIdSingleDigitPrefixSR = 1;
        private const int DefaultReportIdNext5DigitSerialValueSR = 1;
        private const string DefaultReportIdTwoCharacterSuffixSR = "HM";
        private const string DefaultPalletReportHeadingSR = "Inventory 18";
        private const string DefaultStationName = "";
        /// <summary>
        /// Because this is a byte, ExpectedProcCodeSR is limited to 0..255 by its type.
        /// </summary>
        private const byte   DefaultExpectedProcCodeSR = 0;
        /// <summary>
        /// This is kept as a string so the leading zero survives; stored as a number, "03" would
        /// become 3.
        /// </summary>
        private const string DefaultLocationIdSR = "03";
        private const bool DefaultUseSalvagePalletSR = false;
        private const bool DefaultLongTermStorageEnabledSR = false;
        private const bool DefaultScrapEnabledSR = false;
        private const bool DefaultSalvageEnabledSR = false;
        private const bool DefaultProviderLocationEnabledSR = false;
        private const bool DefaultScrapAreaEnabledSR = false;
        private const string DefaultScrapAreaGroupSR = "";
        /// <summary>
        /// The starting repair limit is 5. The property is a plain int with no range check in this
        /// class.
        /// </summary>
        private const int    DefaultMaxRepairCountSR = 5;
        private const double DefaultAutoPOTSTxPower_dBm = 25.0;
        private const double DefaultInitPlacardTxPower_dBm = 25.0;
        private const double DefaultFinishRepairTxPower_dBm = 25.0;
        private const double DefaultKillTxPower_dBm = 25.0;
        private const double DefaultReadTxPower_dBm = 25.0;
        private const double DefaultSingleTagRSSITxPower_dBm = 25.0;
        #endregion

        #region Badge Reader settings values
        //*********************************************************************
        //  user settings for the badge reader
        //*********************************************************************
        private const string DefaultBadgeReaderComPort = "COM1";
        /// <summary>
        /// Because this is a uint, a negative location id in the file cannot be loaded into
        /// BadgeReaderLocationId.
        /// </summary>
        private const uint DefaultBadgeReaderLocationId = 0;
        private const bool DefaultBadgeReaderIsUSB = false;
        #endregion

        #region Recode Specific settings
        /// <summary>
        /// Recode starts with a reason required and the duplicate-tag warning turned on. The
        /// disable state itself starts false, so a newly built instance is not already disabled.
        /// </summary>
        private const bool DefaultRecodeReasonRequired = true;
        private const bool DefaultDuplicateTagWarnAndDisable = true;
        private const  bool DefaultInDuplicateTagDisableState = false;
        private const  bool DefaultMultiTagScanning = false;
        /// <summary>
        /// SetDefaults copies this into the DefaultMode property. Recode is also the first entry of
        /// AvailableOperationModes.
        /// </summary>
        private const OperationMode DefaultOperationMode = OperationMode.Recode;
        #endregion

        #region Configuration sub-classes

        /// <summary>
        /// This array is static, so every AppConfig shares it and it is not saved with the
        /// settings. It lists ten modes, and each has a similarly named _dBm setting in this class
        /// (RepairFinishTag pairs with FinishRepairTxPower_dBm). Nothing here links a mode to its
        /// power.
        /// </summary>
        internal static readonly OperationMode[] AvailableOperationModes = new OperationMode[]
        {
            OperationMode.Recode,
            OperationMode.Initialize,
            OperationMode.Clamping,
            OperationMode.InitPlacard,
            OperationMode.RepairFinishTag,
            OperationMode.KillTag,
            OperationMode.ReadTags,
            OperationMode.SingleTagRSSI,
            OperationMode.ScrapRepair,
            OperationMode.AutoPOTS
        };
        #endregion

        #region Settings
        /// <summary>
        /// Each public read/write property below is a saved setting. Every one except
        /// operationModes gets its starting value from SetDefaults.
        /// </summary>
        public bool VerboseLoggingEnabled { get; set; }
        public Point Location { get; set; }
        public FormWindowState WindowState { get; set; }
        public string InstalledResourceCode { get; set; }
        public string InstalledResourceCode2 { get; set; }
        public string InstalledResourceCode3 { get; set; }
        public string InstalledResourceCode4 { get; set; }
        public string RG900_SerialNumber { get; set; }
        /// <summary>
        /// This is a byte filled from an int constant, so a stored antenna number above 255 cannot
        /// be loaded.
        /// </summary>
        public byte RG900_Antenna { get; set; }
        public double RG900_TxPower_dBm { get; set; }
        public string HostIPAdrs { get; set; }
        public int HostPort { get; set; }
        public string CoreEndpointName { get; set; }
        public string SQLDataSource { get; set; }
        public string SQLSnapshotInitialCatalog { get; set; }
        public string SQLCabineTRACKInitialCatalog { get; set; }
        public bool SQLIntegratedSecurity { get; set; }
        public string SQLUser { get; set; }
        public string SQLPassword { get; set; }
        public byte CALVENEX96_FilterValue { get; set; }
        public byte CALVENEX96_MfrCode { get; set; }
        public byte CALVENEX96_PlantCode { get; set; }
        public byte CALVENEX96_StationId { get; set; }
        public DateTime LastStartShiftDateTime { get; set; }
        public int LastShiftNum { get; set; }
        public ushort LastSerialNumber { get; set; }
        /// <summary>
        /// These are times of day stored as TimeSpan. The defaults split the day into three 8-hour
        /// shifts: 06:00 to 14:00, 14:00 to 22:00, and 22:00 to 06:00 (6 + 24 − 22 = 8).
        /// </summary>
        public TimeSpan Shift1StartTime { get; set; }
        public TimeSpan Shift2StartTime { get; set; }
        public TimeSpan Shift3StartTime { get; set; }
        public string LastItemNumber { get; set; }
        public double RecodeTxPower_dBm { get; set; }
        public double InitializeTxPower_dBm { get; set; }
        public double ClampingTxPower_dBm { get; set; }
        public double ScrapRepairTxPower_dBm { get; set; }
        public string StationName { get; set; }
        public string DefectLocationTypeSR { get; set; }
        public string DefectLocationCodeSR { get; set; }
        public string DefectLocationType_StainedSR { get; set; }
        public string DefectLocationCode_StainedSR { get; set; }
        public string DefectLocationType_FinishedSR { get; set; }
        public string DefectLocationCode_FinishedSR { get; set; }
        public string DefectLocationType_GlazedSR { get; set; }
        public string DefectLocationCode_GlazedSR { get; set; }
        public int ReportIdSingleDigitPrefixSR { get; set; }
        public int ReportIdNext5DigitSerialValueSR { get; set; }
        public string ReportIdTwoCharacterSuffixSR { get; set; }
        public string PalletReportHeadingSR { get; set; }
        public byte ExpectedProcCodeSR { get; set; }
        public string LocationIdSR { get; set; }
        public bool UseSalvagePalletSR { get; set; }
        public bool LongTermStorageEnabledSR { get; set; }
        public bool ScrapEnabledSR { get; set; }
        public bool SalvageEnabledSR { get; set; }
        public bool ProviderLocationEnabledSR { get; set; }
        public bool ScrapAreaEnabledSR { get; set; }
        public string ScrapAreaGroupSR { get; set; }
        public int MaxRepairCountSR { get; set; }
        public double AutoPOTSTxPower_dBm { get; set; }
        public double InitPlacardTxPower_dBm { get; set; }
        public double FinishRepairTxPower_dBm { get; set; }
        public double KillTxPower_dBm { get; set; }
        public double ReadTxPower_dBm { get; set; }
        public double SingleTagRSSITxPower_dBm { get; set; }
        public string BadgeReaderComPort { get; set; }
        public uint BadgeReaderLocationId { get; set; }
        public bool BadgeReaderIsUSB { get; set; }
        /// <summary>
        /// The default parses to 15 minutes, which is 900 seconds as TotalSeconds.
        /// </summary>
        public TimeSpan InactivityTimeout { get; set; }
        public bool RecodeReasonRequired { get; set; }
        public bool DuplicateTagWarnAndDisable { get; set; }
        public bool InDuplicateTagDisableState { get; set; }
        public bool MultiTagScanning { get; set; }
        /// <summary>
        /// This holds the mode an instance starts in. Its default comes from DefaultOperationMode,
        /// not from a constant of the same name.
        /// </summary>
        public OperationMode DefaultMode { get; set; }
        /// <summary>
        /// Unlike every other setting, SetDefaults does not assign this list, so on a new AppConfig
        /// it is null until the provider loads it or other code sets it.
        /// </summary>
        public List<OperationMode> operationModes { get; set; }
        #endregion
    }
}
