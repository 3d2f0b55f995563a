// Stand-in for the outside library's CALVENEX tag encodings (RenleTro.CabineTRACK.CALVENEX).
// What it really does: builds the EPC words of the station's tags from their fields and reads the
// fields back from EPC words; the factories register the decoders with EPCEncodingFactory.
//
// The bit layout is this stand-in's own (not any published one). Bits are big-endian: bit 0 is the
// top bit of the first EPC word. The PC word holds the EPC length in words in its top 5 bits.
// Text fields are base-N numbers over an alphabet, first character most significant, padded on
// the right with spaces (which decoding trims off):
//   TEXT39 = " 0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-."   ALNUM37 = the first 37 of TEXT39
// Dates are days since 2000-01-01 (14 bits: up to 2044-11-09).
//
// CALVENEX 128 (8 words, PC 0x4000)        CALVENEX 96 (6 words, PC 0x3000)
//   bits  field                              bits  field
//   8     header 0xC8                        8     header 0xC9
//   3     filter value (FilterValues)        3     filter value
//   4     process code (ProcessCodes)        4     process code
//   4     process code check = 15 - code     4     process code check = 15 - code
//   53    item number, 10 chars TEXT39       21    item number, 4 chars ALNUM37
//   8     manufacturer code                  8     manufacturer code
//   8     plant code                         8     plant code
//   8     station id                         8     station id
//   14    shift date                         14    shift date
//   2     shift number (0..3)                2     shift number
//   16    serial number                      16    serial number
// UniqueId = mfr<<48 | plant<<40 | station<<32 | date<<18 | shift<<16 | serial.
//
// Placard (6 words): 8 header 0xCA, 86 placard number (16 chars TEXT39 as two 8-char halves of 43
//   bits: 39^8 needs 43), 2 zero. ColorCode = the leading letters of the placard number.
// Employee (6 words): 8 header 0xCB, 86 badge id (16 chars TEXT39, two halves of 43 bits), 2 zero.
// Bay tag (6 words): 8 header 0xCC, 16 building id (3 chars TEXT39), 14 bay number, 7 repair number,
//   4 wagon size, 1 long-form flag (bay code written BBB+7 digits rather than BBB+2), 16 section id,
//   30 zero.
//
// Tag URIs: "urn:epc:id:<scheme>:" followed by the fields separated by dots; schemes cvx128, cvx96,
// cvxplc, cvxemp, cvxbay.
using System;
using System.Text;
using RenleTro.RFID.EPCglobal.TDS;

namespace RenleTro.CabineTRACK.CALVENEX
{
    /// <summary>Process (finish) code of an item. Both naming sets are distinct codes.</summary>
    public enum ProcessCodes : byte
    {
        None = 0,
        Artistic = 1,
        Decorated = 2,
        GlossGlaze = 3,
        VelvetGlaze = 4,
        PaintedPart = 5,
        E_DIAMOND = 6,
        S_STAINED = 7,
        F_FINISHED = 8,
        Y_GLAZED = 9,
    }

    /// <summary>Filter value of a tag (3 bits).</summary>
    public enum FilterValues : byte
    {
        AllOthers = 0,
        Component = 1,
        Product = 2,
        Pallet = 3,
        Reserved4 = 4,
        Reserved5 = 5,
        Reserved6 = 6,
        Reserved7 = 7,
    }

    /// <summary>A serialised CALVENEX item tag (96 or 128 bits).</summary>
    public interface IAWCTag
    {
        string ItemNumber { get; set; }
        ProcessCodes ProcCode { get; set; }
        ProcessCodes ProcCodeCheck { get; }
        byte MfrCode { get; set; }
        byte PlantCode { get; set; }
        byte StationId { get; set; }
        DateTime ShiftDate { get; set; }
        byte Shift { get; set; }
        ushort SerialNumber { get; set; }
        ulong UniqueId { get; }
        string UriTagPrefix { get; }
        string GetTagUriString();
        string GetHexStringFull();
        string GetEncodingString();
    }

