/*
 * Drives the station's tag workflows from the form: writing (initializing) a quantity of new tags,
 * reading and then killing tags one at a time or as a checked batch, and starting or stopping a
 * read for finish repair. Every Start/Finish pair is guarded by _runMode, so a start only runs
 * from Idle and a finish only runs from its own mode before returning to Idle. Work is handed to
 * _mxeControl, and results arrive in HandleWriteTagResults, HandleReadTagsForKill and
 * HandleKillTagResults, which update labels and the grid and then start the next step or finish.
 * Multi-tag kill mode is recognised throughout by btnMultiTagScanning's LightGreen back colour,
 * which SetMultiTagScanning sets. The kill code shares _currentTag, _readTags and _selectedRow
 * across these methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Linq;
using RenleTro.Utility;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.RFID.ThingMagic.C1G2;
using RenleTro.CabineTRACK.CALVENEX;


namespace CabineTRACK.CALVENEX.RGStation
{
	public partial class frmMain: Form
	{
		/// <summary>
		/// The init Start/Stop button (btnInitStart) starts or ends an initialization run; in the read,
		/// recode, kill and repair modes it only disables the button.
		/// </summary>
		private void btnInitStart_Click( object sender, EventArgs e )
		{
			// Without a connected reader the click does nothing in any mode.
			if ( !ReaderIsConnected )
			{
				return;
			}

			// The same button toggles. From Idle it starts a run. During a run it stops with
			// clearFields false, so the item number and quantity stay filled for the next run.
			switch ( _runMode )
			{
				case RunModes.Idle:
				{
					StartTagInitialization();
					break;
				}

				case RunModes.TagInitialization:
				{
					FinishTagInitialization( false );
					break;
				}

				case RunModes.ReadTags:
				case RunModes.RecodeTags:
				case RunModes.KillTags:
				case RunModes.RepairFinishTags:
				{
					btnInitStart.Enabled = false;
					break;
				}
			}
		}

		/// <summary>
		/// The write timer drives the write loop: each tick hands the generator's next tag to the
		/// writer, but only while initializing and while no write is locked in progress.
		/// </summary>
		private void tmrInitWrite_Tick( object sender, EventArgs e )
		{
			// Ticks are ignored until the reader control exists and while the form is not
			// initializing tags.
			if ( _mxeControl == null )
			{
				return;
			}

			if ( _runMode != RunModes.TagInitialization )
			{
				return;
			}

			// While _writePending is set the tick is skipped, so a new write is not started over
			// one that is still outstanding.
			if ( _writePending )
			{
				return;
			}

			// The tag comes from PeekNextTag. HandleWriteTagResults calls GetNextTag only after a
			// success or a NewTagError, so any other failed write is retried here with the tag
			// given by the next peek.
			ProcessNextTagInQueue( _tagManager.PeekNextTag() );
		}

		/// <summary>
		/// Returns true only when the trimmed text, after any leading-prefix strip, starts with
		/// seven digits and the item-base lookup succeeds; on success the lookup's description is
		/// shown in lblInitItemDescription, which is cleared on every call.
		/// </summary>
		protected bool ValidateItemNum( Control Ctrl )
		{
			String itemNo;
			RFIDItemBaseRecord rfRec;

			// Cleared first, so every false return leaves the description blank.
			lblInitItemDescription.Text = null;
			if ( !String.IsNullOrWhiteSpace( Ctrl.Text ) )
			{
				itemNo = Ctrl.Text.Trim();
				rfRec = null;
				// A leading "-" or two spaces mark a prefixed entry; that prefix is
				// dropped, so "-1234567" becomes "1234567" and the caret is moved to the end of
				// the rewritten text.
				if ( Regex.IsMatch( itemNo, "^(-| {2}|  )" ) )
				{
					itemNo = Regex.Replace( itemNo, "^(-| {2}|  )", "" );

					Ctrl.Text = itemNo;
					( (TextBox)Ctrl ).SelectionStart = Ctrl.Text.Length;
				}

				// The pattern is anchored only at the start, so "12345678" or "1234567A" pass this
				// check and the lookup decides. "123456" returns false without any lookup.
				if ( Regex.IsMatch( itemNo, @"^\d\d\d\d\d\d\d" ))
				{
					// Lookup errors are kept in _lastErrorCode and _lastErrorMessage; this method
					// only returns false.
					if ( _coreClient.LookupItemBase( itemNo, out rfRec, out _lastErrorCode, out _lastErrorMessage ))
					{
						lblInitItemDescription.Text = rfRec.Description;
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		private void InitValidator_ControlValidated( Control Ctrl, bool isGood )
		{
			// The result is recomputed from every control in _initValidator on each validation,
			// not only from the control that just changed.
			btnInitStart.Enabled = ReaderIsConnected && _initValidator.AllControlsAreValid();
		}

		private void StartTagInitialization()
		{
			// A start is ignored while any run is active.
			if ( _runMode != RunModes.Idle )
			{
				return;
			}

			Byte processCode = 0;

			// If the process code can't be found, a message is shown and the mode stays Idle.
			if ( !_coreClient.LookupProcessCodeFromItemBase( tbItemNo.Text, out processCode, out _lastErrorCode, out _lastErrorMessage ))
			{
				lblInitProcessCodeError.Text = "Process Code not Found!";
				return;
			}

			// The tag manager is filled before the quantity is parsed, so a bad quantity below
			// leaves these values set even though no run starts.
			_tagManager.ItemNumber = tbItemNo.Text;
			_tagManager.ProcessCode = processCode;
			_tagManager.PlantCode = (Byte)_logOnReply.PlantCode;
			_tagManager.StationId = (Byte)_logOnReply.StationId;

			// A blank, non-numeric or below-1 quantity returns silently with no message. "25" sets
			// _jobTarget to 25.
			if ( !Int32.TryParse( tbMaxTags.Text.Trim(), out _jobTarget ) )
			{
				return;
			}

			if ( _jobTarget < 1 )
			{
				return;
			}

			// HandleWriteTagResults counts successes up from here against _jobTarget.
			_jobCount = 0;

			// The reason is optional; with no selection _chosenReason is null.
			if ( cmbInitReason.SelectedIndex > -1 )
			{
				_chosenReason = ( (CodeInfo)cmbInitReason.SelectedItem ).Code;
			}
			else
			{
				_chosenReason = null;
			}

			// The timer drives the write loop for the whole run; FinishTagInitialization stops it.
			tmrInitWrite.Enabled = true;

			App.Configuration.LastItemNumber = tbItemNo.Text;

			// The mode must be TagInitialization for the enabled timer's ticks to write anything.
			SetRunMode( RunModes.TagInitialization );
			UpdateControls();
			_mxeControl.ClearWriteTagBuffer();
		}

		/// <summary>
		/// clearFields also clears the item, lot and quantity fields; it is true only when the quantity
		/// target has been reached.
		/// </summary>
		private void FinishTagInitialization( Boolean clearFields )
		{
			// Outside an initialization run this does nothing, so a repeated call is harmless.
			if ( _runMode != RunModes.TagInitialization )
			{
				return;
			}

			// The timer is stopped first so no further write is queued.
			tmrInitWrite.Enabled = false;

			lblInitCount.Text = null;

			SetRunMode( RunModes.Idle );

			// Only a completed target passes true, which resets tbMaxTags to its default resource
			// value.
			if ( clearFields )
			{
				tbItemNo.Text = null;
				lblInitItemDescription.Text = null;
				txSerialNumber.Text = null;
				tbMaxTags.Text = Properties.Resources.DefaultMaxTags;
			}

			tbItemNo.Focus();
		}

		private void ProcessNextTagInQueue( IAWCTag tagToWrite )
		{
			// SetBusy(true) here is matched by SetBusy(false) at the end of HandleWriteTagResults.
			SetBusy( true );

			lblInitErrorMsg.Text = Properties.Resources.StatusWriting;
			lblInitErrorMsg.ForeColor = Color.Black;

			// The tag being written is kept until a successful result clears it.
			_currentCalvenexTag = tagToWrite;
			// The write is given 5000 ms and is passed as an EPCEncoding.
			_mxeControl.StartWriteTag( 5000, (EPCEncoding)tagToWrite );
		}

		private void HandleWriteTagResults( WriteTagRecord Tag )
		{
			// A success records a Genesis observation for the new tag, counts it toward the target
			// and advances the generator.
			if ( Tag.IsSuccess )
			{
				UpdateTagObs
				(
					(IAWCTag)Tag.NewTag,
					TagObservation.ObservationType.Genesis
				);

				_jobCount++;

				_tagManager.GetNextTag();

				lblInitErrorMsg.Text = Properties.Resources.StatusWriteSuccess;
				lblInitErrorMsg.ForeColor = Color.Black;

				lblInitEPC.Text = Tag.NewTag.GetTagUriString();

				_currentCalvenexTag = null;
				
				UpdateControls();
			}
			else
			{
				// NewTagError advances to the next tag. MultiTagError and any other code leave the
				// queue where it is. Every failure shows the error in red.
				switch (Tag.ErrorCode)
				{
				   case WriteTagRecord.TagError.NewTagError:
				   {
						_tagManager.GetNextTag();
						UpdateControls();
						break;
				   }

				   case WriteTagRecord.TagError.MultiTagError:
				   {
				      break;
				   }
				}

				lblInitErrorMsg.Text = Properties.Resources.StatusWriteError + Tag.LastError;
				lblInitErrorMsg.ForeColor = Color.Red;
			}

			SetBusy( false );

			// Only successes raise _jobCount. With a target of 3, the third successful write makes
			// the count 3 and ends the run with the fields cleared.
			if ( _jobCount >= _jobTarget && ((_jobTarget > 0) & (_jobCount > 0)) )
			{
				FinishTagInitialization( true );
			}
		}

		private void KillValidator_ControlValidated( Control Ctrl, bool isGood )
		{
			// If the kill inputs become invalid while multi mode is on, multi mode is switched off
			// and the grid is cleared.
			btnKillStart.Enabled = _killValidator.AllControlsAreValid();
			
			if ( !btnKillStart.Enabled && btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				SetMultiTagScanning( false, true );
			}
		}

		private void eventGrid_DataError
		(
			object sender,
			DataGridViewDataErrorEventArgs e
		)
		{
			// Grid data errors are dropped instead of being thrown.
			e.ThrowException = false;
		}

		private void btnStartReadTags_Click( object sender, EventArgs e )
		{
			// Select-all is unchecked on every click, even when no reader is connected.
			chkSelectAll.Checked = false;

			if ( !ReaderIsConnected )
			{
				return;
			}

			// The button toggles a read: Idle starts it, ReadTagForKill stops it, and other modes
			// are ignored.
			switch ( _runMode )
			{
				case RunModes.Idle:
				{
					StartReadTagForKill();
					break;
				}

				case RunModes.ReadTagForKill:
				{
					FinishReadTagForKill();
					break;
				}

				default:
				{
					return;
				}
			}
		}

		private void btnKillStart_Click( object sender, EventArgs e )
		{
			if ( !ReaderIsConnected )
			{
				return;
			}

			// In multi mode a kill needs at least one grid row and at least one checked row before
			// confirmation.
			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				if ( eventGrid.Rows.Count == 0 )
				{
					RenleTro.Windows.Forms.BigMessageBox.Show
					(
						"STR_4934",
						"STR_5018",
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1,
						default( MessageBoxOptions )
					);
					return;
				}

				Boolean noneSelected = true;

				foreach ( DataGridViewRow row in eventGrid.Rows )
				{
					// Column 0 holds the row's check box.
					if ( (Boolean)row.Cells[0].Value )
					{
						noneSelected = false;
						break;
					}
				}

				if ( noneSelected )
				{
					RenleTro.Windows.Forms.BigMessageBox.Show
					(
						"STR_5038",
						"STR_5018",
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1,
						default( MessageBoxOptions )
					);
					return;
				}

				// Any answer other than OK cancels the kill.
				if ( RenleTro.Windows.Forms.BigMessageBox.Show
					(
						"STR_5118",
						"STR_5018",
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1,
						default( MessageBoxOptions )
					) != DialogResult.OK )
				{
					return;
				}
			}
			else if ( RenleTro.Windows.Forms.BigMessageBox.Show
				(
					"STR_5118",
					"STR_5018",
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1,
					default( MessageBoxOptions )
				) != DialogResult.OK )
			{
				return;
			}

			StartKillTags();
		}

		/// <summary>
		/// In multi-tag mode the read enables batch collection into _readTags; in single mode it
		/// only captures the owner from the recode owner box. Either way a 1000 ms read is started.
		/// </summary>
		private void StartReadTagForKill()
		{
			// The grid is emptied at every read start in both modes.
			if ( eventGrid.Rows.Count > 0 )
			{
				eventGrid.Rows.Clear();
				eventGrid.Update();
				eventGrid.Refresh();
			}

			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				if ( _runMode != RunModes.Idle )
				{
					return;
				}

				btnStartReadTags.Enabled = false;
				lblKillResult.Text = null;
				lblKillTag.Text = null;
				// The batch list is emptied so only tags from this read can be killed.
				_readTags.Clear();
			}
			else
			{
				if ( _runMode != RunModes.Idle )
				{
					return;
				}

				lblKillTag.Text = null;

				// In single mode the reason comes from the combo box; with no selection it is
				// null.
				if ( cmbKillReason.SelectedIndex > -1 )
				{
					_chosenReason = ( (CodeInfo)cmbKillReason.SelectedItem ).Code;
				}
				else
				{
					_chosenReason = null;
				}
			}

			SetRunMode( RunModes.ReadTagForKill );

			// The read is given 1000 ms; its tags arrive in HandleReadTagsForKill.
			_mxeControl.ReadTag( 1000 );
		}

		private void FinishReadTagForKill()
		{
			// In multi mode the read button is re-enabled even when the mode check below returns
			// early.
			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				btnStartReadTags.Enabled = true;
			}

			if ( _runMode != RunModes.ReadTagForKill )
			{
				return;
			}

			SetRunMode( RunModes.Idle );
		}

		/// <summary>
		/// In multi-tag mode each call kills the first checked grid row matching a scanned tag,
		/// matched by tag string or, when the EPC is not an IAWCTag, by raw EPC hex; the owner is
		/// taken from that row's reason cell. HandleKillTagResults calls back here until
		/// _readTags is empty.
		/// </summary>
		private void StartKillTags()
		{
			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				btnStartReadTags.Enabled = false;
				// Reset so a row from an earlier kill can't be reused.
				_chosenReason = null;
				_selectedRow = null;

				Boolean found = false;

				// Rows are searched in grid order against every read tag. The first checked row
				// whose column 1 text equals a tag's text wins. With rows A (unchecked) and B
				// (checked) and both tags read, B is chosen.
				foreach ( DataGridViewRow row in eventGrid.Rows )
				{
					foreach ( RFIDTag tag in _readTags )
					{
						IAWCTag calvenexTag = null;

						try
						{
							calvenexTag = tag.EPCData as IAWCTag;
						}
						catch ( Exception )
						{
						}

						if ( calvenexTag != null )
						{
							if ( calvenexTag.ToString() == row.Cells[1].Value.ToString() && (Boolean)row.Cells[0].Value )
							{
								_currentTag = tag;
								_selectedRow = row;
								// Column 2's displayed text becomes the reason for this kill.
								_chosenReason = row.Cells[2].FormattedValue.ToString();
								found = true;
							}
						}
						else if ( tag.FullEPCHexString == row.Cells[1].Value.ToString() && (Boolean)row.Cells[0].Value )
						{
							_currentTag = tag;
							_selectedRow = row;
							_chosenReason = row.Cells[2].FormattedValue.ToString();
							found = true;
						}

						if ( found )
						{
							break;
						}
					}

					if ( found )
					{
						break;
					}
				}

				// A matched row starts a 1000 ms kill. With no checked match, the batch ends
				// without a kill.
				if ( _selectedRow != null )
				{
					SetRunMode( RunModes.KillTags );
					UpdateControls();
					_mxeControl.StartKillTag( 1000, _currentTag );
					return;
				}

				FinishKillTags( false );
				return;
			}

			// Single mode kills the _currentTag left by the last read.
			if ( _runMode != RunModes.Idle )
			{
				return;
			}

			SetRunMode( RunModes.KillTags );
			UpdateControls();
			_mxeControl.StartKillTag( 1000, _currentTag );
		}

		private void FinishKillTags( Boolean clearFields )
		{
			// In multi mode the result label counts rows whose status holds one marker against all
			// rows. Multi mode is switched off, without clearing the grid, unless some row still
			// holds the other marker.
			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				btnStartReadTags.Enabled = true;

				Int32 killedCount = 0;

				foreach ( DataGridViewRow row in eventGrid.Rows )
				{
					if ( row.Cells[3].Value.ToString().Contains( "STR_4720" ) )
					{
						killedCount++;
					}
				}

				lblKillResult.Text = killedCount.ToString() + "STR_5288" + eventGrid.Rows.Count.ToString() + "STR_5300";

				Boolean pending = false;

				foreach ( DataGridViewRow row in eventGrid.Rows )
				{
					if ( row.Cells[3].Value.ToString().Contains( "STR_5344" ) )
					{
						pending = true;
					}
				}

				if ( !pending )
				{
					SetMultiTagScanning( false, false );
				}
			}

			// The read button is re-enabled above even when no kill run is active.
			if ( _runMode != RunModes.KillTags )
			{
				return;
			}

			SetRunMode( RunModes.Idle );

			btnKillStart.Focus();
		}

		/// <summary>
		/// In multi-tag mode every read tag is appended to the grid and _readTags; single mode
		/// accepts exactly one tag and rejects zero or several with a message.
		/// </summary>
		private void HandleReadTagsForKill( List<RFIDTag> tags )
		{
			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				// With no tags only a message is set, and the reason fill and FinishReadTagForKill
				// below still run.
				if ( tags.Count == 0 )
				{
					lblKillTag.Text = "STR_5360";
				}
				else
				{
					// The reason column is loaded only while it has no data source.
					if ( colReason.DataSource == null )
					{
						LoadReasonCodes( cmbKillReason, "STR_5406" );
					}

					foreach ( RFIDTag tag in tags )
					{
						_currentTag = tag;
						// Every tag goes into _readTags, but only tags with EPC data also get an
						// unchecked grid row with an empty reason. Tags without one can never be
						// matched in StartKillTags.
						_readTags.Add( tag );

						if ( _currentTag.EPCData != null )
						{
							IAWCTag calvenexTag = null;

							try
							{
								calvenexTag = tag.EPCData as IAWCTag;
							}
							catch ( Exception )
							{
							}

							if ( calvenexTag != null )
							{
								lblKillTag.Text = "STR_5418" + calvenexTag.ToString();
								eventGrid.Rows.Add( false, calvenexTag.ToString(), "", "STR_5444" );
							}
							else
							{
								lblKillTag.Text = "STR_5418" + tag.FullEPCHexString;
								eventGrid.Rows.Add( false, tag.FullEPCHexString, "", "STR_5444" );
							}
						}
						else
						{
							lblKillTag.Text = "STR_5462" + tag.FullEPCHexString;
						}
					}
				}

				// When a reason is required, every row is prefilled with the first reason code.
				if ( App.Configuration.RecodeReasonRequired && _reasonCodes.Count > 0 )
				{
					IList<String> keys = _reasonCodes.Keys;

					foreach ( DataGridViewRow row in eventGrid.Rows )
					{
						// The cell takes the same text the reason column lists (see LoadReasonCodes).
						row.Cells[2].Value = _reasonCodes[keys[0]].Code + HiddenStrings.StringTable.GetString(9184) + _reasonCodes[keys[0]].CodeDescription;
					}
				}
			}
			else if ( tags.Count > 1 )
			{
				lblKillTag.Text = "STR_5500";
			}
			else if ( tags.Count == 0 )
			{
				lblKillTag.Text = "STR_5360";
			}
			else
			{
				_currentTag = tags[0];

				// For an EPC that isn't an IAWCTag, _currentCalvenexTag keeps its earlier value.
				IAWCTag calvenexTag = _currentTag.EPCData as IAWCTag;

				if ( calvenexTag != null )
				{
					_currentCalvenexTag = calvenexTag;
					lblKillTag.Text = calvenexTag.ToString();
				}
				else
				{
					lblKillTag.Text = "STR_5462" + tags[0].FullEPCHexString;
				}
			}

			// Every branch ends the read mode here.
			FinishReadTagForKill();
		}

		private void HandleKillTagResults( EPCEncoding tag, Boolean isSuccess, String lastError )
		{
			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				if ( isSuccess )
				{
					IAWCTag calvenexTag = tag as IAWCTag;

					if ( calvenexTag != null )
					{
						UpdateTagObs( calvenexTag, TagObservation.ObservationType.Killed );
					}

					lblKillResult.Text = "STR_5552";
					_selectedRow.Cells[3].Value = "STR_5552";
					lblKillResult.ForeColor = Color.Black;
					lblKilledEpc.Text = tag.GetTagUriString();
				}
				else if ( tag is IAWCTag )
				{
					lblKillResult.Text = "STR_5552";
					_selectedRow.Cells[3].Value = "STR_5552";
					lblKillResult.ForeColor = Color.Black;
					lblKilledEpc.Text = tag.GetTagUriString();
				}
				else if ( lastError == "STR_5588" )
				{
					lblKillResult.Text = "STR_5552";
					_selectedRow.Cells[3].Value = "STR_5552";
					lblKillResult.ForeColor = Color.Black;

					if ( tag != null )
					{
						lblKilledEpc.Text = tag.GetTagUriString();
					}
				}
				else
				{
					lblKillResult.Text = "STR_5638" + lastError;
					lblKillResult.ForeColor = Color.Red;
					_selectedRow.Cells[3].Value = "STR_5660";
				}

				// The handled tag is removed, and StartKillTags is called again for the next
				// checked match until the list is empty.
				_readTags.Remove( _currentTag );
				_currentCalvenexTag = null;
				_currentTag = null;

				if ( _readTags.Count > 0 )
				{
					StartKillTags();
					return;
				}

				FinishKillTags( false );
				return;
			}

			IAWCTag killedTag = tag as IAWCTag;

			if ( isSuccess )
			{
				// In single mode a kill success also raises _jobCount.
				UpdateTagObs( killedTag, TagObservation.ObservationType.Killed );

				_jobCount++;

				lblKillResult.Text = "STR_5552";
				lblKillResult.ForeColor = Color.Black;
				lblKilledEpc.Text = tag.GetTagUriString();

				_currentCalvenexTag = null;
				_currentTag = null;
			}
			else
			{
				lblKillResult.Text = Properties.Resources.StatusWriteError + lastError;
				lblKillResult.ForeColor = Color.Red;
			}

			FinishKillTags( false );
		}

		private void btnMultiTagScanning_Click( object sender, EventArgs e )
		{
			// Turning multi mode on needs a password; turning it off doesn't.
			if ( !App.Configuration.MultiTagScanning )
			{
				using ( var passwordForm = new frmEnterPassword() )
				{
					if ( passwordForm.ShowDialog() == DialogResult.OK )
					{
						// The entered password's SHA-256 result from EncryptStringSHA256 is
						// compared with the stored InstalledResourceCode4 value.
						if ( Security.EncryptStringSHA256( passwordForm.Password ) == App.Configuration.InstalledResourceCode4 )
						{
							SetMultiTagScanning( true, true );
						}
						else
						{
							MessageBox.Show
							(
								Properties.Resources.msgNotAuthorized,
								Properties.Resources.hdrInformation,
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
							);
						}
					}
					else
					{
						// Cancelling the dialog leaves the mode unchanged.
						return;
					}
				}
			}
			else
			{
				SetMultiTagScanning( false, true );
			}
		}

		private void SetMultiTagScanning( Boolean multiTagSelected, Boolean ClearList )
		{
			// The reason codes are reloaded on every switch in either direction.
			LoadReasonCodes( cmbKillReason, "STR_5406" );

			if ( multiTagSelected )
			{
				// The reason is cleared before the button turns green: the kill validator's handler
				// would otherwise see a blank reason in multi mode and switch it off again.
				cmbKillReason.SelectedItem = null;
				App.Configuration.MultiTagScanning = true;
				btnMultiTagScanning.BackColor = Color.LightGreen;
				btnMultiTagScanning.Text = Properties.Resources.CurrentModeMulti;
				chkAutoFill.Enabled = true;
				chkAutoFill.Checked = false;
				chkSelectAll.Enabled = true;
				chkSelectAll.Checked = false;
				eventGrid.Enabled = true;
				cmbKillReason.Enabled = false;
				btnKillStart.Enabled = true;
			}
			else
			{
				App.Configuration.MultiTagScanning = false;
				btnMultiTagScanning.BackColor = Color.LightSalmon;
				btnMultiTagScanning.Text = Properties.Resources.CurrentModeSingle;
				chkAutoFill.Enabled = false;
				chkAutoFill.Checked = false;
				chkSelectAll.Enabled = false;
				chkSelectAll.Checked = false;
				eventGrid.Enabled = false;
				cmbKillReason.Enabled = true;

				if ( App.Configuration.RecodeReasonRequired )
				{
					btnKillStart.Enabled = false;
				}
			}

			// Every switch clears the current tag and the batch list. The grid rows are cleared
			// only when ClearList is true.
			tagEventPanel.Enabled = false;
			_currentTag =  null;
			_readTags.Clear();

			if ( ClearList )
			{
				eventGrid.Rows.Clear();
				eventGrid.Update();
				eventGrid.Refresh();
			}
		}

		private void chkSelectAll_CheckedChanged( object sender, EventArgs e )
		{
			foreach ( DataGridViewRow row in eventGrid.Rows )
			{
				row.Cells[0].Value = chkSelectAll.Checked;
			}
		}

		private void eventGrid_CurrentCellDirtyStateChanged( object sender, EventArgs e )
		{
			if ( eventGrid.IsCurrentCellDirty )
			{
				// Committing at once makes a check box or reason change raise CellValueChanged
				// immediately, not only when the cell is left.
				eventGrid.CommitEdit( DataGridViewDataErrorContexts.Commit );
			}
		}

		private void eventGrid_CellValueChanged
		(
			object sender,
			DataGridViewCellEventArgs e
		)
		{
			// With auto-fill on, a reason picked in any row is copied to every row.
			if ( e.ColumnIndex == colReason.Index )
			{
				if ( !chkAutoFill.Checked ) return;
				string selectedValue = eventGrid.CurrentCell.Value.ToString();
				foreach ( DataGridViewRow row in eventGrid.Rows )
				{
					row.Cells[2].Value = selectedValue;
				}
			}
		}

		private void chkAutoFill_CheckedChanged( object sender, EventArgs e )
		{
			if ( chkAutoFill.Checked && eventGrid.Rows.Count > 0 )
			{
				// Turning auto-fill on spreads the first row's reason to all rows; a row without a
				// reason spreads an empty one.
				string selectedValue = Convert.ToString( eventGrid.Rows[0].Cells[2].Value );
				foreach( DataGridViewRow row in eventGrid.Rows )
				{
					row.Cells[2].Value = selectedValue;
				}
			}
		}

		private void RepairFinishValidator_ControlValidated( Control Ctrl, bool isGood )
		{
			// Only the validator's overall result is used.
			btnReadRepairFinish.Enabled = _repairFinishValidator.AllControlsAreValid();
		}

		private void btnReadRepairFinish_Click( object sender, EventArgs e )
		{
			if ( !ReaderIsConnected )
			{
				return;
			}

			// From Idle a repair read starts; during that read the click stops it.
			switch ( _runMode )
			{
				case RunModes.Idle:
				{
					StartReadTagForRepairFinish();
					break;
				}

				case RunModes.ReadTagForRepairFinish:
				{
					FinishReadTagForRepairFinish();
					break;
				}

				default:
				{
					return;
				}
			}

		}

		private void StartReadTagForRepairFinish()
		{
			if ( _runMode != RunModes.Idle )
			{
				return;
			}

			// Results from any earlier repair read are cleared before the new read.
			btnAdoptFinishTag.Enabled = false;
			_finishTagRepair = null;
			txtFinishAdoptionExistingEPC.Text = null;
			txtFinishAdoptionExistingEPC.BackColor = Control.DefaultBackColor;
			txtFinishRepairMsg.Text = null;
			txtFinishRepairMsg.BackColor = Control.DefaultBackColor;
			lvwPreFinishAuditTrail.Items.Clear();

			if ( cmbRepairFinishReason.SelectedIndex > -1 )
			{
				_chosenReason = ((CodeInfo)cmbRepairFinishReason.SelectedItem).Code;
			}
			else
			{
				_chosenReason = null;
			}

			SetRunMode( RunModes.ReadTagForRepairFinish );

			// The repair read is given 1500 ms.
			_mxeControl.ReadTag( 1500 );
		}

		private void FinishReadTagForRepairFinish()
		{
			if ( _runMode != RunModes.ReadTagForRepairFinish )
			{
				return;
			}

			SetRunMode( RunModes.Idle );

			// The mode goes Idle before the reader is told to stop.
			_mxeControl.StopReadTag();
		}
	}
}
