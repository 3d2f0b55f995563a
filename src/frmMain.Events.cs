using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RenleTro.Logger;
using RenleTro.Windows.Forms;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.RFID.ThingMagic;
using RenleTro.RFID.ThingMagic.C1G2;

namespace CabineTRACK.CALVENEX.RGStation
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Private Methods

        /// <summary>
        ///   Save a record of current RFID tag reading data point in the
        ///   database in the form of a TagObservation.
        /// </summary>
        /// <param name="tag">The RFID tag being observed.</param>
        private void LogTagObservation(IAWCTag tag,
                                       TagObservation.ObservationType obsType,
                                       bool providerBasedScrap)
        {
            // A null comment is stored as Code3 on the record.
            LogTagObservation(null, tag, obsType, providerBasedScrap);
        }

        private void LogTagObservation(string comment, IAWCTag tag,
                                       TagObservation.ObservationType obsType)
        {
            LogTagObservation(comment, tag, obsType, false);
        }

        private void LogTagObservation(string comment,
                                       IAWCTag tag,
                                       TagObservation.ObservationType obsType,
                                       bool providerBasedScrap)
        {
            // The reader and antenna ids are fixed at 1. The tag is cast to its EPC encoding for
            // the id.
            TagObservation record = new TagObservation
            {
                Timestamp         = DateTime.Now,
                Location          = null,
                ObsType           = obsType,
                ReaderId          = 1,
                Antenna           = 1,
                TagId             = (EPCEncoding)tag,
                DefectCode        = null,
                ProviderBasedScrap= providerBasedScrap,
                Code3             = comment
            };
            LogTagObservation(record);
        }

        /// <summary>
        /// Location, user and station comment are applied here, so every overload records them. The
        /// user id is left unset when nobody is logged in.
        /// </summary>
        private void LogTagObservation(TagObservation record)
        {
            record.LocationCode = App.Configuration.LocationIdSR;
            if (_badgeControl.CurrentUser != null)
            {
                record.UserId = _badgeControl.CurrentUser.BadgeNumber;
            }
            record.Comment = _chosenReason;
            _coreClient.LogTagObservation(record);
        }

        private void ShowCurrentShift()
        {
            this.lblCurrentShift.Text = string.Format(Properties.Resources.DISPLAY, _shiftManager.CurrentShiftNum.ToString(),
                                                         this._shiftManager.CurrentStartShiftDateTime);
        }

        private void RefreshEPCDisplay()
        {
            Label nextEpcLabel = null;
            Label currentErrorLabel = null;
            Label currentCountLabel = null;
            Button currentButton = null;

            switch (_runMode)
            {
                case RunModes.RecodeTags:
                    currentErrorLabel = this.lblRecodeErrorMsg;
                    currentCountLabel = this.lblRecodeCount;
                    break;

                case RunModes.TagInitialization:
                    nextEpcLabel = this.lblInitEPC;
                    currentErrorLabel = this.lblInitErrorMsg;
                    currentCountLabel = this.lblInitCount;
                    currentButton = this.btnInitClearToNext;
                    break;

                case RunModes.Idle:
                    break;

                default:
                    // Every mode that is not listed above shows its errors in the held-tag count
                    // label.
                    currentErrorLabel = this.lblHeldTagCount;
                break;
            }

            bool hasNextTag = false;
            try
            {
                IAWCTag nextTag = this._tagManager.PeekNextTag();

                if (nextTag != null)
                {
                    string data = nextTag.GetTagUriString();
                    if (this._stripOffUriPrefix)
                    {
                        // This strips a leading scheme prefix of lowercase letters and digits,
                        // leaving only the scheme-specific part. For example,
                        // "urn:epc:id:sgtin:1.2.3" becomes "1.2.3".
                        data = System.Text.RegularExpressions.Regex.Replace(data, "^urn:epc:id:[a-z0-9]+:", "");
                    }

                    if (nextEpcLabel != null)
                    {
                        nextEpcLabel.Text = data;
                    }
                    hasNextTag = true;
                }
                if (currentErrorLabel != null)
                {
                    // "No tag." stays when the buffer is empty; a peeked tag clears the label.
                    currentErrorLabel.Text = hasNextTag ? null : "No tag.";
                    currentErrorLabel.ForeColor = System.Drawing.Color.Black;
                }
            }
            catch (Exception ex)
            {
                if (currentErrorLabel != null)
                {
                    currentErrorLabel.Text = ex.Message;
                    currentErrorLabel.ForeColor = Color.Red;
                }
            }

            DisplayCurrentCountToLabel(currentCountLabel);

            // The clear-to-next button is enabled only while a tag is waiting in the buffer, and
            // only in tag initialization mode.
            if (currentButton != null)
            {
                currentButton.Enabled = hasNextTag;
            }
        }

        private void DisplayCurrentCountToLabel(System.Windows.Forms.Label target)
        {
            if (target == null)
                return;

            // A minimum of zero or less means no minimum applies, so only the held count is shown.
            // Otherwise the display also shows how many tags are still needed, for example 3 held
            // of 5 leaves 2.
            if (this._jobTarget > 0)
            {
                if (_jobCount < _jobTarget)
                {
                    target.Text = string.Format(Properties.Resources.DISPLAY, _jobCount, _jobTarget, _jobTarget - _jobCount);
                }
                else
                {
                    target.Text = string.Format(Properties.Resources.DISPLAY, _jobCount, _jobTarget);
                }
            }
            else
            {
                target.Text = string.Format(Properties.Resources.DISPLAY, _jobCount);
            }
        }

        /// <summary>
        ///   Handler for when the current shift changes.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        private void OnShiftChange(ShiftManager sender)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Shift changes arrive off the UI thread and are re-posted asynchronously. Any
                    // exception after that is logged.
                    this.BeginInvoke(new ShiftManager.OnShiftChangeDelegate(OnShiftChange), new object[] { sender });
                    return;
                }
                ShowCurrentShift();
                // The EPC display is refreshed only while the number selector is still a valid
                // control.
                if (this._initValidator.IsControlValid(this.tbMaxTags))
                {
                    RefreshEPCDisplay();
                }
            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Showing the shift change: {0}", ex);
            }
        }

        private void OnBadgeScan(BadgeControl sender, string barcodeData)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new BadgeControl.RxBarcodeDelegate(OnBadgeScan), new object[] { sender, barcodeData });
                return;
            }

            AttemptUserBadgeLogin(barcodeData, false);
            AppLogger.LogMsg(LogLevel.Verbose, Properties.Resources.BADGE_CONTROL_SCANNED_BADGE__0, barcodeData);
        }

        private bool AttemptUserBadgeLogin(string barcodeData, bool superUser)
        {
            // In scrap-and-repair mode the badge is only checked and the result shown; nobody is
            // logged in. The method returns true even when the badge is rejected.
            if (_runMode == RunModes.ScrapAndRepair)
            {
                if (this._coreClient.BadgedUserCanonical(barcodeData))
                {
                    this.SetContentDisplay(this.lblInstructionsPrint, "");
                }
                else
                {
                    this.SetContentDisplay(this.lblInstructionsPrint, Properties.Resources.ERROR___Invalid_user_badge___Scan_tag_w_lead_head, true);
                }
                return true;
            }

            CALVENEXUser badgedUser = null;

            DateTime notBeforeTime = DateTime.Now;
            int overdueMinutes = 0;

            bool success = superUser;
            badgedUser = null;

            if (superUser)
            {
                // Set Super User badge credentials
                badgedUser = new CALVENEXUser { BadgeNumber = "0", EmployeeName = "SUPERUSER" };
            }

            // A superuser skips the lookup and keeps the fixed credentials built above. Otherwise
            // badgedUser comes only from a successful lookup, so it is not null inside this block.
            if (superUser || _coreClient.LookupUser(barcodeData, out badgedUser, out notBeforeTime, out overdueMinutes))
            {
                _badgeControl.LogInUser(badgedUser);

                this.lblUserName.Text = badgedUser.EmployeeName;
                this.msgBadgeScan.Visible = false;
                if (_runMode == RunModes.Idle) EnableOperationButtons(true, true);
                // Station status is reported after login, carrying the current antenna connection
                // state.
                _coreClient.SetStationStatus(true, true, _mxeControl.IsConnected);

                success = true;
            }

            return success;
        }

        private void StopCurrentJob()
        {
            switch (_runMode)
            {
                case RunModes.RecodeTags:
                {
                    StopRecode(false);
                    break;
                }
                case RunModes.TagInitialization:
                {
                    FinishTagInitialization(false);
                    break;
                }
                case RunModes.Clamping:
                {
                    StopClamping();
                    break;
                }
                case RunModes.InitPlacard:
                {
                    EndProgramPlacard();
                    break;
                }
                case RunModes.ReadTags:
                {
                    StopReadTag();
                    break;
                }
                case RunModes.SingleTagRSSI:
                {
                    EndMeasureSingleTagRSSI(1);
                    break;
                }
                case RunModes.ReadTagForItemNumber:
                {
                    StopReadTagForItemNumber();
                    break;
                }
                case RunModes.KillTags:
                case RunModes.ReadTagForKill:
                case RunModes.RepairFinishTags:
                case RunModes.ReadTagForRepairFinish:
                case RunModes.ScrapAndRepair:
                case RunModes.AutoPOTS:
                default:
                    break;
            }
        }

        private void GoToNotReadyState()
        {
            this.msgBadgeScan.Visible = true;
            this.lblUserName.Text = null;
            // The activity timer is not needed once the station is not ready.
            tmrReadyTimer.Enabled = false;
            EnableOperationButtons(false, true);

            // The user is logged out before the mode-specific not-ready screen is set up.
            _badgeControl.LogOutUser();

            // Determine Run mode and call appropriate Not Ready method.
            StopCurrentJob();

            switch (_operationMode)
            {
                case OperationMode.Recode:
                    {
                        SetButtonBackColorAndSubTitle(btnRecodeMode, Properties.Resources.LIST_BUTTON_NOT_READY_TO_RUN);
                        break;
                    }
                
                case OperationMode.Initialize:
                    {
                        SetButtonBackColorAndSubTitle(btnInitMode, Properties.Resources.LIST_BUTTON_NOT_READY_TO_RUN);
                        break;
                    }
                
                case OperationMode.RepairFinishTag:
                    {
                        SetButtonBackColorAndSubTitle(btnPOTSRepair, Properties.Resources.LIST_BUTTON_NOT_READY_TO_RUN);
                        break;
                    }
                
                case OperationMode.KillTag:
                    {
                        SetButtonBackColorAndSubTitle(btnKillTag, Properties.Resources.LIST_BUTTON_NOT_READY_TO_RUN);
                        break;
                    }
                
                case OperationMode.ReadTags:
                    break;
                
                case OperationMode.SingleTagRSSI:
                    break;

                case OperationMode.Startup:
                    break;
            }

            // The station reports itself as not ready but connected, with the current antenna
            // state.
            _coreClient.SetStationStatus(false, true, _mxeControl.IsConnected);
        }

        private void OnInactivity(BadgeControl sender)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new BadgeControl.InactivityDelegate(OnInactivity), new object[] { sender });
                return;
            }

            GoToNotReadyState();
        }

        /// <summary>
        ///   Handles what to do when the management record is successfully downloaded.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="success">
        ///   true if successfully downloaded management record; false otherwise.
        /// </param>
        /// <param name="logOnReply">Management record downloaded.</param>
        private void OnConnectionStatusChanged(object sender, bool success, StationLogOnReply logOnReply)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // There is no return after this call, but the else branch keeps the off-thread
                    // call from touching controls.
                    this.BeginInvoke(new HostControl.ConnectionStatusChangedDelegate(OnConnectionStatusChanged),
                                                                                     new object[] { sender,
                                                                                                    success,
                                                                                                    logOnReply });
                }
                else
                {
                        if (logOnReply != null)
                        {
                            // update plant code and station Id if needed.
                            _logOnReply = logOnReply;
                            // The plant code and station id are cast to byte when written, so
                            // values above 255 would wrap. The config file is rewritten only when
                            // either value differs from the downloaded record.
                            if ((_logOnReply.PlantCode != App.Configuration.CALVENEX96_PlantCode) || (_logOnReply.StationId != App.Configuration.CALVENEX96_StationId))
                            {
                                // Immediately write these to config file for use elsewhere in program.
                                App.Configuration.CALVENEX96_PlantCode = (byte)_logOnReply.PlantCode;
                                App.Configuration.CALVENEX96_StationId = (byte)_logOnReply.StationId;
                                App.Configuration.Write();
                            }
                            // Display plantCode and station ID
                            this.txtCabineTRACKHex.Text = string.Format(Properties.Resources.PLANT_STATION_CODE_DISPLAY,
                                                                             App.Configuration.CALVENEX96_MfrCode,
                                                                             App.Configuration.CALVENEX96_PlantCode,
                                                                             App.Configuration.CALVENEX96_StationId);
                        }
                    // The menu is refreshed on every status change, even when no management record
                    // came with it.
                    UpdateServerStatusLabel();
                }
            }
            catch (Exception ex)
            {

                AppLogger.LogMsg(LogLevel.Error, Properties.Resources.ON_CONNECTION_STATUS_CHANGED_ON_LOG_IN, ex);
            }
        }

        /// <summary>
        ///   Handler for when RFID Reader indicates a duplicate tag was produced.
        /// </summary>
        /// <param name="obs">The observation of the duplicate tag.</param>
        /// <param name="stationDuplicate">Whether the duplicate was produced at this station.</param>
        private void OnDuplicateTagProduced(TagObservation obs, bool stationDuplicate)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new HostControl.DuplicateTagProducedDelegate(OnDuplicateTagProduced), new object[] { obs, stationDuplicate });
                return;
            }

            try
            {
                AppLogger.LogMsgUncond(LogLevel.Error, Properties.Resources.DUPLICATE_TAG_PRODUCED__0, new object[] { obs.ToString() });
                if (App.Configuration.DuplicateTagWarnAndDisable)
                {
                    // The disable flag is saved to the config file before the message box blocks,
                    // so the state survives a restart even if the operator never answers.
                    App.Configuration.InDuplicateTagDisableState = true;
                    App.Configuration.Write();
                    this.lblDuplicateError.Visible = App.Configuration.InDuplicateTagDisableState;
                    BigMessageBox.Show(string.Format(Properties.Resources.DUPLICATE_TAG, obs), Properties.Resources.DUPLICATE_TAG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Running the not-ready setup for the current mode comes first, then the
                    // station is forced back into read mode.
                    StopCurrentJob();
                    // Change operational mode to default: reading.
                    SetOperationMode(OperationMode.ReadTags);
                }
                else
                {
                    BigMessageBox.Show(string.Format(Properties.Resources.DUPLICATE_TAG_PRODUCED__0, obs), Properties.Resources.DUPLICATE_TAG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(LogLevel.Error, Properties.Resources.ON_DUPLICATE_TAG_PRODUCED, ex);
            }
        }

        /// <summary>
        ///   Handles what to do when a TagObservation has been saved.
        /// </summary>
        private void OnTagObservationSent(object sender, int recordId)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new HostControl.TagObservationSentDelegate(OnTagObservationSent), new object[] { sender, recordId });
                    return;
                }
                UpdateServerStatusLabel();
            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(LogLevel.Error, Properties.Resources.ON_TAG_OBSERVATION_SENT, ex);
            }
        }

        /// <summary>
        ///   Handles what to do when a TagObservation has been stored.
        /// </summary>
        private void OnTagObservationStored(object sender, int recordId)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new HostControl.TagObservationStoredDelegate(OnTagObservationStored), new object[] { sender, recordId });
                    return;
                }
                UpdateServerStatusLabel();
            }
            catch (Exception ex)
            {
               AppLogger.LogMsg(LogLevel.Error, Properties.Resources.ON_TAG_OBSERVATION_STORED, ex);
            }
        }

        /// <summary>
        ///   Handles when the connection to the ThingMagic reader has been
        ///   established or lost.
        /// </summary>
        /// <param name="connected">
        ///   true if a successful connection has taken place; false otherwise.
        /// </param>
        private void OnAntennaConnectionStatusChanged(bool connected)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MxeControl.ConnectionStatusChangedDelegate(OnAntennaConnectionStatusChanged),
                                     new object[] { connected });
                    return;
                }

                RefreshForReaderConnection();
                UpdateAntennaPowerDisplay();
                UpdateAntennaBoardTempDisplay();
            }
            catch (Exception ex)
            {

                AppLogger.LogMsg(LogLevel.Error, Properties.Resources.ON_ANTENNA_CONNECTION_STATUS_CHANGED, ex.Message);
            }
        }

        /// <summary>
        ///   Handles when the antenna control state changes.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="newState">The new MXe control state.</param>
        private void OnMxeControlStateChanged(MxeControl sender, MxeControl.CtrlState newState)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MxeControl.StatusChangeDelegate(OnMxeControlStateChanged),
                                     new object[] { sender, newState });
                    return;
                }


                // A pending recode that sees any antenna state other than WritingTag is treated as
                // a failed write.
                if (_writePending && !(newState == MxeControl.CtrlState.WritingTag))
                {
                    HandleWriteTagResults(new WriteTagRecord(Properties.Resources.NO_TAG_WRITTEN, WriteTagRecord.TagError.None));
                }

                RefreshForReaderState();
                
            }
            catch (Exception ex)
            {

                AppLogger.LogMsg(LogLevel.Error, Properties.Resources.ON_MXE_CONTROL_STATUS_CHANGED, ex.Message);
            }
        }

        /// <summary>
        ///   Handles when reader information has been received.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="info">Reader information.</param>
        private void OnReaderInformationChanged(MxeControl sender, ReaderInformation info)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MxeControl.ReaderInformationChangeDelegate(OnReaderInformationChanged),
                                     new object[] { sender, info });
                    return;
                }

            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(LogLevel.Error, Properties.Resources.ON_READER_INFORMATION_CHANGED + ex.Message);
            }
        }

        /// <summary>
        ///   This event handler is triggered when an inventory of RFID tags is
        ///   made.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="tagList">List of RFID tags.</param>
        private void OnRFIDTagsRead(MxeControl sender, List<RFIDTag> tagList)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MxeControl.RFIDTagsReadDelegate(OnRFIDTagsRead),
                                     new object[] { sender, tagList });
                    return;
                }

                // Any inventory counts as activity, which resets the badge inactivity logout.
                _badgeControl.ActivityOccured();

                switch (_runMode)
                {
                    case RunModes.Idle:
                        {
                            // Ignore
                            break;
                        }
                    case RunModes.ReadTags:
                        {
                            ReadTagsHeldTags(tagList);
                            break;
                        }
                    case RunModes.ReadTagForItemNumber:
                        {
                            ItemNumberTagsRead(tagList);
                            break;
                        }
                    case RunModes.ReadTagForKill:
                        {
                            HandleReadTagsForKill(tagList);
                            break;
                        }
                    case RunModes.ReadTagForRepairFinish:
                        {
                            RepairFinishHeldTags(tagList);
                            break;
                        }
                    case RunModes.ScrapAndRepair:
                        {
                            ScrapRepairTagsRead(tagList);
                            break;
                        }
                    case RunModes.SingleTagRSSI:
                        {
                            // Single-tag RSSI handles a batch only when it holds exactly one tag.
                            // Batches with zero or several tags are dropped.
                            if(tagList.Count == 1)
                                HandleSingleTagRSSIRead(tagList[0]);
                            break;
                        }
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {

                AppLogger.LogMsg(LogLevel.Error, Properties.Resources.ON_RFID_TAGS_READ + ex.Message);
            }
        }

        /// <summary>
        ///   Handles what to do when the RFID reader responds to a write request.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="data">Data received as part of event.</param>
        private void OnTagWriteResponse(object sender, WriteTagRecord data)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MxeControl.TagWriteResponseDelegate(OnTagWriteResponse),
                                     new object[] { sender, data });
                    return;
                }

                _badgeControl.ActivityOccured();
                switch (_runMode)
                {
                    case RunModes.RepairFinishTags:
                        {
                        HandleAdoptionWriteResponse(data);
                        break;
                        }
                    case RunModes.InitPlacard:
                        HandlePlacardWriteResponse(data);
                        break;
                    case RunModes.EmployeeTagInit:
                        HandleEmployeeTagWriteResponse(data);
                        break;
                    case RunModes.BayTagInit:
                        HandleBayTagWriteResponse(data);
                        break;
                    case RunModes.TagInitialization:
                        {
                            // In initialization mode a write response is acted on only while a
                            // write is pending; the result handler covers success and failure.
                            if (_writePending)
                            {
                                HandleWriteTagResults(data);
                            }

                        break;
                        }
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Handling a tag write response: {0}", ex);
            }
        }

        /// <summary>
        ///   Handles what to do when the RFID reader responds to a kill request.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="responseTag">Tag data record that was killed.</param>
        /// <param name="isDead">True if tag was killed; false otherwise.</param>
        /// <param name="reason">Reason for failure if tag was not successfully killed.</param>
        private void OnKillTagResponse(MxeControl sender, EPCEncoding responseTag,
                                       bool isDead, string reason)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MxeControl.KillTagResponseDelegate(OnKillTagResponse),
                                     new object[] { sender, responseTag, isDead, reason });
                    return;
                }

                _badgeControl.ActivityOccured();

                // While the indicator is green, a kill reported as successful without a tag record
                // is downgraded to a failure. Otherwise a success is downgraded whenever the
                // record is not an AWC tag.
                if (this.btnMultiTagScanning.BackColor == Color.LightGreen)
                {
                    if (isDead && (responseTag == null))
                    {
                        isDead = false;
                        reason = Properties.Resources.INVALID_KILL_RESPONSE;
                    }
                
                    if (responseTag != null)
                    {
                        // The log messages read the stored kill data, not the response record, so
                        // they show the tag that was requested to be killed.
                        if (responseTag is IAWCTag)
                            AppLogger.LogMsg(LogLevel.Verbose, "Kill Response: " + _currentTag.FullEPCHexString + " IsDead: " + isDead.ToString() + " Reason: " + reason);
                        else
                            AppLogger.LogMsg(LogLevel.Verbose, "Kill Response but is a non-validating credential: " + _currentTag.FullEPCHexString);
                    }
                    else
                        AppLogger.LogMsg(LogLevel.Verbose, "Kill Response but is a non-validating credential: " + _currentTag.FullEPCHexString);
                    
                    switch (_runMode)
                    {
                        case RunModes.KillTags:
                            // Perform kill for a general kill tag operation.
                            HandleKillTagResults(responseTag, isDead, reason);
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    if (isDead && !(responseTag is IAWCTag))
                    {
                        isDead = false;
                        reason = Properties.Resources.INVALID_KILL_RESPONSE;
                    }

                    switch (_runMode)
                    {
                        case RunModes.KillTags:
                            // Perform kill for a general kill tag operation.
                            HandleKillTagResults(responseTag, isDead, reason);
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {

                AppLogger.LogMsg(LogLevel.Error, Properties.Resources.ON_KILL_TAG_RESPONSE, ex.Message);
            }
        }

        /// <summary>
        ///   Handles what to do when the RFID reader responds to a recode request.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="success">
        ///   true if tag recode was successful; false otherwise.
        /// </param>
        /// <param name="oldTag">
        ///   Tag data record of the EPC/Tag that was recoded.
        /// </param>
        /// <param name="reason">Description of result for writing tag.</param>
        private void OnRecodeResponse(MxeControl sender, bool success, WriteTagRecord oldTag, string reason)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MxeControl.RecodeResponseDelegate(OnRecodeResponse),
                                 new object[] { sender, success, oldTag, reason });
                return;
            }

            _badgeControl.ActivityOccured();

            if (_runMode == RunModes.RecodeTags)
            {
                HandleRecodeResponse(success, oldTag, reason);
            }
        }

        /// <summary>
        ///   Handles what to do when the RFID reader responds to a rewrite request.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="success">
        ///   true if tag rewrite was successful; false otherwise.
        /// </param>
        /// <param name="oldTag">Tag data record of the tag that was rewritten.</param>
        /// <param name="reason">Description of result for writing tag.</param>
        private void OnRewriteResponse(MxeControl sender, bool success, TagRecord oldTag, string reason)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MxeControl.RewriteResponseDelegate(OnRewriteResponse),
                                 new object[] { sender, success, oldTag, reason });
                return;
            }

            _badgeControl.ActivityOccured();
        }

        /// <summary>
        ///   Handler for when an RFID tag is read (as opposed to inventorying).
        /// </summary>
        private void OnRFIDTagRead(MxeControl sender, IAWCTag tag)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MxeControl.RFIDTagReadDelegate(OnRFIDTagRead),
                                 new object[] { sender, tag });
                return;
            }

            _badgeControl.ActivityOccured();

            if (_runMode == RunModes.RecodeTags)
            {
                AddRecodeOriginalTag(tag);
            }
        }

        /// <summary>
        ///   Handler for when the RFID reader indicates a finish of an
        ///   inventory cycle.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="action">The finished activity.</param>
        private void OnRFIDInventoryCycleFinish(MxeControl sender, MxeControl.FinishActivity action)
        {
            // This handler only re-posts itself to the UI thread; nothing is done once it is
            // already on that thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MxeControl.FinishActivityDelegate(OnRFIDInventoryCycleFinish),
                                 new object[] { sender, action });
            }
        }

        /// <summary>
        ///   Handles what to do when a tag is read as part of an antenna
        ///   inventory. This method is primarily used to retreive Clamp tags.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="tag">Tag data read as part of antenna inventory.</param>
        private void OnInventoryTagRead(MxeControl sender, RFIDTag tag)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MxeControl.InventoryTagReadDelegate(OnInventoryTagRead),
                                 new object[] { sender, tag });
                return;
            }
            _badgeControl.ActivityOccured();

            switch (_runMode)
            {
                case RunModes.Clamping:
                    HandleClampingTagRead(tag);
                    break;
                case RunModes.AutoPOTS:
                    HandleAutoPOTSTagRead(tag);
                    break;
                
            }
        }

        /// <summary>
        ///   Handler for when the antenna processing a request times out.
        /// </summary>
        /// <param name="sender">The antenna object sending the event.</param>
        private void OnRFIDProcessTimeout(MxeControl sender)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MxeControl.RFIDProcessTimeoutDelegate(OnRFIDProcessTimeout),
                                 new object[] { sender });
                return;
            }

            switch (_runMode)
            {
                case RunModes.ReadTagForItemNumber: StopReadTagForItemNumber();
                    break;
                case RunModes.ScrapAndRepair:
                    // A timeout passes null so the scrap-and-repair handler can treat it as no
                    // tags read.
                    ScrapRepairTagsRead(null);
                    break;
                
            }
        }

        /// <summary>
        ///   Updates the screen display of current tag count by reading held tags.
        /// </summary>
        /// <param name="tagList"></param>
        private void ReadTagsHeldTags(List<RFIDTag> tagList)
        {
            //
            // Record the number of reads for this inventory, as well as the time
            // at which this inventory occured.
            //
            this.SuspendLayout();
            // The loop dereferences the list, so a null list passed in reaches the caller's
            // exception handler.
            foreach (RFIDTag tag in tagList)
            {
                string key;
                if (tag.EPCData != null)
                    key = tag.EPCData.ToString();
                else
                    key = tag.FullEPCHexString;

                // Find out if this tag has been read before.
                ListViewItem tagRow;
                // Items are found by Name, and Name is set to the same key below. The key is the
                // decoded EPC text when the tag decodes, or the raw hex otherwise, so the same tag
                // must always produce the same key.
                ListViewItem[] matchingItems = this.lstTagReadList.Items.Find(key, true);

                // It has been read before if the find function came back
                // with at least one matching item.
                if (matchingItems != null && matchingItems.Length > 0)
                {
                    // Only the first match is updated. New keys are added only when no match
                    // exists, so this list never holds two items with one key.
                    tagRow = matchingItems[0];
                    // Update the read count.
                    tagRow.SubItems[2].Text = (int.Parse(tagRow.SubItems[2].Text) + 1).ToString();

                    // Make its entry go to white.
                    tagRow.BackColor = Color.White;

                    // Save the time it was last read.
                    tagRow.Tag = DateTime.Now;
                }
                else
                {
                    // The casts are tried in a fixed order: item tag, then placard, then employee,
                    // then bay tag. A tag that matches none, or an item number missing from the
                    // item base, gets an empty description.
                    IAWCTag itemTag = tag.EPCData as IAWCTag;
                    string description = "";
                    RFIDItemBaseRecord itemRecord = null;

                    if (itemTag != null)
                    {
                        if (_coreClient.LookupItemBase(itemTag.ItemNumber, out itemRecord, out _lastErrorCode, out _lastErrorMessage))
                        {
                            description = itemRecord.Description;
                        }
                    }
                    else
                    {
                        CALVENEXPlacard placard = tag.EPCData as CALVENEXPlacard;
                        if (placard != null)
                        {
                            description = "Placard: " + placard.ColorCode;
                        }
                        else
                        {
                            CALVENEXEmployee employee = tag.EPCData as CALVENEXEmployee;
                            if (employee != null)
                            {
                                description = "Employee: " + employee.BadgeId;
                            }
                            else
                            {
                                AWCBayTag baytag = tag.EPCData as AWCBayTag;
                                if (baytag != null)
                                {
                                    description = "Bay: " + baytag.SectionId;
                                }
                            }
                            }
                        }

                    tagRow = new ListViewItem(new string[] { key, // RFID TAG column
                                                              description, // PART NUMBER column
                                                              "1" })
                                              { // COUNT column

                                                  Name = key, // This is the key to look the item up with.

                                                  // Item color.
                                                  BackColor = Color.White,

                                                  // Timestamp.
                                                  Tag = DateTime.Now,

                                                  UseItemStyleForSubItems = false
                                              };

                    // Add the entry (always add to start of list).
                    this.lstTagReadList.Items.Insert(0, tagRow);
                    // The unique read count rises only when a new key is added. Repeat reads of a
                    // listed tag raise just that row's count column.
                    this._uniqueReadCount++;
                    this.lblUniqueReadCount.Text = this._uniqueReadCount.ToString();
                }

            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Removes a leading "urn:epc:id:<scheme>:" from the displayed tag URI when set.
        /// </summary>
        private bool _stripOffUriPrefix = false;

        private void SetContentDisplay(Label target, string text, bool isError = false)
        {
            target.Text = text;
            target.ForeColor = isError ? Color.Red : Color.Black;
        }

        private void SetButtonBackColorAndSubTitle(Button button, string subTitle)
        {
            button.Text = button.Text.Split('\n')[0] + "\n" + subTitle;
            button.BackColor = Color.LightGray;
        }

        private void EnableOperationButtons(bool enable, bool modeButtonsToo)
        {
            btnStartStopReadTag.Enabled = enable;
            if (modeButtonsToo)
            {
                panelModeButtons.Enabled = enable;
            }
        }

        private void RefreshForReaderConnection()
        {
            UpdateReaderStatusLabel();
            UpdateControls();
            if (_coreClient != null)
            {
                UpdateStationStatus();
            }
        }

        private void RefreshForReaderState()
        {
            RefreshForReaderConnection();
        }

        private void UpdateAntennaPowerDisplay()
        {
            lblTxPower.Text = _mxeControl.IsConnected ? string.Format("{0} dBm", _mxeControl.TxPower) : "";
        }

        /// <summary>
        /// The reader class keeps its board temperature to itself, so nothing is shown.
        /// </summary>
        private void UpdateAntennaBoardTempDisplay()
        {
        }

        private void FadeAntennaInventory()
        {
            //
            // Fade the color of the antenna inventory so that it seems to 
            // gradually go away.
            //
            this.SuspendLayout();
            // Fading runs over every item in the list on each call, so the cost grows with the
            // list's length.
            foreach (ListViewItem item in this.lstTagReadList.Items)
            {
                if (item.Tag != null)
                {
                    DateTime time;
                    // A Tag that is not a DateTime counts as DateTime.MinValue. Its age then far
                    // exceeds 30 seconds, so it is treated as fully faded straight away.
                    if (item.Tag is DateTime)
                        time = (DateTime)item.Tag;
                    else
                        time = DateTime.MinValue;

                    TimeSpan diff = DateTime.Now - time;
                    // The cast truncates toward zero, so 4.9 seconds counts as 4 and the entry
                    // still stays white.
                    int seconds = (int)(diff.TotalSeconds);

                    // Entries younger than 5 seconds keep their fresh white. Age is capped at 30
                    // so delta runs from 0.0 at 5 s to 1.0 at 30 s; for example, 17 s gives delta
                    // 0.48, blue 206 and alpha 133.
                    if (seconds >= 5) // 5 seconds
                    {
                        if (seconds > 30) // 30 seconds
                            seconds = 30;
                        double delta = (seconds - 5) / 25.0;
                        int R = 255;
                        int G = 255;
                        int B = 255 - (int)Math.Round(102.0 * delta);
                        // Alpha drops from 255 to 0 while blue drops from 255 to 153, so the entry
                        // moves from white toward a yellow tint as it fades.
                        int A = 255 - (int)Math.Round(255.0 * delta);
                        item.BackColor = Color.FromArgb(A, R, G, B);
                        // At the 30 second cap the timestamp is cleared, so the item is skipped on
                        // later passes and keeps its final color until it is read again. The next
                        // read sets it back to white and restamps it.
                        if (seconds == 30)
                        {
                            item.Tag = null;
                        }
                    }
                }
            }
            this.ResumeLayout();
        }
        #endregion
    }
}
