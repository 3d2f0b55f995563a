/*
 * Runs the MxeControl reader controller against a simulated reader whose tags are lines in a
 * temporary text file named by RGSTATION_FIELD_FILE. Each line holds a TID, the hex EPC and a
 * further field, and the line of a killed tag ends in "killed". Each test writes that file, calls
 * Connect to start the controller and wait for it to connect and report Idle, then starts a write,
 * recode, kill or read. It waits up to 15 seconds on a BlockingCollection fed by the controller's
 * event, then checks both the event data and the file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CabineTRACK.CALVENEX.RGStation;
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.RFID.ThingMagic.C1G2;
using Xunit;

namespace RGStation.Tests
{
    /// <summary>
    /// The environment variables and the field file are process-wide settings, so these tests must
    /// not run in parallel.
    /// </summary>
    [CollectionDefinition("Simulated reader field", DisableParallelization = true)]
    public class SimulatedReaderFieldCollection { }

    /// <summary>
    /// The reader controller against the simulated reader: its tags live in a temporary field file
    /// (RGSTATION_FIELD_FILE), which each test fills and then checks.
    /// </summary>
    [Collection("Simulated reader field")]
    public class ReaderTests : IDisposable
    {
        private const string TID1 = "E2003412013CF0000ABC0001";
        private const string TID2 = "E2003412013CF0000ABC0002";
        private const string TID3 = "E2003412013CF0000ABC0003";
        private const string BLANK96 = "3000000000000000000000000000";
        /// <summary>
        /// The upper bound on every wait for an event, so a silent controller fails the test
        /// instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

        private readonly string _field = Path.Combine(Path.GetTempPath(), "rgstation-field-" + Guid.NewGuid().ToString("N") + ".txt");
        private readonly MxeControl _reader = new MxeControl();

        public ReaderTests()
        {
            Environment.SetEnvironmentVariable("RGSTATION_FIELD_FILE", _field);
            // Matches the SerialNumber that Connect gives the controller.
            Environment.SetEnvironmentVariable("RGSTATION_READER_SERIAL", "RGSIMTEST");
            // Done in the constructor so the registrations are in place before any test reads or
            // decodes a tag.
            CALVENEX96Factory.Register();
            CALVENEX128Factory.Register();
        }

        public void Dispose()
        {
            // The reader is shut down, waiting up to 5000 ms, before the variables are cleared and
            // the field file it uses is removed.
            _reader.ShutdownWithWait(5000);
            Environment.SetEnvironmentVariable("RGSTATION_FIELD_FILE", null);
            Environment.SetEnvironmentVariable("RGSTATION_READER_SERIAL", null);
            File.Delete(_field);
        }

        private static CALVENEX96 Item(string item, ushort serial)
        {
            return new CALVENEX96(FilterValues.Component, ProcessCodes.None, item, 1, 2, 3, new DateTime(2024, 5, 6), 1, serial);
        }

        private void WriteField(params string[] lines)
        {
            File.WriteAllLines(_field, lines);
        }

        /// <summary>
        /// Single throws if the TID is missing or appears twice, so this also catches a write that
        /// duplicated the tag's line.
        /// </summary>
        private string TagLine(string tid)
        {
            return File.ReadAllLines(_field).Single(l => l.StartsWith(tid));
        }

        private void Connect()
        {
            // The controller's events may be raised on other threads. BlockingCollection hands
            // their values to the test thread and gives a timeout.
            var connected = new BlockingCollection<bool>();
            var states = new BlockingCollection<MxeControl.CtrlState>();
            _reader.ConnectionStatusChanged += ok => connected.Add(ok);
            _reader.StatusChange += (s, state) => states.Add(state);
            _reader.SerialNumber = "RGSIMTEST";
            _reader.Start();
            bool lastConnected;
            // False notifications are skipped until a true one arrives or 15 s pass with none. A
            // failed TryTake sets lastConnected to false, so the assertion then fails.
            while (connected.TryTake(out lastConnected, Wait) && !lastConnected) { }
            Assert.True(lastConnected, "reader did not connect");
            // once connected, the controller tells its listeners it is idle and ready
            MxeControl.CtrlState state;
            // States before Idle are discarded. The helper returns on the first Idle.
            while (states.TryTake(out state, Wait))
                if (state == MxeControl.CtrlState.Idle) return;
            Assert.Fail("reader did not report Idle after connecting");
        }

        private List<RFIDTag> ReadOnce()
        {
            var reads = new BlockingCollection<List<RFIDTag>>();
            // The handler is kept in a variable so it can be removed afterwards. Otherwise a later
            // ReadOnce would also feed this test's old collection.
            MxeControl.RFIDTagsReadDelegate handler = (s, tags) => reads.Add(tags);
            _reader.RFIDTagsRead += handler;
            _reader.StartReadTag(-1);
            List<RFIDTag> list;
            // Only the first report is used, and reading is stopped right after it.
            Assert.True(reads.TryTake(out list, Wait), "no read reported");
            _reader.StopReadTagWithWait(5000);
            _reader.RFIDTagsRead -= handler;
            return list;
        }

        [Fact]
        public void BlankTagIsWrittenAndVerified()
        {
            // The leading comment line must survive the write, as the last assertion checks.
            WriteField("# test field", TID1 + " " + BLANK96 + " 00000000");
            Connect();
            CALVENEX96 newTag = Item("AB12", 7);
            var results = new BlockingCollection<WriteTagRecord>();
            _reader.TagWriteResponse += (s, rec) => results.Add(rec);

            _reader.StartWriteTag(10000, newTag);

            WriteTagRecord result;
            Assert.True(results.TryTake(out result, Wait), "no write response");
            Assert.Equal(WriteTagRecord.TagStatus.Verified, result.Status);
            Assert.Equal(TID1, result.TIDAsString);
            Assert.Contains(newTag.GetHexStringFull(), TagLine(TID1));
            Assert.Equal("# test field", File.ReadAllLines(_field)[0]);
        }

        [Fact]
        public void RecodeChangesOnlyTheFromItemTags()
        {
            // Three tags, two of them for item AB12, so the recode has two tags to change and one
            // to refuse.
            WriteField(TID1 + " " + Item("AB12", 1).GetHexStringFull() + " 00000000",
                  TID2 + " " + Item("CD34", 2).GetHexStringFull() + " 00000000",
                  TID3 + " " + Item("AB12", 3).GetHexStringFull() + " 00000000");
            Connect();
            var done = new BlockingCollection<WriteTagRecord>();
            var refused = new ConcurrentBag<string>();
            // A failure with a record is counted as a refusal for that tag's TID. A failure
            // without a record is ignored.
            _reader.RecodeResponse += (s, ok, rec, msg) =>
            {
                if (ok) done.Add(rec);
                else if (rec != null) refused.Add(rec.TIDAsString);
            };

            _reader.StartRecodeTag("AB12", "EF56", ProcessCodes.Decorated, 2);

            var recoded = new List<string>();
            WriteTagRecord recodedRecord;
            // Stops after two successful recodes, or when 15 s pass without another one.
            while (recoded.Count < 2 && done.TryTake(out recodedRecord, Wait))
                recoded.Add(recodedRecord.TIDAsString);
            Assert.Equal(new[] { TID1, TID3 }, recoded.OrderBy(t => t).ToArray());
            Assert.Contains(TID2, refused);

            foreach (string tid in new[] { TID1, TID3 })
            {
                // The second space-separated field of a tag's line is its hex EPC, which is
                // decoded to check the new item number and process code.
                IAWCTag tag = (IAWCTag)EPCEncodingFactory.Create(TagLine(tid).Split(' ')[1]);
                Assert.Equal("EF56", tag.ItemNumber);
                Assert.Equal(ProcessCodes.Decorated, tag.ProcCode);
            }
            // The CD34 tag must still hold its original EPC.
            Assert.Contains(Item("CD34", 2).GetHexStringFull(), TagLine(TID2));
        }

        [Fact]
        public void KilledTagIsGoneFromReads()
        {
            WriteField(TID1 + " " + Item("AB12", 1).GetHexStringFull() + " 00000000");
            Connect();
            List<RFIDTag> before = ReadOnce();
            Assert.Single(before);
            var kills = new BlockingCollection<Tuple<bool, EPCEncoding, string>>();
            _reader.KillTagResponse += (s, killed, ok, msg) => kills.Add(Tuple.Create(ok, killed, msg));

            _reader.StartKillTag(10000, before[0]);

            Tuple<bool, EPCEncoding, string> kill;
            Assert.True(kills.TryTake(out kill, Wait), "no kill response");
            Assert.True(kill.Item1, kill.Item3);
            Assert.Equal(before[0].EPCData, kill.Item2);
            // The simulator marks the tag's line as killed, and the next read must no longer
            // report it.
            Assert.EndsWith("killed", TagLine(TID1));
            Assert.Empty(ReadOnce());
        }

        [Fact]
        public void ReadWithNoTagsReportsAnEmptyList()
        {
            WriteField("# nothing in front of the antenna");
            Connect();

            List<RFIDTag> tags = ReadOnce();

            // An empty field must still produce a report, and that report must be an empty list
            // rather than null.
            Assert.NotNull(tags);
            Assert.Empty(tags);
        }
    }
}
