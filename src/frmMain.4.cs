using CabineTRACK.CALVENEX.Emul;
using DevExpress.XtraReports.UI;
using NorthernApex;
using NorthernApex.CabineTRACK.AWC;
using NorthernApex.CabineTRACK.AWC.Comm;
using NorthernApex.CabineTRACK.AWC.EmulationProtocol;
using NorthernApex.Events;
using NorthernApex.Logger;
using NorthernApex.RFID.EPCglobal;
using NorthernApex.RFID.EPCglobal.TDS;
using NorthernApex.RFID.ThingMagic;
using NorthernApex.RFID.ThingMagic.C1G2;
using NorthernApex.Windows.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using static CabineTRACK.CALVENEX.RGStation.App;

namespace CabineTRACK.CALVENEX.RGStation
{
    public partial class frmMain : Form
    {
        #region Finish Tag Adoption functions

        /// <summary>
        /// Only a single readable tag can be adopted. Zero tags, several tags, or a tag that does
        /// not decode as IAWCTag each leave a message in the EPC box and stop there.
        /// </summary>
        private void TagScanProcess(List<RFIDTag> tags)
        {
            // Any earlier adoption is cleared and the box is set to pink first, so a failed scan
            // never keeps a previous tag's state or green colour.
            ResetFinishTagRepair();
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
                txtFinishAdoptionExistingEPC.Text = "Tag with read error: " + tags[0].FullEPCHexString;
            }
        }

