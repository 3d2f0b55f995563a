// Stand-in for the outside library RenleTro (RenleTro.FTDI.FTDI): the settings and status types
// of the FTDI USB-serial driver wrapper. One spelling per member (the driver's upper-case names).
using System;

namespace RenleTro.FTDI
{
    public class FTDI
    {
        public enum StatusCode
        {
            FT_OK = 0,
            FT_DEVICE_NOT_FOUND = 2,
            FT_DEVICE_NOT_OPENED = 3,
            FT_OTHER_ERROR = 18
        }

        public enum Data_Bits
        {
            BITS_7 = 7,
            BITS_8 = 8
        }

        public enum Parity
        {
            PARITY_NONE = 0,
            PARITY_ODD = 1,
            PARITY_EVEN = 2
        }

        public enum Stop_Bits
        {
            STOP_BITS_1 = 0,
            STOP_BITS_2 = 2
        }

        public enum Flow_Control
        {
            FLOW_NONE = 0,
            FLOW_RTS_CTS = 1,
            FLOW_XON_XOFF = 4
        }

        /// <summary>One attached FTDI device: combined vendor/product ID, USB location and serial.</summary>
        public class DeviceInfo
        {
            public uint ID;
            public uint LocId;
            public string SerialNumber;
            public string Description;
            /// <summary>The device node that carries the bytes (none for the simulated tag reader).</summary>
            internal string DevicePath;
        }
    }
}
