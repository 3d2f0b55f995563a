using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using CabineTRACK.CALVENEX.RGStation;
using Xunit;

namespace RGStation.Tests
{
    /// <summary>
    /// BarcodeComm against the badge reader stand-in (stubs/BadgeReader/badge_reader.py), which
    /// serves a pseudo-terminal that BarcodeComm opens by its link path as the port name.
    /// </summary>
    public class BarcodeCommTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so every test gets its own link
        /// path and scan file.
        /// </summary>
        private readonly string _link = Path.Combine(Path.GetTempPath(), "rgstation-badge-" + Guid.NewGuid().ToString("N"));
        private readonly string _scans = Path.Combine(Path.GetTempPath(), "rgstation-scans-" + Guid.NewGuid().ToString("N") + ".txt");
        private readonly Process _badgeReader;

        public BarcodeCommTests()
        {
            _badgeReader = Process.Start(new ProcessStartInfo("python3",
                string.Format("\"{0}\" --link \"{1}\" --watch \"{2}\"", BadgeReaderScript(), _link, _scans))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            // the stand-in prints its device path once the link is made
            Assert.StartsWith("badge reader on", _badgeReader.StandardOutput.ReadLine());
        }

        /// <summary>
        /// CallerFilePath is filled in at compile time with this source file's path, so the script
        /// is found two folders above it in the source tree, not beside the built test assembly.
        /// </summary>
        private static string BadgeReaderScript([CallerFilePath] string thisFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", "stubs", "BadgeReader", "badge_reader.py"));
        }

        public void Dispose()
        {
            if (!_badgeReader.HasExited)
                _badgeReader.Kill();
            _badgeReader.WaitForExit(5000);
            // File.Delete does not throw for a missing file, which covers a test that failed
            // before writing any scan.
            File.Delete(_scans);
            if (File.Exists(_link))
                File.Delete(_link);
        }

        [Fact]
        public void ReaderAnsweringTheVersionQueryIsAcceptedAndItsScansReported()
        {
            var scans = new BlockingCollection<string>();
            BarcodeComm comm = new BarcodeComm();
            comm.RxBarcode += (sender, data) => scans.Add(data);

            comm.Connect(_link);
            try
            {
                Assert.True(comm.IsConnected);
                // The trailing newline ends the line; the expected scan below has no newline, so
                // BarcodeComm must report the data without its terminator.
                File.AppendAllText(_scans, "0012345\n");

                string scan;
                Assert.True(scans.TryTake(out scan, TimeSpan.FromSeconds(10)), "no scan reported");
                Assert.Equal("0012345", scan);
            }
            finally
            {
                comm.Disconnect();
            }
        }
    }
}
