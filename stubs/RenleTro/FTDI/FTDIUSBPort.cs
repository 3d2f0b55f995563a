// Stand-in for the outside library RenleTro (RenleTro.FTDI.FTDIUSBPort): the list of attached
// FTDI USB devices. This machine has no FTDI devices, so the list holds the simulated devices:
//  - the simulated tag reader (ID 0x0403A629), under the serial number in the environment
//    variable RGSTATION_READER_SERIAL (default "RGSIM0001"); see MercuryComm;
//  - a USB badge reader (ID 0x04036001), only when RGSTATION_BADGE_USB names a serial device
//    path (for example the pseudo-terminal link made by stubs/BadgeReader/badge_reader.py).
using System;
using System.Collections.Generic;
using RenleTro.RFID.ThingMagic;

namespace RenleTro.FTDI
{
    public static class FTDIUSBPort
    {
        public const uint READER_DEVICE_ID = 0x0403A629;
        public const uint BADGE_DEVICE_ID = 0x04036001;
        public const uint READER_LOCATION_ID = 0x1011;
        public const uint BADGE_LOCATION_ID = 0x1021;

        internal static List<FTDI.DeviceInfo> Enumerate()
        {
            List<FTDI.DeviceInfo> list = new List<FTDI.DeviceInfo>();
            string readerSerial = SimulatedReader.SerialNumber;
            if (!string.IsNullOrEmpty(readerSerial))
                list.Add(new FTDI.DeviceInfo
                {
                    ID = READER_DEVICE_ID,
                    LocId = READER_LOCATION_ID,
                    SerialNumber = readerSerial,
                    Description = "Simulated RFID reader"
                });
            string badgePath = Environment.GetEnvironmentVariable("RGSTATION_BADGE_USB");
            if (!string.IsNullOrEmpty(badgePath))
                list.Add(new FTDI.DeviceInfo
                {
                    ID = BADGE_DEVICE_ID,
                    LocId = BADGE_LOCATION_ID,
                    SerialNumber = "BADGE0001",
                    Description = "Badge reader",
                    DevicePath = badgePath
                });
            return list;
        }

        public static bool GetNumberAttachedDevices(ref uint NumDevices, ref FTDI.StatusCode Status)
        {
            NumDevices = (uint)Enumerate().Count;
            Status = FTDI.StatusCode.FT_OK;
            return true;
        }

        public static bool GetDeviceList(ref List<FTDI.DeviceInfo> DeviceList, ref FTDI.StatusCode Status)
        {
            DeviceList = Enumerate();
            Status = FTDI.StatusCode.FT_OK;
            return true;
        }
    }
}
