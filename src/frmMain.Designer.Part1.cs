using System.Drawing;
using System.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
    partial class frmMain
    {
        // Recode screen (tabPage1)
        internal TextBox r_fromCoatColor;
        internal TextBox r_toCoatColor;
        internal TextBox r_tagCount;
        internal Label r_fromDescription;
        internal Label r_toDescription;
        internal ComboBox r_reason;
        internal Button btnReadFromTag;
        internal Button btnRecodeStart;
        internal Label lblRecodeCount;
        internal Label lblRecodeErrorMsg;
        internal Label rw_message;
        internal ListView lvRecode;

        // Tag Initialization screen (tabPage2)
        internal TextBox tbItemNo;
        internal Label errLabel;
        internal TextBox txSerialNumber;
        internal TextBox tbMaxTags;
        internal TextBox f_proc;
        internal ComboBox ctbOwner;
        internal Button pbSaveTest;
        internal Button btnInitClearToNext;
        internal Label ntyText;
        internal Label lblInitErrorMsg;
        internal Label txtInitEPC;
        internal Label lblInitCount;
        internal Label lbl_Setup_Serial;
        internal Label lbl_Setup_Status;
        internal Label lbl_Setup_Error_Count;
        internal System.Windows.Forms.Timer tmrPurge;

        // Repair-finish screen (tabPage7; the adoption controls are in Part2)
        internal ComboBox ctbRfOwner;
        internal Label lblMessage;

        // Kill screen (tabPage8)
        internal ComboBox ctbRecodeOwner;
        internal Button btnStartReadTags;
        internal Button btnRecodeTags;
        internal Button btnMultiTagScanning;
        internal CheckBox chkSelectAll;
        internal CheckBox chkAutoFill;
        internal Panel tagEventPanel;
        internal Label txKillTag;
        internal Label txKilledEpc;
        internal Label lblKillResult;
        internal DataGridView eventGrid;
        internal DataGridViewCheckBoxColumn colSelect;
        internal DataGridViewTextBoxColumn colTag;
        internal DataGridViewComboBoxColumn colReason;
        internal DataGridViewTextBoxColumn colStatus;

        // Start-up labels placed on other screens
        internal TextBox txtClamp;
        internal Label lblHomeDescription;
        internal Label lblSumMessage;
        internal Panel rr_panel;
        internal Label rr_label;
        internal Label rr_total;
        internal Panel rodSalvageSub;
        internal Label lblRepTotal;
        internal Label lblRepProdTotal;
        internal Label lblRepSalvTotal;
        internal System.Windows.Forms.Timer tmrCountDown;

        /// <summary>
        /// Creates the Recode, Tag Initialization, Kill and Repair-finish controls on the tab pages
        /// InitializeComponent made, to the right of the generic controls, and wires their handlers.
        /// </summary>
        private void InitializeComponentPart1()
        {
            const int x1 = 480, x2 = 740;

            // Recode (tabPage1)
            r_fromCoatColor = AddPart1Control(new TextBox(), tabPage1, "r_fromCoatColor", x1, 10, 240);
            r_fromDescription = AddPart1Control(new Label(), tabPage1, "r_fromDescription", x2, 10, 260);
            r_toCoatColor = AddPart1Control(new TextBox(), tabPage1, "r_toCoatColor", x1, 44, 240);
            r_toDescription = AddPart1Control(new Label(), tabPage1, "r_toDescription", x2, 44, 260);
            r_tagCount = AddPart1Control(new TextBox(), tabPage1, "r_tagCount", x1, 78, 100);
            r_reason = AddPart1Control(new ComboBox(), tabPage1, "r_reason", x1, 112, 240);
            r_reason.DropDownStyle = ComboBoxStyle.DropDownList;
            btnReadFromTag = AddPart1Control(new Button(), tabPage1, "btnReadFromTag", x2, 78, 160);
            btnReadFromTag.Text = "Read From Tag";
            btnRecodeStart = AddPart1Control(new Button(), tabPage1, "btnRecodeStart", x2, 112, 160);
            lblRecodeCount = AddPart1Control(new Label(), tabPage1, "lblRecodeCount", x1, 146, 240);
            lblRecodeErrorMsg = AddPart1Control(new Label(), tabPage1, "lblRecodeErrorMsg", x2, 146, 260);
            rw_message = AddPart1Control(new Label(), tabPage1, "rw_message", x1, 180, 520);
            lvRecode = AddPart1Control(new ListView(), tabPage1, "lvRecode", x1, 214, 520);
            lvRecode.Height = 300;
            lvRecode.View = View.Details;
            lvRecode.FullRowSelect = true;
            lvRecode.Columns.Add("Original tag", 200);
            lvRecode.Columns.Add("New tag", 200);
            lvRecode.Columns.Add("Status", 110);
            btnRecodeStart.Click += btnRecodeStart_Click;
            btnReadFromTag.Click += btnReadFromTag_Click;

            // Tag Initialization (tabPage2)
            tbItemNo = AddPart1Control(new TextBox(), tabPage2, "tbItemNo", x1, 10, 240);
            errLabel = AddPart1Control(new Label(), tabPage2, "errLabel", x2, 10, 260);
            txSerialNumber = AddPart1Control(new TextBox(), tabPage2, "txSerialNumber", x1, 44, 240);
            tbMaxTags = AddPart1Control(new TextBox(), tabPage2, "tbMaxTags", x1, 78, 100);
            f_proc = AddPart1Control(new TextBox(), tabPage2, "f_proc", x2, 78, 100);
            ctbOwner = AddPart1Control(new ComboBox(), tabPage2, "ctbOwner", x1, 112, 240);
            ctbOwner.DropDownStyle = ComboBoxStyle.DropDownList;
            pbSaveTest = AddPart1Control(new Button(), tabPage2, "pbSaveTest", x1, 146, 160);
            btnInitClearToNext = AddPart1Control(new Button(), tabPage2, "btnInitClearToNext", x2, 146, 160);
            btnInitClearToNext.Text = "Clear To Next";
            ntyText = AddPart1Control(new Label(), tabPage2, "ntyText", x1, 180, 520);
            lblInitErrorMsg = AddPart1Control(new Label(), tabPage2, "lblInitErrorMsg", x1, 214, 520);
            txtInitEPC = AddPart1Control(new Label(), tabPage2, "txtInitEPC", x1, 248, 520);
            lblInitCount = AddPart1Control(new Label(), tabPage2, "lblInitCount", x1, 282, 520);
            lbl_Setup_Serial = AddPart1Control(new Label(), tabPage2, "lbl_Setup_Serial", x1, 316, 240);
            lbl_Setup_Status = AddPart1Control(new Label(), tabPage2, "lbl_Setup_Status", x2, 316, 260);
            lbl_Setup_Error_Count = AddPart1Control(new Label(), tabPage2, "lbl_Setup_Error_Count", x1, 350, 240);
            pbSaveTest.Click += lblStatus_TextChanged;
            // The write loop: each tick writes the next tag while tags are initialized.
            tmrPurge = new System.Windows.Forms.Timer(components);
            tmrPurge.Interval = 250;
            tmrPurge.Tick += PurgeTimer_Tick;

            // Repair-finish (tabPage7)
            ctbRfOwner = AddPart1Control(new ComboBox(), tabPage7, "ctbRfOwner", x1, 10, 240);
            ctbRfOwner.DropDownStyle = ComboBoxStyle.DropDownList;
            lblMessage = AddPart1Control(new Label(), tabPage7, "lblMessage", x1, 44, 520);

            // Kill (tabPage8)
            ctbRecodeOwner = AddPart1Control(new ComboBox(), tabPage8, "ctbRecodeOwner", x1, 10, 240);
            ctbRecodeOwner.DropDownStyle = ComboBoxStyle.DropDownList;
            btnMultiTagScanning = AddPart1Control(new Button(), tabPage8, "btnMultiTagScanning", x2, 10, 160);
            btnMultiTagScanning.BackColor = Color.LightSalmon;
            btnStartReadTags = AddPart1Control(new Button(), tabPage8, "btnStartReadTags", x1, 44, 160);
            btnStartReadTags.Text = "Read";
            btnRecodeTags = AddPart1Control(new Button(), tabPage8, "btnRecodeTags", x2, 44, 160);
            btnRecodeTags.Text = "Kill";
            txKillTag = AddPart1Control(new Label(), tabPage8, "txKillTag", x1, 78, 520);
            lblKillResult = AddPart1Control(new Label(), tabPage8, "lblKillResult", x1, 112, 520);
            txKilledEpc = AddPart1Control(new Label(), tabPage8, "txKilledEpc", x1, 146, 520);
            chkSelectAll = AddPart1Control(new CheckBox(), tabPage8, "chkSelectAll", x1, 180, 160);
            chkSelectAll.Text = "Select all";
            chkSelectAll.Enabled = false;
            chkAutoFill = AddPart1Control(new CheckBox(), tabPage8, "chkAutoFill", x2, 180, 160);
            chkAutoFill.Text = "Auto fill";
            chkAutoFill.Enabled = false;
            tagEventPanel = AddPart1Control(new Panel(), tabPage8, "tagEventPanel", x2 + 170, 180, 90);
            eventGrid = AddPart1Control(new DataGridView(), tabPage8, "eventGrid", x1, 214, 520);
            eventGrid.Height = 300;
            eventGrid.AllowUserToAddRows = false;
            eventGrid.AllowUserToDeleteRows = false;
            eventGrid.Enabled = false;
            colSelect = new DataGridViewCheckBoxColumn() { Name = "colSelect", HeaderText = "", Width = 30 };
            colTag = new DataGridViewTextBoxColumn() { Name = "colTag", HeaderText = "Tag", Width = 200, ReadOnly = true };
            colReason = new DataGridViewComboBoxColumn() { Name = "colReason", HeaderText = "Reason", Width = 170 };
            colStatus = new DataGridViewTextBoxColumn() { Name = "colStatus", HeaderText = "Status", Width = 100, ReadOnly = true };
            eventGrid.Columns.AddRange(new DataGridViewColumn[] { colSelect, colTag, colReason, colStatus });
            btnStartReadTags.Click += btnStartReadTags_Click;
            btnRecodeTags.Click += btnRecodeTags_Click;
            btnMultiTagScanning.Click += btnMultiTagScanning_Click;
            chkSelectAll.CheckedChanged += chkSelectAll_CheckedChanged;
            chkAutoFill.CheckedChanged += _chkAutoFill_CheckedChanged;
            eventGrid.DataError += eventGrid_DataError;
            eventGrid.CurrentCellDirtyStateChanged += eventGrid_CurrentCellDirtyStateChanged;
            eventGrid.CellValueChanged += eventGrid_CellValueChanged;

            // Start-up controls on other screens: clamp code (tabPage5), home (tabPage12),
            // salvage pallet and repair totals (tabPage16)
            txtClamp = AddPart1Control(new TextBox(), tabPage5, "txtClamp", x1, 10, 100);
            lblHomeDescription = AddPart1Control(new Label(), tabPage12, "lblHomeDescription", x1, 10, 520);
            lblSumMessage = AddPart1Control(new Label(), tabPage12, "lblSumMessage", x1, 44, 520);
            rr_panel = AddPart1Control(new Panel(), tabPage16, "rr_panel", x2, 10, 260);
            rr_panel.Height = 70;
            rr_label = AddPart1Control(new Label(), rr_panel, "rr_label", 0, 0, 120);
            rr_label.Text = "Salvage pallet";
            rr_total = AddPart1Control(new Label(), rr_panel, "rr_total", 130, 0, 120);
            rodSalvageSub = AddPart1Control(new Panel(), rr_panel, "rodSalvageSub", 0, 34, 250);
            lblRepTotal = AddPart1Control(new Label(), tabPage16, "lblRepTotal", x2, 90, 80);
            lblRepProdTotal = AddPart1Control(new Label(), tabPage16, "lblRepProdTotal", x2 + 90, 90, 80);
            lblRepSalvTotal = AddPart1Control(new Label(), tabPage16, "lblRepSalvTotal", x2 + 180, 90, 80);
            tmrCountDown = new System.Windows.Forms.Timer(components);

            // The main screen's tab change clears the item fields of Tag Initialization.
            tabControl1.Selected += tabControl_Selected;
        }

        private static T AddPart1Control<T>(T control, Control parent, string name, int x, int y, int width) where T : Control
        {
            control.Name = name;
            control.Location = new Point(x, y);
            control.Width = width;
            parent.Controls.Add(control);
            return control;
        }
    }
}
