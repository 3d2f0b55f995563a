using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using NorthernApex;
using NorthernApex.Utility;
using NorthernApex.Logger;
using NorthernApex.Windows.Forms;
using NorthernApex.FTDI;
using NorthernApex.RFID.EPCglobal.TDS;
using NorthernApex.RFID.ThingMagic;
using NorthernApex.RFID.ThingMagic.C1G2;
using NorthernApex.CabineTRACK.AWC;
using NorthernApex.CabineTRACK.AWC.TagObservation;

namespace CabineTRACK.CALVENEX.RGStation
{
    public partial class frmMain : Form
    {
        #region Auto POTS Mode Methods

        /// <summary>
        /// Starts continuous counting at the POTS station. It does nothing in debug mode or when
        /// another run mode is active, so it can never take over the reader from a write or RSSI
        /// job.
        /// </summary>
        private void StartAutoPOTS()
        {
            if (App.IsInDebugMode)
            {
                return;
            }

            if (this.curRunMode != RunModes.Idle)
            {
                return;
            }

            KeyResource keyResourceType;
            string errorMsg;

            // If the item base cannot be fetched, the error is shown but the station still starts.
            // Every AWC tag then shows "Item not found in Item Base", because the lookup
            // dictionary below stays empty.
            if (!App.AWCComUtil.GetRFIDItemBases(out this.listRFIDItemBase, out keyResourceType, out errorMsg))
            {
                BigMessageBox.Show(errorMsg, "Program Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, 0);
            }

            // The dictionary is rebuilt on every start, so item base changes on the server take
            // effect at the next start. When item bases repeat, the first record wins and later
            // duplicates are skipped, so Add never throws.
            this.sortedRFIDItemBaseRecords = new SortedDictionary<string, RFIDItemBaseRecord>();

            if (this.listRFIDItemBase != null)
            {
                foreach (var rec in this.listRFIDItemBase)
                {
                    if (!this.sortedRFIDItemBaseRecords.ContainsKey(rec.ItemBase))
                    {
                        this.sortedRFIDItemBaseRecords.Add(rec.ItemBase, rec);
                    }
                }
            }

            // The mode is switched before the list and counters are reset and before inventory
            // starts. The tag read handler and OnInventoryStopped both depend on curRunMode being
            // AutoPOTS.
            this.SetOpMode(RunModes.AutoPOTS);

            this.labelCount.Text = "0";
            this.listViewTags.Items.Clear();
            this.labelStatus.Text = "POTS Station Active...";
            // The count and the seen-EPC list are reset together. autoPOTSTagList decides "first
            // read", and only first reads of AWC tags raise this count.
            this.totalAutoPOTSReadCount = 0;
            this.autoPOTSTagList = new List<String>();

            this.App_RFIDDevice1.StartInventory(this.defaultTimeout__ms);
        }

        /// <summary>
        /// Handles every tag sighting during inventory. Each distinct EPC is added to the list,
        /// counted and reported to the server once. Repeat sightings only change the read column of
        /// the existing row. Exceptions are logged rather than thrown, so one bad tag cannot stop
        /// the event stream.
        /// </summary>
        private void App_RFIDDevice1_OnDeviceTagRead(RFIDTag tag)
        {
            try
            {
                // show found AWC tags at top (latest on top)

                IAWCTag awcTag = tag.EPCData as IAWCTag;
                string epc;
                string descr;
                string resultDescr;

                if (awcTag != null)
                {
                    epc = awcTag.ToString();

                    RFIDItemBaseRecord rec;

                    if (this.TryGetRFIDItemBaseRecord(awcTag.ItemNumber, out rec))
                    {
                        descr = rec.Description;

                        resultDescr = descr;
                    }
                    else
                    {
                        descr = "Item not found in Item Base";

                        resultDescr = "Item Base Error: " + awcTag.ItemNumber;
                    }

                }
                else
                {
                    // A non-AWC tag is identified by its full hex EPC. It is listed in pink, but
                    // it is never counted and never reported.
                    epc = ((EPCMemory)tag.EPCData).GetHexStringFull();
                    descr = "Non-AWC Tag";

                    resultDescr = epc;   // error: wrong tag data
                }

                // The EPC string is the identity key. Two sightings count as the same tag only
                // when their formatted EPC strings are equal.
                var new_tag_found = !this.autoPOTSTagList.Contains(epc);   // this will be unique on for each measured tag

                // A first read of a non-AWC tag still adds a list row and is remembered below, but
                // the counter only moves for AWC tags.
                if (new_tag_found)
                {
                    if (awcTag != null)
                    {
                        this.totalAutoPOTSReadCount++;
                    }
                }


                Color backColor = Color.White;

                if (awcTag != null)
                {
                    backColor = Color.PaleGreen;
                }
                else
                {
                    backColor = Color.LightPink;
                }

                String readCntType = null;

                if (new_tag_found)
                {
                    readCntType = "1-st";
                }
                else
                {
                    readCntType = "Subsequent";
                }

                resultDescr += ", Read: " + readCntType;

                // update count even if not now active

                this.labelCount.Text = this.totalAutoPOTSReadCount.ToString();

                // update tag read status only if enabled, otherwise pretend it was

                if (new_tag_found)
                {
                    if (awcTag != null)
                    {
                        // The server is told about a tag only on its first sighting in this
                        // session. In test mode the observation is sent flagged as a test.
                        this.NetUpdateTagObs(awcTag, ObservationType.POTS, this.checkBoxTestMode.Checked);
                    }

                    // The EPC is remembered before the row is added. Every later read of the same
                    // tag then takes the "Subsequent" branch.
                    this.autoPOTSTagList.Add(epc);

                    ListViewItem listViewItem = new ListViewItem(new string[]
                    {
                        epc,
                        descr,
                        readCntType
                    });

                    listViewItem.BackColor = backColor;

                    this.listViewTags.Items.Add(listViewItem);

                    // push this item to the top of the list
                    this.listViewTags.TopItem = listViewItem;
                }
                else
                {
                    // Repeat reads are matched to their row by the EPC text and only update the
                    // third column. No new row is added.
                    ListViewItem listItem = this.listViewTags.FindItemWithText(epc);

                    if (listItem != null)
                    {
                        listItem.SubItems[2].Text = readCntType;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(NorthernApex.Logger.LogLevel.Error, "In App_RFIDDevice1_OnDeviceTagRead(...):", ex);
            }
        }

        /// <summary>
        /// Runs whenever inventory stops. It ignores the stop unless POTS counting was the active
        /// mode, so stops caused by other modes leave their state alone.
        /// </summary>
        private void App_RFIDDevice1_OnInventoryStopped()
        {
            if (this.curRunMode != RunModes.AutoPOTS)
            {
                return;
            }

            this.App_RFIDDevice1.StopReadTag();

            this.SetOpMode(RunModes.Idle);

            this.labelStatus.Text = "POTS Station Not Active";
        }

        /// <summary>
        /// Clearing the list does not clear autoPOTSTagList. Tags already seen stay "Subsequent",
        /// so they are neither recounted nor reported again after a clear.
        /// </summary>
        private void buttonClearTagList_Click(object sender, EventArgs e)
        {
            if (BigMessageBox.Show("Clear all tags displayed in the list?", "Ready Gear POTS Station", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, 0) == System.Windows.Forms.DialogResult.Yes)
            {
                this.listViewTags.Items.Clear();

                this.totalAutoPOTSReadCount = 0;
                this.labelCount.Text = "0";
            }

        }
        #endregion


        #region Placard Button

        /// <summary>
        /// The same button starts a placard write when idle and aborts it while writing. In any
        /// other mode the press is ignored, after the access code check.
        /// </summary>
        private void btnPlacard_Click(object sender, EventArgs e)
        {
            if (!this.VerifyAccessCode())
            {
                return;
            }

            switch (this.curRunMode)
            {
                case RunModes.Idle:
                    this.StartProgramPlacard();
                    break;
                case RunModes.InitPlacard:
                    this.EndProgramPlacard();
                    break;
                default:
                    break;
            }
        }

        private void StartProgramPlacard()
        {
            if (this.curRunMode != RunModes.Idle)
            {
                return;
            }

            this.SetOpMode(RunModes.InitPlacard);

            // The placard number box is locked for the whole write, so the tag written always
            // matches the number that was entered.
            this.textBoxPlacardNumber.Enabled = false;
            this.btnPlacard.Text = "Abort";

            this.txtBoxStatus_Placard.BackColor = SystemColors.Control;
            this.txtBoxStatus_Placard.Text = null;

            // The placard is built from the entered text and kept, so the completion handler's
            // result can be tied to this write.
            this.lastPlacardTag = new AWCPlacard(this.textBoxPlacardNumber.Text);

            // start writing
            this.App_RFIDDevice1.ClearWriteTagBuffer();

            this.App_RFIDDevice1.StartWriteTag(5000, this.lastPlacardTag);
        }

        private void EndProgramPlacard()
        {
            if (this.curRunMode != RunModes.InitPlacard)
            {
                return;
            }

            this.textBoxPlacardNumber.Enabled = true;
            this.SetOpMode(RunModes.Idle);

            this.btnPlacard.Text = "Enter";
            this.btnPlacard.Focus();
        }

        private void App_RFIDDevice1_OnWriteTagOperationComplete(WriteTagRecord rec)
        {
            // Pink is set first and only a successful write of a placard record turns it green.
            // Any other outcome therefore stays marked as an error.
            this.txtBoxStatus_Placard.BackColor = Color.LightPink; // i.e. error if still the case

            AWCPlacard placardTag = rec.NewTag as AWCPlacard;

            string msg;

            if (rec.IsSuccess)
            {
                // A reported success whose record is not a placard is still treated as a failure.
                if (placardTag == null)
                {
                    msg = "Error: Unspecified Error";   // just in case
                }
                else
                {
                    msg = string.Format("Completed Successfully: {0}", placardTag);
                    this.txtBoxStatus_Placard.BackColor = Color.PaleGreen;
                }
            }
            else
            {
                msg = "Device Error: " + rec.LastError;
            }

            this.txtBoxStatus_Placard.Text = msg;

            // EndProgramPlacard only acts in InitPlacard mode. A completion after the user has
            // aborted leaves the mode unchanged and only updates the status text.
            this.EndProgramPlacard();
        }

        private void textBoxPlacardNumber_TextChanged(object sender, EventArgs e)
        {
        }

        private void UpdateTextEntryState(Control c, bool isEnterKey)
        {
            // The Enter button stays enabled only while every control in the placard validation
            // group is valid.
            this.btnPlacard.Enabled = this.vldCtlGrp_Placard.AllControlsAreValid();
        }

        #endregion // Placard Button


        #region Measure TxPower

        private void btnMeasureTxPower_Click(object sender, EventArgs e)
        {
            if (!this.VerifyAccessCode())
            {
                return;
            }

            switch (this.curRunMode)
            {
                case RunModes.Idle:
                    // The power steps are chosen to fit the reader. A reader whose maximum is
                    // below 24 dBm gets six steps up to 23 dBm. Otherwise there are seven steps,
                    // 12 to 30 dBm.
                    if (this.App_RFIDDevice1.MaxTxPower_dBm < 24)
                    {
                        this.arr_TxPowers_dBm = new double[]
                        {
                            10,
                            12,
                            15,
                            18,
                            21,
                            23
                        };
                    }
                    else
                    {
                        this.arr_TxPowers_dBm = new double[]
                        {
                            12,
                            15,
                            18,
                            21,
                            24,
                            27,
                            30
                        };
                    }

                    this.CheckStartMeasureSingleTagRSSI();
                    break;
                case RunModes.SingleTagRSSI:
                    // Pressing the button again while measuring aborts the run (error index 1).
                    this.HandleMeasureSingleTagRSSIErrors(1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Starts the RSSI sweep. Phase 0 reads at the highest listed power for 5 s to pick up the
        /// single target tag. Each tick of delayTimer_SingleTagRSSI then advances the sequence.
        /// </summary>
        private void CheckStartMeasureSingleTagRSSI()
        {
            if (this.curRunMode != RunModes.Idle)
            {
                return;
            }

            this.SetOpMode(RunModes.SingleTagRSSI);

            this.singleTagRSSI_ReadingInd = 0;
            this.singleTagRSSI_SelListItemInd = 0;
            this.singleTagRSSI_EPCLatest = null;
            this.singleTagList_RSSIData = new List<SingleTagRSSIData>();

            this.txtBoxStatus_SingleTagRSSI.BackColor = SystemColors.Control;
            this.txtBoxStatus_SingleTagRSSI.Text = null;

            this.listView_SingleTagRSSI.Items.Clear();

            this.textBox_RSSI_dBm_SingleTagRSSI.Text = "0";

            this.label_SingleTagRSSI.Text = "RSSI Mode Running...";

            // The search runs at the largest power in the list, whatever its order, to give the
            // best chance of finding the tag. For the six-step list that is 23 dBm.
            double maxTxPower = double.MinValue;

            foreach (double power in this.arr_TxPowers_dBm)
            {
                if (power > maxTxPower)
                {
                    maxTxPower = power;
                }
            }

            this.App_RFIDDevice1.TxPower = maxTxPower;
            this.App_RFIDDevice1.StartReadTag(-1);

            this.delayTimer_SingleTagRSSI.Interval = 5000;
            this.delayTimer_SingleTagRSSI.Enabled = true;
        }

        /// <summary>
        /// Collects readings for the RSSI sweep. Phase 0 locks onto the first EPC seen. Phase 1
        /// adds each reading of that EPC to the data row for the current power step. A different
        /// EPC in either phase ends the test with an error, because the sweep is valid only for one
        /// isolated tag.
        /// </summary>
        private void App_RFIDDevice1_OnDeviceTagRead_SingleTagRSSI(RFIDTag tag)
        {
            try
            {
                // Reads that arrive after the test ends or was aborted are dropped here. Errors
                // set the mode back to Idle.
                if (this.curRunMode != RunModes.SingleTagRSSI)
                {
                    return;
                }

                IAWCTag awcTag = tag.EPCData as IAWCTag;
                string epc = null;

                if (awcTag != null)
                {
                    epc = awcTag.ToString();
                }
                else
                {
                    // Non-AWC tags get a readable identity built from protocol control and data
                    // words, so they can still be compared against the locked EPC.
                    epc = String.Format("ProtoCntrl: {0}, Data: [{1}]", ((EPCMemory)tag.EPCData).ProtocolControl, ((EPCMemory)tag.EPCData).GetEPCData().AsString<ushort>("", " "));
                } // non-AWC tag data

                switch (this.singleTagRSSI_ReadingInd)
                {
                    case 0:
                        // we're looking for our first target tag to initialize the test
                        // first tag won't have previous...
                        if (this.singleTagRSSI_EPCLatest == null)
                        {
                            this.singleTagRSSI_EPCLatest = epc;

                            string status;
                            Color color = Color.White;

                            if (awcTag != null)
                            {
                                status = "AWC Tag - RSSI Reading at {0} dBm";
                            }
                            else
                            {
                                status = "Non-AWC Tag - RSSI Reading at {0} dBm";
                            }

                            color = Color.LightYellow;
                            this.txtBoxStatus_SingleTagRSSI.Text = epc + ", " + status;
                            this.txtBoxStatus_SingleTagRSSI.BackColor = color;
                        }
                        else if (string.Compare(this.singleTagRSSI_EPCLatest, epc) != 0)
                        {
                            this.HandleMeasureSingleTagRSSIErrors(2, "Error: detected multiple tags, please isolate specific tag!");
                        }
                        break;

                    case 1:
                        // Readings count only while the step timer runs. Reads after the window
                        // has closed but before the reader has stopped are ignored.
                        if (this.delayTimer_SingleTagRSSI.Enabled)
                        {
                            if (string.Compare(this.singleTagRSSI_EPCLatest, epc) == 0)
                            {
                                // The last entry in singleTagList_RSSIData always belongs to the
                                // power step now running, because a new entry is appended just
                                // before each step starts.
                                this.singleTagList_RSSIData[this.singleTagList_RSSIData.Count - 1].Add(tag.RSSI);
                            }
                            else
                            {
                                this.HandleMeasureSingleTagRSSIErrors(2, "Error: detected different tags, please isolate specific tag!");
                            }
                        }
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                }

                // The live RSSI box follows only the locked tag, and only during search and
                // measurement.
                if (this.singleTagRSSI_ReadingInd < 2)     // no sense updating the count as we're close to starting a new count
                {
                    if (string.Compare(this.singleTagRSSI_EPCLatest, epc) == 0)
                    {
                        this.textBox_RSSI_dBm_SingleTagRSSI.Text = tag.RSSI.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(NorthernApex.Logger.LogLevel.Error, String.Format("In App_RFIDDevice1_OnDeviceTagRead_SingleTagRSSI(...): {0}", ex));
            }
        }

        // each eventdriven round we know something has changed
        private void HandleMeasureSingleTagRSSIWork()
        {
            // The reader is stopped before the results are read, so no readings land in a row
            // while it is being finalised.
            this.App_RFIDDevice1.StopReadTag();

            switch (this.singleTagRSSI_ReadingInd)
            {
                case 0:
                    if (this.singleTagRSSI_EPCLatest == null)
                    {
                        // No tag was seen during the 5 s search, so the test ends through the
                        // error path (index 4 maps to error 2).
                        this.singleTagRSSI_ReadingInd = 4; // trigger sequence complete error
                    }
                    else
                    {
                        this.singleTagRSSI_SelListItemInd = 0;
                        this.singleTagRSSI_ReadingInd = 1;

                        this.txtBoxStatus_SingleTagRSSI.BackColor = Color.PaleGreen;
                    }
                    break;
                case 1:
                    // This finalises the row for the step that just ended. On the first pass from
                    // phase 0 no row exists yet and the index is 0. That is why row creation
                    // happens in the second switch.
                    if (this.singleTagRSSI_SelListItemInd < this.arr_TxPowers_dBm.Length)
                    {
                        ListViewItem item = this.listView_SingleTagRSSI.Items[this.singleTagRSSI_SelListItemInd];

                        SingleTagRSSIData data = this.singleTagList_RSSIData[singleTagRSSI_SelListItemInd];

                        string[] items = data.GetStringData();

                        for (int iCol = 0; iCol < item.SubItems.Count; iCol++)
                        {
                            item.SubItems[iCol].Text = items[iCol];
                        }

                        item.BackColor = Color.LightYellow;

                        this.singleTagRSSI_SelListItemInd++;
                    }

                    if (this.singleTagRSSI_SelListItemInd >= this.arr_TxPowers_dBm.Length)
                    {
                        // we're at the end, ready to compute the stats and shut divice down...
                        this.singleTagRSSI_ReadingInd = 2;
                    }
                    break;
                case 2:
                    // OK, last job was trigger measurement and now we have that data, shut the device off, ready to exit now...
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }

            switch (this.singleTagRSSI_ReadingInd)
            {
                case 0:
                    break;
                case 1:
                    // start next measurement
                    double txPowerDBm = this.arr_TxPowers_dBm[this.singleTagRSSI_SelListItemInd];
                    this.App_RFIDDevice1.TxPower = txPowerDBm;
                    this.App_RFIDDevice1.StartReadTag(-1);
                    this.singleTagList_RSSIData.Add(new SingleTagRSSIData(txPowerDBm));

                    ListViewItem item = new ListViewItem(this.singleTagList_RSSIData[this.singleTagRSSI_SelListItemInd].GetStringData());
                    item.BackColor = Color.Yellow;

                    this.listView_SingleTagRSSI.Items.Add(item);

                    this.delayTimer_SingleTagRSSI.Interval = 5000;

                    this.delayTimer_SingleTagRSSI.Enabled = true;
                    break;
                case 2:
                    this.HandleMeasureSingleTagRSSIErrors(0);
                    break;
                case 3:
                    this.HandleMeasureSingleTagRSSIErrors(1);
                    break;
                case 4:
                    this.HandleMeasureSingleTagRSSIErrors(2);
                    break;
            }

        }

        /// <summary>
        /// Ends the RSSI test in every case. errInd 0 means finished, 1 means user abort, and 2
        /// means error. Setting the phase to 2 and stopping the timer and reader first means no
        /// further tick or reading can change the results.
        /// </summary>
        private void HandleMeasureSingleTagRSSIErrors(int errInd, string msg = null)
        {
            this.delayTimer_SingleTagRSSI.Enabled = false;

            this.singleTagRSSI_ReadingInd = 2; // end test and handle things...

            this.App_RFIDDevice1.StopReadTag();

            const string DONE_TXT = "Testing Complete";
            const string USR_ABORT_TXT = "Testing Aborted";

            string rowStatusText = DONE_TXT;

            switch (errInd)
            {
                case 0:
                    break;
                case 1:
                    {
                        rowStatusText = USR_ABORT_TXT;

                        ListViewItem item = new ListViewItem(USR_ABORT_TXT);

                        item.BackColor = Color.LightPink;

                        this.listView_SingleTagRSSI.Items.Add(item);
                        this.listView_SingleTagRSSI.TopItem = item; // push this item to the top of the list
                    }
                    break;
                case 2:
                    {
                        ListViewItem item = new ListViewItem(DONE_TXT);

                        item.BackColor = Color.LightPink;

                        this.listView_SingleTagRSSI.Items.Add(item);
                        this.listView_SingleTagRSSI.TopItem = item; // push this item to the top of the list
                    }
                    break;
            }

            this.SetOpMode(RunModes.Idle);

            this.label_SingleTagRSSI.Text = "POTS Station Not Active";

            // A message box appears only for an abort or error that comes with text. A run that
            // ends with no tag found shows just the pink row.
            if ((errInd > 0) & (msg != null))
            {
                BigMessageBox.Show(msg, "RSSI Read Operation " + rowStatusText, MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, 0);
            }
        }

        /// <summary>
        /// The timer is one-shot. It is disabled before the work runs, and the work re-enables it
        /// only when a new step starts.
        /// </summary>
        private void delayTimer_SingleTagRSSI_Tick(object sender, EventArgs e)
        {
            this.delayTimer_SingleTagRSSI.Enabled = false;

            this.HandleMeasureSingleTagRSSIWork();
        }

        #endregion


        #region Personnel Program Button

        private void btnProgEmpID_Click(object sender, EventArgs e)
        {
            if (!this.VerifyAccessCode())
            {
                return;
            }

            switch (this.curRunMode)
            {
                case RunModes.Idle:
                    this.CheckStartProgEmployeeTag();
                    break;
                case RunModes.EmployeeTagInit:
                    this.EndProgEmployeeTag(true);
                    break;
                default:
                    break;
            }
        }

        private void CheckStartProgEmployeeTag()
        {
            if (this.curRunMode != RunModes.Idle)
            {
                return;
            }

            this.SetOpMode(RunModes.EmployeeTagInit);

            this.btnProgEmpID.Text = "Abort";

            this.txtBoxStatus_ProgEmpID.BackColor = SystemColors.Control;
            this.txtBoxStatus_ProgEmpID.Text = null;

            // The employee tag is written with the badge number of the user logged in now, not
            // with typed input.
            AWCEmployee newTagData = new AWCEmployee(this.kvFormManager.CurrentUser.BadgeNumber);

            // start writing
            this.App_RFIDDevice1.ClearWriteTagBuffer();

            this.App_RFIDDevice1.StartWriteTag(1200, newTagData);
        }

        private void EndProgEmployeeTag(bool isAbort)
        {
            if (this.curRunMode != RunModes.EmployeeTagInit)
            {
                return;
            }

            this.SetOpMode(RunModes.Idle);

            this.btnProgEmpID.Text = "Enter";
            this.btnProgEmpID.Focus();
        }

        private void App_RFIDDevice1_OnWriteTagOperationComplete_ProgEmpID(WriteTagRecord rec)
        {
            // Pink is set first. Only a successful write of an employee record turns it green.
            this.txtBoxStatus_ProgEmpID.BackColor = Color.LightPink; // i.e. error if still the case

            AWCEmployee employeeTag = rec.NewTag as AWCEmployee;

            string msg;

            if (rec.IsSuccess)
            {
                if (employeeTag == null)
                {
                    msg = "Error: Unspecified Error";   // just in case
                }
                else
                {
                    msg = string.Format("Completed Successfully: {0}", employeeTag);
                    this.txtBoxStatus_ProgEmpID.BackColor = Color.PaleGreen;
                }
            }
            else
            {
                msg = "Device Error: " + rec.LastError;
            }

            this.txtBoxStatus_ProgEmpID.Text = msg;

            this.EndProgEmployeeTag(false);
        }

        #endregion // Personnel Program Button


        #region Bay Program Button

        private void btnInitBayTag_Click(object sender, EventArgs e)
        {
            if (!this.VerifyAccessCode())
            {
                return;
            }

            switch (this.curRunMode)
            {
                case RunModes.Idle:
                    this.CheckStartProgBayTag();
                    break;
                case RunModes.BayTagInit:
                    this.EndProgBayTag(true);
                    break;
                default:
                    break;
            }
        }

        private void CheckStartProgBayTag()
        {
            if (this.curRunMode != RunModes.Idle)
            {
                return;
            }

            this.SetOpMode(RunModes.BayTagInit);

            this.btnInitBayTag.Text = "Abort";

            this.txtBoxStatus_ProgramBayTag.BackColor = SystemColors.Control;
            this.txtBoxStatus_ProgramBayTag.Text = null;

            // The bay text is parsed into its parts, and the bay tag is built from those parts
            // with a final field of 0.
            AWCBay bay = new AWCBay(this.textBoxBayNonVin.Text);

            AWCBayTag newTagData =
                new AWCBayTag(bay.Number, bay.LaunchNumber, bay.LaunchSuffix, bay.Plant, bay.DestCode, 0);

            // start writing
            this.App_RFIDDevice1.ClearWriteTagBuffer();

            this.App_RFIDDevice1.StartWriteTag(1500, newTagData);
        }

        private void EndProgBayTag(bool isAbort)
        {
            if (this.curRunMode != RunModes.BayTagInit)
            {
                return;
            }

            this.SetOpMode(RunModes.Idle);

            this.btnInitBayTag.Text = "Enter";

            // The bay text is cleared at the end of every bay write, whether it succeeded, failed
            // or was aborted, so the same bay cannot be written again by accident.
            this.textBoxBayNonVin.Text = null;

            this.textBoxBayNonVin.Focus();
        }

        private void App_RFIDDevice1_OnWriteTagOperationComplete_ProgramBayTag(WriteTagRecord rec)
        {
            // Pink is set first. Only a successful write of a bay tag record turns it green.
            this.txtBoxStatus_ProgramBayTag.BackColor = Color.LightPink; // i.e. error if still the case

            AWCBayTag bayTag = rec.NewTag as AWCBayTag;

            string msg;

            if (rec.IsSuccess)
            {
                if (bayTag == null)
                {
                    msg = "Error: Unspecified Error";   // just in case
                }
                else
                {
                    msg = string.Format("Completed Successfully: {0}", bayTag);
                    this.txtBoxStatus_ProgramBayTag.BackColor = Color.PaleGreen;
                }
            }
            else
            {
                msg = "Device Error: " + rec.LastError;
            }

            this.txtBoxStatus_ProgramBayTag.Text = msg;

            this.EndProgBayTag(false);
        }

        #endregion // Bay Tag Program Button


        #region System Menu Items

        void menuItem_OptionsClick(object sender, EventArgs e)
        {
            this.optionMenu.Show(this.menuBtnOptions.PointToScreen(new Point(0, 0)), ToolStripDropDownDirection.AboveRight);
        }

        void menuItem_CloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        void menuItem_RunConfigClick(object sender, EventArgs e)
        {
            if (!this.VerifyExitAccessCode(App.Configuration.InstalledResourceCode))
            {
                return;
            }


            // Every setting whose change needs follow-up work is copied before the dialog opens.
            // After the dialog closes, each copy is compared with the new value to decide what to
            // restart.
            using (frmOptions f = new frmOptions(this.App_RFIDDevice1, this.curRunMode != RunModes.Idle))
            {
                string awc96_MfrCode = App.Configuration.AWC96_MfrCode;
                string awc96_PlantCode = App.Configuration.AWC96_PlantCode;
                string awc96_StationId = App.Configuration.AWC96_StationId;
                byte awc96_FilterValue = App.Configuration.AWC96_FilterValue;

                TimeSpan shift1StartTime = App.Configuration.Shift1StartTime;
                TimeSpan shift2StartTime = App.Configuration.Shift2StartTime;
                TimeSpan shift3StartTime = App.Configuration.Shift3StartTime;

                bool enableVerboseLogging = App.Configuration.VerboseLoggingEnabled;

                UserAccount userAcc = this.kvFormManager.CurrentUser;

                OperationalMode defaultOpMode = App.Configuration.DefaultMode;

                uint inactivityTimeout = App.Configuration.InactivityTimeout;

                string host = App.Configuration.HostIPAdrs;

                // Badge control is shut down before the modal options dialog is shown.
                this.TermBadgeControl();

                f.ShowDialog();

                if (!App.IsOpModeEnabled(opModeMENU))
                {
                    this.InitTimerActivityMon(App.Configuration.DefaultMode);
                }

                this.UpdateControlEnableState_SR();

                this.txtBoxScrapArea.Visible = App.Configuration.ScrapAreaEnabledSR;
                if (!App.Configuration.ScrapAreaEnabledSR)
                {
                    this.txtBoxScrapArea_Validated = null;
                }
                else if (this.curRunMode == RunModes.ScrapAndRepair)
                {
                    this.ProgDevMemScrapArea(false);
                }

                this.txtBoxRemovalLocation.Visible = App.Configuration.ProviderLocationEnabledSR && this.chkBoxLabelRemovalDetailsSR.Checked;
                if (!App.Configuration.ProviderLocationEnabledSR)
                {
                    this.txtBoxRemovalLocation_Validated = null;
                }
                else if (this.curRunMode == RunModes.ScrapAndRepair)
                {
                    this.ProgDevMemRemovalLocation(false);
                }

                // The logger is rebuilt only when verbose logging actually changed. It is cleared
                // first so the old and new file loggers do not both write. The change is logged
                // unconditionally so it is recorded even at Info level.
                if (enableVerboseLogging != App.Configuration.VerboseLoggingEnabled)
                {
                    AppLogger.Clear();

                    if (App.Configuration.VerboseLoggingEnabled)
                    {
                        AppLogger.Add(new FileLogger(LogLevel.Debug));
                    }
                    else
                    {
                        AppLogger.Add(new FileLogger(LogLevel.Info));
                    }
                    
                    AppLogger.LogMsgUncond(LogLevel.Debug, "Verbose logging changed to {0}!", (App.Configuration.VerboseLoggingEnabled ? "Enabled" : "Disabled"));
                }

                // The server connection restarts only if the host address changed. A change of
                // port alone does not restart it.
                if (App.Configuration.HostIPAdrs != host)
                {
                    App.AWCComUtil.Restart(App.Configuration.HostIPAdrs, App.Configuration.HostPort, App.AccessKeys());
                }

                // TagManager is built from the shift manager, so a shift change rebuilds both. A
                // filter value change alone needs only a new TagManager.
                if (App.Configuration.Shift1StartTime != shift1StartTime ||
                    App.Configuration.Shift2StartTime != shift2StartTime ||
                    App.Configuration.Shift3StartTime != shift3StartTime)
                {
                    this.mgrShift = new ShiftManager(
                        App.Configuration.Shift1StartTime,
                        App.Configuration.Shift2StartTime,
                        App.Configuration.Shift3StartTime);

                    this.ShowShift();

                    this.mgrTags = new TagManager(this.mgrShift);
                }
                else if (App.Configuration.AWC96_FilterValue != awc96_FilterValue)
                {
                    this.mgrTags = new TagManager(this.mgrShift);
                }

                if (this.App_RFIDDevice1.IsRunning)
                {
                    // A running reader is shut down if the access code check fails or if it is not
                    // the configured device. The block below then starts the configured one.
                    if (!this.VerifyAccessCode() ||
                        this.App_RFIDDevice1.SerialNumber != App.Configuration.RG900_SerialNumber)
                    {
                        this.App_RFIDDevice1.ShutdownWithWait(-1);
                    }
                }

                if (!this.App_RFIDDevice1.IsRunning)
                {
                    // if wrong device or no device is running
                    if (Regex.IsMatch(App.Configuration.RG900_SerialNumber, @"^COM\d+$"))
                    {
                        this.App_RFIDDevice1.ComPort = App.Configuration.RG900_SerialNumber;
                    }
                    else
                    {
                        this.App_RFIDDevice1.SerialNumber = App.Configuration.RG900_SerialNumber;
                    }

                    this.App_RFIDDevice1.Start();
                }

                // The configured transmit power is reapplied after any restart, because a freshly
                // started reader does not keep it.
                this.App_RFIDDevice1.TxPower = App.Configuration.RG900_TxPower_dBm;

                this.UpdateMenuBtnSecurity();
                this.UpdateMenuBtnEnableState();
            }
        }

        void menuItem_ChangeAccessCodeClick(object sender, EventArgs e)
        {
            // only supervisor can change Programming Password, no matter which page we are on
            using (frmEnterPassword frm = new frmEnterPassword())
            {
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A supervisor password is recognised by its SHA-256 hash matching
                    // InstalledResourceCode3. The supervisor path then goes to the access code
                    // change without checking the typed code again.
                    if (Security.EncryptStringSHA256(frm.Password) == App.Configuration.InstalledResourceCode3)
                    {
                        this.VerifyExitAccessCode("<SUPERVISOR_ACCESS_CODE>", true);

                        return;
                    }

                    // Any other password must itself pass the access code check. Otherwise the
                    // user is told the code is wrong.
                    if (!this.VerifyExitAccessCode(frm.Password, false))
                    {
                        MessageBox.Show("Incorrect access code.", "Credential Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

        }

        private void UpdateTagObs(IAWCTag awcTag, ObservationType obsType)
        {
            this.NetUpdateTagObs(null, awcTag, obsType, false);
        }
        #endregion System Menu Items

    }
}
