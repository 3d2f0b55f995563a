/*
 * Runs the main form's special reader modes besides normal reading, and its options menu. Each
 * mode starts only from Idle: its button starts it through SetRunMode and, while it runs, stops or
 * aborts it. The Handle methods take tag reads or write results for their mode, and each ending
 * method returns the form to Idle. Auto POTS counts distinct AWC tags and logs their first
 * sighting; three write modes put placard, employee or bay data on a tag; the RSSI test steps one
 * tag through a list of transmit powers on a one-shot timer. The menu part edits power and
 * comment, applies run configuration changes by comparing settings before and after the dialog,
 * changes the hashed access code and returns the station to a default mode after inactivity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using RenleTro.Utility;
using RenleTro.Logger;
using RenleTro.Windows.Forms;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.RFID.ThingMagic;
using RenleTro.RFID.ThingMagic.C1G2;
using RenleTro.CabineTRACK.CALVENEX;

namespace CabineTRACK.CALVENEX.RGStation
{
    public partial class frmMain : Form
    {
        #region Auto POTS Mode Methods

        /// <summary>
        /// Inventory time-out in ms for Auto POTS counting (the clamping reads use the same).
        /// </summary>
        private const int defaultTimeout__ms = 5000;
        /// <summary>
        /// EPCs seen since Auto POTS started; a tag counts once.
        /// </summary>
        private List<string> autoPOTSTagList = new List<string>();
        /// <summary>
        /// Number of distinct AWC tags seen since Auto POTS started or the list was last cleared;
        /// non-AWC tags are listed but never counted.
        /// </summary>
        private int totalAutoPOTSReadCount;
        /// <summary>
        /// Phase of the single-tag RSSI test: 0 find the tag, 1 measure per power, 2 done.
        /// </summary>
        private int _rssiTestPhase;
        /// <summary>
        /// Mode entered when the activity timer expires (used when badge log-on is disabled).
        /// </summary>
        private OperationMode _activityMonMode;

        /// <summary>
        /// Starts Auto POTS counting from Idle only, and does nothing in debug mode. The item base
        /// table is reloaded from the server on each start and keyed by ItemBase, keeping the first
        /// record for a duplicate key. If loading fails the error is shown but the mode still
        /// starts, with an empty table when no list came back, so tags then show as not found in
        /// the item base.
        /// </summary>
        private void StartAutoPOTS()
        {
            if (App.IsInDebugMode)
            {
                return;
            }

            if (this._runMode != RunModes.Idle)
            {
                return;
            }

            List<RFIDItemBaseRecord> listRFIDItemBase;
            KeyResource keyResourceType;
            string errorMsg;

            if (!this._coreClient.GetRFIDItemBases(out listRFIDItemBase, out keyResourceType, out errorMsg))
            {
                BigMessageBox.Show(errorMsg, "Program Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, 0);
            }

            // A fresh table replaces the previous one on every start, so item base changes on the
            // server are picked up by restarting the mode.
            this._itemBases = new SortedDictionary<string, RFIDItemBaseRecord>();

            if (listRFIDItemBase != null)
            {
                foreach (var rec in listRFIDItemBase)
                {
                    if (!this._itemBases.ContainsKey(rec.ItemBase))
                    {
                        this._itemBases.Add(rec.ItemBase, rec);
                    }
                }
            }

            // The mode is switched before the list and counters are reset and before inventory
            // starts. The tag read handler and OnInventoryStopped both depend on _runMode being
            // AutoPOTS.
            this.SetRunMode(RunModes.AutoPOTS);

            this.labelCount.Text = "0";
            this.listViewTags.Items.Clear();
            this.labelStatus.Text = "POTS Station Active...";
            // Resetting the seen list here makes every tag count as new again in the new session.
            this.totalAutoPOTSReadCount = 0;
            this.autoPOTSTagList = new List<String>();

            // Inventory starts last, once the mode, the table and the counters are ready for the
            // tag read handler.
            this._mxeControl.StartInventory(defaultTimeout__ms);
        }

        /// <summary>
        /// Handles one tag read during Auto POTS. The EPC text is the key for the seen list: AWC
        /// tags use their decoded text and get a description from the item base table, other tags
        /// use their full hex EPC. A first sighting adds a row marked 1-st and, for AWC tags only,
        /// raises the count and, outside test mode, logs a POTS observation. A repeat only changes
        /// the row's third column to Subsequent. Exceptions are logged and not rethrown, so one bad
        /// read does not end the session.
        /// </summary>
        private void HandleAutoPOTSTagRead(RFIDTag tag)
        {
            try
            {
                // show found AWC tags at top (latest on top)

                IAWCTag awcTag = tag.EPCData as IAWCTag;
                string epc;
                string descr;

                if (awcTag != null)
                {
                    epc = awcTag.ToString();

                    RFIDItemBaseRecord rec = null;

                    if (this.RFIDItemBaseRecordLookup(awcTag.ItemNumber, ref rec))
                    {
                        descr = rec.Description;
                    }
                    else
                    {
                        descr = "Item not found in Item Base";
                    }

                }
                else
                {
                    // Any EPC data that is not an AWC tag is cast to EPCMemory; another type would
                    // throw here and be logged by the catch below.
                    epc = ((EPCMemory)tag.EPCData).GetHexStringFull();
                    descr = "Non-AWC Tag";
                }

                var new_tag_found = !this.autoPOTSTagList.Contains(epc);   // this will be unique on for each measured tag

                if (new_tag_found)
                {
                    if (awcTag != null)
                    {
                        this.totalAutoPOTSReadCount++;
                    }
                }


                // Green rows mark AWC tags and pink rows other tags.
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

                // update count even if not now active

                this.labelCount.Text = this.totalAutoPOTSReadCount.ToString();

                // update tag read status only if enabled, otherwise pretend it was

                if (new_tag_found)
                {
                    if (awcTag != null)
                    {
                        // The server is told about a tag only on its first sighting in this
                        // session. In test mode nothing is sent.
                        if (!this.checkBoxTestMode.Checked)
                        {
                            this.LogTagObservation(awcTag, TagObservation.ObservationType.POTS, false);
                        }
                    }

                    // The EPC is recorded for non-AWC tags too, so their later reads are treated
                    // as repeats and add no rows.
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
                    // A repeat read finds its row by the EPC text; if the list was cleared there
                    // is no row and nothing changes.
                    ListViewItem listItem = this.listViewTags.FindItemWithText(epc);

                    if (listItem != null)
                    {
                        listItem.SubItems[2].Text = readCntType;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "In HandleAutoPOTSTagRead(...):", ex);
            }
        }

        /// <summary>
        /// Stops the reader and returns to Idle only when Auto POTS is the running mode; the seen
        /// list and the count stay as they are until the next start.
        /// </summary>
        private void StopAutoPOTS()
        {
            if (this._runMode != RunModes.AutoPOTS)
            {
                return;
            }

            this._mxeControl.StopReadTag();

            this.SetRunMode(RunModes.Idle);

            this.labelStatus.Text = "POTS Station Not Active";
        }

        /// <summary>
        /// The one button toggles: it stops a running Auto POTS and otherwise tries to start, which
        /// StartAutoPOTS ignores unless the mode is Idle.
        /// </summary>
        private void buttonStartAutoPOTS_Click(object sender, EventArgs e)
        {
            if (this._runMode == RunModes.AutoPOTS)
            {
                this.StopAutoPOTS();
            }
            else
            {
                this.StartAutoPOTS();
            }
        }

        /// <summary>
        /// After confirmation only the shown rows and the count are cleared. autoPOTSTagList keeps
        /// its EPCs, so tags already seen are neither counted nor listed again until Auto POTS is
        /// restarted.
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
        /// Enter starts placard writing from Idle, and the same button aborts it while InitPlacard
        /// runs. Clicks in any other mode, or with no reader connected, are ignored.
        /// </summary>
        private void btnPlacard_Click(object sender, EventArgs e)
        {
            if (!this.ReaderIsConnected)
            {
                return;
            }

            switch (this._runMode)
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

        /// <summary>
        /// Switches to InitPlacard, locks the number field and turns the button into Abort, then
        /// asks the reader to write a placard tag built from the typed number, passing 5000 to
        /// StartWriteTag.
        /// </summary>
        private void StartProgramPlacard()
        {
            if (this._runMode != RunModes.Idle)
            {
                return;
            }

            this.SetRunMode(RunModes.InitPlacard);

            this.textBoxPlacardNumber.Enabled = false;
            this.btnPlacard.Text = "Abort";

            // The status box goes back to neutral so an earlier result is not read as this one.
            this.txtBoxStatus_Placard.BackColor = SystemColors.Control;
            this.txtBoxStatus_Placard.Text = null;

            // The placard is built from the raw text; the validator keeps Enter disabled while the
            // field is invalid.
            this._placard = new CALVENEXPlacard(this.textBoxPlacardNumber.Text);

            // start writing
            this._mxeControl.ClearWriteTagBuffer();

            this._mxeControl.StartWriteTag(5000, this._placard);
        }

        /// <summary>
        /// Returns to Idle and restores the number field and the Enter button. The InitPlacard
        /// guard makes any later call do nothing, so a write result that comes in after an abort
        /// only updates the status box.
        /// </summary>
        private void EndProgramPlacard()
        {
            if (this._runMode != RunModes.InitPlacard)
            {
                return;
            }

            this.textBoxPlacardNumber.Enabled = true;
            this.SetRunMode(RunModes.Idle);

            this.btnPlacard.Text = "Enter";
            this.btnPlacard.Focus();
        }

        /// <summary>
        /// Shows a placard write result and then ends the mode. The box starts pink and turns green
        /// only when the write succeeded and the record carries a CALVENEXPlacard; a success
        /// without one is still shown as an error.
        /// </summary>
        private void HandlePlacardWriteResponse(WriteTagRecord rec)
        {
            this.txtBoxStatus_Placard.BackColor = Color.LightPink; // i.e. error if still the case

            CALVENEXPlacard placardTag = rec.NewTag as CALVENEXPlacard;

            string msg;

            if (rec.IsSuccess)
            {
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

            this.EndProgramPlacard();
        }

        private void textBoxPlacardNumber_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on each validation result; Enter is enabled only while every control the validator
        /// watches is valid.
        /// </summary>
        private void PlacardValidator_ControlValidated(Control c, bool isValid)
        {
            this.btnPlacard.Enabled = this._placardValidator.AllControlsAreValid();
        }

        #endregion // Placard Button


        #region Measure TxPower

        /// <summary>
        /// From Idle this starts the RSSI sweep, and a second click while it runs aborts it with
        /// reason 1 and no message box. The power steps depend on the reader's maximum: below 24
        /// dBm the sweep uses six steps from 10 to 23 dBm, otherwise seven steps from 12 to 30 dBm.
        /// </summary>
        private void btnMeasureTxPower_Click(object sender, EventArgs e)
        {
            if (!this.ReaderIsConnected)
            {
                return;
            }

            switch (this._runMode)
            {
                case RunModes.Idle:
                    if (this._mxeControl.MaxTxPower_dBm < 24)
                    {
                        this._powerLevels = new double[]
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
                        this._powerLevels = new double[]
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
                    this.EndMeasureSingleTagRSSI(1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Starts the single-tag RSSI test from Idle. Phase 0 reads continuously at the highest
        /// power in _powerLevels to find the one tag to measure, and the 5000 ms delay timer moves
        /// the test on. The results, the row list and the shown RSSI are all reset first.
        /// </summary>
        private void CheckStartMeasureSingleTagRSSI()
        {
            if (this._runMode != RunModes.Idle)
            {
                return;
            }

            this.SetRunMode(RunModes.SingleTagRSSI);

            this._rssiTestPhase = 0;
            this._powerLevelIndex = 0;
            this._rssiTestEpc = null;
            this._rssiData = new List<SingleTagRSSIData>();

            this.txtBoxStatus_SingleTagRSSI.BackColor = SystemColors.Control;
            this.txtBoxStatus_SingleTagRSSI.Text = null;

            this.listView_SingleTagRSSI.Items.Clear();

            this.textBox_RSSI_dBm_SingleTagRSSI.Text = "0";

            this.label_SingleTagRSSI.Text = "RSSI Mode Running...";

            // The loop picks the largest step whatever the order of the array, so with the
            // six-step table the tag search runs at 23 dBm and with the seven-step table at 30
            // dBm.
            double maxTxPower = double.MinValue;

            foreach (double power in this._powerLevels)
            {
                if (power > maxTxPower)
                {
                    maxTxPower = power;
                }
            }

            this._mxeControl.TxPower = maxTxPower;
            this._mxeControl.StartReadTag(-1);

            this.delayTimer_SingleTagRSSI.Interval = 5000;
            this.delayTimer_SingleTagRSSI.Enabled = true;
        }

        /// <summary>
        /// Handles one tag read during the RSSI test and ignores reads in any other mode. In phase
        /// 0 the first EPC becomes the test tag and a different EPC ends the test with an error. In
        /// phase 1 readings of the test tag go into the current step only while the delay timer
        /// runs; the tick handler disables the timer before it closes a step, so readings that
        /// arrive late are dropped. Any other EPC in phase 1 ends the test.
        /// </summary>
        private void HandleSingleTagRSSIRead(RFIDTag tag)
        {
            try
            {
                if (this._runMode != RunModes.SingleTagRSSI)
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
                    // Non-AWC tags are identified by their protocol control and EPC data words,
                    // and this text is what gets compared to detect a second tag.
                    epc = String.Format("ProtoCntrl: {0}, Data: [{1}]", ((EPCMemory)tag.EPCData).ProtocolControl, ((EPCMemory)tag.EPCData).GetEPCData().AsString<ushort>("", " "));
                } // non-AWC tag data

                switch (this._rssiTestPhase)
                {
                    case 0:
                        // we're looking for our first target tag to initialize the test
                        // first tag won't have previous...
                        if (this._rssiTestEpc == null)
                        {
                            this._rssiTestEpc = epc;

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
                            // The power shown is the search power set when the test started.
                            this.txtBoxStatus_SingleTagRSSI.Text = epc + ", " + string.Format(status, this._mxeControl.TxPower);
                            this.txtBoxStatus_SingleTagRSSI.BackColor = color;
                        }
                        else if (string.Compare(this._rssiTestEpc, epc) != 0)
                        {
                            this.EndMeasureSingleTagRSSI(2, "Error: detected multiple tags, please isolate specific tag!");
                        }
                        break;

                    case 1:
                        if (this.delayTimer_SingleTagRSSI.Enabled)
                        {
                            if (string.Compare(this._rssiTestEpc, epc) == 0)
                            {
                                // The last entry in _rssiData always belongs to the
                                // power step now running, because a new entry is appended just
                                // before each step starts.
                                this._rssiData[this._rssiData.Count - 1].Add(tag.RSSI);
                            }
                            else
                            {
                                this.EndMeasureSingleTagRSSI(2, "Error: detected different tags, please isolate specific tag!");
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

                if (this._rssiTestPhase < 2)     // no sense updating the count as we're close to starting a new count
                {
                    // Only the test tag's latest RSSI is shown. If this same read has just ended
                    // the test, the phase is already 2 and the last value stays.
                    if (string.Compare(this._rssiTestEpc, epc) == 0)
                    {
                        this.textBox_RSSI_dBm_SingleTagRSSI.Text = tag.RSSI.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(LogLevel.Error, String.Format("In HandleSingleTagRSSIRead(...): {0}", ex));
            }
        }

        // each eventdriven round we know something has changed
        private void HandleMeasureSingleTagRSSIWork()
        {
            // Runs on each delay-timer tick. The reader is stopped first so no readings arrive
            // while the finished step is written out. The first switch closes the current phase
            // and the second starts the next. With six levels: tick 1 finds the tag and starts
            // step 0 at 10 dBm; ticks 2 to 6 each close one step and start the next; tick 7 closes
            // the 23 dBm step, sets phase 2 and ends with reason 0, about 35 s in all.
            this._mxeControl.StopReadTag();

            switch (this._rssiTestPhase)
            {
                case 0:
                    // No tag was found in the search window. Phase 4 makes the second switch end
                    // with reason 2 and no message, which leaves only a pink Testing Complete row.
                    if (this._rssiTestEpc == null)
                    {
                        this._rssiTestPhase = 4; // trigger sequence complete error
                    }
                    else
                    {
                        this._powerLevelIndex = 0;
                        this._rssiTestPhase = 1;

                        this.txtBoxStatus_SingleTagRSSI.BackColor = Color.PaleGreen;
                    }
                    break;
                case 1:
                    if (this._powerLevelIndex < this._powerLevels.Length)
                    {
                        // The row and the data entry share one index because each step adds
                        // exactly one of each in the second switch below.
                        ListViewItem item = this.listView_SingleTagRSSI.Items[this._powerLevelIndex];

                        SingleTagRSSIData data = this._rssiData[_powerLevelIndex];

                        string[] items = data.GetStringData();

                        // The row was built from GetStringData of the same entry, so it has one
                        // column for each string.
                        for (int iCol = 0; iCol < item.SubItems.Count; iCol++)
                        {
                            item.SubItems[iCol].Text = items[iCol];
                        }

                        // Yellow marks the step that is running and light yellow a closed step.
                        item.BackColor = Color.LightYellow;

                        this._powerLevelIndex++;
                    }

                    if (this._powerLevelIndex >= this._powerLevels.Length)
                    {
                        // we're at the end, ready to compute the stats and shut divice down...
                        this._rssiTestPhase = 2;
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

            switch (this._rssiTestPhase)
            {
                case 0:
                    break;
                case 1:
                    // start next measurement
                    double txPowerDBm = this._powerLevels[this._powerLevelIndex];
                    // Each step reads for 5000 ms at its own power, and its entry is added before
                    // the timer is armed.
                    this._mxeControl.TxPower = txPowerDBm;
                    this._mxeControl.StartReadTag(-1);
                    this._rssiData.Add(new SingleTagRSSIData(txPowerDBm));

                    ListViewItem item = new ListViewItem(this._rssiData[this._powerLevelIndex].GetStringData());
                    item.BackColor = Color.Yellow;

                    this.listView_SingleTagRSSI.Items.Add(item);

                    this.delayTimer_SingleTagRSSI.Interval = 5000;

                    this.delayTimer_SingleTagRSSI.Enabled = true;
                    break;
                case 2:
                    // Phase 2 after the last step ends normally, with reason 0.
                    this.EndMeasureSingleTagRSSI(0);
                    break;
                case 3:
                    // Phase 3 ends as a user abort, with reason 1.
                    this.EndMeasureSingleTagRSSI(1);
                    break;
                case 4:
                    this.EndMeasureSingleTagRSSI(2);
                    break;
            }

        }

        /// <summary>
        /// Ends the RSSI test in every case. endReason 0 means finished, 1 means user abort, and 2
        /// means error. Setting the phase to 2 and stopping the timer and reader first means no
        /// further tick or reading can change the results.
        /// </summary>
        private void EndMeasureSingleTagRSSI(int endReason, string msg = null)
        {
            this.delayTimer_SingleTagRSSI.Enabled = false;

            this._rssiTestPhase = 2; // end test and handle things...

            this._mxeControl.StopReadTag();

            const string DONE_TXT = "Testing Complete";
            const string USR_ABORT_TXT = "Testing Aborted";

            // Reason 0 adds no row, reason 1 adds a pink Testing Aborted row and reason 2 a pink
            // Testing Complete row; the closed step rows stay in the list.
            string rowStatusText = DONE_TXT;

            switch (endReason)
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

            this.SetRunMode(RunModes.Idle);

            this.label_SingleTagRSSI.Text = "POTS Station Not Active";

            // A message box appears only for an abort or error that comes with a message. The
            // abort button and the empty tag search pass none, so they end with only the added
            // row.
            if ((endReason > 0) & (msg != null))
            {
                BigMessageBox.Show(msg, "RSSI Read Operation " + rowStatusText, MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, 0);
            }
        }

        /// <summary>
        /// The timer is one-shot: it is disabled before the work runs and rearmed only when a new
        /// step starts.
        /// </summary>
        private void delayTimer_SingleTagRSSI_Tick(object sender, EventArgs e)
        {
            this.delayTimer_SingleTagRSSI.Enabled = false;

            this.HandleMeasureSingleTagRSSIWork();
        }

        #endregion


        #region Personnel Program Button

        /// <summary>
        /// Enter writes an employee tag from Idle, and the same button aborts while EmployeeTagInit
        /// runs; clicks are ignored when no reader is connected.
        /// </summary>
        private void btnProgEmpID_Click(object sender, EventArgs e)
        {
            if (!this.ReaderIsConnected)
            {
                return;
            }

            switch (this._runMode)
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

        /// <summary>
        /// Switches to EmployeeTagInit and writes a tag that carries the badge number of the user
        /// currently logged on, passing 1200 to StartWriteTag.
        /// </summary>
        private void CheckStartProgEmployeeTag()
        {
            if (this._runMode != RunModes.Idle)
            {
                return;
            }

            this.SetRunMode(RunModes.EmployeeTagInit);

            this.btnProgEmpID.Text = "Abort";

            this.txtBoxStatus_ProgEmpID.BackColor = SystemColors.Control;
            this.txtBoxStatus_ProgEmpID.Text = null;

            CALVENEXEmployee newTagData = new CALVENEXEmployee(this._badgeControl.CurrentUser.BadgeNumber);

            // start writing
            this._mxeControl.ClearWriteTagBuffer();

            this._mxeControl.StartWriteTag(1200, newTagData);
        }

        /// <summary>
        /// Returns to Idle and restores the Enter button; the mode guard makes a call after an
        /// abort do nothing.
        /// </summary>
        private void EndProgEmployeeTag(bool isAbort)
        {
            if (this._runMode != RunModes.EmployeeTagInit)
            {
                return;
            }

            this.SetRunMode(RunModes.Idle);

            this.btnProgEmpID.Text = "Enter";
            this.btnProgEmpID.Focus();
        }

        /// <summary>
        /// Shows an employee write result the same way as the placard handler: green only for a
        /// success that carries a CALVENEXEmployee, pink otherwise. It then ends the mode.
        /// </summary>
        private void HandleEmployeeTagWriteResponse(WriteTagRecord rec)
        {
            this.txtBoxStatus_ProgEmpID.BackColor = Color.LightPink; // i.e. error if still the case

            CALVENEXEmployee employeeTag = rec.NewTag as CALVENEXEmployee;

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

        /// <summary>
        /// Enter writes a bay tag from Idle, and the same button aborts while BayTagInit runs;
        /// clicks are ignored when no reader is connected.
        /// </summary>
        private void btnInitBayTag_Click(object sender, EventArgs e)
        {
            if (!this.ReaderIsConnected)
            {
                return;
            }

            switch (this._runMode)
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

        /// <summary>
        /// The typed text is parsed by CALVENEXBay. Its bay, repair number, wagon size, building
        /// and full code are copied into an AWCBayTag for writing, passing 1500 to StartWriteTag.
        /// </summary>
        private void CheckStartProgBayTag()
        {
            if (this._runMode != RunModes.Idle)
            {
                return;
            }

            this.SetRunMode(RunModes.BayTagInit);

            this.btnInitBayTag.Text = "Abort";

            this.txtBoxStatus_ProgramBayTag.BackColor = SystemColors.Control;
            this.txtBoxStatus_ProgramBayTag.Text = null;

            CALVENEXBay bay = new CALVENEXBay(this.textBoxBayNonVin.Text);

            AWCBayTag newTagData =
                new AWCBayTag(bay.Bay, bay.RepairNum, bay.WagonSize, bay.BuildingId, bay.FullBayCode, 0);

            // start writing
            this._mxeControl.ClearWriteTagBuffer();

            this._mxeControl.StartWriteTag(1500, newTagData);
        }

        /// <summary>
        /// Unlike the placard mode, the input field is cleared and focused, ready for the next bay.
        /// </summary>
        private void EndProgBayTag(bool isAbort)
        {
            if (this._runMode != RunModes.BayTagInit)
            {
                return;
            }

            this.SetRunMode(RunModes.Idle);

            this.btnInitBayTag.Text = "Enter";

            this.textBoxBayNonVin.Text = null;

            this.textBoxBayNonVin.Focus();
        }

        /// <summary>
        /// Shows a bay write result: green only for a success that carries an AWCBayTag, pink
        /// otherwise. It then ends the mode.
        /// </summary>
        private void HandleBayTagWriteResponse(WriteTagRecord rec)
        {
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

        void menuBtnOptions_Click(object sender, EventArgs e)
        {
            // The options menu opens upward and to the right from the button's top-left corner on
            // screen.
            this.optionMenu.Show(this.menuBtnOptions.PointToScreen(new Point(0, 0)), ToolStripDropDownDirection.AboveRight);
        }

        void menuItem_CloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Transmit power and station comment for the current mode, while no job runs.
        /// </summary>
        void menuItem_ModeSettingsClick(object sender, EventArgs e)
        {
            if (this._runMode != RunModes.Idle)
            {
                return;
            }

            // The dialog starts from the reader's present power and the station comment, and
            // receive sensitivity cannot be changed here. Cancel leaves both values unchanged.
            using (frmModeSettings f = new frmModeSettings(this._mxeControl))
            {
                f.DisableRxSensChange = true;
                f.TxPower_dBm = this._mxeControl.TxPower;
                f.Comment = this._chosenReason;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    this._mxeControl.TxPower = f.TxPower_dBm;
                    this._chosenReason = f.Comment;
                    this.UpdateAntennaPowerDisplay();
                }
            }
        }

        /// <summary>
        /// Opens the run configuration after the installed password is verified, and tells the
        /// dialog whether a job is running. Settings read before the dialog opens are compared
        /// afterwards, so only what changed is rebuilt: the logger, the host client, the shift and
        /// tag managers and the reader connection. The badge reader, the scrap area and provider
        /// fields and the observation choices are refreshed every time, and the configured transmit
        /// power is applied last.
        /// </summary>
        void menuItem_RunConfigClick(object sender, EventArgs e)
        {
            if (!this.VerifyPassword(App.Configuration.InstalledResourceCode))
            {
                return;
            }


            using (frmOptions f = new frmOptions(this._mxeControl, this._runMode != RunModes.Idle))
            {
                // Snapshots of the settings whose change needs work after the dialog closes.
                byte calvenex96FilterValue = App.Configuration.CALVENEX96_FilterValue;

                TimeSpan shift1StartTime = App.Configuration.Shift1StartTime;
                TimeSpan shift2StartTime = App.Configuration.Shift2StartTime;
                TimeSpan shift3StartTime = App.Configuration.Shift3StartTime;

                bool enableVerboseLogging = App.Configuration.VerboseLoggingEnabled;

                CALVENEXUser userAcc = this._badgeControl.CurrentUser;

                string host = App.Configuration.HostIPAdrs;

                // The badge reader is stopped for the whole time the dialog is open.
                this.TermBadgeControl();

                f.ShowDialog();

                // The badge reader comes back with the (possibly changed) port and inactivity
                // timeout.
                this.InitBadgeControl();

                // With badge log-on enabled the inactivity timer is not rearmed here.
                if (!App.IsOpModeEnabled(OperationMode.Startup))
                {
                    this.InitTimerActivityMon(App.Configuration.DefaultMode);
                }

                this.ChangeObsSelections();

                // Switching the scrap area off drops the chosen code. While it stays on in Scrap
                // and Repair mode, ScrapAreaSelectionEvents(false) is called again.
                this.txtBoxScrapArea.Visible = App.Configuration.ScrapAreaEnabledSR;
                if (!App.Configuration.ScrapAreaEnabledSR)
                {
                    this._scrapAreaCode = null;
                }
                else if (this._runMode == RunModes.ScrapAndRepair)
                {
                    this.ScrapAreaSelectionEvents(false);
                }

                // The provider field shows only when the feature is on and its check box is
                // checked; switching the feature off drops the chosen code.
                this.txtNotifyProviderSR.Visible = App.Configuration.ProviderLocationEnabledSR && this.chkNotifyProviderSR.Checked;
                if (!App.Configuration.ProviderLocationEnabledSR)
                {
                    this._notifyProviderCode = null;
                }
                else if (this._runMode == RunModes.ScrapAndRepair)
                {
                    this.NotifyProviderSelectionEvents(false);
                }

                // Loggers are rebuilt only when verbose logging was toggled: all of them are
                // removed and one file logger is added, at Debug when verbose and at Info
                // otherwise.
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

                // Only a changed host address restarts the client.
                if (App.Configuration.HostIPAdrs != host)
                {
                    this.RestartCoreClient();
                }

                // Any changed shift start creates a new ShiftManager. The handler is moved from
                // the old manager to the new one, so the old manager no longer calls it, and the
                // TagManager is rebuilt on the new manager. A changed filter value alone also
                // rebuilds the TagManager.
                if (App.Configuration.Shift1StartTime != shift1StartTime ||
                    App.Configuration.Shift2StartTime != shift2StartTime ||
                    App.Configuration.Shift3StartTime != shift3StartTime)
                {
                    this._shiftManager.OnShiftChange -= this.OnShiftChange;
                    this._shiftManager = new ShiftManager(
                        App.Configuration.Shift1StartTime,
                        App.Configuration.Shift2StartTime,
                        App.Configuration.Shift3StartTime);
                    this._shiftManager.OnShiftChange += this.OnShiftChange;

                    this.ShowCurrentShift();

                    this._tagManager = new TagManager(this._shiftManager);
                }
                else if (App.Configuration.CALVENEX96_FilterValue != calvenex96FilterValue)
                {
                    this._tagManager = new TagManager(this._shiftManager);
                }

                // A running reader is shut down when it is not connected or is not the configured
                // device.
                if (this._mxeControl.IsRunning)
                {
                    if (!this.ReaderIsConnected ||
                        this._mxeControl.SerialNumber != App.Configuration.RG900_SerialNumber)
                    {
                        this._mxeControl.ShutdownWithWait(-1);
                    }
                }

                // The configured reader value is used as a COM port when it matches the port
                // pattern, and as a serial number otherwise.
                if (!this._mxeControl.IsRunning)
                {
                    // if wrong device or no device is running
                    if (Regex.IsMatch(App.Configuration.RG900_SerialNumber, clsConstants.WstrComPortRegex))
                    {
                        this._mxeControl.ComPort = App.Configuration.RG900_SerialNumber;
                    }
                    else
                    {
                        this._mxeControl.SerialNumber = App.Configuration.RG900_SerialNumber;
                    }

                    this._mxeControl.Start();
                }

                // The configured power replaces any power set earlier through Mode Settings.
                this._mxeControl.TxPower = App.Configuration.RG900_TxPower_dBm;

                this.UpdateMenuBtnSecurity();
                this.UpdateMenuBtnEnableState();
            }
        }

        /// <summary>
        /// A password that matches the supervisor hash may set a new code without giving the old
        /// one; any other password must match the installed code. ChangeAccessCode returns false
        /// only for a wrong old code, so a cancel or mismatched new codes do not bring up the
        /// incorrect-code message.
        /// </summary>
        void menuItem_ChangeAccessCodeClick(object sender, EventArgs e)
        {
            // only supervisor can change Programming Password, no matter which page we are on
            using (frmEnterPassword frm = new frmEnterPassword())
            {
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (Security.EncryptStringSHA256(frm.Password) == App.Configuration.InstalledResourceCode3)
                    {
                        this.ChangeAccessCode("<SUPERVISOR_ACCESS_CODE>", true);

                        return;
                    }

                    if (!this.ChangeAccessCode(frm.Password, false))
                    {
                        MessageBox.Show("Incorrect access code.", "Credential Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

        }

        private void UpdateTagObs(IAWCTag awcTag, TagObservation.ObservationType obsType)
        {
            this.LogTagObservation(null, awcTag, obsType, false);
        }
        /// <summary>
        /// Replaces the host client after the host address changed in the options.
        /// </summary>
        private void RestartCoreClient()
        {
            if (this._coreClient != null)
            {
                // The old client's handlers are removed before it shuts down, so its late events
                // no longer reach the form. The same four handlers are attached to the new client
                // before it starts.
                this._coreClient.ConnectionStatusChanged -= this.OnConnectionStatusChanged;
                this._coreClient.TagObservationSent -= this.OnTagObservationSent;
                this._coreClient.TagObservationStored -= this.OnTagObservationStored;
                this._coreClient.DuplicateTagProduced -= this.OnDuplicateTagProduced;
                this._coreClient.ShutdownWithWait(-1);
            }

            this._coreClient = new CoreClientControl(App.Configuration.HostIPAdrs, App.Configuration.HostPort, App.GetStationName(1));
            this._coreClient.ConnectionStatusChanged += this.OnConnectionStatusChanged;
            this._coreClient.TagObservationSent += this.OnTagObservationSent;
            this._coreClient.TagObservationStored += this.OnTagObservationStored;
            this._coreClient.DuplicateTagProduced += this.OnDuplicateTagProduced;
            this._coreClient.Start();
            this.UpdateServerStatusLabel();
        }

        /// <summary>
        /// Without badge log-on (Startup mode disabled) inactivity is watched by a timer: after
        /// InactivityTimeout without reader activity the station returns to the given mode.
        /// </summary>
        private void InitTimerActivityMon(OperationMode mode)
        {
            this._activityMonMode = mode;
            this._lastActivityTime = DateTime.Now;
            this.tmrReadyTimer.Interval = 1000;
            // The timer ticks once a second. A zero or negative InactivityTimeout leaves it off,
            // so the station never changes mode on its own.
            this.tmrReadyTimer.Enabled = App.Configuration.InactivityTimeout > TimeSpan.Zero;
        }

        /// <summary>
        /// While the badge reader runs, the tick does nothing. A running job keeps resetting the
        /// last activity time, so the countdown starts only once the station is Idle. With a 300 s
        /// timeout the mode changes on the first tick at least 300 s after the last activity; the
        /// timer then stays off until InitTimerActivityMon is called again.
        /// </summary>
        private void tmrReadyTimer_Tick(object sender, EventArgs e)
        {
            if (this._badgeControl != null && this._badgeControl.IsRunning)
            {
                return;
            }

            if (this._runMode != RunModes.Idle)
            {
                this._lastActivityTime = DateTime.Now;
                return;
            }

            if (DateTime.Now - this._lastActivityTime >= App.Configuration.InactivityTimeout)
            {
                this.tmrReadyTimer.Enabled = false;
                this.SetOperationMode(this._activityMonMode);
            }
        }

        /// <summary>
        /// Run configuration and Close are offered only while no job runs; changing the access code
        /// is always offered.
        /// </summary>
        private void UpdateMenuBtnSecurity()
        {
            this.menuItemRunConfig.Enabled = this._runMode == RunModes.Idle;
            this.menuItemClose.Enabled = this._runMode == RunModes.Idle;
        }

        /// <summary>
        /// The options button stays usable while tags are being read, not only in Idle; the Run
        /// configuration and Close items follow UpdateMenuBtnSecurity.
        /// </summary>
        private void UpdateMenuBtnEnableState()
        {
            this.menuBtnOptions.Enabled = this._runMode == RunModes.Idle || this._runMode == RunModes.ReadTags;
        }

        /// <summary>
        /// Changes the access code. A supervisor skips the check of the old code; anyone else must
        /// give the installed code. The new code is asked twice and stored as its SHA-256 hash.
        /// </summary>
        private bool ChangeAccessCode(string code, bool isSupervisor)
        {
            // For a supervisor the code argument is not checked at all.
            if (!isSupervisor && Security.EncryptStringSHA256(code) != App.Configuration.InstalledResourceCode)
            {
                return false;
            }

            string first;
            using (frmEnterPassword frm = new frmEnterPassword())
            {
                // The return value reports only whether the old code was accepted, so a cancel in
                // either prompt returns true with nothing changed.
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return true;
                }
                first = frm.Password;
            }
            using (frmEnterPassword frm = new frmEnterPassword())
            {
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return true;
                }
                // An empty first entry is refused like a mismatch. For example, abc followed by
                // abd, or two empty entries, keep the old code.
                if (frm.Password != first || string.IsNullOrEmpty(first))
                {
                    MessageBox.Show("The access codes do not match.", "Credential Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;
                }
            }

            // Only the hash is stored, and the configuration is written to storage at once.
            App.Configuration.InstalledResourceCode = Security.EncryptStringSHA256(first);
            App.Configuration.Write();
            return true;
        }

        #endregion System Menu Items

    }
}
