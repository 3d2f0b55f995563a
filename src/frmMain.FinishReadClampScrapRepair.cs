/*
 * Drives several screens of the main form, each gated by the shared _runMode. Finish-tag adoption
 * reads exactly one tag and finds its single prime-component attach observation. It then looks up
 * the painted item record and builds a finish tag ID; if that differs from the tag's current EPC,
 * START rewrites the tag and logs a new observation. Tag reading and clamping switch the reader
 * between continuous reading or inventory and Idle, and clamping counts distinct plant and
 * third-party tags by EPC text. Scrap and repair steps through RunStateSR pages (tag, location,
 * defect, quantity, outcome), collecting codes in _lastObservation until submit logs it.
 */
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.Logger;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.RFID.ThingMagic.C1G2;
using RenleTro.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
    public partial class frmMain : Form
    {
        #region Finish Tag Adoption functions

        /// <summary>
        /// Tags read for the finish repair: the read mode ends (back to Idle, so adoption can
        /// start) before the scan is processed.
        /// </summary>
        private void RepairFinishHeldTags(List<RFIDTag> tags)
        {
            FinishReadTagForRepairFinish();
            TagScanProcess(tags);
        }

        /// <summary>
        /// Clears the finish screen and any earlier adoption before a new scan.
        /// </summary>
        private void ResetFinishTagRepair()
        {
            // The adopt button is disabled together with clearing _finishTagRepair, because
            // StartTagAdoption reads FinishTagId from it and must only run after a successful scan
            // sets it again.
            btnAdoptFinishTag.Enabled = false;
            _finishTagRepair = null;
            txtFinishAdoptionExistingEPC.Text = null;
            txtFinishAdoptionExistingEPC.BackColor = Control.DefaultBackColor;
            txtFinishRepairMsg.Text = null;
            txtFinishRepairMsg.BackColor = Control.DefaultBackColor;
            lvwPreFinishAuditTrail.Items.Clear();
        }

        /// <summary>
        /// Adoption can only continue when exactly one tag is on the reader and its EPC decodes as
        /// IAWCTag; the zero-tag, multi-tag and undecodable cases only show a message in the EPC
        /// box.
        /// </summary>
        private void TagScanProcess(List<RFIDTag> tags)
        {
            ResetFinishTagRepair();
            // Pink is the default result colour; only ProcessPreFinishTag turns the box green
            // (already adopted) or yellow (ready to adopt).
            txtFinishAdoptionExistingEPC.BackColor = Color.LightPink;
            if (tags.Count > 1)
            {
                txtFinishAdoptionExistingEPC.Text = "There is more than 1 tag on the reader!";
            }
            else if (tags.Count == 0)
            {
                txtFinishAdoptionExistingEPC.Text = "There are no tags on the reader!";
            }
            else if (tags[0].EPCData is IAWCTag tag)
            {
                txtFinishAdoptionExistingEPC.Text = tag.ToString();
                ProcessPreFinishTag(tag);
            }
            else
            {
                // EPCData did not decode as IAWCTag, so the raw full EPC hex is shown instead of a
                // parsed ID.
                txtFinishAdoptionExistingEPC.Text = "Tag with read error: " + tags[0].FullEPCHexString;
            }
        }

        /// <summary>
        /// Builds a new FinishTagRepair for the scanned tag and requires exactly one
        /// PrimeComponentRfidTagAttached observation for its UniqueId. That observation's Comment
        /// and the pre-finish item number are used to look up the painted item record, whose
        /// ParentItemBase becomes the finish tag's item number. Each failure path only sets a
        /// message and leaves the adopt button disabled.
        /// </summary>
        private void ProcessPreFinishTag(IAWCTag tag)
        {
            _finishTagRepair = new FinishTagRepair(tag);

            lvwPreFinishAuditTrail.Items.Clear();
            // A false return means the query itself failed, which is reported separately from a
            // successful query that returns zero or several observations.
            if (_dbManager.GetTagObservationsByObsType(tag.UniqueId, TagObservation.ObservationType.PrimeComponentRfidTagAttached, out List<TagObservation> obsList))
            {
                if (obsList.Count == 1)
                {
                    _finishTagRepair.PreFinishTagObs = obsList[0];

                    // The lookup writes FinishItemRecord straight into the repair object and
                    // leaves its error code and message in the form fields, which the else branch
                    // below displays.
                    if (_coreClient.LookupPaintedItemRecord(_finishTagRepair.PreFinishTagId.ItemNumber, _finishTagRepair.PreFinishTagObs.Comment, out _finishTagRepair.FinishItemRecord, out _lastErrorCode, out _lastErrorMessage))
                    {
                        // Only ProcCode and ItemNumber are set after SetFinishTagId; every other
                        // field of FinishTagId is whatever SetFinishTagId produced from the
                        // scanned tag.
                        _finishTagRepair.SetFinishTagId(tag);
                        _finishTagRepair.FinishTagId.ProcCode = ProcessCodes.PaintedPart;
                        _finishTagRepair.FinishTagId.ItemNumber = _finishTagRepair.FinishItemRecord.ParentItemBase;

                        // A comparison result of zero means the target EPC memory already equals
                        // the tag's, so a rewrite would change nothing and the button stays
                        // disabled.
                        if (EPCMemory.Compare((EPCMemory)_finishTagRepair.FinishTagId, (EPCMemory)tag) == 0)
                        {
                            txtFinishAdoptionExistingEPC.BackColor = Color.PaleGreen;
                            txtFinishRepairMsg.Text = "This tag has already adopted!";
                        }
                        else
                        {
                            txtFinishAdoptionExistingEPC.BackColor = Color.Yellow;
                            txtFinishRepairMsg.Text = "Good tag scanned. Press START to adopt from clipboard.";
                            btnAdoptFinishTag.Enabled = true;
                        }

                        // One audit row is added in both the already-adopted and the
                        // ready-to-adopt cases: timestamp, observation type, comment, pre-finish
                        // item number and the parent item base it maps to.
                        lvwPreFinishAuditTrail.Items.Add(new ListViewItem(new string[] { _finishTagRepair.PreFinishTagObs.Timestamp.ToString(), _finishTagRepair.PreFinishTagObs.ObsType.ToString(), _finishTagRepair.PreFinishTagObs.Comment, _finishTagRepair.PreFinishTagId.ItemNumber, _finishTagRepair.FinishItemRecord.ParentItemBase }));
                    }
                    else
                    {
                        txtFinishRepairMsg.Text = "Error with RFIDItemBase lookup: " + _lastErrorMessage;
                    }
                }
                else if (obsList.Count == 0)
                {
                    txtFinishRepairMsg.Text = "There are no Painted Part observations on this tag!";
                }
                else
                {
                    txtFinishRepairMsg.Text = "There are MULIPLE Painted Part observations on this tag!";
                }
            }
            else
            {
                txtFinishRepairMsg.Text = "There was an error retrieving painted part observation of existing tag!";
            }
        }

        #endregion  // Finish Tag Adoption

        #region Tag Re-Write functions

        private void btnAdoptFinishTag_Click(object sender, EventArgs e)
        {
            if (!ReaderIsConnected)
                return;

            StartTagAdoption();
        }

        /// <summary>
        /// Adoption can only begin from Idle. Switching to RepairFinishTags is what lets
        /// StopTagAdoption act later. The write buffer is cleared first, so the rewrite starts from
        /// an empty buffer, and the rewrite targets FinishTagId from the last successful scan.
        /// </summary>
        private void StartTagAdoption()
        {
            if (_runMode != RunModes.Idle)
                return;

            SetRunMode(RunModes.RepairFinishTags);

            lblMessage.Text = null;
            _mxeControl.ClearWriteTagBuffer();
            _mxeControl.StartReWriteTag(1000, (EPCEncoding)_finishTagRepair.FinishTagId);
        }

        /// <summary>
        /// The adopt button is disabled even when the mode check below returns early. That way the
        /// same scan cannot start a second adoption, and the operator must read the tag again to
        /// re-enable it.
        /// </summary>
        private void StopTagAdoption()
        {
            btnAdoptFinishTag.Enabled = false;

            if (_runMode != RunModes.RepairFinishTags)
                return;

            _mxeControl.StopWriteTagWithWait(1000);

            SetRunMode(RunModes.Idle);
            // Focus goes back to the finish read button, since a new read is the only way to
            // enable adoption again.
            btnReadRepairFinish.Focus();
        }

        /// <summary>
        /// Handles the reader's rewrite result. The message box stays pink unless the write
        /// succeeded and the new EPC decodes as IAWCTag. In that case a
        /// DisabledScannableSystemRfidTagAttached observation is recorded for the new tag, and the
        /// tag is shown in green.
        /// </summary>
        private void HandleAdoptionWriteResponse(WriteTagRecord wtr)
        {
            txtFinishRepairMsg.BackColor = Color.LightPink;
            string msg;
            if (wtr.IsSuccess)
            {
                // A write reported as successful whose new EPC does not decode as IAWCTag is still
                // shown as an error, and no observation is logged.
                if (!(wtr.NewTag is IAWCTag tag))
                {
                    msg = "Error reading adopted tag.";
                }
                else
                {
                    UpdateTagObs(tag, TagObservation.ObservationType.DisabledScannableSystemRfidTagAttached);

                    txtFinishAdoptionExistingEPC.BackColor = Color.PaleGreen;
                    txtFinishAdoptionExistingEPC.Text = tag.ToString();

                    msg = "Successful Adoption";
                    txtFinishRepairMsg.BackColor = SystemColors.Control;
                }
            }
            else
            {
                msg = "Unsuccessful Adoption: " + wtr.LastError;
            }
            txtFinishRepairMsg.Text = msg;

            // Called on every path, so the mode returns to Idle and the button is disabled whether
            // the write succeeded or failed.
            StopTagAdoption();
        }

        #endregion // Tag Re-Write functions

        #region ReadTag functions

        /// <summary>
        /// Each press toggles continuous reading: Idle starts it and ReadTags stops it. In
        /// TagInitialization the button disables itself until UpdateControls enables it again.
        /// </summary>
        private void btnStartStopReadTag_Click(object sender, EventArgs e)
        {
            if (!ReaderIsConnected)
                return;

            switch (_runMode)
            {
                case RunModes.Idle:
                    StartReadTag();
                    break;

                case RunModes.TagInitialization:
                    btnStartStopReadTag.Enabled = false;
                    break;

                case RunModes.ReadTags:
                    StopReadTag();
                    break;
            }
        }

        /// <summary>
        /// Clears only the displayed list and the unique-read counter; reading that is in progress
        /// is not stopped.
        /// </summary>
        private void btnReadTagsClear_Click(object sender, EventArgs e)
        {
            lstTagReadList.Items.Clear();
            _uniqueReadCount = 0;
            lblUniqueReadCount.Text = _uniqueReadCount.ToString();
        }

        /// <summary>
        /// Only runs from Idle. The fade timer is armed before reading starts, so
        /// FadeAntennaInventory is called every 1000 ms while the mode is ReadTags.
        /// </summary>
        private void StartReadTag()
        {
            if (_runMode != RunModes.Idle)
                return;

            SetRunMode(RunModes.ReadTags);

            tmrFadeReadList.Interval = 1000;
            tmrFadeReadList.Enabled = true;

            _mxeControl.StartReadTag(-1);
        }

        /// <summary>
        /// The fade timer is disabled before the reader is stopped, so no fade ticks run while the
        /// stop is waited on. Idle is only set after StopReadTagWithWait returns.
        /// </summary>
        private void StopReadTag()
        {
            if (_runMode != RunModes.ReadTags)
                return;

            tmrFadeReadList.Enabled = false;
            _mxeControl.StopReadTagWithWait(1500);

            SetRunMode(RunModes.Idle);
        }

        #region Read Rate - Read All RFIDTags

        private void tmrFadeReadList_Tick(object sender, EventArgs e)
        {
            FadeAntennaInventory();
        }

        #endregion

        #endregion // ReadTag functions

        #region Clamping functions

        /// <summary>
        /// Same toggle pattern as the read button: Idle starts clamping, Clamping stops it, and
        /// during TagInitialization the button disables itself.
        /// </summary>
        private void btnClampInventory_Click(object sender, EventArgs e)
        {
            if (!ReaderIsConnected)
                return;

            switch (_runMode)
            {
                case RunModes.Idle:
                    StartClamping();
                    break;

                case RunModes.Clamping:
                    StopClamping();
                    break;

                case RunModes.TagInitialization:
                    btnClampInventory.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds _itemBases from the server before inventory starts. If the call fails, a
        /// message box is shown but clamping still starts; when rpiList comes back null the table
        /// stays empty and every plant tag then shows NO RECORD. The counters, list and
        /// _clampedEpcs are reset, so each clamping session counts its tags from zero.
        /// </summary>
        private void StartClamping()
        {
            if (_runMode != RunModes.Idle)
                return;

            // Fill TagIdLookupTable
            List<RFIDItemBaseRecord> rpiList = null;
            if (!_coreClient.GetRFIDItemBases(out rpiList, out KeyResource errorSource, out _lastErrorMessage))
            {
                BigMessageBox.Show("Error retrieving the RFID item bases!", "GetRFIDItemBases Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            _itemBases = new SortedDictionary<string, RFIDItemBaseRecord>();
            if (rpiList != null)
            {
                foreach (var rpi in rpiList)
                {
                    // When several records share an ItemBase, the first one in rpiList is kept and
                    // the later ones are skipped rather than causing Add to throw.
                    if (!_itemBases.ContainsKey(rpi.ItemBase))
                    {
                        _itemBases.Add(rpi.ItemBase, rpi);
                    }
                }
            }

            SetRunMode(RunModes.Clamping);

            lblPlantTagCount.Text = "0";
            lblOtherTagCount.Text = "0";
            lblInventoryTotalCnt.Text = "0";
            lvwClampTags.Items.Clear();
            btnClampInventory.Text = "Stop";
            _plantTagCount = 0;
            _otherTagCount = 0;
            _clampedEpcs = new List<string>();
            _mxeControl.StartInventory(5000);
        }

        /// <summary>
        /// Handles one tag report during clamping. The filter timer is stopped on entry and
        /// re-armed with a 5000 ms interval at the end, so it only elapses once no reads have
        /// arrived for that long. If an exception is thrown before the re-arm, the timer stays
        /// disabled.
        /// </summary>
        private void HandleClampingTagRead(RFIDTag tag)
        {
            try
            {
                tmrClampingReadTagFilter.Enabled = false;

                // The key is the parsed ID text for plant tags and the full EPC hex for others. It
                // is used both for the uniqueness check and to find the tag's row in the list
                // view.
                IAWCTag awcTag = tag.EPCData as IAWCTag;
                string epcKey;
                string tagType;
                string tagDesc;

                if (awcTag != null)
                {
                    epcKey = awcTag.ToString();
                    RFIDItemBaseRecord rpi = null;
                    // A known item base shows its description. An unknown one is still counted as
                    // a plant tag, but its description says NO RECORD followed by the item number.
                    if (RFIDItemBaseRecordLookup(awcTag.ItemNumber, ref rpi))
                    {
                        tagType = rpi.Description;
                        tagDesc = tagType;
                    }
                    else
                    {
                        tagType = "NAP RFID Tag";
                        tagDesc = "NO RECORD " + awcTag.ItemNumber;
                    }
                }
                else
                {
                    epcKey = tag.EPCData.GetHexStringFull();
                    tagType = "Third Party";
                    tagDesc = epcKey;
                }

                // Uniqueness is a linear search of _clampedEpcs, so each counter rises only on a
                // tag's first read. For example, one plant tag read three times leaves the plant
                // count and total at 1.
                bool isUniqueTag = !_clampedEpcs.Contains(epcKey);
                if (isUniqueTag)
                {
                    if (awcTag != null)
                    {
                        _plantTagCount++;
                    }
                    else
                    {
                        _otherTagCount++;
                    }
                }


                Color clr = Color.White;
                if (awcTag != null)
                    clr = Color.PaleGreen;
                else
                    clr = Color.LightPink;
                string strMsg = null;
                if (isUniqueTag)
                    strMsg = "New tag received.";
                else
                    strMsg = "Tag already received.";
                tagDesc = $"{tagDesc} - {strMsg}";
                lblClampingTagDataEntry.Text = tagDesc;
                lblClampingTagDataEntry.BackColor = clr;

                lblPlantTagCount.Text = _plantTagCount.ToString();
                lblOtherTagCount.Text = _otherTagCount.ToString();
                lblInventoryTotalCnt.Text = (_plantTagCount + _otherTagCount).ToString();

                // Only the first read of a plant tag logs a ScannableSystemRfidTagAttached
                // observation; third-party tags are listed but never logged.
                if (isUniqueTag)
                {
                    if (awcTag != null)
                        UpdateTagObs(awcTag, TagObservation.ObservationType.ScannableSystemRfidTagAttached);

                    _clampedEpcs.Add(epcKey);
                    ListViewItem item = new ListViewItem(new string[] { epcKey, tagType, strMsg })
                    {
                        BackColor = clr
                    };
                    lvwClampTags.Items.Add(item);
                    lvwClampTags.TopItem = item;  // Work-around to show last added item in ListView control
                }
                else
                {
                    // On a repeat read, only the status column (sub-item 2) of the tag's existing
                    // row is updated.
                    ListViewItem listViewItem = lvwClampTags.FindItemWithText(epcKey);
                    if (listViewItem != null)
                    {
                        listViewItem.SubItems[2].Text = strMsg;
                    }
                }

                tmrClampingReadTagFilter.Interval = 5000;
                tmrClampingReadTagFilter.Enabled = true;
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error retrieving inventory tags from reader. Exception:", Ex);
            }
        }

        /// <summary>
        /// Unlike the other stop methods, this one calls StopReadTag without waiting before
        /// returning to Idle. The button text is restored, and the &amp; marks the keyboard
        /// mnemonic.
        /// </summary>
        private void StopClamping()
        {
            if (_runMode != RunModes.Clamping)
                return;

            _mxeControl.StopReadTag();
            SetRunMode(RunModes.Idle);
            btnClampInventory.Text = "&Clamping Start/Stop";
        }

        #region RFIDItemBase Lookup

        /// <summary>
        /// Reads from _itemBases, which StartClamping fills. The return value is true only when a
        /// non-null record is stored under ItemNumber, and rpi is reset to null on every call.
        /// </summary>
        private bool RFIDItemBaseRecordLookup(string ItemNumber, ref RFIDItemBaseRecord rpi)
        {
            rpi = null;
            if (_itemBases.ContainsKey(ItemNumber))
            {
                rpi = _itemBases[ItemNumber];
            }
            return rpi != null;
        }

        #endregion

        #endregion // Clamping functions

        #region Scrap & Repair

        /// <summary>
        /// Fills the location code table used by LookupLocationDescription: two single-letter codes
        /// and three-letter codes. SortedList.Add throws on a duplicate key, so each code may
        /// appear only once.
        /// </summary>
        private void InitLocationCode()
        {
            _locationNames = new SortedList<string, string>();
            _locationNames.Add("A", "UNDERBODY");
            _locationNames.Add("B", "EXTERIOR");
            _locationNames.Add("ACL", "LOCAL BRAKE LINES");
            _locationNames.Add("AEL", "LOCAL FUEL LINES");
            _locationNames.Add("AHT", "HOT EXHAUST");
            _locationNames.Add("AMF", "UNDERSIDE OF FINISH");
            _locationNames.Add("APL", "LOCAL MISC. PIPES");
            _locationNames.Add("ARE", "REAR BULKHEAD");
            _locationNames.Add("ARL", "RIGHT LOCKER");
            _locationNames.Add("ASA", "SIDE PANEL ASSEMBLY");
            _locationNames.Add("ASC", "SIDE PANEL CLIP (CHASSIS)");
            _locationNames.Add("AUC", "UNDERCAR COMP. (EXCEPT BRAKING)");
            _locationNames.Add("BFP", "FRONT PANEL");
            _locationNames.Add("BDR", "DOOR");
            _locationNames.Add("BTP", "TOP PANEL");
        }

        /// <summary>
        /// An unknown code returns an empty string rather than throwing, so a location can still be
        /// stored with a blank description.
        /// </summary>
        public string LookupLocationDescription(string Location)
        {
            if (_locationNames.ContainsKey(Location))
            {
                return _locationNames[Location];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Each press moves to the next step while there is one; on the last step the button turns
        /// itself off.
        /// </summary>
        private void btnNextSR_Click(object sender, EventArgs e)
        {
            try
            {
                RunStateSR result = GoNextRunState(_runStateSR);
                
                if (result != _runStateSR)
                {
                    SetRunState(result);
                }
                else
                {
                    btnNextSR.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error loading repair power. Exception:", Ex);
            }
        }

        /// <summary>
        /// Works the same way as btnNextSR_Click, but steps back.
        /// </summary>
        private void btnBackSR_Click(object sender, EventArgs e)
        {
            try
            {
                RunStateSR result = GoBackToRunState(_runStateSR);
                if (result != _runStateSR)
                {
                    SetRunState(result);
                }
                else
                {
                    btnBackSR.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error unloading repair power. Exception:", Ex);
            }
        }

        /// <summary>
        /// Only starts a scan when the reader is connected, the form is in scrap and repair mode
        /// and the step is ReadTag. Selections and state are reset before ScrapAndRepair mode
        /// starts a read with 2500. The finally block restores the cursor and re-enables the button
        /// even if starting the read throws.
        /// </summary>
        private void btnScanTagSR_Click(object sender, EventArgs e)
        {
            if (!ReaderIsConnected)
                return;

            if (_operationMode != OperationMode.ScrapRepair)
                return;

            if (_runStateSR != RunStateSR.ReadTag)
                return;

            btnScanTagSR.Enabled = false;

            // Repaints the form now, so the disabled button shows before the calls that follow.
            Refresh();

            try
            {
                ResetSelections();
                ResetState();

                Cursor = Cursors.WaitCursor;

                SetRunMode(RunModes.ScrapAndRepair);

                _mxeControl.StartReadTag(2500);
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error executing StartReadTag. Exception:", Ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                btnScanTagSR.Enabled = true;
            }
        }

        /// <summary>
        /// A valid defect index stores that defect code and moves on to the quantity page.
        /// </summary>
        private void buttonListDefects_ButtonPressed(Control sender, int defectIndex)
        {
            try
            {
                // Indexes outside _defectCodes are ignored, and the state does not advance.
                if (0 <= defectIndex && defectIndex < _defectCodes.Count)
                {
                    DefSelectionCodeChanged(_defectCodes[defectIndex]);
                    SetRunState(RunStateSR.SelectQuantity);
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "ChangeItemCount error. Exception:", Ex);
            }
        }

        /// <summary>
        /// Stores the chosen code with its description (empty when unknown).
        /// SetDefectCodeSelectionStates then runs after the new location is stored and before the
        /// defect page is shown.
        /// </summary>
        private void panelTouchLocations_LocationSelected(string selectedLocationCode)
        {
            try
            {
                LocSelectionCodeChanged(new CodeInfo(selectedLocationCode, LookupLocationDescription(selectedLocationCode)));

                SetDefectCodeSelectionStates();

                SetRunState(RunStateSR.SelectDefectCode);
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "ChangeLocationCode error. Exception:", Ex);
            }
        }

        private void btnSubmitSR_Click(object sender, EventArgs e)
        {
            // Pending codes are folded into the observation before validation. If validation
            // fails, they stay on _lastObservation.
            if (_selectedDefect != null)
                AddSelectedCodesToObservation();

            if (!CanValidateSelections())
                return;

            // The scan button is disabled while the observation is logged, so a new tag cannot be
            // read mid-submit; the finally block re-enables it.
            btnScanTagSR.Enabled = false;

            Cursor = Cursors.WaitCursor;

            try
            {
                // When logging returns false, nothing is reset, so the operator stays on the same
                // step with the same observation.
                if (LogConfirmedTagObservation(_lastObservation, chkNotifyProviderSR.Checked))
                {
                    if (App.Configuration.UseSalvagePalletSR)
                    {
                        // With salvage pallets enabled, only scrap observations add the scrapped
                        // tag to the salvage pallet. The count and close-pallet button are
                        // refreshed afterwards.
                        if (_lastObservation.ObsType == TagObservation.ObservationType.InitializeTagRGInProcessScrap)
                        {
                            OnPalletTagAdded(_lastObservation.TagId, false);

                            // N0 formats the count with group separators and no decimals, for
                            // example 1234 as 1,234 in an English culture. The close button is
                            // enabled only when the pallet holds at least one product.
                            lblScrapAndRepairSalvageTagCnt.Text = _palletGroup.GetProductCount().ToString("N0");
                            btnClosePalletSR.Enabled = (_palletGroup.GetProductCount() > 0);
                        }
                    }

                    Count(_observationType);

                    // After a logged observation the counters are updated, the state is cleared,
                    // and the flow returns to ReadTag for the next tag.
                    ResetState();

                    SetRunState(RunStateSR.ReadTag);
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error_saving_repairs_Exception:", Ex);
            }
            finally
            {
                Cursor = Cursors.Default;

                btnScanTagSR.Enabled = true;
            }
        }

        /// <summary>
        /// Focus moves away from the pressed button first. The three in-process counters are zeroed
        /// only after a Yes answer, and the display is then refreshed from them.
        /// </summary>
        private void btnResetCountersSR_Click(object sender, EventArgs e)
        {
            btnAddLocationSR.Select();
            if (BigMessageBox.Show("Are_you_sure_you_want_to_reset_the_S&R_displays?", "S&R_Display_Reset", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _repairCount = 0;
                _scrapCount = 0;
                _storageCount = 0;
                ShowInProcessCounters();
            }
        }

        /// <summary>
        /// Only acts on the outcome page. The current location, defect and quantity are folded into
        /// _lastObservation before the flow returns to the location page, so one observation can
        /// carry several code sets; the touch panel selection is cleared for the next pick.
        /// </summary>
        private void btnAddLocationSR_Click(object sender, EventArgs e)
        {
            if (_runStateSR == RunStateSR.SelectObsType)
            {
                AddSelectedCodesToObservation();

                SetRunState(RunStateSR.SelectLocationCode);

                btnSubmitRG.Visible = false;
                panelTouchLocations.ClearSelection();
            }
        }

        /// <summary>
        /// Only the checked branch acts, so unchecking a toggle never changes the type; the outcome
        /// is set by whichever of the three toggles becomes checked.
        /// </summary>
        private void tglRepair_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (tglRepair.Checked)
                {
                    ObsTypeChanged(TagObservation.ObservationType.InitializeTagRGInProcessRepair);
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error in ttnRepPwr_CheckStateChanged. Exception:", Ex);
            }
        }

        private void tglScrap_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (tglScrap.Checked)
                {
                    ObsTypeChanged(TagObservation.ObservationType.InitializeTagRGInProcessScrap);
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error in ttnScrapPowerReject_CheckStateChanged. Exception:", Ex);
            }
        }

        private void tglLongTermStorage_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (tglLongTermStorage.Checked)
                {
                    ObsTypeChanged(TagObservation.ObservationType.InitializeTagRGInProcessLongTermStorage);
                }

            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error in ttnScrapSalvage_CheckStateChanged. Exception:", Ex);
            }
        }

        /// <summary>
        /// Only button indexes 0 to 3 are accepted and map to quantities 1 to 4; for example, index
        /// 2 gives a quantity of 3. Other indexes are ignored.
        /// </summary>
        private void buttonListQuantity_ButtonPressed(Control sender, int quantityIndex)
        {
            try
            {
                if (0 <= quantityIndex && quantityIndex < 4)
                {
                    QuantitySelectionChanged(quantityIndex + 1);
                    SetRunState(RunStateSR.SelectObsType);
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error_in_ChangeDefectCodeInFlag", Ex);
            }
        }

        /// <summary>
        /// Adds the current location and defect code _selectedQuantity times. The first entry fills
        /// the observation's main codes if its DefectCode is blank, and later entries go to
        /// SubCodes. For example, a quantity of 3 on a blank observation gives the main code plus 2
        /// sub-codes. A quantity of 0 adds nothing.
        /// </summary>
        private void AddSelectedCodesToObservation()
        {
            for (int i = 1; i <= _selectedQuantity; i++)
            {
                // Checked on every pass, so once the first pass fills DefectCode the remaining
                // passes go to SubCodes. If an earlier add-location round already filled
                // DefectCode, every entry from this round goes to SubCodes.
                if (string.IsNullOrWhiteSpace(_lastObservation.DefectCode))
                {
                    _lastObservation.LocationCode = _selectedLocation.Code;
                    _lastObservation.DefectCode = _selectedDefect.Code;
                    _lastObservation.ProviderBasedScrap = chkNotifyProviderSR.Checked;
                }
                else
                {
                    // SubCodes is created on the first sub-code, so an observation with only a
                    // main code keeps it null.
                    if (_lastObservation.SubCodes == null)
                    {
                        _lastObservation.SubCodes = new List<TagObservation.AWCCodeFlag>();
                    }
                    _lastObservation.SubCodes.Add(new TagObservation.AWCCodeFlag(_selectedLocation.Code, _selectedDefect.Code, chkNotifyProviderSR.Checked));
                }
            }
        }

        #endregion // Scrap & Repair

        #region Change Scrap and Repair state 

        /// <summary>
        /// Maps each scrap and repair step to its tab page. Startup and any value not listed return
        /// null, which callers must allow for.
        /// </summary>
        private TabPage GetPageFromState(RunStateSR rss)
        {
            switch (rss)
            {
                case RunStateSR.Startup:
                    return null;
                case RunStateSR.ReadTag:
                    return tabReadTagSR;
                case RunStateSR.SelectLocationCode:
                    return tabLocationSR;
                case RunStateSR.SelectDefectCode:
                    return tabDefectSR;
                case RunStateSR.SelectQuantity:
                    return tabQuantitySR;
                case RunStateSR.SelectObsType:
                    return tabOutcomeSR;
            }
            return null;
        }
        #endregion
    }
}
