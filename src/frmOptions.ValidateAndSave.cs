/*
 * Validates the options form and copies its values into App.Configuration, then writes them; it
 * also moves between tab pages through a side panel of buttons and handles small control events.
 * ValidateControls checks fields in a fixed order and stops at the first failure, showing a
 * message and moving to the tab or control at fault. Some of its checks are questions where Yes
 * lets the save go on. SaveConfig reads the same controls and calls App.Configuration.Write.
 * TestConnection records the last connection string that opened, and ValidateControls compares
 * BuildConnectionString against it; navigation buttons and tab pages are paired by names sharing
 * the part after their first three characters.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using RenleTro.Windows.Forms;

using CabineTRACK.CALVENEX.RGStation.Properties;

using System.Data.SqlClient;

using HiddenStrings;

namespace CabineTRACK.CALVENEX.RGStation
{
    public partial class frmOptions : System.Windows.Forms.Form
    {
		/// <summary>
		/// Returns true only when every check passes; each failing check shows a message, selects a
		/// tab or control and returns false at once, so later checks don't run. Data source,
		/// snapshot catalog, a changed connection and a missing USB reader are questions instead,
		/// where Yes moves on to the next check.
		/// </summary>
		private bool ValidateControls()
		{
			// Shift starts must rise strictly, compared to the minute: 06:00:40 for shift 1 and
			// 06:00:10 for shift 2 both become 06:00, compare equal and are rejected. There is no
			// wrap past midnight, so shift 3 must fall later in the day than shift 2.
			TimeSpan previousShiftStart = TruncateToMinutes(dtpShift1Start.Value.TimeOfDay);
			if (previousShiftStart.CompareTo(TruncateToMinutes(dtpShift2Start.Value.TimeOfDay)) >= 0)
			{
				MessageBox.Show(StringTable.GetString(24986), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
				dtpShift2Start.Focus();
				return false;
			}
			previousShiftStart = TruncateToMinutes(dtpShift2Start.Value.TimeOfDay);
			if (previousShiftStart.CompareTo(TruncateToMinutes(dtpShift3Start.Value.TimeOfDay)) >= 0)
			{
				MessageBox.Show(StringTable.GetString(25100), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
				dtpShift3Start.Focus();
				return false;
			}
			if (!mValidator.IsControlValid(txtHostIPAddress))
			{
				BigMessageBox.Show(StringTable.GetString(25214), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
				tabOptions.SelectedTab = tabOptions.TabPages[StringTable.GetString(25348)];
				txtHostIPAddress.Select();
				return false;
			}
			// For each OperationMode value, the mode checkbox and default radio are found by names
			// formatted from a string-table pattern and the mode value; a mode with no checkbox
			// found adds nothing to the count.
			int enabledModeCount = 0;
			foreach (OperationMode operationMode in Enum.GetValues(typeof(OperationMode)))
			{
				CheckBox ctrl = GetAnyControl(tlpModes, string.Format(StringTable.GetString(24950), operationMode)) as CheckBox;
				if (ctrl != null && ctrl.Checked)
				{
					enabledModeCount++;
				}
				// The default mode must itself be enabled: a checked default radio beside an
				// unchecked mode box fails validation.
				RadioButton optDefault = GetAnyControl(tlpModes, string.Format(StringTable.GetString(24912), operationMode)) as RadioButton;
				if (optDefault != null && optDefault.Checked && !ctrl.Checked)
				{
					BigMessageBox.Show(StringTable.GetString(25372), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
					tabOptions.SelectedTab = tabOptions.TabPages[StringTable.GetString(25514)];
					return false;
				}
			}
			// At least one mode must be enabled.
			if (enabledModeCount == 0)
			{
				BigMessageBox.Show(StringTable.GetString(25534), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
				tabOptions.SelectedTab = tabOptions.TabPages[StringTable.GetString(25612)];
				return false;
			}
			// At least one of the four expected process codes must be chosen; SaveConfig turns
			// them into a bit mask.
			if (!(chkExpectedProcCode0.Checked || chkExpectedProcCode1.Checked || chkExpectedProcCode2.Checked || chkExpectedProcCode3.Checked))
			{
				BigMessageBox.Show(StringTable.GetString(25630), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
				tabOptions.SelectedTab = tabOptions.TabPages[StringTable.GetString(25788)];
				return false;
			}
			// At least one of scrap, salvage and long-term storage must be enabled.
			if (!(chkScrapEnabled.Checked || chkSalvageEnabled.Checked || chkLongTermStorageEnabled.Checked))
			{
				BigMessageBox.Show(StringTable.GetString(25812), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
				tabOptions.SelectedTab = tabOptions.TabPages[StringTable.GetString(25348)];
				return false;
			}
			// The scrap area group is checked only while scrap area is enabled.
			if (chkScrapAreaEnabled.Checked && !mValidator.IsControlValid(txtScrapAreaGroup))
			{
				BigMessageBox.Show(StringTable.GetString(25978), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
				tabOptions.SelectedTab = tabOptions.TabPages[StringTable.GetString(25348)];
				txtScrapAreaGroup.Select();
				return false;
			}
			if (!mValidator.IsControlValid(txtMaxRepairCount))
			{
				BigMessageBox.Show(StringTable.GetString(26098), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
				tabOptions.SelectedTab = tabOptions.TabPages[StringTable.GetString(25348)];
				txtMaxRepairCount.Select();
				return false;
			}
			// One of the two badge reader options must be chosen, else the final branch fails. The
			// USB branch writes to App.Configuration during validation: the port is set to a fixed
			// string-table value and, when a reader is detected, replaced by its location id.
			// These writes stay even if a later check fails, and answering Yes when no reader is
			// found keeps the fixed value.
			if (optBadgeReaderUSB.Checked)
			{
				App.Configuration.BadgeReaderComPort = StringTable.GetString(4714);
				uint locationId;
				if (!BarcodeComm.DetectUSBReader(out locationId))
				{
					if (BigMessageBox.Show(StringTable.GetString(26162), StringTable.GetString(26358), MessageBoxButtons.YesNo, MessageBoxIcon.None) != DialogResult.Yes)
					{
						tabOptions.SelectedTab = tabOptions.TabPages[StringTable.GetString(25348)];
						grpBadgeReader.Select();
						return false;
					}
				}
				else
				{
					App.Configuration.BadgeReaderComPort = locationId.ToString();
					App.Configuration.BadgeReaderLocationId = locationId;
				}
			}
			else if (optBadgeReaderSerial.Checked)
			{
				// SelectedIndex -1 means no port is chosen in the list.
				if (cboBadgeReaderComPort.SelectedIndex == -1)
				{
					BigMessageBox.Show(StringTable.GetString(26382), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
					tabOptions.SelectedTab = tabOptions.TabPages[StringTable.GetString(25348)];
					cboBadgeReaderComPort.Select();
					return false;
				}
				// Probes the named port for a reader before accepting it.
				if (!BarcodeComm.DetectReader(cboBadgeReaderComPort.Text))
				{
					BigMessageBox.Show(StringTable.GetString(26486) + cboBadgeReaderComPort.Text + StringTable.GetString(26552), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
					tabOptions.SelectedTab = tabOptions.TabPages[StringTable.GetString(25348)];
					cboBadgeReaderComPort.Select();
					return false;
				}
			}
			else
			{
				BigMessageBox.Show(StringTable.GetString(26590), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Error);
				tabOptions.SelectedTab = tabOptions.TabPages[StringTable.GetString(25348)];
				grpBadgeReader.Select();
				return false;
			}
			// Because of the short-circuit, the question appears only when the validator rejects
			// the field, and Yes carries on to the next check.
			if (!mValidator.IsControlValid(txtDataSource) && MessageBox.Show(StringTable.GetString(26676), StringTable.GetString(26358), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
			{
				HighlightNavButton(btnNav4);
				txtDataSource.Select();
				return false;
			}
			if (!mValidator.IsControlValid(txtSnapshotCatalog) && MessageBox.Show(StringTable.GetString(26750), StringTable.GetString(26358), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
			{
				HighlightNavButton(btnNav4);
				txtSnapshotCatalog.Select();
				return false;
			}
			// User and password are required only with SQL login; SqlAuthentication_CheckedChanged
			// adds and removes their validator rules to match.
			if (chkSqlAuthentication.Checked)
			{
				if (!mValidator.IsControlValid(txtSqlUser))
				{
					MessageBox.Show(StringTable.GetString(26832), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					HighlightNavButton(btnNav4);
					txtSqlUser.Select();
					return false;
				}
				if (!mValidator.IsControlValid(txtSqlPassword))
				{
					MessageBox.Show(StringTable.GetString(26936), StringTable.GetString(9444), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					HighlightNavButton(btnNav4);
					txtSqlPassword.Select();
					return false;
				}
			}
			// mOriginalConnectionString holds the last connection string that opened in TestConnection. Any
			// change to server, catalog, login mode or credentials since then, or no successful
			// test at all, triggers this warning. Answering Yes still lets the save go ahead.
			if (mOriginalConnectionString != BuildConnectionString() && BigMessageBox.Show(StringTable.GetString(27042), StringTable.GetString(26358), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
			{
				HighlightNavButton(btnNav4);
				txtDataSource.Select();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Copies control values into App.Configuration and writes once at the end. Convert.ToInt32
		/// and double.Parse throw on text they can't read, so the repair count and transmit power
		/// boxes must hold numbers when this runs.
		/// </summary>
		private void SaveConfig()
		{
			// When this call returns true, nothing is copied or written.
			if (StringTable.nsualCT6S6(288))
			{
				return;
			}
			App.Configuration.HostIPAdrs = txtHostIPAddress.Text;
			App.Configuration.InactivityTimeout = dtpInactivityTimeout.Value.TimeOfDay;
			App.Configuration.RecodeReasonRequired = chkRecodeReasonRequired.Checked;
			App.Configuration.LongTermStorageEnabledSR = chkLongTermStorageEnabled.Checked;
			App.Configuration.ScrapEnabledSR = chkScrapEnabled.Checked;
			App.Configuration.SalvageEnabledSR = chkSalvageEnabled.Checked;
			App.Configuration.ProviderLocationEnabledSR = chkProviderLocationEnabled.Checked;
			App.Configuration.ScrapAreaEnabledSR = chkScrapAreaEnabled.Checked;
			App.Configuration.ScrapAreaGroupSR = txtScrapAreaGroup.Text;
			App.Configuration.MaxRepairCountSR = Convert.ToInt32(txtMaxRepairCount.Text);
			// With USB, the port value set in ValidateControls (the fixed value or the detected
			// location id) is kept; only serial mode overwrites it with the combo text.
			if (optBadgeReaderUSB.Checked)
			{
				App.Configuration.BadgeReaderIsUSB = true;
			}
			else
			{
				App.Configuration.BadgeReaderIsUSB = false;
				App.Configuration.BadgeReaderComPort = cboBadgeReaderComPort.Text;
			}
			App.Configuration.CALVENEX96_FilterValue = (byte)cboFilterValue.SelectedIndex;
			App.Configuration.DuplicateTagWarnAndDisable = optDuplicateTagWarnAndDisable.Checked;
			// Seconds are dropped before storing, as ValidateControls compared them.
			App.Configuration.Shift1StartTime = TruncateToMinutes(dtpShift1Start.Value.TimeOfDay);
			App.Configuration.Shift2StartTime = TruncateToMinutes(dtpShift2Start.Value.TimeOfDay);
			App.Configuration.Shift3StartTime = TruncateToMinutes(dtpShift3Start.Value.TimeOfDay);
			App.Configuration.RG900_SerialNumber = cboReaderSerialNumber.Text;
			App.Configuration.RecodeTxPower_dBm = double.Parse(txtRecodeTxPower.Text);
			App.Configuration.InitializeTxPower_dBm = double.Parse(txtInitializeTxPower.Text);
			App.Configuration.ClampingTxPower_dBm = double.Parse(txtClampingTxPower.Text);
			App.Configuration.ScrapRepairTxPower_dBm = double.Parse(txtScrapRepairTxPower.Text);
			App.Configuration.AutoPOTSTxPower_dBm = double.Parse(txtAutoPOTSTxPower.Text);
			App.Configuration.InitPlacardTxPower_dBm = double.Parse(txtInitPlacardTxPower.Text);
			App.Configuration.FinishRepairTxPower_dBm = double.Parse(txtFinishRepairTxPower.Text);
			App.Configuration.KillTxPower_dBm = double.Parse(txtKillTxPower.Text);
			App.Configuration.ReadTxPower_dBm = double.Parse(txtReadTxPower.Text);
			App.Configuration.SingleTagRSSITxPower_dBm = double.Parse(txtSingleTagRSSITxPower.Text);
			// The mode list is rebuilt from scratch in enum order, so no mode appears twice.
			// DefaultMode takes the last checked radio found and keeps its old value if none is
			// checked.
			App.Configuration.operationModes.Clear();
			foreach (OperationMode operationMode in Enum.GetValues(typeof(OperationMode)))
			{
				CheckBox ctrl = GetAnyControl(tlpModes, string.Format(StringTable.GetString(24950), operationMode)) as CheckBox;
				if (ctrl != null && ctrl.Checked)
				{
					App.Configuration.operationModes.Add(operationMode);
				}
				RadioButton optDefault = GetAnyControl(tlpModes, string.Format(StringTable.GetString(24912), operationMode)) as RadioButton;
				if (optDefault != null && optDefault.Checked)
				{
					App.Configuration.DefaultMode = operationMode;
				}
			}
			App.Configuration.DefectLocationCodeSR = txtDefectLocationCode.Text;
			App.Configuration.DefectLocationCode_StainedSR = txtDefectLocationCodeStained.Text;
			App.Configuration.DefectLocationCode_FinishedSR = txtDefectLocationCodeFinished.Text;
			App.Configuration.DefectLocationCode_GlazedSR = txtDefectLocationCodeGlazed.Text;
			App.Configuration.DefectLocationTypeSR = txtDefectLocationType.Text;
			App.Configuration.DefectLocationType_StainedSR = txtDefectLocationTypeStained.Text;
			App.Configuration.DefectLocationType_FinishedSR = txtDefectLocationTypeFinished.Text;
			App.Configuration.DefectLocationType_GlazedSR = txtDefectLocationTypeGlazed.Text;
			// Each checked process code sets one bit: codes 0 and 2 give 1 + 4 = 5, and all four
			// give 15, which fits the byte cast.
			int procCodeMask = 0;
			if (chkExpectedProcCode0.Checked)
			{
				procCodeMask++;
			}
			if (chkExpectedProcCode1.Checked)
			{
				procCodeMask += 2;
			}
			if (chkExpectedProcCode2.Checked)
			{
				procCodeMask += 4;
			}
			if (chkExpectedProcCode3.Checked)
			{
				procCodeMask += 8;
			}
			App.Configuration.ExpectedProcCodeSR = (byte)procCodeMask;
			App.Configuration.SQLDataSource = txtDataSource.Text;
			App.Configuration.SQLSnapshotInitialCatalog = txtSnapshotCatalog.Text;
			// Integrated security is stored as the opposite of the SQL login box, and stored
			// credentials are blanked when SQL login is off.
			App.Configuration.SQLIntegratedSecurity = !chkSqlAuthentication.Checked;
			if (chkSqlAuthentication.Checked)
			{
				App.Configuration.SQLUser = txtSqlUser.Text;
				App.Configuration.SQLPassword = txtSqlPassword.Text;
			}
			else
			{
				App.Configuration.SQLUser = "";
				App.Configuration.SQLPassword = "";
			}
			App.Configuration.Write();
		}
		/// <summary>
		/// Looks in tabOptions for a tab named by a string-table prefix plus the button name after
		/// its first three characters; btnNav4 contributes "Nav4". A null sender is ignored.
		/// </summary>
		private void SelectTabForButton(Button sender)
		{
			if (sender == null)
			{
				return;
			}
			TabPage selectedTab = GetAnyControl(tabOptions, StringTable.GetString(27218) + sender.Name.Substring(3)) as TabPage;
			SelectTab(selectedTab, sender);
		}

		/// <summary>
		/// Does nothing for a null tab or for the tab already in mSelectedTab, so repeated clicks
		/// don't rewrite the caption. When no button is passed, the matching one is looked up from
		/// the tab name; the caption falls back to a fixed string if none is found.
		/// </summary>
		private void SelectTab(TabPage newTab, Button newButton)
		{
			if (newTab == null)
			{
				return;
			}
			if (!newTab.Equals(mSelectedTab))
			{
				tabOptions.SelectedTab = newTab;
				mSelectedTab = newTab;
				if (newButton == null)
				{
					newButton = FindNavButton(pnlNavigation, GetNavButtonName(newTab));
				}
				if (newButton != null)
				{
					lblPageCaption.Text = newButton.Text + StringTable.GetString(27228);
					return;
				}
				lblPageCaption.Text = StringTable.GetString(27248);
			}
		}

		private Button FindNavButton(Control panelNav, string navButtonName)
		{
			if (panelNav == null)
			{
				return null;
			}
			return GetAnyControl(panelNav, navButtonName) as Button;
		}

		/// <summary>
		/// Checks all direct children by name before descending, then searches each child's subtree
		/// in turn; returns the first match, or null when no control has that name.
		/// </summary>
		private Control GetAnyControl(Control parentControl, string controlName)
		{
			foreach (Control control in parentControl.Controls)
			{
				if (control.Name == controlName)
				{
					return control;
				}
			}
			foreach (Control childControl in parentControl.Controls)
			{
				Control anyControl = GetAnyControl(childControl, controlName);
				if (anyControl != null)
				{
					return anyControl;
				}
			}
			return null;
		}

		/// <summary>
		/// Mirrors the lookup in SelectTabForButton: keeps the tab name after its first three
		/// characters and adds the button prefix, so a tab and its button must share that suffix.
		/// </summary>
		private string GetNavButtonName(TabPage newTab)
		{
			return StringTable.GetString(27264) + newTab.Name.Substring(3);
		}

		private void NavButton_Click(object sender, EventArgs e)
		{
			Button newButton = sender as Button;
			HighlightNavButton(newButton);
		}

		/// <summary>
		/// Each child of pnlNavigation is cast to Button, so the panel must hold only buttons or
		/// the cast throws. All buttons are reset before the chosen one is coloured, leaving at
		/// most one highlighted; a null button clears the highlight without changing the tab.
		/// ValidateControls calls this with btnNav4 to show that button's page.
		/// </summary>
		private void HighlightNavButton(Button newButton)
		{
			foreach (object control in pnlNavigation.Controls)
			{
				Button button = (Button)control;
				button.BackColor = SystemColors.Control;
			}
			if (newButton != null)
			{
				newButton.BackColor = Color.LightGreen;
				SelectTabForButton(newButton);
			}
		}

		/// <summary>
		/// Opens and closes a connection only to prove the settings work. Only on success is the
		/// string stored in mOriginalConnectionString, which silences the changed-connection
		/// question in ValidateControls while the fields stay the same. SQL errors and other errors
		/// are shown under different captions.
		/// </summary>
		private void TestConnection(string connectionString)
		{
			try
			{
				using (SqlConnection sqlConnection = new SqlConnection())
				{
					sqlConnection.ConnectionString = connectionString;
					sqlConnection.Open();
					sqlConnection.Close();
				}
				mOriginalConnectionString = connectionString;
				MessageBox.Show(StringTable.GetString(27274), StringTable.GetString(27344), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (SqlException ex)
			{
				MessageBox.Show(ex.Message, StringTable.GetString(27378), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			catch (Exception ex2)
			{
				MessageBox.Show(ex2.Message, StringTable.GetString(27408), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Keeps hours and minutes and drops seconds and fractions: 07:59:45.5 becomes 07:59:00.
		/// Whole days are dropped too, which a TimeOfDay value never has.
		/// </summary>
		private static TimeSpan TruncateToMinutes(TimeSpan time)
		{
			return new TimeSpan(time.Hours, time.Minutes, 0);
		}

		/// <summary>
		/// Steps the timeout by 30 seconds and wraps: going past MaxDate jumps to MinDate, while
		/// TimeoutDown wraps from MinDate to MaxDate.
		/// </summary>
		private void TimeoutUp_Click(object sender, EventArgs e)
		{
			DateTime dateTime = dtpInactivityTimeout.Value.AddMinutes(0.5);
			if (dateTime.CompareTo(dtpInactivityTimeout.MaxDate) > 0)
			{
				dtpInactivityTimeout.Value = dtpInactivityTimeout.MinDate;
				return;
			}
			dtpInactivityTimeout.Value = dateTime;
		}

		private void TimeoutDown_Click(object sender, EventArgs e)
		{
			DateTime dateTime = dtpInactivityTimeout.Value.AddMinutes(-0.5);
			if (dateTime.CompareTo(dtpInactivityTimeout.MinDate) < 0)
			{
				dtpInactivityTimeout.Value = dtpInactivityTimeout.MaxDate;
				return;
			}
			dtpInactivityTimeout.Value = dateTime;
		}

		private void RadioButtonImage_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;
			if (radioButton.Checked)
			{
				radioButton.Image = Resources.CheckSmall;
				return;
			}
			radioButton.Image = Resources.DeleteSmall;
		}

		/// <summary>
		/// The COM port list is usable only while the serial option is checked.
		/// </summary>
		private void SerialReader_CheckedChanged(object sender, EventArgs e)
		{
			cboBadgeReaderComPort.Enabled = optBadgeReaderSerial.Checked;
			if (optBadgeReaderSerial.Checked)
			{
				optBadgeReaderSerial.Image = Resources.CheckSmall;
				return;
			}
			optBadgeReaderSerial.Image = Resources.DeleteSmall;
		}

		/// <summary>
		/// While SQL login is on, the login fields are enabled and not-blank rules are registered
		/// for them, passing the current configured values; turning it off removes the rules.
		/// </summary>
		private void SqlAuthentication_CheckedChanged(object sender, EventArgs e)
		{
			grpSqlLogin.Enabled = chkSqlAuthentication.Checked;
			if (chkSqlAuthentication.Checked)
			{
				mValidator.AddNotBlank(txtSqlUser, App.Configuration.SQLUser);
				mValidator.AddNotBlank(txtSqlPassword, App.Configuration.SQLPassword);
				return;
			}
			mValidator.RemoveControl(txtSqlUser);
			mValidator.RemoveControl(txtSqlPassword);
		}

		/// <summary>
		/// The same inputs always yield the same string, which lets ValidateControls compare it
		/// with mOriginalConnectionString. ConnectTimeout is in seconds, so a test against an
		/// unreachable server gives up after about 5 seconds. Credentials are set only for SQL
		/// login.
		/// </summary>
		private string BuildConnectionString()
		{
			SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder
			{
				ApplicationName = AppConfig.AssemblyInfo.ProductName,
				ConnectTimeout = 5,
				DataSource = txtDataSource.Text,
				InitialCatalog = txtSnapshotCatalog.Text
			};
			if (!chkSqlAuthentication.Checked)
			{
				sqlConnectionStringBuilder.IntegratedSecurity = true;
			}
			else
			{
				sqlConnectionStringBuilder.IntegratedSecurity = false;
				sqlConnectionStringBuilder.UserID = txtSqlUser.Text;
				sqlConnectionStringBuilder.Password = txtSqlPassword.Text;
			}
			return sqlConnectionStringBuilder.ConnectionString;
		}

		private void RecodeReasonRequired_CheckedChanged(object sender, EventArgs e)
		{
			if (chkRecodeReasonRequired.Checked)
			{
				chkRecodeReasonRequired.Image = Resources.CheckSmall;
				return;
			}
			chkRecodeReasonRequired.Image = Resources.DeleteSmall;
		}

		/// <summary>
		/// Index 0 of the ImageList shows checked and 1 unchecked; a sender that isn't a CheckBox
		/// is ignored.
		/// </summary>
		private void CheckBoxImageIndex_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (checkBox != null)
			{
				if (checkBox.Checked)
				{
					checkBox.ImageIndex = 0;
					return;
				}
				checkBox.ImageIndex = 1;
			}
		}

		/// <summary>
		/// Index -1 shows no image while unchecked.
		/// </summary>
		private void RadioButtonImageIndex_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;
			if (radioButton.Checked)
			{
				radioButton.ImageIndex = 0;
				return;
			}
			radioButton.ImageIndex = -1;
		}

		/// <summary>
		/// One checkbox, picked by a name from the string table, also adds or removes the not-blank
		/// rule for txtScrapAreaGroup; every checkbox using this handler swaps between the check
		/// and delete images.
		/// </summary>
		private void CheckBoxImage_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (checkBox.Name == StringTable.GetString(27430))
			{
				if (checkBox.Checked)
				{
					mValidator.AddNotBlank(txtScrapAreaGroup, App.Configuration.ScrapAreaGroupSR);
				}
				else
				{
					mValidator.RemoveControl(txtScrapAreaGroup);
				}
			}
			checkBox.Image = ((!checkBox.Checked) ? Resources.DeleteSmall : Resources.CheckSmall);
		}
    }
}
