/*
 * Turns a set of button-styled radio buttons into one debounced location choice. Every button
 * shares one CheckedChanged handler. The handler stores the pressed button's Tag as
 * SelectedLocation, unchecks the buttons in the other top-level panels so only one stays pressed
 * across the control, and restarts the Debouncer timer. When 800 ms pass with no further press,
 * LocationSelected is raised once with the stored Tag. DisplayPanel switches between two layouts,
 * each showing two of the four table panels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// A press reports the button's Tag, not its Text. Many buttons share a Tag (every "MIXVOL"
    /// button, for example), so a listener cannot tell those buttons apart.
    /// </summary>
    public class PanelTouchInterface : UserControl
    {
        #region "Public Definitions"

        // Enumeration
        public enum PanelStyle
        {
            Complex,
            Simple
        }

        // Event
        public delegate void LocationSelectedDelegate(string SelectedLocation);
        /// <summary>
        /// Raised only from Debouncer_Tick, so it comes at most once per burst of presses.
        /// </summary>
        public event LocationSelectedDelegate LocationSelected;

        // Variable
        private string _SelectedLocation;
        /// <summary>
        /// Holds the Tag of the last button turned on; unchecking buttons, including through
        /// ClearSelection, leaves it unchanged.
        /// </summary>
        public string SelectedLocation
        {
            get
            {
                return _SelectedLocation;
            }
            private set
            {
                _SelectedLocation = value;
            }
        }

        private PanelStyle _DisplayedPanel;
        /// <summary>
        /// Reading returns the style last applied outside design mode; setting it moves and shows
        /// panels through setPanel.
        /// </summary>
        public PanelStyle DisplayPanel
        {
            get
            {
                return _DisplayedPanel;
            }
            set
            {
                setPanel(value);
            }
        }
        #endregion

        public PanelTouchInterface()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Complex shows PanelControls and PanelChangeFile; Simple shows PanelDetails and
        /// NorthPanel instead. Simple moves NorthPanel from its designer x of 935, where its
        /// 488-pixel width runs past the 1009-pixel control, to x 510. In design mode nothing
        /// changes, not even the stored style.
        /// </summary>
        private void setPanel(PanelStyle Style, bool forceReset = false)
        {
            if (!DesignMode)
            {
                _DisplayedPanel = Style;

                switch (_DisplayedPanel)
                {
                    case PanelStyle.Complex:
                        {
                            this.PanelDetails.Visible = false;
                            this.NorthPanel.Visible = false;

                            this.PanelControls.Location = new Point(7, 5);
                            this.PanelChangeFile.Location = new Point(519, 5);
                            this.PanelControls.Visible = true;
                            this.PanelChangeFile.Visible = true;
                            break;
                        }
                    case PanelStyle.Simple:
                        {
                            this.PanelControls.Visible = false;
                            this.PanelChangeFile.Visible = false;

                            this.PanelDetails.Location = new Point(11, 17);
                            this.NorthPanel.Location = new Point(510, 17);
                            this.PanelDetails.Visible = true;
                            this.NorthPanel.Visible = true;
                            break;
                        }
                }
            }
        }

        private void RadioButton_Location_CheckedChanged(object sender, System.EventArgs e)
        {
            // Turning the timer off here and on again at the end restarts the 800 ms wait. Presses
            // at 0 ms and 500 ms therefore give one event near 1300 ms, carrying the second
            // button's Tag. An uncheck only turns the timer off, which is how a pending report
            // gets cancelled.
            Debouncer.Enabled = false;

            RadioButton RadioButtonClicked = sender as RadioButton;
            if (RadioButtonClicked.Checked)
            {
                SelectedLocation = RadioButtonClicked.Tag.ToString();
                // Each panel is its own radio group: the buttons of the other panels are cleared,
                // so pressing one of them again is a change too.
                foreach (Control Group in Controls)
                    if (!Group.Contains(RadioButtonClicked))
                        ClearAllRadioButtons(Group);
                // Armed only after the other panels are cleared, because those unchecks pass
                // through this handler and turn the timer off.
                Debouncer.Enabled = true;
            }
        }

        /// <summary>
        /// Recurses before testing each child, so radio buttons nested at any depth are reached.
        /// Only buttons that were checked raise CheckedChanged.
        /// </summary>
        private void ClearAllRadioButtons(Control ParentControl)
        {
            foreach (Control ChildControl in ParentControl.Controls)
            {
                ClearAllRadioButtons(ChildControl);

                if (ChildControl is RadioButton)
                {
                    (ChildControl as RadioButton).Checked = false;
                }
            }
        }

        /// <summary>
        /// Unchecks buttons in all four panels, hidden ones included, and so drops a
        /// LocationSelected that is still pending.
        /// </summary>
        public void ClearSelection()
        {
            // Clear all radio buttons
            ClearAllRadioButtons(this);
        }
        /// <summary>
        /// The timer is turned off first so each burst reports once rather than every 800 ms.
        /// </summary>
        private void Debouncer_Tick(object sender, System.EventArgs e)
        {
            Debouncer.Enabled = false;
            LocationSelected?.Invoke(SelectedLocation);
        }

        #region "Windows Form Designer Created Code"
        /// <summary>
        /// components owns both timers, so disposing it releases them with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region "VS Designer Created Code"
        /// <summary>
        /// The four table panels are added to Controls last; they are the groups that
        /// RadioButton_Location_CheckedChanged loops over.
        /// </summary>
        private void InitializeComponent()
        {
            if (!DesignMode)
            {
                components = new System.ComponentModel.Container();
                Debouncer = new System.Windows.Forms.Timer(components);
                RadioButton_LOC_B2 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_C2 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_A2 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_E3 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_E2 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_E1 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_B1 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_HOLD = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_C3 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_F3 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_F2 = new System.Windows.Forms.RadioButton();
                PanelDetails = new System.Windows.Forms.TableLayoutPanel();
                RadioButton_LOC_F1 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_A1 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_C1 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_A3 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_HOOK = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_G1 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_RPB = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_G2 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_ONG = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_HCG4 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_OND = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_ONC = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_ONB = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_ONA = new System.Windows.Forms.RadioButton();
                NorthPanel = new System.Windows.Forms.TableLayoutPanel();
                RadioButton_LOC_INSP2 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_ONF = new System.Windows.Forms.RadioButton();
                Timer1 = new System.Windows.Forms.Timer(components);
                RadioButton_LOC_HCG3 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_STA5 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_HCG5 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_HCG6 = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_STA6 = new System.Windows.Forms.RadioButton();
                PanelChangeFile = new System.Windows.Forms.TableLayoutPanel();
                RadioButton_LOC_INSP = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_RPA = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_RPD = new System.Windows.Forms.RadioButton();
                RadioButton_LOC_RPC = new System.Windows.Forms.RadioButton();
                PanelControls = new System.Windows.Forms.TableLayoutPanel();
                PanelDetails.SuspendLayout();
                NorthPanel.SuspendLayout();
                PanelChangeFile.SuspendLayout();
                PanelControls.SuspendLayout();
                SuspendLayout();
                // 
                // Debouncer
                // 
                Debouncer.Interval = 800;
                Debouncer.Tick += new System.EventHandler(Debouncer_Tick);
                // 
                // RadioButton_LOC_B2
                // 
                RadioButton_LOC_B2.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_B2.AutoSize = true;
                RadioButton_LOC_B2.BackColor = System.Drawing.Color.Black;
                RadioButton_LOC_B2.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_B2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_B2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_B2.ForeColor = System.Drawing.Color.White;
                RadioButton_LOC_B2.Location = new System.Drawing.Point(3, 76);
                RadioButton_LOC_B2.Name = "RadioButton_LOC_B2";
                RadioButton_LOC_B2.Size = new System.Drawing.Size(91, 213);
                RadioButton_LOC_B2.TabIndex = 2;
                RadioButton_LOC_B2.Tag = "MIXVOL";
                RadioButton_LOC_B2.Text = "2";
                RadioButton_LOC_B2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_B2.UseVisualStyleBackColor = false;
                RadioButton_LOC_B2.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_C2
                // 
                RadioButton_LOC_C2.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_C2.AutoSize = true;
                RadioButton_LOC_C2.BackColor = System.Drawing.Color.Black;
                RadioButton_LOC_C2.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_C2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_C2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_C2.ForeColor = System.Drawing.Color.White;
                RadioButton_LOC_C2.Location = new System.Drawing.Point(392, 76);
                RadioButton_LOC_C2.Name = "RadioButton_LOC_C2";
                RadioButton_LOC_C2.Size = new System.Drawing.Size(93, 213);
                RadioButton_LOC_C2.TabIndex = 0;
                RadioButton_LOC_C2.Tag = "MIXVOL";
                RadioButton_LOC_C2.Text = "2";
                RadioButton_LOC_C2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_C2.UseVisualStyleBackColor = false;
                RadioButton_LOC_C2.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_A2
                // 
                RadioButton_LOC_A2.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_A2.AutoSize = true;
                RadioButton_LOC_A2.BackColor = System.Drawing.Color.Black;
                PanelControls.SetColumnSpan(RadioButton_LOC_A2, 3);
                RadioButton_LOC_A2.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_A2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_A2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_A2.ForeColor = System.Drawing.Color.White;
                RadioButton_LOC_A2.Location = new System.Drawing.Point(0, 359);
                RadioButton_LOC_A2.Margin = new System.Windows.Forms.Padding(0);
                RadioButton_LOC_A2.Name = "RadioButton_LOC_A2";
                RadioButton_LOC_A2.Size = new System.Drawing.Size(105, 30);
                RadioButton_LOC_A2.TabIndex = 22;
                RadioButton_LOC_A2.Tag = "MIXVOL";
                RadioButton_LOC_A2.Text = "2";
                RadioButton_LOC_A2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_A2.UseVisualStyleBackColor = false;
                RadioButton_LOC_A2.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_E3
                // 
                RadioButton_LOC_E3.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_E3.AutoSize = true;
                RadioButton_LOC_E3.BackColor = System.Drawing.Color.Yellow;
                PanelControls.SetColumnSpan(RadioButton_LOC_E3, 3);
                RadioButton_LOC_E3.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_E3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_E3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_E3.Location = new System.Drawing.Point(108, 332);
                RadioButton_LOC_E3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
                RadioButton_LOC_E3.Name = "RadioButton_LOC_E3";
                RadioButton_LOC_E3.Size = new System.Drawing.Size(285, 27);
                RadioButton_LOC_E3.TabIndex = 21;
                RadioButton_LOC_E3.Tag = "MIXPOFF";
                RadioButton_LOC_E3.Text = "TAMBAH";
                RadioButton_LOC_E3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_E3.UseVisualStyleBackColor = false;
                RadioButton_LOC_E3.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_E2
                // 
                RadioButton_LOC_E2.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_E2.AutoSize = true;
                RadioButton_LOC_E2.BackColor = System.Drawing.Color.Black;
                RadioButton_LOC_E2.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_E2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_E2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_E2.ForeColor = System.Drawing.Color.White;
                RadioButton_LOC_E2.Location = new System.Drawing.Point(175, 251);
                RadioButton_LOC_E2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
                RadioButton_LOC_E2.Name = "RadioButton_LOC_E2";
                RadioButton_LOC_E2.Size = new System.Drawing.Size(151, 51);
                RadioButton_LOC_E2.TabIndex = 20;
                RadioButton_LOC_E2.Tag = "MIXSTR";
                RadioButton_LOC_E2.Text = "2";
                RadioButton_LOC_E2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_E2.UseVisualStyleBackColor = false;
                RadioButton_LOC_E2.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_E1
                // 
                RadioButton_LOC_E1.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_E1.AutoSize = true;
                RadioButton_LOC_E1.BackColor = System.Drawing.Color.Yellow;
                RadioButton_LOC_E1.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_E1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_E1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_E1.Location = new System.Drawing.Point(175, 135);
                RadioButton_LOC_E1.Margin = new System.Windows.Forms.Padding(0);
                RadioButton_LOC_E1.Name = "RadioButton_LOC_E1";
                RadioButton_LOC_E1.Size = new System.Drawing.Size(151, 116);
                RadioButton_LOC_E1.TabIndex = 19;
                RadioButton_LOC_E1.Tag = "MIXZZ";
                RadioButton_LOC_E1.Text = "1";
                RadioButton_LOC_E1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_E1.UseVisualStyleBackColor = false;
                RadioButton_LOC_E1.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_B1
                // 
                RadioButton_LOC_B1.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_B1.AutoSize = true;
                RadioButton_LOC_B1.BackColor = System.Drawing.Color.Black;
                RadioButton_LOC_B1.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_B1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_B1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_B1.ForeColor = System.Drawing.Color.White;
                RadioButton_LOC_B1.Location = new System.Drawing.Point(175, 84);
                RadioButton_LOC_B1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
                RadioButton_LOC_B1.Name = "RadioButton_LOC_B1";
                RadioButton_LOC_B1.Size = new System.Drawing.Size(151, 51);
                RadioButton_LOC_B1.TabIndex = 18;
                RadioButton_LOC_B1.Tag = "MIXSTR";
                RadioButton_LOC_B1.Text = "2";
                RadioButton_LOC_B1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_B1.UseVisualStyleBackColor = false;
                RadioButton_LOC_B1.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_HOLD
                // 
                RadioButton_LOC_HOLD.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_HOLD.AutoSize = true;
                RadioButton_LOC_HOLD.BackColor = System.Drawing.Color.LimeGreen;
                PanelControls.SetColumnSpan(RadioButton_LOC_HOLD, 3);
                RadioButton_LOC_HOLD.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_HOLD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_HOLD.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_HOLD.Location = new System.Drawing.Point(108, 359);
                RadioButton_LOC_HOLD.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
                RadioButton_LOC_HOLD.Name = "RadioButton_LOC_HOLD";
                RadioButton_LOC_HOLD.Size = new System.Drawing.Size(285, 30);
                RadioButton_LOC_HOLD.TabIndex = 17;
                RadioButton_LOC_HOLD.Tag = "MIXVOL";
                RadioButton_LOC_HOLD.Text = "HOLD";
                RadioButton_LOC_HOLD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_HOLD.UseVisualStyleBackColor = false;
                RadioButton_LOC_HOLD.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_C3
                // 
                RadioButton_LOC_C3.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_C3.AutoSize = true;
                RadioButton_LOC_C3.BackColor = System.Drawing.Color.LimeGreen;
                PanelControls.SetColumnSpan(RadioButton_LOC_C3, 3);
                RadioButton_LOC_C3.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_C3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_C3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_C3.Location = new System.Drawing.Point(108, 305);
                RadioButton_LOC_C3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
                RadioButton_LOC_C3.Name = "RadioButton_LOC_C3";
                RadioButton_LOC_C3.Size = new System.Drawing.Size(285, 27);
                RadioButton_LOC_C3.TabIndex = 16;
                RadioButton_LOC_C3.Tag = "MIXVOL";
                RadioButton_LOC_C3.Text = "1";
                RadioButton_LOC_C3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_C3.UseVisualStyleBackColor = false;
                RadioButton_LOC_C3.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_F3
                // 
                RadioButton_LOC_F3.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_F3.AutoSize = true;
                RadioButton_LOC_F3.BackColor = System.Drawing.Color.LimeGreen;
                PanelDetails.SetColumnSpan(RadioButton_LOC_F3, 3);
                RadioButton_LOC_F3.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_F3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_F3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_F3.Location = new System.Drawing.Point(3, 295);
                RadioButton_LOC_F3.Name = "RadioButton_LOC_F3";
                RadioButton_LOC_F3.Size = new System.Drawing.Size(482, 67);
                RadioButton_LOC_F3.TabIndex = 4;
                RadioButton_LOC_F3.Tag = "LOCF";
                RadioButton_LOC_F3.Text = "HOLD";
                RadioButton_LOC_F3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_F3.UseVisualStyleBackColor = false;
                RadioButton_LOC_F3.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_F2
                // 
                RadioButton_LOC_F2.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_F2.AutoSize = true;
                RadioButton_LOC_F2.BackColor = System.Drawing.Color.Yellow;
                RadioButton_LOC_F2.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_F2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_F2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_F2.Location = new System.Drawing.Point(100, 76);
                RadioButton_LOC_F2.Name = "RadioButton_LOC_F2";
                RadioButton_LOC_F2.Size = new System.Drawing.Size(286, 213);
                RadioButton_LOC_F2.TabIndex = 3;
                RadioButton_LOC_F2.Tag = "MIXPOFF";
                RadioButton_LOC_F2.Text = "F";
                RadioButton_LOC_F2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_F2.UseVisualStyleBackColor = false;
                RadioButton_LOC_F2.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // PanelDetails
                // 
                PanelDetails.ColumnCount = 3;
                PanelDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
                PanelDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
                PanelDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
                PanelDetails.Controls.Add(RadioButton_LOC_F3, 0, 2);
                PanelDetails.Controls.Add(RadioButton_LOC_F2, 1, 1);
                PanelDetails.Controls.Add(RadioButton_LOC_B2, 0, 1);
                PanelDetails.Controls.Add(RadioButton_LOC_F1, 0, 0);
                PanelDetails.Controls.Add(RadioButton_LOC_C2, 2, 1);
                PanelDetails.Location = new System.Drawing.Point(3, 256);
                PanelDetails.Name = "PanelDetails";
                PanelDetails.RowCount = 3;
                PanelDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
                PanelDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
                PanelDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
                PanelDetails.Size = new System.Drawing.Size(488, 365);
                PanelDetails.TabIndex = 7;
                // 
                // RadioButton_LOC_F1
                // 
                RadioButton_LOC_F1.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_F1.AutoSize = true;
                RadioButton_LOC_F1.BackColor = System.Drawing.Color.LimeGreen;
                PanelDetails.SetColumnSpan(RadioButton_LOC_F1, 3);
                RadioButton_LOC_F1.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_F1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_F1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_F1.Location = new System.Drawing.Point(3, 3);
                RadioButton_LOC_F1.Name = "RadioButton_LOC_F1";
                RadioButton_LOC_F1.Size = new System.Drawing.Size(482, 67);
                RadioButton_LOC_F1.TabIndex = 1;
                RadioButton_LOC_F1.Tag = "LOCF";
                RadioButton_LOC_F1.Text = "HOLD";
                RadioButton_LOC_F1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_F1.UseVisualStyleBackColor = false;
                RadioButton_LOC_F1.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_A1
                // 
                RadioButton_LOC_A1.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_A1.AutoSize = true;
                RadioButton_LOC_A1.BackColor = System.Drawing.Color.LimeGreen;
                RadioButton_LOC_A1.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_A1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_A1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_A1.Location = new System.Drawing.Point(108, 84);
                RadioButton_LOC_A1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
                RadioButton_LOC_A1.Name = "RadioButton_LOC_A1";
                PanelControls.SetRowSpan(RadioButton_LOC_A1, 3);
                RadioButton_LOC_A1.Size = new System.Drawing.Size(67, 218);
                RadioButton_LOC_A1.TabIndex = 15;
                RadioButton_LOC_A1.Tag = "MIXSTRSTP";
                RadioButton_LOC_A1.Text = "1";
                RadioButton_LOC_A1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_A1.UseVisualStyleBackColor = false;
                RadioButton_LOC_A1.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_C1
                // 
                RadioButton_LOC_C1.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_C1.AutoSize = true;
                RadioButton_LOC_C1.BackColor = System.Drawing.Color.LimeGreen;
                PanelControls.SetColumnSpan(RadioButton_LOC_C1, 3);
                RadioButton_LOC_C1.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_C1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_C1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_C1.Location = new System.Drawing.Point(108, 54);
                RadioButton_LOC_C1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
                RadioButton_LOC_C1.Name = "RadioButton_LOC_C1";
                RadioButton_LOC_C1.Size = new System.Drawing.Size(285, 27);
                RadioButton_LOC_C1.TabIndex = 14;
                RadioButton_LOC_C1.Tag = "MIXVOL";
                RadioButton_LOC_C1.Text = "1";
                RadioButton_LOC_C1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_C1.UseVisualStyleBackColor = false;
                RadioButton_LOC_C1.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_A3
                // 
                RadioButton_LOC_A3.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_A3.AutoSize = true;
                RadioButton_LOC_A3.BackColor = System.Drawing.Color.LimeGreen;
                RadioButton_LOC_A3.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_A3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_A3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_A3.Location = new System.Drawing.Point(326, 84);
                RadioButton_LOC_A3.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
                RadioButton_LOC_A3.Name = "RadioButton_LOC_A3";
                PanelControls.SetRowSpan(RadioButton_LOC_A3, 3);
                RadioButton_LOC_A3.Size = new System.Drawing.Size(67, 218);
                RadioButton_LOC_A3.TabIndex = 13;
                RadioButton_LOC_A3.Tag = "MIXSTRSTP";
                RadioButton_LOC_A3.Text = "1";
                RadioButton_LOC_A3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_A3.UseVisualStyleBackColor = false;
                RadioButton_LOC_A3.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_HOOK
                // 
                RadioButton_LOC_HOOK.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_HOOK.AutoSize = true;
                RadioButton_LOC_HOOK.BackColor = System.Drawing.Color.Black;
                PanelControls.SetColumnSpan(RadioButton_LOC_HOOK, 3);
                RadioButton_LOC_HOOK.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_HOOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_HOOK.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_HOOK.ForeColor = System.Drawing.Color.White;
                RadioButton_LOC_HOOK.Location = new System.Drawing.Point(396, 359);
                RadioButton_LOC_HOOK.Margin = new System.Windows.Forms.Padding(0);
                RadioButton_LOC_HOOK.Name = "RadioButton_LOC_HOOK";
                RadioButton_LOC_HOOK.Size = new System.Drawing.Size(108, 30);
                RadioButton_LOC_HOOK.TabIndex = 11;
                RadioButton_LOC_HOOK.Tag = "MIXVOL";
                RadioButton_LOC_HOOK.Text = "2";
                RadioButton_LOC_HOOK.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_HOOK.UseVisualStyleBackColor = false;
                RadioButton_LOC_HOOK.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_G1
                // 
                RadioButton_LOC_G1.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_G1.AutoSize = true;
                RadioButton_LOC_G1.BackColor = System.Drawing.Color.CornflowerBlue;
                PanelChangeFile.SetColumnSpan(RadioButton_LOC_G1, 3);
                RadioButton_LOC_G1.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_G1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_G1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_G1.Location = new System.Drawing.Point(76, 3);
                RadioButton_LOC_G1.Name = "RadioButton_LOC_G1";
                RadioButton_LOC_G1.Size = new System.Drawing.Size(337, 52);
                RadioButton_LOC_G1.TabIndex = 10;
                RadioButton_LOC_G1.Tag = "MIXSTRSTOP";
                RadioButton_LOC_G1.Text = "0";
                RadioButton_LOC_G1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_G1.UseVisualStyleBackColor = false;
                RadioButton_LOC_G1.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_RPB
                // 
                RadioButton_LOC_RPB.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_RPB.AutoSize = true;
                RadioButton_LOC_RPB.BackColor = System.Drawing.Color.LimeGreen;
                RadioButton_LOC_RPB.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_RPB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_RPB.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_RPB.Location = new System.Drawing.Point(396, 27);
                RadioButton_LOC_RPB.Margin = new System.Windows.Forms.Padding(0);
                RadioButton_LOC_RPB.Name = "RadioButton_LOC_RPB";
                PanelControls.SetRowSpan(RadioButton_LOC_RPB, 7);
                RadioButton_LOC_RPB.Size = new System.Drawing.Size(35, 332);
                RadioButton_LOC_RPB.TabIndex = 12;
                RadioButton_LOC_RPB.Tag = "MIXPON";
                RadioButton_LOC_RPB.Text = "2";
                RadioButton_LOC_RPB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_RPB.UseVisualStyleBackColor = false;
                RadioButton_LOC_RPB.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_G2
                // 
                RadioButton_LOC_G2.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_G2.AutoSize = true;
                RadioButton_LOC_G2.BackColor = System.Drawing.Color.CornflowerBlue;
                PanelChangeFile.SetColumnSpan(RadioButton_LOC_G2, 3);
                RadioButton_LOC_G2.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_G2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_G2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_G2.Location = new System.Drawing.Point(76, 331);
                RadioButton_LOC_G2.Name = "RadioButton_LOC_G2";
                RadioButton_LOC_G2.Size = new System.Drawing.Size(337, 55);
                RadioButton_LOC_G2.TabIndex = 14;
                RadioButton_LOC_G2.Tag = "MIXSTRSTOP";
                RadioButton_LOC_G2.Text = "0";
                RadioButton_LOC_G2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_G2.UseVisualStyleBackColor = false;
                RadioButton_LOC_G2.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_ONG
                // 
                RadioButton_LOC_ONG.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_ONG.AutoSize = true;
                RadioButton_LOC_ONG.BackColor = System.Drawing.Color.Yellow;
                RadioButton_LOC_ONG.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_ONG.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_ONG.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_ONG.Location = new System.Drawing.Point(431, 27);
                RadioButton_LOC_ONG.Margin = new System.Windows.Forms.Padding(0);
                RadioButton_LOC_ONG.Name = "RadioButton_LOC_ONG";
                PanelControls.SetRowSpan(RadioButton_LOC_ONG, 7);
                RadioButton_LOC_ONG.Size = new System.Drawing.Size(35, 332);
                RadioButton_LOC_ONG.TabIndex = 10;
                RadioButton_LOC_ONG.Tag = "MIXPOFF";
                RadioButton_LOC_ONG.Text = "TAMBAH";
                RadioButton_LOC_ONG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_ONG.UseVisualStyleBackColor = false;
                RadioButton_LOC_ONG.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_HCG4
                // 
                RadioButton_LOC_HCG4.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_HCG4.AutoSize = true;
                RadioButton_LOC_HCG4.BackColor = System.Drawing.Color.Black;
                PanelControls.SetColumnSpan(RadioButton_LOC_HCG4, 3);
                RadioButton_LOC_HCG4.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_HCG4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_HCG4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_HCG4.ForeColor = System.Drawing.Color.White;
                RadioButton_LOC_HCG4.Location = new System.Drawing.Point(396, 0);
                RadioButton_LOC_HCG4.Margin = new System.Windows.Forms.Padding(0);
                RadioButton_LOC_HCG4.Name = "RadioButton_LOC_HCG4";
                RadioButton_LOC_HCG4.Size = new System.Drawing.Size(108, 27);
                RadioButton_LOC_HCG4.TabIndex = 9;
                RadioButton_LOC_HCG4.Tag = "MIXVOL";
                RadioButton_LOC_HCG4.Text = "2";
                RadioButton_LOC_HCG4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_HCG4.UseVisualStyleBackColor = false;
                RadioButton_LOC_HCG4.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_OND
                // 
                RadioButton_LOC_OND.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_OND.AutoSize = true;
                RadioButton_LOC_OND.BackColor = System.Drawing.Color.Yellow;
                PanelControls.SetColumnSpan(RadioButton_LOC_OND, 3);
                RadioButton_LOC_OND.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_OND.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_OND.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_OND.Location = new System.Drawing.Point(108, 27);
                RadioButton_LOC_OND.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
                RadioButton_LOC_OND.Name = "RadioButton_LOC_OND";
                RadioButton_LOC_OND.Size = new System.Drawing.Size(285, 27);
                RadioButton_LOC_OND.TabIndex = 8;
                RadioButton_LOC_OND.Tag = "MIXPOFF";
                RadioButton_LOC_OND.Text = "TAMBAH";
                RadioButton_LOC_OND.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_OND.UseVisualStyleBackColor = false;
                RadioButton_LOC_OND.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_ONC
                // 
                RadioButton_LOC_ONC.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_ONC.AutoSize = true;
                RadioButton_LOC_ONC.BackColor = System.Drawing.Color.LimeGreen;
                RadioButton_LOC_ONC.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_ONC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_ONC.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_ONC.Location = new System.Drawing.Point(466, 27);
                RadioButton_LOC_ONC.Margin = new System.Windows.Forms.Padding(0);
                RadioButton_LOC_ONC.Name = "RadioButton_LOC_ONC";
                PanelControls.SetRowSpan(RadioButton_LOC_ONC, 7);
                RadioButton_LOC_ONC.Size = new System.Drawing.Size(38, 332);
                RadioButton_LOC_ONC.TabIndex = 7;
                RadioButton_LOC_ONC.Tag = "MIXVOL";
                RadioButton_LOC_ONC.Text = "TMR";
                RadioButton_LOC_ONC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_ONC.UseVisualStyleBackColor = false;
                RadioButton_LOC_ONC.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_ONB
                // 
                RadioButton_LOC_ONB.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_ONB.AutoSize = true;
                RadioButton_LOC_ONB.BackColor = System.Drawing.Color.Yellow;
                RadioButton_LOC_ONB.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_ONB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_ONB.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_ONB.Location = new System.Drawing.Point(35, 27);
                RadioButton_LOC_ONB.Margin = new System.Windows.Forms.Padding(0);
                RadioButton_LOC_ONB.Name = "RadioButton_LOC_ONB";
                PanelControls.SetRowSpan(RadioButton_LOC_ONB, 7);
                RadioButton_LOC_ONB.Size = new System.Drawing.Size(35, 332);
                RadioButton_LOC_ONB.TabIndex = 6;
                RadioButton_LOC_ONB.Tag = "MIXPOFF";
                RadioButton_LOC_ONB.Text = "TAMBAH";
                RadioButton_LOC_ONB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_ONB.UseVisualStyleBackColor = false;
                RadioButton_LOC_ONB.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_ONA
                // 
                RadioButton_LOC_ONA.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_ONA.AutoSize = true;
                RadioButton_LOC_ONA.BackColor = System.Drawing.Color.CornflowerBlue;
                RadioButton_LOC_ONA.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_ONA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_ONA.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_ONA.Location = new System.Drawing.Point(419, 3);
                RadioButton_LOC_ONA.Name = "RadioButton_LOC_ONA";
                PanelChangeFile.SetRowSpan(RadioButton_LOC_ONA, 5);
                RadioButton_LOC_ONA.Size = new System.Drawing.Size(68, 383);
                RadioButton_LOC_ONA.TabIndex = 11;
                RadioButton_LOC_ONA.Tag = "MIXPOFFCLN";
                RadioButton_LOC_ONA.Text = "CLEAN";
                RadioButton_LOC_ONA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_ONA.UseVisualStyleBackColor = false;
                RadioButton_LOC_ONA.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // NorthPanel
                // 
                NorthPanel.ColumnCount = 3;
                NorthPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
                NorthPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
                NorthPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
                NorthPanel.Controls.Add(RadioButton_LOC_INSP2, 0, 0);
                NorthPanel.Location = new System.Drawing.Point(935, 89);
                NorthPanel.Name = "NorthPanel";
                NorthPanel.RowCount = 3;
                NorthPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
                NorthPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
                NorthPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
                NorthPanel.Size = new System.Drawing.Size(488, 365);
                NorthPanel.TabIndex = 8;
                // 
                // RadioButton_LOC_INSP2
                // 
                RadioButton_LOC_INSP2.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_INSP2.AutoSize = true;
                RadioButton_LOC_INSP2.BackColor = System.Drawing.Color.CornflowerBlue;
                NorthPanel.SetColumnSpan(RadioButton_LOC_INSP2, 3);
                RadioButton_LOC_INSP2.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_INSP2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_INSP2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_INSP2.Location = new System.Drawing.Point(3, 3);
                RadioButton_LOC_INSP2.Name = "RadioButton_LOC_INSP2";
                NorthPanel.SetRowSpan(RadioButton_LOC_INSP2, 3);
                RadioButton_LOC_INSP2.Size = new System.Drawing.Size(482, 359);
                RadioButton_LOC_INSP2.TabIndex = 4;
                RadioButton_LOC_INSP2.Tag = "INSP";
                RadioButton_LOC_INSP2.Text = "INSP";
                RadioButton_LOC_INSP2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_INSP2.UseVisualStyleBackColor = false;
                RadioButton_LOC_INSP2.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_ONF
                // 
                RadioButton_LOC_ONF.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_ONF.AutoSize = true;
                RadioButton_LOC_ONF.BackColor = System.Drawing.Color.LimeGreen;
                RadioButton_LOC_ONF.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_ONF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_ONF.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_ONF.Location = new System.Drawing.Point(70, 27);
                RadioButton_LOC_ONF.Margin = new System.Windows.Forms.Padding(0);
                RadioButton_LOC_ONF.Name = "RadioButton_LOC_ONF";
                PanelControls.SetRowSpan(RadioButton_LOC_ONF, 7);
                RadioButton_LOC_ONF.Size = new System.Drawing.Size(35, 332);
                RadioButton_LOC_ONF.TabIndex = 5;
                RadioButton_LOC_ONF.Tag = "MIXPON";
                RadioButton_LOC_ONF.Text = "2";
                RadioButton_LOC_ONF.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_ONF.UseVisualStyleBackColor = false;
                RadioButton_LOC_ONF.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // Timer1
                // 
                Timer1.Interval = 800;
                // 
                // RadioButton_LOC_HCG3
                // 
                RadioButton_LOC_HCG3.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_HCG3.AutoSize = true;
                RadioButton_LOC_HCG3.BackColor = System.Drawing.Color.Black;
                PanelControls.SetColumnSpan(RadioButton_LOC_HCG3, 3);
                RadioButton_LOC_HCG3.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_HCG3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_HCG3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_HCG3.ForeColor = System.Drawing.Color.White;
                RadioButton_LOC_HCG3.Location = new System.Drawing.Point(0, 0);
                RadioButton_LOC_HCG3.Margin = new System.Windows.Forms.Padding(0);
                RadioButton_LOC_HCG3.Name = "RadioButton_LOC_HCG3";
                RadioButton_LOC_HCG3.Size = new System.Drawing.Size(105, 27);
                RadioButton_LOC_HCG3.TabIndex = 4;
                RadioButton_LOC_HCG3.Tag = "MIXVOL";
                RadioButton_LOC_HCG3.Text = "2";
                RadioButton_LOC_HCG3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_HCG3.UseVisualStyleBackColor = true;
                RadioButton_LOC_HCG3.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_STA5
                // 
                RadioButton_LOC_STA5.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_STA5.AutoSize = true;
                RadioButton_LOC_STA5.BackColor = System.Drawing.Color.CornflowerBlue;
                RadioButton_LOC_STA5.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_STA5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_STA5.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_STA5.Location = new System.Drawing.Point(122, 293);
                RadioButton_LOC_STA5.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
                RadioButton_LOC_STA5.Name = "RadioButton_LOC_STA5";
                RadioButton_LOC_STA5.Size = new System.Drawing.Size(245, 32);
                RadioButton_LOC_STA5.TabIndex = 18;
                RadioButton_LOC_STA5.Tag = "MIXST";
                RadioButton_LOC_STA5.Text = "5";
                RadioButton_LOC_STA5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_STA5.UseVisualStyleBackColor = false;
                RadioButton_LOC_STA5.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_HCG5
                // 
                RadioButton_LOC_HCG5.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_HCG5.AutoSize = true;
                RadioButton_LOC_HCG5.BackColor = System.Drawing.Color.CornflowerBlue;
                RadioButton_LOC_HCG5.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_HCG5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_HCG5.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_HCG5.Location = new System.Drawing.Point(122, 61);
                RadioButton_LOC_HCG5.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
                RadioButton_LOC_HCG5.Name = "RadioButton_LOC_HCG5";
                RadioButton_LOC_HCG5.Size = new System.Drawing.Size(245, 32);
                RadioButton_LOC_HCG5.TabIndex = 17;
                RadioButton_LOC_HCG5.Tag = "MIXST";
                RadioButton_LOC_HCG5.Text = "5";
                RadioButton_LOC_HCG5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_HCG5.UseVisualStyleBackColor = false;
                RadioButton_LOC_HCG5.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_HCG6
                // 
                RadioButton_LOC_HCG6.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_HCG6.AutoSize = true;
                RadioButton_LOC_HCG6.BackColor = System.Drawing.Color.CornflowerBlue;
                RadioButton_LOC_HCG6.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_HCG6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_HCG6.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_HCG6.Location = new System.Drawing.Point(367, 61);
                RadioButton_LOC_HCG6.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
                RadioButton_LOC_HCG6.Name = "RadioButton_LOC_HCG6";
                PanelChangeFile.SetRowSpan(RadioButton_LOC_HCG6, 3);
                RadioButton_LOC_HCG6.Size = new System.Drawing.Size(46, 264);
                RadioButton_LOC_HCG6.TabIndex = 16;
                RadioButton_LOC_HCG6.Tag = "MIXST";
                RadioButton_LOC_HCG6.Text = "6";
                RadioButton_LOC_HCG6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_HCG6.UseVisualStyleBackColor = false;
                RadioButton_LOC_HCG6.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_STA6
                // 
                RadioButton_LOC_STA6.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_STA6.AutoSize = true;
                RadioButton_LOC_STA6.BackColor = System.Drawing.Color.CornflowerBlue;
                RadioButton_LOC_STA6.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_STA6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_STA6.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_STA6.Location = new System.Drawing.Point(76, 61);
                RadioButton_LOC_STA6.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
                RadioButton_LOC_STA6.Name = "RadioButton_LOC_STA6";
                PanelChangeFile.SetRowSpan(RadioButton_LOC_STA6, 3);
                RadioButton_LOC_STA6.Size = new System.Drawing.Size(46, 264);
                RadioButton_LOC_STA6.TabIndex = 15;
                RadioButton_LOC_STA6.Tag = "MIXST";
                RadioButton_LOC_STA6.Text = "6";
                RadioButton_LOC_STA6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_STA6.UseVisualStyleBackColor = false;
                RadioButton_LOC_STA6.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // PanelChangeFile
                // 
                PanelChangeFile.ColumnCount = 5;
                PanelChangeFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
                PanelChangeFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
                PanelChangeFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
                PanelChangeFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
                PanelChangeFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
                PanelChangeFile.Controls.Add(RadioButton_LOC_STA5, 2, 3);
                PanelChangeFile.Controls.Add(RadioButton_LOC_HCG5, 2, 1);
                PanelChangeFile.Controls.Add(RadioButton_LOC_HCG6, 3, 1);
                PanelChangeFile.Controls.Add(RadioButton_LOC_STA6, 1, 1);
                PanelChangeFile.Controls.Add(RadioButton_LOC_INSP, 2, 2);
                PanelChangeFile.Controls.Add(RadioButton_LOC_G2, 1, 4);
                PanelChangeFile.Controls.Add(RadioButton_LOC_RPA, 0, 0);
                PanelChangeFile.Controls.Add(RadioButton_LOC_ONA, 4, 0);
                PanelChangeFile.Controls.Add(RadioButton_LOC_G1, 1, 0);
                PanelChangeFile.Location = new System.Drawing.Point(519, 5);
                PanelChangeFile.Name = "PanelChangeFile";
                PanelChangeFile.RowCount = 5;
                PanelChangeFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
                PanelChangeFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
                PanelChangeFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
                PanelChangeFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
                PanelChangeFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
                PanelChangeFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
                PanelChangeFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
                PanelChangeFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
                PanelChangeFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
                PanelChangeFile.Size = new System.Drawing.Size(490, 389);
                PanelChangeFile.TabIndex = 6;
                // 
                // RadioButton_LOC_INSP
                // 
                RadioButton_LOC_INSP.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_INSP.AutoSize = true;
                RadioButton_LOC_INSP.BackColor = System.Drawing.Color.Yellow;
                RadioButton_LOC_INSP.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_INSP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_INSP.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_INSP.Location = new System.Drawing.Point(125, 99);
                RadioButton_LOC_INSP.Name = "RadioButton_LOC_INSP";
                RadioButton_LOC_INSP.Size = new System.Drawing.Size(239, 188);
                RadioButton_LOC_INSP.TabIndex = 12;
                RadioButton_LOC_INSP.Tag = "INSP";
                RadioButton_LOC_INSP.Text = "3";
                RadioButton_LOC_INSP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_INSP.UseVisualStyleBackColor = false;
                RadioButton_LOC_INSP.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_RPA
                // 
                RadioButton_LOC_RPA.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_RPA.AutoSize = true;
                RadioButton_LOC_RPA.BackColor = System.Drawing.Color.CornflowerBlue;
                RadioButton_LOC_RPA.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_RPA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_RPA.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_RPA.Location = new System.Drawing.Point(3, 3);
                RadioButton_LOC_RPA.Name = "RadioButton_LOC_RPA";
                PanelChangeFile.SetRowSpan(RadioButton_LOC_RPA, 5);
                RadioButton_LOC_RPA.Size = new System.Drawing.Size(67, 383);
                RadioButton_LOC_RPA.TabIndex = 13;
                RadioButton_LOC_RPA.Tag = "MIXPOFFCLN";
                RadioButton_LOC_RPA.Text = "CLEAN";
                RadioButton_LOC_RPA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_RPA.UseVisualStyleBackColor = false;
                RadioButton_LOC_RPA.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_RPD
                // 
                RadioButton_LOC_RPD.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_RPD.AutoSize = true;
                RadioButton_LOC_RPD.BackColor = System.Drawing.Color.LimeGreen;
                RadioButton_LOC_RPD.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_RPD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_RPD.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_RPD.Location = new System.Drawing.Point(0, 27);
                RadioButton_LOC_RPD.Margin = new System.Windows.Forms.Padding(0);
                RadioButton_LOC_RPD.Name = "RadioButton_LOC_RPD";
                PanelControls.SetRowSpan(RadioButton_LOC_RPD, 7);
                RadioButton_LOC_RPD.Size = new System.Drawing.Size(35, 332);
                RadioButton_LOC_RPD.TabIndex = 2;
                RadioButton_LOC_RPD.Tag = "MIXVOL";
                RadioButton_LOC_RPD.Text = "TMR";
                RadioButton_LOC_RPD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_RPD.UseVisualStyleBackColor = false;
                RadioButton_LOC_RPD.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // RadioButton_LOC_RPC
                // 
                RadioButton_LOC_RPC.Appearance = System.Windows.Forms.Appearance.Button;
                RadioButton_LOC_RPC.AutoSize = true;
                RadioButton_LOC_RPC.BackColor = System.Drawing.Color.LimeGreen;
                PanelControls.SetColumnSpan(RadioButton_LOC_RPC, 3);
                RadioButton_LOC_RPC.Dock = System.Windows.Forms.DockStyle.Fill;
                RadioButton_LOC_RPC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                RadioButton_LOC_RPC.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                RadioButton_LOC_RPC.Location = new System.Drawing.Point(108, 0);
                RadioButton_LOC_RPC.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
                RadioButton_LOC_RPC.Name = "RadioButton_LOC_RPC";
                RadioButton_LOC_RPC.Size = new System.Drawing.Size(285, 27);
                RadioButton_LOC_RPC.TabIndex = 3;
                RadioButton_LOC_RPC.Tag = "MIXVOL";
                RadioButton_LOC_RPC.Text = "HOLD";
                RadioButton_LOC_RPC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                RadioButton_LOC_RPC.UseVisualStyleBackColor = false;
                RadioButton_LOC_RPC.CheckedChanged += new System.EventHandler(RadioButton_Location_CheckedChanged);
                // 
                // PanelControls
                // 
                PanelControls.ColumnCount = 9;
                PanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
                PanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
                PanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
                PanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14F));
                PanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
                PanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14F));
                PanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
                PanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
                PanelControls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
                PanelControls.Controls.Add(RadioButton_LOC_A2, 0, 8);
                PanelControls.Controls.Add(RadioButton_LOC_E3, 3, 7);
                PanelControls.Controls.Add(RadioButton_LOC_E2, 4, 5);
                PanelControls.Controls.Add(RadioButton_LOC_E1, 4, 4);
                PanelControls.Controls.Add(RadioButton_LOC_B1, 4, 3);
                PanelControls.Controls.Add(RadioButton_LOC_HOLD, 3, 8);
                PanelControls.Controls.Add(RadioButton_LOC_C3, 3, 6);
                PanelControls.Controls.Add(RadioButton_LOC_A1, 3, 3);
                PanelControls.Controls.Add(RadioButton_LOC_C1, 3, 2);
                PanelControls.Controls.Add(RadioButton_LOC_A3, 5, 3);
                PanelControls.Controls.Add(RadioButton_LOC_RPB, 6, 1);
                PanelControls.Controls.Add(RadioButton_LOC_HOOK, 6, 8);
                PanelControls.Controls.Add(RadioButton_LOC_ONG, 7, 1);
                PanelControls.Controls.Add(RadioButton_LOC_HCG4, 6, 0);
                PanelControls.Controls.Add(RadioButton_LOC_OND, 3, 1);
                PanelControls.Controls.Add(RadioButton_LOC_ONC, 8, 1);
                PanelControls.Controls.Add(RadioButton_LOC_ONB, 1, 1);
                PanelControls.Controls.Add(RadioButton_LOC_ONF, 2, 1);
                PanelControls.Controls.Add(RadioButton_LOC_HCG3, 0, 0);
                PanelControls.Controls.Add(RadioButton_LOC_RPD, 0, 1);
                PanelControls.Controls.Add(RadioButton_LOC_RPC, 3, 0);
                PanelControls.Location = new System.Drawing.Point(6, 5);
                PanelControls.Margin = new System.Windows.Forms.Padding(0);
                PanelControls.Name = "PanelControls";
                PanelControls.RowCount = 9;
                PanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.000025F));
                PanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.000025F));
                PanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.000025F));
                PanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.00005F));
                PanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 29.99975F));
                PanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.00005F));
                PanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.000025F));
                PanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.000025F));
                PanelControls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.000025F));
                PanelControls.Size = new System.Drawing.Size(504, 389);
                PanelControls.TabIndex = 5;
                // 
                // MixerControlInterface
                // 
                AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                Controls.Add(PanelDetails);
                Controls.Add(NorthPanel);
                Controls.Add(PanelChangeFile);
                Controls.Add(PanelControls);
                Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                Name = "MixerControlInterface";
                Size = new System.Drawing.Size(1009, 399);
                PanelDetails.ResumeLayout(false);
                PanelDetails.PerformLayout();
                NorthPanel.ResumeLayout(false);
                NorthPanel.PerformLayout();
                PanelChangeFile.ResumeLayout(false);
                PanelChangeFile.PerformLayout();
                PanelControls.ResumeLayout(false);
                PanelControls.PerformLayout();
                ResumeLayout(false);
            }
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Counts the 800 ms from the last press to LocationSelected; only the CheckedChanged
        /// handler enables it.
        /// </summary>
        internal System.Windows.Forms.Timer Debouncer;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_B2;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_C2;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_A2;

        /// <summary>
        /// A 9-by-9 grid holding 21 buttons, shown in the Complex style.
        /// </summary>
        internal System.Windows.Forms.TableLayoutPanel PanelControls;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_E3;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_E2;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_E1;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_B1;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_HOLD;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_C3;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_A1;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_C1;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_A3;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_RPB;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_HOOK;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_ONG;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_HCG4;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_OND;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_ONC;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_ONB;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_ONF;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_HCG3;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_RPD;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_RPC;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_F3;

        /// <summary>
        /// A 3-by-3 grid holding five buttons, shown in the Simple style.
        /// </summary>
        internal System.Windows.Forms.TableLayoutPanel PanelDetails;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_F2;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_F1;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_G1;

        /// <summary>
        /// A five-column grid holding nine buttons, shown beside PanelControls in the Complex
        /// style.
        /// </summary>
        internal System.Windows.Forms.TableLayoutPanel PanelChangeFile;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_STA5;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_HCG5;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_HCG6;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_STA6;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_INSP;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_G2;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_RPA;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_ONA;

        /// <summary>
        /// Holds only the INSP2 button, which spans all three rows and columns; shown in the Simple
        /// style.
        /// </summary>
        internal System.Windows.Forms.TableLayoutPanel NorthPanel;

        internal System.Windows.Forms.RadioButton RadioButton_LOC_INSP2;

        internal System.Windows.Forms.Timer Timer1;
        #endregion
    }
}
