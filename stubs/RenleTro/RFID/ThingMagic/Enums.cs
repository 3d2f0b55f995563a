// Stand-in for the outside library RenleTro (RenleTro.RFID.ThingMagic): the reader protocol's
// option and status values used by the program, for the simulated reader behind MercuryComm.
using System;

namespace RenleTro.RFID.ThingMagic
{
    public enum Antennas : byte
    {
        ANTENNA_1 = 1,
        ANTENNA_2 = 2
    }

    public enum RegionCodes : byte
    {
        NA = 1,
        EU = 2
    }

    public enum ReaderConfigCode : byte
    {
        READ_MULTI_OP_INFO = 0x0B,
        READ_TAG_RES_LENGTH = 0x0C
    }

    public enum ReadMultiOption : byte
    {
        METADATA = 1
    }

    public enum ResLengthConfig : byte
    {
        METADATA = 1
    }

    public enum ProtocolValue : byte
    {
        GEN2_SELECT_HOLD = 0x00,
        GEN2_QUERY_FLAGS = 0x01,
        GEN2_STARTQ = 0x12,
        GEN2_MAXQ = 0x13
    }

    public enum Gen2IncQueryFlags : byte
    {
        None = 0
    }

    public enum SetQMode : byte
    {
        EnableDynamicQ = 0
    }

    [Flags]
    public enum MetaDataFlags : ushort
    {
        NONE = 0x0000,
        RSSI = 0x0002,
        READDATA = 0x0080
    }

    public enum ReaderStatusCodes : ushort
    {
        NONE = 0x0000,
        NOT_CONNECTED = 0x0001,
        INVALID_PARAMETER = 0x0105,
        NO_TAGS_FOUND = 0x0400,
        WRITE_FAILED = 0x0406,
        KILL_FAILED = 0x0408
    }

    public enum AntennaSelection : byte
    {
        NO_SELECT = 0
    }

    public enum SelectContents : byte
    {
        SGTIN96_FROM_TIDMEMORY = 2
    }
}
