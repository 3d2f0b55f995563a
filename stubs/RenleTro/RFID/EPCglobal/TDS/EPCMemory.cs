// Stand-in for the outside library's EPC memory/encoding classes (RenleTro.RFID.EPCglobal.TDS).
// What it really does: holds a Gen2 EPC bank (the PC word and the EPC words), prints it as hex,
// compares it, and turns it into the most specific registered encoding (EPCEncodingFactory).
// The tag layouts themselves live in CalvenexTags.cs (bit layout documented there).
using System;
using System.Collections.Generic;
using System.Text;

namespace RenleTro.RFID.EPCglobal.TDS
{
    /// <summary>A value that cannot be encoded into a tag field.</summary>
    public class EPCFieldInvalidException : Exception
    {
        public EPCFieldInvalidException(string message) : base(message) { }
    }

    /// <summary>
    /// Raw EPC bank contents: the protocol control (PC) word and the EPC words. The PC word holds
    /// the EPC length in words in its top 5 bits (Gen2); the other PC bits are kept as read.
    /// </summary>
    public class EPCMemory
    {
        protected ushort mPC;
        protected ushort[] mEPC = new ushort[0];

        protected EPCMemory() { }

        /// <summary>PC word and EPC words.</summary>
        public EPCMemory(ushort pc, ushort[] epcWords)
        {
            mEPC = epcWords == null ? new ushort[0] : (ushort[])epcWords.Clone();
            mPC = pc;
        }

        /// <summary>PC word followed by the EPC words (as GetFullData returns them).</summary>
        public EPCMemory(ushort[] fullData)
        {
            if (fullData == null || fullData.Length == 0)
                throw new ArgumentException("EPC memory needs at least the PC word");
            mPC = fullData[0];
            mEPC = new ushort[fullData.Length - 1];
            Array.Copy(fullData, 1, mEPC, 0, mEPC.Length);
        }

        /// <summary>Hex text of the PC word followed by the EPC words (as GetHexStringFull gives).</summary>
        public EPCMemory(string hexFull) : this(HexToWords(hexFull)) { }

        public EPCMemory(EPCMemory src) : this(src.mPC, src.mEPC) { }

        /// <summary>A PC word for an EPC of the given number of words.</summary>
        public static ushort MakePC(int epcWords)
        {
            return (ushort)((epcWords & 0x1F) << 11);
        }

        public ushort ProtocolControl { get { return mPC; } }

        public int NumBits { get { return mEPC.Length * 16; } }

        public ushort[] GetEPCData() { return (ushort[])mEPC.Clone(); }

        public ushort[] GetFullData()
        {
            ushort[] full = new ushort[mEPC.Length + 1];
            full[0] = mPC;
            Array.Copy(mEPC, 0, full, 1, mEPC.Length);
            return full;
        }

        public string GetHexString() { return WordsToHex(mEPC); }

        public string GetHexStringFull() { return WordsToHex(GetFullData()); }

        /// <summary>0 when both hold the same PC and EPC words; otherwise the sign of the first difference.</summary>
        public static int Compare(EPCMemory a, EPCMemory b)
        {
            if (ReferenceEquals(a, b)) return 0;
            if (a == null) return -1;
            if (b == null) return 1;
            ushort[] x = a.GetFullData(), y = b.GetFullData();
            for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
                if (x[i] != y[i]) return x[i].CompareTo(y[i]);
            return x.Length.CompareTo(y.Length);
        }

        public override bool Equals(object obj)
        {
            EPCMemory other = obj as EPCMemory;
            return other != null && Compare(this, other) == 0;
        }

        public override int GetHashCode()
        {
            int h = mPC;
            foreach (ushort w in mEPC) h = h * 31 + w;
            return h;
        }

        public override string ToString() { return GetHexStringFull(); }

        public static string WordsToHex(ushort[] words)
        {
            StringBuilder sb = new StringBuilder(words.Length * 4);
            foreach (ushort w in words) sb.Append(w.ToString("X4"));
            return sb.ToString();
        }

