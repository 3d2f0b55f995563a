/*
 * Modal password prompt whose box masks each character. OK, or Enter through AcceptButton, copies
 * the box text into Password and closes with DialogResult.OK. Cancel, or Escape through
 * CancelButton, closes with DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
    // frmEnterPassword class - Form that prompts the user to enter a password
    // Fields ae formatted as a Password
	public class frmEnterPassword : Form
	{
		private string password;
		private IContainer components;
		internal Label lblDivider;
		internal Label lblPasswordPrompt;
		internal TextBox textBox_password;
		internal Button button_ok;
		internal Button button_cancel;
		public frmEnterPassword()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Read this only after the dialog returns OK; on Cancel it is never assigned and stays
		/// null.
		/// </summary>
		public string Password
		{
			get
			{
				return password;
			}
			private set
			{
				password = value;
			}
		}

		private void button_ok_Click(object sender, EventArgs e)
		{
			Password = textBox_password.Text;
			base.DialogResult = DialogResult.OK;
			Close();
		}

		private void button_cancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			lblDivider = new Label();
			lblPasswordPrompt = new Label();
			textBox_password = new TextBox();
			button_ok = new Button();
			button_cancel = new Button();
			SuspendLayout();
			lblDivider.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lblDivider.BorderStyle = BorderStyle.Fixed3D;
			lblDivider.Location = new Point(12, 79);
			lblDivider.Name = "Label1";
			lblDivider.Size = new Size(385, 2);
			lblDivider.TabIndex = 9;
			lblPasswordPrompt.AutoSize = true;
			lblPasswordPrompt.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblPasswordPrompt.Location = new Point(12, 20);
			lblPasswordPrompt.Name = "Label2";
			lblPasswordPrompt.Size = new Size(97, 24);
			lblPasswordPrompt.TabIndex = 5;
			lblPasswordPrompt.Text = "Enter Password";
			textBox_password.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			textBox_password.Location = new Point(115, 18);
			textBox_password.Name = "textBox_password";
			textBox_password.PasswordChar = '●';
			textBox_password.Size = new Size(260, 29);
			textBox_password.TabIndex = 6;
			button_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			button_ok.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			button_ok.Location = new Point(167, 93);
			button_ok.Name = "button_ok";
			button_ok.Size = new Size(104, 44);
			button_ok.TabIndex = 7;
			button_ok.Text = "Ok";
			button_ok.UseVisualStyleBackColor = true;
			button_ok.Click += button_ok_Click;
			button_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			button_cancel.DialogResult = DialogResult.Cancel;
			button_cancel.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			button_cancel.Location = new Point(293, 93);
			button_cancel.Name = "button_cancel";
			button_cancel.Size = new Size(104, 44);
			button_cancel.TabIndex = 8;
			button_cancel.Text = "Cancel";
			button_cancel.UseVisualStyleBackColor = true;
			button_cancel.Click += button_cancel_Click;
			base.AcceptButton = button_ok;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = button_cancel;
			ClientSize = new Size(409, 155);
			ControlBox = false;
			Controls.Add(lblDivider);
			Controls.Add(lblPasswordPrompt);
			Controls.Add(textBox_password);
			Controls.Add(button_ok);
			Controls.Add(button_cancel);
			Name = "frmEnterPassword";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Enter Password";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