    /// <summary>Text and date codecs of the layouts above.</summary>
    internal static class TagText
    {
        public const string TEXT39 = " 0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-.";
        public const string ALNUM37 = " 0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        public static readonly DateTime Epoch = new DateTime(2000, 1, 1);

        public static ulong Encode(string text, int chars, string alphabet, string field)
        {
            string s = (text ?? "").TrimEnd();
            if (s.Length > chars)
                throw new EPCFieldInvalidException(field + " '" + s + "' is longer than " + chars + " characters");
            ulong v = 0;
            for (int i = 0; i < chars; i++)
            {
                int d = i < s.Length ? alphabet.IndexOf(s[i]) : 0;
                if (d < 0)
                    throw new EPCFieldInvalidException(field + " '" + s + "' has a character that cannot be encoded: '" + s[i] + "'");
                v = v * (ulong)alphabet.Length + (ulong)d;
            }
            return v;
        }

        public static string Decode(ulong v, int chars, string alphabet)
        {
            char[] c = new char[chars];
            for (int i = chars - 1; i >= 0; i--)
            {
                c[i] = alphabet[(int)(v % (ulong)alphabet.Length)];
                v /= (ulong)alphabet.Length;
            }
            return new string(c).TrimEnd();
        }

        /// <summary>Up to 16 chars of TEXT39 as two 8-char halves.</summary>
        public static void Write16(EPCBitBuffer b, string text, string field)
        {
            string s = (text ?? "").TrimEnd();
            if (s.Length > 16)
                throw new EPCFieldInvalidException(field + " '" + s + "' is longer than 16 characters");
            s = s.PadRight(16);
            b.Write(Encode(s.Substring(0, 8), 8, TEXT39, field), 43);
            b.Write(Encode(s.Substring(8), 8, TEXT39, field), 43);
        }

        public static string Read16(EPCBitBuffer b)
        {
            string first = Decode(b.Read(43), 8, TEXT39).PadRight(8);
            return (first + Decode(b.Read(43), 8, TEXT39)).TrimEnd();
        }

        public static ulong DateToDays(DateTime d)
        {
            double days = Math.Floor((d.Date - Epoch).TotalDays);
            if (days < 0 || days >= (1 << 14))
                throw new EPCFieldInvalidException("Shift date " + d.ToShortDateString() + " is outside the encodable range");
            return (ulong)days;
        }

        public static bool IsHeader(ushort pc, ushort[] epc, int words, byte header)
        {
            return epc != null && epc.Length == words && (pc >> 11) == words && (epc[0] >> 8) == header;
        }
    }

    /// <summary>Fields and codec shared by the 96- and 128-bit CALVENEX item tags.</summary>
    public abstract class CALVENEXItemTag : EPCEncoding, IAWCTag
    {
        protected FilterValues mFilter;
        protected ProcessCodes mProcCode;
        protected byte mProcCheck;
        protected string mItemNumber = "";
        protected byte mMfrCode, mPlantCode, mStationId, mShift;
        protected DateTime mShiftDate = TagText.Epoch;
        protected ushort mSerialNumber;

        protected abstract byte Header { get; }
        protected abstract int Words { get; }
        protected abstract int ItemChars { get; }
        protected abstract int ItemBits { get; }
        protected abstract string ItemAlphabet { get; }
        protected abstract string Scheme { get; }

        protected void Init(FilterValues filter, ProcessCodes procCode, string itemNumber, byte mfrCode, byte plantCode,
            byte stationId, DateTime shiftDate, byte shift, ushort serialNumber)
        {
            mFilter = filter;
            mProcCode = procCode;
            mProcCheck = (byte)(15 - (byte)procCode);
            mItemNumber = (itemNumber ?? "").TrimEnd();
            mMfrCode = mfrCode; mPlantCode = plantCode; mStationId = stationId;
            mShiftDate = shiftDate.Date; mShift = shift; mSerialNumber = serialNumber;
            Encode();
        }

