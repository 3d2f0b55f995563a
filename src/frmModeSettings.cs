/*
 * A fixed modal dialog for editing a transmit power, a receive sensitivity and a comment, kept in
 * private fields apart from the reader control given to the constructor. Callers set the
 * properties before showing the dialog. Each setter range-checks its value, mirrors it into its
 * text box and refreshes whether Accept is enabled. OnLoad registers both numeric boxes with the
 * form validator, whose ControlValidated event refreshes Accept again. Accept copies the boxes
 * back into the fields and returns OK; Cancel returns Cancel.
 */
using System;
using System.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
    public class frmModeSettings : Form
    {
        protected MxeControl mReaderCtrl; // Localized Handle on ReaderCtrl for GUI Properties.
        private RenleTro.Windows.Forms.FormValidator mFormValidator;

        // Variables that are employed separately from the Reader Control to store settings 
        // transferred into this application and possibly modified more than once.
        private double mTxPower_dBm = 21.0;
        /// <summary>
        /// -70 is the lower bound of the range that both the RxSens_dBm setter and the validator
        /// accept.
        /// </summary>
        private int mRxSens_dBm = -70;
        private string mComment;
        private bool mDisableTxPowerChange = false;
        private bool mDisableRxSensChange = false;
        private bool mHideCommentEntry = false;

        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.TableLayoutPanel tlpButtons;
        internal System.Windows.Forms.Button btnAccept;
        internal System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.Label lblSeparator;
        internal System.Windows.Forms.Label lblComment;
        internal System.Windows.Forms.TextBox txtComment;
        internal System.Windows.Forms.TextBox txtTxPower;
        internal System.Windows.Forms.Label lblTxPower;
        internal System.Windows.Forms.Label lblTxPowerUnits;
        internal System.Windows.Forms.Label lblRxSensUnits;
        internal System.Windows.Forms.TextBox txtRxSens;
        internal System.Windows.Forms.Label lblRxSens;

        public frmModeSettings(MxeControl ReaderCtrl)
        {
            InitializeComponent();

            mReaderCtrl = ReaderCtrl;
            mFormValidator = new RenleTro.Windows.Forms.FormValidator();
            // Controls are registered with the validator only in OnLoad, so its checks do not run
            // before the form loads.
            mFormValidator.ControlValidated += new RenleTro.Windows.Forms.FormValidator.ControlValidatedDelegate(OnValidatorControlValidated);
        }
        /// <summary>
        /// Custom validator for the Tx box. It fails on a non-TextBox or on unparsable text. Bounds
        /// are read from the reader control each time it runs. With Min 10 and Max 30, "25.50"
        /// stores 25.5 at once and rewrites the box as "25.5".
        /// </summary>
        private bool Validator_TxPower(Control c)
        {
            TextBox t = (c as TextBox);

            if (t == null)
                return false;

            double d;
            if (!double.TryParse(t.Text, out d))
                return false;

            // Check to Ensure Valid for Current Reader TxPower
            if (d >= mReaderCtrl.MinTxPower_dBm && d <= mReaderCtrl.MaxTxPower_dBm)
            {
                // If Valid, update Variables and Display.
                mTxPower_dBm = d;
                txtTxPower.Text = mTxPower_dBm.ToString();
                return true;
            }
            return false;
        }

        public double TxPower_dBm
        {
            get { return mTxPower_dBm; }
            set
            {
                // Uses the same reader bounds as Validator_TxPower. An out-of-range value is
                // ignored, and both the field and the box keep their earlier values.
                if (value >= mReaderCtrl.MinTxPower_dBm && value <= mReaderCtrl.MaxTxPower_dBm)
                {
                    mTxPower_dBm = value;
                    txtTxPower.Text = mTxPower_dBm.ToString();
                    SetActionButtonStates();
                }
            }
        }
        /// <summary>
        /// Only values from -70 to -30 (inclusive) are stored. Out-of-range values are dropped
        /// without any error.
        /// </summary>
        public int RxSens_dBm
        {
            get { return mRxSens_dBm; }
            set
            {
                if (value >= -70 && value <= -30)
                {
                    mRxSens_dBm = value;
                    txtRxSens.Text = mRxSens_dBm.ToString();
                    SetActionButtonStates();
                }
            }
        }
        public string Comment
        {
            get { return mComment; }
            set { mComment = value; txtComment.Text = mComment; SetActionButtonStates(); }
        }
        public bool DisableTxPowerChange
        {
            get { return mDisableTxPowerChange; }
            // This only greys out the box. OnAcceptClicked also checks the flag and skips copying
            // the Tx text.
            set { mDisableTxPowerChange = value; txtTxPower.Enabled = !mDisableTxPowerChange; }
        }
        public bool DisableRxSensChange
        {
            get { return mDisableRxSensChange; }
            set { mDisableRxSensChange = value; txtRxSens.Enabled = !mDisableRxSensChange; }
        }

        public bool HideCommentEntry
        {
            get { return mHideCommentEntry; }
            // Hiding the entry does not stop OnAcceptClicked from copying txtComment.Text into the
            // comment.
            set { mHideCommentEntry = value; lblComment.Visible = !HideCommentEntry; txtComment.Visible = !HideCommentEntry; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The seed text is taken from the field at load time, so TxPower_dBm must be set
            // before the form is shown for it to take effect.
            mFormValidator.AddCustom(txtTxPower, mTxPower_dBm.ToString(), new RenleTro.Windows.Forms.FormValidator.CustomValidator(Validator_TxPower), false);
            mFormValidator.AddDouble(txtRxSens, mRxSens_dBm, -70, -30, 21, false, false);

            SetActionButtonStates();
        }
        /// <summary>
        /// Each numeric value is copied only when its entry is enabled and the validator accepts
        /// it. Otherwise the field keeps its previous value.
        /// </summary>
        private void OnAcceptClicked(object sender, EventArgs e)
        {
            // Update the Form Variables to reflect the latest settings before we return.
            if (!mDisableTxPowerChange && mFormValidator.IsControlValid(txtTxPower))
                mTxPower_dBm = double.Parse(txtTxPower.Text);
            if (!mDisableRxSensChange && mFormValidator.IsControlValid(txtRxSens))
                mRxSens_dBm = int.Parse(txtRxSens.Text);
           
            // Copied even when the comment entry is hidden.
            mComment = txtComment.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// A valid Tx edit has already been stored by Validator_TxPower, so TxPower_dBm can reflect
        /// that edit even after Cancel.
        /// </summary>
        private void OnCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void OnValidatorControlValidated(Control ValidatedControl, bool IsControlValid)
        {
            SetActionButtonStates();
        }
        /// <summary>
        /// Called from the setters, from OnLoad and from every validator event, so Accept is
        /// enabled only while all registered boxes are valid.
        /// </summary>
        private void SetActionButtonStates()
        {
            // Allow Valid Entry Change Accept - This Allows to check Entries before accepting.
            btnAccept.Enabled = mFormValidator.AllControlsAreValid();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Rx sensitivity label, box and units start hidden. btnCancel is the CancelButton and
        /// has DialogResult.Cancel, so Esc closes the dialog as Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            btnAccept = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            lblSeparator = new System.Windows.Forms.Label();
            lblComment = new System.Windows.Forms.Label();
            txtComment = new System.Windows.Forms.TextBox();
            txtTxPower = new System.Windows.Forms.TextBox();
            lblTxPower = new System.Windows.Forms.Label();
            lblTxPowerUnits = new System.Windows.Forms.Label();
            lblRxSensUnits = new System.Windows.Forms.Label();
            txtRxSens = new System.Windows.Forms.TextBox();
            lblRxSens = new System.Windows.Forms.Label();
            tlpButtons.SuspendLayout();
            SuspendLayout();
            // 
            // tlpButtons
            // 
            tlpButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            tlpButtons.ColumnCount = 3;
            tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tlpButtons.Controls.Add(btnAccept, 0, 0);
            tlpButtons.Controls.Add(btnCancel, 2, 0);
            tlpButtons.Location = new System.Drawing.Point(405, 161);
            tlpButtons.Name = "tlpButtons";
            tlpButtons.RowCount = 1;
            tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpButtons.Size = new System.Drawing.Size(335, 62);
            tlpButtons.TabIndex = 1;
            // 
            // btnAccept
            // 
            btnAccept.Dock = System.Windows.Forms.DockStyle.Fill;
            btnAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAccept.Location = new System.Drawing.Point(3, 3);
            btnAccept.Name = "btnAccept";
            btnAccept.Size = new System.Drawing.Size(151, 56);
            btnAccept.TabIndex = 0;
            btnAccept.Text = "Accept";
            btnAccept.Click += new System.EventHandler(OnAcceptClicked);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnCancel.Location = new System.Drawing.Point(180, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(152, 56);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new System.EventHandler(OnCancelClicked);
            // 
            // lblSeparator
            // 
            lblSeparator.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblSeparator.Location = new System.Drawing.Point(12, 143);
            lblSeparator.Name = "lblSeparator";
            lblSeparator.Size = new System.Drawing.Size(728, 2);
            lblSeparator.TabIndex = 96;
            // 
            // lblComment
            // 
            lblComment.AutoSize = true;
            lblComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblComment.Location = new System.Drawing.Point(20, 85);
            lblComment.Name = "lblComment";
            lblComment.Size = new System.Drawing.Size(139, 31);
            lblComment.TabIndex = 94;
            lblComment.Text = "Comment:";
            // 
            // txtComment
            // 
            txtComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtComment.Location = new System.Drawing.Point(165, 82);
            txtComment.Name = "txtComment";
            txtComment.Size = new System.Drawing.Size(566, 38);
            txtComment.TabIndex = 95;
            // 
            // txtTxPower
            // 
            txtTxPower.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtTxPower.Location = new System.Drawing.Point(167, 21);
            txtTxPower.MaxLength = 5;
            txtTxPower.Name = "txtTxPower";
            txtTxPower.Size = new System.Drawing.Size(82, 38);
            txtTxPower.TabIndex = 99;
            txtTxPower.Text = "21.0";
            // 
            // lblTxPower
            // 
            lblTxPower.AutoSize = true;
            lblTxPower.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTxPower.Location = new System.Drawing.Point(25, 24);
            lblTxPower.Name = "lblTxPower";
            lblTxPower.Size = new System.Drawing.Size(136, 31);
            lblTxPower.TabIndex = 97;
            lblTxPower.Text = "Tx Power:";
            // 
            // lblTxPowerUnits
            // 
            lblTxPowerUnits.AutoSize = true;
            lblTxPowerUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTxPowerUnits.Location = new System.Drawing.Point(255, 24);
            lblTxPowerUnits.Name = "lblTxPowerUnits";
            lblTxPowerUnits.Size = new System.Drawing.Size(69, 31);
            lblTxPowerUnits.TabIndex = 98;
            lblTxPowerUnits.Text = "dBm";
            // 
            // lblRxSensUnits
            // 
            lblRxSensUnits.AutoSize = true;
            lblRxSensUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblRxSensUnits.Location = new System.Drawing.Point(662, 20);
            lblRxSensUnits.Name = "lblRxSensUnits";
            lblRxSensUnits.Size = new System.Drawing.Size(69, 31);
            lblRxSensUnits.TabIndex = 102;
            lblRxSensUnits.Text = "dBm";
            lblRxSensUnits.Visible = false;
            // 
            // txtRxSens
            // 
            txtRxSens.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtRxSens.Location = new System.Drawing.Point(594, 17);
            txtRxSens.MaxLength = 5;
            txtRxSens.Name = "txtRxSens";
            txtRxSens.Size = new System.Drawing.Size(62, 38);
            txtRxSens.TabIndex = 101;
            txtRxSens.Text = "-70";
            txtRxSens.Visible = false;
            // 
            // lblRxSens
            // 
            lblRxSens.AutoSize = true;
            lblRxSens.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblRxSens.Location = new System.Drawing.Point(402, 20);
            lblRxSens.Name = "lblRxSens";
            lblRxSens.Size = new System.Drawing.Size(186, 31);
            lblRxSens.TabIndex = 100;
            lblRxSens.Text = "Rx Sensitivity:";
            lblRxSens.Visible = false;
            // 
            // frmModeSettings
            // 
            AcceptButton = btnAccept;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(752, 235);
            Controls.Add(lblRxSensUnits);
            Controls.Add(txtRxSens);
            Controls.Add(lblRxSens);
            Controls.Add(txtTxPower);
            Controls.Add(lblTxPower);
            Controls.Add(lblTxPowerUnits);
            Controls.Add(lblSeparator);
            Controls.Add(lblComment);
            Controls.Add(txtComment);
            Controls.Add(tlpButtons);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmModeSettings";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Mode Settings";
            tlpButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
