namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// Holds the parts of a bay code; nothing in this class checks them against AWCBAY_ID_REGEX.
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
