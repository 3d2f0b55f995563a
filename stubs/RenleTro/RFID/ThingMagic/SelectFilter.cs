// Stand-in for the outside library RenleTro (RenleTro.RFID.ThingMagic.SelectFilter): a Gen2
// select that singles out tags whose memory matches a bit mask (here: TID memory from bit
// BitPointer for BitLength bits).
using System;

namespace RenleTro.RFID.ThingMagic
{
    public class SelectFilter
    {
        public SelectContents Contents { get; private set; }
        public bool Invert { get; private set; }
        public bool Extended { get; private set; }
        public uint BitPointer { get; private set; }
        public int BitLength { get; private set; }
        public byte[] Mask { get; private set; }

        public SelectFilter(SelectContents Contents, bool Invert, bool Extended, uint BitPointer, int BitLength, byte[] Mask)
        {
            this.Contents = Contents;
            this.Invert = Invert;
            this.Extended = Extended;
            this.BitPointer = BitPointer;
            this.BitLength = BitLength;
            this.Mask = Mask == null ? new byte[0] : (byte[])Mask.Clone();
        }

        /// <summary>True when the words (memory bank contents, big-endian per word) match the mask.</summary>
        internal bool Matches(ushort[] words)
        {
            bool match = true;
            for (int i = 0; i < BitLength; i++)
            {
                int bit = (int)BitPointer + i;
                if (bit / 16 >= words.Length || i / 8 >= Mask.Length)
                {
                    match = false;
                    break;
                }
                int memBit = (words[bit / 16] >> (15 - bit % 16)) & 1;
                int maskBit = (Mask[i / 8] >> (7 - i % 8)) & 1;
                if (memBit != maskBit)
                {
                    match = false;
                    break;
                }
            }
            return Invert ? !match : match;
        }
    }
}