        protected void CopyFrom(CALVENEXItemTag src)
        {
            mFilter = src.mFilter; mProcCode = src.mProcCode; mProcCheck = src.mProcCheck;
            mItemNumber = src.mItemNumber; mMfrCode = src.mMfrCode; mPlantCode = src.mPlantCode;
            mStationId = src.mStationId; mShiftDate = src.mShiftDate; mShift = src.mShift;
            mSerialNumber = src.mSerialNumber;
            mPC = src.mPC; mEPC = src.GetEPCData();
        }

        /// <summary>Builds the EPC words from the fields; throws EPCFieldInvalidException if a field does not fit.</summary>
        protected void Encode()
        {
            EPCBitBuffer b = new EPCBitBuffer(Words);
            b.Write(Header, 8);
            b.Write((ulong)mFilter, 3);
            b.Write((ulong)mProcCode, 4);
            b.Write(mProcCheck, 4);
            b.Write(TagText.Encode(mItemNumber, ItemChars, ItemAlphabet, "Item number"), ItemBits);
            b.Write(mMfrCode, 8);
            b.Write(mPlantCode, 8);
            b.Write(mStationId, 8);
            b.Write(TagText.DateToDays(mShiftDate), 14);
            b.Write(mShift, 2);
            b.Write(mSerialNumber, 16);
            mEPC = b.Words;
            mPC = (ushort)((mPC & 0x07FF) | MakePC(Words));
        }

        /// <summary>Reads the fields from EPC words already checked to be this scheme.</summary>
        protected void DecodeFrom(ushort pc, ushort[] epc)
        {
            EPCBitBuffer b = new EPCBitBuffer(epc);
            b.Read(8);
            mFilter = (FilterValues)b.Read(3);
            mProcCode = (ProcessCodes)b.Read(4);
            mProcCheck = (byte)b.Read(4);
            mItemNumber = TagText.Decode(b.Read(ItemBits), ItemChars, ItemAlphabet);
            mMfrCode = (byte)b.Read(8);
            mPlantCode = (byte)b.Read(8);
            mStationId = (byte)b.Read(8);
            mShiftDate = TagText.Epoch.AddDays(b.Read(14));
            mShift = (byte)b.Read(2);
            mSerialNumber = (ushort)b.Read(16);
            mPC = pc;
            mEPC = (ushort[])epc.Clone();
        }

        /// <summary>Sets one field and re-encodes; on failure the field keeps its old value.</summary>
        private void Change(Action set, Action undo)
        {
            set();
            try { Encode(); }
            catch { undo(); throw; }
        }

        public string ItemNumber
        {
            get { return mItemNumber; }
            set { var old = mItemNumber; Change(() => mItemNumber = (value ?? "").TrimEnd(), () => mItemNumber = old); }
        }

        /// <summary>Setting the code also sets its check field.</summary>
        public ProcessCodes ProcCode
        {
            get { return mProcCode; }
            set
            {
                var old = mProcCode; var oldCheck = mProcCheck;
                Change(() => { mProcCode = value; mProcCheck = (byte)(15 - (byte)value); }, () => { mProcCode = old; mProcCheck = oldCheck; });
            }
        }

        /// <summary>The process code as the check field stores it; differs from ProcCode on a damaged tag.</summary>
        public ProcessCodes ProcCodeCheck { get { return (ProcessCodes)(byte)(15 - mProcCheck); } }

        public byte MfrCode
        {
            get { return mMfrCode; }
            set { var old = mMfrCode; Change(() => mMfrCode = value, () => mMfrCode = old); }
        }

        public byte PlantCode
        {
            get { return mPlantCode; }
            set { var old = mPlantCode; Change(() => mPlantCode = value, () => mPlantCode = old); }
        }

        public byte StationId
        {
            get { return mStationId; }
            set { var old = mStationId; Change(() => mStationId = value, () => mStationId = old); }
        }

        public DateTime ShiftDate
        {
            get { return mShiftDate; }
            set { var old = mShiftDate; Change(() => mShiftDate = value.Date, () => mShiftDate = old); }
        }

