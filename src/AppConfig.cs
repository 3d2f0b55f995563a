/*
 * Builds the saved settings object: the constructor fills every named setting with its default
 * through SetDefaults, and OnCreateDefaultProvider hands the Westwind AppConfiguration base a JSON
 * file provider that it uses to read and write those settings. When the base reads through the
 * provider, values found in the file replace the defaults, so a setting missing from the file
 * keeps its default. The provider keeps its file in the application's common data folder and
 * encrypts a named subset of properties.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Westwind.Utilities.Configuration;

namespace CabineTRACK.CALVENEX.RGStation
{
    //*********************************************************************
    //  AppConfig
    //
    /// <summary>Supports persistance of application level settings</summary>
    /// <remarks>Note: Add any new named properties to the SetDefaults method in this partial class</remarks>
    //*********************************************************************
    public partial class AppConfig : AppConfiguration
    {
        #region Constructor

        /// <summary>
        /// The constructor fills the settings before any provider touches them. Instance field
        /// initializers, such as the parsed shift start times, have already run when the body calls
        /// SetDefaults, so those defaults are ready to copy.
        /// </summary>
        public AppConfig()
        {
            SetDefaults();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies each Default constant or field into its setting, and can be called again to reset
        /// an instance that has already been loaded. It assigns all settings except operationModes,
        /// which keeps whatever value it had, null on a fresh instance.
        /// </summary>
        public void SetDefaults()
        {
            VerboseLoggingEnabled = DefaultVerboseLoggingEnabled;
            Location = DefaultLocation;
            WindowState = DefaultWindowState;
            InstalledResourceCode = DefaultInstalledResourceCode;
            InstalledResourceCode2 = DefaultInstalledResourceCode2;
            InstalledResourceCode3 = DefaultInstalledResourceCode3;
            InstalledResourceCode4 = DefaultInstalledResourceCode4;
            RG900_SerialNumber = DefaultRG900_SerialNumber;
            // The int constant 1 converts implicitly to this byte property only because it is a
            // compile-time constant that fits in 0..255. A non-constant value, or one above 255,
            // would need a cast.
            RG900_Antenna = DefaultRG900_Antenna;
            RG900_TxPower_dBm = DefaultRG900_TxPower_dBm;
            HostIPAdrs = DefaultHostIPAdrs;
            HostPort = DefaultHostPort;
            CoreEndpointName = DefaultCoreEndpointName;
            CALVENEX96_FilterValue = DefaultCALVENEX96_FilterValue;
            CALVENEX96_MfrCode = DefaultCALVENEX96_MfrCode;
            CALVENEX96_PlantCode = DefaultCALVENEX96_PlantCode;
            CALVENEX96_StationId = DefaultCALVENEX96_StationId;
            // There is no named default for this setting. default(DateTime) is DateTime.MinValue,
            // so a fresh instance reports year 1 as the last shift start.
            LastStartShiftDateTime = default(DateTime);
            LastShiftNum = DefaultLastShiftNum;
            LastSerialNumber = DefaultLastSerialNumber;
            Shift1StartTime = DefaultShift1StartTime;
            Shift2StartTime = DefaultShift2StartTime;
            Shift3StartTime = DefaultShift3StartTime;
            LastItemNumber = DefaultLastItemNumber;
            BadgeReaderComPort = DefaultBadgeReaderComPort;
            BadgeReaderLocationId = DefaultBadgeReaderLocationId;
            BadgeReaderIsUSB = DefaultBadgeReaderIsUSB;
            SQLDataSource = DefaultSQLDataSource;
            SQLSnapshotInitialCatalog = DefaultSQLSnapshotInitialCatalog;
            SQLCabineTRACKInitialCatalog = DefaultSQLCabineTRACKInitialCatalog;
            SQLIntegratedSecurity = DefaultSQLIntegratedSecurity;
            SQLUser = DefaultSQLUser;
            SQLPassword = DefaultSQLPassword;
            InactivityTimeout = DefaultInactivityTimeout;
            RecodeTxPower_dBm = DefaultRecodeTxPower_dBm;
            InitializeTxPower_dBm = DefaultInitializeTxPower_dBm;
            ClampingTxPower_dBm = DefaultClampingTxPower_dBm;
            StationName = DefaultStationName;
            ScrapRepairTxPower_dBm = DefaultScrapRepairTxPower_dBm;
            DefectLocationTypeSR = DefaultDefectLocationTypeSR;
            DefectLocationCodeSR = DefaultDefectLocationCodeSR;
            DefectLocationType_StainedSR = DefaultDefectLocationType_StainedSR;
            DefectLocationCode_StainedSR = DefaultDefectLocationCode_StainedSR;
            DefectLocationType_FinishedSR = DefaultDefectLocationType_FinishedSR;
            DefectLocationCode_FinishedSR = DefaultDefectLocationCode_FinishedSR;
            DefectLocationType_GlazedSR = DefaultDefectLocationType_GlazedSR;
            DefectLocationCode_GlazedSR = DefaultDefectLocationCode_GlazedSR;
            ReportIdSingleDigitPrefixSR = DefaultReportIdSingleDigitPrefixSR;
            ReportIdNext5DigitSerialValueSR = DefaultReportIdNext5DigitSerialValueSR;
            ReportIdTwoCharacterSuffixSR = DefaultReportIdTwoCharacterSuffixSR;
            PalletReportHeadingSR = DefaultPalletReportHeadingSR;
            ExpectedProcCodeSR = DefaultExpectedProcCodeSR;
            LocationIdSR = DefaultLocationIdSR;
            UseSalvagePalletSR = DefaultUseSalvagePalletSR;
            LongTermStorageEnabledSR = DefaultLongTermStorageEnabledSR;
            ScrapEnabledSR = DefaultScrapEnabledSR;
            SalvageEnabledSR = DefaultSalvageEnabledSR;
            ProviderLocationEnabledSR = DefaultProviderLocationEnabledSR;
            ScrapAreaEnabledSR = DefaultScrapAreaEnabledSR;
            ScrapAreaGroupSR = DefaultScrapAreaGroupSR;
            MaxRepairCountSR = DefaultMaxRepairCountSR;
            InitPlacardTxPower_dBm = DefaultInitPlacardTxPower_dBm;
            FinishRepairTxPower_dBm = DefaultFinishRepairTxPower_dBm;
            KillTxPower_dBm = DefaultKillTxPower_dBm;
            ReadTxPower_dBm = DefaultReadTxPower_dBm;
            AutoPOTSTxPower_dBm = DefaultAutoPOTSTxPower_dBm;
            SingleTagRSSITxPower_dBm = DefaultSingleTagRSSITxPower_dBm;
            RecodeReasonRequired = DefaultRecodeReasonRequired;
            DuplicateTagWarnAndDisable = DefaultDuplicateTagWarnAndDisable;
            InDuplicateTagDisableState = DefaultInDuplicateTagDisableState;
            MultiTagScanning = DefaultMultiTagScanning;
            // A constant named DefaultMode would clash with this property, so the value comes from
            // DefaultOperationMode instead.
            DefaultMode = DefaultOperationMode;
        }

        #endregion

        #region Config Providers

        //*********************************************************************
        //  OnCreateDefaultProvider
        //
        /// <summary>
        /// This override specifies the use of a Json file based
        /// configuration provider for reading and writing our settings
        /// </summary>
        /// <remarks>
        /// Sets the file location, as well as encryption key and what properties to encrypt.
        /// </remarks>
        //*********************************************************************
        protected override IConfigurationProvider OnCreateDefaultProvider(string sectionName, object configData)
        {
            // The folder is created first so the provider has a directory to write RGStation.json
            // into on the first save. Directory.CreateDirectory also creates any missing parent
            // folders.
            if (!Directory.Exists(App.GetCommonDataFolder()))
            {
                Directory.CreateDirectory(App.GetCommonDataFolder());
            }

            // ConfigurationSection passes through the section name that the base supplies.
            // PropertiesToEncrypt is a comma-separated list matched against property names, so
            // renaming one of these properties without editing this string drops it from the list.
            // Changing EncryptionKey means values already stored encrypted can no longer be read
            // back.
            JsonFileConfigurationProvider<AppConfig> jsonConfig =
            new JsonFileConfigurationProvider<AppConfig>()
            {
                ConfigurationSection = sectionName,
                JsonConfigurationFile = Path.Combine(App.GetCommonDataFolder(), "RGStation.json"),
                EncryptionKey = "RGStation-Settings-Key-7Q2x",
                PropertiesToEncrypt = "SQLPassword,InstalledResourceCode,InstalledResourceCode2,InstalledResourceCode3,InstalledResourceCode4"
            };

            // The base uses the returned provider both for loading and for saving this object.
            return jsonConfig;
        }

        #endregion 
    }
}
