using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// Shows a prompt and a list of codes; OK (or a double-click on a row) closes it with the
    /// chosen code in SelectedCode. Cancel, or OK with no row chosen, leaves SelectedCode null.
    /// </summary>
    public class frmSelectColor : Form
    {
        private readonly Label lblPrompt;
        private readonly ListBox lstCodes;
        private readonly Button btnOK;
        private readonly Button btnCancel;

        public frmSelectColor(string caption, List<CodeInfo> codes)
        {
            lblPrompt = new Label { Text = caption, AutoSize = true, Location = new Point(12, 12), Font = new Font(Font.FontFamily, 12f) };
            lstCodes = new ListBox { Location = new Point(12, 44), Size = new Size(460, 300), Font = new Font(Font.FontFamily, 14f), IntegralHeight = false };
            btnOK = new Button { Text = "OK", Location = new Point(292, 356), Size = new Size(85, 36) };
            btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(387, 356), Size = new Size(85, 36) };

            foreach (CodeInfo code in codes)
            {
                lstCodes.Items.Add(code);
            }

            btnOK.Click += (s, e) => Pick();
            lstCodes.DoubleClick += (s, e) => Pick();

            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(484, 404);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblPrompt, lstCodes, btnOK, btnCancel });
        }

        /// <summary>
        /// The code picked when the dialog closed with OK; null otherwise.
        /// </summary>
        public CodeInfo SelectedCode { get; private set; }

        private void Pick()
        {
            SelectedCode = lstCodes.SelectedItem as CodeInfo;
            if (SelectedCode != null)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