        public byte Shift
        {
            get { return mShift; }
            set { var old = mShift; Change(() => mShift = value, () => mShift = old); }
        }

        public ushort SerialNumber
        {
            get { return mSerialNumber; }
            set { var old = mSerialNumber; Change(() => mSerialNumber = value, () => mSerialNumber = old); }
        }

        public ulong UniqueId
        {
            get
            {
                return ((ulong)mMfrCode << 48) | ((ulong)mPlantCode << 40) | ((ulong)mStationId << 32)
                    | (TagText.DateToDays(mShiftDate) << 18) | ((ulong)(mShift & 3) << 16) | mSerialNumber;
            }
        }

        public override string UriTagPrefix { get { return "urn:epc:id:" + Scheme + ":"; } }

        public override string GetTagUriString()
        {
            return UriTagPrefix + string.Join(".", (byte)mFilter, (byte)mProcCode, mItemNumber, mMfrCode, mPlantCode,
                mStationId, mShiftDate.ToString("yyyyMMdd"), mShift, mSerialNumber);
        }

        public override string GetEncodingString() { return Scheme; }
    }

    /// <summary>128-bit CALVENEX item tag (layout at the top of the file).</summary>
    public class CALVENEX128 : CALVENEXItemTag
    {
        public const byte HEADER = 0xC8;
        protected override byte Header { get { return HEADER; } }
        protected override int Words { get { return 8; } }
        protected override int ItemChars { get { return 10; } }
        protected override int ItemBits { get { return 53; } }
        protected override string ItemAlphabet { get { return TagText.TEXT39; } }
        protected override string Scheme { get { return "cvx128"; } }

        public CALVENEX128(FilterValues filter, ProcessCodes procCode, string itemNumber, byte mfrCode, byte plantCode,
            byte stationId, DateTime shiftDate, byte shift, ushort serialNumber)
        {
            Init(filter, procCode, itemNumber, mfrCode, plantCode, stationId, shiftDate, shift, serialNumber);
        }

        public CALVENEX128(CALVENEX128 src) { CopyFrom(src); }

        private CALVENEX128() { }

        /// <summary>Plant codes 1..254 (0 = unset, 255 = reserved).</summary>
        public static bool IsValidPlantCode(byte plantCode) { return plantCode >= 1 && plantCode <= 254; }

        /// <summary>Station ids 1..254 (0 = unset, 255 = reserved).</summary>
        public static bool IsValidStationId(byte stationId) { return stationId >= 1 && stationId <= 254; }

        internal static EPCEncoding Decode(ushort pc, ushort[] epc)
        {
            if (!TagText.IsHeader(pc, epc, 8, HEADER)) return null;
            CALVENEX128 t = new CALVENEX128();
            t.DecodeFrom(pc, epc);
            return t;
        }
    }

    /// <summary>96-bit CALVENEX item tag (layout at the top of the file).</summary>
    public class CALVENEX96 : CALVENEXItemTag
    {
        public const byte HEADER = 0xC9;
        protected override byte Header { get { return HEADER; } }
        protected override int Words { get { return 6; } }
        protected override int ItemChars { get { return 4; } }
        protected override int ItemBits { get { return 21; } }
        protected override string ItemAlphabet { get { return TagText.ALNUM37; } }
        protected override string Scheme { get { return "cvx96"; } }

        public CALVENEX96(FilterValues filter, ProcessCodes procCode, string itemNumber, byte mfrCode, byte plantCode,
            byte stationId, DateTime shiftDate, byte shift, ushort serialNumber)
        {
            Init(filter, procCode, itemNumber, mfrCode, plantCode, stationId, shiftDate, shift, serialNumber);
        }

        public CALVENEX96(CALVENEX96 src) { CopyFrom(src); }

        private CALVENEX96() { }

        internal static EPCEncoding Decode(ushort pc, ushort[] epc)
        {
            if (!TagText.IsHeader(pc, epc, 6, HEADER)) return null;
            CALVENEX96 t = new CALVENEX96();
            t.DecodeFrom(pc, epc);
            return t;
        }
    }

