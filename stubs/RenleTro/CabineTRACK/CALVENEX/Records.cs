// Stand-in for the outside library's host records (RenleTro.CabineTRACK.CALVENEX): plain data rows
// the host client fills from the host's replies (get/set properties, serialisable by Newtonsoft.Json),
// and the TID check the reader uses.
using System;

namespace RenleTro.CabineTRACK.CALVENEX
{
    /// <summary>An item master row.</summary>
    public class RFIDItemBaseRecord
    {
        public string ItemBase { get; set; }
        public string Description { get; set; }
        public string Department { get; set; }
        public string ProductGroup { get; set; }
        public string SubType1 { get; set; }
    }

    /// <summary>A finish cross-reference: the component item and the painted (parent) item.</summary>
    public class PaintedItemRecord
    {
        public string ComponentItemBase { get; set; }
        public string ParentItemBase { get; set; }
    }

    /// <summary>A row of a master code table.</summary>
    public class MasterItemRecord
    {
        public string Code { get; set; }
        public string CodeData { get; set; }

        /// <summary>"Code - CodeData" (just the code when there is no data).</summary>
        public string DisplayString()
        {
            return string.IsNullOrEmpty(CodeData) ? Code : Code + " - " + CodeData;
        }

        public override string ToString() { return DisplayString(); }
    }

    /// <summary>A badged user.</summary>
    public class CALVENEXUser
    {
        public string BadgeNumber { get; set; }
        public string EmployeeName { get; set; }
    }

    /// <summary>The host's reply to a station log-on.</summary>
    public class StationLogOnReply
    {
        public string StationName { get; set; }
        public int PlantCode { get; set; }
        public int StationId { get; set; }
    }

    /// <summary>Which resource an item base lookup failed on.</summary>
    public enum KeyResource
    {
        None = 0,
        Host = 1,
        ItemBase = 2,
    }

    public static class Functions
    {
        /// <summary>
        /// True for a serialised Gen2 TID: at least 6 words, allocation class E2h in the top byte,
        /// and a serial (words 2 onward) that is not all zero.
        /// </summary>
        public static bool VerifySerializedTID(ushort[] tid)
        {
            if (tid == null || tid.Length < 6 || (tid[0] >> 8) != 0xE2)
                return false;
            for (int i = 2; i < tid.Length; i++)
                if (tid[i] != 0) return true;
            return false;
        }
    }
}
