using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using NorthernApex.CabineTRACK;
using NorthernApex.CabineTRACK.AWC;
using NorthernApex.FTDI;
using NorthernApex.RFID.EPCglobal.TDS;
using NorthernApex.RFID.ThingMagic;
using NorthernApex.RFID.ThingMagic.C1G2;
using NorthernApex.Utility;
using NorthernApex.Windows.Forms;
using Westwind.Utilities;

namespace CabineTRACK.CALVENEX.RGStation;

public partial class frmMain : Form
{
    private void UpdateStationStatus()
    {
        // The station counts as active only while a run other than ReadTags is going on.
        var flag = ef9Wa3H7e7 != default(RunModes) && ef9Wa3H7e7 != RunModes.ReadTags;
        NfnWGLVQjL.SetStationStatus(flag, true, TAFWuTF0Xv.IsConnected);
    }

    private void UpdateServerStatusLabel()
    {
        var isConnected = false;
        var tagObservationCount = 0;
        if (NfnWGLVQjL != null)
        {
            isConnected = NfnWGLVQjL.IsConnected;
            tagObservationCount = NfnWGLVQjL.TagObservationCount;
        }

        var text = string.Format(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12772), isConnected
            ? dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12814)
            : dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12794));
        // The observation count is appended only when observations are waiting.
        if (tagObservationCount > 0)
        {
            text += string.Format(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12832), tagObservationCount);
        }

        d2o2xicIPm.Text = text;
        d2o2xicIPm.ForeColor = isConnected ? Color.Black : Color.White;
        d2o2xicIPm.BackColor = isConnected ? Color.LimeGreen : Color.Red;
    }

    private void SetRunMode(RunModes runMode)
    {
        ef9Wa3H7e7 = runMode;
        UpdateControls();
    }

    private void SetBusy(bool busy)
    {
        KN1WEPvrjt = busy;
        if (KN1WEPvrjt)
        {
            // Focus is remembered in Tag before controls are disabled, because disabled controls
            // lose focus; it is restored when busy ends.
            jwltHeovJi.Tag = ((jwltHeovJi.Focused) ? dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12848) : "");
            niC2nya5Zk.Tag = ((niC2nya5Zk.Focused) ? dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12848) : "");
        }
        else
        {
            // Tag is assumed non-null here, so SetBusy(false) must not come before a SetBusy(true)
            // has set it.
            if (jwltHeovJi.Tag.ToString() == dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12848))
            {
                _ = jwltHeovJi.Focus();
            }

            if (niC2nya5Zk.Tag.ToString() == dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12848))
            {
                _ = niC2nya5Zk.Focus();
            }
        }

        Cursor = (KN1WEPvrjt ? Cursors.WaitCursor : Cursors.Default);
        UpdateControls();
    }

    private void UpdateReaderStatusLabel()
    {
        var isConnected = false;
        var text = dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(6474);
        if (TAFWuTF0Xv != null)
        {
            isConnected = TAFWuTF0Xv.IsConnected;
            text = TAFWuTF0Xv.SerialNumber;
        }

        h9l2hgyqWc.Text = dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12866) + text;
        h9l2hgyqWc.ForeColor = isConnected ? Color.Black : Color.White;
        h9l2hgyqWc.BackColor = isConnected ? Color.LimeGreen : Color.Red;
    }

    private void UpdateControls()
    {
        ds0tk9n36w.Text = ((ef9Wa3H7e7 == RunModes.TagInitialization)
            ? dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12902)
            : dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12886));
        // Start stays disabled during ReadTags and until the connection check and all input
        // controls pass.
        ds0tk9n36w.Enabled = ef9Wa3H7e7 != RunModes.ReadTags && am2WXIAYtE() && GYEWYBrimE.AllControlsAreValid();
        // Setup fields are read-only while any run mode other than the default is active.
        b7f9V3n8Pl.ReadOnly = ef9Wa3H7e7 != default(RunModes);
        XyC9rbPNWs.ReadOnly = ef9Wa3H7e7 != default(RunModes);
        OF39trPJXi.ReadOnly = ef9Wa3H7e7 != default(RunModes);
        jwltHeovJi.Enabled = ef9Wa3H7e7 == RunModes.TagInitialization && !KN1WEPvrjt;
        ps8tQehAHd.Text = ((ef9Wa3H7e7 == RunModes.RecodeTags)
            ? dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12902)
            : dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12886));
        ps8tQehAHd.Enabled = am2WXIAYtE() && aeBWVqhNaR.AllControlsAreValid();
        cmTtNromFu.ReadOnly = ef9Wa3H7e7 != default(RunModes);
        jtgtm2AZIS.ReadOnly = ef9Wa3H7e7 != default(RunModes);
        KEhtIbcWuL.ReadOnly = ef9Wa3H7e7 != default(RunModes);
        // The light-green color acts as a mode switch: in it the button also needs at least one
        // row.
        if (Swsrgl38fO.BackColor == Color.LightGreen)
        {
            niC2nya5Zk.Enabled = AsvW1QSYbe != null && GOuruttKuU.Rows.Count > 0;
        }
        else
        {
            niC2nya5Zk.Enabled = oEOWN5ig31 != null;
        }

        RwZ2GLQPmp.Text = ((ef9Wa3H7e7 == RunModes.ReadTags)
            ? dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12902)
            : dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12886));
        RwZ2GLQPmp.Enabled = ef9Wa3H7e7 != RunModes.TagInitialization && am2WXIAYtE();
    }

    private void NoOp()
    {
    }

    private bool VerifyPassword(string passwordHash)
    {
        var result = false;
        using var frmEnterPassword = new frmEnterPassword();
        if (frmEnterPassword.ShowDialog() == DialogResult.OK)
        {
            // The entered password is hashed with SHA-256 and compared to the stored hash;
            // cancelling the dialog returns false with no message.
            if (Security.EncryptStringSHA256(frmEnterPassword.Password) == passwordHash)
            {
                result = true;
            }
            else
            {
                _ = MessageBox.Show(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(5694), dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(5732), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        return result;
    }

    private static void MakeReadOnlyKeepColor(TextBox textBox)
    {
        textBox.SuspendLayout();
        // Setting ReadOnly changes BackColor, so the editable color is read first and put back
        // after ReadOnly is set.
        textBox.ReadOnly = false;
        var backColor = textBox.BackColor;
        textBox.ReadOnly = true;
        textBox.BackColor = backColor;
        textBox.ResumeLayout();
    }

    private void ModeButton_Click(object sender, EventArgs e)
    {
        // The mode can only be changed while no run is active.
        if (ef9Wa3H7e7 != default(RunModes))
        {
            return;
        }

        using var frmSelectMode = new frmSelectMode();
        if (frmSelectMode.ShowDialog() == DialogResult.OK)
        {
            SetOperationMode(frmSelectMode.Selected);
        }
    }

    private void ActionButton_Click(object sender, EventArgs e)
    {
        swdZ5hqub2();
    }

    private void SetOperationMode(OperationMode mode)
    {
        // Choosing the current mode again is ignored, except Initialize, which must run again so a
        // pending duplicate-tag disable state can be cleared by password.
        if (k7nWfVJ9hG == mode && mode != OperationMode.Initialize)
        {
            return;
        }

        switch (mode)
        {
            case OperationMode.Recode:
                LoadReasonCodes(BLttF4ESZu, dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(11130));
                TAFWuTF0Xv.TxPower = App.Configuration.RecodeTxPower_dBm;
                Itkta9ACDM.SelectedIndex = 0;
                break;
            case OperationMode.Initialize:
                // In the duplicate-tag disable state, Initialize first asks for the password,
                // clears and saves the flag, then falls back to ReadTags; it never enters
                // Initialize directly from this branch.
                if (App.Configuration.InDuplicateTagDisableState)
                {
                    if (VerifyPassword(App.Configuration.InstalledResourceCode))
                    {
                        App.Configuration.InDuplicateTagDisableState = false;
                        App.Configuration.Write();
                        euEt5glWmY.Visible = App.Configuration.InDuplicateTagDisableState;
                        k7nWfVJ9hG = OperationMode.ReadTags;
                        TAFWuTF0Xv.TxPower = App.Configuration.InitializeTxPower_dBm;
                        SetOperationMode(k7nWfVJ9hG);
                    }
                    else
                    {
                        // A wrong or cancelled password re-applies the previous mode so the tabs
                        // and Tx power match it again.
                        SetOperationMode(k7nWfVJ9hG);
                        return;
                    }
                }
                else
                {
                    if (k7nWfVJ9hG == mode)
                    {
                        return;
                    }

                    LoadReasonCodes(qe69WLVMak, dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(11146));
                    if (o4HWTkBRlK == null)
                    {
                        _ = BigMessageBox.Show(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(12916), dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(9444), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        // With no required object loaded, Initialize cannot run; if it was already
                        // the current mode the station falls back to Startup so the recursive call
                        // does not select Initialize again.
                        if (k7nWfVJ9hG == OperationMode.Initialize)
                        {
                            k7nWfVJ9hG = OperationMode.Startup;
                        }

                        SetOperationMode(k7nWfVJ9hG);
                        return;
                    }

                    TAFWuTF0Xv.TxPower = App.Configuration.InitializeTxPower_dBm;
                }

                Itkta9ACDM.SelectedIndex = 1;
                break;
            case OperationMode.Clamping:
                TAFWuTF0Xv.TxPower = App.Configuration.ClampingTxPower_dBm;
                Itkta9ACDM.SelectedIndex = 4;
                break;
            case OperationMode.ScrapRepair:
                JJvW8Wpaja = RunStateSR.ReadTag;
                TAFWuTF0Xv.TxPower = App.Configuration.ScrapRepairTxPower_dBm;
                Itkta9ACDM.SelectedIndex = 15;
                break;
            case OperationMode.AutoPOTS:
                TAFWuTF0Xv.TxPower = App.Configuration.AutoPOTSTxPower_dBm;
                Itkta9ACDM.SelectedIndex = 14;
                break;
            case OperationMode.InitPlacard:
                TAFWuTF0Xv.TxPower = App.Configuration.InitPlacardTxPower_dBm;
                SfTnJo64cI.Enabled = lxyWdBqPI4.AllControlsAreValid();
                Itkta9ACDM.SelectedIndex = 5;
                break;
            case OperationMode.RepairFinishTag:
                LoadReasonCodes(m9SnClTiPx, dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(11170));
                TAFWuTF0Xv.TxPower = App.Configuration.FinishRepairTxPower_dBm;
                HixWFSl36y = dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(13026);
                jQSnPofY3Y.Enabled = false;
                e9LWUXNlAl = null;
                EAwn6W2Y7K.Text = null;
                EAwn6W2Y7K.BackColor = SystemColors.Control;
                fiVnH9Djrm.Text = null;
                fiVnH9Djrm.BackColor = SystemColors.Control;
                ttXnOxhnWQ.Items.Clear();
                Itkta9ACDM.SelectedIndex = 6;
                break;
            case OperationMode.KillTag:
                LoadReasonCodes(ce124bXCpJ, dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(5406));
                // Reason codes are loaded before the password prompt, so they are fetched even if
                // the password is refused.
                if (VerifyPassword(App.Configuration.InstalledResourceCode2))
                {
                    TAFWuTF0Xv.TxPower = App.Configuration.KillTxPower_dBm;
                    Itkta9ACDM.SelectedIndex = 7;
                    _ = BigMessageBox.Show(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(13064), dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(5018), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // A refused password while already in KillTag drops to Recode so the call
                    // below cannot loop back into KillTag.
                    if (k7nWfVJ9hG == OperationMode.KillTag)
                    {
                        k7nWfVJ9hG = OperationMode.Recode;
                    }

                    SetOperationMode(k7nWfVJ9hG);
                    return;
                }

                break;
            case OperationMode.ReadTags:
                TAFWuTF0Xv.TxPower = App.Configuration.ReadTxPower_dBm;
                Itkta9ACDM.SelectedIndex = 8;
                break;
            case OperationMode.SingleTagRSSI:
                TAFWuTF0Xv.TxPower = App.Configuration.SingleTagRSSITxPower_dBm;
                Itkta9ACDM.SelectedIndex = 10;
                break;
            case OperationMode.Startup:
                Itkta9ACDM.SelectedIndex = 11;
                break;
        }

        // The mode label and field are only updated on paths that reach here; every fallback
        // returns early after its own recursive call has set them.
        uoZtuXKgvH.Text = App.ModeToString(mode);
        k7nWfVJ9hG = mode;
    }

    private void LoadReasonCodes(ComboBox comboBox, string tableName)
    {
        TFgWrhtoxs = null;
        // The code dictionary is cleared before reload; a duplicate code in the table throws on
        // Add.
        knRW9V2fqB.Clear();
        List<MasterItemRecord> items = null;
        _ = NfnWGLVQjL.GetItemsFromMasterTable(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(13234), tableName, out items, out oWkWtitrn4, out cRJWnf6V2W);
        // On an empty or failed lookup the combo box keeps its old items, but the code dictionary
        // has already been cleared.
        if (items == null || items.Count == 0)
        {
            _ = BigMessageBox.Show(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(13250) + tableName + dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(13356), dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(9444), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            return;
        }

        if (Swsrgl38fO.BackColor == Color.LightGreen)
        {
            h4brqHvED4.DataSource = null;
            h4brqHvED4.Items.Clear();
        }

        comboBox.Sorted = true;
        comboBox.Items.Clear();
        comboBox.ResetText();
        foreach (var item in items)
        {
            if (!string.IsNullOrWhiteSpace(item.Code))
            {
                knRW9V2fqB.Add(item.Code, new CodeInfo(item.Code, item.CodeData));
            }
        }

        foreach (var value in knRW9V2fqB.Values)
        {
            _ = comboBox.Items.Add(value);
        }

        if (Swsrgl38fO.BackColor == Color.LightGreen)
        {
            var list = new List<string>();
            // A blank entry is offered only when a reason is not required.
            if (!App.Configuration.RecodeReasonRequired)
            {
                list.Add("");
            }

            foreach (var value2 in knRW9V2fqB.Values)
            {
                list.Add(value2.Code + dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(9184) + value2.Data1);
            }

            h4brqHvED4.DataSource = list;
            if (h4brqHvED4.Items.Count == 1)
            {
                h4brqHvED4.DisplayIndex = 0;
            }
        }

        // A single reason is selected automatically.
        if (comboBox.Items.Count == 1)
        {
            comboBox.SelectedIndex = 0;
        }
    }

    private bool HasRequiredReason()
    {
        if (App.Configuration.RecodeReasonRequired)
        {
            return !string.IsNullOrWhiteSpace(TFgWrhtoxs);
        }

        return true;
    }

    private bool RefreshReasonList(bool force, ComboBox comboBox, string tableName)
    {
        // The list is reloaded when forced or when no required reason is chosen yet; the result
        // says whether a reason is still missing.
        if (force || !HasRequiredReason())
        {
            TFgWrhtoxs = null;
            List<MasterItemRecord> items = null;
            _ = NfnWGLVQjL.GetItemsFromMasterTable(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(13234), tableName, out items, out oWkWtitrn4, out cRJWnf6V2W);
            if (items == null || items.Count == 0)
            {
                _ = BigMessageBox.Show(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(13362), dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(9444), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
            else
            {
                comboBox.Items.Clear();
                foreach (var item in items)
                {
                    _ = comboBox.Items.Add(item.DisplayString());
                }
            }
        }

        return HasRequiredReason();
    }

    private void StatusTimer_Tick(object sender, EventArgs e)
    {
        // The timer fires once; it is disabled on the first tick to clear the clamping status.
        zep2DXvSXS.Enabled = false;
        if (ef9Wa3H7e7 == RunModes.Clamping)
        {
            L3QnRQD4vM.Text = null;
            L3QnRQD4vM.BackColor = SystemColors.Control;
        }
    }

    private void ClosePalletButton_Click(object sender, EventArgs e)
    {
        if (BigMessageBox.Show(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(13460), dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(8070), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
        {
            if (ClosePallet())
            {
                // The count display is reset only after a successful close.
                IB4rZ8af6E.Text = 0.ToString(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(7922));
                OUHrsnPuw0.Enabled = false;
            }
            else
            {
                _ = BigMessageBox.Show(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(13570), dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(13634), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
    }

    private bool ClosePallet()
    {
        // An empty pallet is refused, which keeps the serial from advancing and no empty report
        // from printing.
        if (MiMWxOhnOx.U4hudGYjMP() == 0)
        {
            return false;
        }

        // Items with no description are filled from the item base so the report shows text; the
        // lookup strips the first two characters of the item code, so codes shorter than two
        // characters would throw here.
        foreach (var value4 in MiMWxOhnOx.pIkuJ4TeyU().Values)
        {
            if (string.IsNullOrEmpty(value4.Description))
            {
                RFIDItemBaseRecord baseRecord = null;
                if (NfnWGLVQjL.LookupItemBase(value4.ItemCode.Substring(2), out baseRecord, out oWkWtitrn4, out cRJWnf6V2W))
                {
                    value4.Description = baseRecord.Description;
                }
            }
        }

        // Pallet id, upload, report and clearing run in this order: observations must be tagged
        // with the id before they are removed from the local store, and the group must still hold
        // its items while the report reads them.
        var text = NextPalletId(1);
        UploadPalletObservations(text);
        PrintPalletReport(text, App.Configuration.LocationIdSR, KvgWyVuZ2D.CurrentUser.BadgeNumber, App.Configuration.PalletReportHeadingSR, MiMWxOhnOx);
        MiMWxOhnOx.CfcuQXnDhD();
        return true;
    }

    private void OnPalletTagRemoved(int index, EPCEncoding encoding)
    {
        if (encoding is IAWCTag tag)
        {
            RemovePalletTag(tag);
        }
    }

    private void RemovePalletTag(IAWCTag tag)
    {
        MiMWxOhnOx.PbjuvUYqJH(tag, App.Configuration.LocationIdSR);
        ePEWhs59b5.gPDy2acFs0(tag.GetHexStringFull(), 1);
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
        // Only a tag the group accepts, and only when not restoring, is recorded as an
        // observation; restoring rebuilds the group from data that already has observations, so
        // recording again would duplicate them.
        if (MiMWxOhnOx.yhlujfKKk5(tag, null, App.Configuration.LocationIdSR, 1) && !restoring)
        {
            var userID = KvgWyVuZ2D.CurrentUser?.BadgeNumber;
            ePEWhs59b5.IXKytHdYrb(tag.GetHexStringFull(), null, 1, 1, userID);
        }
    }

    private int GetPalletItemCount(int group)
    {
        return MiMWxOhnOx.U4hudGYjMP();
    }

    private string NextPalletId(int group)
    {
        // Take the serial before advancing it; the % 100000 keeps it at five digits. Example:
        // stored 99999 gives 99999 for this pallet and the next value wraps to 1, so 0 is never
        // handed out after a wrap.
        var num = App.Configuration.ReportIdNext5DigitSerialValueSR % 100000;
        App.Configuration.ReportIdNext5DigitSerialValueSR++;
        if (App.Configuration.ReportIdNext5DigitSerialValueSR > 99999)
        {
            App.Configuration.ReportIdNext5DigitSerialValueSR = 1;
        }

        // The advanced serial is written to configuration before the suffix lookup, so a failed
        // lookup or crash later still consumes the number and two pallets never share it.
        App.Configuration.Write();
        var suffix = (string)null;
        // The lookup result is ignored; if it fails, suffix stays null and the id is formatted
        // without it.
        _ = NfnWGLVQjL.LookupPalletIDSuffix(App.XNFKFqi9Sh(group), out suffix, out oWkWtitrn4, out cRJWnf6V2W);
        return string.Format(dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(13648), num, suffix);
    }

    private void PrintPalletReport(string palletId, string locationId, string badgeNumber, string heading, PalletGroup palletGroup)
    {
        using var xtraReport = new XtraReport1();
        xtraReport.GUFyODv5Ut.Value = palletId;
        xtraReport.GUFyODv5Ut.Visible = false;
        xtraReport.iiBypEmpY7.Value = heading;
        xtraReport.iiBypEmpY7.Visible = false;
        xtraReport.NCOyDJvHbC.Value = locationId;
        xtraReport.NCOyDJvHbC.Visible = false;
        xtraReport.LiUykokRZH.Value = badgeNumber;
        xtraReport.LiUykokRZH.Visible = false;
        xtraReport.jRfy3wfh1R.Value = DateTime.Now;
        xtraReport.jRfy3wfh1R.Visible = false;
        xtraReport.DataSource = palletGroup.pIkuJ4TeyU().Values;
        _ = ReportPrinter.tEOyXTJ7Kt(xtraReport, false);
    }

    private void UploadPalletObservations(string palletId)
    {
        List<TagObservation> observations = null;
        if (ePEWhs59b5.H18ynQp9eg(1, out observations))
        {
            foreach (var item in observations)
            {
                // Each observation gets the pallet id before upload; a clone is sent and the local
                // entry is then removed by its EPC, so an observation is only removed after its
                // log call, whatever that call returns.
                item.GroupId = palletId;
                _ = NfnWGLVQjL.LogTagObservation(item.Clone());
                ePEWhs59b5.gPDy2acFs0(item.EPCData, 1);
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        // The disposing check keeps managed objects from being touched during finalization.
        if (disposing && W6GtVDrGlc != null)
        {
            W6GtVDrGlc.Dispose();
        }

        base.Dispose(disposing);
    }
}
