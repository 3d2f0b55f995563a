/*
 * Shows the application configuration in a tabbed options dialog, lets the user edit it, and saves
 * it only when every validated field passes. The constructor stores the reader control and a lock
 * flag. OnLoad then fills the lookup combo boxes from connected USB devices, serial port names and
 * the FilterValues enum, creates mValidator, and calls LoadSettings, which copies
 * App.Configuration into the controls and registers the checked fields with the validator. OK runs
 * ValidateControls and SaveConfig, and Cancel only sets the dialog result. The three password
 * buttons work on their own: each writes the configuration as soon as it succeeds, whether or not
 * the dialog is later confirmed.
 */
namespace CabineTRACK.CALVENEX.RGStation
{
    using RenleTro.CabineTRACK.CALVENEX;
    using RenleTro.Communications;
    using RenleTro.FTDI;
    using RenleTro.Windows.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO.Ports;
    using System.Windows.Forms;

    public partial class frmOptions : Form
    {
        /// <summary>
        /// Supplies MinTxPower_dBm and MaxTxPower_dBm, which LoadSettings uses as the bounds for
        /// every transmit power field, so it has to be set before OnLoad runs.
        /// </summary>
        protected MxeControl mReaderCtrl;
        protected SortedList<int, ProcessCodes> mProcCodes;
        /// <summary>
        /// Set to null in OnLoad just before the first navigation tab is chosen.
        /// </summary>
        private TabPage mSelectedTab;
        /// <summary>
        /// When true, OnLoad disables every page of tabOptions, so the settings can be viewed but
        /// not edited.
        /// </summary>
        private bool mLocked;
        /// <summary>
        /// Created in OnLoad, and its focus event is hooked up before LoadSettings registers fields
        /// with it; LoadSettings would fail if this were still null.
        /// </summary>
        private FormValidator mValidator;
        /// <summary>
        /// Holds the connection string built from the database fields at the end of LoadSettings,
        /// that is, as the configuration stood when the dialog opened.
        /// </summary>
        private string mOriginalConnectionString;
        private IContainer components;
        internal TextBox txtCurrentPassword2;
        internal Label label1;
        internal CheckBox chkRecodeReasonRequired;
        internal GroupBox grpBadgeReader;
        internal RadioButton optBadgeReaderUSB;
        internal RadioButton optBadgeReaderSerial;
        internal ComboBox cboBadgeReaderComPort;
        internal GroupBox grpPassword;
        internal Label lblConfirmPassword;
        internal Button btnChangePassword;
        internal TextBox txtConfirmPassword;
        internal Label lblNewPassword;
        internal TextBox txtNewPassword;
        internal Label lblCurrentPassword;
        internal TextBox txtCurrentPassword;
        internal GroupBox grpPassword2;
        internal TextBox txtNewPassword2;
        internal TextBox txtConfirmPassword2;
        internal Label lblConfirmPassword2;
        internal Button btnChangePassword2;
        internal Label lblNewPassword2;
        internal Label lblCurrentPassword2;
        internal Button btnOK;
        internal Button btnCancel;
        internal RadioButton optDuplicateTagIgnore;
        internal DateTimePicker dtpInactivityTimeout;
        internal GroupBox grpDuplicateTag;
        internal RadioButton optDuplicateTagWarnAndDisable;
        internal Button btnNav1;
        internal Button btnNav2;
        internal Button btnNav3;
        internal Button btnNav4;
        internal Button btnNav5;
        internal Button btnNav6;
        internal Panel pnlNavigation;
        internal TextBox textBox1;
        internal Label label2;
        internal Label label3;
        internal TextBox textBox2;
        internal Button button1;
        internal TableLayoutPanel tlpMain;
        internal TabControl tabOptions;
        internal TabPage tabNetwork;
        internal Label lblHostIPAddress;
        internal TextBox txtHostIPAddress;
        internal TabPage tabTagEncoding;
        internal TextBox txtStationId;
        internal Label lblStationId;
        internal TextBox txtPlantCode;
        internal Label lblPlantCode;
        internal TextBox txtMfrCode;
        internal Label lblMfrCode;
        internal ComboBox cboFilterValue;
        internal Label lblFilterValue;
        internal TabPage tabShifts;
        internal Label lblShift1Start;
        internal DateTimePicker dtpShift1Start;
        internal Label lblShift2Start;
        internal DateTimePicker dtpShift2Start;
        internal Label lblShift3Start;
        internal DateTimePicker dtpShift3Start;
        internal TabPage tabPasswords;
        internal TabPage tabTxPower;
        internal TabPage tabDatabase;
        internal GroupBox grpDatabase;
        internal Button btnTestConnection;
        internal CheckBox chkSqlAuthentication;
        internal TextBox txtSnapshotCatalog;
        internal Label lblSnapshotCatalog;
        internal TextBox txtDataSource;
        internal Label lblDataSource;
        internal TabPage tabGeneral;
        internal CheckBox checkBox1;
        internal Label label4;
        internal TextBox textBox3;
        internal Label label5;
        internal TextBox textBox4;
        internal Label label6;
        internal TextBox textBox5;
        internal Label label7;
        internal TextBox textBox6;
        internal Label label8;
        internal Button button2;
        internal Button button3;
        internal Label label9;
        internal CheckBox checkBox2;
        internal Label label10;
        internal ComboBox cboReaderSerialNumber;
        internal Label lblReaderSerialNumber;
        internal TextBox textBox7;
        internal Label label11;
        internal Button button4;
        internal Label label12;
        internal Label label13;
        internal Button button5;
        private TabPage tabModes;
        private TableLayoutPanel tlpModes;
        private Label lblModeHeader1;
        private Label lblModeHeader2;
        private Label lblModeHeader3;
        private RadioButton optMode3;
        private RadioButton optMode8;
        private Label lblMode1;
        private CheckBox chkMode1;
        private RadioButton optMode1;
        private CheckBox chkMode2;
        private Label lblMode2;
        private RadioButton optMode2;
        private CheckBox chkMode3;
        private Label lblMode3;
        private CheckBox chkMode4;
        private Label lblMode4;
        private RadioButton optMode4;
        private CheckBox chkMode5;
        private Label lblMode5;
        private RadioButton optMode5;
        private CheckBox chkMode6;
        private Label lblMode6;
        private RadioButton optMode6;
        private CheckBox chkMode7;
        private Label lblMode7;
        private RadioButton optMode7;
        private CheckBox chkMode8;
        private Label lblMode8;
        private CheckBox chkMode9;
        private Label lblMode9;
        private CheckBox chkMode10;
        private Label lblMode10;
        private ImageList imlIcons;
        internal Button button6;
        internal CheckBox chkProviderLocationEnabled;
        internal CheckBox chkScrapAreaEnabled;
        internal CheckBox chkScrapEnabled;
        internal CheckBox chkSalvageEnabled;
        internal CheckBox chkLongTermStorageEnabled;
        internal TabPage tabScrapRepair;
        internal TableLayoutPanel tlpScrapRepair;
        internal CheckBox chkExpectedProcCode1;
        internal CheckBox chkExpectedProcCode0;
        internal CheckBox chkExpectedProcCode3;
        internal CheckBox chkExpectedProcCode2;
        internal Panel pnlGlazed;
        internal TextBox txtDefectLocationTypeGlazed;
        internal Label lblDefectLocationTypeGlazed;
        internal TextBox txtDefectLocationCodeGlazed;
        internal Label lblDefectLocationCodeGlazed;
        internal Panel pnlFinished;
        internal TextBox txtDefectLocationTypeFinished;
        internal Label lblDefectLocationTypeFinished;
        internal TextBox txtDefectLocationCodeFinished;
        internal Label lblDefectLocationCodeFinished;
        internal Panel pnlStained;
        internal TextBox txtDefectLocationTypeStained;
        internal Label lblDefectLocationTypeStained;
        internal TextBox txtDefectLocationCodeStained;
        internal Label lblDefectLocationCodeStained;
        internal Panel pnlDefectLocation;
        internal TextBox txtDefectLocationType;
        internal Label lblDefectLocationType;
        internal TextBox txtDefectLocationCode;
        internal Label lblDefectLocationCode;
        private GroupBox grpRepair;
        internal TextBox txtMaxRepairCount;
        internal Label lblMaxRepairCount;
        internal Label lblScrapAreaGroup;
        internal TextBox txtScrapAreaGroup;
        private TableLayoutPanel tlpTxPower;
        internal TextBox txtRecodeTxPower;
        private Label lblTxPower1;
        private Label lblTxPower2;
        private Label lblTxPower3;
        private Label lblTxPower4;
        private Label lblTxPower5;
        private Label lblTxPower6;
        private Label lblTxPower7;
        private Label lblTxPower8;
        private Label lblTxPower9;
        private Label lblTxPower10;
        private Label lblTxPower11;
        private Label lblTxPower12;
        internal TextBox txtFinishRepairTxPower;
        internal TextBox txtInitPlacardTxPower;
        internal TextBox txtAutoPOTSTxPower;
        internal TextBox txtScrapRepairTxPower;
        internal TextBox txtClampingTxPower;
        internal TextBox txtInitializeTxPower;
        internal TextBox txtKillTxPower;
        internal TextBox txtSingleTagRSSITxPower;
        internal TextBox txtReadTxPower;
        internal GroupBox grpPassword4;
        internal TextBox txtCurrentPassword4;
        internal TextBox txtNewPassword4;
        internal Label lblNewPassword4;
        internal TextBox txtConfirmPassword4;
        internal Label lblConfirmPassword4;
        internal Button btnChangePassword4;
        internal Label lblCurrentPassword4;

