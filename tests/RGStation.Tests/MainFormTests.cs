/*
 * Drives the station's main form end to end the way an operator would, against an in-process host
 * server and a simulated reader whose tags come from a text field file. The constructor points the
 * program's settings, its static data folder and two environment variables at a per-test temp
 * directory, then arms a UI timer that answers any dialog the form opens. Each test writes the
 * field file, calls StartStation, and then clicks buttons or sets form fields found by reflection.
 * WaitFor pumps the message loop until the expected result appears. The results are checked in
 * three places: the field file as the reader rewrote it, the host store's observation table, and
 * the form's own controls. Dispose undoes every process-wide change so that the next test starts
 * clean.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CabineTRACK.CALVENEX.RGStation;
using HostServer;
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.Utility;
using Westwind.Utilities.Configuration;
using Xunit;

namespace RGStation.Tests
{
    /// <summary>
    /// The main form as the program starts it: settings on a temporary file pointing at an
    /// in-process host server and the simulated reader (a temporary field file). Dialogs the form
    /// opens are answered by a form timer: the password dialog gets <see cref="_password"/>, a
    /// confirm box gets OK/Yes while <see cref="_confirm"/> is set, the mode settings dialog gets
    /// <see cref="_txPower"/>, any other window is closed; every dialog seen is counted in
    /// <see cref="_dialogsSeen"/>.
    /// </summary>
    [Collection("App.Configuration swapped")]
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Each TID is the first token of its line in the field file, and EncodingIn finds a tag by
        /// this prefix, so the three must differ and none may be a prefix of another.
        /// </summary>
        private const string TID1 = "E2003412013CF0000ABC0001";
        private const string TID2 = "E2003412013CF0000ABC0002";
        private const string TID3 = "E2003412013CF0000ABC0003";
        /// <summary>
        /// These are EPC bank strings for tags the form has yet to write: the 128 one is used for
        /// initialization, and the 96 one for placard, employee and bay tags.
        /// </summary>
        private const string BLANK128 = "4000" + "00000000000000000000000000000000";
        private const string BLANK96 = "3000" + "000000000000000000000000";

        /// <summary>
        /// This is taken when the instance is built so that Dispose can put the process-wide
        /// configuration back. The collection attribute keeps other classes that swap it from
        /// running at the same time.
        /// </summary>
        private readonly AppConfig _saved = App.Configuration;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own directory, which
        /// is removed in Dispose.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "rgstation-main-" + Guid.NewGuid().ToString("N"));
        private readonly string _settings;
        private readonly string _field;
        /// <summary>
        /// This is a private static field of App, read and written by reflection. It is set to _dir
        /// for the test and restored in Dispose; GetField returns null if the name ever stops
        /// matching.
        /// </summary>
        private readonly FieldInfo _dataFolder = typeof(App).GetField("m_sCommonDataFolder", BindingFlags.Static | BindingFlags.NonPublic);
        private readonly object _savedDataFolder;
        private readonly HostStore _store;
        private readonly StationServer _server;
        /// <summary>
        /// A WinForms timer ticks on the UI thread whenever messages are pumped, whether by
        /// WaitFor's DoEvents or by a modal dialog's own loop. That is how a dialog opened inside
        /// PerformClick gets answered while the test thread is blocked in it.
        /// </summary>
        private readonly System.Windows.Forms.Timer _dialogAnswerer = new System.Windows.Forms.Timer { Interval = 100 };
        private readonly List<string> _dialogsSeen = new List<string>();
        /// <summary>
        /// When this is null the password dialog is not filled in and falls through to the later
        /// branches.
        /// </summary>
        private string _password;
        private bool _confirm;
        private string _txPower;
        private frmMain _form;

        public MainFormTests()
        {
            // The field file and environment variables exist before any form does. The file starts
            // with only a comment line, so a test that never rewrites it has no tag lines.
            Directory.CreateDirectory(_dir);
            _settings = Path.Combine(_dir, "RGStation.json");
            _field = Path.Combine(_dir, "field.txt");
            File.WriteAllText(_field, "# empty field\n");
            Environment.SetEnvironmentVariable("RGSTATION_FIELD_FILE", _field);
            Environment.SetEnvironmentVariable("RGSTATION_READER_SERIAL", "RGSIMMAIN");
            // The old value is saved before it is overwritten, so Dispose can restore it.
            _savedDataFolder = _dataFolder.GetValue(null);
            _dataFolder.SetValue(null, _dir);

            // Port 0 lets the OS pick a free loopback port, which is read back from _server.Port
            // for the settings and for LogAtHost's second client.
            _store = new HostStore(Path.Combine(_dir, "host.db"));
            _server = new StationServer(IPAddress.Loopback, 0, HostData.Load(HostData.DefaultPath), _store);
            _server.Start();

            // The settings are backed by the temp JSON file. The duplicate-tag test reads that
            // file again to prove a state was saved and not only held in memory.
            var config = new AppConfig();
            config.Initialize(new JsonFileConfigurationProvider<AppConfig> { JsonConfigurationFile = _settings });
            config.StationName = "RGSTATION1";
            config.HostIPAdrs = "127.0.0.1";
            config.HostPort = _server.Port;
            config.SQLDataSource = "127.0.0.1";
            config.RG900_SerialNumber = "RGSIMMAIN";
            // Only the SHA-256 form is stored; the tests type the plain text "unlock-pw" into the
            // password dialog.
            config.InstalledResourceCode = Security.EncryptStringSHA256("unlock-pw");
            // Only these modes are enabled. Tests needing Clamping, KillTag and others add them to
            // this list before StartStation; the first test relies on KillTag being absent.
            config.operationModes = new List<OperationMode> { OperationMode.Recode, OperationMode.Initialize, OperationMode.ReadTags, OperationMode.RepairFinishTag };
            config.DefaultMode = OperationMode.ReadTags;
            App.Configuration = config;

            _dialogAnswerer.Tick += (sender, e) =>
            {
                // The list is snapshotted with ToList because clicking or closing a form changes
                // Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f == _form || !f.Visible)
                        continue;
                    // Every dialog handled is recorded here, so a test that expects no prompt at
                    // all asserts this list is empty.
                    _dialogsSeen.Add(f.GetType().Name);
                    if (f is frmEnterPassword pw && _password != null)
                    {
                        pw.textBox_password.Text = _password;
                        pw.button_ok.PerformClick();
                    }
                    else if (f is frmModeSettings settings && _txPower != null)
                    {
                        settings.txtTxPower.Text = _txPower;
                        settings.btnAccept.PerformClick();
                    }
                    else if (_confirm && f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.OK || b.DialogResult == DialogResult.Yes || b.Text == "OK" || b.Text == "Yes") is Button yes)
                    {
                        yes.PerformClick();
                    }
                    else
                    {
                        f.Close();
                    }
                    // Only one dialog is handled per tick; a second one waits for the next tick,
                    // 100 ms later.
                    break;
                }
            };
        }

        public void Dispose()
        {
            // The form is closed and disposed before the server stops and the settings, data
            // folder and environment variables are restored.
            if (_form != null)
            {
                _form.Close();
                _form.Dispose();
            }
            _dialogAnswerer.Dispose();
            _server.Stop();
            App.Configuration = _saved;
            _dataFolder.SetValue(null, _savedDataFolder);
            Environment.SetEnvironmentVariable("RGSTATION_FIELD_FILE", null);
            Environment.SetEnvironmentVariable("RGSTATION_READER_SERIAL", null);
            Environment.SetEnvironmentVariable("RGSTATION_PRINT_DIR", null);
            // Directory.Delete throws IOException if a file in the tree is still open; the
            // directory is then left behind rather than failing the test.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private T Field<T>(string name)
        {
            // Looks up a form field by name, public or not, and casts it to T. A wrong name gives
            // a null FieldInfo and so a NullReferenceException; a wrong T gives an
            // InvalidCastException.
            return (T)typeof(frmMain).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(_form);
        }

        /// <summary>Runs the form's message loop until the condition holds (fails after a minute).</summary>
        private void WaitFor(Func<bool> condition, string what)
        {
            // The condition is tested before any wait, so a condition already true returns at
            // once.
            DateTime deadline = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.True(DateTime.Now < deadline, "timed out waiting for " + what);
                // DoEvents runs the form's timers, invokes and the dialog answerer on this thread;
                // the 20 ms sleep keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static string FieldLine(string tid, string epcBank)
        {
            // A field line is the TID, the EPC bank and a fixed third token, separated by single
            // spaces. EncodingIn takes token 1, and the kill test expects the line to end in "
            // killed" after a kill.
            return tid + " " + epcBank + " 00000000";
        }

        private static string ItemEpcBank(string item, ushort serial, ProcessCodes proc = ProcessCodes.None)
        {
            // Every argument but item, serial and process code is fixed, so tags in a test differ
            // only in those. GetHexStringFull gives the hex text that goes into a field line.
            return new CALVENEX128(FilterValues.Product, proc, item, 1, 3, 2, new DateTime(2024, 5, 6), 1, serial).GetHexStringFull();
        }

        private IAWCTag TagIn(string tid)
        {
            // The cast throws InvalidCastException for encodings that are not IAWCTag, such as
            // placard or employee tags.
            return (IAWCTag)EncodingIn(tid);
        }

        private EPCEncoding EncodingIn(string tid)
        {
            // The file is read fresh, so this sees what the reader wrote back. Single throws if no
            // line, or more than one, starts with the TID.
            string line = File.ReadAllLines(_field).Single(l => l.StartsWith(tid));
            return EPCEncodingFactory.Create(line.Split(' ')[1]);
        }

        private void SetMode(OperationMode mode)
        {
            // Calls the form's private SetOperationMode directly; the tests use it for modes that
            // have no button.
            typeof(frmMain).GetMethod("SetOperationMode", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_form, new object[] { mode });
        }

        /// <summary>As the badge reader reports a scan.</summary>
        private void ScanBadge(string number)
        {
            // Calls the private receive handler with a null sender and the badge number, as the
            // scanner's event would.
            typeof(BadgeControl).GetMethod("OnRxBarcode", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<BadgeControl>("_badgeControl"), new object[] { null, number });
        }

        private void WaitForSuccess(string statusBox)
        {
            TextBox status = Field<TextBox>(statusBox);
            // A PaleGreen background marks a finished write; the text is checked only after it
            // appears.
            WaitFor(() => status.BackColor == Color.PaleGreen, statusBox + " to show the write completed");
            Assert.StartsWith("Completed Successfully", status.Text);
        }

        internal static IEnumerable<Control> Descendants(Control parent)
        {
            // Walks the tree depth-first in pre-order: each child is yielded, then all its
            // descendants, before the next sibling.
            foreach (Control c in parent.Controls)
                foreach (Control d in new[] { c }.Concat(Descendants(c)))
                    yield return d;
        }

        /// <summary>Stores an observation at the host as another station does.</summary>
        private void LogAtHost(TagObservation obs)
        {
            // A second client with another station name talks to the same server, so the form sees
            // the observation as coming from elsewhere.
            var other = new CoreClientControl("127.0.0.1", _server.Port, "RGSTATION2");
            try
            {
                using (var stored = new ManualResetEvent(false))
                {
                    // The handler is attached before Start, so a store confirmation cannot arrive
                    // unseen; the wait then gives up after 10 s.
                    other.TagObservationStored += (sender, recordId) => stored.Set();
                    other.Start();
                    other.LogTagObservation(obs);
                    Assert.True(stored.WaitOne(10000), "the other station's tag was not stored");
                }
            }
            finally
            {
                // The client is shut down even when the assertion fails, waiting up to 5 s.
                other.ShutdownWithWait(5000);
            }
        }

        /// <summary>Shows the form and waits until the reader and the host are both shown connected.</summary>
        private void StartStation()
        {
            _form = new frmMain();
            // The answerer starts before Show so that dialogs opened during start-up are also
            // handled.
            _dialogAnswerer.Start();
            _form.Show();
            WaitFor(() => Field<ToolStripStatusLabel>("lblReaderStatus").BackColor == Color.LimeGreen, "the reader");
            WaitFor(() => Field<ToolStripStatusLabel>("lblHostStatus").BackColor == Color.LimeGreen, "the host");
        }

        [Fact]
        public void StartShowsVersionAndDefaultModeAndModeButtonsSelectOnlyEnabledModes()
        {
            StartStation();
            TabControl screens = Field<TabControl>("tabControlScreens");
            Assert.Equal("Version " + AppConfig.AssemblyInfo.Version, Field<ToolStripStatusLabel>("lblVersion").Text);
            // Index 8 is the screen shown in the default Read Tags mode, as the next assertion's
            // label confirms.
            Assert.Equal(8, screens.SelectedIndex);
            Assert.Equal("Read Tags", Field<ToolStripStatusLabel>("lblOperationMode").Text);

            Assert.False(Field<Button>("btnKillTag").Enabled);
            // PerformClick does nothing on a disabled button, so the screen stays at index 8.
            Field<Button>("btnKillTag").PerformClick();
            Assert.Equal(8, screens.SelectedIndex);

            Field<Button>("btnRecodeMode").PerformClick();
            Assert.Equal(0, screens.SelectedIndex);
            Assert.Equal("Recode", Field<ToolStripStatusLabel>("lblOperationMode").Text);
            Assert.Equal(3, Field<ComboBox>("r_reason").Items.Count);

            Field<Button>("btnInitMode").PerformClick();
            Assert.Equal(1, screens.SelectedIndex);
            Assert.Equal("Initialize", Field<ToolStripStatusLabel>("lblOperationMode").Text);
            // No dialog of any kind came up during start-up or mode changes.
            Assert.Empty(_dialogsSeen);
        }

        [Fact]
        public void ReadTagsListsEachTagInTheFieldOnceWithItsDescription()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, ItemEpcBank("1001000", 1)), FieldLine(TID2, ItemEpcBank("1001000", 2)), FieldLine(TID3, ItemEpcBank("2001000", 3)) });
            StartStation();
            Button startStop = Field<Button>("btnStartStopReadTag");

            startStop.PerformClick();
            ListView list = Field<ListView>("lstTagReadList");
            // The test waits until some row's count column (sub-item 2) has moved past "1", which
            // shows that a later inventory saw a tag again. Even so, each tag must appear in only
            // one row.
            WaitFor(() => list.Items.Cast<ListViewItem>().Any(i => i.SubItems[2].Text != "1"), "a second inventory");
            startStop.PerformClick();

            Assert.Equal(3, list.Items.Count);
            Assert.Equal("3", Field<Label>("lblUniqueReadCount").Text);
            // The descriptions come from the host data the server was given, keyed by item number:
            // two tags of 1001000 and one of 2001000.
            Assert.Equal(2, list.Items.Cast<ListViewItem>().Count(i => i.SubItems[1].Text == "Base cabinet 12in, unfinished"));
            Assert.Equal(1, list.Items.Cast<ListViewItem>().Count(i => i.SubItems[1].Text == "Wall cabinet 30in, unfinished"));
        }

        [Fact]
        public void InitializationWritesTheCountOfNewTagsWithGenesisObservations()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, BLANK128) });
            StartStation();
            Field<Button>("btnInitMode").PerformClick();
            TextBox item = Field<TextBox>("tbItemNo");
            item.Text = "-";
            item.Text = "-1001000";     // the prefix is dropped, not the first digit
            Assert.Equal("1001000", item.Text);
            // Max tags, reason and item number must all be set before the start button is enabled;
            // DoEvents lets the form's checks run first.
            Field<TextBox>("tbMaxTags").Text = "2";
            Field<ComboBox>("cmbInitReason").SelectedIndex = 0;
            Application.DoEvents();
            Assert.True(Field<Button>("btnInitStart").Enabled);

            string startText = Field<Button>("btnInitStart").Text;
            Field<Button>("btnInitStart").PerformClick();
            Control written = Field<Control>("lblInitEPC");
            // lblInitEPC changes with each tag written. Swapping the field file to a new blank TID
            // is what lets the second write take place.
            WaitFor(() => !string.IsNullOrEmpty(written.Text), "the first tag written");
            string first = written.Text;
            // The operator puts the next blank tag in front of the antenna.
            File.WriteAllLines(_field, new[] { FieldLine(TID2, BLANK128) });
            WaitFor(() => written.Text != first, "the second tag written");
            // The run is over when the start button's caption returns to what it was before the
            // click.
            WaitFor(() => Field<Button>("btnInitStart").Text == startText, "the run to end");

            IAWCTag second = TagIn(TID2);
            // Two tags were written with serials 1 and 2, so LastSerialNumber is 2. The test takes
            // the first tag's id to be one below the second's.
            Assert.Equal("1001000", second.ItemNumber);
            Assert.Equal(3, second.PlantCode);
            Assert.Equal(2, second.SerialNumber);
            Assert.Equal(2, App.Configuration.LastSerialNumber);
            WaitFor(() => _store.CountObservations(second.UniqueId, TagObservation.ObservationTypeToString(TagObservation.ObservationType.Genesis)) == 1, "the Genesis observation at the host");
            Assert.Equal(1, _store.CountObservations(second.UniqueId - 1, TagObservation.ObservationTypeToString(TagObservation.ObservationType.Genesis)));
            Assert.Empty(_dialogsSeen);
        }

        [Fact]
        public void DuplicateTagDisablesInitializationUntilThePasswordIsGiven()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, BLANK128) });
            StartStation();
            Field<Button>("btnInitMode").PerformClick();
            Field<TextBox>("tbItemNo").Text = "1001000";
            Field<TextBox>("tbMaxTags").Text = "1";
            Field<ComboBox>("cmbInitReason").SelectedIndex = 0;
            Application.DoEvents();
            Field<Button>("btnInitStart").PerformClick();

            // Another station has already produced the tag this one is about to write.
            IAWCTag next = Field<TagManager>("_tagManager").PeekNextTag();
            LogAtHost(new TagObservation(DateTime.Now, (EPCEncoding)next, null, 1, 1, TagObservation.ObservationType.Genesis));

            Label disabled = Field<Label>("lblDuplicateError");
            WaitFor(() => disabled.Visible, "the duplicate warning");
            Assert.Equal(8, Field<TabControl>("tabControlScreens").SelectedIndex);
            // A fresh AppConfig read from the same JSON file proves that the disabled state was
            // written to disk.
            var reread = new AppConfig();
            reread.Initialize(new JsonFileConfigurationProvider<AppConfig> { JsonConfigurationFile = _settings });
            Assert.True(reread.InDuplicateTagDisableState);

            // With a wrong password the warning stays and the screen stays on index 8; the correct
            // one clears both the warning and the saved state.
            _password = "wrong-pw";
            Field<Button>("btnInitMode").PerformClick();
            Assert.True(disabled.Visible);
            Assert.Equal(8, Field<TabControl>("tabControlScreens").SelectedIndex);

            _password = "unlock-pw";
            Field<Button>("btnInitMode").PerformClick();
            Assert.False(disabled.Visible);
            Assert.False(App.Configuration.InDuplicateTagDisableState);
            // A further click then opens the initialize screen, index 1.
            Field<Button>("btnInitMode").PerformClick();
            Assert.Equal(1, Field<TabControl>("tabControlScreens").SelectedIndex);
        }

        [Fact]
        public void RecodeRewritesOnlyTheFromItemTagsAndLogsRecodeObservations()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, ItemEpcBank("1001000", 1)), FieldLine(TID2, ItemEpcBank("2001000", 2)), FieldLine(TID3, ItemEpcBank("1001000", 3)) });
            StartStation();
            Field<Button>("btnRecodeMode").PerformClick();
            // These two text boxes take item numbers here. Only TID1 and TID3 carry the from-item
            // 1001000, which matches the count of 2.
            Field<TextBox>("r_fromCoatColor").Text = "1001000";
            Field<TextBox>("r_toCoatColor").Text = "1002000";
            Field<TextBox>("r_tagCount").Text = "2";
            Field<ComboBox>("r_reason").SelectedIndex = 0;
            Application.DoEvents();
            Assert.Equal("Base cabinet 12in, stained", Field<Label>("r_toDescription").Text);
            Button start = Field<Button>("btnRecodeStart");
            Assert.True(start.Enabled);

            start.PerformClick();
            // The test treats the cleared to-item box as the end of the run.
            WaitFor(() => Field<Label>("lblRecodeCount").Text != null && Field<TextBox>("r_toCoatColor").Text == "", "the recode of two tags");

            foreach (string tid in new[] { TID1, TID3 })
            {
                IAWCTag tag = TagIn(tid);
                Assert.Equal("1002000", tag.ItemNumber);
                // ProcessCodes value 2 is cast from its number, as the code uses it.
                Assert.Equal((ProcessCodes)2, tag.ProcCode);
                WaitFor(() => _store.CountObservations(tag.UniqueId, TagObservation.ObservationTypeToString(TagObservation.ObservationType.Recode)) == 1, "the Recode observation at the host");
            }
            // The tag with a different item is left as it was.
            Assert.Equal("2001000", TagIn(TID2).ItemNumber);
            Assert.Equal(2, Field<ListView>("lvRecode").Items.Cast<ListViewItem>().Count(i => i.SubItems[2].Text == "Recoded"));
            Assert.Empty(_dialogsSeen);
        }

        [Fact]
        public void ClampingCountsPlantTagsAgainstTheItemBasesAndOtherTagsApart()
        {
            // The third line's EPC bank is not built by ItemEpcBank; the test expects it to be
            // counted apart from the other two.
            File.WriteAllLines(_field, new[] { FieldLine(TID1, ItemEpcBank("1001000", 1)), FieldLine(TID2, ItemEpcBank("9999999", 2)), FieldLine(TID3, "3000" + "300000000000000000001234") });
            App.Configuration.operationModes.Add(OperationMode.Clamping);
            StartStation();
            SetMode(OperationMode.Clamping);
            // Clamping was added to the enabled modes before start; its screen is index 4.
            Assert.Equal(4, Field<TabControl>("tabControlScreens").SelectedIndex);
            Field<TextBox>("txtClamp").Text = "A1";
            Application.DoEvents();
            Button startStop = Field<Button>("btnClampInventory");

            startStop.PerformClick();
            WaitFor(() => Field<Label>("lblInventoryTotalCnt").Text == "3", "three tags counted");
            startStop.PerformClick();

            Assert.Equal("2", Field<Label>("lblPlantTagCount").Text);
            Assert.Equal("1", Field<Label>("lblOtherTagCount").Text);
            // The type column is sorted so that the check does not depend on the order of reads.
            string[] types = Field<ListView>("lvwClampTags").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).OrderBy(t => t).ToArray();
            Assert.Equal(new[] { "Base cabinet 12in, unfinished", "NAP RFID Tag", "Third Party" }, types);
            ulong counted = TagIn(TID1).UniqueId;
            // Only the item tag's observation is checked at the host.
            WaitFor(() => _store.CountObservations(counted, TagObservation.ObservationTypeToString(TagObservation.ObservationType.ScannableSystemRfidTagAttached)) == 1, "the clamping observation at the host");
        }

        [Fact]
        public void SingleKillMarksTheReadTagKilledAndLogsAKilledObservation()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, ItemEpcBank("1001000", 1)) });
            App.Configuration.operationModes.Add(OperationMode.KillTag);
            // The kill mode uses a second stored hash; _password is set before the click so that
            // the prompt gets this password.
            App.Configuration.InstalledResourceCode2 = Security.EncryptStringSHA256("kill-pw");
            StartStation();
            _password = "kill-pw";
            Field<Button>("btnKillTag").PerformClick();
            Assert.Equal(7, Field<TabControl>("tabControlScreens").SelectedIndex);
            ulong id = TagIn(TID1).UniqueId;

            Field<Button>("btnStartReadTags").PerformClick();
            // lblKillTag shows the read tag's ToString. _confirm is set only after this, so any
            // earlier confirm box would have been closed.
            WaitFor(() => Field<Label>("lblKillTag").Text == TagIn(TID1).ToString(), "the tag read");
            _confirm = true;
            Field<Button>("btnKillStart").PerformClick();

            // The reader marks a killed tag by appending " killed" to its line in the field file.
            WaitFor(() => File.ReadAllLines(_field).Single().EndsWith(" killed"), "the tag killed");
            WaitFor(() => _store.CountObservations(id, TagObservation.ObservationTypeToString(TagObservation.ObservationType.Killed)) == 1, "the Killed observation at the host");
        }

        [Fact]
        public void RepairFinishFindsThePaintedItemOfThePreFinishTagAndAdoptsTheTag()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, ItemEpcBank("1001000", 7)) });
            IAWCTag preFinish = TagIn(TID1);
            // The pre-finish tag gets an observation at the host whose Comment is the painted item
            // number that the repair screen is expected to find.
            LogAtHost(new TagObservation(DateTime.Now, (EPCEncoding)preFinish, null, 1, 1, TagObservation.ObservationType.PrimeComponentRfidTagAttached) { Comment = "1002000" });
            TdsServer tds = new TdsServer(IPAddress.Loopback, 0, _store.DatabasePath, "rgstation", "rgstation");
            tds.Start();
            try
            {
                // SqlClient's "host,port" form points the station at the TDS server, which serves
                // the host store's database with the given login.
                App.Configuration.SQLDataSource = "127.0.0.1," + tds.Port;
                App.Configuration.SQLIntegratedSecurity = false;
                App.Configuration.SQLUser = "rgstation";
                App.Configuration.SQLPassword = "rgstation";
                StartStation();
                Field<Button>("btnPOTSRepair").PerformClick();
                Field<ComboBox>("cmbRepairFinishReason").SelectedIndex = 0;
                Application.DoEvents();

                Field<Button>("btnReadRepairFinish").PerformClick();
                Button adopt = Field<Button>("btnAdoptFinishTag");
                WaitFor(() => adopt.Enabled, "the painted item found");
                // Sub-item 4 of the single audit-trail row shows the item taken from that Comment.
                Assert.Equal("1002000", Field<ListView>("lvwPreFinishAuditTrail").Items.Cast<ListViewItem>().Single().SubItems[4].Text);
                adopt.PerformClick();
                WaitFor(() => Field<TextBox>("txtFinishRepairMsg").Text == "Successful Adoption", "the adoption");
            }
            finally
            {
                // The TDS server is stopped even if the repair steps fail; the tag checks below
                // only read the field file.
                tds.Stop();
            }

            IAWCTag adopted = TagIn(TID1);
            Assert.Equal("1002000", adopted.ItemNumber);
            // Adoption changes the item and process code but keeps the serial of the pre-finish
            // tag.
            Assert.Equal(ProcessCodes.PaintedPart, adopted.ProcCode);
            Assert.Equal(preFinish.SerialNumber, adopted.SerialNumber);
        }

        [Fact]
        public void ScrapAndRepairStepsLogTheScrapAtTheHostAndClosingThePalletPrintsItsReport()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, ItemEpcBank("1001000", 4, ProcessCodes.E_DIAMOND)) });
            string print = Path.Combine(_dir, "print");
            // The report is written into this directory, and Assert.Single below requires exactly
            // one file there.
            Environment.SetEnvironmentVariable("RGSTATION_PRINT_DIR", print);
            App.Configuration.operationModes.Add(OperationMode.ScrapRepair);
            App.Configuration.ExpectedProcCodeSR = 1;
            App.Configuration.ScrapEnabledSR = true;
            App.Configuration.UseSalvagePalletSR = true;
            StartStation();
            SetMode(OperationMode.ScrapRepair);
            Assert.Equal(15, Field<TabControl>("tabControlScreens").SelectedIndex);
            TabControl steps = Field<TabControl>("tabControlStepsSR");

            Field<Button>("btnScanTagSR").PerformClick();
            WaitFor(() => steps.SelectedTab == Field<TabPage>("tabLocationSR"), "the location step");
            // The first radio button carrying a Tag is chosen; that Tag is later expected as the
            // stored location code. Checking it moves the steps on by itself.
            RadioButton location = Descendants(Field<Control>("panelTouchLocations")).OfType<RadioButton>().First(r => r.Tag != null);
            location.Checked = true;
            WaitFor(() => steps.SelectedTab == Field<TabPage>("tabDefectSR"), "the defect step");
            // 0.Equals compares the boxed int Tag, so only a button tagged with the int 0 matches;
            // clicking it moves straight to the next step.
            Descendants(Field<Control>("buttonListDefects")).OfType<Button>().First(b => 0.Equals(b.Tag)).PerformClick();
            Assert.Equal(Field<TabPage>("tabQuantitySR"), steps.SelectedTab);
            Descendants(Field<Control>("buttonListQuantity")).OfType<Button>().First(b => 0.Equals(b.Tag)).PerformClick();
            Assert.Equal(Field<TabPage>("tabOutcomeSR"), steps.SelectedTab);
            // Choosing scrap finishes the sequence and sends the scrap observation.
            Field<RadioButton>("tglScrap").Checked = true;

            ulong id = TagIn(TID1).UniqueId;
            WaitFor(() => _store.CountObservations(id, TagObservation.ObservationTypeToString(TagObservation.ObservationType.InitializeTagRGInProcessScrap)) == 1, "the scrap observation at the host");
            using (var conn = _store.Open())
            using (var cmd = conn.CreateCommand())
            {
                // The query joins location and defect code with '/'. The tag id is stored signed,
                // so it is passed through an unchecked cast, which turns a ulong above
                // long.MaxValue negative.
                cmd.CommandText = "SELECT PARAM_LOCCODE || '/' || PARAM_DEFECTCODE FROM TAGOBSERVATION WHERE TAGID = @TAGID";
                cmd.Parameters.AddWithValue("@TAGID", unchecked((long)id));
                Assert.Equal(location.Tag + "/SCR", cmd.ExecuteScalar());
            }
            // After the scrap the steps go back to the scan step, and the salvage pallet count
            // rises to 1.
            Assert.Equal(Field<TabPage>("tabReadTagSR"), steps.SelectedTab);
            Assert.Equal("1", Field<Label>("lblScrapAndRepairSalvageTagCnt").Text);

            _confirm = true;
            Field<Button>("btnClosePalletSR").PerformClick();
            string report = File.ReadAllText(Assert.Single(Directory.GetFiles(print)));
            Assert.Contains("Description=Base cabinet 12in, unfinished; Qty=1", report);
            Assert.False(Field<Button>("btnClosePalletSR").Enabled);
        }

        [Fact]
        public void ScrapAndRepairWithoutDefectCodesAtTheHostOffersNoneAfterTheLocation()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, ItemEpcBank("1001000", 4, ProcessCodes.E_DIAMOND)) });
            App.Configuration.operationModes.Add(OperationMode.ScrapRepair);
            App.Configuration.ExpectedProcCodeSR = 1;
            App.Configuration.ScrapEnabledSR = true;
            // With no defect codes at the host for this location type, no enabled button with a
            // non-negative int Tag may appear.
            App.Configuration.DefectLocationCodeSR = "NOSUCHTYPE";
            StartStation();
            SetMode(OperationMode.ScrapRepair);
            TabControl steps = Field<TabControl>("tabControlStepsSR");

            Field<Button>("btnScanTagSR").PerformClick();
            WaitFor(() => steps.SelectedTab == Field<TabPage>("tabLocationSR"), "the location step");
            Descendants(Field<Control>("panelTouchLocations")).OfType<RadioButton>().First(r => r.Tag != null).Checked = true;
            WaitFor(() => steps.SelectedTab == Field<TabPage>("tabDefectSR"), "the defect step");
            Assert.DoesNotContain(Descendants(Field<Control>("buttonListDefects")).OfType<Button>(), b => b.Enabled && b.Tag is int i && i >= 0);
        }

        [Fact]
        public void AutoPotsCountsEachTagOnceAndReportsItsFirstSighting()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, ItemEpcBank("1001000", 1)), FieldLine(TID2, ItemEpcBank("2001000", 2)) });
            App.Configuration.operationModes.Add(OperationMode.AutoPOTS);
            StartStation();
            SetMode(OperationMode.AutoPOTS);
            Button startStop = Field<Button>("buttonStartAutoPOTS");

            startStop.PerformClick();
            ListView list = Field<ListView>("listViewTags");
            WaitFor(() => list.Items.Count == 2, "both tags listed");
            // The second tag leaves the antenna for longer than the inventory's tag time-out and
            // comes back: it is reported again as a subsequent read.
            File.WriteAllLines(_field, new[] { FieldLine(TID1, ItemEpcBank("1001000", 1)) });
            // Waiting through WaitFor keeps the form's inventory running while the tag is away.
            DateTime back = DateTime.Now.AddSeconds(6);
            WaitFor(() => DateTime.Now > back, "the tag time-out");
            File.WriteAllLines(_field, new[] { FieldLine(TID1, ItemEpcBank("1001000", 1)), FieldLine(TID2, ItemEpcBank("2001000", 2)) });
            WaitFor(() => list.Items.Cast<ListViewItem>().Any(i => i.SubItems[2].Text == "Subsequent"), "the second sighting");
            startStop.PerformClick();

            Assert.Equal(2, list.Items.Count);
            // Even after the second sighting each tag has one row, the count stays at 2, and the
            // host holds exactly one POTS observation per tag.
            Assert.Equal("2", Field<Label>("labelCount").Text);
            foreach (string tid in new[] { TID1, TID2 })
            {
                ulong id = TagIn(tid).UniqueId;
                WaitFor(() => _store.CountObservations(id, TagObservation.ObservationTypeToString(TagObservation.ObservationType.POTS)) == 1, "the POTS observation at the host");
            }
            // Rows are matched by their text, which is the tag's ToString.
            Assert.Equal("Wall cabinet 30in, unfinished", list.Items.Cast<ListViewItem>().Single(i => i.Text == TagIn(TID2).ToString()).SubItems[1].Text);
        }

        [Fact]
        public void BadgeScanLogsTheUserOnAndShowsTheName()
        {
            StartStation();
            BadgeControl badge = Field<BadgeControl>("_badgeControl");
            ScanBadge("1001");

            // The badge number is resolved to a name through the host; the user's name then shows
            // in the status bar.
            WaitFor(() => Field<ToolStripStatusLabel>("lblUserName").Text == "Alice Operator", "the user shown");
            Assert.Equal("1001", badge.CurrentUser.BadgeNumber);
            Assert.True(badge.TimeoutTime > DateTime.Now, "the log-off time lies ahead");
            // MinValue turns the inactivity log-off off, and TimeoutTime then reports
            // DateTime.MaxValue.
            badge.ActivityTimeout = TimeSpan.MinValue;  // no inactivity log-off
            Assert.Equal(DateTime.MaxValue, badge.TimeoutTime);
        }

        [Fact]
        public void ModeSettingsFromTheOptionsMenuSetTheReaderPower()
        {
            StartStation();
            MxeControl reader = Field<MxeControl>("_mxeControl");
            // The starting power must differ from 18, or the later check would prove nothing.
            Assert.NotEqual(18.0, reader.TxPower);
            _txPower = "18";
            Field<ToolStripMenuItem>("menuItemModeSettings").PerformClick();

            Assert.Equal(18.0, reader.TxPower);
            Assert.Equal("18 dBm", Field<Label>("lblTxPower").Text);
        }

        [Fact]
        public void PlacardWritesTheEnteredNumberAndEnterWaitsForOne()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, BLANK96) });
            App.Configuration.operationModes.Add(OperationMode.InitPlacard);
            StartStation();
            SetMode(OperationMode.InitPlacard);
            Button enter = Field<Button>("btnPlacard");
            // The enter button stays disabled until a number is typed; the check right after the
            // text change shows it is enabled at once.
            Assert.False(enter.Enabled);

            Field<TextBox>("textBoxPlacardNumber").Text = "WHT1234";
            Assert.True(enter.Enabled);
            enter.PerformClick();
            WaitForSuccess("txtBoxStatus_Placard");

            CALVENEXPlacard placard = Assert.IsType<CALVENEXPlacard>(EncodingIn(TID1));
            Assert.Equal("urn:epc:id:cvxplc:WHT1234", placard.GetTagUriString());
            // The color code is the leading "WHT" of the entered number.
            Assert.Equal("WHT", placard.ColorCode);
        }

        [Fact]
        public void EmployeeTagIsWrittenWithTheBadgedUsersNumber()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, BLANK96) });
            StartStation();
            ScanBadge("1002");
            WaitFor(() => Field<BadgeControl>("_badgeControl").CurrentUser != null, "the user logged on");
            // The tab is selected directly; no operation mode change is involved.
            Field<TabControl>("tabControlScreens").SelectedTab = Field<TabPage>("tabEmployeeTag");

            Field<Button>("btnProgEmpID").PerformClick();
            WaitForSuccess("txtBoxStatus_ProgEmpID");
            Assert.Equal("1002", Assert.IsType<CALVENEXEmployee>(EncodingIn(TID1)).BadgeId);
        }

        [Fact]
        public void BayTagIsWrittenFromTheBayCodesParts()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, BLANK96) });
            StartStation();
            Field<TabControl>("tabControlScreens").SelectedTab = Field<TabPage>("tabBayTag");
            Field<TextBox>("textBoxBayNonVin").Text = "BL10123452";

            Field<Button>("btnInitBayTag").PerformClick();
            WaitForSuccess("txtBoxStatus_ProgramBayTag");
            // The written URI carries the entered code with ".0" appended, and the input box is
            // cleared after the write.
            Assert.Equal("urn:epc:id:cvxbay:BL10123452.0", Assert.IsType<AWCBayTag>(EncodingIn(TID1)).GetTagUriString());
            Assert.Equal("", Field<TextBox>("textBoxBayNonVin").Text);
        }

        [Fact]
        public void SingleTagRssiRecordsARowForEachPowerStep()
        {
            File.WriteAllLines(_field, new[] { FieldLine(TID1, ItemEpcBank("1001000", 1)) });
            App.Configuration.operationModes.Add(OperationMode.SingleTagRSSI);
            StartStation();
            SetMode(OperationMode.SingleTagRSSI);
            System.Windows.Forms.Timer steps = Field<System.Windows.Forms.Timer>("delayTimer_SingleTagRSSI");
            ListView rows = Field<ListView>("listView_SingleTagRSSI");

            Field<Button>("btnMeasureTxPower").PerformClick();
            // Each 5 s step runs for 1 s here: time enough for the simulated reader's inventories.
            WaitFor(() =>
            {
                // While the step timer runs, its interval is cut to 1000 ms on every poll, since
                // each step may set it again.
                if (steps.Enabled && steps.Interval > 1000)
                    steps.Interval = 1000;
                return Field<Label>("label_SingleTagRSSI").Text == "POTS Station Not Active";
            }, "the sweep to end");

            // One row per power step from 12 to 30 dBm in steps of 3, giving seven rows, each with
            // a reading in sub-item 3.
            Assert.Equal(new[] { "12.0", "15.0", "18.0", "21.0", "24.0", "27.0", "30.0" }, rows.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.All(rows.Items.Cast<ListViewItem>(), i => Assert.False(string.IsNullOrEmpty(i.SubItems[3].Text)));
            Assert.Equal(TagIn(TID1) + ", AWC Tag - RSSI Reading at 30 dBm", Field<TextBox>("txtBoxStatus_SingleTagRSSI").Text);
        }
    }
}