    /// <summary>Program placard tag: a placard number (layout at the top of the file).</summary>
    public class CALVENEXPlacard : EPCEncoding
    {
        public const byte HEADER = 0xCA;
        private string mPlacardNumber;

        public CALVENEXPlacard(string placardNumber)
        {
            string s = (placardNumber ?? "").Trim();
            if (s.Length == 0) throw new EPCFieldInvalidException("Placard number is empty");
            EPCBitBuffer b = new EPCBitBuffer(6);
            b.Write(HEADER, 8);
            TagText.Write16(b, s, "Placard number");
            mPlacardNumber = s;
            mEPC = b.Words;
            mPC = MakePC(6);
        }

        private CALVENEXPlacard() { }

        /// <summary>The colour part of the placard number: its leading letters.</summary>
        public string ColorCode
        {
            get
            {
                int n = 0;
                while (n < mPlacardNumber.Length && char.IsLetter(mPlacardNumber[n])) n++;
                return mPlacardNumber.Substring(0, n);
            }
        }

        public override string UriTagPrefix { get { return "urn:epc:id:cvxplc:"; } }
        public override string GetTagUriString() { return UriTagPrefix + mPlacardNumber; }
        public override string GetEncodingString() { return "cvxplc"; }

        internal static EPCEncoding Decode(ushort pc, ushort[] epc)
        {
            if (!TagText.IsHeader(pc, epc, 6, HEADER)) return null;
            EPCBitBuffer b = new EPCBitBuffer(epc);
            b.Read(8);
            return new CALVENEXPlacard { mPlacardNumber = TagText.Read16(b), mPC = pc, mEPC = (ushort[])epc.Clone() };
        }
    }

    /// <summary>Employee badge tag: a badge id (layout at the top of the file).</summary>
    public class CALVENEXEmployee : EPCEncoding
    {
        public const byte HEADER = 0xCB;
        private string mBadgeId;

        public CALVENEXEmployee(string badgeNumber)
        {
            string s = (badgeNumber ?? "").Trim();
            if (s.Length == 0) throw new EPCFieldInvalidException("Badge number is empty");
            EPCBitBuffer b = new EPCBitBuffer(6);
            b.Write(HEADER, 8);
            TagText.Write16(b, s, "Badge number");
            mBadgeId = s;
            mEPC = b.Words;
            mPC = MakePC(6);
        }

        private CALVENEXEmployee() { }

        public string BadgeId { get { return mBadgeId; } }

        public override string UriTagPrefix { get { return "urn:epc:id:cvxemp:"; } }
        public override string GetTagUriString() { return UriTagPrefix + mBadgeId; }
        public override string GetEncodingString() { return "cvxemp"; }

        internal static EPCEncoding Decode(ushort pc, ushort[] epc)
        {
            if (!TagText.IsHeader(pc, epc, 6, HEADER)) return null;
            EPCBitBuffer b = new EPCBitBuffer(epc);
            b.Read(8);
            return new CALVENEXEmployee { mBadgeId = TagText.Read16(b), mPC = pc, mEPC = (ushort[])epc.Clone() };
        }
    }

    /// <summary>Bay tag: building, bay, repair number, wagon size and section (layout at the top of the file).</summary>
    public class AWCBayTag : EPCEncoding
    {
        public const byte HEADER = 0xCC;
        private string mBuildingId;
        private ushort mBay;
        private byte mRepairNum, mWagonSize;
        private bool mLongForm;
        private ushort mSectionId;

