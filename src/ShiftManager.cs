/*
 * Tracks a table of daily shift start times and works out which shift covers a given moment and
 * when the next shift begins. Start times are kept sorted in mShiftInfoTable. GetShiftInfoIndex
 * finds the row for a time of day, and the two Get...AndShift methods turn that row into full
 * dates across midnight. A thread-pool timer compares the clock with the cached next start,
 * refreshes the cached current and next shift under the table lock, and raises OnShiftChange. The
 * timer only starts once Set3Shifts runs, either directly or through the three-argument
 * constructor.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using System.Collections.Generic;
using System.Threading;

namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// Class to track shift start times and current shift.
    /// Maintains a timer to determine shift switch-over.
    /// </summary>
    public class ShiftManager
    {
        protected class ShiftInfo
        {
            public TimeSpan StartTime;
            public int ShiftNum;

            public ShiftInfo(TimeSpan StartTime, int ShiftNum)
            {
                this.StartTime = StartTime; this.ShiftNum = ShiftNum;
            }
        }
        protected List<ShiftInfo> mShiftInfoTable;
        protected DateTime mCurrentStartShiftDateTime;
        protected int mCurrentShiftNum;
        protected DateTime mNextStartShiftDateTime;
        protected System.Timers.Timer mShiftCheckTimer;

        /// <summary>
        /// Event that fires when a shift change occurs.
        /// </summary>
        public event OnShiftChangeDelegate OnShiftChange;
        /// <summary>
        /// Handlers run on the timer's thread-pool thread while the table lock is held.
        /// </summary>
        public delegate void OnShiftChangeDelegate(ShiftManager ShiftMgr);

        public ShiftManager()
        {
            mShiftInfoTable = new List<ShiftInfo>();

            mShiftCheckTimer = new System.Timers.Timer();
            // Left off because the lookups index into the table, which is still empty here.
            mShiftCheckTimer.Enabled = false;
            mShiftCheckTimer.Interval = 500.0;
            mShiftCheckTimer.Elapsed += new ElapsedEventHandler(mShiftCheckTimer_Elapsed);
        }

        public ShiftManager(TimeSpan StartTime1st, TimeSpan StartTime2nd, TimeSpan StartTime3rd)
            : this()
        {
            Set3Shifts(StartTime1st, StartTime2nd, StartTime3rd);
        }

        public int NumberOfShifts { get { return mShiftInfoTable.Count; } }
        public DateTime CurrentStartShiftDateTime { get { return mCurrentStartShiftDateTime; } }
        public int CurrentShiftNum { get { return mCurrentShiftNum; } }

        public void Set3Shifts(TimeSpan StartTime1st, TimeSpan StartTime2nd, TimeSpan StartTime3rd)
        {
            // The timer is stopped while the table is rebuilt and the cached times are recomputed,
            // then restarted. AddShift takes the same lock again, which Monitor allows on one
            // thread.
            mShiftCheckTimer.Enabled = false;
            lock (mShiftInfoTable)
            {
                ClearShifts();
                AddShift(StartTime1st, 1);
                AddShift(StartTime2nd, 2);
                AddShift(StartTime3rd, 3);
                UpdateCurrentAndNextShiftTimes();
            }
            mShiftCheckTimer.Enabled = true;
        }

        public void GetCurrentStartShiftDateTimeAndShift(DateTime AtDateTime, out DateTime StartShiftDateTime, out int ShiftNum)
        {
            int idx = GetShiftInfoIndex(AtDateTime);
            int StartDateAdjust = 0;
            // Example with starts 06:00, 14:00 and 22:00 at 03:00: the index wraps to the 22:00
            // row. That row is later than 03:00, so the start is yesterday at 22:00, shift 3.
            if (mShiftInfoTable[idx].StartTime > AtDateTime.TimeOfDay)
            {
                StartDateAdjust = -1;
            }

            StartShiftDateTime = AtDateTime.Date.AddDays(StartDateAdjust).Add(mShiftInfoTable[idx].StartTime);
            ShiftNum = mShiftInfoTable[idx].ShiftNum;
        }

        public void GetNextStartShiftDateTimeAndShift(DateTime AtDateTime, out DateTime StartShiftDateTime, out int ShiftNum)
        {
            int idx = GetShiftInfoIndex(AtDateTime);
            // Takes the row after the current one and wraps to the first. At 23:00 that row is
            // 06:00, which is earlier than 23:00, so the next start is tomorrow at 06:00.
            idx = (idx + 1) % mShiftInfoTable.Count;
            int StartDateAdjust = 0;
            if (mShiftInfoTable[idx].StartTime < AtDateTime.TimeOfDay)
            {
                StartDateAdjust = 1;
            }

            StartShiftDateTime = AtDateTime.Date.AddDays(StartDateAdjust).Add(mShiftInfoTable[idx].StartTime);
            ShiftNum = mShiftInfoTable[idx].ShiftNum;
        }

        /// <summary>
        /// Walks back from the latest start to the first one not after the time of day, which
        /// relies on AddShift keeping the table ascending. If no start qualifies, the time falls
        /// before the day's first shift and the last row is used. The table must hold at least one
        /// shift.
        /// </summary>
        public int GetShiftInfoIndex(DateTime AtDateTime)
        {
                TimeSpan ts = AtDateTime.TimeOfDay;
                int i = mShiftInfoTable.Count - 1;
                while (i >= 0)
                {
                    if (ts >= mShiftInfoTable[i].StartTime)
                    {
                        break;
                    }
                    --i;
                }
                if (i < 0)
                {
                    i = i + mShiftInfoTable.Count;
                }
                return i;
        }

        protected void ClearShifts()
        {
            mShiftInfoTable.Clear();
        }

        protected void AddShift(TimeSpan StartTime, int ShiftNum)
        {
            lock (mShiftInfoTable)
            {
                // Keeps the table sorted by start time. A duplicate start goes after the existing
                // equal ones.
                int i = 0;
                while (i < mShiftInfoTable.Count)
                {
                    if (StartTime < mShiftInfoTable[i].StartTime)
                    {
                        break;
                    }
                    ++i;
                }
                mShiftInfoTable.Insert(i, new ShiftInfo(StartTime, ShiftNum));
            }
        }

        protected void CheckForShiftChange()
        {
            lock (mShiftInfoTable)
            {
                if (DateTime.Now >= mNextStartShiftDateTime)
                {
                    UpdateCurrentAndNextShiftTimes();
                    if (OnShiftChange != null)
                    {
                        OnShiftChange(this);
                    }
                }
            }
        }

        protected void UpdateCurrentAndNextShiftTimes()
        {
            // One reading of the clock feeds both lookups, so the current and next shift agree.
            DateTime dt = DateTime.Now;
            GetCurrentStartShiftDateTimeAndShift(dt, out mCurrentStartShiftDateTime, out mCurrentShiftNum);
            GetNextStartShiftDateTimeAndShift(dt, out mNextStartShiftDateTime, out int NextShiftNum);
        }

        private static object syncObject = new object();
        /// <summary>
        /// This flag is static, so it is shared by every ShiftManager instance. An Elapsed call
        /// that arrives while a check is still running returns at once.
        /// </summary>
        private static bool mShiftCheckBusy = false;

        private void mShiftCheckTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            lock (syncObject)
            {
                if (mShiftCheckBusy)
                {
                    return;
                }
                mShiftCheckBusy = true;
            }

            try
            {
                CheckForShiftChange();
                TimeSpan tsTimeToStartShift = (mNextStartShiftDateTime - DateTime.Now).Duration();
                // Duration takes the absolute gap, so a start just passed still counts as close.
                // Polling runs every 0.5 s within 5 s of a start and every 5 s within 30 s;
                // otherwise it runs every 30 s. For example, a start 20 s away sets 5000 ms.
                if (tsTimeToStartShift.TotalSeconds <= 5.0)
                {
                    mShiftCheckTimer.Interval = 500.0;
                }
                else if (tsTimeToStartShift.TotalSeconds <= 30.0)
                {
                    mShiftCheckTimer.Interval = 5000.0;
                }
                else
                {
                    mShiftCheckTimer.Interval = 30000.0;
                }
            }
            finally
            {
                // also when a shift change handler throws, so later checks still run
                mShiftCheckBusy = false;
            }
        }
    }
}
