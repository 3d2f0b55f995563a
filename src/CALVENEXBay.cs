namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// Holds the parts of a bay code; the string constructor checks the code against AWCBAY_ID_REGEX.
    /// </summary>
    class CALVENEXBay
    {
        #region "CABINETRACK-SPECIFIC STRINGS (DATA TYPES, CONSTANTS, ...)..."
        // REGEX SUPPORTING A THREE CHARACTER BUILDING PREFIX (WHICH SUPPORTS ALPHABETIC BAY TYPES IN THE PREFIX).
        public const string AWCBAY_ID_REGEX = "^([0-9A-Z]{3}[0-9]{7}|[0-9A-Z]{3}[0-9]{2})$";
        #endregion

        #region "INTERNAL VARIABLES..."
        private string mBuildingId;
        private string mFullBayCode;
        private byte mRepairNum;
        private byte mWagonSize;
        private ushort mBay;
        #endregion

        /// <summary>
        /// Parses a bay code: a 3-character building id, then either a 4-digit bay, a 2-digit repair
        /// number and a 1-digit wagon size, or just a 2-digit bay.
        /// </summary>
        public CALVENEXBay(string bayCode)
        {
            string code = (bayCode ?? string.Empty).Trim().ToUpperInvariant();
            if (!System.Text.RegularExpressions.Regex.IsMatch(code, AWCBAY_ID_REGEX))
                throw new System.ArgumentException("Invalid bay code: " + bayCode);
            mFullBayCode = code;
            mBuildingId = code.Substring(0, 3);
            if (code.Length == 10)
            {
                mBay = ushort.Parse(code.Substring(3, 4));
                mRepairNum = byte.Parse(code.Substring(7, 2));
                mWagonSize = byte.Parse(code.Substring(9, 1));
            }
            else
            {
                mBay = ushort.Parse(code.Substring(3, 2));
            }
        }

        #region "PROPERTY ACCESSORS..."
        public string BuildingId
        {
            get { return mBuildingId; }
            set { mBuildingId = value; }
        }

        public string FullBayCode
        {
            get { return mFullBayCode; }
            set { mFullBayCode = value; }
        }

        public byte RepairNum
        {
            get { return mRepairNum; }
            set { mRepairNum = value; }
        }

        public byte WagonSize
        {
            get { return mWagonSize; }
            set { mWagonSize = value; }
        }

        public ushort Bay
        {
            get { return mBay; }
            set { mBay = value; }
        }
        #endregion
    }
}
