// Stand-in for the outside library RenleTro (RenleTro.RFID.ThingMagic.C1G2.RFIDTag): one tag as
// the reader reports it: its EPC (decoded through EPCEncodingFactory, so a CALVENEX tag when the
// EPC is one), the memory data read with it (TID words) and its RSSI.
using System;
using RenleTro.RFID.EPCglobal.TDS;
using RenleTro.Utility;

namespace RenleTro.RFID.ThingMagic.C1G2
{
    public class RFIDTag
    {
        private readonly ushort[] _FullEPC;
        private readonly ushort[] _TagData;

        /// <param name="FullEPC">PC word followed by the EPC words.</param>
        /// <param name="TagData">Memory words read with the tag (TID), or null.</param>
        public RFIDTag(ushort[] FullEPC, ushort[] TagData, sbyte RSSI)
        {
            _FullEPC = (ushort[])FullEPC.Clone();
            _TagData = TagData == null ? new ushort[0] : (ushort[])TagData.Clone();
            this.RSSI = RSSI;
            EPCData = EPCEncodingFactory.Create(new EPCMemory(_FullEPC));
        }

        public EPCEncoding EPCData { get; private set; }

        /// <summary>PC and EPC words as hex text.</summary>
        public string FullEPCHexString
        {
            get { return _FullEPC.AsString("", ""); }
        }

        public sbyte RSSI { get; private set; }

        public ushort[] TagData
        {
            get { return (ushort[])_TagData.Clone(); }
        }

        /// <summary>TagData as bytes, high byte of each word first.</summary>
        public byte[] TagDataBytes
        {
            get
            {
                byte[] b = new byte[_TagData.Length * 2];
                for (int i = 0; i < _TagData.Length; i++)
                {
                    b[2 * i] = (byte)(_TagData[i] >> 8);
                    b[2 * i + 1] = (byte)_TagData[i];
                }
                return b;
            }
        }

        public string TagDataHexString
        {
            get { return _TagData.AsString("", ""); }
        }

        /// <summary>Length of TagData in bits.</summary>
        public ushort TagDataLength
        {
            get { return (ushort)(_TagData.Length * 16); }
        }

        public override string ToString()
        {
            return FullEPCHexString;
        }
    }
}