        /// <summary>
        /// Adoption needs exactly one painted-part observation on the tag. Its Comment is used as
        /// the parent item colour to find the finished item, and the adopt button is enabled only
        /// when the tag still differs from the finished-goods id.
        /// </summary>
        private void ProcessPreFinishTag(IAWCTag tag)
        {
            // A new repair record is made on every scan, so the adopt button always writes the id
            // built for the most recent tag.
            PreFinishTag = new FinishTagRepair(tag);

            lvwPreFinishAuditTrail.Items.Clear();
            if (RFIDObsService.GetObsByTagNum(tag.UniqueId, TagObservation.ObservationType.PrimeComponentRfidTagAttached, out List<TagObservation> obsList))
            {
                if (obsList.Count == 1)
                {
                    PreFinishTag.PreFinishTagObs = obsList[0];

                    // The observation's Comment is passed as the parent item colour. A
                    // painted-part observation with a different comment finds a different finished
                    // item or none.
                    if (DBService.GetPaintedItemByComponentItemAndParentItemColor(PreFinishTag.PreFinishTagId.ItemNumber, PreFinishTag.PreFinishTagObs.Comment, ref PreFinishTag.FinishItemRecord, ref dbError, ref dbException))
                    {
                        // The finished id starts as a copy of the scanned tag's id. Only the
                        // process code and item number are replaced, so the rest of the identity
                        // carries over to the rewritten tag.
                        PreFinishTag.SetFinishTagId(tag);
                        PreFinishTag.FinishTagId.ProcCodes = ProcessCodes.PaintedPart;
                        PreFinishTag.FinishTagId.ItemNumber = PreFinishTag.FinishItemRecord.ParentItemBase;

                        // If the computed finished id already equals what is on the tag, the tag
                        // was adopted before and nothing is written. The adopt button stays
                        // disabled.
                        if (EPCMemory.Compare((EPCMemory)PreFinishTag.FinishTagId, (EPCMemory)tag) == 0)
                        {
                            txtFinishAdoptionExistingEPC.BackColor = Color.PaleGreen;
                            txtFinishRepairMsg.Text = "This tag has already adopted!";
                        }
                        else
                        {
                            txtFinishAdoptionExistingEPC.BackColor = Color.Yellow;
                            txtFinishRepairMsg.Text = "Good tag scanned. Press START to adopt from clipboard.";
                            // This is the only place that enables adoption. StopTagAdoption
                            // disables it again after every write attempt.
                            ttnAdoptFinishTag.Enabled = true;
                        }

                        lvwPreFinishAuditTrail.Items.Add(new ListViewItem(new string[] { PreFinishTag.PreFinishTagObs.Timestamp.ToString(), PreFinishTag.PreFinishTagObs.ObsType.ToString(), PreFinishTag.PreFinishTagObs.Comment, PreFinishTag.PreFinishTagId.ItemNumber, PreFinishTag.FinishItemRecord.ParentItemBase }));
                    }
                    else
                    {
                        txtFinishRepairMsg.Text = "Error with RFIDItemBase lookup: ";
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

        private void ttnAdoptFinishTag_Click(object sender, EventArgs e)
        {
            if (!IsConfigurationValid())
                return;

            StartTagAdoption();
        }

        private void StartTagAdoption()
        {
            // A write is started only from Idle, so a second press while reading, clamping or
            // writing is ignored.
            if (RunMode != RunModes.Idle)
                return;

            SetRunMode(RunModes.RepairFinishTags);

            txtMsg.Text = null;
            // The write buffer is cleared before the rewrite starts, so results from an earlier
            // write are not reported against this tag.
            reader.ClearWriteTagBuffer();
            reader.StartReWriteTag(1000, (EPCEncoding)PreFinishTag.FinishTagId);
        }

        private void StopTagAdoption()
        {
            ttnAdoptFinishTag.Enabled = false;

            if (RunMode != RunModes.RepairFinishTags)
                return;

            reader.StopWriteTagWithWait(1000);

            SetRunMode(RunModes.Idle);
            txtFinishAdoptionScan.Focus();
        }

        /// <summary>
        /// StopTagAdoption runs after both success and failure, so the station always returns to
        /// Idle and the button must be enabled again by a new scan. An audit entry is added only
        /// when the rewritten tag reads back as IAWCTag.
        /// </summary>
        private void reader_WriteTagAdoptVerify(WriteTagRecord wtr)
        {
            txtFinishRepairMsg.BackColor = Color.LightPink;
            string msg;
            if (wtr.IsSuccess)
            {
                if (!(wtr.NewTag is IAWCTag tag))
                {
                    msg = "Error reading adopted tag.";
                }
                else
                {
                    AddAuditTrailEntry(tag, TagObservation.ObservationType.DisabledScannableSystemRfidTagAttached);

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

            StopTagAdoption();
        }

        #endregion // Tag Re-Write functions

        #region ReadTag functions

        /// <summary>
        /// Each tick toggles continuous reading: Idle starts it and ReadTags stops it. In
        /// TagInitialization the timer switches itself off, so toggling ends until it is enabled
        /// again.
        /// </summary>
        private void tmrStartStopReadTag_Tick(object sender, EventArgs e)
        {
            if (!IsConfigurationValid())
                return;

            switch (RunMode)
            {
                case RunModes.Idle:
                    StartReadTag();
                    break;

                case RunModes.TagInitialization:
                    tmrStartStopReadTag.Enabled = false;
                    break;

                case RunModes.ReadTags:
                    StopReadTag();
                    break;
            }
        }

        private void ttnFinishClearBuffer_Click(object sender, EventArgs e)
        {
            lvwTagReads.Items.Clear();
            numItemCnt = 0;
            txtTagCount.Text = numItemCnt.ToString();
        }

        private void StartReadTag()
        {
            if (RunMode != RunModes.Idle)
                return;

            SetRunMode(RunModes.ReadTags);

            // The item-count timer runs at 1000 ms only while in ReadTags. StopReadTag turns it
            // off before the reader stops.
            tmrUpdateItemCnt.Interval = 1000;
            tmrUpdateItemCnt.Enabled = true;

            // Reads continue until StopReadTag is called.
            reader.StartReadTag(-1);
        }

        private void StopReadTag()
        {
            if (RunMode != RunModes.ReadTags)
                return;

            tmrUpdateItemCnt.Enabled = false;
            reader.StopReadTagWithWait(1500);

            SetRunMode(RunModes.Idle);
        }

        #region Read Rate - Read All RFIDTags

        private void tmrReadRate_Tick(object sender, EventArgs e)
        {
            UpdateReadRate();
        }

        #endregion

        #endregion // ReadTag functions

        #region Clamping functions

        private void ttnClampInventory_Click(object sender, EventArgs e)
        {
            if (!IsConfigurationValid())
                return;

            switch (RunMode)
            {
                case RunModes.Idle:
                    StartClamping();
                    break;

                case RunModes.Clamping:
                    StopClamping();
                    break;

                case RunModes.TagInitialization:
                    tmrStartStopReadTag.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// The item lookup table is rebuilt on every clamping start, so changes to item bases in
        /// the database apply from the next start.
        /// </summary>
        private void StartClamping()
        {
            if (RunMode != RunModes.Idle)
                return;

            // Fill TagIdLookupTable
            List<RFIDItemBaseRecord> rpiList = null;
            if (!DBService.GetRFIDItemBases(ref rpiList, ref dbError, ref dbException))
            {
                // Clamping still starts after this error. The table is then empty, so every plant
                // tag shows as NO RECORD.
                BigMessageBox.Show("Error retrieving the RFID item bases!", "GetRFIDItemBases Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            tagIdLookupTable = new SortedDictionary<string, RFIDItemBaseRecord>();
            if (rpiList != null)
            {
                foreach (var rpi in rpiList)
                {
                    // If two records share an ItemBase, only the first one returned is kept.
                    if (!tagIdLookupTable.ContainsKey(rpi.ItemBase))
                    {
                        tagIdLookupTable.Add(rpi.ItemBase, rpi);
                    }
                }
            }

            SetRunMode(RunModes.Clamping);

            lblTotalTagCnt.Text = "0";
            lblTagCount.Text = "0";
            lblInventoryTotalCnt.Text = "0";
            cmbFinishTags.Items.Clear();
            ttnClampInventory.Text = "Stop";
            // Counts and the unique list are reset here, so each clamping run counts its tags from
            // zero.
            finishTagReadCnt = 0;
            foodTagReadCnt = 0;
            uniqueFinishTags = new List<string>();
            reader.StartInventory(5000);
        }

        /// <summary>
        /// Tags are counted once per EPC string for each clamping run. Plant tags (IAWCTag) go to
        /// the finish count and all other tags go to the second counter. Repeat reads only update
        /// the message column of the existing row.
        /// </summary>
        private void reader_OnTagRead(RFIDTag tag)
        {
            try
            {
                // The filter timer is turned off on entry and re-armed at 5000 ms at the end, so
                // it fires only after 5 s pass with no reads.
                tmrClampingReadTagFilter.Enabled = false;

                IAWCTag awcTag = tag.EPCData as IAWCTag;
                string numEPC;
                string typCode;
                string tagDesc;

                if (awcTag != null)
                {
                    // Plant tags are keyed by their text form and other tags by the full EPC hex.
                    // The same physical tag therefore keeps the same key across reads.
                    numEPC = awcTag.ToString();
                    RFIDItemBaseRecord rpi = null;
                    if (RFIDItemBaseRecordLookup(awcTag.ItemNumber, ref rpi))
                    {
                        typCode = rpi.Description;
                        tagDesc = typCode;
                    }
                    else
                    {
                        typCode = "NAP RFID Tag";
                        tagDesc = "NO RECORD " + awcTag.ItemNumber;
                    }
                }
                else
                {
                    numEPC = ((EPCMemory)tag.EPCData).GetHexStringFull();
                    typCode = "Third Party";
                    tagDesc = numEPC;
                }

                // This is a linear search of the list, done once per read.
                bool isUniqueTag = !uniqueFinishTags.Contains(numEPC);
                if (isUniqueTag)
                {
                    if (awcTag != null)
                    {
                        finishTagReadCnt++;
                    }
                    else
                    {
                        foodTagReadCnt++;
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

                lblTotalTagCnt.Text = finishTagReadCnt.ToString();
                lblTagCount.Text = foodTagReadCnt.ToString();
                lblInventoryTotalCnt.Text = (finishTagReadCnt + foodTagReadCnt).ToString();

                if (isUniqueTag)
                {
                    AddAuditTrailEntry(awcTag, TagObservation.ObservationType.ScannableSystemRfidTagAttached);

                    uniqueFinishTags.Add(numEPC);
                    ListViewItem item = new ListViewItem(new string[] { numEPC, typCode, strMsg })
                    {
                        BackColor = clr
                    };
                    cmbFinishTags.Items.Add(item);
                    cmbFinishTags.TopItem = item;  // Work-around to show last added item in ListView control
                }
                else
                {
                    // The row is found by its first-column text, which is the EPC key added with
                    // the row.
                    ListViewItem listViewItem = cmbFinishTags.FindItemWithText(numEPC);
                    if (listViewItem != null)
                    {
                        // Sub-item 2 is the third column, the message column set when the row was
                        // added.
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

        private void StopClamping()
        {
            if (RunMode != RunModes.Clamping)
                return;

            reader.StopReadTag();
            SetRunMode(RunModes.Idle);
            ttnClampInventory.Text = "&Clamping Start/Stop";
        }

        #region RFIDItemBase Lookup

        /// <summary>
        /// Returns false both when the key is missing and when the stored record is null.
        /// </summary>
        private bool RFIDItemBaseRecordLookup(string ItemNumber, ref RFIDItemBaseRecord rpi)
        {
            rpi = null;
            if (tagIdLookupTable.ContainsKey(ItemNumber))
            {
                rpi = tagIdLookupTable[ItemNumber];
            }
            return rpi != null;
        }

        #endregion

        #endregion // Clamping functions

        #region Scrap & Repair

        private void InitLocationCode()
        {
            locationCodeLookup = new SortedList<string, string>();
            locationCodeLookup.Add("A", "UNDERBODY");
            locationCodeLookup.Add("B", "EXTERIOR");
            locationCodeLookup.Add("ACL", "LOCAL BRAKE LINES");
            locationCodeLookup.Add("AEL", "LOCAL FUEL LINES");
            locationCodeLookup.Add("AHT", "HOT EXHAUST");
            locationCodeLookup.Add("AMF", "UNDERSIDE OF FINISH");
            locationCodeLookup.Add("APL", "LOCAL MISC. PIPES");
            locationCodeLookup.Add("ARE", "REAR BULKHEAD");
            locationCodeLookup.Add("ARL", "RIGHT LOCKER");
            locationCodeLookup.Add("ASA", "SIDE PANEL ASSEMBLY");
            locationCodeLookup.Add("ASC", "SIDE PANEL CLIP (CHASSIS)");
            locationCodeLookup.Add("AUC", "UNDERCAR COMP. (EXCEPT BRAKING)");
            locationCodeLookup.Add("BFP", "FRONT PANEL");
            locationCodeLookup.Add("BDR", "DOOR");
            locationCodeLookup.Add("BTP", "TOP PANEL");
        }

        /// <summary>
        /// Unknown codes give an empty description rather than an exception.
        /// </summary>
        public string LookupLocationDescription(string Location)
        {
            if (locationCodeLookup.ContainsKey(Location))
            {
                return locationCodeLookup[Location];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Each tick advances the state only while PwrLoad returns a new state. When the state
        /// stops changing, the timer turns itself off.
        /// </summary>
        private void tmrPwrLoad_Tick(object sender, EventArgs e)
        {
            try
            {
                RunStateSR result = PwrLoad(currentState);
                
                if (result != currentState)
                {
                    AdvanceState(result);
                }
                else
                {
                    tmrPwrLoad.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error loading repair power. Exception:", Ex);
            }
        }

        /// <summary>
        /// Works the same way as tmrPwrLoad_Tick, but drives PwrUnload.
        /// </summary>
        private void tmrPwrUnload_Tick(object sender, EventArgs e)
        {
            try
            {
                RunStateSR result = PwrUnload(currentState);
                if (result != currentState)
                {
                    AdvanceState(result);
                }
                else
                {
                    tmrPwrUnload.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error unloading repair power. Exception:", Ex);
            }
        }

        private void ttnScrapAndRepair_Click(object sender, EventArgs e)
        {
            if (!IsConfigurationValid())
                return;

            // A scan starts only in scrap/repair operation mode and from the ReadTag state. Other
            // clicks are ignored.
            if (prodOpMode != OperationMode.ScrapRepair)
                return;

            if (currentState != RunStateSR.ReadTag)
                return;

            ttnScrapAndRepair.Enabled = false;

            // Refresh repaints the form so the disabled button shows before the read begins.
            Refresh();

            try
            {
                ClearDisplayNumbers();
                ClearDataEntry();

                Cursor = Cursors.WaitCursor;

                SetRunMode(RunModes.ScrapAndRepair);

                // A 2500 ms read is used. The finally block restores the cursor and the button
                // even if starting the read throws.
                reader.StartReadTag(2500);
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error executing StartReadTag. Exception:", Ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                ttnScrapAndRepair.Enabled = true;
            }
        }

        private void ChangeItemCount(Control sender, int ChngItemCnt)
        {
            try
            {
                // Indexes outside NumSelectQutys are ignored, and the state does not advance.
                if (0 <= ChngItemCnt && ChngItemCnt < NumSelectQutys.Count)
                {
                    UpdateSelectedQuantity(NumSelectQutys[ChngItemCnt]);
                    AdvanceState(RunStateSR.SelectQuantity);
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "ChangeItemCount error. Exception:", Ex);
            }
        }

        private void SelectWarningMessage(string MessageSelection)
        {
            try
            {
                // The chosen location code is paired with its description. Unknown codes get an
                // empty description.
                ChangeCodeInfo(new CodeInfo(MessageSelection, LookupLocationDescription(MessageSelection)));

                UpdateDefectCodes();

                AdvanceState(RunStateSR.SelectDefectCode);
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "ChangeLocationCode error. Exception:", Ex);
            }
        }

        private void ttnSaveRepairs_Click(object sender, EventArgs e)
        {
            // Pending codes are folded into the observation before validation. If validation
            // fails, they stay on clsRefTagObs.
            if (defectCode != null)
                UpdateDatabaseWithRepairsLogic();

            if (!IsScrapRepairSaveValid())
                return;

            ttnScrapAndRepair.Enabled = false;

            Cursor = Cursors.WaitCursor;

            try
            {
                if (UpdateDatabaseWithRepairs(clsRefTagObs, chkGoodFinish.Checked))
                {
                    if (App.Configuration.UseSalvagePalletSR)
                    {
                        // With salvage pallets enabled, only scrap-and-repair observations remove
                        // the scrap tag from the salvage list. The count and remove button are
                        // refreshed afterwards.
                        if (clsRefTagObs.ObsType == TagObservation.ObservationType.ScrapAndRepairTagAttached)
                        {
                            RemoveScrapTag(clsRefTagObs.TagId, false);

                            lblScrapAndRepairSalvageTagCnt.Text = scrapTagManager.SalvageTagCount().ToString("N0");
                            ttnScrapAndRepairRemove.Enabled = (scrapTagManager.SalvageTagCount() > 0);
                        }
                    }

                    RefreshRepairObsPwrFlag(RepairObsPwrFlag);

                    ClearDataEntry();

                    // Data entry is cleared and the state returns to ReadTag only after a
                    // successful database update. On failure the entered codes stay on screen.
                    AdvanceState(RunStateSR.ReadTag);
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error_saving_repairs_Exception:", Ex);
            }
            finally
            {
                Cursor = Cursors.Default;

                ttnScrapAndRepair.Enabled = true;
            }
        }

        private void udtForceSR_Click(object sender, EventArgs e)
        {
            btnSelectLocCode.Select();
            if (BigMessageBox.Show("Are_you_sure_you_want_to_reset_the_S&R_displays?", "S&R_Display_Reset", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ttnForce = 0;
                ttnFinishClear = 0;
                fgvForceIncomplete = 0;
                ClearScrapAndRepairDisplay();
            }
        }

        private void ttnSelectLocCode_Click(object sender, EventArgs e)
        {
            if (currentState == RunStateSR.SelectObsType)
            {
                UpdateDatabaseWithRepairsLogic();

                AdvanceState(RunStateSR.SelectLocationCode);

                btnSelectWarningMessage.Visible = false;
                grdDecimalError.ClearSelection();
            }
        }

        private void ttnRepPwr_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (tglRepair.Checked)
                {
                    SetRepairObsPwrFlag(TagObservation.ObservationType.RepairCycleTagAttached);
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error in ttnRepPwr_CheckStateChanged. Exception:", Ex);
            }
        }

        private void ttnScrapPowerReject_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (tglScrap.Checked)
                {
                    SetRepairObsPwrFlag(TagObservation.ObservationType.ScrapAndRepairTagAttached);
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error in ttnScrapPowerReject_CheckStateChanged. Exception:", Ex);
            }
        }

        private void ttnScrapSalvage_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (tglRepairScrapSalvage.Checked)
                {
                    SetRepairObsPwrFlag(TagObservation.ObservationType.ScrapSalvageTagAttached);
                }

            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error in ttnScrapSalvage_CheckStateChanged. Exception:", Ex);
            }
        }

        private void SetDefectCode(Control sender, int chngDefectCode)
        {
            try
            {
                // Only four defect buttons are accepted. Index 0..3 becomes flag 1..4, for example
                // index 2 sets flag 3.
                if (0 <= chngDefectCode && chngDefectCode < 4)
                {
                    UpdateCodeFlag(chngDefectCode + 1);
                    AdvanceState(RunStateSR.SelectObsType);
                }
            }
            catch (Exception Ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Error_in_ChangeDefectCodeInFlag", Ex);
            }
        }

        /// <summary>
        /// Adds the current location and defect code currCptSubCdQty times. The first entry fills
        /// the observation's main codes if its DefectCode is blank, and later entries go to
        /// SubCodes. For example, a quantity of 3 on a blank observation gives the main code plus 2
        /// sub-codes. A quantity of 0 adds nothing.
        /// </summary>
        private void UpdateDatabaseWithRepairsLogic()
        {
            for (int i = 1; i <= currCptSubCdQty; i++)
            {
                if (string.IsNullOrWhiteSpace(clsRefTagObs.DefectCode))
                {
                    clsRefTagObs.LocationCode = locationCode.Code;
                    clsRefTagObs.DefectCode = defectCode.Code;
                    clsRefTagObs.ProviderBasedScrap = chkGoodFinish.Checked;
                }
                else
                {
                    // SubCodes is created on first use, so existing sub-codes are kept and
                    // appended to.
                    if (clsRefTagObs.SubCodes == null)
                    {
                        clsRefTagObs.SubCodes = new List<TagObservation.AWCCodeFlag>();
                    }
                    clsRefTagObs.SubCodes.Add(new TagObservation.AWCCodeFlag(locationCode.Code, defectCode.Code, chkGoodFinish.Checked));
                }
            }
        }

        #endregion // Scrap & Repair

        #region Change Scrap and Repair state 

        /// <summary>
        /// Startup and any unlisted state have no page, so callers get null.
        /// </summary>
        private TabPage GetPageFromState(RunStateSR rss)
        {
            switch (rss)
            {
                case RunStateSR.Startup:
                    return null;
                case RunStateSR.ReadTag:
                    return tpScrapAndRepairScreen;
                case RunStateSR.SelectLocationCode:
                    return tpSelectLocationCode;
                case RunStateSR.SelectDefectCode:
                    return tpSelectDefectCode;
                case RunStateSR.SelectQuantity:
                    return tpSelectQuantity;
                case RunStateSR.SelectObsType:
                    return tpSelectObsType;
            }
            return null;
        }
        #endregion
    }
}
