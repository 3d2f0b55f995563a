using System;
using System.Drawing;
using System.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
    partial class frmMain
    {
        // Finish-tag adoption (tabPage7)
        internal Button txtFinishAdoptionScan;
        internal Button ttnAdoptFinishTag;
        internal TextBox txtFinishAdoptionExistingEPC;
        internal TextBox txtFinishRepairMsg;
        internal ListView lvwPreFinishAuditTrail;

        // Read tags (tabPage9)
        internal Button tmrStartStopReadTag;
        internal Button ttnFinishClearBuffer;
        internal ListView lstTagReadList;
        internal Label lblUniqueReadCount;
        internal System.Windows.Forms.Timer tmrUpdateItemCnt;

        // Clamping (tabPage5)
        internal Button ttnClampInventory;
        internal Label lblTotalTagCnt;
        internal Label lblTagCount;
        internal Label lblInventoryTotalCnt;
        internal Label lblClampingTagDataEntry;
        internal ListView cmbFinishTags;
        internal System.Windows.Forms.Timer tmrClampingReadTagFilter;

        // Scrap & Repair (tabPage16; step pages tabPage17..21 of tabControl2)
        internal Panel jRd97Fnd4M;
        internal Label zKQ9SBYKLJ;
        internal Label nEI9N0n0r2;
        internal Label kQW9M3KngR;
        internal Label Wd89mqZJ6Z;
        internal Label wUVrn4fnuE;
        internal Label V1gr9AHu05;
        internal Label OpKrY6wKZq;
        internal Button lwtrWDPbe3;
        internal Button tmrPwrUnload;
        internal Button tmrPwrLoad;
        internal Label lblScrapAndRepairSalvageTagCnt;
        internal Button ttnScrapAndRepairRemove;
        internal Label QiV9xVwJr5;
        internal Label UYj9owEd6P;
        internal CheckBox chkBoxLabelRemovalDetailsSR;
        internal TextBox txtBoxRemovalLocation;
        internal Button btnSelectNotifyTest;
        internal Button btnNotifyWarning;
        internal TextBox txtBoxScrapArea;
        internal Button btn_SR_Scrap;
        internal Button ttnScrapAndRepair;
        internal FlowLayoutPanel gSO9DClQJy;
        internal RadioButton tglRepair;
        internal RadioButton tglScrap;
        internal RadioButton tglRepairScrapSalvage;
        internal Button b1l90LVb8a;
        internal Button btnSelectWarningMessage;
        internal Button btnSelectLocCode;

        /// <summary>
        /// The Read Tags, Clamping, Finish adoption and Scrap &amp; Repair screens, put on the tab
        /// pages InitializeComponent has created.
        /// </summary>
        private void InitializeComponentPart2()
        {
            Font big = new Font(Font.FontFamily, 14f, FontStyle.Bold);

            // ---- Finish-tag adoption ----
            txtFinishAdoptionScan = new Button { Name = "txtFinishAdoptionScan", Text = "Scan Tag", Location = new Point(520, 10), Size = new Size(140, 40) };
            txtFinishAdoptionScan.Click += btnReadRepairFinish_Click;
            ttnAdoptFinishTag = new Button { Name = "ttnAdoptFinishTag", Text = "START Adoption", Location = new Point(670, 10), Size = new Size(140, 40), Enabled = false };
            ttnAdoptFinishTag.Click += ttnAdoptFinishTag_Click;
            txtFinishAdoptionExistingEPC = new TextBox { Name = "txtFinishAdoptionExistingEPC", ReadOnly = true, Location = new Point(520, 60), Size = new Size(460, 26) };
            txtFinishRepairMsg = new TextBox { Name = "txtFinishRepairMsg", ReadOnly = true, Location = new Point(520, 94), Size = new Size(460, 26) };
            lvwPreFinishAuditTrail = new ListView { Name = "lvwPreFinishAuditTrail", View = View.Details, FullRowSelect = true, Location = new Point(520, 130), Size = new Size(460, 260) };
            lvwPreFinishAuditTrail.Columns.Add("Time", 130);
            lvwPreFinishAuditTrail.Columns.Add("Observation", 90);
            lvwPreFinishAuditTrail.Columns.Add("Comment", 80);
            lvwPreFinishAuditTrail.Columns.Add("Item", 80);
            lvwPreFinishAuditTrail.Columns.Add("Parent Item", 80);
            tabPage7.Controls.AddRange(new Control[] { txtFinishAdoptionScan, ttnAdoptFinishTag, txtFinishAdoptionExistingEPC, txtFinishRepairMsg, lvwPreFinishAuditTrail });

            // ---- Read tags ----
            tmrStartStopReadTag = new Button { Name = "tmrStartStopReadTag", Text = "&Start", Location = new Point(520, 10), Size = new Size(140, 40) };
            tmrStartStopReadTag.Click += tmrStartStopReadTag_Tick;
            ttnFinishClearBuffer = new Button { Name = "ttnFinishClearBuffer", Text = "Clear", Location = new Point(670, 10), Size = new Size(140, 40) };
            ttnFinishClearBuffer.Click += ttnFinishClearBuffer_Click;
            lblUniqueReadCount = new Label { Name = "lblUniqueReadCount", Text = "0", Font = big, AutoSize = true, Location = new Point(820, 18) };
            lstTagReadList = new ListView { Name = "lstTagReadList", View = View.Details, FullRowSelect = true, Location = new Point(520, 60), Size = new Size(460, 330) };
            lstTagReadList.Columns.Add("RFID TAG", 250);
            lstTagReadList.Columns.Add("PART NUMBER", 130);
            lstTagReadList.Columns.Add("COUNT", 60);
            tmrUpdateItemCnt = new System.Windows.Forms.Timer(components) { Interval = 1000 };
            tmrUpdateItemCnt.Tick += tmrReadRate_Tick;
            tabPage9.Controls.AddRange(new Control[] { tmrStartStopReadTag, ttnFinishClearBuffer, lblUniqueReadCount, lstTagReadList });

            // ---- Clamping ----
            ttnClampInventory = new Button { Name = "ttnClampInventory", Text = "&Clamping Start/Stop", Location = new Point(520, 10), Size = new Size(180, 40) };
            ttnClampInventory.Click += ttnClampInventory_Click;
            Label plantCaption = new Label { Text = "Plant tags:", AutoSize = true, Location = new Point(520, 62) };
            lblTotalTagCnt = new Label { Name = "lblTotalTagCnt", Text = "0", Font = big, AutoSize = true, Location = new Point(610, 58) };
            Label otherCaption = new Label { Text = "Other tags:", AutoSize = true, Location = new Point(680, 62) };
            lblTagCount = new Label { Name = "lblTagCount", Text = "0", Font = big, AutoSize = true, Location = new Point(770, 58) };
            Label totalCaption = new Label { Text = "Total:", AutoSize = true, Location = new Point(840, 62) };
            lblInventoryTotalCnt = new Label { Name = "lblInventoryTotalCnt", Text = "0", Font = big, AutoSize = true, Location = new Point(900, 58) };
            lblClampingTagDataEntry = new Label { Name = "lblClampingTagDataEntry", AutoSize = false, Location = new Point(520, 92), Size = new Size(460, 26) };
            cmbFinishTags = new ListView { Name = "cmbFinishTags", View = View.Details, FullRowSelect = true, Location = new Point(520, 124), Size = new Size(460, 266) };
            cmbFinishTags.Columns.Add("EPC", 200);
            cmbFinishTags.Columns.Add("Type", 120);
            cmbFinishTags.Columns.Add("Message", 120);
            tmrClampingReadTagFilter = new System.Windows.Forms.Timer(components) { Interval = 5000 };
            tmrClampingReadTagFilter.Tick += StatusTimer_Tick;
            tabPage5.Controls.AddRange(new Control[] { ttnClampInventory, plantCaption, lblTotalTagCnt, otherCaption, lblTagCount, totalCaption, lblInventoryTotalCnt, lblClampingTagDataEntry, cmbFinishTags });

            // ---- Scrap & Repair: results, counters, navigation, pallet, notify/scrap-area ----
            jRd97Fnd4M = new Panel { Name = "jRd97Fnd4M", Location = new Point(10, 10), Size = new Size(460, 130), BorderStyle = BorderStyle.FixedSingle };
            zKQ9SBYKLJ = new Label { Name = "zKQ9SBYKLJ", AutoSize = false, Location = new Point(4, 4), Size = new Size(450, 24) };
            nEI9N0n0r2 = new Label { Name = "nEI9N0n0r2", AutoSize = false, Location = new Point(4, 32), Size = new Size(450, 24) };
            kQW9M3KngR = new Label { Name = "kQW9M3KngR", AutoSize = false, Location = new Point(4, 60), Size = new Size(450, 24) };
            Wd89mqZJ6Z = new Label { Name = "Wd89mqZJ6Z", AutoSize = false, Location = new Point(4, 88), Size = new Size(450, 24) };
            jRd97Fnd4M.Controls.AddRange(new Control[] { zKQ9SBYKLJ, nEI9N0n0r2, kQW9M3KngR, Wd89mqZJ6Z });

            QiV9xVwJr5 = new Label { Name = "QiV9xVwJr5", AutoSize = false, Location = new Point(10, 150), Size = new Size(460, 24) };
            UYj9owEd6P = new Label { Name = "UYj9owEd6P", AutoSize = false, Location = new Point(10, 178), Size = new Size(460, 24) };

            Label scrapCaption = new Label { Text = "Scrap:", AutoSize = true, Location = new Point(10, 214) };
            wUVrn4fnuE = new Label { Name = "wUVrn4fnuE", Text = "0", Font = big, AutoSize = true, Location = new Point(70, 210) };
            Label storageCaption = new Label { Text = "Long term:", AutoSize = true, Location = new Point(140, 214) };
            V1gr9AHu05 = new Label { Name = "V1gr9AHu05", Text = "0", Font = big, AutoSize = true, Location = new Point(220, 210) };
            Label repairCaption = new Label { Text = "Repair:", AutoSize = true, Location = new Point(290, 214) };
            OpKrY6wKZq = new Label { Name = "OpKrY6wKZq", Text = "0", Font = big, AutoSize = true, Location = new Point(350, 210) };
            lwtrWDPbe3 = new Button { Name = "lwtrWDPbe3", Text = "Reset Counters", Location = new Point(10, 244), Size = new Size(140, 36), Enabled = false };
            lwtrWDPbe3.Click += udtForceSR_Click;

            tmrPwrUnload = new Button { Name = "tmrPwrUnload", Text = "< Back", Location = new Point(160, 244), Size = new Size(100, 36), Enabled = false };
            tmrPwrUnload.Click += tmrPwrUnload_Tick;
            tmrPwrLoad = new Button { Name = "tmrPwrLoad", Text = "Next >", Location = new Point(270, 244), Size = new Size(100, 36), Enabled = false };
            tmrPwrLoad.Click += tmrPwrLoad_Tick;

            Label salvageCaption = new Label { Text = "Salvage pallet:", AutoSize = true, Location = new Point(10, 296) };
            lblScrapAndRepairSalvageTagCnt = new Label { Name = "lblScrapAndRepairSalvageTagCnt", Text = "0", Font = big, AutoSize = true, Location = new Point(110, 292) };
            ttnScrapAndRepairRemove = new Button { Name = "ttnScrapAndRepairRemove", Text = "Close Pallet", Location = new Point(180, 288), Size = new Size(140, 36), Enabled = false };
            ttnScrapAndRepairRemove.Click += ClosePalletButton_Click;

            chkBoxLabelRemovalDetailsSR = new CheckBox { Name = "chkBoxLabelRemovalDetailsSR", Text = "Notify provider", AutoSize = true, Location = new Point(10, 340) };
            txtBoxRemovalLocation = new TextBox { Name = "txtBoxRemovalLocation", ReadOnly = true, Location = new Point(140, 338), Size = new Size(180, 26), Visible = false };
            btnSelectNotifyTest = new Button { Name = "btnSelectNotifyTest", Text = "Select...", Location = new Point(330, 336), Size = new Size(70, 30) };
            btnSelectNotifyTest.Click += btnSelectNotifyTest_Click;
            btnNotifyWarning = new Button { Name = "btnNotifyWarning", Text = "Clear", Location = new Point(405, 336), Size = new Size(65, 30) };
            btnNotifyWarning.Click += btnNotifyWarning_Click;

            Label scrapAreaCaption = new Label { Text = "Scrap area:", AutoSize = true, Location = new Point(10, 380) };
            txtBoxScrapArea = new TextBox { Name = "txtBoxScrapArea", ReadOnly = true, Location = new Point(140, 376), Size = new Size(180, 26) };
            btn_SR_Scrap = new Button { Name = "btn_SR_Scrap", Text = "Select...", Location = new Point(330, 374), Size = new Size(70, 30) };
            btn_SR_Scrap.Click += btnSelectWealthCertificate_Click;

            tabPage16.Controls.AddRange(new Control[] { jRd97Fnd4M, QiV9xVwJr5, UYj9owEd6P, scrapCaption, wUVrn4fnuE, storageCaption, V1gr9AHu05, repairCaption, OpKrY6wKZq, lwtrWDPbe3, tmrPwrUnload, tmrPwrLoad,
                salvageCaption, lblScrapAndRepairSalvageTagCnt, ttnScrapAndRepairRemove, chkBoxLabelRemovalDetailsSR, txtBoxRemovalLocation, btnSelectNotifyTest, btnNotifyWarning, scrapAreaCaption, txtBoxScrapArea, btn_SR_Scrap });

            // ---- Scrap & Repair step pages ----
            tabPage17.Text = "Read Tag";
            ttnScrapAndRepair = new Button { Name = "ttnScrapAndRepair", Text = "Scan Tag", Font = big, Location = new Point(10, 60), Size = new Size(200, 60) };
            ttnScrapAndRepair.Click += ttnScrapAndRepair_Click;
            tabPage17.Controls.Add(ttnScrapAndRepair);

            tabPage18.Text = "Location";
            tabPage18.Controls.Add(panelTouchInterface1);
            panelTouchInterface1.Location = new Point(4, 4);
            panelTouchInterface1.Size = new Size(510, 460);
            panelTouchInterface1.LocationSelected += SelectWarningMessage;

            tabPage19.Text = "Defect";
            tabPage19.Controls.Add(buttonList1);
            buttonList1.Location = new Point(4, 4);
            buttonList1.Size = new Size(510, 460);
            buttonList1.ButtonPressed += ChangeItemCount;

            tabPage21.Text = "Quantity";
            tabPage21.Controls.Add(buttonList2);
            buttonList2.Location = new Point(4, 4);
            buttonList2.Size = new Size(510, 300);
            buttonList2.ButtonPressed += SetDefectCode;

            tabPage20.Text = "Outcome";
            gSO9DClQJy = new FlowLayoutPanel { Name = "gSO9DClQJy", FlowDirection = FlowDirection.TopDown, Location = new Point(250, 10), Size = new Size(260, 130) };
            tglRepair = new RadioButton { Name = "tglRepair", Text = "Repair (Keep In System)", AutoSize = true };
            tglRepair.CheckedChanged += ttnRepPwr_CheckedChanged;
            tglScrap = new RadioButton { Name = "tglScrap", Text = "Lab / QC", AutoSize = true };
            tglScrap.CheckedChanged += ttnScrapPowerReject_CheckedChanged;
            tglRepairScrapSalvage = new RadioButton { Name = "tglRepairScrapSalvage", Text = "Long Term Storage", AutoSize = true };
            tglRepairScrapSalvage.CheckedChanged += ttnScrapSalvage_CheckedChanged;
            gSO9DClQJy.Controls.AddRange(new Control[] { tglRepair, tglScrap, tglRepairScrapSalvage });
            b1l90LVb8a = new Button { Name = "b1l90LVb8a", Text = "Submit", Location = new Point(250, 150), Size = new Size(260, 40), Visible = false };
            b1l90LVb8a.Click += ttnSaveRepairs_Click;
            btnSelectWarningMessage = new Button { Name = "btnSelectWarningMessage", Text = "Submit RG", Location = new Point(250, 200), Size = new Size(260, 40), Visible = false };
            btnSelectLocCode = new Button { Name = "btnSelectLocCode", Text = "Add another location", Location = new Point(250, 250), Size = new Size(260, 40) };
            btnSelectLocCode.Click += ttnSelectLocCode_Click;
            tabPage20.Controls.AddRange(new Control[] { gSO9DClQJy, b1l90LVb8a, btnSelectWarningMessage, btnSelectLocCode });
        }
    }
}
