/*
 * Builds CALVENEX128 tag codes from configured codes, the item number, the shift start date, the
 * shift number and a serial number. The last shift start, shift number and serial are loaded from
 * App.Configuration and written back after each issued tag, so numbering carries on across
 * restarts. Build resets the serial when ShiftManager reports a later shift than the stored one.
 * PeekNextTag builds the same code without storing anything.
 */
using System;
using RenleTro.CabineTRACK.CALVENEX;

namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// Class to manage information needed to build EPC tag codes.  Assumes
    /// that only one part number is written at a time.
    /// </summary>
    public class TagManager
    {
        protected ShiftManager mShiftMgr;
        protected FilterValues mFilterValue;
        protected ProcessCodes mProcCode;
        protected byte mMfrCode;
        protected byte mPlantCode;
        protected byte mStationId;
        private string mItemNumber;
        protected DateTime mLastStartShiftDateTime;
        protected int mLastShiftNum;
        protected ushort mLastSerialNumber;

        public string ItemNumber
        {
            get
            {
                return mItemNumber;
            }
            set
            {
                mItemNumber = value;
            }
        }

        public TagManager(ShiftManager ShiftMgr)
        {
            mShiftMgr = ShiftMgr;
            mFilterValue = (FilterValues)App.Configuration.CALVENEX96_FilterValue;
            mProcCode = (ProcessCodes)0;
            mItemNumber = "UNDEFINED".PadRight(15);
            mMfrCode = App.Configuration.CALVENEX96_MfrCode;
            mPlantCode = App.Configuration.CALVENEX96_PlantCode;
            mStationId = App.Configuration.CALVENEX96_StationId;
            mLastStartShiftDateTime = App.Configuration.LastStartShiftDateTime;
            mLastShiftNum = App.Configuration.LastShiftNum;
            mLastSerialNumber = App.Configuration.LastSerialNumber;
        }

        public byte ProcessCode
        {
            get { return (byte)mProcCode; }
            set { mProcCode = (ProcessCodes)value; }
        }

        public bool SerialNumberLimitReached
        {
            // True once the stored serial is 65535. The next Build then throws unless a new shift
            // has begun.
            get { return (mLastSerialNumber == ushort.MaxValue); }
        }

        public byte PlantCode
        {
            get { return mPlantCode; }
            // Values that CALVENEX128 rejects are ignored without error.
            set { if (CALVENEX128.IsValidPlantCode(value)) mPlantCode = value; }
        }
        public byte StationId
        {
            get { return mStationId; }
            set { if (CALVENEX128.IsValidStationId(value)) mStationId = value; }
        }

        public IAWCTag PeekNextTag()
        {
            return GetNextTagId(false);
        }

        public IAWCTag GetNextTag()
        {
            return GetNextTagId(true);
        }

        protected IAWCTag GetNextTagId(bool Advance)
        {
            try
            {
                // Working copies let a peek leave the stored state unchanged. Only on Advance are
                // the results kept and persisted with Write.
                DateTime dt = mLastStartShiftDateTime;
                int ShiftNum = mLastShiftNum;
                ushort SerialNumber = mLastSerialNumber;
                IAWCTag tag = Build(ref dt, ref ShiftNum, ref SerialNumber);
                if (Advance && tag != null)
                {
                    mLastStartShiftDateTime = dt;
                    App.Configuration.LastStartShiftDateTime = mLastStartShiftDateTime;
                    mLastShiftNum = ShiftNum;
                    App.Configuration.LastShiftNum = mLastShiftNum;
                    mLastSerialNumber = SerialNumber;
                    App.Configuration.LastSerialNumber = mLastSerialNumber;

                    App.Configuration.Write();
                }
                return tag;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected IAWCTag Build(ref DateTime CurStartShiftDateTime, ref int CurShiftNum, ref ushort CurSerialNumber)
        {
            DateTime dtNow = DateTime.Now;
            CurStartShiftDateTime = mLastStartShiftDateTime;
            CurShiftNum = mLastShiftNum;
            CurSerialNumber = mLastSerialNumber;
            // Example with shifts 06:00, 14:00 and 22:00: the stored start is yesterday at 22:00
            // and it is now 07:00. The current start is today at 06:00, so the shift becomes 1 and
            // the serial restarts.
            if (IsPastCurrentShift(dtNow, CurStartShiftDateTime))
            {
                // For the first tag in a new shift, set the serial number back to 0.
                mShiftMgr.GetCurrentStartShiftDateTimeAndShift(dtNow, out CurStartShiftDateTime, out CurShiftNum);
                CurSerialNumber = 0;
            }
            if (CurSerialNumber == ushort.MaxValue)
            {
                throw new Exception("Serial Number Limit Reached");
            }
            // The serial is incremented after the limit check, so the first tag of a shift gets
            // serial 1 and the last allowed serial is 65535.
            CurSerialNumber++;
            // Only the date of the shift start is encoded, so a shift 3 tag made at 03:00 carries
            // the previous day's date.
            return new CALVENEX128(mFilterValue, mProcCode, mItemNumber, mMfrCode, mPlantCode, mStationId, CurStartShiftDateTime.Date, (byte)CurShiftNum, CurSerialNumber);
        }

        protected bool IsPastCurrentShift(DateTime CheckDateTime, DateTime CurStartShiftDateTime)
        {
            mShiftMgr.GetCurrentStartShiftDateTimeAndShift(CheckDateTime, out DateTime dt, out int ShiftNum);
            // A current start earlier than the stored one means the clock has gone back. The next
            // start is looked up only to report it in the message.
            if (dt < CurStartShiftDateTime)
            {
                mShiftMgr.GetNextStartShiftDateTimeAndShift(CheckDateTime, out DateTime ndt, out int CurShiftNum);
                throw new Exception("Current time (" + dt.ToString() + ") is before previous start shift time (" + CurStartShiftDateTime.ToString() + ") and NOT the next start shift time (" + ndt.ToString() + ")!");
            }
            // Equal starts mean the same shift, so serial numbering continues.
            return (dt > CurStartShiftDateTime);
        }
    }
}