        public static ushort[] HexToWords(string hex)
        {
            if (hex == null) throw new ArgumentNullException("hex");
            hex = hex.Replace(" ", "").Replace("-", "");
            if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) hex = hex.Substring(2);
            if (hex.Length == 0 || hex.Length % 4 != 0)
                throw new FormatException("EPC hex text must be whole 16-bit words: " + hex);
            ushort[] words = new ushort[hex.Length / 4];
            for (int i = 0; i < words.Length; i++)
                words[i] = Convert.ToUInt16(hex.Substring(i * 4, 4), 16);
            return words;
        }
    }

    /// <summary>
    /// An EPC read as an encoding. This base class is the raw form (no known scheme); registered
    /// schemes derive from it and are made by EPCEncodingFactory.
    /// </summary>
    public class EPCEncoding : EPCMemory
    {
        protected EPCEncoding() { }

        public EPCEncoding(EPCMemory src) : base(src) { }

        /// <summary>Scheme prefix of GetTagUriString.</summary>
        public virtual string UriTagPrefix { get { return "urn:epc:raw:"; } }

        /// <summary>Tag URI: the prefix, then the scheme's fields separated by dots.</summary>
        public virtual string GetTagUriString()
        {
            return UriTagPrefix + NumBits + ".x" + GetHexString();
        }

        /// <summary>Short name of the scheme and its size, e.g. "cvx128".</summary>
        public virtual string GetEncodingString()
        {
            return "raw" + NumBits;
        }

        public override string ToString() { return GetTagUriString(); }

        public override bool Equals(object obj) { return base.Equals(obj); }

        public override int GetHashCode() { return base.GetHashCode(); }
    }

    /// <summary>
    /// Turns EPC memory into the most specific registered encoding. Each scheme's factory
    /// registers a decoder that returns null for memory that is not its scheme. Every result is a
    /// new object (a copy), never the argument itself.
    /// </summary>
    public static class EPCEncodingFactory
    {
        public delegate EPCEncoding Decoder(ushort pc, ushort[] epcWords);

        private static readonly List<KeyValuePair<string, Decoder>> sDecoders = new List<KeyValuePair<string, Decoder>>();

        /// <summary>Registers (or replaces) the decoder of a scheme.</summary>
        public static void Register(string scheme, Decoder decoder)
        {
            lock (sDecoders)
            {
                sDecoders.RemoveAll(kv => kv.Key == scheme);
                sDecoders.Add(new KeyValuePair<string, Decoder>(scheme, decoder));
            }
        }

        public static EPCEncoding Create(EPCMemory src)
        {
            if (src == null) return null;
            ushort pc = src.ProtocolControl;
            ushort[] epc = src.GetEPCData();
            KeyValuePair<string, Decoder>[] decoders;
            lock (sDecoders) decoders = sDecoders.ToArray();
            foreach (var kv in decoders)
            {
                EPCEncoding enc = kv.Value(pc, epc);
                if (enc != null) return enc;
            }
            return new EPCEncoding(src);
        }

        public static EPCEncoding Create(ushort[] fullData) { return Create(new EPCMemory(fullData)); }

        /// <summary>
        /// Hex text of PC+EPC words (as GetHexStringFull gives), or of the EPC words alone; the
        /// first word is taken as the PC when its length bits match the words that follow.
        /// </summary>
        public static EPCEncoding Create(string hex)
        {
            ushort[] words = EPCMemory.HexToWords(hex);
            if (words.Length > 1 && (words[0] >> 11) == words.Length - 1)
                return Create(new EPCMemory(words));
            return Create(new EPCMemory(EPCMemory.MakePC(words.Length), words));
        }
    }

    /// <summary>Big-endian bit packing over EPC words (bit 0 is the top bit of word 0).</summary>
    internal sealed class EPCBitBuffer
    {
        private readonly ushort[] mWords;
        private int mPos;

        public EPCBitBuffer(int numWords) { mWords = new ushort[numWords]; }

        public EPCBitBuffer(ushort[] words) { mWords = (ushort[])words.Clone(); }

        public ushort[] Words { get { return (ushort[])mWords.Clone(); } }

        public void Write(ulong value, int bits)
        {
            if (bits < 64 && (value >> bits) != 0)
                throw new EPCFieldInvalidException("Value " + value + " does not fit in " + bits + " bits");
            for (int i = bits - 1; i >= 0; i--, mPos++)
            {
                if (((value >> i) & 1) != 0)
                    mWords[mPos / 16] |= (ushort)(0x8000 >> (mPos % 16));
            }
        }

        public ulong Read(int bits)
        {
            ulong v = 0;
            for (int i = 0; i < bits; i++, mPos++)
                v = (v << 1) | (ulong)(uint)((mWords[mPos / 16] >> (15 - mPos % 16)) & 1);
            return v;
        }
    }
}
