namespace CabineTRACK.CALVENEX.RGStation {
    using System;
    
    
    public partial class frmOptions : System.Windows.Forms.Form {
        
        private void ExpectedProcCode_CheckedChanged(object sender, global::System.EventArgs e) {
            if (HiddenStrings.StringTable.nsualCT6S6(292)) {
                global::System.Windows.Forms.CheckBox val = sender as global::System.Windows.Forms.CheckBox;
                if (val != null) {
                    val.Image = val.Checked ? global::CabineTRACK.CALVENEX.RGStation.Properties.Resources.CheckSmall : global::CabineTRACK.CALVENEX.RGStation.Properties.Resources.DeleteSmall;
                    string text = val.Tag as string;
                    if (((text != null) 
                                && (text == HiddenStrings.StringTable.GetString(1388)))) {
                        this.pnlDefectLocation.Enabled = val.Checked;
                    }
                    else if (((text != null) 
                                && (text == HiddenStrings.StringTable.GetString(4260)))) {
                        this.pnlStained.Enabled = val.Checked;
                    }
                    else if (((text != null) 
                                && (text == HiddenStrings.StringTable.GetString(4266)))) {
                        this.pnlFinished.Enabled = val.Checked;
                    }
                    else if (((text != null) 
                                && (text == HiddenStrings.StringTable.GetString(4272)))) {
                        this.pnlGlazed.Enabled = val.Checked;
                    }
                }
            }
        }
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (components != null))) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();
            this.tlpMain = new global::System.Windows.Forms.TableLayoutPanel();
            this.lblPageCaption = new global::System.Windows.Forms.Label();
            this.pnlNavigation = new global::System.Windows.Forms.Panel();
            this.btnNav1 = new global::System.Windows.Forms.Button();
            this.btnNav2 = new global::System.Windows.Forms.Button();
            this.btnNav3 = new global::System.Windows.Forms.Button();
            this.btnNav4 = new global::System.Windows.Forms.Button();
            this.btnNav5 = new global::System.Windows.Forms.Button();
            this.btnNav6 = new global::System.Windows.Forms.Button();
            this.btnOK = new global::System.Windows.Forms.Button();
            this.btnCancel = new global::System.Windows.Forms.Button();
            this.tabOptions = new global::System.Windows.Forms.TabControl();
            this.tabNetwork = new global::System.Windows.Forms.TabPage();
            this.tabTagEncoding = new global::System.Windows.Forms.TabPage();
            this.tabShifts = new global::System.Windows.Forms.TabPage();
            this.tabDatabase = new global::System.Windows.Forms.TabPage();
            this.tabModes = new global::System.Windows.Forms.TabPage();
            this.tabScrapRepair = new global::System.Windows.Forms.TabPage();
            this.tabPasswords = new global::System.Windows.Forms.TabPage();
            this.tabTxPower = new global::System.Windows.Forms.TabPage();
            this.tabGeneral = new global::System.Windows.Forms.TabPage();
            this.lblHostIPAddress = new global::System.Windows.Forms.Label();
            this.txtHostIPAddress = new global::System.Windows.Forms.TextBox();
            this.lblReaderSerialNumber = new global::System.Windows.Forms.Label();
            this.cboReaderSerialNumber = new global::System.Windows.Forms.ComboBox();
            this.grpBadgeReader = new global::System.Windows.Forms.GroupBox();
            this.optBadgeReaderUSB = new global::System.Windows.Forms.RadioButton();
            this.optBadgeReaderSerial = new global::System.Windows.Forms.RadioButton();
            this.cboBadgeReaderComPort = new global::System.Windows.Forms.ComboBox();
            this.lblMfrCode = new global::System.Windows.Forms.Label();
            this.txtMfrCode = new global::System.Windows.Forms.TextBox();
            this.lblPlantCode = new global::System.Windows.Forms.Label();
            this.txtPlantCode = new global::System.Windows.Forms.TextBox();
            this.lblStationId = new global::System.Windows.Forms.Label();
            this.txtStationId = new global::System.Windows.Forms.TextBox();
            this.lblFilterValue = new global::System.Windows.Forms.Label();
            this.cboFilterValue = new global::System.Windows.Forms.ComboBox();
            this.lblShift1Start = new global::System.Windows.Forms.Label();
            this.dtpShift1Start = new global::System.Windows.Forms.DateTimePicker();
            this.lblShift2Start = new global::System.Windows.Forms.Label();
            this.dtpShift2Start = new global::System.Windows.Forms.DateTimePicker();
            this.lblShift3Start = new global::System.Windows.Forms.Label();
            this.dtpShift3Start = new global::System.Windows.Forms.DateTimePicker();
            this.grpDatabase = new global::System.Windows.Forms.GroupBox();
            this.lblDataSource = new global::System.Windows.Forms.Label();
            this.txtDataSource = new global::System.Windows.Forms.TextBox();
            this.lblSnapshotCatalog = new global::System.Windows.Forms.Label();
            this.txtSnapshotCatalog = new global::System.Windows.Forms.TextBox();
            this.chkSqlAuthentication = new global::System.Windows.Forms.CheckBox();
            this.grpSqlLogin = new global::System.Windows.Forms.GroupBox();
            this.lblSqlUser = new global::System.Windows.Forms.Label();
            this.txtSqlUser = new global::System.Windows.Forms.TextBox();
            this.lblSqlPassword = new global::System.Windows.Forms.Label();
            this.txtSqlPassword = new global::System.Windows.Forms.TextBox();
            this.btnTestConnection = new global::System.Windows.Forms.Button();
            this.tlpModes = new global::System.Windows.Forms.TableLayoutPanel();
            this.lblModeHeader1 = new global::System.Windows.Forms.Label();
            this.lblModeHeader2 = new global::System.Windows.Forms.Label();
            this.lblModeHeader3 = new global::System.Windows.Forms.Label();
            this.lblMode1 = new global::System.Windows.Forms.Label();
            this.chkMode1 = new global::System.Windows.Forms.CheckBox();
            this.optMode1 = new global::System.Windows.Forms.RadioButton();
            this.lblMode2 = new global::System.Windows.Forms.Label();
            this.chkMode2 = new global::System.Windows.Forms.CheckBox();
            this.optMode2 = new global::System.Windows.Forms.RadioButton();
            this.lblMode3 = new global::System.Windows.Forms.Label();
            this.chkMode3 = new global::System.Windows.Forms.CheckBox();
            this.optMode3 = new global::System.Windows.Forms.RadioButton();
            this.lblMode4 = new global::System.Windows.Forms.Label();
            this.chkMode4 = new global::System.Windows.Forms.CheckBox();
            this.optMode4 = new global::System.Windows.Forms.RadioButton();
            this.lblMode5 = new global::System.Windows.Forms.Label();
            this.chkMode5 = new global::System.Windows.Forms.CheckBox();
            this.optMode5 = new global::System.Windows.Forms.RadioButton();
            this.lblMode6 = new global::System.Windows.Forms.Label();
            this.chkMode6 = new global::System.Windows.Forms.CheckBox();
            this.optMode6 = new global::System.Windows.Forms.RadioButton();
            this.lblMode7 = new global::System.Windows.Forms.Label();
            this.chkMode7 = new global::System.Windows.Forms.CheckBox();
            this.optMode7 = new global::System.Windows.Forms.RadioButton();
            this.lblMode8 = new global::System.Windows.Forms.Label();
            this.chkMode8 = new global::System.Windows.Forms.CheckBox();
            this.optMode8 = new global::System.Windows.Forms.RadioButton();
            this.lblMode9 = new global::System.Windows.Forms.Label();
            this.chkMode9 = new global::System.Windows.Forms.CheckBox();
            this.lblMode10 = new global::System.Windows.Forms.Label();
            this.chkMode10 = new global::System.Windows.Forms.CheckBox();
            this.tlpScrapRepair = new global::System.Windows.Forms.TableLayoutPanel();
            this.chkScrapEnabled = new global::System.Windows.Forms.CheckBox();
            this.chkSalvageEnabled = new global::System.Windows.Forms.CheckBox();
            this.chkLongTermStorageEnabled = new global::System.Windows.Forms.CheckBox();
            this.chkProviderLocationEnabled = new global::System.Windows.Forms.CheckBox();
            this.chkScrapAreaEnabled = new global::System.Windows.Forms.CheckBox();
            this.lblScrapAreaGroup = new global::System.Windows.Forms.Label();
            this.txtScrapAreaGroup = new global::System.Windows.Forms.TextBox();
            this.grpRepair = new global::System.Windows.Forms.GroupBox();
            this.lblMaxRepairCount = new global::System.Windows.Forms.Label();
            this.txtMaxRepairCount = new global::System.Windows.Forms.TextBox();
            this.chkExpectedProcCode0 = new global::System.Windows.Forms.CheckBox();
            this.chkExpectedProcCode1 = new global::System.Windows.Forms.CheckBox();
            this.chkExpectedProcCode2 = new global::System.Windows.Forms.CheckBox();
            this.chkExpectedProcCode3 = new global::System.Windows.Forms.CheckBox();
            this.pnlDefectLocation = new global::System.Windows.Forms.Panel();
            this.lblDefectLocationCode = new global::System.Windows.Forms.Label();
            this.txtDefectLocationCode = new global::System.Windows.Forms.TextBox();
            this.lblDefectLocationType = new global::System.Windows.Forms.Label();
            this.txtDefectLocationType = new global::System.Windows.Forms.TextBox();
            this.pnlStained = new global::System.Windows.Forms.Panel();
            this.lblDefectLocationCodeStained = new global::System.Windows.Forms.Label();
            this.txtDefectLocationCodeStained = new global::System.Windows.Forms.TextBox();
            this.lblDefectLocationTypeStained = new global::System.Windows.Forms.Label();
            this.txtDefectLocationTypeStained = new global::System.Windows.Forms.TextBox();
            this.pnlFinished = new global::System.Windows.Forms.Panel();
            this.lblDefectLocationCodeFinished = new global::System.Windows.Forms.Label();
            this.txtDefectLocationCodeFinished = new global::System.Windows.Forms.TextBox();
            this.lblDefectLocationTypeFinished = new global::System.Windows.Forms.Label();
            this.txtDefectLocationTypeFinished = new global::System.Windows.Forms.TextBox();
            this.pnlGlazed = new global::System.Windows.Forms.Panel();
            this.lblDefectLocationCodeGlazed = new global::System.Windows.Forms.Label();
            this.txtDefectLocationCodeGlazed = new global::System.Windows.Forms.TextBox();
            this.lblDefectLocationTypeGlazed = new global::System.Windows.Forms.Label();
            this.txtDefectLocationTypeGlazed = new global::System.Windows.Forms.TextBox();
            this.grpPassword = new global::System.Windows.Forms.GroupBox();
            this.lblCurrentPassword = new global::System.Windows.Forms.Label();
            this.txtCurrentPassword = new global::System.Windows.Forms.TextBox();
            this.lblNewPassword = new global::System.Windows.Forms.Label();
            this.txtNewPassword = new global::System.Windows.Forms.TextBox();
            this.lblConfirmPassword = new global::System.Windows.Forms.Label();
            this.txtConfirmPassword = new global::System.Windows.Forms.TextBox();
            this.btnChangePassword = new global::System.Windows.Forms.Button();
            this.grpPassword2 = new global::System.Windows.Forms.GroupBox();
            this.lblCurrentPassword2 = new global::System.Windows.Forms.Label();
            this.txtCurrentPassword2 = new global::System.Windows.Forms.TextBox();
            this.lblNewPassword2 = new global::System.Windows.Forms.Label();
            this.txtNewPassword2 = new global::System.Windows.Forms.TextBox();
            this.lblConfirmPassword2 = new global::System.Windows.Forms.Label();
            this.txtConfirmPassword2 = new global::System.Windows.Forms.TextBox();
            this.btnChangePassword2 = new global::System.Windows.Forms.Button();
            this.grpPassword4 = new global::System.Windows.Forms.GroupBox();
            this.lblCurrentPassword4 = new global::System.Windows.Forms.Label();
            this.txtCurrentPassword4 = new global::System.Windows.Forms.TextBox();
            this.lblNewPassword4 = new global::System.Windows.Forms.Label();
            this.txtNewPassword4 = new global::System.Windows.Forms.TextBox();
            this.lblConfirmPassword4 = new global::System.Windows.Forms.Label();
            this.txtConfirmPassword4 = new global::System.Windows.Forms.TextBox();
            this.btnChangePassword4 = new global::System.Windows.Forms.Button();
            this.tlpTxPower = new global::System.Windows.Forms.TableLayoutPanel();
            this.lblTxPower1 = new global::System.Windows.Forms.Label();
            this.lblTxPower2 = new global::System.Windows.Forms.Label();
            this.lblTxPower3 = new global::System.Windows.Forms.Label();
            this.lblTxPower4 = new global::System.Windows.Forms.Label();
            this.lblTxPower5 = new global::System.Windows.Forms.Label();
            this.lblTxPower6 = new global::System.Windows.Forms.Label();
            this.lblTxPower7 = new global::System.Windows.Forms.Label();
            this.lblTxPower8 = new global::System.Windows.Forms.Label();
            this.lblTxPower9 = new global::System.Windows.Forms.Label();
            this.lblTxPower10 = new global::System.Windows.Forms.Label();
            this.lblTxPower11 = new global::System.Windows.Forms.Label();
            this.lblTxPower12 = new global::System.Windows.Forms.Label();
            this.txtRecodeTxPower = new global::System.Windows.Forms.TextBox();
            this.txtInitializeTxPower = new global::System.Windows.Forms.TextBox();
            this.txtClampingTxPower = new global::System.Windows.Forms.TextBox();
            this.txtScrapRepairTxPower = new global::System.Windows.Forms.TextBox();
            this.txtAutoPOTSTxPower = new global::System.Windows.Forms.TextBox();
            this.txtInitPlacardTxPower = new global::System.Windows.Forms.TextBox();
            this.txtFinishRepairTxPower = new global::System.Windows.Forms.TextBox();
            this.txtKillTxPower = new global::System.Windows.Forms.TextBox();
            this.txtReadTxPower = new global::System.Windows.Forms.TextBox();
            this.txtSingleTagRSSITxPower = new global::System.Windows.Forms.TextBox();
            this.chkRecodeReasonRequired = new global::System.Windows.Forms.CheckBox();
            this.grpDuplicateTag = new global::System.Windows.Forms.GroupBox();
            this.optDuplicateTagIgnore = new global::System.Windows.Forms.RadioButton();
            this.optDuplicateTagWarnAndDisable = new global::System.Windows.Forms.RadioButton();
            this.lblInactivityTimeout = new global::System.Windows.Forms.Label();
            this.dtpInactivityTimeout = new global::System.Windows.Forms.DateTimePicker();
            this.btnTimeoutUp = new global::System.Windows.Forms.Button();
            this.btnTimeoutDown = new global::System.Windows.Forms.Button();
            this.textBox1 = new global::System.Windows.Forms.TextBox();
            this.textBox2 = new global::System.Windows.Forms.TextBox();
            this.textBox3 = new global::System.Windows.Forms.TextBox();
            this.textBox4 = new global::System.Windows.Forms.TextBox();
            this.textBox5 = new global::System.Windows.Forms.TextBox();
            this.textBox6 = new global::System.Windows.Forms.TextBox();
            this.textBox7 = new global::System.Windows.Forms.TextBox();
            this.label1 = new global::System.Windows.Forms.Label();
            this.label2 = new global::System.Windows.Forms.Label();
            this.label3 = new global::System.Windows.Forms.Label();
            this.label4 = new global::System.Windows.Forms.Label();
            this.label5 = new global::System.Windows.Forms.Label();
            this.label6 = new global::System.Windows.Forms.Label();
            this.label7 = new global::System.Windows.Forms.Label();
            this.label8 = new global::System.Windows.Forms.Label();
            this.label9 = new global::System.Windows.Forms.Label();
            this.label10 = new global::System.Windows.Forms.Label();
            this.label11 = new global::System.Windows.Forms.Label();
            this.label12 = new global::System.Windows.Forms.Label();
            this.label13 = new global::System.Windows.Forms.Label();
            this.button1 = new global::System.Windows.Forms.Button();
            this.button2 = new global::System.Windows.Forms.Button();
            this.button3 = new global::System.Windows.Forms.Button();
            this.button4 = new global::System.Windows.Forms.Button();
            this.button5 = new global::System.Windows.Forms.Button();
            this.button6 = new global::System.Windows.Forms.Button();
            this.checkBox1 = new global::System.Windows.Forms.CheckBox();
            this.checkBox2 = new global::System.Windows.Forms.CheckBox();
            this.imlIcons = new global::System.Windows.Forms.ImageList(this.components);
            this.tlpMain.SuspendLayout();
            this.pnlNavigation.SuspendLayout();
            this.tabOptions.SuspendLayout();
            this.tlpModes.SuspendLayout();
            this.tlpScrapRepair.SuspendLayout();
            this.tlpTxPower.SuspendLayout();
            this.grpBadgeReader.SuspendLayout();
            this.grpDatabase.SuspendLayout();
            this.grpSqlLogin.SuspendLayout();
            this.grpRepair.SuspendLayout();
            this.grpPassword.SuspendLayout();
            this.grpPassword2.SuspendLayout();
            this.grpPassword4.SuspendLayout();
            this.grpDuplicateTag.SuspendLayout();
            this.SuspendLayout();
            // 
            // imlIcons
            // 
            this.imlIcons.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imlIcons.ImageSize = new global::System.Drawing.Size(16, 16);
            this.imlIcons.Images.Add(global::CabineTRACK.CALVENEX.RGStation.Properties.Resources.CheckSmall);
            this.imlIcons.Images.Add(global::CabineTRACK.CALVENEX.RGStation.Properties.Resources.DeleteSmall);
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 4;
            this.tlpMain.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 190F));
            this.tlpMain.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 150F));
            this.tlpMain.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 150F));
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 44F));
            this.tlpMain.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpMain.Controls.Add(this.lblPageCaption, 0, 0);
            this.tlpMain.SetColumnSpan(this.lblPageCaption, 4);
            this.tlpMain.Controls.Add(this.pnlNavigation, 0, 1);
            this.tlpMain.Controls.Add(this.tabOptions, 1, 1);
            this.tlpMain.SetColumnSpan(this.tabOptions, 3);
            this.tlpMain.Controls.Add(this.btnOK, 2, 2);
            this.tlpMain.Controls.Add(this.btnCancel, 3, 2);
            this.tlpMain.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.TabIndex = 1;
            // 
            // lblPageCaption
            // 
            this.lblPageCaption.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.lblPageCaption.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 15.75F, global::System.Drawing.FontStyle.Bold);
            this.lblPageCaption.Name = "lblPageCaption";
            this.lblPageCaption.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlNavigation
            // 
            this.pnlNavigation.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.pnlNavigation.Name = "pnlNavigation";
            this.pnlNavigation.Controls.Add(this.btnNav6);
            this.pnlNavigation.Controls.Add(this.btnNav5);
            this.pnlNavigation.Controls.Add(this.btnNav4);
            this.pnlNavigation.Controls.Add(this.btnNav3);
            this.pnlNavigation.Controls.Add(this.btnNav2);
            this.pnlNavigation.Controls.Add(this.btnNav1);
            // 
            // btnNav1
            // 
            this.btnNav1.Name = "btnNav1";
            this.btnNav1.Size = new global::System.Drawing.Size(190, 60);
            this.btnNav1.TabIndex = 2;
            this.btnNav1.Text = "Network";
            this.btnNav1.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.btnNav1.Click += new global::System.EventHandler(this.NavButton_Click);
            // 
            // btnNav2
            // 
            this.btnNav2.Name = "btnNav2";
            this.btnNav2.Size = new global::System.Drawing.Size(190, 60);
            this.btnNav2.TabIndex = 3;
            this.btnNav2.Text = "Tag Encoding";
            this.btnNav2.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.btnNav2.Click += new global::System.EventHandler(this.NavButton_Click);
            // 
            // btnNav3
            // 
            this.btnNav3.Name = "btnNav3";
            this.btnNav3.Size = new global::System.Drawing.Size(190, 60);
            this.btnNav3.TabIndex = 4;
            this.btnNav3.Text = "Shifts";
            this.btnNav3.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.btnNav3.Click += new global::System.EventHandler(this.NavButton_Click);
            // 
            // btnNav4
            // 
            this.btnNav4.Name = "btnNav4";
            this.btnNav4.Size = new global::System.Drawing.Size(190, 60);
            this.btnNav4.TabIndex = 5;
            this.btnNav4.Text = "Database";
            this.btnNav4.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.btnNav4.Click += new global::System.EventHandler(this.NavButton_Click);
            // 
            // btnNav5
            // 
            this.btnNav5.Name = "btnNav5";
            this.btnNav5.Size = new global::System.Drawing.Size(190, 60);
            this.btnNav5.TabIndex = 6;
            this.btnNav5.Text = "Modes";
            this.btnNav5.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.btnNav5.Click += new global::System.EventHandler(this.NavButton_Click);
            // 
            // btnNav6
            // 
            this.btnNav6.Name = "btnNav6";
            this.btnNav6.Size = new global::System.Drawing.Size(190, 60);
            this.btnNav6.TabIndex = 7;
            this.btnNav6.Text = "General";
            this.btnNav6.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.btnNav6.Click += new global::System.EventHandler(this.NavButton_Click);
            // 
            // btnOK
            // 
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.btnOK.Click += new global::System.EventHandler(this.btnOK_Click);
            this.btnCancel.Click += new global::System.EventHandler(this.btnCancel_Click);
            // 
            // tabOptions
            // 
            this.tabOptions.Controls.Add(this.tabNetwork);
            this.tabOptions.Controls.Add(this.tabTagEncoding);
            this.tabOptions.Controls.Add(this.tabShifts);
            this.tabOptions.Controls.Add(this.tabDatabase);
            this.tabOptions.Controls.Add(this.tabModes);
            this.tabOptions.Controls.Add(this.tabScrapRepair);
            this.tabOptions.Controls.Add(this.tabPasswords);
            this.tabOptions.Controls.Add(this.tabTxPower);
            this.tabOptions.Controls.Add(this.tabGeneral);
            this.tabOptions.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.SelectedIndex = 0;
            // 
            // tabNetwork
            // 
            this.tabNetwork.Name = "tabNetwork";
            this.tabNetwork.TabIndex = 10;
            this.tabNetwork.Text = "Network";
            this.tabNetwork.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabNetwork.UseVisualStyleBackColor = true;
            // 
            // tabTagEncoding
            // 
            this.tabTagEncoding.Name = "tabTagEncoding";
            this.tabTagEncoding.TabIndex = 11;
            this.tabTagEncoding.Text = "Tag Encoding";
            this.tabTagEncoding.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabTagEncoding.UseVisualStyleBackColor = true;
            // 
            // tabShifts
            // 
            this.tabShifts.Name = "tabShifts";
            this.tabShifts.TabIndex = 12;
            this.tabShifts.Text = "Shifts";
            this.tabShifts.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabShifts.UseVisualStyleBackColor = true;
            // 
            // tabDatabase
            // 
            this.tabDatabase.Name = "tabDatabase";
            this.tabDatabase.TabIndex = 13;
            this.tabDatabase.Text = "Database";
            this.tabDatabase.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabDatabase.UseVisualStyleBackColor = true;
            // 
            // tabModes
            // 
            this.tabModes.Name = "tabModes";
            this.tabModes.TabIndex = 14;
            this.tabModes.Text = "Modes";
            this.tabModes.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabModes.UseVisualStyleBackColor = true;
            // 
            // tabScrapRepair
            // 
            this.tabScrapRepair.Name = "tabScrapRepair";
            this.tabScrapRepair.TabIndex = 15;
            this.tabScrapRepair.Text = "Scrap/Repair";
            this.tabScrapRepair.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabScrapRepair.UseVisualStyleBackColor = true;
            // 
            // tabPasswords
            // 
            this.tabPasswords.Name = "tabPasswords";
            this.tabPasswords.TabIndex = 16;
            this.tabPasswords.Text = "Passwords";
            this.tabPasswords.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabPasswords.UseVisualStyleBackColor = true;
            // 
            // tabTxPower
            // 
            this.tabTxPower.Name = "tabTxPower";
            this.tabTxPower.TabIndex = 17;
            this.tabTxPower.Text = "Transmit Power";
            this.tabTxPower.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabTxPower.UseVisualStyleBackColor = true;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.TabIndex = 18;
            this.tabGeneral.Text = "General";
            this.tabGeneral.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // lblHostIPAddress
            // 
            this.lblHostIPAddress.Location = new global::System.Drawing.Point(20, 24);
            this.lblHostIPAddress.Name = "lblHostIPAddress";
            this.lblHostIPAddress.Size = new global::System.Drawing.Size(200, 26);
            this.lblHostIPAddress.Text = "Host IP address:";
            this.tabNetwork.Controls.Add(this.lblHostIPAddress);
            // 
            // txtHostIPAddress
            // 
            this.txtHostIPAddress.Location = new global::System.Drawing.Point(230, 20);
            this.txtHostIPAddress.Name = "txtHostIPAddress";
            this.txtHostIPAddress.Size = new global::System.Drawing.Size(220, 26);
            this.txtHostIPAddress.TabIndex = 19;
            this.tabNetwork.Controls.Add(this.txtHostIPAddress);
            // 
            // lblReaderSerialNumber
            // 
            this.lblReaderSerialNumber.Location = new global::System.Drawing.Point(20, 64);
            this.lblReaderSerialNumber.Name = "lblReaderSerialNumber";
            this.lblReaderSerialNumber.Size = new global::System.Drawing.Size(200, 26);
            this.lblReaderSerialNumber.Text = "Tag reader:";
            this.tabNetwork.Controls.Add(this.lblReaderSerialNumber);
            // 
            // cboReaderSerialNumber
            // 
            this.cboReaderSerialNumber.Location = new global::System.Drawing.Point(230, 60);
            this.cboReaderSerialNumber.Name = "cboReaderSerialNumber";
            this.cboReaderSerialNumber.Size = new global::System.Drawing.Size(220, 28);
            this.cboReaderSerialNumber.TabIndex = 20;
            this.tabNetwork.Controls.Add(this.cboReaderSerialNumber);
            // 
            // grpBadgeReader
            // 
            this.grpBadgeReader.Location = new global::System.Drawing.Point(20, 104);
            this.grpBadgeReader.Name = "grpBadgeReader";
            this.grpBadgeReader.Size = new global::System.Drawing.Size(430, 130);
            this.grpBadgeReader.TabIndex = 21;
            this.grpBadgeReader.Text = "Badge reader";
            this.tabNetwork.Controls.Add(this.grpBadgeReader);
            // 
            // optBadgeReaderUSB
            // 
            this.optBadgeReaderUSB.Location = new global::System.Drawing.Point(16, 30);
            this.optBadgeReaderUSB.Name = "optBadgeReaderUSB";
            this.optBadgeReaderUSB.Size = new global::System.Drawing.Size(200, 30);
            this.optBadgeReaderUSB.TabIndex = 22;
            this.optBadgeReaderUSB.Text = "USB";
            this.grpBadgeReader.Controls.Add(this.optBadgeReaderUSB);
            this.optBadgeReaderUSB.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.optBadgeReaderUSB.CheckedChanged += new global::System.EventHandler(this.RadioButtonImage_CheckedChanged);
            // 
            // optBadgeReaderSerial
            // 
            this.optBadgeReaderSerial.Location = new global::System.Drawing.Point(16, 76);
            this.optBadgeReaderSerial.Name = "optBadgeReaderSerial";
            this.optBadgeReaderSerial.Size = new global::System.Drawing.Size(120, 30);
            this.optBadgeReaderSerial.TabIndex = 23;
            this.optBadgeReaderSerial.Text = "Serial";
            this.grpBadgeReader.Controls.Add(this.optBadgeReaderSerial);
            this.optBadgeReaderSerial.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.optBadgeReaderSerial.CheckedChanged += new global::System.EventHandler(this.SerialReader_CheckedChanged);
            // 
            // cboBadgeReaderComPort
            // 
            this.cboBadgeReaderComPort.Location = new global::System.Drawing.Point(150, 76);
            this.cboBadgeReaderComPort.Name = "cboBadgeReaderComPort";
            this.cboBadgeReaderComPort.Size = new global::System.Drawing.Size(200, 28);
            this.cboBadgeReaderComPort.TabIndex = 24;
            this.grpBadgeReader.Controls.Add(this.cboBadgeReaderComPort);
            this.cboBadgeReaderComPort.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBadgeReaderComPort.Enabled = false;
            // 
            // lblMfrCode
            // 
            this.lblMfrCode.Location = new global::System.Drawing.Point(20, 24);
            this.lblMfrCode.Name = "lblMfrCode";
            this.lblMfrCode.Size = new global::System.Drawing.Size(200, 26);
            this.lblMfrCode.Text = "Manufacturer code:";
            this.tabTagEncoding.Controls.Add(this.lblMfrCode);
            // 
            // txtMfrCode
            // 
            this.txtMfrCode.Location = new global::System.Drawing.Point(230, 20);
            this.txtMfrCode.Name = "txtMfrCode";
            this.txtMfrCode.Size = new global::System.Drawing.Size(100, 26);
            this.txtMfrCode.TabIndex = 25;
            this.tabTagEncoding.Controls.Add(this.txtMfrCode);
            // 
            // lblPlantCode
            // 
            this.lblPlantCode.Location = new global::System.Drawing.Point(20, 64);
            this.lblPlantCode.Name = "lblPlantCode";
            this.lblPlantCode.Size = new global::System.Drawing.Size(200, 26);
            this.lblPlantCode.Text = "Plant code:";
            this.tabTagEncoding.Controls.Add(this.lblPlantCode);
            // 
            // txtPlantCode
            // 
            this.txtPlantCode.Location = new global::System.Drawing.Point(230, 60);
            this.txtPlantCode.Name = "txtPlantCode";
            this.txtPlantCode.Size = new global::System.Drawing.Size(100, 26);
            this.txtPlantCode.TabIndex = 26;
            this.tabTagEncoding.Controls.Add(this.txtPlantCode);
            // 
            // lblStationId
            // 
            this.lblStationId.Location = new global::System.Drawing.Point(20, 104);
            this.lblStationId.Name = "lblStationId";
            this.lblStationId.Size = new global::System.Drawing.Size(200, 26);
            this.lblStationId.Text = "Station id:";
            this.tabTagEncoding.Controls.Add(this.lblStationId);
            // 
            // txtStationId
            // 
            this.txtStationId.Location = new global::System.Drawing.Point(230, 100);
            this.txtStationId.Name = "txtStationId";
            this.txtStationId.Size = new global::System.Drawing.Size(100, 26);
            this.txtStationId.TabIndex = 27;
            this.tabTagEncoding.Controls.Add(this.txtStationId);
            // 
            // lblFilterValue
            // 
            this.lblFilterValue.Location = new global::System.Drawing.Point(20, 144);
            this.lblFilterValue.Name = "lblFilterValue";
            this.lblFilterValue.Size = new global::System.Drawing.Size(200, 26);
            this.lblFilterValue.Text = "Filter value:";
            this.tabTagEncoding.Controls.Add(this.lblFilterValue);
            // 
            // cboFilterValue
            // 
            this.cboFilterValue.Location = new global::System.Drawing.Point(230, 140);
            this.cboFilterValue.Name = "cboFilterValue";
            this.cboFilterValue.Size = new global::System.Drawing.Size(220, 28);
            this.cboFilterValue.TabIndex = 28;
            this.tabTagEncoding.Controls.Add(this.cboFilterValue);
            this.cboFilterValue.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblShift1Start
            // 
            this.lblShift1Start.Location = new global::System.Drawing.Point(20, 24);
            this.lblShift1Start.Name = "lblShift1Start";
            this.lblShift1Start.Size = new global::System.Drawing.Size(200, 26);
            this.lblShift1Start.Text = "Shift 1 start:";
            this.tabShifts.Controls.Add(this.lblShift1Start);
            // 
            // dtpShift1Start
            // 
            this.dtpShift1Start.Location = new global::System.Drawing.Point(230, 20);
            this.dtpShift1Start.Name = "dtpShift1Start";
            this.dtpShift1Start.Size = new global::System.Drawing.Size(120, 26);
            this.dtpShift1Start.TabIndex = 29;
            this.tabShifts.Controls.Add(this.dtpShift1Start);
            this.dtpShift1Start.CustomFormat = "HH:mm";
            this.dtpShift1Start.Format = global::System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpShift1Start.ShowUpDown = true;
            // 
            // lblShift2Start
            // 
            this.lblShift2Start.Location = new global::System.Drawing.Point(20, 64);
            this.lblShift2Start.Name = "lblShift2Start";
            this.lblShift2Start.Size = new global::System.Drawing.Size(200, 26);
            this.lblShift2Start.Text = "Shift 2 start:";
            this.tabShifts.Controls.Add(this.lblShift2Start);
            // 
            // dtpShift2Start
            // 
            this.dtpShift2Start.Location = new global::System.Drawing.Point(230, 60);
            this.dtpShift2Start.Name = "dtpShift2Start";
            this.dtpShift2Start.Size = new global::System.Drawing.Size(120, 26);
            this.dtpShift2Start.TabIndex = 30;
            this.tabShifts.Controls.Add(this.dtpShift2Start);
            this.dtpShift2Start.CustomFormat = "HH:mm";
            this.dtpShift2Start.Format = global::System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpShift2Start.ShowUpDown = true;
            // 
            // lblShift3Start
            // 
            this.lblShift3Start.Location = new global::System.Drawing.Point(20, 104);
            this.lblShift3Start.Name = "lblShift3Start";
            this.lblShift3Start.Size = new global::System.Drawing.Size(200, 26);
            this.lblShift3Start.Text = "Shift 3 start:";
            this.tabShifts.Controls.Add(this.lblShift3Start);
            // 
            // dtpShift3Start
            // 
            this.dtpShift3Start.Location = new global::System.Drawing.Point(230, 100);
            this.dtpShift3Start.Name = "dtpShift3Start";
            this.dtpShift3Start.Size = new global::System.Drawing.Size(120, 26);
            this.dtpShift3Start.TabIndex = 31;
            this.tabShifts.Controls.Add(this.dtpShift3Start);
            this.dtpShift3Start.CustomFormat = "HH:mm";
            this.dtpShift3Start.Format = global::System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpShift3Start.ShowUpDown = true;
            // 
            // grpDatabase
            // 
            this.grpDatabase.Location = new global::System.Drawing.Point(20, 16);
            this.grpDatabase.Name = "grpDatabase";
            this.grpDatabase.Size = new global::System.Drawing.Size(520, 360);
            this.grpDatabase.TabIndex = 32;
            this.grpDatabase.Text = "SQL Server";
            this.tabDatabase.Controls.Add(this.grpDatabase);
            // 
            // lblDataSource
            // 
            this.lblDataSource.Location = new global::System.Drawing.Point(16, 34);
            this.lblDataSource.Name = "lblDataSource";
            this.lblDataSource.Size = new global::System.Drawing.Size(160, 26);
            this.lblDataSource.Text = "Data source:";
            this.grpDatabase.Controls.Add(this.lblDataSource);
            // 
            // txtDataSource
            // 
            this.txtDataSource.Location = new global::System.Drawing.Point(180, 30);
            this.txtDataSource.Name = "txtDataSource";
            this.txtDataSource.Size = new global::System.Drawing.Size(320, 26);
            this.txtDataSource.TabIndex = 33;
            this.grpDatabase.Controls.Add(this.txtDataSource);
            // 
            // lblSnapshotCatalog
            // 
            this.lblSnapshotCatalog.Location = new global::System.Drawing.Point(16, 74);
            this.lblSnapshotCatalog.Name = "lblSnapshotCatalog";
            this.lblSnapshotCatalog.Size = new global::System.Drawing.Size(160, 26);
            this.lblSnapshotCatalog.Text = "Snapshot catalog:";
            this.grpDatabase.Controls.Add(this.lblSnapshotCatalog);
            // 
            // txtSnapshotCatalog
            // 
            this.txtSnapshotCatalog.Location = new global::System.Drawing.Point(180, 70);
            this.txtSnapshotCatalog.Name = "txtSnapshotCatalog";
            this.txtSnapshotCatalog.Size = new global::System.Drawing.Size(320, 26);
            this.txtSnapshotCatalog.TabIndex = 34;
            this.grpDatabase.Controls.Add(this.txtSnapshotCatalog);
            // 
            // chkSqlAuthentication
            // 
            this.chkSqlAuthentication.Location = new global::System.Drawing.Point(16, 110);
            this.chkSqlAuthentication.Name = "chkSqlAuthentication";
            this.chkSqlAuthentication.Size = new global::System.Drawing.Size(300, 30);
            this.chkSqlAuthentication.TabIndex = 35;
            this.chkSqlAuthentication.Text = "SQL Server authentication";
            this.grpDatabase.Controls.Add(this.chkSqlAuthentication);
            this.chkSqlAuthentication.CheckedChanged += new global::System.EventHandler(this.SqlAuthentication_CheckedChanged);
            // 
            // grpSqlLogin
            // 
            this.grpSqlLogin.Location = new global::System.Drawing.Point(16, 146);
            this.grpSqlLogin.Name = "grpSqlLogin";
            this.grpSqlLogin.Size = new global::System.Drawing.Size(488, 110);
            this.grpSqlLogin.TabIndex = 36;
            this.grpSqlLogin.Text = "Login";
            this.grpDatabase.Controls.Add(this.grpSqlLogin);
            this.grpSqlLogin.Enabled = false;
            // 
            // lblSqlUser
            // 
            this.lblSqlUser.Location = new global::System.Drawing.Point(12, 34);
            this.lblSqlUser.Name = "lblSqlUser";
            this.lblSqlUser.Size = new global::System.Drawing.Size(140, 26);
            this.lblSqlUser.Text = "User name:";
            this.grpSqlLogin.Controls.Add(this.lblSqlUser);
            // 
            // txtSqlUser
            // 
            this.txtSqlUser.Location = new global::System.Drawing.Point(164, 30);
            this.txtSqlUser.Name = "txtSqlUser";
            this.txtSqlUser.Size = new global::System.Drawing.Size(300, 26);
            this.txtSqlUser.TabIndex = 37;
            this.grpSqlLogin.Controls.Add(this.txtSqlUser);
            // 
            // lblSqlPassword
            // 
            this.lblSqlPassword.Location = new global::System.Drawing.Point(12, 72);
            this.lblSqlPassword.Name = "lblSqlPassword";
            this.lblSqlPassword.Size = new global::System.Drawing.Size(140, 26);
            this.lblSqlPassword.Text = "Password:";
            this.grpSqlLogin.Controls.Add(this.lblSqlPassword);
            // 
            // txtSqlPassword
            // 
            this.txtSqlPassword.Location = new global::System.Drawing.Point(164, 68);
            this.txtSqlPassword.Name = "txtSqlPassword";
            this.txtSqlPassword.Size = new global::System.Drawing.Size(300, 26);
            this.txtSqlPassword.TabIndex = 38;
            this.grpSqlLogin.Controls.Add(this.txtSqlPassword);
            this.txtSqlPassword.PasswordChar = '*';
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new global::System.Drawing.Point(16, 280);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new global::System.Drawing.Size(220, 50);
            this.btnTestConnection.TabIndex = 39;
            this.btnTestConnection.Text = "Test Connection";
            this.grpDatabase.Controls.Add(this.btnTestConnection);
            this.btnTestConnection.Click += new global::System.EventHandler(this.btnTestConnection_Click);
            // 
            // tlpModes
            // 
            this.tlpModes.AutoScroll = true;
            this.tlpModes.ColumnCount = 3;
            this.tlpModes.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 260F));
            this.tlpModes.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpModes.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpModes.RowCount = 12;
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpModes.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpModes.Controls.Add(this.lblModeHeader1, 0, 0);
            this.tlpModes.Controls.Add(this.lblModeHeader2, 1, 0);
            this.tlpModes.Controls.Add(this.lblModeHeader3, 2, 0);
            this.tlpModes.Controls.Add(this.lblMode1, 0, 1);
            this.tlpModes.Controls.Add(this.chkMode1, 1, 1);
            this.tlpModes.Controls.Add(this.optMode1, 2, 1);
            this.tlpModes.Controls.Add(this.lblMode2, 0, 2);
            this.tlpModes.Controls.Add(this.chkMode2, 1, 2);
            this.tlpModes.Controls.Add(this.optMode2, 2, 2);
            this.tlpModes.Controls.Add(this.lblMode3, 0, 3);
            this.tlpModes.Controls.Add(this.chkMode3, 1, 3);
            this.tlpModes.Controls.Add(this.optMode3, 2, 3);
            this.tlpModes.Controls.Add(this.lblMode4, 0, 4);
            this.tlpModes.Controls.Add(this.chkMode4, 1, 4);
            this.tlpModes.Controls.Add(this.optMode4, 2, 4);
            this.tlpModes.Controls.Add(this.lblMode5, 0, 5);
            this.tlpModes.Controls.Add(this.chkMode5, 1, 5);
            this.tlpModes.Controls.Add(this.optMode5, 2, 5);
            this.tlpModes.Controls.Add(this.lblMode6, 0, 6);
            this.tlpModes.Controls.Add(this.chkMode6, 1, 6);
            this.tlpModes.Controls.Add(this.optMode6, 2, 6);
            this.tlpModes.Controls.Add(this.lblMode7, 0, 7);
            this.tlpModes.Controls.Add(this.chkMode7, 1, 7);
            this.tlpModes.Controls.Add(this.optMode7, 2, 7);
            this.tlpModes.Controls.Add(this.lblMode8, 0, 8);
            this.tlpModes.Controls.Add(this.chkMode8, 1, 8);
            this.tlpModes.Controls.Add(this.optMode8, 2, 8);
            this.tlpModes.Controls.Add(this.lblMode9, 0, 9);
            this.tlpModes.Controls.Add(this.chkMode9, 1, 9);
            this.tlpModes.Controls.Add(this.lblMode10, 0, 10);
            this.tlpModes.Controls.Add(this.chkMode10, 1, 10);
            this.tlpModes.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tlpModes.Name = "tlpModes";
            this.tabModes.Controls.Add(this.tlpModes);
            // 
            // lblModeHeader1
            // 
            this.lblModeHeader1.Name = "lblModeHeader1";
            this.lblModeHeader1.Text = "Mode";
            this.lblModeHeader1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75F, global::System.Drawing.FontStyle.Bold);
            this.lblModeHeader1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // lblModeHeader2
            // 
            this.lblModeHeader2.Name = "lblModeHeader2";
            this.lblModeHeader2.Text = "Enabled";
            this.lblModeHeader2.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75F, global::System.Drawing.FontStyle.Bold);
            this.lblModeHeader2.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // lblModeHeader3
            // 
            this.lblModeHeader3.Name = "lblModeHeader3";
            this.lblModeHeader3.Text = "Default";
            this.lblModeHeader3.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75F, global::System.Drawing.FontStyle.Bold);
            this.lblModeHeader3.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // lblMode1
            // 
            this.lblMode1.Name = "lblMode1";
            this.lblMode1.Text = "Recode";
            this.lblMode1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // chkMode1
            // 
            this.chkMode1.ImageIndex = 1;
            this.chkMode1.ImageList = this.imlIcons;
            this.chkMode1.Name = "JvSVzn2Gns.Recode";
            this.chkMode1.TabIndex = 40;
            this.chkMode1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkMode1.CheckedChanged += new global::System.EventHandler(this.CheckBoxImageIndex_CheckedChanged);
            // 
            // optMode1
            // 
            this.optMode1.ImageList = this.imlIcons;
            this.optMode1.Name = "B8aV6ajFAf.Recode";
            this.optMode1.TabIndex = 41;
            this.optMode1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.optMode1.CheckedChanged += new global::System.EventHandler(this.RadioButtonImageIndex_CheckedChanged);
            // 
            // lblMode2
            // 
            this.lblMode2.Name = "lblMode2";
            this.lblMode2.Text = "Initialize";
            this.lblMode2.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // chkMode2
            // 
            this.chkMode2.ImageIndex = 1;
            this.chkMode2.ImageList = this.imlIcons;
            this.chkMode2.Name = "JvSVzn2Gns.Initialize";
            this.chkMode2.TabIndex = 42;
            this.chkMode2.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkMode2.CheckedChanged += new global::System.EventHandler(this.CheckBoxImageIndex_CheckedChanged);
            // 
            // optMode2
            // 
            this.optMode2.ImageList = this.imlIcons;
            this.optMode2.Name = "B8aV6ajFAf.Initialize";
            this.optMode2.TabIndex = 43;
            this.optMode2.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.optMode2.CheckedChanged += new global::System.EventHandler(this.RadioButtonImageIndex_CheckedChanged);
            // 
            // lblMode3
            // 
            this.lblMode3.Name = "lblMode3";
            this.lblMode3.Text = "Clamping";
            this.lblMode3.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // chkMode3
            // 
            this.chkMode3.ImageIndex = 1;
            this.chkMode3.ImageList = this.imlIcons;
            this.chkMode3.Name = "JvSVzn2Gns.Clamping";
            this.chkMode3.TabIndex = 44;
            this.chkMode3.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkMode3.CheckedChanged += new global::System.EventHandler(this.CheckBoxImageIndex_CheckedChanged);
            // 
            // optMode3
            // 
            this.optMode3.ImageList = this.imlIcons;
            this.optMode3.Name = "B8aV6ajFAf.Clamping";
            this.optMode3.TabIndex = 45;
            this.optMode3.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.optMode3.CheckedChanged += new global::System.EventHandler(this.RadioButtonImageIndex_CheckedChanged);
            // 
            // lblMode4
            // 
            this.lblMode4.Name = "lblMode4";
            this.lblMode4.Text = "Initialize Placard";
            this.lblMode4.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // chkMode4
            // 
            this.chkMode4.ImageIndex = 1;
            this.chkMode4.ImageList = this.imlIcons;
            this.chkMode4.Name = "JvSVzn2Gns.InitPlacard";
            this.chkMode4.TabIndex = 46;
            this.chkMode4.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkMode4.CheckedChanged += new global::System.EventHandler(this.CheckBoxImageIndex_CheckedChanged);
            // 
            // optMode4
            // 
            this.optMode4.ImageList = this.imlIcons;
            this.optMode4.Name = "B8aV6ajFAf.InitPlacard";
            this.optMode4.TabIndex = 47;
            this.optMode4.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.optMode4.CheckedChanged += new global::System.EventHandler(this.RadioButtonImageIndex_CheckedChanged);
            // 
            // lblMode5
            // 
            this.lblMode5.Name = "lblMode5";
            this.lblMode5.Text = "Repair Finish Tag";
            this.lblMode5.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // chkMode5
            // 
            this.chkMode5.ImageIndex = 1;
            this.chkMode5.ImageList = this.imlIcons;
            this.chkMode5.Name = "JvSVzn2Gns.RepairFinishTag";
            this.chkMode5.TabIndex = 48;
            this.chkMode5.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkMode5.CheckedChanged += new global::System.EventHandler(this.CheckBoxImageIndex_CheckedChanged);
            // 
            // optMode5
            // 
            this.optMode5.ImageList = this.imlIcons;
            this.optMode5.Name = "B8aV6ajFAf.RepairFinishTag";
            this.optMode5.TabIndex = 49;
            this.optMode5.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.optMode5.CheckedChanged += new global::System.EventHandler(this.RadioButtonImageIndex_CheckedChanged);
            // 
            // lblMode6
            // 
            this.lblMode6.Name = "lblMode6";
            this.lblMode6.Text = "Kill Tag";
            this.lblMode6.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // chkMode6
            // 
            this.chkMode6.ImageIndex = 1;
            this.chkMode6.ImageList = this.imlIcons;
            this.chkMode6.Name = "JvSVzn2Gns.KillTag";
            this.chkMode6.TabIndex = 50;
            this.chkMode6.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkMode6.CheckedChanged += new global::System.EventHandler(this.CheckBoxImageIndex_CheckedChanged);
            // 
            // optMode6
            // 
            this.optMode6.ImageList = this.imlIcons;
            this.optMode6.Name = "B8aV6ajFAf.KillTag";
            this.optMode6.TabIndex = 51;
            this.optMode6.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.optMode6.CheckedChanged += new global::System.EventHandler(this.RadioButtonImageIndex_CheckedChanged);
            // 
            // lblMode7
            // 
            this.lblMode7.Name = "lblMode7";
            this.lblMode7.Text = "Read Tags";
            this.lblMode7.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // chkMode7
            // 
            this.chkMode7.ImageIndex = 1;
            this.chkMode7.ImageList = this.imlIcons;
            this.chkMode7.Name = "JvSVzn2Gns.ReadTags";
            this.chkMode7.TabIndex = 52;
            this.chkMode7.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkMode7.CheckedChanged += new global::System.EventHandler(this.CheckBoxImageIndex_CheckedChanged);
            // 
            // optMode7
            // 
            this.optMode7.ImageList = this.imlIcons;
            this.optMode7.Name = "B8aV6ajFAf.ReadTags";
            this.optMode7.TabIndex = 53;
            this.optMode7.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.optMode7.CheckedChanged += new global::System.EventHandler(this.RadioButtonImageIndex_CheckedChanged);
            // 
            // lblMode8
            // 
            this.lblMode8.Name = "lblMode8";
            this.lblMode8.Text = "Single Tag RSSI";
            this.lblMode8.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // chkMode8
            // 
            this.chkMode8.ImageIndex = 1;
            this.chkMode8.ImageList = this.imlIcons;
            this.chkMode8.Name = "JvSVzn2Gns.SingleTagRSSI";
            this.chkMode8.TabIndex = 54;
            this.chkMode8.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkMode8.CheckedChanged += new global::System.EventHandler(this.CheckBoxImageIndex_CheckedChanged);
            // 
            // optMode8
            // 
            this.optMode8.ImageList = this.imlIcons;
            this.optMode8.Name = "B8aV6ajFAf.SingleTagRSSI";
            this.optMode8.TabIndex = 55;
            this.optMode8.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.optMode8.CheckedChanged += new global::System.EventHandler(this.RadioButtonImageIndex_CheckedChanged);
            // 
            // lblMode9
            // 
            this.lblMode9.Name = "lblMode9";
            this.lblMode9.Text = "Scrap/Repair";
            this.lblMode9.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // chkMode9
            // 
            this.chkMode9.ImageIndex = 1;
            this.chkMode9.ImageList = this.imlIcons;
            this.chkMode9.Name = "JvSVzn2Gns.ScrapRepair";
            this.chkMode9.TabIndex = 56;
            this.chkMode9.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkMode9.CheckedChanged += new global::System.EventHandler(this.CheckBoxImageIndex_CheckedChanged);
            // 
            // lblMode10
            // 
            this.lblMode10.Name = "lblMode10";
            this.lblMode10.Text = "Auto POTS";
            this.lblMode10.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // chkMode10
            // 
            this.chkMode10.ImageIndex = 1;
            this.chkMode10.ImageList = this.imlIcons;
            this.chkMode10.Name = "JvSVzn2Gns.AutoPOTS";
            this.chkMode10.TabIndex = 57;
            this.chkMode10.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkMode10.CheckedChanged += new global::System.EventHandler(this.CheckBoxImageIndex_CheckedChanged);
            // 
            // tlpScrapRepair
            // 
            this.tlpScrapRepair.ColumnCount = 4;
            this.tlpScrapRepair.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpScrapRepair.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpScrapRepair.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpScrapRepair.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpScrapRepair.RowCount = 4;
            this.tlpScrapRepair.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpScrapRepair.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlpScrapRepair.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpScrapRepair.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpScrapRepair.Controls.Add(this.chkScrapEnabled, 0, 0);
            this.tlpScrapRepair.Controls.Add(this.chkSalvageEnabled, 1, 0);
            this.tlpScrapRepair.Controls.Add(this.chkLongTermStorageEnabled, 2, 0);
            this.tlpScrapRepair.Controls.Add(this.chkProviderLocationEnabled, 3, 0);
            this.tlpScrapRepair.Controls.Add(this.chkScrapAreaEnabled, 0, 1);
            this.tlpScrapRepair.Controls.Add(this.lblScrapAreaGroup, 1, 1);
            this.tlpScrapRepair.Controls.Add(this.txtScrapAreaGroup, 2, 1);
            this.tlpScrapRepair.Controls.Add(this.grpRepair, 3, 1);
            this.tlpScrapRepair.Controls.Add(this.chkExpectedProcCode0, 0, 2);
            this.tlpScrapRepair.Controls.Add(this.chkExpectedProcCode1, 1, 2);
            this.tlpScrapRepair.Controls.Add(this.chkExpectedProcCode2, 2, 2);
            this.tlpScrapRepair.Controls.Add(this.chkExpectedProcCode3, 3, 2);
            this.tlpScrapRepair.Controls.Add(this.pnlDefectLocation, 0, 3);
            this.tlpScrapRepair.Controls.Add(this.pnlStained, 1, 3);
            this.tlpScrapRepair.Controls.Add(this.pnlFinished, 2, 3);
            this.tlpScrapRepair.Controls.Add(this.pnlGlazed, 3, 3);
            this.tlpScrapRepair.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tlpScrapRepair.Name = "tlpScrapRepair";
            this.tabScrapRepair.Controls.Add(this.tlpScrapRepair);
            // 
            // chkScrapEnabled
            // 
            this.chkScrapEnabled.Name = "chkScrapEnabled";
            this.chkScrapEnabled.TabIndex = 58;
            this.chkScrapEnabled.Text = "Scrap";
            this.chkScrapEnabled.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkScrapEnabled.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkScrapEnabled.CheckedChanged += new global::System.EventHandler(this.CheckBoxImage_CheckedChanged);
            // 
            // chkSalvageEnabled
            // 
            this.chkSalvageEnabled.Name = "chkSalvageEnabled";
            this.chkSalvageEnabled.TabIndex = 59;
            this.chkSalvageEnabled.Text = "Salvage";
            this.chkSalvageEnabled.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkSalvageEnabled.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkSalvageEnabled.CheckedChanged += new global::System.EventHandler(this.CheckBoxImage_CheckedChanged);
            // 
            // chkLongTermStorageEnabled
            // 
            this.chkLongTermStorageEnabled.Name = "chkLongTermStorageEnabled";
            this.chkLongTermStorageEnabled.TabIndex = 60;
            this.chkLongTermStorageEnabled.Text = "Long term storage";
            this.chkLongTermStorageEnabled.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkLongTermStorageEnabled.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkLongTermStorageEnabled.CheckedChanged += new global::System.EventHandler(this.CheckBoxImage_CheckedChanged);
            // 
            // chkProviderLocationEnabled
            // 
            this.chkProviderLocationEnabled.Name = "chkProviderLocationEnabled";
            this.chkProviderLocationEnabled.TabIndex = 61;
            this.chkProviderLocationEnabled.Text = "Provider location";
            this.chkProviderLocationEnabled.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkProviderLocationEnabled.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkProviderLocationEnabled.CheckedChanged += new global::System.EventHandler(this.CheckBoxImage_CheckedChanged);
            // 
            // chkScrapAreaEnabled
            // 
            this.chkScrapAreaEnabled.Name = "chkScrapAreaEnabled";
            this.chkScrapAreaEnabled.TabIndex = 62;
            this.chkScrapAreaEnabled.Text = "Scrap area";
            this.chkScrapAreaEnabled.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkScrapAreaEnabled.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkScrapAreaEnabled.CheckedChanged += new global::System.EventHandler(this.CheckBoxImage_CheckedChanged);
            // 
            // lblScrapAreaGroup
            // 
            this.lblScrapAreaGroup.Name = "lblScrapAreaGroup";
            this.lblScrapAreaGroup.Text = "Scrap area group:";
            this.lblScrapAreaGroup.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.lblScrapAreaGroup.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtScrapAreaGroup
            // 
            this.txtScrapAreaGroup.Name = "txtScrapAreaGroup";
            this.txtScrapAreaGroup.TabIndex = 63;
            this.txtScrapAreaGroup.Anchor = global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            // 
            // grpRepair
            // 
            this.grpRepair.Name = "grpRepair";
            this.grpRepair.TabIndex = 64;
            this.grpRepair.Text = "Repair";
            this.grpRepair.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // lblMaxRepairCount
            // 
            this.lblMaxRepairCount.Location = new global::System.Drawing.Point(8, 30);
            this.lblMaxRepairCount.Name = "lblMaxRepairCount";
            this.lblMaxRepairCount.Size = new global::System.Drawing.Size(110, 26);
            this.lblMaxRepairCount.Text = "Max repairs:";
            this.grpRepair.Controls.Add(this.lblMaxRepairCount);
            // 
            // txtMaxRepairCount
            // 
            this.txtMaxRepairCount.Location = new global::System.Drawing.Point(120, 26);
            this.txtMaxRepairCount.Name = "txtMaxRepairCount";
            this.txtMaxRepairCount.Size = new global::System.Drawing.Size(60, 26);
            this.txtMaxRepairCount.TabIndex = 65;
            this.grpRepair.Controls.Add(this.txtMaxRepairCount);
            // 
            // chkExpectedProcCode0
            // 
            this.chkExpectedProcCode0.Name = "chkExpectedProcCode0";
            this.chkExpectedProcCode0.TabIndex = 66;
            this.chkExpectedProcCode0.Text = "Unfinished";
            this.chkExpectedProcCode0.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkExpectedProcCode0.Tag = "0";
            this.chkExpectedProcCode0.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkExpectedProcCode0.CheckedChanged += new global::System.EventHandler(this.ExpectedProcCode_CheckedChanged);
            // 
            // chkExpectedProcCode1
            // 
            this.chkExpectedProcCode1.Name = "chkExpectedProcCode1";
            this.chkExpectedProcCode1.TabIndex = 67;
            this.chkExpectedProcCode1.Text = "Stained";
            this.chkExpectedProcCode1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkExpectedProcCode1.Tag = "1";
            this.chkExpectedProcCode1.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkExpectedProcCode1.CheckedChanged += new global::System.EventHandler(this.ExpectedProcCode_CheckedChanged);
            // 
            // chkExpectedProcCode2
            // 
            this.chkExpectedProcCode2.Name = "chkExpectedProcCode2";
            this.chkExpectedProcCode2.TabIndex = 68;
            this.chkExpectedProcCode2.Text = "Finished";
            this.chkExpectedProcCode2.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkExpectedProcCode2.Tag = "2";
            this.chkExpectedProcCode2.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkExpectedProcCode2.CheckedChanged += new global::System.EventHandler(this.ExpectedProcCode_CheckedChanged);
            // 
            // chkExpectedProcCode3
            // 
            this.chkExpectedProcCode3.Name = "chkExpectedProcCode3";
            this.chkExpectedProcCode3.TabIndex = 69;
            this.chkExpectedProcCode3.Text = "Glazed";
            this.chkExpectedProcCode3.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.chkExpectedProcCode3.Tag = "3";
            this.chkExpectedProcCode3.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkExpectedProcCode3.CheckedChanged += new global::System.EventHandler(this.ExpectedProcCode_CheckedChanged);
            // 
            // pnlDefectLocation
            // 
            this.pnlDefectLocation.Name = "pnlDefectLocation";
            this.pnlDefectLocation.TabIndex = 70;
            this.pnlDefectLocation.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.pnlDefectLocation.Enabled = false;
            // 
            // lblDefectLocationCode
            // 
            this.lblDefectLocationCode.Location = new global::System.Drawing.Point(4, 8);
            this.lblDefectLocationCode.Name = "lblDefectLocationCode";
            this.lblDefectLocationCode.Size = new global::System.Drawing.Size(180, 22);
            this.lblDefectLocationCode.Text = "Defect location code:";
            this.pnlDefectLocation.Controls.Add(this.lblDefectLocationCode);
            // 
            // txtDefectLocationCode
            // 
            this.txtDefectLocationCode.Location = new global::System.Drawing.Point(4, 32);
            this.txtDefectLocationCode.Name = "txtDefectLocationCode";
            this.txtDefectLocationCode.Size = new global::System.Drawing.Size(180, 26);
            this.txtDefectLocationCode.TabIndex = 71;
            this.pnlDefectLocation.Controls.Add(this.txtDefectLocationCode);
            // 
            // lblDefectLocationType
            // 
            this.lblDefectLocationType.Location = new global::System.Drawing.Point(4, 68);
            this.lblDefectLocationType.Name = "lblDefectLocationType";
            this.lblDefectLocationType.Size = new global::System.Drawing.Size(180, 22);
            this.lblDefectLocationType.Text = "Defect location type:";
            this.pnlDefectLocation.Controls.Add(this.lblDefectLocationType);
            // 
            // txtDefectLocationType
            // 
            this.txtDefectLocationType.Location = new global::System.Drawing.Point(4, 92);
            this.txtDefectLocationType.Name = "txtDefectLocationType";
            this.txtDefectLocationType.Size = new global::System.Drawing.Size(180, 26);
            this.txtDefectLocationType.TabIndex = 72;
            this.pnlDefectLocation.Controls.Add(this.txtDefectLocationType);
            // 
            // pnlStained
            // 
            this.pnlStained.Name = "pnlStained";
            this.pnlStained.TabIndex = 73;
            this.pnlStained.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.pnlStained.Enabled = false;
            // 
            // lblDefectLocationCodeStained
            // 
            this.lblDefectLocationCodeStained.Location = new global::System.Drawing.Point(4, 8);
            this.lblDefectLocationCodeStained.Name = "lblDefectLocationCodeStained";
            this.lblDefectLocationCodeStained.Size = new global::System.Drawing.Size(180, 22);
            this.lblDefectLocationCodeStained.Text = "Defect location code:";
            this.pnlStained.Controls.Add(this.lblDefectLocationCodeStained);
            // 
            // txtDefectLocationCodeStained
            // 
            this.txtDefectLocationCodeStained.Location = new global::System.Drawing.Point(4, 32);
            this.txtDefectLocationCodeStained.Name = "txtDefectLocationCodeStained";
            this.txtDefectLocationCodeStained.Size = new global::System.Drawing.Size(180, 26);
            this.txtDefectLocationCodeStained.TabIndex = 74;
            this.pnlStained.Controls.Add(this.txtDefectLocationCodeStained);
            // 
            // lblDefectLocationTypeStained
            // 
            this.lblDefectLocationTypeStained.Location = new global::System.Drawing.Point(4, 68);
            this.lblDefectLocationTypeStained.Name = "lblDefectLocationTypeStained";
            this.lblDefectLocationTypeStained.Size = new global::System.Drawing.Size(180, 22);
            this.lblDefectLocationTypeStained.Text = "Defect location type:";
            this.pnlStained.Controls.Add(this.lblDefectLocationTypeStained);
            // 
            // txtDefectLocationTypeStained
            // 
            this.txtDefectLocationTypeStained.Location = new global::System.Drawing.Point(4, 92);
            this.txtDefectLocationTypeStained.Name = "txtDefectLocationTypeStained";
            this.txtDefectLocationTypeStained.Size = new global::System.Drawing.Size(180, 26);
            this.txtDefectLocationTypeStained.TabIndex = 75;
            this.pnlStained.Controls.Add(this.txtDefectLocationTypeStained);
            // 
            // pnlFinished
            // 
            this.pnlFinished.Name = "pnlFinished";
            this.pnlFinished.TabIndex = 76;
            this.pnlFinished.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.pnlFinished.Enabled = false;
            // 
            // lblDefectLocationCodeFinished
            // 
            this.lblDefectLocationCodeFinished.Location = new global::System.Drawing.Point(4, 8);
            this.lblDefectLocationCodeFinished.Name = "lblDefectLocationCodeFinished";
            this.lblDefectLocationCodeFinished.Size = new global::System.Drawing.Size(180, 22);
            this.lblDefectLocationCodeFinished.Text = "Defect location code:";
            this.pnlFinished.Controls.Add(this.lblDefectLocationCodeFinished);
            // 
            // txtDefectLocationCodeFinished
            // 
            this.txtDefectLocationCodeFinished.Location = new global::System.Drawing.Point(4, 32);
            this.txtDefectLocationCodeFinished.Name = "txtDefectLocationCodeFinished";
            this.txtDefectLocationCodeFinished.Size = new global::System.Drawing.Size(180, 26);
            this.txtDefectLocationCodeFinished.TabIndex = 77;
            this.pnlFinished.Controls.Add(this.txtDefectLocationCodeFinished);
            // 
            // lblDefectLocationTypeFinished
            // 
            this.lblDefectLocationTypeFinished.Location = new global::System.Drawing.Point(4, 68);
            this.lblDefectLocationTypeFinished.Name = "lblDefectLocationTypeFinished";
            this.lblDefectLocationTypeFinished.Size = new global::System.Drawing.Size(180, 22);
            this.lblDefectLocationTypeFinished.Text = "Defect location type:";
            this.pnlFinished.Controls.Add(this.lblDefectLocationTypeFinished);
            // 
            // txtDefectLocationTypeFinished
            // 
            this.txtDefectLocationTypeFinished.Location = new global::System.Drawing.Point(4, 92);
            this.txtDefectLocationTypeFinished.Name = "txtDefectLocationTypeFinished";
            this.txtDefectLocationTypeFinished.Size = new global::System.Drawing.Size(180, 26);
            this.txtDefectLocationTypeFinished.TabIndex = 78;
            this.pnlFinished.Controls.Add(this.txtDefectLocationTypeFinished);
            // 
            // pnlGlazed
            // 
            this.pnlGlazed.Name = "pnlGlazed";
            this.pnlGlazed.TabIndex = 79;
            this.pnlGlazed.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.pnlGlazed.Enabled = false;
            // 
            // lblDefectLocationCodeGlazed
            // 
            this.lblDefectLocationCodeGlazed.Location = new global::System.Drawing.Point(4, 8);
            this.lblDefectLocationCodeGlazed.Name = "lblDefectLocationCodeGlazed";
            this.lblDefectLocationCodeGlazed.Size = new global::System.Drawing.Size(180, 22);
            this.lblDefectLocationCodeGlazed.Text = "Defect location code:";
            this.pnlGlazed.Controls.Add(this.lblDefectLocationCodeGlazed);
            // 
            // txtDefectLocationCodeGlazed
            // 
            this.txtDefectLocationCodeGlazed.Location = new global::System.Drawing.Point(4, 32);
            this.txtDefectLocationCodeGlazed.Name = "txtDefectLocationCodeGlazed";
            this.txtDefectLocationCodeGlazed.Size = new global::System.Drawing.Size(180, 26);
            this.txtDefectLocationCodeGlazed.TabIndex = 80;
            this.pnlGlazed.Controls.Add(this.txtDefectLocationCodeGlazed);
            // 
            // lblDefectLocationTypeGlazed
            // 
            this.lblDefectLocationTypeGlazed.Location = new global::System.Drawing.Point(4, 68);
            this.lblDefectLocationTypeGlazed.Name = "lblDefectLocationTypeGlazed";
            this.lblDefectLocationTypeGlazed.Size = new global::System.Drawing.Size(180, 22);
            this.lblDefectLocationTypeGlazed.Text = "Defect location type:";
            this.pnlGlazed.Controls.Add(this.lblDefectLocationTypeGlazed);
            // 
            // txtDefectLocationTypeGlazed
            // 
            this.txtDefectLocationTypeGlazed.Location = new global::System.Drawing.Point(4, 92);
            this.txtDefectLocationTypeGlazed.Name = "txtDefectLocationTypeGlazed";
            this.txtDefectLocationTypeGlazed.Size = new global::System.Drawing.Size(180, 26);
            this.txtDefectLocationTypeGlazed.TabIndex = 81;
            this.pnlGlazed.Controls.Add(this.txtDefectLocationTypeGlazed);
            // 
            // grpPassword
            // 
            this.grpPassword.Location = new global::System.Drawing.Point(20, 12);
            this.grpPassword.Name = "grpPassword";
            this.grpPassword.Size = new global::System.Drawing.Size(640, 150);
            this.grpPassword.TabIndex = 82;
            this.grpPassword.Text = "Password 1";
            this.tabPasswords.Controls.Add(this.grpPassword);
            // 
            // lblCurrentPassword
            // 
            this.lblCurrentPassword.Location = new global::System.Drawing.Point(12, 30);
            this.lblCurrentPassword.Name = "lblCurrentPassword";
            this.lblCurrentPassword.Size = new global::System.Drawing.Size(110, 26);
            this.lblCurrentPassword.Text = "Current:";
            this.grpPassword.Controls.Add(this.lblCurrentPassword);
            // 
            // txtCurrentPassword
            // 
            this.txtCurrentPassword.Location = new global::System.Drawing.Point(130, 26);
            this.txtCurrentPassword.Name = "txtCurrentPassword";
            this.txtCurrentPassword.Size = new global::System.Drawing.Size(260, 26);
            this.txtCurrentPassword.TabIndex = 83;
            this.grpPassword.Controls.Add(this.txtCurrentPassword);
            this.txtCurrentPassword.PasswordChar = '*';
            // 
            // lblNewPassword
            // 
            this.lblNewPassword.Location = new global::System.Drawing.Point(12, 68);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.Size = new global::System.Drawing.Size(110, 26);
            this.lblNewPassword.Text = "New:";
            this.grpPassword.Controls.Add(this.lblNewPassword);
            // 
            // txtNewPassword
            // 
            this.txtNewPassword.Location = new global::System.Drawing.Point(130, 64);
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.Size = new global::System.Drawing.Size(260, 26);
            this.txtNewPassword.TabIndex = 84;
            this.grpPassword.Controls.Add(this.txtNewPassword);
            this.txtNewPassword.PasswordChar = '*';
            // 
            // lblConfirmPassword
            // 
            this.lblConfirmPassword.Location = new global::System.Drawing.Point(12, 106);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new global::System.Drawing.Size(110, 26);
            this.lblConfirmPassword.Text = "Confirm:";
            this.grpPassword.Controls.Add(this.lblConfirmPassword);
            // 
            // txtConfirmPassword
            // 
            this.txtConfirmPassword.Location = new global::System.Drawing.Point(130, 102);
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            this.txtConfirmPassword.Size = new global::System.Drawing.Size(260, 26);
            this.txtConfirmPassword.TabIndex = 85;
            this.grpPassword.Controls.Add(this.txtConfirmPassword);
            this.txtConfirmPassword.PasswordChar = '*';
            // 
            // btnChangePassword
            // 
            this.btnChangePassword.Location = new global::System.Drawing.Point(420, 60);
            this.btnChangePassword.Name = "btnChangePassword";
            this.btnChangePassword.Size = new global::System.Drawing.Size(200, 50);
            this.btnChangePassword.TabIndex = 86;
            this.btnChangePassword.Text = "Change Password";
            this.grpPassword.Controls.Add(this.btnChangePassword);
            this.btnChangePassword.Click += new global::System.EventHandler(this.btnChangePassword_Click);
            // 
            // grpPassword2
            // 
            this.grpPassword2.Location = new global::System.Drawing.Point(20, 172);
            this.grpPassword2.Name = "grpPassword2";
            this.grpPassword2.Size = new global::System.Drawing.Size(640, 150);
            this.grpPassword2.TabIndex = 87;
            this.grpPassword2.Text = "Password 2";
            this.tabPasswords.Controls.Add(this.grpPassword2);
            // 
            // lblCurrentPassword2
            // 
            this.lblCurrentPassword2.Location = new global::System.Drawing.Point(12, 30);
            this.lblCurrentPassword2.Name = "lblCurrentPassword2";
            this.lblCurrentPassword2.Size = new global::System.Drawing.Size(110, 26);
            this.lblCurrentPassword2.Text = "Current:";
            this.grpPassword2.Controls.Add(this.lblCurrentPassword2);
            // 
            // txtCurrentPassword2
            // 
            this.txtCurrentPassword2.Location = new global::System.Drawing.Point(130, 26);
            this.txtCurrentPassword2.Name = "txtCurrentPassword2";
            this.txtCurrentPassword2.Size = new global::System.Drawing.Size(260, 26);
            this.txtCurrentPassword2.TabIndex = 88;
            this.grpPassword2.Controls.Add(this.txtCurrentPassword2);
            this.txtCurrentPassword2.PasswordChar = '*';
            // 
            // lblNewPassword2
            // 
            this.lblNewPassword2.Location = new global::System.Drawing.Point(12, 68);
            this.lblNewPassword2.Name = "lblNewPassword2";
            this.lblNewPassword2.Size = new global::System.Drawing.Size(110, 26);
            this.lblNewPassword2.Text = "New:";
            this.grpPassword2.Controls.Add(this.lblNewPassword2);
            // 
            // txtNewPassword2
            // 
            this.txtNewPassword2.Location = new global::System.Drawing.Point(130, 64);
            this.txtNewPassword2.Name = "txtNewPassword2";
            this.txtNewPassword2.Size = new global::System.Drawing.Size(260, 26);
            this.txtNewPassword2.TabIndex = 89;
            this.grpPassword2.Controls.Add(this.txtNewPassword2);
            this.txtNewPassword2.PasswordChar = '*';
            // 
            // lblConfirmPassword2
            // 
            this.lblConfirmPassword2.Location = new global::System.Drawing.Point(12, 106);
            this.lblConfirmPassword2.Name = "lblConfirmPassword2";
            this.lblConfirmPassword2.Size = new global::System.Drawing.Size(110, 26);
            this.lblConfirmPassword2.Text = "Confirm:";
            this.grpPassword2.Controls.Add(this.lblConfirmPassword2);
            // 
            // txtConfirmPassword2
            // 
            this.txtConfirmPassword2.Location = new global::System.Drawing.Point(130, 102);
            this.txtConfirmPassword2.Name = "txtConfirmPassword2";
            this.txtConfirmPassword2.Size = new global::System.Drawing.Size(260, 26);
            this.txtConfirmPassword2.TabIndex = 90;
            this.grpPassword2.Controls.Add(this.txtConfirmPassword2);
            this.txtConfirmPassword2.PasswordChar = '*';
            // 
            // btnChangePassword2
            // 
            this.btnChangePassword2.Location = new global::System.Drawing.Point(420, 60);
            this.btnChangePassword2.Name = "btnChangePassword2";
            this.btnChangePassword2.Size = new global::System.Drawing.Size(200, 50);
            this.btnChangePassword2.TabIndex = 91;
            this.btnChangePassword2.Text = "Change Password";
            this.grpPassword2.Controls.Add(this.btnChangePassword2);
            this.btnChangePassword2.Click += new global::System.EventHandler(this.btnChangePassword2_Click);
            // 
            // grpPassword4
            // 
            this.grpPassword4.Location = new global::System.Drawing.Point(20, 332);
            this.grpPassword4.Name = "grpPassword4";
            this.grpPassword4.Size = new global::System.Drawing.Size(640, 150);
            this.grpPassword4.TabIndex = 92;
            this.grpPassword4.Text = "Password 4";
            this.tabPasswords.Controls.Add(this.grpPassword4);
            // 
            // lblCurrentPassword4
            // 
            this.lblCurrentPassword4.Location = new global::System.Drawing.Point(12, 30);
            this.lblCurrentPassword4.Name = "lblCurrentPassword4";
            this.lblCurrentPassword4.Size = new global::System.Drawing.Size(110, 26);
            this.lblCurrentPassword4.Text = "Current:";
            this.grpPassword4.Controls.Add(this.lblCurrentPassword4);
            // 
            // txtCurrentPassword4
            // 
            this.txtCurrentPassword4.Location = new global::System.Drawing.Point(130, 26);
            this.txtCurrentPassword4.Name = "txtCurrentPassword4";
            this.txtCurrentPassword4.Size = new global::System.Drawing.Size(260, 26);
            this.txtCurrentPassword4.TabIndex = 93;
            this.grpPassword4.Controls.Add(this.txtCurrentPassword4);
            this.txtCurrentPassword4.PasswordChar = '*';
            // 
            // lblNewPassword4
            // 
            this.lblNewPassword4.Location = new global::System.Drawing.Point(12, 68);
            this.lblNewPassword4.Name = "lblNewPassword4";
            this.lblNewPassword4.Size = new global::System.Drawing.Size(110, 26);
            this.lblNewPassword4.Text = "New:";
            this.grpPassword4.Controls.Add(this.lblNewPassword4);
            // 
            // txtNewPassword4
            // 
            this.txtNewPassword4.Location = new global::System.Drawing.Point(130, 64);
            this.txtNewPassword4.Name = "txtNewPassword4";
            this.txtNewPassword4.Size = new global::System.Drawing.Size(260, 26);
            this.txtNewPassword4.TabIndex = 94;
            this.grpPassword4.Controls.Add(this.txtNewPassword4);
            this.txtNewPassword4.PasswordChar = '*';
            // 
            // lblConfirmPassword4
            // 
            this.lblConfirmPassword4.Location = new global::System.Drawing.Point(12, 106);
            this.lblConfirmPassword4.Name = "lblConfirmPassword4";
            this.lblConfirmPassword4.Size = new global::System.Drawing.Size(110, 26);
            this.lblConfirmPassword4.Text = "Confirm:";
            this.grpPassword4.Controls.Add(this.lblConfirmPassword4);
            // 
            // txtConfirmPassword4
            // 
            this.txtConfirmPassword4.Location = new global::System.Drawing.Point(130, 102);
            this.txtConfirmPassword4.Name = "txtConfirmPassword4";
            this.txtConfirmPassword4.Size = new global::System.Drawing.Size(260, 26);
            this.txtConfirmPassword4.TabIndex = 95;
            this.grpPassword4.Controls.Add(this.txtConfirmPassword4);
            this.txtConfirmPassword4.PasswordChar = '*';
            // 
            // btnChangePassword4
            // 
            this.btnChangePassword4.Location = new global::System.Drawing.Point(420, 60);
            this.btnChangePassword4.Name = "btnChangePassword4";
            this.btnChangePassword4.Size = new global::System.Drawing.Size(200, 50);
            this.btnChangePassword4.TabIndex = 96;
            this.btnChangePassword4.Text = "Change Password";
            this.grpPassword4.Controls.Add(this.btnChangePassword4);
            this.btnChangePassword4.Click += new global::System.EventHandler(this.btnChangePassword4_Click);
            // 
            // tlpTxPower
            // 
            this.tlpTxPower.ColumnCount = 2;
            this.tlpTxPower.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 260F));
            this.tlpTxPower.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpTxPower.RowCount = 12;
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 34F));
            this.tlpTxPower.Controls.Add(this.lblTxPower1, 0, 0);
            this.tlpTxPower.Controls.Add(this.lblTxPower2, 1, 0);
            this.tlpTxPower.Controls.Add(this.lblTxPower3, 0, 1);
            this.tlpTxPower.Controls.Add(this.txtRecodeTxPower, 1, 1);
            this.tlpTxPower.Controls.Add(this.lblTxPower4, 0, 2);
            this.tlpTxPower.Controls.Add(this.txtInitializeTxPower, 1, 2);
            this.tlpTxPower.Controls.Add(this.lblTxPower5, 0, 3);
            this.tlpTxPower.Controls.Add(this.txtClampingTxPower, 1, 3);
            this.tlpTxPower.Controls.Add(this.lblTxPower6, 0, 4);
            this.tlpTxPower.Controls.Add(this.txtScrapRepairTxPower, 1, 4);
            this.tlpTxPower.Controls.Add(this.lblTxPower7, 0, 5);
            this.tlpTxPower.Controls.Add(this.txtAutoPOTSTxPower, 1, 5);
            this.tlpTxPower.Controls.Add(this.lblTxPower8, 0, 6);
            this.tlpTxPower.Controls.Add(this.txtInitPlacardTxPower, 1, 6);
            this.tlpTxPower.Controls.Add(this.lblTxPower9, 0, 7);
            this.tlpTxPower.Controls.Add(this.txtFinishRepairTxPower, 1, 7);
            this.tlpTxPower.Controls.Add(this.lblTxPower10, 0, 8);
            this.tlpTxPower.Controls.Add(this.txtKillTxPower, 1, 8);
            this.tlpTxPower.Controls.Add(this.lblTxPower11, 0, 9);
            this.tlpTxPower.Controls.Add(this.txtReadTxPower, 1, 9);
            this.tlpTxPower.Controls.Add(this.lblTxPower12, 0, 10);
            this.tlpTxPower.Controls.Add(this.txtSingleTagRSSITxPower, 1, 10);
            this.tlpTxPower.Controls.Add(this.lblTxPower12, 0, 11);
            this.tlpTxPower.SetColumnSpan(this.lblTxPower12, 2);
            this.tlpTxPower.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tlpTxPower.Name = "tlpTxPower";
            this.tabTxPower.Controls.Add(this.tlpTxPower);
            // 
            // lblTxPower1
            // 
            this.lblTxPower1.Name = "lblTxPower1";
            this.lblTxPower1.Text = "Mode";
            // 
            // lblTxPower2
            // 
            this.lblTxPower2.Name = "lblTxPower2";
            this.lblTxPower2.Text = "Tx power (dBm)";
            // 
            // lblTxPower3
            // 
            this.lblTxPower3.Name = "lblTxPower3";
            this.lblTxPower3.Text = "Recode:";
            this.lblTxPower3.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // txtRecodeTxPower
            // 
            this.txtRecodeTxPower.Name = "txtRecodeTxPower";
            this.txtRecodeTxPower.TabIndex = 97;
            // 
            // lblTxPower4
            // 
            this.lblTxPower4.Name = "lblTxPower4";
            this.lblTxPower4.Text = "Initialize:";
            this.lblTxPower4.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // txtInitializeTxPower
            // 
            this.txtInitializeTxPower.Name = "txtInitializeTxPower";
            this.txtInitializeTxPower.TabIndex = 98;
            // 
            // lblTxPower5
            // 
            this.lblTxPower5.Name = "lblTxPower5";
            this.lblTxPower5.Text = "Clamping:";
            this.lblTxPower5.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // txtClampingTxPower
            // 
            this.txtClampingTxPower.Name = "txtClampingTxPower";
            this.txtClampingTxPower.TabIndex = 99;
            // 
            // lblTxPower6
            // 
            this.lblTxPower6.Name = "lblTxPower6";
            this.lblTxPower6.Text = "Scrap/Repair:";
            this.lblTxPower6.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // txtScrapRepairTxPower
            // 
            this.txtScrapRepairTxPower.Name = "txtScrapRepairTxPower";
            this.txtScrapRepairTxPower.TabIndex = 100;
            // 
            // lblTxPower7
            // 
            this.lblTxPower7.Name = "lblTxPower7";
            this.lblTxPower7.Text = "Auto POTS:";
            this.lblTxPower7.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // txtAutoPOTSTxPower
            // 
            this.txtAutoPOTSTxPower.Name = "txtAutoPOTSTxPower";
            this.txtAutoPOTSTxPower.TabIndex = 101;
            // 
            // lblTxPower8
            // 
            this.lblTxPower8.Name = "lblTxPower8";
            this.lblTxPower8.Text = "Initialize Placard:";
            this.lblTxPower8.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // txtInitPlacardTxPower
            // 
            this.txtInitPlacardTxPower.Name = "txtInitPlacardTxPower";
            this.txtInitPlacardTxPower.TabIndex = 102;
            // 
            // lblTxPower9
            // 
            this.lblTxPower9.Name = "lblTxPower9";
            this.lblTxPower9.Text = "Repair Finish Tag:";
            this.lblTxPower9.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // txtFinishRepairTxPower
            // 
            this.txtFinishRepairTxPower.Name = "txtFinishRepairTxPower";
            this.txtFinishRepairTxPower.TabIndex = 103;
            // 
            // lblTxPower10
            // 
            this.lblTxPower10.Name = "lblTxPower10";
            this.lblTxPower10.Text = "Kill Tag:";
            this.lblTxPower10.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // txtKillTxPower
            // 
            this.txtKillTxPower.Name = "txtKillTxPower";
            this.txtKillTxPower.TabIndex = 104;
            // 
            // lblTxPower11
            // 
            this.lblTxPower11.Name = "lblTxPower11";
            this.lblTxPower11.Text = "Read Tags:";
            this.lblTxPower11.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // txtReadTxPower
            // 
            this.txtReadTxPower.Name = "txtReadTxPower";
            this.txtReadTxPower.TabIndex = 105;
            // 
            // lblTxPower12
            // 
            this.lblTxPower12.Name = "lblTxPower12";
            this.lblTxPower12.Text = "Single Tag RSSI:";
            this.lblTxPower12.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // txtSingleTagRSSITxPower
            // 
            this.txtSingleTagRSSITxPower.Name = "txtSingleTagRSSITxPower";
            this.txtSingleTagRSSITxPower.TabIndex = 106;
            // 
            // lblTxPower12
            // 
            this.lblTxPower12.Name = "lblTxPower12";
            this.lblTxPower12.Text = "Values must lie within the reader's limits.";
            this.lblTxPower12.Dock = global::System.Windows.Forms.DockStyle.Fill;
            // 
            // chkRecodeReasonRequired
            // 
            this.chkRecodeReasonRequired.Location = new global::System.Drawing.Point(20, 20);
            this.chkRecodeReasonRequired.Name = "chkRecodeReasonRequired";
            this.chkRecodeReasonRequired.Size = new global::System.Drawing.Size(320, 30);
            this.chkRecodeReasonRequired.TabIndex = 107;
            this.chkRecodeReasonRequired.Text = "Recode reason required";
            this.tabGeneral.Controls.Add(this.chkRecodeReasonRequired);
            this.chkRecodeReasonRequired.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkRecodeReasonRequired.CheckedChanged += new global::System.EventHandler(this.RecodeReasonRequired_CheckedChanged);
            // 
            // grpDuplicateTag
            // 
            this.grpDuplicateTag.Location = new global::System.Drawing.Point(20, 64);
            this.grpDuplicateTag.Name = "grpDuplicateTag";
            this.grpDuplicateTag.Size = new global::System.Drawing.Size(420, 110);
            this.grpDuplicateTag.TabIndex = 108;
            this.grpDuplicateTag.Text = "Duplicate tag";
            this.tabGeneral.Controls.Add(this.grpDuplicateTag);
            // 
            // optDuplicateTagIgnore
            // 
            this.optDuplicateTagIgnore.Location = new global::System.Drawing.Point(16, 28);
            this.optDuplicateTagIgnore.Name = "optDuplicateTagIgnore";
            this.optDuplicateTagIgnore.Size = new global::System.Drawing.Size(380, 30);
            this.optDuplicateTagIgnore.TabIndex = 109;
            this.optDuplicateTagIgnore.Text = "Ignore";
            this.grpDuplicateTag.Controls.Add(this.optDuplicateTagIgnore);
            // 
            // optDuplicateTagWarnAndDisable
            // 
            this.optDuplicateTagWarnAndDisable.Location = new global::System.Drawing.Point(16, 64);
            this.optDuplicateTagWarnAndDisable.Name = "optDuplicateTagWarnAndDisable";
            this.optDuplicateTagWarnAndDisable.Size = new global::System.Drawing.Size(380, 30);
            this.optDuplicateTagWarnAndDisable.TabIndex = 110;
            this.optDuplicateTagWarnAndDisable.Text = "Warn and disable";
            this.grpDuplicateTag.Controls.Add(this.optDuplicateTagWarnAndDisable);
            this.optDuplicateTagIgnore.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.optDuplicateTagIgnore.CheckedChanged += new global::System.EventHandler(this.RadioButtonImage_CheckedChanged);
            this.optDuplicateTagWarnAndDisable.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.optDuplicateTagWarnAndDisable.CheckedChanged += new global::System.EventHandler(this.RadioButtonImage_CheckedChanged);
            // 
            // lblInactivityTimeout
            // 
            this.lblInactivityTimeout.Location = new global::System.Drawing.Point(20, 196);
            this.lblInactivityTimeout.Name = "lblInactivityTimeout";
            this.lblInactivityTimeout.Size = new global::System.Drawing.Size(200, 26);
            this.lblInactivityTimeout.Text = "Inactivity timeout:";
            this.tabGeneral.Controls.Add(this.lblInactivityTimeout);
            // 
            // dtpInactivityTimeout
            // 
            this.dtpInactivityTimeout.Location = new global::System.Drawing.Point(230, 192);
            this.dtpInactivityTimeout.Name = "dtpInactivityTimeout";
            this.dtpInactivityTimeout.Size = new global::System.Drawing.Size(120, 26);
            this.dtpInactivityTimeout.TabIndex = 111;
            this.tabGeneral.Controls.Add(this.dtpInactivityTimeout);
            this.dtpInactivityTimeout.CustomFormat = "HH:mm:ss";
            this.dtpInactivityTimeout.Format = global::System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpInactivityTimeout.MinDate = new global::System.DateTime(2000, 1, 1, 0, 0, 0);
            this.dtpInactivityTimeout.MaxDate = new global::System.DateTime(2000, 1, 1, 23, 59, 59);
            this.dtpInactivityTimeout.Value = new global::System.DateTime(2000, 1, 1, 0, 15, 0);
            // 
            // btnTimeoutUp
            // 
            this.btnTimeoutUp.Location = new global::System.Drawing.Point(360, 186);
            this.btnTimeoutUp.Name = "btnTimeoutUp";
            this.btnTimeoutUp.Size = new global::System.Drawing.Size(50, 40);
            this.btnTimeoutUp.TabIndex = 112;
            this.btnTimeoutUp.Text = "+";
            this.tabGeneral.Controls.Add(this.btnTimeoutUp);
            this.btnTimeoutUp.Click += new global::System.EventHandler(this.TimeoutUp_Click);
            // 
            // btnTimeoutDown
            // 
            this.btnTimeoutDown.Location = new global::System.Drawing.Point(416, 186);
            this.btnTimeoutDown.Name = "btnTimeoutDown";
            this.btnTimeoutDown.Size = new global::System.Drawing.Size(50, 40);
            this.btnTimeoutDown.TabIndex = 113;
            this.btnTimeoutDown.Text = "-";
            this.tabGeneral.Controls.Add(this.btnTimeoutDown);
            this.btnTimeoutDown.Click += new global::System.EventHandler(this.TimeoutDown_Click);
            // 
            // unused generic controls (declared in frmOptions.cs, referenced nowhere; not placed)
            // 
            this.textBox1.Name = "textBox1";
            this.textBox2.Name = "textBox2";
            this.textBox3.Name = "textBox3";
            this.textBox4.Name = "textBox4";
            this.textBox5.Name = "textBox5";
            this.textBox6.Name = "textBox6";
            this.textBox7.Name = "textBox7";
            this.label1.Name = "label1";
            this.label2.Name = "label2";
            this.label3.Name = "label3";
            this.label4.Name = "label4";
            this.label5.Name = "label5";
            this.label6.Name = "label6";
            this.label7.Name = "label7";
            this.label8.Name = "label8";
            this.label9.Name = "label9";
            this.label10.Name = "label10";
            this.label11.Name = "label11";
            this.label12.Name = "label12";
            this.label13.Name = "label13";
            this.button1.Name = "button1";
            this.button2.Name = "button2";
            this.button3.Name = "button3";
            this.button4.Name = "button4";
            this.button5.Name = "button5";
            this.button6.Name = "button6";
            this.checkBox1.Name = "checkBox1";
            this.checkBox2.Name = "checkBox2";
            // 
            // frmOptions
            // 
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new global::System.Drawing.Size(1024, 700);
            this.Controls.Add(this.tlpMain);
            this.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.tlpMain.ResumeLayout(false);
            this.pnlNavigation.ResumeLayout(false);
            this.tabOptions.ResumeLayout(false);
            this.tlpModes.ResumeLayout(false);
            this.tlpScrapRepair.ResumeLayout(false);
            this.tlpTxPower.ResumeLayout(false);
            this.grpBadgeReader.ResumeLayout(false);
            this.grpDatabase.ResumeLayout(false);
            this.grpSqlLogin.ResumeLayout(false);
            this.grpRepair.ResumeLayout(false);
            this.grpPassword.ResumeLayout(false);
            this.grpPassword2.ResumeLayout(false);
            this.grpPassword4.ResumeLayout(false);
            this.grpDuplicateTag.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        internal global::System.Windows.Forms.Label lblSqlUser;
        internal global::System.Windows.Forms.TextBox txtSqlUser;
        internal global::System.Windows.Forms.Label lblSqlPassword;
        internal global::System.Windows.Forms.TextBox txtSqlPassword;
        internal global::System.Windows.Forms.GroupBox grpSqlLogin;
        internal global::System.Windows.Forms.Label lblPageCaption;
        internal global::System.Windows.Forms.Button btnTimeoutUp;
        internal global::System.Windows.Forms.Button btnTimeoutDown;
        internal global::System.Windows.Forms.Label lblInactivityTimeout;

    }
}