        /// <summary>
        /// ReaderCtrl must be set before the form loads, because LoadSettings reads its transmit
        /// power limits.
        /// </summary>
        public frmOptions(MxeControl ReaderCtrl, bool Locked)
        {
            mReaderCtrl = ReaderCtrl;
            mLocked = Locked;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Starting status, passed by reference to GetDeviceList, which may overwrite it.
            FTDI.StatusCode code = FTDI.StatusCode.FT_OTHER_ERROR;

            // The base call raises the Load event before any control below is filled, so Load
            // handlers see the controls as the designer set them up.
            base.OnLoad(e);

            // Disables the pages themselves, not tabOptions, so each control on a page is locked
            // by its page.
            foreach (TabPage optionsPage in tabOptions.TabPages)
            {
                optionsPage.Enabled = !mLocked;
            }

            // Clearing the field before highlighting btnNav6 and selecting its tab makes the
            // dialog always open on that page.
            mSelectedTab = null;
            HighlightNavButton(btnNav6);
            SelectTabForButton(btnNav6);

            // Only this combo is cleared here. USB device serial numbers go in first, and
            // LoadSerialPorts then adds port names after them without clearing again.
            cboReaderSerialNumber.Items.Clear();
            List<FTDI.DeviceInfo> devices = null;
            // If GetDeviceList returns false, the loop is skipped and the combo ends up with port
            // names only.
            if (FTDIUSBPort.GetDeviceList(ref devices, ref code))
                foreach (FTDI.DeviceInfo info in devices)
                {
                    // Lists only devices whose ID equals this exact value. Other USB devices are
                    // left out.
                    if (info.ID == 0x0403A629u)
                    {
                        // Items.Add returns the index of the new item, so each matching device is
                        // selected as it is added. With several matches, the last one stays
                        // selected until LoadSettings applies the saved serial number.
                        cboReaderSerialNumber.SelectedIndex = cboReaderSerialNumber.Items.Add(info.SerialNumber);
                    }
                }

            // Must run after the combo was cleared above, and before LoadSettings looks up the
            // saved COM port and serial number by their text.
            LoadSerialPorts();          
            cboFilterValue.Items.Clear();
            // Enum.GetValues returns members in order of their underlying value. Members whose
            // names start with "Reserved" are skipped, and each entry reads as the number, " - ",
            // then the name, so a member with value 3 appears as "3 - " followed by its name.
            foreach (FilterValues value in Enum.GetValues(typeof(FilterValues)))
            {
                if (!value.ToString().StartsWith("Reserved"))
                {
                    cboFilterValue.Items.Add(string.Format("{0} - {1}", (int)value, value));
                }
            }
            // Must be created before LoadSettings, which registers fields on it. The event handler
            // lets the validator bring the right tab forward before it focuses a failing control.
            mValidator = new FormValidator();
            mValidator.MovingFocusToControl += new FormValidator.MovingFocusToControlDelegate(this.mValidator_MovingFocusToControl);
            // Runs last because it needs the validator and the filled combo boxes; FindStringExact
            // can only match items that are already present.
            LoadSettings();
        }

