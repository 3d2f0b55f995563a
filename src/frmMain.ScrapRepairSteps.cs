/*
 * Drives the scrap and repair steps of the station form. A single tag read is checked and turned
 * into a pending observation, then the operator moves through location, defect, quantity and
 * outcome pages before submitting. SetRunState moves between steps: it runs exit work for the old
 * step, then enables Back and Next from the shared selection fields and shows the matching tab
 * page. ScrapRepairTagsRead must set _lastObservation before ApplyDefaultSelections runs, because
 * DefectLocationInit reads its process code. Code lists come from the master tables through
 * _coreClient, and outcome counters are kept in fields shown by ShowInProcessCounters.
 */
using RenleTro.CabineTRACK.CALVENEX;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.RFID.ThingMagic.C1G2;
using RenleTro.Logger;
using RenleTro.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{

	public partial class frmMain : Form
	{
		/// <summary>Default defect code for a new scan; when set, ApplyDefaultSelections skips the pick.</summary>
		string _defaultDefectCode;
		/// <summary>Scrap &amp; repair outcomes moved to long term storage at this station.</summary>
		int _storageCount;

		#region State machine methods

		/// <summary>
		/// Order matters: exit work sees the old state, _previousRunStateSR keeps it, and
		/// EnterNewState sees the new one. Exceptions are logged here instead of reaching the UI
		/// event that called it.
		/// </summary>
		void SetRunState(RunStateSR runStateSR)
		{
			try
			{
				ExitPreviousState(_runStateSR);
				_previousRunStateSR = _runStateSR;
				_runStateSR = runStateSR;
				EnterNewState(_runStateSR);
			}
			catch (Exception x1)
			{
				AppLogger.LogMsg(LogLevel.ERROR, "SetRunState", x1);
			}
		}

		/// <summary>
		/// Next is enabled only once the step's own selection exists, so the operator cannot leave
		/// a page empty. Nothing is done once the form is disposed.
		/// </summary>
		void EnterNewState(RunStateSR runStateSR)
		{
			if (!IsDisposed)
			{
				try
				{
					switch (runStateSR)
					{
						case RunStateSR.Startup:
							btnBackSR.Enabled = false;
							btnNextSR.Enabled = false;
							break;

						case RunStateSR.ReadTag:
							btnBackSR.Enabled = false;
							btnNextSR.Enabled = _lastObservation != null;
							break;

						case RunStateSR.SelectLocationCode:
							btnBackSR.Enabled = true;
							btnNextSR.Enabled = _selectedLocation != null;
							break;

						case RunStateSR.SelectDefectCode:
							btnBackSR.Enabled = true;
							btnNextSR.Enabled = _selectedDefect != null;
							break;

						case RunStateSR.SelectQuantity:
							btnBackSR.Enabled = true;
							btnNextSR.Enabled = _selectedQuantity > 0;
							break;

						case RunStateSR.SelectObsType:
							// A forced scrap locks both navigation buttons so only the scrap
							// outcome can be confirmed; the normal path also shows the Submit RG
							// button.
							if (_forcedScrap)
							{
								btnBackSR.Enabled = false;
								btnNextSR.Enabled = false;
								ObsCodeReset();
							}
							else
							{
								btnBackSR.Enabled = true;
								btnNextSR.Enabled = false;
								btnSubmitRG.Text = "Submit RG";
								btnSubmitRG.Visible = true;
								ObsCodeReset();
							}
							break;

						default:
							btnBackSR.Enabled = false;
							btnNextSR.Enabled = false;
							break;
					}

					// point tab control at page for run state.
					tabControlStepsSR.SelectedTab = GetPageFromState(_runStateSR);
				}
				catch (Exception x1)
				{
					AppLogger.LogMsg(LogLevel.ERROR, "EnterNewState", x1);
				}
			}
		}

		/// <summary>
		/// Only leaving Startup does any work, clearing scan, selections and outcome through
		/// ResetState; leaving any other step keeps the selections, so Back returns to them intact.
		/// </summary>
		void ExitPreviousState(RunStateSR runStateSR)
		{
			try
			{
				switch (runStateSR)
				{
					case RunStateSR.Startup:
						ResetState();
						break;

					case RunStateSR.ReadTag:
						break;

					case RunStateSR.SelectLocationCode:
						break;

					case RunStateSR.SelectDefectCode:
						break;

					case RunStateSR.SelectQuantity:
						break;

					case RunStateSR.SelectObsType:
						break;
				}
			}
			catch (Exception x1)
			{
				AppLogger.LogMsg(LogLevel.ERROR, "ExitPreviousState", x1);
			}
		}

		/// <summary>
		/// Returns the step before the current one; for Startup and ReadTag the argument comes back
		/// unchanged, so callers pass the state to fall back on. Example: from SelectQuantity it
		/// returns SelectDefectCode.
		/// </summary>
		RunStateSR GoBackToRunState(RunStateSR value)
		{
			switch (_runStateSR)
			{
				case RunStateSR.Startup:
					// there is no back state for this state
					break;

				case RunStateSR.ReadTag:
					// there is no back state for this state
					break;

				case RunStateSR.SelectLocationCode:
					value = RunStateSR.ReadTag;
					break;

				case RunStateSR.SelectDefectCode:
					value = RunStateSR.SelectLocationCode;
					break;

				case RunStateSR.SelectQuantity:
					value = RunStateSR.SelectDefectCode;
					break;

				case RunStateSR.SelectObsType:
					value = RunStateSR.SelectQuantity;
					break;
			}
			return value;
		}

		/// <summary>
		/// Mirrors GoBackToRunState forward; Startup and SelectObsType have no next step and return
		/// the argument as given.
		/// </summary>
		RunStateSR GoNextRunState(RunStateSR value)
		{
			switch (_runStateSR)
			{
				case RunStateSR.Startup:
					break;

				case RunStateSR.ReadTag:
					value = RunStateSR.SelectLocationCode;
					break;

				case RunStateSR.SelectLocationCode:
					value = RunStateSR.SelectDefectCode;
					break;

				case RunStateSR.SelectDefectCode:
					value = RunStateSR.SelectQuantity;
					break;

				case RunStateSR.SelectQuantity:
					value = RunStateSR.SelectObsType;
					break;

				case RunStateSR.SelectObsType:
					break;
			}
			return value;
		}
		#endregion

		#region app funcs
		/// <summary>
		/// Clears only the scanned tag, item record and result panel; location, defect and outcome
		/// selections stay as they are.
		/// </summary>
		private void ResetSelections()
		{
			_scannedTagSR = null;
			_itemRecordSR = null;
			ShowAppResults(null, Color.Empty);
		}

		/// <summary>
		/// Types other than the three RG in-process outcomes change no counter, but the labels are
		/// still refreshed.
		/// </summary>
		private void Count(TagObservation.ObservationType eType)
		{
			switch (eType)
			{
				// On RG, we track the number of items repaired, scrapped, or moved to long term storage at this station.  On AG, these are tracked with
				// the NewCount011, NewCount012, and NewCount013, fields
				case TagObservation.ObservationType.InitializeTagRGInProcessRepair:
					_repairCount++;
					break;
				case TagObservation.ObservationType.InitializeTagRGInProcessScrap:
					_scrapCount++;
					break;
				case TagObservation.ObservationType.InitializeTagRGInProcessLongTermStorage:
					_storageCount++;
					break;
			}
			ShowInProcessCounters();
		}
		/// <summary>
		/// The "#,##0" format adds group separators, e.g. 1234 shows as 1,234. The reset button is
		/// enabled only while at least one counter is above zero.
		/// </summary>
		private void ShowInProcessCounters()
		{
			lblScrapCountSR.Text = _scrapCount.ToString("#,##0");
			lblLongTermCountSR.Text = _storageCount.ToString("#,##0");
			lblRepairCountSR.Text = _repairCount.ToString("#,##0");

			btnResetCountersSR.Enabled = _scrapCount + _storageCount + _repairCount > 0;
		}
		/// <summary>
		/// Handles a batch of tags from the reader. An empty list marks the end of a scan and
		/// changes nothing; more than one tag returns before StopReadTag, so reading is not stopped
		/// here. Exactly one tag stops reading and is checked in order: tag type, process code
		/// check, repair limit, station process mask, then item lookup.
		/// </summary>
		private void ScrapRepairTagsRead(List<RFIDTag> taglst)
		{
			if (IsDisposed) { return; }
			if (taglst == null)
			{
				ShowAppResults("null tag list", Color.LightPink);
				// A null list is treated as a failed read and drops the station back to Idle.
				SetRunMode(RunModes.Idle);
				return;
			}

			if (taglst.Count == 0)
			{
				// end of scan
				return;
			}

			if (taglst.Count > 1)
			{
				ShowAppResults("invalid RG reads. The RG scan can only see one tag.  Try again by placing only one RG tag in a scanning position",
						Color.LightPink);
				return;
			}

			_mxeControl.StopReadTag();
			SetRunMode(RunModes.Idle);

			// Load tag and Item info
			var oTag = taglst[0].EPCData as IAWCTag;
			if (oTag == null)
			{
				// Process error
				ShowAppResults(taglst[0].EPCData.ToString(), Color.LightPink, "invalid tag", "This tag is not a valid tag for this application");
				return;
			}

			// Code128 tags get a different label from all other tags; it replaces the tag's own
			// URI prefix in the displayed URI.
			string uriTagStr = (oTag is CALVENEX128) ? "Code128-Code128:" : "Code39-Code39:";
			string sUri = oTag.GetTagUriString().Replace(oTag.UriTagPrefix, uriTagStr);

			// Process code check
			if (oTag.ProcCode != oTag.ProcCodeCheck)
			{
				ShowAppResults(sUri, Color.LightYellow, "invalid tag", "This tag has an unrecognized process code");
				return;
			}

			// Determine if tag is repaired too many times
			int iRepairCount = _coreClient.GetTagRepairCount(oTag.UniqueId);
			// A limit of zero or less turns the check off. Example: with a limit of 3, a tag
			// already repaired 3 times is forced to scrap.
			if ((App.Configuration.MaxRepairCountSR > 0) && (App.Configuration.MaxRepairCountSR <= iRepairCount))
			{
				// Allow tag scan and display as scrap
				ShowAppResults(sUri, Color.LightPink, "This tag has been repaired too many times");
				// The observation is built as scrap up front and _forcedScrap limits the outcome
				// page to the scrap toggle; the location, defect and quantity pages are skipped.
				_lastObservation = new TagObservation(DateTime.Now, (EPCEncoding)oTag, null, 1, 1, TagObservation.ObservationType.InitializeTagRGInProcessScrap);
				_forcedScrap = true;
				ChangeObsSelections();
				SetRunState(RunStateSR.SelectObsType);
				return;
			}

			// Process scan/pidx
			string scanMessage = string.Format("Scanned item {0}, process code {1}", oTag.ItemNumber, oTag.ProcCode);

			bool bOk = false;
			// ExpectedProcCodeSR is a bit mask: bit 0 diamond, bit 1 stained, bit 2 finished, bit
			// 3 glazed. Example: 5 (binary 0101) accepts diamond and finished tags only. Any other
			// process code leaves bOk false and shows Wrong Station.
			switch (oTag.ProcCode)
			{
				case ProcessCodes.E_DIAMOND:
					bOk = (App.Configuration.ExpectedProcCodeSR & 1) == 1;
					break;

				case ProcessCodes.S_STAINED:
					bOk = ((App.Configuration.ExpectedProcCodeSR >> 1) & 1) == 1;
					break;

				case ProcessCodes.F_FINISHED:
					bOk = ((App.Configuration.ExpectedProcCodeSR >> 2) & 1) == 1;
					break;

				case ProcessCodes.Y_GLAZED:
					bOk = ((App.Configuration.ExpectedProcCodeSR >> 3) & 1) == 1;
					break;
			}

			if (!bOk)
			{
				ShowAppResults(sUri, Color.LightYellow, scanMessage, "Wrong Station");
				return;
			}

			// Lookup Item Info
			if (_coreClient.LookupItemBase(oTag.ItemNumber, out _itemRecordSR, out _lastErrorCode,
					out _lastErrorMessage))
			{
				// The complex location panel is the default; the simple one is used only when the
				// product group contains JEWELRY and the first subtype does not contain BRACELT.
				panelTouchLocations.DisplayPanel = PanelTouchInterface.PanelStyle.Complex;
				if (_itemRecordSR.ProductGroup.Contains("JEWELRY") && !_itemRecordSR.SubType1.Contains("BRACELT"))
				{
					panelTouchLocations.DisplayPanel = PanelTouchInterface.PanelStyle.Simple;
				}
			}
			else
			{
				panelTouchLocations.DisplayPanel = PanelTouchInterface.PanelStyle.Complex;
			}

			// Add valid tag query
			_lastObservation = new TagObservation(DateTime.Now, (EPCEncoding)oTag, null, 1, 1, TagObservation.ObservationType.Reset);

			// Show results
			if (_itemRecordSR == null)
			{
				// A null item record is still accepted as a valid scan; only the shown text
				// differs.
				ShowAppResults(sUri, Color.LightGreen, scanMessage, "ok tag with item not found");
			}
			else
			{
				ShowAppResults(sUri, Color.LightGreen, scanMessage, _itemRecordSR.Description,
						_itemRecordSR.Department);
			}

			// This must run after _lastObservation is set, because DefectLocationInit reads its process
			// code.
			ApplyDefaultSelections();
		}

		/// <summary>
		/// With a default defect code set, the location comes from _defaultLocationCode and the
		/// flow jumps to the outcome page. If that defect is not in the loaded list, the operator
		/// picks one on the defect page instead. Without a default, the flow starts at the location
		/// page.
		/// </summary>
		private void ApplyDefaultSelections()
		{
			// get the filtered list of defect location codes
			DefectLocationInit();

			if (string.IsNullOrEmpty(_defaultDefectCode))
			{
				// just select the defect location in this case.  
				SetRunState(RunStateSR.SelectLocationCode);
			}
			else
			{
				// if there is a defaulted defect code, then we can skip getting the inputs
				// and defaulting to the location.

				var locationInfo = new CodeInfo(_defaultLocationCode, LookupLocationDescription(_defaultLocationCode));
				if (locationInfo != null)
				{
					// The location must be set first, because LocSelectionCodeChanged clears any
					// selected defect.
					LocSelectionCodeChanged(locationInfo);
					CodeInfo defectInfo = LookupDefectCode(_defaultDefectCode);
					if (defectInfo != null)
					{
						DefSelectionCodeChanged(defectInfo);
						SetRunState(RunStateSR.SelectObsType);
					}
					else
					{
						SetRunState(RunStateSR.SelectDefectCode);
					}
				}
				else
				{
					// just select the defect location in this case.  
					SetRunState(RunStateSR.SelectLocationCode);
				}
			}
		}

		/// <summary>
		/// Shorter overloads pass null for the missing lines, which clears those labels.
		/// </summary>
		private void ShowAppResults(string uri, Color backColor)
		{
			ShowAppResults(uri, backColor, null, null, null);
		}
		private void ShowAppResults(string uri, Color backColor, string text)
		{
			ShowAppResults(uri, backColor, text, null, null);
		}
		private void ShowAppResults(string uri, Color backColor, string text, string text1)
		{
			ShowAppResults(uri, backColor, text, text1, null);
		}
		/// <summary>
		/// Color.Empty stands for the normal control background. Refresh repaints the form at once
		/// instead of waiting for the next paint message.
		/// </summary>
		private void ShowAppResults(string uri, Color backColor, string text, string text1, string text2)
		{
			if (backColor == Color.Empty)
			{
				backColor = Control.DefaultBackColor;
			}
			lblScanUriSR.Text = uri;
			lblScanMessageSR.Text = text;
			lblScanDetailSR.Text = text1;
			lblScanDetail2SR.Text = text2;
			pnlScanResultSR.BackColor = backColor;
			Refresh();

		}

		/// <summary>
		/// This is a linear search in _defectCodes, the list loaded by DefectLocationInit. It returns
		/// null when the code is absent.
		/// </summary>
		private CodeInfo LookupDefectCode(string code)
		{
			// With duplicate codes the first match wins.
			foreach (CodeInfo oInfo in _defectCodes)
			{
				if (oInfo.Code == code)
				{
					return oInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Choosing a location drops any earlier defect choice, so the defect has to be picked or
		/// defaulted again afterwards.
		/// </summary>
		private void LocSelectionCodeChanged(CodeInfo codeInfo)
		{
			_selectedLocation = codeInfo;
			lblSelectedLocationSR.Text = _selectedLocation.Code + " - " +
				_selectedLocation.CodeDescription;
			ResetSelectedDefect();
		}

		private void ResetSelectedLocation()
		{
			_selectedLocation = null;
			lblSelectedLocationSR.Text = null;
			// Also empties the defect buttons.
			buttonListDefects.SetButtonList(new List<string>());
		}

		/// <summary>
		/// Each button label is "Code - Description", in the order of _defectCodes.
		/// </summary>
		private void SetDefectCodeSelectionStates()
		{
			var codes = new List<string>();
			foreach (CodeInfo oInfo in _defectCodes)
			{
				string code = oInfo.Code + " - " + oInfo.CodeDescription;
				codes.Add(code);
			}

			buttonListDefects.SetButtonList(codes);
		}

		private void DefSelectionCodeChanged(CodeInfo codeInfo)
		{
			_selectedDefect = codeInfo;
			lblSelectedDefectSR.Text = _selectedDefect.Code + " - " +
				_selectedDefect.CodeDescription;
		}

		private void ResetSelectedDefect()
		{
			_selectedDefect = null;
			lblSelectedDefectSR.Text = null;
		}

		void QuantitySelectionChanged(int quantity)
		{
			_selectedQuantity = quantity;
		}

		/// <summary>
		/// -1 marks no quantity, which keeps Next disabled on the quantity page until a positive
		/// amount is chosen.
		/// </summary>
		private void ResetSelectedQuantity()
		{
			_selectedQuantity = -1;
		}

		/// <summary>
		/// Forced scrap shows only the scrap toggle; otherwise each toggle follows its own
		/// configuration flag.
		/// </summary>
		private void ChangeObsSelections()
		{
			// when confirming a tag repaired too many times, there is not a salvage but there is a QC/lab selection
			if (_forcedScrap)
			{
				tglLongTermStorage.Visible = false;
				tglScrap.Visible = true;
				tglRepair.Visible = false;
			}
			else
			{
				tglLongTermStorage.Visible = App.Configuration.LongTermStorageEnabledSR;
				tglScrap.Visible = App.Configuration.ScrapEnabledSR;
				tglRepair.Visible = App.Configuration.SalvageEnabledSR;
			}
		}
		/// <summary>
		/// _lastObservation must already be set, since the choice is written onto it as well as
		/// into _observationType. With exactly one outcome enabled the choice is submitted at once;
		/// otherwise a Submit button named for the outcome waits, and any other type hides it.
		/// </summary>
		private void ObsTypeChanged(TagObservation.ObservationType eType)
		{
			if (IsDisposed)
			{
				return;
			}

			_observationType = eType;
			_lastObservation.ObsType = eType;

			// show the "Submit" button for the selected observation type if confirmation is needed
			if (ConfirmationNeeded())
			{
				// Layout is suspended so the text and visibility change are applied in one pass.
				this.SuspendLayout();
				string s = "Submit";
				switch (_observationType)
				{
					case TagObservation.ObservationType.InitializeTagRGInProcessLongTermStorage:
						s += " - Long Term Storage";
						break;
					case TagObservation.ObservationType.InitializeTagRGInProcessScrap:
						s += " - Lab / QC";
						break;
					case TagObservation.ObservationType.InitializeTagRGInProcessRepair:
						s += " - Repair (Keep In System)";
						break;
					default:
						s = null;
						break;
				}
				btnSubmitSR.Text = s;
				btnSubmitSR.Visible = s != null;
				this.ResumeLayout();
			}
			else
			{
				// if confirmation not required, then just process the form input (the hidden
				// Submit button would ignore PerformClick)
				btnSubmitSR_Click(btnSubmitSR, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Unchecks every radio button in the outcome panel and hides Submit, so an outcome has to
		/// be chosen again.
		/// </summary>
		private void ObsCodeReset()
		{
			_observationType = TagObservation.ObservationType.Reset;
			this.SuspendLayout();
			foreach (Control w in flpOutcomeSR.Controls)
			{
				if (w is RadioButton r)
				{
					r.Checked = false;
				}
			}
			btnSubmitSR.Text = "Submit";
			btnSubmitSR.Visible = false;
			this.ResumeLayout();
		}

		/// <summary>
		/// Reads the codes from the observation itself, not from the selected location and defect
		/// fields, so they must be copied onto it before this check. A forced scrap needs only a
		/// tag and a chosen outcome.
		/// </summary>
		private bool CanValidateSelections()
		{
			if (_forcedScrap)
			{
				return _lastObservation != null && _lastObservation.TagId != null && _lastObservation.ObsType != TagObservation.ObservationType.Reset;
			}
			else
			{
				return _lastObservation != null && _lastObservation.TagId != null &&
					!string.IsNullOrWhiteSpace(_lastObservation.LocationCode) &&
					!string.IsNullOrWhiteSpace(_lastObservation.DefectCode) &&
					_lastObservation.ObsType != TagObservation.ObservationType.Reset;
			}
		}

		/// <summary>
		/// The user id is null when no badge user is signed in. The notify provider and scrap area
		/// codes chosen in their dialogs go out as Code3 and Code4.
		/// </summary>
		private bool LogConfirmedTagObservation(TagObservation e, bool transitionalScrap)
		{
			e.UserId = _badgeControl.CurrentUser?.BadgeNumber;
			e.ProviderBasedScrap = transitionalScrap;
			e.Code3 = _notifyProviderCode;
			e.Code4 = _scrapAreaCode;
			return _coreClient.LogTagObservation(e);
		}

		/// <summary>
		/// Builds a fresh observation instead of using _lastObservation and leaves Code3 and Code4
		/// unset.
		/// </summary>
		private bool LogTagObservation(IAWCTag tag, string tagReference, int
			qty, int unitsPerTag, TagObservation.ObservationType eType,
			string locationCode, string defectCode, bool transitionalScrap)
		{
			var e = new TagObservation(DateTime.Now, (EPCEncoding)tag, tagReference, qty, unitsPerTag, eType);
			e.UserId = _badgeControl.CurrentUser.BadgeNumber;
			e.LocationCode = locationCode;
			e.DefectCode = defectCode;
			e.ProviderBasedScrap = transitionalScrap;
			return _coreClient.LogTagObservation(e);
		}

		/// <summary>
		/// Clears forced scrap first so ChangeObsSelections shows the configured toggles, then
		/// clears observation, tag, item, result labels, selections and outcome, leaving quantity
		/// at -1.
		/// </summary>
		private void ResetState()
		{
			if (IsDisposed) { return; }
			_forcedScrap = false;
			ChangeObsSelections();
			
			pnlScanResultSR.BackColor = Control.DefaultBackColor;
			btnSubmitRG.Visible = false;

			_lastObservation = null;
			_scannedTagSR = null;

			lblScanUriSR.Text = null;
			lblScanMessageSR.Text = null;
			lblScanDetailSR.Text = null;
			lblScanDetail2SR.Text = null;

			btnBackSR.Enabled = false;
			btnNextSR.Enabled = false;

			_itemRecordSR = null;

			panelTouchLocations.ClearSelection();
			ResetSelectedLocation();
			ResetSelectedDefect();

			ResetSelectedQuantity();

			ObsCodeReset();
		}

		/// <summary>
		/// Requires _lastObservation. The process code picks which configured location list type to
		/// load; an unknown code passes null as the type.
		/// </summary>
		private void DefectLocationInit()
		{
			string defectListType = null;
			switch (_lastObservation.CALVENEXTag.ProcCode)
			{
				case ProcessCodes.E_DIAMOND:
					defectListType = App.Configuration.DefectLocationCodeSR;
					break;

				case ProcessCodes.S_STAINED:
					defectListType = App.Configuration.DefectLocationCode_StainedSR;
					break;

				case ProcessCodes.F_FINISHED:
					defectListType = App.Configuration.DefectLocationCode_FinishedSR;
					break;

				case ProcessCodes.Y_GLAZED:
					defectListType = App.Configuration.DefectLocationCode_GlazedSR;
					break;
			}
			_defectCodes = GetDefectLocationCodes(defectListType) ?? new List<CodeInfo>();	// none when the look-up failed
		}

		/// <summary>
		/// Hides the field and drops the code; whether a provider is then still needed depends on
		/// the checkbox and configuration.
		/// </summary>
		private void btnClearNotifyProviderSR_Click(object sender, EventArgs e)
		{
			txtNotifyProviderSR.Text = "";
			txtNotifyProviderSR.Visible = false;
			_notifyProviderCode = null;
		}

		private void btnSelectNotifyProviderSR_Click(object sender, EventArgs e)
		{
			if (App.Configuration.ProviderLocationEnabledSR)
			{
				NotifyProviderSelectionEvents(true);
			}
		}

		private void btnSelectScrapAreaSR_Click(object sender, EventArgs e)
		{
			ScrapAreaSelectionEvents(true);
		}

		/// <summary>
		/// True when the feature is off, the checkbox is unchecked, or a code has been chosen.
		/// </summary>
		private bool NotifyProviderSelectionsMade()
		{
			return (!App.Configuration.ProviderLocationEnabledSR || chkNotifyProviderSR.Checked == false || !string.IsNullOrWhiteSpace(_notifyProviderCode));
		}

		/// <summary>Called from UI button events.</summary> 
		private bool NotifyProviderSelectionEvents(bool force)
		{
			// With force the earlier code is dropped even if one was chosen. A cancelled dialog or
			// an empty list leaves it null, so the result is false whenever a provider is still
			// required.
			if (force || this.NotifyProviderSelectionsMade() == false)
			{
				_notifyProviderCode = null;
				txtNotifyProviderSR.Visible = true;
				List<CodeInfo> lstCodes = GetFilteredListOfMasterCodesXRef("NOTIFY_PROVIDER");
				if (lstCodes == null || lstCodes.Count == 0)
				{
					BigMessageBox.Show("Unable to locate a list of combined selections needed for item Notify Provider and Store within Master List database.",
						"RG Station", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					using (var oFrm = new frmSelectColor("Notify Provider and Store:", lstCodes))
					{
						if (oFrm.ShowDialog() == DialogResult.OK)
						{
							txtNotifyProviderSR.Text = oFrm.SelectedCode.ToString();
							_notifyProviderCode = oFrm.SelectedCode.Code;
						}
						else
						{
							txtNotifyProviderSR.Text = "(SELECT)";
						}
					}
				}
			}
			return this.NotifyProviderSelectionsMade();
		}

		/// <summary>
		/// True when scrap areas are off or a code has been chosen.
		/// </summary>
		private bool ScrapAreaSelected()
		{
			return (!App.Configuration.ScrapAreaEnabledSR || !string.IsNullOrWhiteSpace(_scrapAreaCode));
		}

		/// <summary>Called from UI button events.</summary> 
		private bool ScrapAreaSelectionEvents(bool force)
		{
			// The list comes from the SELECTORS master type grouped by the configured scrap area
			// group; cancelling shows (SELECT) and leaves the code null.
			if (force || this.ScrapAreaSelected() == false)
			{
				_scrapAreaCode = null;
				List<CodeInfo> lstCodes = GetScrapAreaCodes(App.Configuration.ScrapAreaGroupSR);
				if (lstCodes == null || lstCodes.Count == 0)
				{
					BigMessageBox.Show("Unable to locate a list of combined selections needed for Transition Scrap Area within Master List database.",
						"RG Station", MessageBoxButtons.OK, MessageBoxIcon.Error);
					_scrapAreaCode = null;
				}
				else
				{
					using (var oFrm = new frmSelectColor("Transition Scrap Area:", lstCodes))
					{
						if (oFrm.ShowDialog() == DialogResult.OK)
						{
							txtBoxScrapArea.Text = oFrm.SelectedCode.ToString();
							_scrapAreaCode = oFrm.SelectedCode.Code;
						}
						else
						{
							txtBoxScrapArea.Text = "(SELECT)";
							_scrapAreaCode = null;
						}
					}
				}
			}
			return this.ScrapAreaSelected();
		}
		#endregion

		/// <summary>
		/// Counts the enabled outcomes; only exactly one skips confirmation. Example: scrap alone
		/// enabled gives 1, so ObsTypeChanged submits at once; none, two or three give true.
		/// </summary>
		public bool ConfirmationNeeded()
		{
			int visibleCount = 0;
			if (App.Configuration.SalvageEnabledSR)
			{
				visibleCount++;
			}
			if (App.Configuration.ScrapEnabledSR)
			{
				visibleCount++;
			}
			if (App.Configuration.LongTermStorageEnabledSR)
			{
				visibleCount++;
			}
			return visibleCount != 1;
		}

		/// <summary>
		/// Location codes of the configured type, with the same null-on-failure result as
		/// GetFilteredListOfMasterCodesXRef.
		/// </summary>
		private List<CodeInfo> LocationCodesFromApp()
		{
			return GetFilteredListOfMasterCodesXRef(App.Configuration.DefectLocationTypeSR);
		}

		/// <summary>
		/// Returns null when the master table call fails, after logging a warning, and a list,
		/// possibly empty, when it succeeds; NotifyProviderSelectionEvents treats both null and
		/// empty as no codes.
		/// </summary>
		private List<CodeInfo> GetFilteredListOfMasterCodesXRef(string sTag)
		{
			List<CodeInfo> output = null;
			List<MasterItemRecord> items = new List<MasterItemRecord>();
			if (_coreClient.GetItemsFromMasterTable(sTag, out items, out _lastErrorCode, out _lastErrorMessage))
			{
				output = new List<CodeInfo>();

				foreach (MasterItemRecord oItemDB in items)
				{
					// Each master record's Code and CodeData become the code and its description.
					CodeInfo info = new CodeInfo
					{
						Code = oItemDB.Code,
						CodeDescription = oItemDB.CodeData,
					};
					output.Add(info);
				}
			}
			else
			{
				AppLogger.LogMsg(LogLevel.WARN, "Internal Error: failure to lookup Master Codes for pickup " + _coreClient.LastErrorCode +
					" - " + _coreClient.LastErrorMessage);
			}
			return output;
		}

		/// <summary>
		/// Scrap areas are read from the SELECTORS master type for the given group.
		/// </summary>
		private List<CodeInfo> GetScrapAreaCodes(string sType)
		{
			return GetFilteredListOfMasterCodesXRefGroupingFormat("SELECTORS", sType);
		}

		/// <summary>
		/// Defect locations are read from the DEFECT_LOCATION master type for the given list type.
		/// </summary>
		private List<CodeInfo> GetDefectLocationCodes(string sType)
		{
			return GetFilteredListOfMasterCodesXRefGroupingFormat("DEFECT_LOCATION", sType);
		}

		/// <summary>
		/// Same result rules as GetFilteredListOfMasterCodesXRef, but filtered by a master type and
		/// a grouping type.
		/// </summary>
		private List<CodeInfo> GetFilteredListOfMasterCodesXRefGroupingFormat(string sMasterType, string sType)
		{
			List<CodeInfo> output = null;
			List<MasterItemRecord> items = new List<MasterItemRecord>();
			if (_coreClient.GetItemsFromMasterTableXRefGroupingTypeCode1(sMasterType, sType, out items, out _lastErrorCode, out _lastErrorMessage))
			{
				output = new List<CodeInfo>();

				foreach (MasterItemRecord oItemDB in items)
				{
					CodeInfo info = new CodeInfo
					{
						Code = oItemDB.Code,
						CodeDescription = oItemDB.CodeData,
					};
					output.Add(info);
				}
			}
			else
			{
				AppLogger.LogMsg(LogLevel.WARN, "Internal Error: failure to lookup Master Codes for pickup " + _coreClient.LastErrorCode +
					" - " + _coreClient.LastErrorMessage);
			}
			return output;
		}

		/// <summary>
		/// Does nothing without a connected reader. In Idle the button starts a read, in Auto POTS
		/// it stops the inventory, and during tag initialization it is disabled.
		/// </summary>
		private void btnExecute_Click(object sender, EventArgs e)
		{
			if (!ReaderIsConnected) { return; }
			switch (_runMode)
			{
				case RunModes.Idle:
					{
						StartReadTag();
						break;
					}
				case RunModes.AutoPOTS:
					{
						ReadTagAuto();
						break;
					}
				case RunModes.TagInitialization:
					{
						btnStartStopReadTag.Enabled = false;
						break;
					}
			}
		}

		/// <summary>
		/// Start/stop pressed while Auto POTS counts: the inventory stops and the station goes Idle.
		/// </summary>
		private void ReadTagAuto()
		{
			StopAutoPOTS();
		}
	}
}
