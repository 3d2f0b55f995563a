/*
 * Accumulates RSSI readings for one tag as a count, running sum, minimum and maximum, and formats
 * them with the transmit power for display.
 */
namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// Class to store RSSI data for a single RF tag ID.
    /// </summary>
    public class SingleTagRSSIData
    {
        private double mTxPower;
        /// <summary>
        /// Held as a long so the sum of many sbyte readings has ample range.
        /// </summary>
        private long mRSSISum;

        public SingleTagRSSIData(double TxPower_dBm)
        {
            mTxPower = TxPower_dBm;
            Clear();
        }

        public int Count { get; private set; }
        public sbyte Minimum { get; private set; }
        public sbyte Maximum { get; private set; }
        /// <summary>
        /// Example: readings -60 and -62 give a sum of -122 over 2, an average of -61.
        /// </summary>
        public double Average { get { return (Count > 0) ? ((double)mRSSISum / Count) : 0; } }

        public void Add(sbyte Value)
        {
            Count++;
            mRSSISum += Value;
            if (Value < Minimum)
            {
                Minimum = Value;
            }
            if (Value > Maximum)
            {
                Maximum = Value;
            }
        }

        public void Clear()
        {
            // Minimum starts at the highest sbyte and Maximum at the lowest, so the first Add
            // replaces both.
            Count = 0; mRSSISum = 0; Minimum = sbyte.MaxValue; Maximum = sbyte.MinValue;
        }

        public string[] GetStringData()
        {
            string[] SA = new string[4];
            SA[0] = mTxPower.ToString("F1");
            if (Count > 0)
            {
                SA[1] = Minimum.ToString();
                SA[2] = Maximum.ToString();
                SA[3] = Average.ToString("F1");
            }
            else
            {
                // With no readings only the power entry is filled; min, max and average are null.
                SA[1] = null; SA[2] = null; SA[3] = null;
            }
            return SA;
        }
    }
}