        /// <summary>
        /// Fills the badge reader port list and appends the same port names to the reader serial
        /// combo.
        /// </summary>
        private void LoadSerialPorts()
        {            
            string[] names = SerialPort.GetPortNames();            
            // Only the badge reader list is cleared, so the USB entries OnLoad already put in
            // cboReaderSerialNumber are kept.
            cboBadgeReaderComPort.Items.Clear();
            // Sorted with PortSorter before anything is added, so both combos list the ports in
            // the same order.
            Array.Sort(names, new PortSorter());
            foreach (string portName in names)
            {
                cboBadgeReaderComPort.Items.Add(portName);
                cboReaderSerialNumber.Items.Add(portName);
            }
            
        }

        /// <summary>
        /// Checks the typed current password by passing it to EncryptStringSHA256 and comparing the
        /// result with the stored InstalledResourceCode. Nothing changes unless that matches and
        /// the new password equals its confirmation.
        /// </summary>
        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            if (RenleTro.Utility.Security.EncryptStringSHA256(txtCurrentPassword.Text) == App.Configuration.InstalledResourceCode)
            {
                if( txtNewPassword.Text == txtConfirmPassword.Text)
                {
                    // Stores the EncryptStringSHA256 result for the new password, not the text
                    // itself, and writes the configuration at once, so the change stays even if
                    // the dialog is then cancelled.
                    App.Configuration.InstalledResourceCode  = RenleTro.Utility.Security.EncryptStringSHA256(txtNewPassword.Text);
                    App.Configuration.Write();
                    // The boxes are cleared only on success. After either error message the typed
                    // text stays so the user can correct it.
                    txtCurrentPassword.Text = null;
                    txtNewPassword.Text = null;
                    txtConfirmPassword.Text = null;
                }
                else
                {
                    BigMessageBox.Show("The new password does not match the confirmation. Please try again", "Change Password", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                }
            }
            else
            {
                BigMessageBox.Show("The current password is invalid. Please try again", "Change Password", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
            }
            
        }

        /// <summary>
        /// Works like btnChangePassword_Click, but checks and replaces InstalledResourceCode2 using
        /// the second set of password boxes. It also writes the configuration immediately.
        /// </summary>
        private void btnChangePassword2_Click(object sender, EventArgs e)
        {
            if (RenleTro.Utility.Security.EncryptStringSHA256(txtCurrentPassword2.Text) == App.Configuration.InstalledResourceCode2)
            {
                if (txtNewPassword2.Text == txtConfirmPassword2.Text)
                {
                    App.Configuration.InstalledResourceCode2 = RenleTro.Utility.Security.EncryptStringSHA256(txtNewPassword2.Text);
                    App.Configuration.Write();
                    txtCurrentPassword2.Text = null;
                    txtNewPassword2.Text = null;
                    txtConfirmPassword2.Text = null;
                }
                else
                {
                    BigMessageBox.Show("The new password does not match the confirmation. Please try again", "Change Password", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                }
            }
            else
            {
                BigMessageBox.Show("The current password is invalid. Please try again", "Change Password", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
            }
        }
        /// <summary>
        /// Works like btnChangePassword_Click, but checks and replaces InstalledResourceCode4 using
        /// the fourth set of password boxes. It also writes the configuration immediately.
        /// </summary>
        private void btnChangePassword4_Click(object sender, EventArgs e)
        {
            if (RenleTro.Utility.Security.EncryptStringSHA256(txtCurrentPassword4.Text) == App.Configuration.InstalledResourceCode4)
            {
                if (txtNewPassword4.Text == txtConfirmPassword4.Text)
                {
                    App.Configuration.InstalledResourceCode4 = RenleTro.Utility.Security.EncryptStringSHA256(txtNewPassword4.Text);
                    App.Configuration.Write();
                    txtCurrentPassword4.Text = null;
                    txtNewPassword4.Text = null;
                    txtConfirmPassword4.Text = null;
                }
                else
                {
                    BigMessageBox.Show("The new password does not match the confirmation. Please try again", "Change Password", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                }
            }
            else
            {
                BigMessageBox.Show("The current password is invalid. Please try again", "Change Password", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
            }
        }


        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            // TestConnection runs on the UI thread, so the button stays disabled until the test
            // returns. The connection string is built from the current field contents, not from
            // the saved configuration.
            btnTestConnection.Enabled = false;
            TestConnection(this.BuildConnectionString());
            btnTestConnection.Enabled = true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Configuration is saved and the dialog closed only when ValidateControls passes.
            // Otherwise the dialog stays open with the entered values.
            if (this.ValidateControls())
            {
                this.SaveConfig();
                // Setting DialogResult on a modal form closes it and returns OK to the caller of
                // ShowDialog.
                base.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without calling SaveConfig. A password changed earlier has already been
            // written and is not undone.
            base.DialogResult = DialogResult.Cancel;
        }       

        /// <summary>
        /// Called by mValidator before it focuses a control. The as-cast gives null when the
        /// control's direct parent is not a TabPage, for example a control inside a GroupBox, and
        /// that null is what SelectTab receives.
        /// </summary>
        public void mValidator_MovingFocusToControl(Control Ctrl)
        {
            this.SelectTab(Ctrl.Parent as TabPage, null);
        }

        /// <summary>
        /// Copies each setting from App.Configuration into its control. Fields that need checking
        /// are handed to mValidator along with their configured value instead of having their Text
        /// set here.
        /// </summary>
        private void LoadSettings()
        {
            mValidator.AddIPAddress(txtHostIPAddress, App.Configuration.HostIPAdrs);
            // The stored TimeSpan is added to a fixed midnight base date so the picker shows it as
            // a time of day. For example, a 15-minute timeout shows as 00:15.
            dtpInactivityTimeout.Value = new DateTime(2000, 1, 1).Add(App.Configuration.InactivityTimeout);
            chkRecodeReasonRequired.Checked = App.Configuration.RecodeReasonRequired;

            chkLongTermStorageEnabled.Checked = App.Configuration.LongTermStorageEnabledSR;
            chkScrapEnabled.Checked = App.Configuration.ScrapEnabledSR;
            chkSalvageEnabled.Checked = App.Configuration.SalvageEnabledSR;
            chkProviderLocationEnabled.Checked = App.Configuration.ProviderLocationEnabledSR;
            chkScrapAreaEnabled.Checked = App.Configuration.ScrapAreaEnabledSR;

            // Scrap area group is registered as required only if scrap area was enabled when the
            // dialog loaded. Checking the box later does not register it here.
            if (chkScrapAreaEnabled.Checked)
            {
                mValidator.AddNotBlank(txtScrapAreaGroup, App.Configuration.ScrapAreaGroupSR);
            }

            // Maximum repair count must be a whole number, bounded by 0 and 10.
            mValidator.AddInteger(txtMaxRepairCount, App.Configuration.MaxRepairCountSR, 0, 10);
                      

            // Both radio buttons are set explicitly. The COM port is looked up only for the serial
            // setting; if the saved port no longer exists, FindStringExact returns -1 and no port
            // is selected.
            if (App.Configuration.BadgeReaderIsUSB)
            {
                optBadgeReaderSerial.Checked = false;
                optBadgeReaderUSB.Checked = true;
            }
            else
            {
                optBadgeReaderUSB.Checked = false;
                optBadgeReaderSerial.Checked = true;
                cboBadgeReaderComPort.SelectedIndex = cboBadgeReaderComPort.FindStringExact(App.Configuration.BadgeReaderComPort);
            }

            // The stored number is used as a position in the list OnLoad built. A value below -1,
            // or at or above the item count, makes SelectedIndex throw.
            cboFilterValue.SelectedIndex = App.Configuration.CALVENEX96_FilterValue;
            txtMfrCode.Text = App.Configuration.CALVENEX96_MfrCode.ToString();
            txtPlantCode.Text = App.Configuration.CALVENEX96_PlantCode.ToString();
            txtStationId.Text = App.Configuration.CALVENEX96_StationId.ToString();

            // The two options are always set to opposite values, so exactly one of them is
            // checked.
            optDuplicateTagWarnAndDisable.Checked = App.Configuration.DuplicateTagWarnAndDisable;
            optDuplicateTagIgnore.Checked = !App.Configuration.DuplicateTagWarnAndDisable;
            
            // Only the time of day matters. Each start time is added to today's date, so the
            // picker shows it as a time on the current day.
            dtpShift1Start.Value = DateTime.Now.Date.Add(App.Configuration.Shift1StartTime);
            dtpShift2Start.Value = DateTime.Now.Date.Add(App.Configuration.Shift2StartTime);
            dtpShift3Start.Value = DateTime.Now.Date.Add(App.Configuration.Shift3StartTime);

            
            // FindStringExact selects only the saved serial number's entry; -1 leaves no selection.
            cboReaderSerialNumber.SelectedIndex = cboReaderSerialNumber.FindStringExact(App.Configuration.RG900_SerialNumber);
            
            // Each transmit power field is validated as a number between the reader's minimum and
            // maximum power. If those limits change, the allowed ranges change with them.
            mValidator.AddDouble(txtRecodeTxPower, App.Configuration.RecodeTxPower_dBm, mReaderCtrl.MinTxPower_dBm, mReaderCtrl.MaxTxPower_dBm, 5);
            mValidator.AddDouble(txtInitializeTxPower, App.Configuration.InitializeTxPower_dBm, mReaderCtrl.MinTxPower_dBm, mReaderCtrl.MaxTxPower_dBm, 5);           
            mValidator.AddDouble(txtClampingTxPower, App.Configuration.ClampingTxPower_dBm, mReaderCtrl.MinTxPower_dBm, mReaderCtrl.MaxTxPower_dBm, 5);    
            mValidator.AddDouble(txtScrapRepairTxPower, App.Configuration.ScrapRepairTxPower_dBm, mReaderCtrl.MinTxPower_dBm, mReaderCtrl.MaxTxPower_dBm, 5);
            mValidator.AddDouble(txtAutoPOTSTxPower, App.Configuration.AutoPOTSTxPower_dBm, mReaderCtrl.MinTxPower_dBm, mReaderCtrl.MaxTxPower_dBm, 5);    
            mValidator.AddDouble(txtInitPlacardTxPower, App.Configuration.InitPlacardTxPower_dBm, mReaderCtrl.MinTxPower_dBm, mReaderCtrl.MaxTxPower_dBm, 5);    
            mValidator.AddDouble(txtFinishRepairTxPower, App.Configuration.FinishRepairTxPower_dBm, mReaderCtrl.MinTxPower_dBm, mReaderCtrl.MaxTxPower_dBm, 5);
            mValidator.AddDouble(txtKillTxPower, App.Configuration.KillTxPower_dBm, mReaderCtrl.MinTxPower_dBm, mReaderCtrl.MaxTxPower_dBm, 5);            
            mValidator.AddDouble(txtReadTxPower, App.Configuration.ReadTxPower_dBm, mReaderCtrl.MinTxPower_dBm, mReaderCtrl.MaxTxPower_dBm, 5);
            mValidator.AddDouble(txtSingleTagRSSITxPower, App.Configuration.SingleTagRSSITxPower_dBm, mReaderCtrl.MinTxPower_dBm, mReaderCtrl.MaxTxPower_dBm, 5);

            
            // GetAnyControl searches tlpModes for the control named by the format string and
            // DefaultMode. If nothing matches, or the match is not a RadioButton, optDefault is
            // null and the designer's default choice stays.
            RadioButton optDefault = GetAnyControl(tlpModes, string.Format("B8aV6ajFAf.{0}", App.Configuration.DefaultMode)) as RadioButton;
            {

                if (optDefault != null)
                {
                    optDefault.Checked = true;
                }
            }
            // Checks the box for each mode listed as enabled. Boxes are never unchecked here, so a
            // mode that is not listed keeps whatever state the designer gave it.
            foreach (OperationMode operationMode in App.Configuration.operationModes)
            {
                CheckBox chkEnabled = GetAnyControl(tlpModes, string.Format("JvSVzn2Gns.{0}", operationMode)) as CheckBox;
                {

                    if (chkEnabled != null)
                    {
                        chkEnabled.Checked = true;
                    }
                }
            }
            txtDefectLocationCode.Text = App.Configuration.DefectLocationCodeSR;
            txtDefectLocationCodeStained.Text = App.Configuration.DefectLocationCode_StainedSR;
            txtDefectLocationCodeFinished.Text = App.Configuration.DefectLocationCode_FinishedSR;
            txtDefectLocationCodeGlazed.Text = App.Configuration.DefectLocationCode_GlazedSR;

            txtDefectLocationType.Text = App.Configuration.DefectLocationTypeSR;
            txtDefectLocationTypeStained.Text = App.Configuration.DefectLocationType_StainedSR;
            txtDefectLocationTypeFinished.Text = App.Configuration.DefectLocationType_FinishedSR;
            txtDefectLocationTypeGlazed.Text = App.Configuration.DefectLocationType_GlazedSR;

            // ExpectedProcCodeSR is a bit mask, with bits 0 to 3 mapped to boxes 0 to 3. For
            // example, 5 (binary 0101) checks boxes 0 and 2 and clears 1 and 3.
            chkExpectedProcCode0.Checked = (App.Configuration.ExpectedProcCodeSR & (0x0001)) == (0x0001);
            chkExpectedProcCode1.Checked = (App.Configuration.ExpectedProcCodeSR & (0x0002)) == (0x0002);
            chkExpectedProcCode2.Checked = (App.Configuration.ExpectedProcCodeSR & (0x0004)) == (0x0004);
            chkExpectedProcCode3.Checked = (App.Configuration.ExpectedProcCodeSR & (0x0008)) == (0x0008);

            // Data source and snapshot catalog must not be blank. Both feed BuildConnectionString.
            mValidator.AddNotBlank(txtDataSource, App.Configuration.SQLDataSource);
            mValidator.AddNotBlank(txtSnapshotCatalog, App.Configuration.SQLSnapshotInitialCatalog);
            // The box means SQL authentication, so it is checked when integrated security is off.
            chkSqlAuthentication.Checked = !App.Configuration.SQLIntegratedSecurity;            

            // Built only after every database field has been loaded, so it matches the
            // configuration as the dialog opened.
            mOriginalConnectionString = BuildConnectionString();
        }      
    }
}
