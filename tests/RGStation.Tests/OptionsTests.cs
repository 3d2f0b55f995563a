/*
 * Drives the options dialog through reflection on its private controls and checks what the
 * password and database pages write back to the configuration. The constructor swaps the
 * process-wide App.Configuration for one backed by a fresh temporary JSON file, and Dispose puts
 * the saved instance back and deletes the file. Because of that swap, the class shares the
 * "App.Configuration swapped" collection with TagManagerTests, so the tests run one at a time.
 * Click shows the right tab, pumps messages and clicks the button while a 200 ms form timer runs.
 * The timer closes any other open form, which is how the modal message boxes get dismissed and
 * counted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using CabineTRACK.CALVENEX.RGStation;
using HostServer;
using RenleTro.Utility;
using Westwind.Utilities.Configuration;
using Xunit;

namespace RGStation.Tests
{
    /// <summary>
    /// The options dialog as frmMain opens it (reader control, unlocked), on a configuration that
    /// lives in a temporary file. Message boxes the dialog shows are closed by a form timer and
    /// counted.
    /// </summary>
    [Collection("App.Configuration swapped")]
    public class OptionsTests : IDisposable
    {
        /// <summary>
        /// Captured when the instance is built so Dispose can restore the process-wide
        /// configuration after the test.
        /// </summary>
        private readonly AppConfig _saved = App.Configuration;
        /// <summary>
        /// A unique name for each test instance, so no two runs ever read or overwrite each other's
        /// settings file.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "rgstation-options-" + Guid.NewGuid().ToString("N") + ".json");
        private readonly frmOptions _form;
        /// <summary>
        /// Each form the timer closes is recorded here, so a box is closed only once and the tests
        /// can assert how many boxes appeared.
        /// </summary>
        private readonly List<Form> _closedBoxes = new List<Form>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread only while messages are pumped, for example
        /// inside a modal message box's own loop. That lets it close the box that PerformClick is
        /// blocked on.
        /// </summary>
        private readonly Timer _boxCloser = new Timer { Interval = 200 };

        public OptionsTests()
        {
            var config = new AppConfig();
            config.Initialize(new JsonFileConfigurationProvider<AppConfig> { JsonConfigurationFile = _file });
            // App's start-up defaults give a fresh configuration its mode list.
            config.operationModes = new List<OperationMode> { OperationMode.Recode, OperationMode.ReadTags };
            App.Configuration = config;
            // Built only after the swap, so whatever the dialog reads from App.Configuration comes
            // from the temporary configuration.
            _form = new frmOptions(new MxeControl(), false);
            _boxCloser.Tick += (sender, e) =>
            {
                // OpenForms also holds the dialog itself, which is skipped. Closing a form removes
                // it from OpenForms, so the loop closes at most one form per tick and breaks
                // before the enumeration can see a changed collection.
                foreach (Form f in Application.OpenForms)
                {
                    if (f != _form && !_closedBoxes.Contains(f))
                    {
                        _closedBoxes.Add(f);
                        f.Close();
                        break;
                    }
                }
            };
        }

        public void Dispose()
        {
            _boxCloser.Dispose();
            _form.Dispose();
            App.Configuration = _saved;
            // File.Delete does not throw when the file does not exist, which covers tests that
            // never caused it to be written.
            File.Delete(_file);
        }

        /// <summary>
        /// Looks up a public or private instance field of frmOptions by name. A misspelled name
        /// makes GetField return null, so the call fails with a NullReferenceException instead of
        /// reading the wrong control.
        /// </summary>
        private T Field<T>(string name)
        {
            return (T)typeof(frmOptions).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(_form);
        }

        /// <summary>Shows the page, then clicks the button as the user would; open message boxes get closed.</summary>
        private void Click(string page, string button)
        {
            // Selecting the tab and running DoEvents lets the page change be processed before the
            // click, so the button is clicked on the page that is showing.
            Field<TabControl>("tabOptions").SelectedTab = Field<TabPage>(page);
            Application.DoEvents();
            _boxCloser.Start();
            Field<Button>(button).PerformClick();
            // Stopping the timer as soon as the click returns keeps it from closing forms outside
            // this click.
            _boxCloser.Stop();
        }

        [Fact]
        public void PasswordChangeNeedsTheCurrentPassword()
        {
            // The stored code is the output of the SHA-256 helper, so every check below compares
            // hashes, never plain text.
            App.Configuration.InstalledResourceCode = Security.EncryptStringSHA256("old-pass");
            _form.Show();

            Field<TextBox>("txtCurrentPassword").Text = "wrong-pass";
            Field<TextBox>("txtNewPassword").Text = "new-pass";
            Field<TextBox>("txtConfirmPassword").Text = "new-pass";
            // With a wrong current password the change must be refused: the stored code stays the
            // same and exactly one message box is shown.
            Click("tabPasswords", "btnChangePassword");
            Assert.Equal(Security.EncryptStringSHA256("old-pass"), App.Configuration.InstalledResourceCode);
            Assert.Single(_closedBoxes);

            // Only the current password is corrected. The new and confirm boxes still hold
            // "new-pass" from the first attempt.
            Field<TextBox>("txtCurrentPassword").Text = "old-pass";
            Click("tabPasswords", "btnChangePassword");
            Assert.Equal(Security.EncryptStringSHA256("new-pass"), App.Configuration.InstalledResourceCode);
            Assert.Equal("", Field<TextBox>("txtCurrentPassword").Text);
            // Written at once: a configuration read back from the file has the new code.
            var reread = new AppConfig();
            // The second reader takes the encryption key and the list of encrypted properties from
            // the application's own provider, so any encrypted values in the file are read back
            // with those settings. The casts require that provider to be a JSON file provider.
            reread.Initialize(new JsonFileConfigurationProvider<AppConfig> { JsonConfigurationFile = _file, EncryptionKey = ((JsonFileConfigurationProvider<AppConfig>)_saved.Provider).EncryptionKey, PropertiesToEncrypt = ((JsonFileConfigurationProvider<AppConfig>)_saved.Provider).PropertiesToEncrypt });
            Assert.Equal(Security.EncryptStringSHA256("new-pass"), reread.InstalledResourceCode);
        }

        [Fact]
        public void TestConnectionRecordsOnlyAConnectionThatOpened()
        {
            // Each run gets its own database file for the local TDS server, which the finally
            // block deletes.
            string dbPath = Path.Combine(Path.GetTempPath(), "rgstation-options-" + Guid.NewGuid().ToString("N") + ".db");
            // Port 0 lets the system choose a free port, which is read back through tds.Port. The
            // test later expects a successful login as user "rgstation" with password "rgstation".
            TdsServer tds = new TdsServer(IPAddress.Loopback, 0, dbPath, "rgstation", "rgstation");
            tds.Start();
            try
            {
                // SQL authentication with the wrong password makes the first test connection fail
                // to open.
                App.Configuration.SQLIntegratedSecurity = false;
                App.Configuration.SQLUser = "rgstation";
                App.Configuration.SQLPassword = "not-the-password";
                _form.Show();
                // The connection string held when the dialog opened. A failed test must leave it
                // exactly as it was.
                string loaded = Field<string>("mOriginalConnectionString");
                // "host,port" is SQL Server's syntax for connecting to a specific TCP port.
                Field<TextBox>("txtDataSource").Text = "127.0.0.1," + tds.Port;

                Click("tabDatabase", "btnTestConnection");
                Assert.Equal(loaded, Field<string>("mOriginalConnectionString"));

                Field<TextBox>("txtSqlPassword").Text = "rgstation";
                Click("tabDatabase", "btnTestConnection");
                var tested = new System.Data.SqlClient.SqlConnectionStringBuilder(Field<string>("mOriginalConnectionString"));
                Assert.Equal("127.0.0.1," + tds.Port, tested.DataSource);
                Assert.Equal("rgstation", tested.UserID);
                Assert.Equal("rgstation", tested.Password);
                // One message box for each click: the failure first, then the success.
                Assert.Equal(2, _closedBoxes.Count);
            }
            finally
            {
                // Runs even when an assertion fails, so the server is always stopped and its file
                // removed.
                tds.Stop();
                File.Delete(dbPath);
            }
        }
    }
}
