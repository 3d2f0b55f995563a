using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;
using System.IO;
using DevExpress;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using RenleTro;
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
            Positioner(this);
            // Show the version number
            lblVersion.Text = string.Format("Version {0}", AppConfig.AssemblyInfo.Version.ToString());
            this.panelMain.Location = new Point(0, 0);
            // The main panel fills the form apart from a 96 + 18 pixel band at the bottom.
            this.panelMain.Size = new Size(this.Width, this.Height - 96 - 18);
            this.panelMain.BringToFront();

            // Initialize the logging mechanism
            AppLogger.Clear();
            AppLogger.Add(new FileLogger(LogLevel.Normal));

            this.lblDupMode.Visible = App.Configuration.InDuplicateTagDisableState;

            // Initialize the validators
            m_fValidator = new FormValidator();
            m_fValidator.ControlValidated += f_Validator_ControlValidated;
            m_fValidator.AddCustom(f_itemNum, null, ValidateItemNum, true);
            m_fValidator.AddCustomRegEx(f_proc, null, clsConstants.WstrProcessCodeRegex, false);
            m_fValidator.AddInteger(f_tagCount, 0, 1, 9999, false, false);

            m_rValidator = new FormValidator();
            m_rValidator.ControlValidated += mRecodeValidator_ControlValidated;
            m_rValidator.AddCustom(r_fromCoatColor, null, ValidateRecodeFromItemNum, true);
            m_rValidator.AddCustom(r_toCoatColor, null, ValidateRecodeItemNum, true);
            m_rValidator.AddInteger(r_tagCount, 0, 1, 9999, false, false);

            m_iValidator = new FormValidator();
            m_iValidator.ControlValidated += m_iValidator_ControlValidated;

            m_dValidator = new FormValidator();
            m_dValidator.ControlValidated += m_dValidator_ControlValidated;

            InitializeRecodeTagsForm();
            InitializeRepairForm();
            RecodeReasonRequired();

            lbl_Setup_Serial.Text = null;
            lbl_Setup_Status.Text = null;

            lbl_Setup_Error_Count.Text = null;

            lblHomeDescription.Text = null;

            lblTagCount.Text = null;
            lblMessage.Text = null;
            f_itemDescription.Text = null;
            r_tagsDone.Text = null;
            r_message.Text = null;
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
            enRunMode = RunModes.Idle;

            // Initialize the shift manager, assignment table, and other tag tracking data structures
            smManager = new ShiftManager(App.Configuration.Shift1StartTime, App.Configuration.Shift2StartTime, App.Configuration.Shift3StartTime);
            smManager.OnShiftChange += smManager_OnShiftChange;
            tmManager = new TagManager(smManager);

            // Initialize and clear various totals
            PaintValuesInit();

            // Initialize the countdown timer
            tmrCountDown.Interval = 1000;

            // Initialize the badge reader
            InitBadgeControl();

            // Instantiate the local database manager
            m_dbManager = new DBManager(App.GetLocalDatabasePath());

            // Initialize the CoreClientControl object
            m_TCPClientControl = new CoreClientControl(App.Configuration.HostIPAdrs, App.Configuration.HostPort, App.GetStationName());
            m_TCPClientControl.ConnectionStatusChanged += TCPClientControl_ConnectionStatusChanged;
            m_TCPClientControl.TagObservationSent += TCPClientControl_TagObservationSent;
            m_TCPClientControl.TagObservationStored += TCPClientControl_TagObservationStored;
            m_TCPClientControl.DuplicateTagProduced += TCPClientControl_DuplicateTagProduced;
            m_TCPClientControl.Start();
            // The station starts as not connected until the client reports a status change.
            m_TCPClientControl.SetStationStatus(false, false, false);  // By default, we aren't connected

            // Initialize the RG-900 control class
            m_RGControl = new MxeControl();
            m_RGControl.ConnectionStatusChanged += M_RGControl_ConnectionStatusChanged;
            m_RGControl.ReaderInformationChange += M_RGControl_ReaderInformationChange;
            m_RGControl.StatusChange += M_RGControl_StatusChange;
            m_RGControl.RFIDProcessTimeout += M_RGControl_RFIDProcessTimeout;
            m_RGControl.RFIDTagsRead += M_RGControl_RFIDTagsRead;
            m_RGControl.TagWriteResponse += M_RGControl_TagWriteResponse;
            m_RGControl.KillTagResponse += M_RGControl_KillTagResponse;
            m_RGControl.RecodeResponse += M_RGControl_RecodeResponse;
            m_RGControl.RewriteResponse += M_RGControl_RewriteResponse;
            m_RGControl.RFIDTagRead += M_RGControl_RFIDTagRead;
            m_RGControl.FinishAction += RGControl_FinishAction;
            m_RGControl.InventoryTagRead += M_RGControl_InventoryTagRead;
            // A value that matches the COM-port pattern is used as a port name; anything else is
            // taken as the reader's serial number.
            if (System.Text.RegularExpressions.Regex.IsMatch(App.Configuration.RG900_SerialNumber, clsConstants.WstrComPortRegex))
            {
                m_RGControl.ComPort = App.Configuration.RG900_SerialNumber;
            }
            else
            {
                m_RGControl.SerialNumber = App.Configuration.RG900_SerialNumber;
            }
            m_RGControl.Antenna = (Antennas)App.Configuration.RG900_Antenna;
            m_RGControl.TxPower = App.Configuration.RG900_TxPower_dBm;
            m_RGControl.Start();

            // The clamp validator is only set up here, after the reader is started, and it is not
            // created in this method.
            m_ClampValidator.AddCustomRegEx(txtClamp, "", clsConstants.WstrCodeRegex, true);
            m_ClampValidator.ControlValidated += m_ClampValidator_ControlValidated;

            // The default operation mode is applied last, after the reader, the server client and
            // the validators all exist.
            Initialize(App.Configuration.DefaultMode);
        }

        private void InitializeRecodeTagsForm()
        {
            rr_panel.Visible = App.Configuration.UseSalvagePalletSR;

            m_SRSalvagePalletManager = new SalvagePalletStore(Path.GetFullPath(Path.Combine(App.GetDataDirectory(), "beamRepairPallets.txt")));
            m_SRSalvagePalletManager.Load();

            // The information is posted to the locationid in App.Configuration.LocationIdSR, so we need
            // to add up everything posted to that locationid
            m_SRRepairGroup = new PalletGroup();
            // Pallet 1 is the only one read; each observation on it is added to the repair group
            // under LocationIdSR, so the totals cover everything posted there.
            List<TagObservation> lstPallet = null;
            if (m_SRSalvagePalletManager.GetPallet(1, ref lstPallet))
            {
                foreach (TagObservation to in lstPallet)
                {
                    // Observations whose tag is not an IAWCTag are passed on as null.
                    m_SRRepairGroup.Add(to.TagId as IAWCTag, null, App.Configuration.LocationIdSR, 1);
                }
            }

            rodSalvageSub.Visible = true;
            rr_label.Visible = true;
            rr_total.Text = null;
            if (App.Configuration.ScrapAreaEnabledSR)
            {
                btn_SR_Scrap.Visible = true;
            }
            else
            {
                btn_SR_Scrap.Visible = false;
            }

            m_SRReactChoice.SetButtonList(new List<string>() { "Choice 1", "Choice 2", "Choice 3", "Choice 4" });
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The base handler runs first, so the busy check below has the last say on e.Cancel.
            base.OnClosing(e);

            // Check that it is okay to stop...
            if (enRunMode != RunModes.Idle)
            {
                // Every mode other than TagInitialization is reported as "RUNNING" to the
                // operator.
                string strTask = (enRunMode == RunModes.TagInitialization) ? "TAG INITIALIZATION" : "RUNNING";
                MessageBox.Show(string.Format("The system is busy with {0}, please stop all processes before exiting.", strTask), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                switch (enRunMode)
                {
                    case RunModes.RecodeTags:
                        Initialize(OperationMode.Recode);
                        break;
                    case RunModes.TagInitialization:
                        Initialize(OperationMode.Initialize);
                        break;
                    case RunModes.Clamping:
                        Initialize(OperationMode.Clamping);
                        break;
                    case RunModes.InitPlacard:
                        Initialize(OperationMode.InitPlacard);
                        break;
                    case RunModes.RepairFinishTags:
                        Initialize(OperationMode.RepairFinishTag);
                        break;
                    case RunModes.KillTags:
                        Initialize(OperationMode.KillTag);
                        break;
                    case RunModes.ReadTags:
                        Initialize(OperationMode.ReadTags);
                        break;
                    case RunModes.SingleTagRSSI:
                        Initialize(OperationMode.SingleTagRSSI);
                        break;
                    case RunModes.Idle:
                    default:
                        break;
                }
                // Closing is refused for any mode other than Idle; the form is re-initialised into
                // the mode matching the running job so the operator can stop it from there.
                e.Cancel = true;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            TermBadgeControl();

            if (m_RGControl != null)
            {
                m_RGControl.Shutdown();
            }

            if (m_TCPClientControl != null)
            {
                // The station is reported as offline before the client is shut down, while the
                // link may still be open.
                m_TCPClientControl.SetStationStatus(false, false, false);
                m_TCPClientControl.TagObservationSent -= TCPClientControl_TagObservationSent;
                m_TCPClientControl.TagObservationStored -= TCPClientControl_TagObservationStored;

                // Only the sent and stored handlers are removed before the shutdown; the
                // connection-status and duplicate-tag handlers stay attached until the wait ends,
                // so events raised while shutting down still reach the form.
                m_TCPClientControl.ShutdownWithWait(1000);
                m_TCPClientControl.ConnectionStatusChanged -= TCPClientControl_ConnectionStatusChanged;
                m_TCPClientControl.DuplicateTagProduced -= TCPClientControl_DuplicateTagProduced;
            }
        }

        private void InitBadgeControl()
        {
            // A badge reader that already exists is shut down first, so calling this again
            // replaces the reader instead of leaving two running.
            if (m_BadgeControl != null)
            {
                TermBadgeControl();
            }

            // With no port configured, no badge reader is created and m_BadgeControl stays null.
            if (string.IsNullOrWhiteSpace(App.Configuration.BadgeReaderComPort))
            {
                return;
            }

            if (App.Configuration.BadgeReaderIsUSB)
            {
                // On USB, the default port value selects the parameterless reader; any other value
                // makes the reader use BadgeReaderLocationId instead of the port text.
                if (App.Configuration.BadgeReaderComPort == clsConstants.WstrBadgeReaderDefaultPort)
                {
                    m_BadgeControl = new BadgeControl(App.Configuration.InactivityTimeout);
                }
                else
                {
                    m_BadgeControl = new BadgeControl(App.Configuration.BadgeReaderLocationId, App.Configuration.InactivityTimeout);
                }
            }
            else
            {
                m_BadgeControl = new BadgeControl(App.Configuration.BadgeReaderComPort, App.Configuration.InactivityTimeout);
            }

            m_BadgeControl.RxBarcode += BadgeControl_RxBarcode;
            m_BadgeControl.Inactivity += BadgeControl_Inactivity;
            m_BadgeControl.Start();
        }

        protected void TermBadgeControl()
        {
            if (m_BadgeControl != null)
            {
                // A wait of -1 is passed, so this waits for the badge reader to stop before its
                // handlers are removed and the field is cleared.
                m_BadgeControl.ShutdownWithWait(-1);
                m_BadgeControl.RxBarcode -= BadgeControl_RxBarcode;
                m_BadgeControl.Inactivity -= BadgeControl_Inactivity;
                m_BadgeControl = null;
            }
        }

        private void Positioner(Form form)
        {
            form.AutoScaleMode = AutoScaleMode.None;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Each reason box is removed from its validator first, so calling this more than once
        /// never adds the not-blank rule twice.
        /// </summary>
        private void RecodeReasonRequired()
        {
            m_fValidator.RemoveControl(f_reason);
            m_rValidator.RemoveControl(r_reason);
            m_iValidator.RemoveControl(i_reason);
            m_dValidator.RemoveControl(d_reason);

            if (App.Configuration.RecodeReasonRequired)
            {
                m_fValidator.AddNotBlank(f_reason, null);
                m_rValidator.AddNotBlank(r_reason, null);
                m_iValidator.AddNotBlank(i_reason, null);
                m_dValidator.AddNotBlank(d_reason, null);
            }
        }

        private bool ReaderIsConnected
        {
            get { return m_RGControl != null && m_RGControl.IsConnected; }
        }

        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tabFinish)
            {
                f_itemNum.Text = null;
                f_itemDescription.Text = null;
                f_tagCount.Text = null;
            }
        }

        private void btnRecodeStart_Click(object sender, EventArgs e)
        {
            // Nothing happens while the reader is offline; the same button starts a recode when
            // idle and stops it while recoding.
            if (!ReaderIsConnected)
            {
                return;
            }

            switch (enRunMode)
            {
                case RunModes.Idle:
                    StartRecode();
                    break;
                case RunModes.RecodeTags:
                    StopRecode(false);
                    break;
            }
        }

        private void btnReadFromTag_Click(object sender, EventArgs e)
        {
            if (!ReaderIsConnected)
            {
                return;
            }

            switch (enRunMode)
            {
                case RunModes.Idle:
                    StartReadTagForItemNumber();
                    break;
                case RunModes.ReadTagForItemNumber:
                    StopReadTagForItemNumber();
                    break;
            }
        }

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
                // The prefix is always two characters long; stripping it and writing the trimmed
                // text back keeps the box showing only the bare item number that is looked up.
                strItemNum = strItemNum.Substring(2);
                Ctrl.Text = strItemNum;
                ((TextBox)Ctrl).SelectionStart = Ctrl.Text.Length;
            }

            if (!Regex.IsMatch(strItemNum, clsConstants.WstrItemNumRegex))
            {
                return false;
            }

            if (!m_TCPClientControl.LookupItemBase(strItemNum, ref itemRecord, ref m_iLastErrorCode, ref m_strLastError))
            {
                return false;
            }

            r_fromDescription.Text = itemRecord.Description;
            // The "to" item is checked against the "from" item for a painted combination, so it
            // has to be validated again whenever the "from" number changes.
            m_rValidator.ReValidateControl(r_toCoatColor);
            return true;
        }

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
            if (!m_TCPClientControl.LookupItemBase(strItemNum, ref itemRecord, ref m_iLastErrorCode, ref m_strLastError))
            {
                return false;
            }

            r_toDescription.Text = itemRecord.Description;

            // The recode is only allowed if the painted item combination exists
            PaintedItemRecord paintedRecord = null;
            // This reads r_fromCoatColor.Text as typed rather than trimmed or prefix-stripped; the
            // "from" validator writes the stripped number back to the box, which keeps the two in
            // step.
            return m_TCPClientControl.LookupPaintedItemRecord(r_fromCoatColor.Text, strItemNum, ref paintedRecord, ref m_iLastErrorCode, ref m_strLastError);
        }

        protected void mRecodeValidator_ControlValidated(Control ctrl, bool IsValid)
        {
            // Start is enabled only while the reader is connected and every recode field is valid.
            btnRecodeStart.Enabled = ReaderIsConnected && m_rValidator.AllControlsAreValid();
        }

        private void StartReadTagForItemNumber()
        {
            if (enRunMode != RunModes.Idle)
            {
                return;
            }

            r_fromCoatColor.Text = null;
            r_fromDescription.Text = null;
            SetRunMode(RunModes.ReadTagForItemNumber);
            // A single read with a 1500 timeout; the outcome is handled in ItemNumberTagsRead.
            m_RGControl.ReadTag(1500);
        }

        private void StopReadTagForItemNumber()
        {
            if (enRunMode != RunModes.ReadTagForItemNumber)
            {
                return;
            }

            SetRunMode(RunModes.Idle);
        }

        private void StartRecode()
        {
            if (enRunMode != RunModes.Idle)
            {
                return;
            }

            // The process code is looked up from the new item number and is sent along with the
            // recode.
            byte procCode = 0;
            if (!m_TCPClientControl.LookupProcessCodeFromItemBase(r_toCoatColor.Text, ref procCode, ref m_iLastErrorCode, ref m_strLastError))
            {
                r_message.Text = "Unable to find the process code for the new item number.";
                return;
            }

            if (!int.TryParse(r_tagCount.Text.Trim(), out m_iRecodeTarget))
            {
                r_message.Text = "The number of tags to recode is not valid.";
                return;
            }

            // A count below 1 stops here without a message; the validator allows 1 to 9999.
            if (m_iRecodeTarget < 1)
            {
                return;
            }

            m_iRecodeCount = 0;
            // With no reason picked, a null reason is stored; the box may be required through
            // RecodeReasonRequired.
            if (r_reason.SelectedIndex > -1)
            {
                m_strRecodeReason = ((CodeInfo)r_reason.SelectedItem).Code;
            }
            else
            {
                m_strRecodeReason = null;
            }

            panelModeButtons.Enabled = false;
            SetRunMode(RunModes.RecodeTags);
            UpdateCount(r_tagsDone);
            r_message.Text = null;
            lvRecode.Items.Clear();
            SetReaderActive(true);
            m_RGControl.StartRecodeTag(r_fromCoatColor.Text, r_toCoatColor.Text, (ProcessCodes)procCode, m_iRecodeTarget);
        }

        private void StopRecode(bool clearForm)
        {
            if (enRunMode != RunModes.RecodeTags)
            {
                return;
            }

            // Writing is stopped before the buttons come back, so a new mode cannot start while a
            // write is still in progress.
            m_RGControl.StopWriteTagWithWait(1000);
            panelModeButtons.Enabled = true;
            SetReaderActive(false);
            SetRunMode(RunModes.Idle);

            if (clearForm)
            {
                r_fromCoatColor.Text = null;
                r_fromDescription.Text = null;
                r_toCoatColor.Text = null;
                r_toDescription.Text = null;
                // After a full clear, the count goes back to the default of one tag.
                r_tagCount.Text = "1";
            }

            r_fromCoatColor.Focus();
        }

        private void RecodeTag(string strFromItemNum, IAWCTag tag)
        {
            SetReaderActive(true);
            m_oRewriteTag = tag;
            // m_oRewriteTag is kept until a successful rewrite clears it in HandleRewriteResponse.
            m_RGControl.StartRecodeTag(strFromItemNum, tag.ItemNumber, tag.ProcCode, m_iRecodeTarget);
        }

        private void HandleRecodeResponse(bool success, WriteTagRecord record, string message)
        {
            if (record == null)
            {
                return;
            }

            // Rows are keyed by the full hex of the original tag, so repeated responses for one
            // tag update a single row.
            string strKey = ((EPCMemory)record.OriginalTag).GetHexStringFull();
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

            if (success)
            {
                lvi.BackColor = Color.LightGreen;
                lvi.SubItems[1].Text = record.NewTag.GetEncodingString();
                lvi.SubItems[2].Text = "Recoded";
                MoveItemToTop(lvRecode, lvi);
                // The observation is filed under the original item number with the new tag data.
                AddRecodedItem(((IAWCTag)record.OriginalTag).ItemNumber, (IAWCTag)record.NewTag, TagObservation.ObservationType.Recode);
                m_iRecodeCount++;
                UpdateCount(r_tagsDone);
            }
            else
            {
                lvi.BackColor = Color.LightPink;
                lvi.SubItems[2].Text = message;
            }

            // The job stops on its own once the target is met; for example, a target of 5 stops on
            // the fifth success, and failures never count.
            if (m_iRecodeTarget > 0 && m_iRecodeCount >= m_iRecodeTarget)
            {
                StopRecode(true);
            }
        }

        private void MoveItemToTop(ListView listView, ListViewItem item)
        {
            // A clone is inserted because the removed item cannot be inserted again directly; it
            // keeps the Name key, so lookups by key still work.
            ListViewItem copy = (ListViewItem)item.Clone();
            listView.Items[item.Index].Remove();
            listView.Items.Insert(0, copy);
        }

        private void AddRecodeOriginalTag(IAWCTag tag)
        {
            // Tags already listed are skipped, so each original tag is logged as a Read
            // observation only once.
            if (lvRecode.Items.ContainsKey(tag.GetHexStringFull()))
            {
                return;
            }

            ListViewItem lvi = new ListViewItem(new string[] { tag.GetEncodingString(), "", "" });
            lvi.Name = tag.GetHexStringFull();
            lvi.BackColor = Color.LightGoldenrodYellow;
            lvRecode.Items.Insert(0, lvi);
            AddTagObservation(tag, TagObservation.ObservationType.Read);
        }

        private void HandleRewriteResponse(IAWCTag oldTag, IAWCTag newTag, bool success, string message)
        {
            if (success)
            {
                AddTagObservation(oldTag, TagObservation.ObservationType.Read);
                AddTagObservation(newTag, TagObservation.ObservationType.Recode);
                m_iRecodeCount++;
                rw_message.Text = "Tag rewritten.";
                rw_message.ForeColor = Color.Black;
                // The tag is cleared only on success, so after a failure it is still held for
                // another try.
                m_oRewriteTag = null;
            }
            else
            {
                rw_message.Text = "Rewrite failed: " + message;
                rw_message.ForeColor = Color.Red;
            }

            SetReaderActive(false);

            if (m_iRecodeTarget > 0 && m_iRecodeCount >= m_iRecodeTarget)
            {
                StopRecode(true);
            }
        }

        private void ItemNumberTagsRead(List<RFIDTag> tags)
        {
            // Read mode is ended before the result is looked at, whatever the outcome.
            StopReadTagForItemNumber();

            // Exactly one tag has to be read; the outcome messages are written into the item box,
            // where the validator rejects them because they are not item numbers.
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
