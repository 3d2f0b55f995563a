using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Linq;
using Westwind.Utilities;
using RenleTro.Utility;
using RenleTro.FTDI;
using RenleTro.RFID.EPCglobal;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.RFID.EPCglobal.TDS.v1_9;
using RenleTro.RFID.EPCglobal.TDS.v1_9.Schemes;
using RenleTro.RFID.ThingMagic;
using RenleTro.RFID.ThingMagic.C1G2;
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.CabineTRACK.CALVENEX.Comm;
using RenleTro.CabineTRACK.CALVENEX.Printing;
using RenleTro.CabineTRACK.CALVENEX.TagObservation;
using DevExpress.XtraReports.UI;


namespace CabineTRACK.CALVENEX.RGStation
{
	public partial class frmMain: Form
	{
		/// <summary>
		/// The status label's text change is the trigger that starts or ends an initialization run;
		/// in the read, recode, kill and repair modes it only disables the save button.
		/// </summary>
		private void lblStatus_TextChanged( object sender, EventArgs e )
		{
			if ( !IsHandleValid() )
			{
				return;
			}

			switch ( _Mode )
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
					pbSaveTest.Enabled = false;
					break;
				}
			}
		}

		/// <summary>
		/// The purge timer drives the write loop: each tick hands the generator's next tag to the
		/// writer, but only while initializing and while no write is locked in progress.
		/// </summary>
		private void PurgeTimer_Tick( object sender, EventArgs e )
		{
			if ( _TagWriter == null )
			{
				return;
			}

			if ( _Mode != RunModes.TagInitialization )
			{
				return;
			}

			if ( _TagToWriteLocked )
			{
				return;
			}

			// PeekNextTag does not advance the generator, so a failed write retries the same tag;
			// only HandleWriteTagResults advances it.
			ProcessNextTagInQueue( _TagGenerator.PeekNextTag() );
		}

		/// <summary>
		/// Returns true only when the trimmed text, after any leading-prefix strip, starts with
		/// seven digits and the item-base lookup succeeds; on success the lookup's description is
		/// shown in errLabel, which is cleared on every call.
		/// </summary>
		protected bool ValidateItemNum( Control Ctrl )
		{
			String itemNo;
			RFIDItemBaseRecord rfRec;

			errLabel.Text = null;
			if ( !String.IsNullOrWhiteSpace( Ctrl.Text ) )
			{
				itemNo = Ctrl.Text.Trim();
				rfRec = null;
				// A leading "-" or two spaces mark a prefixed entry; two characters are always
				// dropped, so "-1234567" becomes "1234567" and the caret is moved to the end of
				// the rewritten text.
				if ( Regex.IsMatch( itemNo, "^(-| {2}|  )" ) )
				{
					itemNo = itemNo.Substring( 2 );

					Ctrl.Text = itemNo;
					( (TextBox)Ctrl ).SelectionStart = Ctrl.Text.Length;
				}

				// The pattern is anchored only at the start, so "1234567X" also passes and is
				// looked up as entered.
				if ( Regex.IsMatch( itemNo, @"^\d\d\d\d\d\d\d" ))
				{
					if ( DataAccess.LookupItemBase( itemNo, out rfRec, gData.UseCloudService, gData.CloudServer ))
					{
						errLabel.Text = rfRec.Description;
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

		private void ControlValidator_Changed( Control Ctrl, bool isGood )
		{
			pbSaveTest.Enabled = IsHandleValid() && ctrlValidator.AllControlsAreValid();
		}

		/// <summary>
		/// Does nothing unless idle. Bails out before changing mode if the process code is missing
		/// or the max-tag count is not a positive integer, so a bad entry leaves the station idle.
		/// </summary>
		private void StartTagInitialization()
		{
			if ( _Mode != RunModes.Idle )
			{
				return;
			}

			Byte processCode = 0;

			if ( !DataAccess.LookupProcessCodeFromItemBase( tbItemNo.Text, out processCode, gData.UseCloudService, gData.CloudServer ))
			{
				ntyText.Text = "Process Code not Found!";
				return;
			}

			_TagGenerator.ItemNumber = tbItemNo.Text;
			_TagGenerator.ProcessCode = processCode;
			_TagGenerator.PlantCode = (Byte)_Station.PlantCode;
			_TagGenerator.StationId = (Byte)_Station.StationId;

			_LotCode = txSerialNumber.Text;

			if ( !Int32.TryParse( tbMaxTags.Text.Trim(), out _MaxTags ) )
			{
				return;
			}

			if ( _MaxTags < 1 )
			{
				return;
			}

			_TotalWritten = 0;

			if ( ctbOwner.SelectedIndex > -1 )
			{
				_Owner = ( (CodeInfo)ctbOwner.SelectedItem ).Code;
			}
			else
			{
				_Owner = null;
			}

			// The timer is left disabled for the run and re-enabled by FinishTagInitialization.
			tmrPurge.Enabled = false;

			App.Configuration.LastItemNumber = tbItemNo.Text;

			UpdateRunMode( RunModes.TagInitialization );
			UpdateGui();
			// The writer's buffer is cleared after the mode switch so no tag left from an earlier
			// run is written under the new item number.
			_TagWriter.ClearWriteTagBuffer();
		}

		/// <summary>
		/// myReset also clears the item, lot and quantity fields; it is true only when the quantity
		/// target has been reached.
		/// </summary>
		private void FinishTagInitialization( Boolean myReset )
		{
			if ( _Mode != RunModes.TagInitialization )
			{
				return;
			}

			tmrPurge.Enabled = true;

			lblResults.Text = null;

			UpdateRunMode( RunModes.Idle );

			if ( myReset )
			{
				tbItemNo.Text = null;
				errLabel.Text = null;
				txSerialNumber.Text = null;
				tbMaxTags.Text = Properties.Resources.DefaultMaxTags;
			}

			tbItemNo.Focus();
		}

		/// <summary>
		/// The 5000 passed to StartWriteTag is a timeout; the result arrives later in
		/// HandleWriteTagResults.
		/// </summary>
		private void ProcessNextTagInQueue( IAWCTag tagToWrite )
		{
			ToggleStatus( true );

			lblThreadError.Text = Properties.Resources.StatusWriting;
			lblThreadError.ForeColor = Color.Black;

			_TagToWrite = tagToWrite;
			_TagWriter.StartWriteTag( 5000, (EPCEncoding)tagToWrite );
		}

		private void HandleWriteTagResults( WriteTagRecord Tag )
		{
			if ( Tag.IsSuccess )
			{
				RecordTagEvent
				(
					(IAWCTag)Tag.NewTag,
					ObservationType.Genesis
				);

				_TotalWritten++;

				// The generator advances only after a Genesis event is recorded, so each
				// successful write consumes exactly one tag number.
				_TagGenerator.GetNextTag();

				lblThreadError.Text = Properties.Resources.StatusWriteSuccess;
				lblThreadError.ForeColor = Color.Black;

				txEPC.Text = Tag.NewTag.GetTagUriString();

				_TagToWrite = null;
				
				UpdateGui();
			}
			else
			{
				switch (Tag.ErrorCode)
				{
				   // A NewTagError also advances the generator so the failed number is skipped; a
				   // MultiTagError keeps it so the same tag is tried again.
				   case WriteTagRecord.TagError.NewTagError:
				   {
						_TagGenerator.GetNextTag();
						UpdateGui();
						break;
				   }

				   case WriteTagRecord.TagError.MultiTagError:
				   {
				      break;
				   }
				}

				lblThreadError.Text = Properties.Resources.StatusWriteError + Tag.LastError;
				lblThreadError.ForeColor = Color.Red;
			}

			ToggleStatus( false );

			// With a MaxTags of 3 the run ends on the third success; failures never count toward
			// the total.
			if ( _TotalWritten >= _MaxTags && ((_MaxTags > 0) & (_TotalWritten > 0)) )
			{
				FinishTagInitialization( true );
			}
		}

		private void ctbOwner_SelectedIndexChanged( Control Ctrl, bool isGood )
		{
			btnRecodeTags.Enabled = rctrlValidator.AllControlsAreValid();
			
			if ( !btnRecodeTags.Enabled && btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				ScannerToggleSingleTag( false, true );
			}
		}

		private void eventGrid_DataError
		(
			object sender,
			DataGridViewDataErrorEventArgs e
		)
		{
			e.ThrowException = false;
		}

		private void btnStartReadTags_Click( object sender, EventArgs e )
		{
			chkSelectAll.Checked = false;

			if ( !IsHandleValid() )
			{
				return;
			}

			switch ( _Mode )
			{
				case RunModes.Idle:
				{
					StartReadTags();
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

		private void btnRecodeTags_Click( object sender, EventArgs e )
		{
			if ( !IsHandleValid() )
			{
				return;
			}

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
					// Column 0 holds the selection checkbox; a non-Boolean value here would throw
					// on the cast.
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
		/// In multi-tag mode the read enables batch collection into _ScannedTags; in single mode it
		/// only captures the owner from the recode owner box. Either way a 1000 ms read is started.
		/// </summary>
		private void StartReadTags()
		{
			if ( eventGrid.Rows.Count > 0 )
			{
				eventGrid.Rows.Clear();
				eventGrid.Update();
				eventGrid.Refresh();
			}

			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				if ( _Mode != RunModes.Idle )
				{
					return;
				}

				btnStartReadTags.Enabled = false;
				lblKillResult.Text = null;
				txKillTag.Text = null;
				_ScannedTags.Clear();
			}
			else
			{
				if ( _Mode != RunModes.Idle )
				{
					return;
				}

				txKillTag.Text = null;

				if ( ctbRecodeOwner.SelectedIndex > -1 )
				{
					_Owner = ( (CodeInfo)ctbRecodeOwner.SelectedItem ).Code;
				}
				else
				{
					_Owner = null;
				}
			}

			UpdateRunMode( RunModes.ReadTagForKill );

			_TagWriter.ReadTag( 1000 );
		}

		private void FinishReadTagForKill()
		{
			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				btnStartReadTags.Enabled = true;
			}

			if ( _Mode != RunModes.ReadTagForKill )
			{
				return;
			}

			UpdateRunMode( RunModes.Idle );
		}

		/// <summary>
		/// In multi-tag mode each call kills the first checked grid row matching a scanned tag,
		/// matched by tag string or, when the EPC is not an IAWCTag, by raw EPC hex; the owner is
		/// taken from that row's reason cell. HandleKillTagResults calls back here until
		/// _ScannedTags is empty.
		/// </summary>
		private void StartKillTags()
		{
			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				btnStartReadTags.Enabled = false;
				_Owner = null;
				_KillRow = null;

				Boolean found = false;

				foreach ( DataGridViewRow row in eventGrid.Rows )
				{
					foreach ( RFIDTag tag in _ScannedTags )
					{
						IAWCTag calvenexTag = null;

						try
						{
							// The cast can fail on some EPC data, so any exception falls back to
							// matching by the EPC hex string.
							calvenexTag = tag.EPCData as IAWCTag;
						}
						catch ( Exception )
						{
						}

						if ( calvenexTag != null )
						{
							if ( calvenexTag.ToString() == row.Cells[1].Value.ToString() && (Boolean)row.Cells[0].Value )
							{
								SingleTag = tag;
								_KillRow = row;
								_Owner = row.Cells[2].FormattedValue.ToString();
								found = true;
							}
						}
						else if ( tag.FullEPCHexString == row.Cells[1].Value.ToString() && (Boolean)row.Cells[0].Value )
						{
							SingleTag = tag;
							_KillRow = row;
							_Owner = row.Cells[2].FormattedValue.ToString();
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

				// When no checked row matches a remaining scanned tag, the batch ends here instead
				// of waiting on a kill result.
				if ( _KillRow != null )
				{
					UpdateRunMode( RunModes.KillTags );
					UpdateGui();
					_TagWriter.StartKillTag( 1000, SingleTag );
					return;
				}

				FinishKillTags( false );
				return;
			}

			if ( _Mode != RunModes.Idle )
			{
				return;
			}

			UpdateRunMode( RunModes.KillTags );
			UpdateGui();
			_TagWriter.StartKillTag( 1000, SingleTag );
		}

		/// <summary>
		/// Tallies rows whose status cell contains the killed marker against the total row count;
		/// multi-tag mode is switched off only when no row is still pending.
		/// </summary>
		private void FinishKillTags( Boolean myReset )
		{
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
					ScannerToggleSingleTag( false, false );
				}
			}

			if ( _Mode != RunModes.KillTags )
			{
				return;
			}

			UpdateRunMode( RunModes.Idle );

			btnRecodeTags.Focus();
		}

		/// <summary>
		/// In multi-tag mode every read tag is appended to the grid and _ScannedTags; single mode
		/// accepts exactly one tag and rejects zero or several with a message.
		/// </summary>
		private void HandleReadTagsForKill( List<RFIDTag> tags )
		{
			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				if ( tags.Count == 0 )
				{
					txKillTag.Text = "STR_5360";
				}
				else
				{
					if ( colReason.DataSource == null )
					{
						LoadCodes( ctbRecodeOwner, "STR_5406" );
					}

					foreach ( RFIDTag tag in tags )
					{
						SingleTag = tag;
						_ScannedTags.Add( tag );

						if ( SingleTag.EPCData != null )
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
								txKillTag.Text = "STR_5418" + calvenexTag.ToString();
								eventGrid.Rows.Add( false, calvenexTag.ToString(), "", "STR_5444" );
							}
							else
							{
								txKillTag.Text = "STR_5418" + tag.FullEPCHexString;
								eventGrid.Rows.Add( false, tag.FullEPCHexString, "", "STR_5444" );
							}
						}
						else
						{
							txKillTag.Text = "STR_5462" + tag.FullEPCHexString;
						}
					}
				}

				// When a reason is required, every row is prefilled with the first recode reason;
				// rows with no reason would otherwise stop the batch validator.
				if ( App.Configuration.RecodeReasonRequired && _RecodeReasons.Count > 0 )
				{
					IList<String> keys = _RecodeReasons.Keys;

					foreach ( DataGridViewRow row in eventGrid.Rows )
					{
						row.Cells[2].Value = _RecodeReasons[keys[0]];
					}
				}
			}
			else if ( tags.Count > 1 )
			{
				txKillTag.Text = "STR_5500";
			}
			else if ( tags.Count == 0 )
			{
				txKillTag.Text = "STR_5360";
			}
			else
			{
				SingleTag = tags[0];

				IAWCTag calvenexTag = SingleTag.EPCData as IAWCTag;

				if ( calvenexTag != null )
				{
					_TagToWrite = calvenexTag;
					txKillTag.Text = calvenexTag.ToString();
				}
				else
				{
					txKillTag.Text = "STR_5462" + tags[0].FullEPCHexString;
				}
			}

			FinishReadTagForKill();
		}

		/// <summary>
		/// In multi-tag mode a failure still marks the row killed when the tag is an IAWCTag or the
		/// error matches the given text; only then is no Killed event recorded.
		/// </summary>
		private void HandleKillTagResults( EPCEncoding tag, Boolean isSuccess, String lastError )
		{
			if ( btnMultiTagScanning.BackColor == Color.LightGreen )
			{
				if ( isSuccess )
				{
					IAWCTag calvenexTag = tag as IAWCTag;

					if ( calvenexTag != null )
					{
						RecordTagEvent( calvenexTag, ObservationType.Killed );
					}

					lblKillResult.Text = "STR_5552";
					_KillRow.Cells[3].Value = "STR_5552";
					lblKillResult.ForeColor = Color.Black;
					txKilledEpc.Text = tag.GetTagUriString();
				}
				else if ( tag is IAWCTag )
				{
					lblKillResult.Text = "STR_5552";
					_KillRow.Cells[3].Value = "STR_5552";
					lblKillResult.ForeColor = Color.Black;
					txKilledEpc.Text = tag.GetTagUriString();
				}
				else if ( lastError == "STR_5588" )
				{
					lblKillResult.Text = "STR_5552";
					_KillRow.Cells[3].Value = "STR_5552";
					lblKillResult.ForeColor = Color.Black;

					if ( tag != null )
					{
						txKilledEpc.Text = tag.GetTagUriString();
					}
				}
				else
				{
					lblKillResult.Text = "STR_5638" + lastError;
					lblKillResult.ForeColor = Color.Red;
					_KillRow.Cells[3].Value = "STR_5660";
				}

				// The processed tag is removed before recursing so StartKillTags moves on to the
				// next scanned tag.
				_ScannedTags.Remove( SingleTag );
				_TagToWrite = null;
				SingleTag = null;

				if ( _ScannedTags.Count > 0 )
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
				RecordTagEvent( killedTag, ObservationType.Killed );

				_TotalWritten++;

				lblKillResult.Text = "STR_5552";
				lblKillResult.ForeColor = Color.Black;
				txKilledEpc.Text = tag.GetTagUriString();

				_TagToWrite = null;
				SingleTag = null;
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
			if ( !App.Configuration.MultiTagScanning )
			{
				using ( var frmLocker = new frmEnterPassword() )
				{
					if ( frmLocker.ShowDialog() == DialogResult.OK )
					{
						// Multi-tag mode is unlocked only when the SHA-256 of the entered password
						// matches the stored code; cancelling the dialog leaves the mode
						// unchanged.
						if ( Security.EncryptStringSHA256( frmLocker.Password ) == App.Configuration.InstalledResourceCode4 )
						{
							ScannerToggleSingleTag( true, true );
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
						return;
					}
				}
			}
			else
			{
				ScannerToggleSingleTag( false, true );
			}
		}

		/// <summary>
		/// Reloads the recode owner codes and resets all batch state; ClearList also empties the
		/// grid.
		/// </summary>
		private void ScannerToggleSingleTag( Boolean multiTagSelected, Boolean ClearList )
		{
			LoadCodes( ctbRecodeOwner, "STR_5406" );

			if ( multiTagSelected )
			{
				App.Configuration.MultiTagScanning = true;
				btnMultiTagScanning.BackColor = Color.LightGreen;
				btnMultiTagScanning.Text = Properties.Resources.CurrentModeMulti;
				chkAutoFill.Enabled = true;
				chkAutoFill.Checked = false;
				chkSelectAll.Enabled = true;
				chkSelectAll.Checked = false;
				eventGrid.Enabled = true;
				ctbRecodeOwner.Enabled = false;
				ctbRecodeOwner.SelectedItem = null;
				btnRecodeTags.Enabled = true;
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
				ctbRecodeOwner.Enabled = true;

				if ( App.Configuration.RecodeReasonRequired )
				{
					btnRecodeTags.Enabled = false;
				}
			}

			tagEventPanel.Enabled = false;
			SingleTag =  null;
			_ScannedTags.Clear();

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
				row.Cells[0].Value = ( chkSelectAll.Checked ? (Object)true : (Object)false );
			}
		}

		/// <summary>
		/// Checkbox and combo cells commit only when the cell loses focus, so the edit is committed
		/// at once to fire CellValueChanged immediately.
		/// </summary>
		private void eventGrid_CurrentCellDirtyStateChanged( object sender, EventArgs e )
		{
			if ( eventGrid.IsCurrentCellDirty )
			{
				eventGrid.CommitEdit( DataGridViewDataErrorContexts.Commit );
			}
		}

		private void eventGrid_CellValueChanged
		(
			object sender,
			DataGridViewCellEventArgs e
		)
		{
			// With auto-fill on, a reason chosen in any row is copied to every row.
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

		private void _chkAutoFill_CheckedChanged( object sender, EventArgs e )
		{
			if ( chkAutoFill.Checked && eventGrid.Rows.Count > 0 )
			{
				// Turning auto-fill on spreads the first row's reason to all rows; a null reason
				// there would throw on ToString.
				string selectedValue = eventGrid.Rows[0].Cells[2].Value.ToString();
				foreach( DataGridViewRow row in eventGrid.Rows )
				{
					row.Cells[2].Value = selectedValue;
				}
			}
		}

		private void ctrlValidator_Changed( Control Ctrl, bool isGood )
		{
			btnRepairFinish.Enabled = rfValidator.AllControlsAreValid();
		}

		private void btnReadRepairFinish_Click( object sender, EventArgs e )
		{
			if ( !IsHandleValid() )
			{
				return;
			}

			switch ( _Mode )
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

		/// <summary>
		/// Clears the previous property-number result and history before a 1500 ms read, so stale
		/// data is never shown against the new tag.
		/// </summary>
		private void StartReadTagForRepairFinish()
		{
			if ( _Mode != RunModes.Idle )
			{
				return;
			}

			tbProp.Enabled = false;
			_PropertyNumberTag = null;
			txPropertyNumberTag.Text = null;
			txPropertyNumberTag.BackColor = Control.DefaultBackColor;
			txHistory.Text = null;
			txHistory.BackColor = Control.DefaultBackColor;
			propNumberHistory.Items.Clear();

			if ( ctbRfOwner.SelectedIndex > -1 )
			{
				_Owner = ((CodeInfo)ctbRfOwner.SelectedItem).Code;
			}
			else
			{
				_Owner = null;
			}

			UpdateRunMode( RunModes.ReadTagForRepairFinish );

			_TagWriter.ReadTag( 1500 );
		}

		private void FinishReadTagForRepairFinish()
		{
			if ( _Mode != RunModes.ReadTagForRepairFinish )
			{
				return;
			}

			UpdateRunMode( RunModes.Idle );

			// The read is stopped after returning to idle, so its results no longer match the
			// repair-finish mode.
			_TagWriter.StopReadTag();
		}
	}
}
