/*
 * Checks how TagManager numbers the serials within a shift and how it encodes tags. TagManager
 * reads LastStartShiftDateTime, LastShiftNum and LastSerialNumber from App.Configuration and
 * updates them as it issues tags. Each test therefore seeds these values in a fresh configuration
 * on a temporary file, then draws tags and checks both the tags and the stored values. The shift
 * table comes from the configuration's default start times.
 */
using System;
using System.IO;
using CabineTRACK.CALVENEX.RGStation;
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.RFID.EPCglobal.TDS;
using Westwind.Utilities.Configuration;
using Xunit;

namespace RGStation.Tests
{
    /// <summary>
    /// App.Configuration is static, so every class that swaps it joins this collection, and
    /// parallel runs are turned off so no swap overlaps another.
    /// </summary>
    [CollectionDefinition("App.Configuration swapped", DisableParallelization = true)]
    public class AppConfigurationSwappedCollection { }

    /// <summary>
    /// TagManager reads and persists its numbering through App.Configuration, so each test swaps in
    /// a configuration on a temporary file (and runs alone while it does).
    /// </summary>
    [Collection("App.Configuration swapped")]
    public class TagManagerTests : IDisposable
    {
        private readonly AppConfig _saved = App.Configuration;
        private readonly string _file = Path.Combine(Path.GetTempPath(), "rgstation-tags-" + Guid.NewGuid().ToString("N") + ".json");
        private readonly ShiftManager _shifts;

        public TagManagerTests()
        {
            var config = new AppConfig();
            config.Initialize(new JsonFileConfigurationProvider<AppConfig> { JsonConfigurationFile = _file });
            App.Configuration = config;
            _shifts = new ShiftManager(config.Shift1StartTime, config.Shift2StartTime, config.Shift3StartTime);
            CALVENEX128Factory.Register();
        }

        public void Dispose()
        {
            App.Configuration = _saved;
            File.Delete(_file);
        }

        private TagManager NewTagManager()
        {
            // These three values are checked again after the issued tag is decoded.
            return new TagManager(_shifts) { ItemNumber = "AB-1234", PlantCode = 12, StationId = 34 };
        }

        [Fact]
        public void SerialRestartsAtTheFirstTagOfANewShift()
        {
            // The shift is computed from the current time, so the test holds whenever it runs. The
            // previous shift number wraps from 1 back to 3.
            _shifts.GetCurrentStartShiftDateTimeAndShift(DateTime.Now, out DateTime shiftStart, out int shiftNum);
            // The last tag was written in the previous shift, at serial 500.
            App.Configuration.LastStartShiftDateTime = shiftStart.AddHours(-8);
            App.Configuration.LastShiftNum = shiftNum == 1 ? 3 : shiftNum - 1;
            // The last tag got serial 500. Because the stored shift start differs from the current
            // one, numbering must restart at 1.
            App.Configuration.LastSerialNumber = 500;
            TagManager tags = NewTagManager();

            IAWCTag first = tags.GetNextTag();
            IAWCTag second = tags.GetNextTag();

            Assert.Equal(1, first.SerialNumber);
            Assert.Equal(shiftNum, first.Shift);
            Assert.Equal(shiftStart.Date, first.ShiftDate);
            Assert.Equal(2, second.SerialNumber);
            // After issuing, the configuration holds the current shift start and the last serial
            // given, 2.
            Assert.Equal(shiftStart, App.Configuration.LastStartShiftDateTime);
            Assert.Equal(2, App.Configuration.LastSerialNumber);
        }

        [Fact]
        public void SerialContinuesWithinTheShiftAndPeekDoesNotConsume()
        {
            _shifts.GetCurrentStartShiftDateTimeAndShift(DateTime.Now, out DateTime shiftStart, out int shiftNum);
            App.Configuration.LastStartShiftDateTime = shiftStart;
            App.Configuration.LastShiftNum = shiftNum;
            App.Configuration.LastSerialNumber = 41;
            TagManager tags = NewTagManager();

            // Peek shows 42 without using it up, so the following GetNextTag still returns 42.
            Assert.Equal(42, tags.PeekNextTag().SerialNumber);
            Assert.Equal(42, tags.GetNextTag().SerialNumber);
            // A second TagManager, built without item settings, continues at 43, so the count is
            // shared through App.Configuration rather than kept per instance.
            Assert.Equal(43, new TagManager(_shifts).GetNextTag().SerialNumber);
        }

        [Fact]
        public void IssuedTagDecodesBackToItsFields()
        {
            TagManager tags = NewTagManager();
            tags.ProcessCode = (byte)ProcessCodes.Decorated;
            IAWCTag issued = tags.GetNextTag();

            // The tag is decoded twice, once from its hex string and once from its raw memory
            // bytes. Both must yield a CALVENEX128 with the issued fields.
            foreach (EPCEncoding decodedTag in new[]
            {
                EPCEncodingFactory.Create(issued.GetHexStringFull()),
                EPCEncodingFactory.Create(new EPCMemory(((EPCMemory)issued).GetFullData())),
            })
            {
                IAWCTag decoded = Assert.IsType<CALVENEX128>(decodedTag);
                Assert.Equal("AB-1234", decoded.ItemNumber);
                Assert.Equal(12, decoded.PlantCode);
                Assert.Equal(34, decoded.StationId);
                Assert.Equal(issued.SerialNumber, decoded.SerialNumber);
                Assert.Equal(issued.Shift, decoded.Shift);
                Assert.Equal(issued.ShiftDate, decoded.ShiftDate);
                Assert.Equal(ProcessCodes.Decorated, decoded.ProcCode);
                // After decoding, the process-code check value must equal the process code.
                Assert.Equal(decoded.ProcCode, decoded.ProcCodeCheck);
                Assert.Equal(issued.UniqueId, decoded.UniqueId);
            }
        }
    }
}
