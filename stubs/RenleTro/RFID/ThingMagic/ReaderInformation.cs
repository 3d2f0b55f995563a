// Stand-in for the outside library RenleTro (RenleTro.RFID.ThingMagic.ReaderInformation): the
// identity a reader reports (here the simulated reader's).
using System;

namespace RenleTro.RFID.ThingMagic
{
    public class ReaderInformation
    {
        public string SerialNumber { get; internal set; }
        public string HardwareVersion { get; internal set; }
        public string FirmwareVersion { get; internal set; }
        public string BootloaderVersion { get; internal set; }

        public override string ToString()
        {
            return string.Format("S/N {0}, HW {1}, FW {2}, BL {3}", SerialNumber, HardwareVersion, FirmwareVersion, BootloaderVersion);
        }
    }
}