        /// <summary>
        /// The parts of a bay code (BBB + 4-digit bay + 2-digit repair + 1-digit wagon size, or the
        /// short BBB + 2-digit bay) and a section id. fullBayCode must be the code the parts make.
        /// </summary>
        public AWCBayTag(ushort bay, byte repairNum, byte wagonSize, string buildingId, string fullBayCode, int sectionId)
        {
            mBuildingId = (buildingId ?? "").Trim();
            mBay = bay; mRepairNum = repairNum; mWagonSize = wagonSize;
            mLongForm = (fullBayCode ?? "").Trim().Length > 5;
            if (sectionId < 0 || sectionId > ushort.MaxValue)
                throw new EPCFieldInvalidException("Section id " + sectionId + " is out of range");
            mSectionId = (ushort)sectionId;
            if (mBuildingId.Length != 3 || bay > 9999 || repairNum > 99 || wagonSize > 9 || (!mLongForm && (bay > 99 || repairNum != 0 || wagonSize != 0)))
                throw new EPCFieldInvalidException("Bay parts cannot be encoded");
            if (!string.Equals(FullBayCode, (fullBayCode ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                throw new EPCFieldInvalidException("Bay code '" + fullBayCode + "' does not match its parts (" + FullBayCode + ")");
            EPCBitBuffer b = new EPCBitBuffer(6);
            b.Write(HEADER, 8);
            b.Write(TagText.Encode(mBuildingId, 3, TagText.TEXT39, "Building id"), 16);
            b.Write(mBay, 14);
            b.Write(mRepairNum, 7);
            b.Write(mWagonSize, 4);
            b.Write(mLongForm ? 1UL : 0UL, 1);
            b.Write(mSectionId, 16);
            mEPC = b.Words;
            mPC = MakePC(6);
        }

        private AWCBayTag() { }

        public int SectionId { get { return mSectionId; } }

        private string FullBayCode
        {
            get
            {
                return mLongForm ? mBuildingId + mBay.ToString("D4") + mRepairNum.ToString("D2") + mWagonSize.ToString("D1")
                                 : mBuildingId + mBay.ToString("D2");
            }
        }

        public override string UriTagPrefix { get { return "urn:epc:id:cvxbay:"; } }
        public override string GetTagUriString() { return UriTagPrefix + FullBayCode + "." + mSectionId; }
        public override string GetEncodingString() { return "cvxbay"; }

        internal static EPCEncoding Decode(ushort pc, ushort[] epc)
        {
            if (!TagText.IsHeader(pc, epc, 6, HEADER)) return null;
            EPCBitBuffer b = new EPCBitBuffer(epc);
            b.Read(8);
            AWCBayTag t = new AWCBayTag();
            t.mBuildingId = TagText.Decode(b.Read(16), 3, TagText.TEXT39);
            t.mBay = (ushort)b.Read(14);
            t.mRepairNum = (byte)b.Read(7);
            t.mWagonSize = (byte)b.Read(4);
            t.mLongForm = b.Read(1) == 1;
            t.mSectionId = (ushort)b.Read(16);
            t.mPC = pc;
            t.mEPC = (ushort[])epc.Clone();
            return t;
        }
    }

    /// <summary>Registers the CALVENEX 128 decoder with EPCEncodingFactory.</summary>
    public static class CALVENEX128Factory
    {
        public static void Register() { EPCEncodingFactory.Register("cvx128", CALVENEX128.Decode); }
    }

    /// <summary>Registers the CALVENEX 96 decoder with EPCEncodingFactory.</summary>
    public static class CALVENEX96Factory
    {
        public static void Register() { EPCEncodingFactory.Register("cvx96", CALVENEX96.Decode); }
    }

    /// <summary>Registers the placard decoder with EPCEncodingFactory.</summary>
    public static class CALVENEXPlacardFactory
    {
        public static void Register() { EPCEncodingFactory.Register("cvxplc", CALVENEXPlacard.Decode); }
    }

    /// <summary>Registers the employee badge decoder with EPCEncodingFactory.</summary>
    public static class CALVENEXEmployeeFactory
    {
        public static void Register() { EPCEncodingFactory.Register("cvxemp", CALVENEXEmployee.Decode); }
    }

    /// <summary>Registers the bay tag decoder with EPCEncodingFactory.</summary>
    public static class AWCBayTagFactory
    {
        public static void Register() { EPCEncodingFactory.Register("cvxbay", AWCBayTag.Decode); }
    }
}
