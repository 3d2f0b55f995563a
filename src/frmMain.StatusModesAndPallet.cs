/*
 * Keeps the station's status labels and button states in step with the run mode, switches
 * operation modes, and manages a salvage pallet of scanned tags. Run-mode changes go through
 * SetRunMode or SetBusy, and both end in UpdateControls, so buttons and read-only fields follow
 * _runMode and _writePending. SetOperationMode sets the reader transmit power from configuration,
 * shows a tab, loads reason codes and asks for a password where a mode needs one. Pallet tags are
 * kept both in _palletGroup and in _salvagePalletStore. ClosePallet fills in missing descriptions,
 * takes a new pallet id, uploads the stored observations under that id, prints a report and then
 * empties the group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.RFID.ThingMagic;
using RenleTro.Utility;
using RenleTro.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation;

public partial class frmMain : Form
{
    private void UpdateStationStatus()
    {
        // The station counts as active in every run mode except Idle and ReadTags. The last
        // argument passes the reader's connection state along with it.
        var isStationActive = _runMode != RunModes.Idle && _runMode != RunModes.ReadTags;
        _coreClient.SetStationStatus(isStationActive, true, _mxeControl.IsConnected);
    }

    private void UpdateServerStatusLabel()
    {
        // With no core client yet, the label shows a disconnected host and no observation count.
        var isConnected = false;
        var tagObservationCount = 0;
        if (_coreClient != null)
        {
            isConnected = _coreClient.IsConnected;
            tagObservationCount = _coreClient.TagObservationCount;
        }

        var text = string.Format(HiddenStrings.StringTable.GetString(12772), isConnected
            ? HiddenStrings.StringTable.GetString(12814)
            : HiddenStrings.StringTable.GetString(12794));
        // The count is added only when it is positive, so with zero observations the label shows
        // the connection state alone.
        if (tagObservationCount > 0)
        {
            text += string.Format(HiddenStrings.StringTable.GetString(12832), tagObservationCount);
        }

        lblHostStatus.Text = text;
        lblHostStatus.ForeColor = isConnected ? Color.Black : Color.White;
        lblHostStatus.BackColor = isConnected ? Color.LimeGreen : Color.Red;
    }

    private void SetRunMode(RunModes runMode)
    {
        // The field must be set before UpdateControls runs, because every control state there is
        // read from _runMode.
        _runMode = runMode;
        UpdateControls();
    }

    private void SetBusy(bool busy)
    {
        _writePending = busy;
        // When a write starts, each button's Tag is stamped with a marker if it has focus.
        // Otherwise its Tag is set to empty, so a marker from an earlier write cannot survive.
        // btnInitClearToNext is disabled while busy and so loses focus, and the marker lets the
        // button get focus back when the write ends.
        if (_writePending)
        {
            btnInitClearToNext.Tag = ((btnInitClearToNext.Focused) ? HiddenStrings.StringTable.GetString(12848) : "");
            btnKillStart.Tag = ((btnKillStart.Focused) ? HiddenStrings.StringTable.GetString(12848) : "");
        }
        else
        {
            // Tag may be null, hence the null-conditional. Only one control can have focus at a
            // time, so at most one button carries the marker.
            if (btnInitClearToNext.Tag?.ToString() == HiddenStrings.StringTable.GetString(12848))
            {
                _ = btnInitClearToNext.Focus();
            }

            if (btnKillStart.Tag?.ToString() == HiddenStrings.StringTable.GetString(12848))
            {
                _ = btnKillStart.Focus();
            }
        }

        Cursor = (_writePending ? Cursors.WaitCursor : Cursors.Default);
        UpdateControls();
    }

    private void UpdateReaderStatusLabel()
    {
        var isConnected = false;
        var text = HiddenStrings.StringTable.GetString(6474);
        if (_mxeControl != null)
        {
            isConnected = _mxeControl.IsConnected;
            text = _mxeControl.SerialNumber;
        }

        lblReaderStatus.Text = HiddenStrings.StringTable.GetString(12866) + text;
        lblReaderStatus.ForeColor = isConnected ? Color.Black : Color.White;
        lblReaderStatus.BackColor = isConnected ? Color.LimeGreen : Color.Red;
    }

    private void UpdateControls()
    {
        // Each start button shows one caption while its own mode runs and the other caption
        // otherwise, so the same button both starts and stops that mode.
        btnInitStart.Text = ((_runMode == RunModes.TagInitialization)
            ? HiddenStrings.StringTable.GetString(12902)
            : HiddenStrings.StringTable.GetString(12886));
        // The button stays enabled during TagInitialization so it can stop that mode. It needs a
        // connected reader and valid initialization inputs, and it is blocked only while tags are
        // being read.
        btnInitStart.Enabled = _runMode != RunModes.ReadTags && ReaderIsConnected && _initValidator.AllControlsAreValid();
        // Item, serial and tag-count inputs can be edited only while Idle, so a running job cannot
        // have its parameters changed under it.
        tbItemNo.ReadOnly = _runMode != RunModes.Idle;
        txSerialNumber.ReadOnly = _runMode != RunModes.Idle;
        tbMaxTags.ReadOnly = _runMode != RunModes.Idle;
        btnInitClearToNext.Enabled = _runMode == RunModes.TagInitialization && !_writePending;
        btnRecodeStart.Text = ((_runMode == RunModes.RecodeTags)
            ? HiddenStrings.StringTable.GetString(12902)
            : HiddenStrings.StringTable.GetString(12886));
        // Unlike the other start buttons, this one has no run-mode condition; it depends only on
        // the reader and the recode inputs.
        btnRecodeStart.Enabled = ReaderIsConnected && _recodeValidator.AllControlsAreValid();
        r_fromCoatColor.ReadOnly = _runMode != RunModes.Idle;
        r_toCoatColor.ReadOnly = _runMode != RunModes.Idle;
        r_tagCount.ReadOnly = _runMode != RunModes.Idle;
        // The LightGreen back colour of the multi-tag button serves as the multi-tag flag. In that
        // state kill needs read tags and at least one grid row; otherwise it needs a current
        // single tag.
        if (btnMultiTagScanning.BackColor == Color.LightGreen)
        {
            btnKillStart.Enabled = _readTags != null && eventGrid.Rows.Count > 0;
        }
        else
        {
            btnKillStart.Enabled = _currentTag != null;
        }

        btnStartStopReadTag.Text = ((_runMode == RunModes.ReadTags)
            ? HiddenStrings.StringTable.GetString(12902)
            : HiddenStrings.StringTable.GetString(12886));
        // Reading is blocked only during tag initialization.
        btnStartStopReadTag.Enabled = _runMode != RunModes.TagInitialization && ReaderIsConnected;
    }

    private void NoOp()
    {
    }

    private bool VerifyPassword(string passwordHash)
    {
        var result = false;
        // Cancelling the dialog returns false with no message. Only an entered password whose hash
        // string equals passwordHash exactly returns true; a mismatch shows a warning and returns
        // false.
        using var frmEnterPassword = new frmEnterPassword();
        if (frmEnterPassword.ShowDialog() == DialogResult.OK)
        {
            if (Security.EncryptStringSHA256(frmEnterPassword.Password) == passwordHash)
            {
                result = true;
            }
            else
            {
                _ = MessageBox.Show(HiddenStrings.StringTable.GetString(5694), HiddenStrings.StringTable.GetString(5732), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        return result;
    }

    private static void MakeReadOnlyKeepColor(TextBox textBox)
    {
        // The back colour is read while the box is still editable and applied again after ReadOnly
        // is set. This keeps the editable colour instead of the default colour WinForms gives a
        // read-only TextBox.
        textBox.SuspendLayout();
        textBox.ReadOnly = false;
        var backColor = textBox.BackColor;
        textBox.ReadOnly = true;
        textBox.BackColor = backColor;
        textBox.ResumeLayout();
    }

    private void ModeButton_Click(object sender, EventArgs e)
    {
        // Mode changes are allowed only while Idle. Cancelling the dialog leaves the operation
        // mode unchanged.
        if (_runMode != RunModes.Idle)
        {
            return;
        }

        using var frmSelectMode = new frmSelectMode();
        if (frmSelectMode.ShowDialog() == DialogResult.OK)
        {
            SetOperationMode(frmSelectMode.Selected);
        }
    }

    private void ModeListButton_Click(object sender, EventArgs e)
    {
        // The mode buttons carry their mode in Tag; like the Mode button they act only while idle.
        if (_runMode == RunModes.Idle && sender is Button { Tag: OperationMode mode })
        {
            SetOperationMode(mode);
        }
    }

    private void ActionButton_Click(object sender, EventArgs e)
    {
        // Forwards with the same sender and arguments, so action buttons act exactly like the
        // execute button.
        btnExecute_Click(sender, e);
    }

    private void SetOperationMode(OperationMode mode)
    {
        // Selecting the current mode again is ignored, except Initialize, which goes through so
        // the duplicate-tag lock is checked again.
        if (_operationMode == mode && mode != OperationMode.Initialize)
        {
            return;
        }

        switch (mode)
        {
            case OperationMode.Recode:
                LoadReasonCodes(r_reason, HiddenStrings.StringTable.GetString(11130));
                _mxeControl.TxPower = App.Configuration.RecodeTxPower_dBm;
                tabControlScreens.SelectedIndex = 0;
                break;
            case OperationMode.Initialize:
                // While the duplicate-tag lock is set, Initialize asks for a password. If it is
                // correct, the lock is cleared and saved, the error label is hidden, and the
                // station switches to ReadTags rather than Initialize.
                if (App.Configuration.InDuplicateTagDisableState)
                {
                    if (VerifyPassword(App.Configuration.InstalledResourceCode))
                    {
                        App.Configuration.InDuplicateTagDisableState = false;
                        App.Configuration.Write();
                        lblDuplicateError.Visible = App.Configuration.InDuplicateTagDisableState;
                        SetOperationMode(OperationMode.ReadTags);
                        return;
                    }
                    else
                    {
                        // A wrong or cancelled password keeps the previous mode; from Initialize
                        // itself the station drops to ReadTags so the call below cannot ask again.
                        if (_operationMode == OperationMode.Initialize)
                        {
                            _operationMode = OperationMode.ReadTags;
                        }

                        SetOperationMode(_operationMode);
                        return;
                    }
                }
                else
                {
                    // Without the lock, Initialize chosen again while already active is ignored
                    // here, because the guard at the top let it through.
                    if (_operationMode == mode)
                    {
                        return;
                    }

                    LoadReasonCodes(cmbInitReason, HiddenStrings.StringTable.GetString(11146));
                    // With no logon reply, Initialize is refused with a message. If the station
                    // was already in Initialize, it falls back to Startup.
                    if (_logOnReply == null)
                    {
                        _ = BigMessageBox.Show(HiddenStrings.StringTable.GetString(12916), HiddenStrings.StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        if (_operationMode == OperationMode.Initialize)
                        {
                            _operationMode = OperationMode.Startup;
                        }

                        SetOperationMode(_operationMode);
                        return;
                    }

                    _mxeControl.TxPower = App.Configuration.InitializeTxPower_dBm;
                }

                tabControlScreens.SelectedIndex = 1;
                break;
            case OperationMode.Clamping:
                _mxeControl.TxPower = App.Configuration.ClampingTxPower_dBm;
                tabControlScreens.SelectedIndex = 4;
                break;
            case OperationMode.ScrapRepair:
                // Scrap and repair starts again from its tag-reading step each time the mode is
                // entered.
                _runStateSR = RunStateSR.ReadTag;
                _mxeControl.TxPower = App.Configuration.ScrapRepairTxPower_dBm;
                tabControlScreens.SelectedIndex = 15;
                break;
            case OperationMode.AutoPOTS:
                _mxeControl.TxPower = App.Configuration.AutoPOTSTxPower_dBm;
                tabControlScreens.SelectedIndex = 14;
                break;
            case OperationMode.InitPlacard:
                _mxeControl.TxPower = App.Configuration.InitPlacardTxPower_dBm;
                // The placard button's state is worked out again on entry, because the inputs may
                // have changed while another mode was active.
                btnPlacard.Enabled = _placardValidator.AllControlsAreValid();
                tabControlScreens.SelectedIndex = 5;
                break;
            case OperationMode.RepairFinishTag:
                LoadReasonCodes(cmbRepairFinishReason, HiddenStrings.StringTable.GetString(11170));
                _mxeControl.TxPower = App.Configuration.FinishRepairTxPower_dBm;
                // This runs after LoadReasonCodes, which sets _chosenReason to null, so the fixed
                // reason stays in effect. The steps that follow clear the adoption state and audit
                // trail of any earlier repair.
                _chosenReason = HiddenStrings.StringTable.GetString(13026);
                btnAdoptFinishTag.Enabled = false;
                _finishTagRepair = null;
                txtFinishAdoptionExistingEPC.Text = null;
                txtFinishAdoptionExistingEPC.BackColor = SystemColors.Control;
                txtFinishRepairMsg.Text = null;
                txtFinishRepairMsg.BackColor = SystemColors.Control;
                lvwPreFinishAuditTrail.Items.Clear();
                tabControlScreens.SelectedIndex = 6;
                break;
            case OperationMode.KillTag:
                LoadReasonCodes(cmbKillReason, HiddenStrings.StringTable.GetString(5406));
                // Reason codes are loaded before the password is asked. On success a warning is
                // shown. On failure from inside KillTag itself, the station falls back to Recode.
                if (VerifyPassword(App.Configuration.InstalledResourceCode2))
                {
                    _mxeControl.TxPower = App.Configuration.KillTxPower_dBm;
                    tabControlScreens.SelectedIndex = 7;
                    _ = BigMessageBox.Show(HiddenStrings.StringTable.GetString(13064), HiddenStrings.StringTable.GetString(5018), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    if (_operationMode == OperationMode.KillTag)
                    {
                        _operationMode = OperationMode.Recode;
                    }

                    SetOperationMode(_operationMode);
                    return;
                }

                break;
            case OperationMode.ReadTags:
                _mxeControl.TxPower = App.Configuration.ReadTxPower_dBm;
                tabControlScreens.SelectedIndex = 8;
                break;
            case OperationMode.SingleTagRSSI:
                _mxeControl.TxPower = App.Configuration.SingleTagRSSITxPower_dBm;
                tabControlScreens.SelectedIndex = 10;
                break;
            // Startup only shows its tab and leaves the transmit power unchanged.
            case OperationMode.Startup:
                tabControlScreens.SelectedIndex = 11;
                break;
        }

        // Only paths that reach the end of the switch update the label and _operationMode; the
        // fallback paths return early.
        lblOperationMode.Text = App.ModeToString(mode);
        _operationMode = mode;
    }

    private void LoadReasonCodes(ComboBox comboBox, string tableName)
    {
        // The chosen reason and the cached codes are cleared first. If the lookup returns nothing,
        // a message names the table and the method returns, leaving the combo box's earlier items
        // in place.
        _chosenReason = null;
        _reasonCodes.Clear();
        List<MasterItemRecord> items = null;
        _ = _coreClient.GetItemsFromMasterTable(HiddenStrings.StringTable.GetString(13234), tableName, out items, out _lastErrorCode, out _lastErrorMessage);
        if (items == null || items.Count == 0)
        {
            _ = BigMessageBox.Show(HiddenStrings.StringTable.GetString(13250) + tableName + HiddenStrings.StringTable.GetString(13356), HiddenStrings.StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            return;
        }

        // In multi-tag mode, the grid column's data source is detached before its items are
        // cleared, and a new list is bound further down.
        if (btnMultiTagScanning.BackColor == Color.LightGreen)
        {
            colReason.DataSource = null;
            colReason.Items.Clear();
        }

        // Sorting is turned on, so the combo lists reasons in order of their display text whatever
        // order the server returns them in.
        comboBox.Sorted = true;
        comboBox.Items.Clear();
        comboBox.ResetText();
        foreach (var item in items)
        {
            // Codes that are blank or whitespace are skipped, so they never appear as choices.
            if (!string.IsNullOrWhiteSpace(item.Code))
            {
                _reasonCodes.Add(item.Code, new CodeInfo(item.Code, item.CodeData));
            }
        }

        foreach (var value in _reasonCodes.Values)
        {
            _ = comboBox.Items.Add(value);
        }

        if (btnMultiTagScanning.BackColor == Color.LightGreen)
        {
            var list = new List<string>();
            // When a reason is optional, an empty first entry lets a grid row have no reason.
            if (!App.Configuration.RecodeReasonRequired)
            {
                list.Add("");
            }

            foreach (var reasonCode in _reasonCodes.Values)
            {
                // Grid entries are plain strings made of code, separator and description, unlike
                // the combo box, which holds CodeInfo objects.
                list.Add(reasonCode.Code + HiddenStrings.StringTable.GetString(9184) + reasonCode.CodeDescription);
            }

            colReason.DataSource = list;
            if (colReason.Items.Count == 1)
            {
                colReason.DisplayIndex = 0;
            }
        }

        // A single reason is preselected so the operator need not pick it.
        if (comboBox.Items.Count == 1)
        {
            comboBox.SelectedIndex = 0;
        }
    }

    private void ReasonCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Gives null when the sender is not a ComboBox or the selection is not a CodeInfo, and
        // HasRequiredReason then treats no reason as chosen.
        _chosenReason = ((sender as ComboBox)?.SelectedItem as CodeInfo)?.Code;
    }

    private bool HasRequiredReason()
    {
        // When reasons are optional, this is always true. When they are required, a code that is
        // blank or whitespace counts as missing.
        if (App.Configuration.RecodeReasonRequired)
        {
            return !string.IsNullOrWhiteSpace(_chosenReason);
        }

        return true;
    }

    private bool RefreshReasonList(bool force, ComboBox comboBox, string tableName)
    {
        // The list is reloaded only when forced or when a required reason is missing. For example,
        // with force false and reasons optional, nothing is reloaded and true is returned. A
        // reload clears _chosenReason, so with reasons required the result is false until the
        // operator picks again. Unlike LoadReasonCodes, this path keeps blank codes and leaves
        // _reasonCodes and the grid column unchanged.
        if (force || !HasRequiredReason())
        {
            _chosenReason = null;
            List<MasterItemRecord> items = null;
            _ = _coreClient.GetItemsFromMasterTable(HiddenStrings.StringTable.GetString(13234), tableName, out items, out _lastErrorCode, out _lastErrorMessage);
            if (items == null || items.Count == 0)
            {
                _ = BigMessageBox.Show(HiddenStrings.StringTable.GetString(13362), HiddenStrings.StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
            else
            {
                comboBox.Items.Clear();
                foreach (var item in items)
                {
                    _ = comboBox.Items.Add(new CodeInfo(item.Code, item.CodeData));
                }
            }
        }

        return HasRequiredReason();
    }

    private void StatusTimer_Tick(object sender, EventArgs e)
    {
        // The clamping read filter timer runs once per start. In Clamping mode each tick also
        // clears the data-entry label and its colour.
        tmrClampingReadTagFilter.Enabled = false;
        if (_runMode == RunModes.Clamping)
        {
            lblClampingTagDataEntry.Text = null;
            lblClampingTagDataEntry.BackColor = SystemColors.Control;
        }
    }

    private void ClosePalletButton_Click(object sender, EventArgs e)
    {
        // Only a Yes answer goes on. When the pallet closes, the count label is reset to zero and
        // the button is disabled. When it does not close, which happens for an empty pallet, a
        // warning is shown instead.
        if (BigMessageBox.Show(HiddenStrings.StringTable.GetString(13460), HiddenStrings.StringTable.GetString(8070), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
        {
            if (ClosePallet())
            {
                lblScrapAndRepairSalvageTagCnt.Text = 0.ToString(HiddenStrings.StringTable.GetString(7922));
                btnClosePalletSR.Enabled = false;
            }
            else
            {
                _ = BigMessageBox.Show(HiddenStrings.StringTable.GetString(13570), HiddenStrings.StringTable.GetString(13634), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
    }

    private bool ClosePallet()
    {
        // An empty pallet returns false before the serial number advances, so no pallet id is used
        // up.
        if (_palletGroup.GetProductCount() == 0)
        {
            return false;
        }

        foreach (var lineItem in _palletGroup.GetLineItems().Values)
        {
            if (string.IsNullOrEmpty(lineItem.Description))
            {
                RFIDItemBaseRecord baseRecord = null;
                // The lookup key is the item code from its third character on. A failed lookup
                // leaves the description empty, and the pallet still closes.
                if (_coreClient.LookupItemBase(lineItem.ItemCode.Substring(2), out baseRecord, out _lastErrorCode, out _lastErrorMessage))
                {
                    lineItem.Description = baseRecord.Description;
                }
            }
        }

        // The id is taken before the upload because each observation is stamped with it. The group
        // is cleared only after printing because the report reads its line items.
        var text = NextPalletId(1);
        UploadPalletObservations(text);
        PrintPalletReport(text, App.Configuration.LocationIdSR, _badgeControl.CurrentUser?.BadgeNumber, App.Configuration.PalletReportHeadingSR, _palletGroup);
        _palletGroup.ClearAll();
        return true;
    }

    private void OnPalletTagRemoved(int index, EPCEncoding encoding)
    {
        // Only IAWCTag encodings go into the pallet; other encodings are ignored.
        if (encoding is IAWCTag tag)
        {
            RemovePalletTag(tag);
        }
    }

    private void RemovePalletTag(IAWCTag tag)
    {
        _palletGroup.RemoveProduct(tag, App.Configuration.LocationIdSR);
        // The store row is found by the tag's full hex string and group 1, the same key
        // AddPalletTag uses.
        _salvagePalletStore.DeleteRow(tag.GetHexStringFull(), 1);
    }

    private void OnPalletTagAdded(EPCEncoding encoding, bool restoring)
    {
        if (encoding is IAWCTag iAWCTag)
        {
            AddPalletTag(iAWCTag, restoring);
        }
    }

    private void AddPalletTag(IAWCTag tag, bool restoring)
    {
        // A store row is written only when the group accepts the tag. When restoring, only the
        // in-memory group is rebuilt and the store is left as it is.
        if (_palletGroup.AddProduct(tag, null, App.Configuration.LocationIdSR, 1) && !restoring)
        {
            var userID = _badgeControl.CurrentUser?.BadgeNumber;
            _salvagePalletStore.AddRow(tag.GetHexStringFull(), null, 1, 1, userID);
        }
    }

    private int GetPalletItemCount(int group)
    {
        // The group argument is not used; the count covers the whole pallet.
        return _palletGroup.GetProductCount();
    }

    private string NextPalletId(int group)
    {
        // The current value is used and the stored value moves on, wrapping past 99999 back to 1.
        // For example, a stored 99999 gives serial 99999 and stores 1. A stored 0 gives 0 and
        // stores 1. The configuration is written before the suffix lookup.
        var palletSerial = App.Configuration.ReportIdNext5DigitSerialValueSR % 100000;
        App.Configuration.ReportIdNext5DigitSerialValueSR++;
        if (App.Configuration.ReportIdNext5DigitSerialValueSR > 99999)
        {
            App.Configuration.ReportIdNext5DigitSerialValueSR = 1;
        }

        App.Configuration.Write();
        string suffix = null;
        // The lookup result is not checked. If the suffix stays null, string.Format writes it as
        // empty text.
        _ = _coreClient.LookupPalletIDSuffix(group, out suffix, out _lastErrorCode, out _lastErrorMessage);
        return string.Format(HiddenStrings.StringTable.GetString(13648), palletSerial, suffix);
    }

    private void PrintPalletReport(string palletId, string locationId, string badgeNumber, string heading, PalletGroup palletGroup)
    {
        using var xtraReport = new XtraReport1();
        // Each report parameter is given its value and marked not visible.
        xtraReport.paramPalletId.Value = palletId;
        xtraReport.paramPalletId.Visible = false;
        xtraReport.paramHeading.Value = heading;
        xtraReport.paramHeading.Visible = false;
        xtraReport.paramLocationId.Value = locationId;
        xtraReport.paramLocationId.Visible = false;
        xtraReport.paramBadgeNumber.Value = badgeNumber;
        xtraReport.paramBadgeNumber.Visible = false;
        xtraReport.paramPrintDate.Value = DateTime.Now;
        xtraReport.paramPrintDate.Visible = false;
        // The rows printed come from the pallet's line items, and the print date is the local time
        // of printing.
        xtraReport.DataSource = palletGroup.GetLineItems().Values;
        ReportPrinter.PrintReport(xtraReport, false);
    }

    private void UploadPalletObservations(string palletId)
    {
        List<TagObservation> observations = null;
        // Every stored row is read. Each observation gets the pallet id as its group, a clone of
        // it is logged, and its store row is deleted after the log call.
        if (_salvagePalletStore.GetResults(_salvagePalletStore.NumRows, ref observations))
        {
            foreach (var item in observations)
            {
                item.GroupId = palletId;
                _ = _coreClient.LogTagObservation(item.Clone());
                _salvagePalletStore.DeleteRow(item.EPCData, 1);
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        // components is disposed only on an explicit dispose and only if it was created.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}
