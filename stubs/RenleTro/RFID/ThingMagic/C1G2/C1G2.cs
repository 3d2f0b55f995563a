// Stand-in for the outside library RenleTro (RenleTro.RFID.ThingMagic.C1G2): Gen2 (Class 1
// Generation 2) memory banks, inventory session/target and tag-access result values.
using System;

namespace RenleTro.RFID.ThingMagic.C1G2
{
    public enum MemoryBank : byte
    {
        RESERVED = 0,
        EPC = 1,
        TID = 2
    }

    public enum Session : byte
    {
        S0 = 0,
        S1 = 1,
        S2 = 2,
        S3 = 3
    }

    public enum Target : byte
    {
        A = 0,
        B = 1
    }

    public enum AccessStatus : byte
    {
        Success = 0,
        Failed = 1
    }

    public enum ErrorCodes : byte
    {
        None = 0,
        MemoryOverrun = 3,
        MemoryLocked = 4
    }

    public enum WriteResult : byte
    {
        Success = 0,
        Failed = 1
    }
}
