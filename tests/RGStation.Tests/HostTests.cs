using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using CabineTRACK.CALVENEX.RGStation;
using HostServer;
using RenleTro.CabineTRACK.CALVENEX;
using Xunit;

namespace RGStation.Tests
{
    public class HostTests : IDisposable
    {
        /// <summary>
        /// The timeout for every wait on an event that a client raises asynchronously.
        /// </summary>
        private const int WaitMs = 10000;
        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), "rgstation-host-" + Guid.NewGuid().ToString("N") + ".db");
        private readonly HostStore _store;
        private readonly StationServer _server;
        private readonly List<CoreClientControl> _clients = new List<CoreClientControl>();

        public HostTests()
        {
            _store = new HostStore(_dbPath);
            // Port 0 lets the system choose a free port; clients read it back from _server.Port.
            _server = new StationServer(IPAddress.Loopback, 0, HostData.Load(HostData.DefaultPath), _store);
            _server.Start();
        }

        public void Dispose()
        {
            // Clients are shut down before the server stops, so no station is left connected to a
            // closed server.
            foreach (CoreClientControl c in _clients)
            {
                c.ShutdownWithWait(5000);
            }
            _server.Stop();
            File.Delete(_dbPath);
        }

        private CoreClientControl ConnectedClient(string stationName)
        {
            CoreClientControl client = new CoreClientControl("127.0.0.1", _server.Port, stationName);
            _clients.Add(client);
            using (ManualResetEvent connected = new ManualResetEvent(false))
            {
                StationLogOnReply reply = null;
                // Only a successful status sets the event, so a failed logon is noticed as a
                // timeout on the wait below rather than as an exception.
                client.ConnectionStatusChanged += (sender, success, logOnReply) => { if (success) { reply = logOnReply; connected.Set(); } };
                client.Start();
                Assert.True(connected.WaitOne(WaitMs), "station did not log on");
                Assert.Equal(3, reply.PlantCode);
                Assert.True(reply.StationId > 0);
            }
            return client;
        }

        /// <summary>
        /// Every field except the serial is fixed and the date is today, so two calls with the same
        /// serial describe the same tag; the duplicate test relies on this.
        /// </summary>
        private static TagObservation Genesis(ushort serial)
        {
            CALVENEX128 tag = new CALVENEX128(FilterValues.Product, ProcessCodes.None, "1001000", 1, 3, 1, DateTime.Today, 1, serial);
            return new TagObservation(DateTime.Now, tag, null, 1, 1, TagObservation.ObservationType.Genesis);
        }

        [Fact]
        public void StationLogsOnAndLooksUpAnItemBase()
        {
            CoreClientControl client = ConnectedClient("RGSTATION1");

            // "1002000" is expected in the default host data with this description, while "999999"
            // must fail with a nonzero error code.
            Assert.True(client.LookupItemBase("1002000", out RFIDItemBaseRecord rec, out int errorCode, out string errorMessage));
            Assert.Equal("Base cabinet 12in, stained", rec.Description);
            Assert.Equal(0, errorCode);
            Assert.False(client.LookupItemBase("999999", out rec, out errorCode, out errorMessage));
            Assert.NotEqual(0, errorCode);
        }

        [Fact]
        public void RepeatGenesisOfATagIsReportedAsDuplicate()
        {
            CoreClientControl stationA = ConnectedClient("RGSTATION1");
            CoreClientControl stationB = ConnectedClient("RGSTATION2");
            var duplicates = new List<bool>();
            int stored = 0;
            using (SemaphoreSlim done = new SemaphoreSlim(0))
            using (SemaphoreSlim reported = new SemaphoreSlim(0))
            {
                foreach (CoreClientControl c in new[] { stationA, stationB })
                {
                    // Both stations get handlers because each repeat is reported by the station
                    // that sent it; the lock guards the list shared by the handlers of both
                    // clients.
                    c.DuplicateTagProduced += (obs, stationDuplicate) => { lock (duplicates) duplicates.Add(stationDuplicate); reported.Release(); };
                    c.TagObservationStored += (sender, recordId) => { Interlocked.Increment(ref stored); done.Release(); };
                }

                Assert.True(stationA.LogTagObservation(Genesis(7)));
                // Each store is awaited before the next send, so duplicates are recorded in send
                // order: the first genesis reports nothing, A's repeat reports true, and B's
                // repeat reports false, as asserted below.
                Assert.True(done.Wait(WaitMs));
                Assert.Empty(duplicates);

                stationA.LogTagObservation(Genesis(7));
                Assert.True(done.Wait(WaitMs));
                stationB.LogTagObservation(Genesis(7));
                Assert.True(done.Wait(WaitMs));
                // One wait per expected duplicate report; with && a first timeout fails at once
                // without a second wait.
                Assert.True(reported.Wait(WaitMs) && reported.Wait(WaitMs));
            }
            // All three sends are stored even though two are duplicates, so a duplicate is
            // reported alongside the stored observation and does not replace it.
            Assert.Equal(3, stored);
            Assert.Equal(new[] { true, false }, duplicates);
            Assert.Equal(0, stationA.TagObservationCount);
        }

        [Fact]
        public void LoggedObservationIsReadBackByDBManagerThroughSql()
        {
            // The TDS server serves the same SQLite file HostStore writes, with rgstation as user
            // and password, so DBManager's SQL reads exactly what the host stored.
            TdsServer tds = new TdsServer(IPAddress.Loopback, 0, _store.DatabasePath, "rgstation", "rgstation");
            tds.Start();
            try
            {
                CoreClientControl client = ConnectedClient("RGSTATION1");
                TagObservation obs = Genesis(42);
                obs.UserId = "1001";
                using (ManualResetEvent stored = new ManualResetEvent(false))
                {
                    client.TagObservationStored += (sender, recordId) => stored.Set();
                    client.LogTagObservation(obs);
                    Assert.True(stored.WaitOne(WaitMs));
                }

                // App.Configuration is shared program state; these settings point DBManager's
                // connection at the TDS server using the SQL Server "host,port" form, and they
                // remain set after the test.
                App.Configuration.SQLDataSource = "127.0.0.1," + tds.Port;
                App.Configuration.SQLIntegratedSecurity = false;
                App.Configuration.SQLUser = "rgstation";
                App.Configuration.SQLPassword = "rgstation";
                // DBManager is internal to the program.
                Type dbManager = typeof(App).Assembly.GetType("CabineTRACK.CALVENEX.RGStation.DBManager", true);
                // DBManager is internal, so it is created through reflection with non-public
                // binding flags and a single empty-string constructor argument.
                object db = Activator.CreateInstance(dbManager, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { "" }, null);
                // The third element is the out parameter; MethodInfo.Invoke writes out values back
                // into the argument array, which is why the list is read from args[2] afterwards.
                object[] args = { ((IAWCTag)obs.TagId).UniqueId, TagObservation.ObservationType.Genesis, null };
                Assert.True((bool)dbManager.GetMethod("GetTagObservationsByObsType").Invoke(db, args));

                // Exactly one Genesis observation is expected for this tag.
                TagObservation read = Assert.Single((List<TagObservation>)args[2]);
                Assert.Equal(obs.EPCData, read.EPCData);
                Assert.Equal("RGSTATION1", read.StationName);
                Assert.Equal("1001", read.UserId);
                Assert.Equal(TagObservation.ObservationType.Genesis, read.ObsType);
            }
            finally
            {
                tds.Stop();
            }
        }
    }
}
