/*
 * Builds a modal mode picker. The constructor walks every OperationMode value, skipping Startup
 * and any mode that App reports disabled. It keeps the mode list and the button captions in the
 * same order, so the index the button list reports maps straight back to a mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// Lists the operation modes enabled in the configuration, one button each; choosing one sets
    /// <see cref="Selected"/> and closes with OK. Cancel closes with Cancel.
    /// </summary>
    public class frmSelectMode : Form
    {
        /// <summary>
        /// Entry i is the mode shown on button i. The two lists are filled together and must stay
        /// parallel.
        /// </summary>
        private readonly List<OperationMode> _modes = new List<OperationMode>();
        private ButtonList buttonListModes;
        private Button btnCancel;

        public frmSelectMode()
        {
            InitializeComponent();

            var captions = new List<string>();
            foreach (OperationMode mode in Enum.GetValues(typeof(OperationMode)))
            {
                if (mode != OperationMode.Startup && App.IsOpModeEnabled(mode))
                {
                    _modes.Add(mode);
                    captions.Add(App.ModeToString(mode));
                }
            }
            buttonListModes.SetButtonList(captions);
        }

        /// <summary>
        /// The mode chosen; meaningful only after ShowDialog returned OK.
        /// </summary>
        public OperationMode Selected { get; private set; }

        private void InitializeComponent()
        {
            buttonListModes = new ButtonList();
            btnCancel = new Button();
            SuspendLayout();
            buttonListModes.Dock = DockStyle.Fill;
            buttonListModes.Name = "buttonListModes";
            buttonListModes.ButtonPressed += buttonListModes_ButtonPressed;
            btnCancel.Dock = DockStyle.Bottom;
            btnCancel.Height = 48;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(buttonListModes);
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(400, 480);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSelectMode";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select Mode";
            ResumeLayout(false);
        }

        private void buttonListModes_ButtonPressed(Control sender, int listIndex)
        {
            // An out-of-range index is ignored, which leaves the dialog open and Selected
            // unchanged.
            if (listIndex < 0 || listIndex >= _modes.Count)
            {
                return;
            }

            Selected = _modes[listIndex];
            // Setting DialogResult on a modal form already ends ShowDialog with OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
