/*
 * Sets up the main station form on load and runs its tag recode workflow. OnLoad resets labels,
 * builds the field validators, then creates the shift and tag managers, the database manager, the
 * host client, and the RFID reader control, wiring their events before starting each one. Closing
 * is refused while a run mode is active, and OnClosed shuts down the badge reader, the RFID reader
 * and the host client. Recoding works through shared form state: the validators enable the start
 * button, StartRecode sets _jobTarget and _runMode, and the reader's responses raise _jobCount
 * until StopRecode returns to Idle.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.Logger;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.RFID.ThingMagic;
using RenleTro.RFID.ThingMagic.C1G2;
using RenleTro.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Event Handlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Position the main form
            PositionForm(this);
            // Show the version number
            lblVersion.Text = string.Format("Version {0}", AppConfig.AssemblyInfo.Version.ToString());
            // The main panel is pinned to the top-left corner and sized to the full form width,
            // with its height reduced by the two fixed amounts below.
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Size = new Size(this.Width, this.Height - 96 - 18);
            this.panelMain.BringToFront();

            // Initialize the logging mechanism
            AppLogger.Clear();
            AppLogger.Add(new FileLogger(LogLevel.Normal));

            // The duplicate-tag error label shows at startup whenever the saved configuration is
            // already in the duplicate-tag disabled state.
            this.lblDuplicateError.Visible = App.Configuration.InDuplicateTagDisableState;

            // Initialize the validators
            _initValidator = new FormValidator();
            _initValidator.ControlValidated += InitValidator_ControlValidated;
            // The item-number rule uses a custom callback, so the lookup and description display
            // in ValidateItemNum run each time the field is validated.
            _initValidator.AddCustom(tbItemNo, null, ValidateItemNum, true);
            _initValidator.AddCustomRegEx(f_proc, null, clsConstants.WstrProcessCodeRegex, false);
            _initValidator.AddInteger(tbMaxTags, 0, 1, 9999, false, false);

            _recodeValidator = new FormValidator();
            _recodeValidator.ControlValidated += RecodeValidator_ControlValidated;
            // Both item-number boxes use custom callbacks, and the "from" callback re-validates
            // the "to" box, because the "to" rule checks the from/to painted item pair.
            _recodeValidator.AddCustom(r_fromCoatColor, null, ValidateRecodeFromItemNum, true);
            _recodeValidator.AddCustom(r_toCoatColor, null, ValidateRecodeItemNum, true);
            _recodeValidator.AddInteger(r_tagCount, 0, 1, 9999, false, false);

            _repairFinishValidator = new FormValidator();
            _repairFinishValidator.ControlValidated += RepairFinishValidator_ControlValidated;

            _killValidator = new FormValidator();
            _killValidator.ControlValidated += KillValidator_ControlValidated;

            _placardValidator.AddNotBlank(textBoxPlacardNumber, null);

            // The scrap/repair and repair screens must be set up before ApplyReasonRequiredRule,
            // which adds or removes rules on validators created above.
            InitializeScrapRepairForm();
            InitializeRepairForm();
            ApplyReasonRequiredRule();

            lbl_Setup_Serial.Text = null;
            lbl_Setup_Status.Text = null;

            lbl_Setup_Error_Count.Text = null;

            lblHomeDescription.Text = null;

            lblOtherTagCount.Text = null;
            lblMessage.Text = null;
            lblInitItemDescription.Text = null;
            lblRecodeCount.Text = null;
            lblRecodeErrorMsg.Text = null;
            rw_message.Text = null;
            r_fromDescription.Text = null;
            r_toDescription.Text = null;
            lvRecode.Items.Clear();

            lblSumMessage.Text = null;

            lblRepTotal.Text = null;
            lblRepProdTotal.Text = null;
            lblRepSalvTotal.Text = null;

            InitializeClampForm();
            SetTagErrorCountForm();
            InitializeModeButtons();

            // Set the run mode to idle
            _runMode = RunModes.Idle;

            // Initialize the shift manager, assignment table, and other tag tracking data structures
            _shiftManager = new ShiftManager(App.Configuration.Shift1StartTime, App.Configuration.Shift2StartTime, App.Configuration.Shift3StartTime);
            // The tag manager takes the shift manager so tag tracking can follow shift boundaries,
            // and shift changes are reported through OnShiftChange.
            _shiftManager.OnShiftChange += OnShiftChange;
            _tagManager = new TagManager(_shiftManager);

            // Initialize and clear various totals
            ResetCounters();

            // Initialize the countdown timer
            tmrCountDown.Interval = 1000;

            // Initialize the badge reader
            InitBadgeControl();

            // Instantiate the local database manager
            _dbManager = new DBManager(App.GetCabineTRACKConnString());

            // Initialize the CoreClientControl object
            _coreClient = new CoreClientControl(App.Configuration.HostIPAdrs, App.Configuration.HostPort, App.GetStationName(App.Configuration.RG900_Antenna));
            // All host client handlers are attached before Start, so events raised while the
            // client starts still reach this form.
            _coreClient.ConnectionStatusChanged += OnConnectionStatusChanged;
            _coreClient.TagObservationSent += OnTagObservationSent;
            _coreClient.TagObservationStored += OnTagObservationStored;
            _coreClient.DuplicateTagProduced += OnDuplicateTagProduced;
            _coreClient.Start();
            _coreClient.SetStationStatus(false, false, false);  // By default, we aren't connected

            // Initialize the RG-900 control class
            _mxeControl = new MxeControl();
            // Every reader event is subscribed before Start for the same reason as the host client
            // above: a connection or status change raised during start-up is not lost.
            _mxeControl.ConnectionStatusChanged += OnAntennaConnectionStatusChanged;
            _mxeControl.ReaderInformationChange += OnReaderInformationChanged;
            _mxeControl.StatusChange += OnMxeControlStateChanged;
            _mxeControl.RFIDProcessTimeout += OnRFIDProcessTimeout;
            _mxeControl.RFIDTagsRead += OnRFIDTagsRead;
            _mxeControl.TagWriteResponse += OnTagWriteResponse;
            _mxeControl.KillTagResponse += OnKillTagResponse;
            _mxeControl.RecodeResponse += OnRecodeResponse;
            _mxeControl.RewriteResponse += OnRewriteResponse;
            _mxeControl.RFIDTagRead += OnRFIDTagRead;
            _mxeControl.FinishAction += OnRFIDInventoryCycleFinish;
            _mxeControl.InventoryTagRead += OnInventoryTagRead;
            // One configuration value names the reader in two ways: text that matches the COM port
            // pattern is used as a port name, and any other text is treated as the reader's serial
            // number.
            if (Regex.IsMatch(App.Configuration.RG900_SerialNumber, clsConstants.WstrComPortRegex))
            {
                _mxeControl.ComPort = App.Configuration.RG900_SerialNumber;
            }
            else
            {
                _mxeControl.SerialNumber = App.Configuration.RG900_SerialNumber;
            }
            _mxeControl.Antenna = (Antennas)App.Configuration.RG900_Antenna;
            _mxeControl.TxPower = App.Configuration.RG900_TxPower_dBm;
            _mxeControl.Start();

            // The clamp validator is created by InitializeClampForm; its rule is added here, after
            // the reader is started.
            _clampValidator.AddCustomRegEx(txtClamp, "", clsConstants.WstrCodeRegex, true);
            _clampValidator.ControlValidated += ClampValidator_ControlValidated;

            // The configured default mode is applied last, after the reader and host client exist,
            // because mode changes depend on both being in place.
            SetOperationMode(App.Configuration.DefaultMode);
        }

        /// <summary>
        /// Sets up the salvage pallet section of the scrap &amp; repair screen and loads up to
        /// MaxSalvageListSize stored observations into a new PalletGroup, each added with a
        /// quantity of one.
        /// </summary>
        private void InitializeScrapRepairForm()
        {
            rr_panel.Visible = App.Configuration.UseSalvagePalletSR;

            // The store is rooted at the full path of the common data folder, and Initialize runs
            // before GetResults reads from it.
            _salvagePalletStore = new SalvagePalletStore(Path.GetFullPath(App.GetCommonDataFolder()));
            _salvagePalletStore.Initialize();

            // The information is posted to the locationid in App.Configuration.LocationIdSR, so we need
            // to add up everything posted to that locationid
            _palletGroup = new PalletGroup();
            // Every stored observation, up to MaxSalvageListSize rows, is added to the repair group
            // under LocationIdSR, so the totals cover everything posted there.
            List<TagObservation> lstPallet = null;
            // When GetResults returns false, nothing is added and _palletGroup stays an empty
            // group.
            if (_salvagePalletStore.GetResults(MaxSalvageListSize, ref lstPallet))
            {
                foreach (TagObservation to in lstPallet)
                {
                    _palletGroup.AddProduct(to.TagId as IAWCTag, null, App.Configuration.LocationIdSR, 1);
                }
            }

            rodSalvageSub.Visible = true;
            rr_label.Visible = true;
            rr_total.Text = null;
            // The scrap area button follows the configuration flag: it is shown when scrap areas
            // are enabled and hidden otherwise.
            if (App.Configuration.ScrapAreaEnabledSR)
            {
                btnSelectScrapAreaSR.Visible = true;
            }
            else
            {
                btnSelectScrapAreaSR.Visible = false;
            }

            buttonListQuantity.SetButtonList(new List<string>() { "Choice 1", "Choice 2", "Choice 3", "Choice 4" });
        }

        private void InitializeRepairForm()
        {
            // The location-code names the scrap & repair screen looks descriptions up in.
            InitLocationCode();
        }

        /// <summary>
        /// Creates a fresh clamp validator and resets the clamp screen's counters and tag list to
        /// their empty state.
        /// </summary>
        private void InitializeClampForm()
        {
            // OnLoad adds the clamp-code rule to this validator once the reader is started.
            _clampValidator = new FormValidator();

            lblPlantTagCount.Text = "0";
            lblOtherTagCount.Text = "0";
            lblInventoryTotalCnt.Text = "0";
            lvwClampTags.Items.Clear();
            btnClampInventory.Text = "&Clamping Start/Stop";
        }

        private void ClampValidator_ControlValidated(Control ctrl, bool IsValid)
        {
            // Clamping can start only while the reader is connected and the clamp code is valid.
            btnClampInventory.Enabled = ReaderIsConnected && _clampValidator.AllControlsAreValid();
        }

        /// <summary>
        /// Resets the tag error count to zero and shows the zero in the setup screen's error label.
        /// </summary>
        private void SetTagErrorCountForm()
        {
            _errorCount = 0;
            lbl_Setup_Error_Count.Text = _errorCount.ToString();
        }

        private void InitializeModeButtons()
        {
            // A mode button is usable only when its mode is enabled in the configuration.
            btnRecodeMode.Enabled = App.IsOpModeEnabled(OperationMode.Recode);
            btnInitMode.Enabled = App.IsOpModeEnabled(OperationMode.Initialize);
            btnPOTSRepair.Enabled = App.IsOpModeEnabled(OperationMode.RepairFinishTag);
            btnKillTag.Enabled = App.IsOpModeEnabled(OperationMode.KillTag);
        }

        /// <summary>
        /// Zeroes the job, repair, scrap and unique-read counters, then calls ShowInProcessCounters
        /// so the displayed totals match the zeroed values.
        /// </summary>
        private void ResetCounters()
        {
            _jobCount = 0;
            _repairCount = 0;
            _scrapCount = 0;
            _uniqueReadCount = 0;
            ShowInProcessCounters();
        }

        /// <summary>
        /// Cancels the close while any run mode other than Idle is active, after warning the user
        /// and switching the screen to the mode that owns the running task so it can be stopped.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Check that it is okay to stop...
            if (_runMode != RunModes.Idle)
            {
                // Only tag initialization is named in the warning; every other active run mode is
                // reported as "RUNNING".
                string strTask = (_runMode == RunModes.TagInitialization) ? "TAG INITIALIZATION" : "RUNNING";
                MessageBox.Show(string.Format("The system is busy with {0}, please stop all processes before exiting.", strTask), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                switch (_runMode)
                {
                    case RunModes.RecodeTags:
                        SetOperationMode(OperationMode.Recode);
                        break;
                    case RunModes.TagInitialization:
                        SetOperationMode(OperationMode.Initialize);
                        break;
                    case RunModes.Clamping:
                        SetOperationMode(OperationMode.Clamping);
                        break;
                    case RunModes.InitPlacard:
                        SetOperationMode(OperationMode.InitPlacard);
                        break;
                    case RunModes.RepairFinishTags:
                        SetOperationMode(OperationMode.RepairFinishTag);
                        break;
                    case RunModes.KillTags:
                        SetOperationMode(OperationMode.KillTag);
                        break;
                    case RunModes.ReadTags:
                        SetOperationMode(OperationMode.ReadTags);
                        break;
                    case RunModes.SingleTagRSSI:
                        SetOperationMode(OperationMode.SingleTagRSSI);
                        break;
                    case RunModes.Idle:
                    default:
                        break;
                }
                // Setting Cancel keeps the form open; the operator has to stop the task and close
                // again.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Releases the badge reader, the RFID reader and the host client after the form has
        /// closed.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            TermBadgeControl();

            if (_mxeControl != null)
            {
                _mxeControl.Shutdown();
            }

            if (_coreClient != null)
            {
                // The station status is set to all-false before shutdown, matching the
                // disconnected default set during OnLoad.
                _coreClient.SetStationStatus(false, false, false);
                // The sent and stored handlers are detached before the wait, while the connection
                // and duplicate handlers stay attached until ShutdownWithWait returns.
                _coreClient.TagObservationSent -= OnTagObservationSent;
                _coreClient.TagObservationStored -= OnTagObservationStored;

                _coreClient.ShutdownWithWait(1000);
                _coreClient.ConnectionStatusChanged -= OnConnectionStatusChanged;
                _coreClient.DuplicateTagProduced -= OnDuplicateTagProduced;
            }
        }

        /// <summary>
        /// Replaces any existing badge reader, then creates one based on the configuration. A USB
        /// reader on the default port constant is built from the timeout alone, any other USB
        /// reader is built from its location id, and a serial reader is built from its COM port.
        /// </summary>
        private void InitBadgeControl()
        {
            // Terminating first means a repeated call does not leave a second reader running
            // alongside the new one.
            if (_badgeControl != null)
            {
                TermBadgeControl();
            }

            // With no port configured, no badge reader is created and _badgeControl stays null.
            if (string.IsNullOrWhiteSpace(App.Configuration.BadgeReaderComPort))
            {
                return;
            }

            if (App.Configuration.BadgeReaderIsUSB)
            {
                if (App.Configuration.BadgeReaderComPort == clsConstants.WstrBadgeReaderDefaultPort)
                {
                    _badgeControl = new BadgeControl(App.Configuration.InactivityTimeout);
                }
                else
                {
                    _badgeControl = new BadgeControl(App.Configuration.BadgeReaderLocationId, App.Configuration.InactivityTimeout);
                }
            }
            else
            {
                _badgeControl = new BadgeControl(App.Configuration.BadgeReaderComPort, App.Configuration.InactivityTimeout);
            }

            _badgeControl.RxBarcode += OnBadgeScan;
            _badgeControl.Inactivity += OnInactivity;
            _badgeControl.Start();
        }

        /// <summary>
        /// Shuts down the badge reader, detaches its handlers and clears the field, so repeated
        /// calls and the later null check in InitBadgeControl are harmless.
        /// </summary>
        protected void TermBadgeControl()
        {
            if (_badgeControl != null)
            {
                _badgeControl.ShutdownWithWait(-1);
                _badgeControl.RxBarcode -= OnBadgeScan;
                _badgeControl.Inactivity -= OnInactivity;
                _badgeControl = null;
            }
        }

        private void PositionForm(Form form)
        {
            form.AutoScaleMode = AutoScaleMode.None;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Rebuilds the reason rule on all four validators. Each reason control is removed first so
        /// repeated calls never add a second rule, and the not-blank rule is added back only when
        /// RecodeReasonRequired is set; otherwise the reasons stay optional.
        /// </summary>
        private void ApplyReasonRequiredRule()
        {
            _initValidator.RemoveControl(cmbInitReason);
            _recodeValidator.RemoveControl(r_reason);
            _repairFinishValidator.RemoveControl(cmbRepairFinishReason);
            _killValidator.RemoveControl(cmbKillReason);

            if (App.Configuration.RecodeReasonRequired)
            {
                _initValidator.AddNotBlank(cmbInitReason, null);
                _recodeValidator.AddNotBlank(r_reason, null);
                _repairFinishValidator.AddNotBlank(cmbRepairFinishReason, null);
                _killValidator.AddNotBlank(cmbKillReason, null);
            }
        }

        /// <summary>
        /// False before _mxeControl has been created, so validator callbacks that run during
        /// startup do not fail and leave their buttons disabled.
        /// </summary>
        private bool ReaderIsConnected
        {
            get { return _mxeControl != null && _mxeControl.IsConnected; }
        }

        /// <summary>
        /// Entering the Initialize tab clears its item number, description and tag count each time.
        /// </summary>
        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tabInitialize)
            {
                tbItemNo.Text = null;
                lblInitItemDescription.Text = null;
                tbMaxTags.Text = null;
            }
        }

        /// <summary>
        /// Acts as a start/stop toggle. Idle starts a recode, an active recode is stopped without
        /// clearing the form, and any other run mode leaves the button with no effect.
        /// </summary>
        private void btnRecodeStart_Click(object sender, EventArgs e)
        {
            if (!ReaderIsConnected)
            {
                return;
            }

            switch (_runMode)
            {
                case RunModes.Idle:
                    StartRecode();
                    break;
                case RunModes.RecodeTags:
                    StopRecode(false);
                    break;
            }
        }

        /// <summary>
        /// A start/stop toggle for reading a tag to fill in the "from" item number. It does nothing
        /// while the reader is disconnected or while another run mode is active.
        /// </summary>
        private void btnReadFromTag_Click(object sender, EventArgs e)
        {
            if (!ReaderIsConnected)
            {
                return;
            }

            switch (_runMode)
            {
                case RunModes.Idle:
                    StartReadTagForItemNumber();
                    break;
                case RunModes.ReadTagForItemNumber:
                    StopReadTagForItemNumber();
                    break;
            }
        }

        /// <summary>
        /// Validates the "from" item number. It clears the old description, removes the scanner
        /// prefix, checks the number format and looks the number up on the host. A failed check
        /// returns false and leaves the description blank.
        /// </summary>
        protected bool ValidateRecodeFromItemNum(Control Ctrl)
        {
            r_fromDescription.Text = null;
            if (string.IsNullOrEmpty(Ctrl.Text))
            {
                return false;
            }

            string strItemNum = Ctrl.Text.Trim();
            RFIDItemBaseRecord itemRecord = null;

            // Strip the scanner prefix, if present
            if (Regex.IsMatch(strItemNum, clsConstants.WstrItemNumPrefixRegex))
            {
                // When the prefix pattern matches, the first two characters are dropped, and the
                // stripped text is written back with the caret moved to its end so typing
                // continues after it.
                strItemNum = strItemNum.Substring(2);
                Ctrl.Text = strItemNum;
                ((TextBox)Ctrl).SelectionStart = Ctrl.Text.Length;
            }

            if (!Regex.IsMatch(strItemNum, clsConstants.WstrItemNumRegex))
            {
                return false;
            }

            // A failed lookup stores the host's error code and message in _lastErrorCode and
            // _lastErrorMessage for later display.
            if (!_coreClient.LookupItemBase(strItemNum, out itemRecord, out _lastErrorCode, out _lastErrorMessage))
            {
                return false;
            }

            r_fromDescription.Text = itemRecord.Description;
            // The "to" box is validated again because its result depends on this box's value
            // through the painted item lookup.
            _recodeValidator.ReValidateControl(r_toCoatColor);
            return true;
        }

        /// <summary>
        /// Validates the "to" item number with the same prefix, format and lookup steps as the
        /// "from" box, then also requires a painted item record for the pair.
        /// </summary>
        protected bool ValidateRecodeItemNum(Control Ctrl)
        {
            r_toDescription.Text = null;
            if (string.IsNullOrEmpty(Ctrl.Text))
            {
                return false;
            }

            string strItemNum = Ctrl.Text.Trim();

            // Strip the scanner prefix, if present
            if (Regex.IsMatch(strItemNum, clsConstants.WstrItemNumPrefixRegex))
            {
                strItemNum = strItemNum.Substring(2);
                Ctrl.Text = strItemNum;
                ((TextBox)Ctrl).SelectionStart = Ctrl.Text.Length;
            }

            if (!Regex.IsMatch(strItemNum, clsConstants.WstrItemNumRegex))
            {
                return false;
            }

            RFIDItemBaseRecord itemRecord = null;
            if (!_coreClient.LookupItemBase(strItemNum, out itemRecord, out _lastErrorCode, out _lastErrorMessage))
            {
                return false;
            }

            r_toDescription.Text = itemRecord.Description;

            // The recode is only allowed if the painted item combination exists
            // This reads r_fromCoatColor.Text as typed rather than trimmed or prefix-stripped; the
            // "from" validator writes the stripped number back to the box, which keeps the two in
            // step.
            return _coreClient.LookupPaintedItemRecord(r_fromCoatColor.Text, strItemNum, out PaintedItemRecord _, out _lastErrorCode, out _lastErrorMessage);
        }

        /// <summary>
        /// The recode start button is enabled only while the reader is connected and both item
        /// numbers and the tag count pass validation.
        /// </summary>
        protected void RecodeValidator_ControlValidated(Control ctrl, bool IsValid)
        {
            btnRecodeStart.Enabled = ReaderIsConnected && _recodeValidator.AllControlsAreValid();
        }

        /// <summary>
        /// Clears the "from" fields, enters ReadTagForItemNumber and asks the reader for a timed
        /// single read; the result arrives through ItemNumberTagsRead.
        /// </summary>
        private void StartReadTagForItemNumber()
        {
            if (_runMode != RunModes.Idle)
            {
                return;
            }

            r_fromCoatColor.Text = null;
            r_fromDescription.Text = null;
            SetRunMode(RunModes.ReadTagForItemNumber);
            _mxeControl.ReadTag(1500);
        }

        /// <summary>
        /// Returns to Idle only from ReadTagForItemNumber, so a call made in any other mode changes
        /// nothing.
        /// </summary>
        private void StopReadTagForItemNumber()
        {
            if (_runMode != RunModes.ReadTagForItemNumber)
            {
                return;
            }

            SetRunMode(RunModes.Idle);
        }

        /// <summary>
        /// Begins a recode from Idle. It looks up the process code for the new item number, reads
        /// the target count into _jobTarget, records the optional reason code, then locks the mode
        /// buttons and starts the reader's recode job.
        /// </summary>
        private void StartRecode()
        {
            if (_runMode != RunModes.Idle)
            {
                return;
            }

            byte procCode = 0;
            if (!_coreClient.LookupProcessCodeFromItemBase(r_toCoatColor.Text, out procCode, out _lastErrorCode, out _lastErrorMessage))
            {
                lblRecodeErrorMsg.Text = "Unable to find the process code for the new item number.";
                return;
            }

            // TryParse sets _jobTarget to zero on failure, so a bad count also leaves the target
            // at zero, not at the previous job's value.
            if (!int.TryParse(r_tagCount.Text.Trim(), out _jobTarget))
            {
                lblRecodeErrorMsg.Text = "The number of tags to recode is not valid.";
                return;
            }

            // A count of zero or less ends the start quietly, with no error message shown.
            if (_jobTarget < 1)
            {
                return;
            }

            _jobCount = 0;
            // With no reason selected, _chosenReason is null; the reason is only enforced when the
            // not-blank rule from ApplyReasonRequiredRule is present.
            if (r_reason.SelectedIndex > -1)
            {
                _chosenReason = ((CodeInfo)r_reason.SelectedItem).Code;
            }
            else
            {
                _chosenReason = null;
            }

            // The mode buttons stay disabled until StopRecode, so the operator cannot switch modes
            // mid-job.
            panelModeButtons.Enabled = false;
            SetRunMode(RunModes.RecodeTags);
            DisplayCurrentCountToLabel(lblRecodeCount);
            lblRecodeErrorMsg.Text = null;
            lvRecode.Items.Clear();
            SetBusy(true);
            _mxeControl.StartRecodeTag(r_fromCoatColor.Text, r_toCoatColor.Text, (ProcessCodes)procCode, _jobTarget);
        }

        /// <summary>
        /// Ends a recode only if one is running. It waits up to 1000 for the reader to stop writing
        /// before unlocking the screen. clearForm is true when the target is met, which empties the
        /// item fields and resets the count box to 1.
        /// </summary>
        private void StopRecode(bool clearForm)
        {
            if (_runMode != RunModes.RecodeTags)
            {
                return;
            }

            _mxeControl.StopWriteTagWithWait(1000);
            panelModeButtons.Enabled = true;
            SetBusy(false);
            SetRunMode(RunModes.Idle);

            if (clearForm)
            {
                r_fromCoatColor.Text = null;
                r_fromDescription.Text = null;
                r_toCoatColor.Text = null;
                r_toDescription.Text = null;
                r_tagCount.Text = "1";
            }

            // Focus returns to the "from" box so the next item number can be scanned in directly.
            r_fromCoatColor.Focus();
        }

        private void RecodeTag(string strFromItemNum, IAWCTag tag)
        {
            SetBusy(true);
            _currentCalvenexTag = tag;
            // _currentCalvenexTag is kept until a successful rewrite clears it in HandleRewriteResponse.
            _mxeControl.StartRecodeTag(strFromItemNum, tag.ItemNumber, tag.ProcCode, _jobTarget);
        }

        /// <summary>
        /// Shows a recode result in the list and counts successes toward _jobTarget. Rows are keyed
        /// by the original tag's full hex, so repeated responses for one tag update the same row
        /// and do not add new ones.
        /// </summary>
        private void HandleRecodeResponse(bool success, WriteTagRecord record, string message)
        {
            if (record == null)
            {
                return;
            }

            string strKey = record.OriginalTag.GetHexStringFull();
            ListViewItem lvi;
            if (lvRecode.Items.ContainsKey(strKey))
            {
                lvi = lvRecode.Items[strKey];
            }
            else
            {
                // Show the encoding when there is one, otherwise the raw hex
                string strDisplay = string.IsNullOrWhiteSpace(record.OriginalTag.GetEncodingString()) ? strKey : record.OriginalTag.GetEncodingString();
                lvi = new ListViewItem(new string[] { strDisplay, "", message });
                lvi.Name = strKey;
                lvRecode.Items.Insert(0, lvi);
            }

            // Only success increments _jobCount and logs a Recode observation; a failure turns the
            // row pink with the message and leaves the count unchanged.
            if (success)
            {
                lvi.BackColor = Color.LightGreen;
                lvi.SubItems[1].Text = record.NewTag.GetEncodingString();
                lvi.SubItems[2].Text = "Recoded";
                // The move comes after the row's color and text are updated, because MoveItemToTop
                // inserts a clone and later edits to lvi would not reach the displayed row.
                MoveItemToTop(lvRecode, lvi);
                LogTagObservation(((IAWCTag)record.OriginalTag).ItemNumber, (IAWCTag)record.NewTag, TagObservation.ObservationType.Recode);
                _jobCount++;
                DisplayCurrentCountToLabel(lblRecodeCount);
            }
            else
            {
                lvi.BackColor = Color.LightPink;
                lvi.SubItems[2].Text = message;
            }

            // For example, with a target of 3, the third success makes _jobCount 3, and
            // StopRecode(true) ends the job and clears the form.
            if (_jobTarget > 0 && _jobCount >= _jobTarget)
            {
                StopRecode(true);
            }
        }

        /// <summary>
        /// Moves a row to the top by inserting a clone at index 0 and removing the original. After
        /// the call, the caller's reference points to a row that is no longer in the list.
        /// </summary>
        private void MoveItemToTop(ListView listView, ListViewItem item)
        {
            ListViewItem copy = (ListViewItem)item.Clone();
            listView.Items[item.Index].Remove();
            listView.Items.Insert(0, copy);
        }

        /// <summary>
        /// Adds a yellow pending row for a tag seen before its recode result and logs it as a Read.
        /// A tag already in the list is skipped, so each tag is logged once per row.
        /// </summary>
        private void AddRecodeOriginalTag(IAWCTag tag)
        {
            if (lvRecode.Items.ContainsKey(tag.GetHexStringFull()))
            {
                return;
            }

            ListViewItem lvi = new ListViewItem(new string[] { tag.GetEncodingString(), "", "" });
            lvi.Name = tag.GetHexStringFull();
            lvi.BackColor = Color.LightGoldenrodYellow;
            lvRecode.Items.Insert(0, lvi);
            UpdateTagObs(tag, TagObservation.ObservationType.Read);
        }

        /// <summary>
        /// Applies a rewrite result. On success it logs the old tag as Read and the new tag as
        /// Recode, counts one job and clears _currentCalvenexTag; on failure it shows the message
        /// in red. Both paths release the busy state and apply the same target check as recoding.
        /// </summary>
        private void HandleRewriteResponse(IAWCTag oldTag, IAWCTag newTag, bool success, string message)
        {
            if (success)
            {
                UpdateTagObs(oldTag, TagObservation.ObservationType.Read);
                UpdateTagObs(newTag, TagObservation.ObservationType.Recode);
                _jobCount++;
                rw_message.Text = "Tag rewritten.";
                rw_message.ForeColor = Color.Black;
                _currentCalvenexTag = null;
            }
            else
            {
                rw_message.Text = "Rewrite failed: " + message;
                rw_message.ForeColor = Color.Red;
            }

            SetBusy(false);

            if (_jobTarget > 0 && _jobCount >= _jobTarget)
            {
                StopRecode(true);
            }
        }

        /// <summary>
        /// Handles the single read started by StartReadTagForItemNumber. It returns to Idle first,
        /// then fills the "from" box only when exactly one tag with an item number was read, and
        /// otherwise writes the problem into the box itself.
        /// </summary>
        private void ItemNumberTagsRead(List<RFIDTag> tags)
        {
            StopReadTagForItemNumber();

            if (tags.Count > 1)
            {
                r_fromCoatColor.Text = "More than one tag read";
                return;
            }

            if (tags.Count == 0)
            {
                r_fromCoatColor.Text = "No tag read";
                return;
            }

            // A tag whose EPC data is not an IAWCTag has no item number to show, so it is reported
            // as not recognized.
            IAWCTag tag = tags[0].EPCData as IAWCTag;
            if (tag != null)
            {
                r_fromCoatColor.Text = tag.ItemNumber;
                return;
            }

            r_fromCoatColor.Text = "Tag not recognized";
        }
        #endregion
    }
}
