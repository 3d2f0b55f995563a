/*
 * Holds the state and the controls of the main window of a Windows Forms station program that
 * reads RFID tags through the ThingMagic reader classes. Constants give regular-expression
 * patterns for tag serials, product EPCs and location codes. Private fields keep the logon, the
 * job counters, the tags read, the pallet and salvage data, and the current and previous run step.
 * Designer fields name the tab pages, lists, buttons and timers of each screen. The constructor
 * calls InitializeComponent, registers five tag factories and creates the two code lists that
 * every instance shares through static fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.RFID.ThingMagic;
using RenleTro.RFID.ThingMagic.C1G2;
using RenleTro.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
	public partial class frmMain : System.Windows.Forms.Form
	{
        #region "Constants"

        //String pattern for a sorter tag EPC
        private const string RegexSorterTagSerialPattern = @"^[A-Z][0-9]{7,12}$";
        /// <summary>
        /// Two digits, one capital letter, then 7 to 12 digits; for example "12A1234567" matches,
        /// while "A1234567" fails because the two-digit prefix is required here.
        /// </summary>
        private const string RegexShippingEquipmentSerialPattern = @"^[0-9]{2}[A-Z][0-9]{7,12}$";

        /// <summary>
        /// The two-digit prefix is optional, but the letter must be W, X, T or P, so "W1234567" and
        /// "05W1234567" both match and "05A1234567" does not.
        /// </summary>
        private const string RegexShippingEquipmentSerialPattern2 = @"^([0-9]{2}){0,1}[WXTP][0-9]{7,12}$";
        /// <summary>
        /// This is the same letter set without any prefix. "T123456789012" matches, with twelve
        /// digits; "T123456" fails, with six.
        /// </summary>
        private const string RegexAnyProductEpcPattern = @"^[WXTP][0-9]{7,12}$";
        /// <summary>
        /// This is the prefixed form of the pattern above, so the two leading digits are required:
        /// "08P1234567" matches and "P1234567" does not.
        /// </summary>
        private const string RegexAnyProductEpcPatternForPgm8 = @"^[0-9]{2}[WXTP][0-9]{7,12}$";

        /// <summary>
        /// Spaces are allowed on either side of the code, so " A1 " matches, while "ABCDE" and "a1"
        /// fail. \Z also accepts one trailing newline before the end.
        /// </summary>
        const string RegexAlphaNumericLocation = @"\A *[A-Z0-9]{1,4} *\Z"; //1-4 alphanumeric, all caps.

        #endregion

        bool _initialized;
        /// <summary>
        /// Starts at DateTime.MinValue, so until it is first set, any time measured since it looks
        /// extremely long.
        /// </summary>
        DateTime _lastActivityTime = DateTime.MinValue;
        /// <summary>
        /// This field is static, so every frmMain instance reads the same list, and the constructor
        /// replaces it each time a form is built.
        /// </summary>
        static SortedList<string, CodeInfo> _reasonCodes;
        static SortedList<string, CodeInfo> _dispositionCodes;
        string _stationName;
        /// <summary>
        /// Each screen that takes input has its own FormValidator, so validation rules added for
        /// one screen stay apart from the others.
        /// </summary>
        FormValidator _initValidator = new FormValidator();
        FormValidator _recodeValidator = new FormValidator();
        FormValidator _repairFinishValidator = new FormValidator();
        FormValidator _killValidator = new FormValidator();
        MxeControl _mxeControl;
        CoreClientControl _coreClient;
        BadgeControl _badgeControl;
        DBManager _dbManager;
        /// <summary>
        /// Uses a type nested in frmMain, alongside RunStateSR further down.
        /// </summary>
        frmMain.RunModes _runMode;
        bool _isLoggedOn;
        OperationMode _operationMode;
        StationLogOnReply _logOnReply;
        string _employeeId;
        int _shiftId;
        bool _isReading;
        /// <summary>
        /// Tags done in the current job (recoded, written, held).
        /// </summary>
        int _jobCount;
        /// <summary>
        /// Number of tags the current job aims for.
        /// </summary>
        int _jobTarget;
        /// <summary>
        /// Set while a tag write has been requested and its response is still awaited.
        /// </summary>
        bool _writePending;
        /// <summary>
        /// Error code and message of the last host lookup that failed.
        /// </summary>
        int _lastErrorCode;
        /// <summary>
        /// Kept together with _lastErrorCode above and describes the same failed lookup.
        /// </summary>
        string _lastErrorMessage;
        int _errorCount;
        RFIDTag _currentTag;
        /// <summary>
        /// Created with the form, so it starts empty rather than null.
        /// </summary>
        List<RFIDTag> _readTags = new List<RFIDTag>();
        DataGridViewRow _selectedRow;
        IAWCTag _currentCalvenexTag;
        ShiftManager _shiftManager;
        TagManager _tagManager;
        /// <summary>
        /// This is a fixed limit of 5000, like the ship, salvage, history and RSSI limits declared
        /// below.
        /// </summary>
        const int MaxReceiveListSize = 5000;
        /// <summary>
        /// A SortedDictionary enumerates its keys in order, and adding a key that is already
        /// present throws ArgumentException.
        /// </summary>
        SortedDictionary<string, RFIDItemBaseRecord> _itemBases;
        int _plantTagCount;
        int _otherTagCount;
        List<string> _clampedEpcs;
        int _shippedCount;
        const int MaxShipListSize = 5000;
        List<string> _salvageEpcs;
        SalvagePalletStore _salvagePalletStore;
        PalletGroup _palletGroup;
        const int MaxSalvageListSize = 5000;
        CALVENEXPlacard _placard;
        FormValidator _clampValidator = new FormValidator();
        FormValidator _placardValidator = new FormValidator();
        FinishTagRepair _finishTagRepair;
        /// <summary>
        /// SortedList&lt;string, string&gt; keeps its keys sorted, and adding a duplicate key
        /// throws ArgumentException.
        /// </summary>
        SortedList<string, string> _locationNames;
        /// <summary>
        /// The previous step is kept beside the current one so the step before a transition
        /// can still be read.
        /// </summary>
        frmMain.RunStateSR _runStateSR;
        /// <summary>
        /// Has the same type as _runStateSR, so a step can be copied here before _runStateSR is
        /// changed.
        /// </summary>
        frmMain.RunStateSR _previousRunStateSR;
        bool _forcedScrap;
        List<CodeInfo> _defectCodes;
        /// <summary>
        /// Holds a single observation, not a history.
        /// </summary>
        TagObservation _lastObservation;
        IAWCTag _scannedTagSR;
        RFIDItemBaseRecord _itemRecordSR;
        string _defaultLocationCode;
        CodeInfo _selectedLocation;
        /// <summary>
        /// Code of the reason chosen for the current job (recode, kill, repair); empty when none is chosen.
        /// </summary>
        string _chosenReason;
        CodeInfo _selectedDefect;
        /// <summary>
        /// -1 means no quantity has been chosen yet.
        /// </summary>
        int _selectedQuantity = -1;
        /// <summary>
        /// Uses the ObservationType nested in TagObservation, the same type as _lastObservation.
        /// </summary>
        TagObservation.ObservationType _observationType;
        string _notifyProviderCode;
        string _scrapAreaCode;
        int _repairCount;
        int _scrapCount;
        int _uniqueReadCount;
        const int MaxHistorySize = 5000;
        const int MaxRssiSamples = 5000;
        /// <summary>
        /// There are six ascending levels, from 10 to 23. _powerLevelIndex picks one: index 0 gives
        /// 10, index 5 gives 23, and index 6 would be out of range.
        /// </summary>
        double[] _powerLevels = new double[] { 10d, 12d, 15d, 18d, 21d, 23d };

        /// <summary>
        /// Starts at 0, which selects the first level, 10, until it is changed.
        /// </summary>
        int _powerLevelIndex;
        int _rssiReadCount;

        /// <summary>
        /// Stores the EPC of one tag, to go with the per-tag RSSI data list below.
        /// </summary>
        string _rssiTestEpc;
        List<SingleTagRSSIData> _rssiData;

        /// <summary>
        /// Container field of the kind the Windows Forms designer declares for components that need
        /// disposing.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// These controls are declared internal, so any code in the same assembly can reach them,
        /// not only this class.
        /// </summary>
        internal Label label1;
        internal Label label2;
        internal Button button1;
        internal Label label3;
        internal Button button2;
        internal PictureBox pictureBox1;
        internal TabControl tabControlScreens;
        internal TabPage tabRecode;
        internal Panel panel1;
        internal Label lblFromItemCaption;
        internal ComboBox comboBox1;
        internal TextBox textBox1;
        internal Label lblToItemCaption;
        internal Label lblRecodeCountCaption;
        internal TextBox textBox2;
        internal Label lblRecodeReasonCaption;
        internal Label label8;
        internal Label label9;
        internal TextBox textBox3;
        internal Button button3;
        internal ListView listView1;
        internal ColumnHeader columnHeader1;
        internal ColumnHeader columnHeader2;
        internal ColumnHeader columnHeader3;
        internal Label label10;
        internal Label label11;
        internal Label label12;
        internal Label label13;
        internal Button button4;
        internal Label label14;
        internal Label label15;
        internal TabPage tabInitialize;
        internal Label lblItemNumberCaption;
        internal Label lblSerialNumberCaption;
        internal Label lblInitCountCaption;
        internal Label lblProcessCodeCaption;
        internal Label lblInitReasonCaption;
        internal Label label21;
        internal Button button5;
        internal Label label22;
        internal Label label23;
        internal Button button6;
        internal Label label24;
        internal Label label25;
        internal Label label26;
        internal TabPage tabEmployeeTag;
        internal Label label27;
        internal ComboBox comboBox2;
        internal Label label28;
        internal Label label29;
        internal Label label30;
        internal Label label31;
        internal CheckBox checkBox1;
        internal ListView listView2;
        internal ColumnHeader columnHeader4;
        internal ColumnHeader columnHeader5;
        internal ColumnHeader columnHeader6;
        internal ColumnHeader columnHeader7;
        internal ColumnHeader columnHeader8;
        internal ColumnHeader columnHeader9;
        internal ColumnHeader columnHeader10;
        internal ColumnHeader columnHeader11;
        internal Label label32;
        internal Button button7;
        internal Button button8;
        internal Button button9;
        internal TabPage tabBayTag;
        internal TableLayoutPanel tableLayoutPanel1;
        internal Label lblBayCodeCaption;
        internal Label label34;
        internal Label label35;
        internal Label label36;
        internal Button button10;
        internal Label label37;
        internal Label label38;
        internal ListView listView3;
        internal ColumnHeader columnHeader12;
        internal TabPage tabClamping;
        internal TableLayoutPanel tableLayoutPanel2;
        internal Label lblClampCodeCaption;
        internal Button button11;
        internal Label label40;
        internal Label label41;
        internal Label label42;
        internal Label label43;
        internal Label label44;
        internal Label label45;
        internal ListView listView4;
        internal ColumnHeader columnHeader13;
        internal ColumnHeader columnHeader14;
        internal ColumnHeader columnHeader15;
        internal TabPage tabPlacard;
        internal Label lblPlacardNumberCaption;
        internal Button button12;
        internal TextBox textBox4;
        internal Label label47;
        internal TabPage tabRepairFinish;
        internal ComboBox comboBox3;
        internal Label lblRepairFinishReasonCaption;
        internal Button button13;
        internal Label label49;
        internal ListView listView5;
        internal ColumnHeader columnHeader16;
        internal ColumnHeader columnHeader17;
        internal ColumnHeader columnHeader18;
        internal ColumnHeader columnHeader19;
        internal ColumnHeader columnHeader20;
        internal Label label50;
        internal Button button14;
        internal TabPage tabKillTag;
        internal ComboBox comboBox4;
        internal Label lblKillReasonCaption;
        internal Label label52;
        internal Label label53;
        internal Label label54;
        internal Label label55;
        internal Label label56;
        internal Label label57;
        internal Button button15;
        internal Button button16;
        internal TabPage tabReadTags;
        internal Label label58;
        internal Label label59;
        internal ListView listView6;
        internal ColumnHeader columnHeader21;
        internal ColumnHeader columnHeader22;
        internal ColumnHeader columnHeader23;
        internal Button button17;
        internal Button button18;
        internal TabPage tabPage10;
        internal TableLayoutPanel tableLayoutPanel3;
        internal Button button19;
        internal ListView listView7;
        internal ColumnHeader columnHeader24;
        internal Label label60;
        internal Label label61;
        internal TabPage tabSingleTagRSSI;
        internal Label label62;
        internal ListView listView8;
        internal ColumnHeader columnHeader25;
        internal ColumnHeader columnHeader26;
        internal ColumnHeader columnHeader27;
        internal ColumnHeader columnHeader28;
        internal Label label63;
        internal Label label64;
        internal Label label65;
        internal Button button20;
        internal TabPage tabLogOn;
        internal Button button21;
        internal Label label66;
        internal Panel panel2;
        internal Label label67;
        internal StatusStrip statusStrip1;
        internal ToolStripStatusLabel lblReaderStatus;
        internal ToolStripStatusLabel lblHostStatus;
        internal ToolStripStatusLabel lblOperationMode;
        internal ToolStripStatusLabel lblVersion;
        internal System.Windows.Forms.Timer tmrReadyTimer;
        internal ContextMenuStrip optionMenu;
        internal ToolStripMenuItem menuItemRunConfig;
        internal ToolStripSeparator toolStripSeparator1;
        internal ToolStripMenuItem menuItemChangeAccessCode;
        internal ToolStripSeparator toolStripSeparator2;
        internal ToolStripMenuItem menuItemClose;
        internal System.Windows.Forms.Timer timer2;
        internal System.Windows.Forms.Timer timer3;
        internal TabPage tabPage13;
        internal Label label68;
        internal Label label69;
        internal Button button22;
        internal Label label70;
        internal TabPage tabPage14;
        internal TextBox textBox5;
        internal Label label71;
        internal Button button23;
        internal Label label72;
        internal Panel panel3;
        internal Label label73;
        internal ComboBox comboBox5;
        internal TextBox textBox6;
        internal Label label74;
        internal Label label75;
        internal Label label76;
        internal TextBox textBox7;
        internal Label label77;
        internal TextBox textBox8;
        /// <summary>
        /// Unlike most controls here, this tab page is private, so code outside frmMain cannot
        /// reach it directly.
        /// </summary>
        private TabPage tabAutoPOTS;
        internal Button button24;
        internal RadioButton radioButton1;
        internal RadioButton radioButton2;
        internal Label label78;
        internal Label label79;
        internal Button button25;
        internal ListView listView9;
        internal ColumnHeader columnHeader29;
        internal ColumnHeader columnHeader30;
        internal ColumnHeader columnHeader31;
        private TabPage tabScrapAndRepair;
        internal Panel panel4;
        internal Label label80;
        internal Label label81;
        internal Label label82;
        internal Label label83;
        internal Label label84;
        internal Label label85;
        internal Label label86;
        internal Label label87;
        internal Panel panel5;
        internal Label label88;
        internal Label label89;
        internal Label label90;
        internal Panel panel6;
        internal Button button26;
        internal Button button27;
        internal Button button28;
        internal Label label91;
        internal Label label92;
        internal Label label93;
        internal Label label94;
        /// <summary>
        /// This second TabControl is nested inside the tabScrapAndRepair page and holds one page
        /// for each step: read tag, location, defect, outcome and quantity.
        /// </summary>
        internal TabControl tabControlStepsSR;
        internal TabPage tabReadTagSR;
        internal Button button29;
        internal TabPage tabLocationSR;
        /// <summary>
        /// PanelTouchInterface and ButtonList are not standard Windows Forms controls; they come
        /// from the imported forms namespace.
        /// </summary>
        internal PanelTouchInterface panelTouchLocations;
        internal TabPage tabDefectSR;
        internal TabPage tabOutcomeSR;
        internal TableLayoutPanel tableLayoutPanel4;
        internal RadioButton radioButton3;
        internal RadioButton radioButton4;
        internal RadioButton radioButton5;
        internal Button button30;
        internal TabPage tabQuantitySR;
        internal ButtonList buttonListDefects;
        internal ButtonList buttonListQuantity;
        internal RadioButton radioButton6;
        internal RadioButton radioButton7;
        internal Panel panel7;
        internal Button button31;
        internal Label label95;
        internal Label label96;
        internal Button button32;
        internal Label label97;
        internal Label label98;
        internal Label label99;
        internal Label label100;
        internal Label label101;
        internal Label label102;
        /// <summary>
        /// These two check boxes are private as well, like tabAutoPOTS above.
        /// </summary>
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        internal Button button33;
        /// <summary>
        /// This grid has four typed columns: a check box, two text boxes and a combo box.
        /// </summary>
        internal DataGridView dataGridView1;
        internal DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        internal DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;

        public frmMain()
        {
            // Runs before anything else in the constructor, as is usual for a designer-backed
            // form.
            InitializeComponent();

            // Registers the CALVENEX 128-bit, 96-bit, placard, employee and bay tag factories once at
            // startup, before any tag is read, so that tag data can be turned into these types.
            CALVENEX128Factory.Register();
            // The 96-bit factory is registered in addition to the 128-bit one, so both EPC lengths
            // can be turned into CALVENEX tags.
            CALVENEX96Factory.Register();
            CALVENEXPlacardFactory.Register();
            CALVENEXEmployeeFactory.Register();
            // The bay tag factory is not a CALVENEX factory, though it is registered in the same
            // startup sequence.
            AWCBayTagFactory.Register();

            // Both code lists start empty here. Because they are static, building a second frmMain
            // clears the lists that the first one sees as well.
            _reasonCodes = new SortedList<string, CodeInfo>();
            // SortedList<string, CodeInfo> keeps its codes in key order, and adding a code that is
            // already present throws ArgumentException.
            _dispositionCodes = new SortedList<string, CodeInfo>();
        }
    }
}
