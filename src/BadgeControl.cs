/*
 * Tracks whether the station operator is still active and raises Inactivity once the configured
 * idle time has passed. Activity comes from badge barcode scans, explicit ActivityOccured or
 * LogInUser calls, and keyboard input measured through Misc.GetIdleTime. The worker loop in
 * ThreadMain connects the reader, by FTDI location id or by COM port, until connected. After that
 * it waits on shutdown, timeout-change and barcode-read events, with a wait limit equal to the
 * remaining idle time. When the state is Active and no time is left, it raises Inactivity once and
 * drops to Inactive. The state, the last activity time and the timeout are shared between callers
 * and this worker thread.
 */
using System;
using System.Threading;

using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.FTDI;
using RenleTro.Logger;
using RenleTro.Threading;

namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// Control the barcode input from the badge reader and determine if the system is idle and requres logout.
    /// </summary>
    public class BadgeControl : ThreadManager
    {
        #region CONSTANT DECLARATIONS...
        /// <summary>
        /// NormalizeInactivityTimespan clamps every timeout, except TimeSpan.MinValue, into this
        /// range.
        /// </summary>
        internal static readonly TimeSpan INACTIVITY_TIMESPAN_MIN = new TimeSpan(0, 0, 30);	// About 30 seconds.
        internal static readonly TimeSpan INACTIVITY_TIMESPAN_MAX = new TimeSpan(12, 0, 0);	// About 12 hours.
        #endregion

        #region PROTECTED VARIABLES...
        protected string mComPort;
        protected int mLocationId;
        /// <summary>
        /// True only after the timeout-only constructor runs alone. The worker then never tries to
        /// connect and only waits for events or the timeout.
        /// </summary>
        protected bool mNoBadgeReader;
        protected BarcodeComm mBarcodeCom;

        // Number of POSITIVE milliseconds until user is logged out due to inactivity. [Timespan.MinValue is special.]
        protected DateTime mLastActivityTime;
        /// <summary>
        /// TimeSpan.MinValue means no timeout; any other value has been clamped to between 30
        /// seconds and 12 hours.
        /// </summary>
        protected System.TimeSpan mActivityTimeout;
        protected CALVENEXUser mUser;

        /// <summary>
        /// Manual-reset events that wake the worker's WaitAny. The worker resets each one after it
        /// wakes on it.
        /// </summary>
        protected ManualResetEvent mTimeoutChangedEvent;
        protected ManualResetEvent mBarcodeRead;
        #endregion

        #region NESTED DATA TYPES...
        protected enum RunState
        {
            Inactive = 0,
            Active,
            LoggedOut,
            LoggedIn
        }
        /// <summary>
        /// Starts as Inactive, the default zero, so no Inactivity event can fire until
        /// ActivityOccured or LogInUser makes it Active.
        /// </summary>
        protected RunState mCurrentState;
        #endregion

        #region EVENT HANDLING AND DELEGATE DECLARATIONS...
        public delegate void RxBarcodeDelegate( BadgeControl sender, string BarcodeData );
        public delegate void InactivityDelegate( BadgeControl sender );

        public event RxBarcodeDelegate RxBarcode;
        public event InactivityDelegate Inactivity;
        #endregion

        #region "CONSTRUCTORS..."
        /// <summary>
        /// The chained constructor runs first and marks the station as having no reader; the port
        /// is set and the reader turned back on afterwards.
        /// </summary>
        public BadgeControl( string ComPort, TimeSpan ActivityTimeout)
            : this(ActivityTimeout)
        {
            this.ComPort = ComPort;
            mNoBadgeReader = false;
        }

        public BadgeControl( uint LocationId, TimeSpan ActivityTimeout)
            : this(ActivityTimeout)
        {
            this.LocationId = (int)LocationId;
            mNoBadgeReader = false;
        }

        /// <summary>
        /// Creates both wake events and normalizes the timeout. The idle clock starts now, but the
        /// state stays Inactive.
        /// </summary>
        public BadgeControl( TimeSpan ActivityTimeout )
        {
            ComPort = "";
            ComPort = null;
            mLocationId = -1;
            mNoBadgeReader = true;

            mTimeoutChangedEvent = new ManualResetEvent(false);
            mBarcodeRead = new ManualResetEvent(false);

            NormalizeInactivityTimespan(ref ActivityTimeout);
            mActivityTimeout = ActivityTimeout;
            mLastActivityTime = DateTime.Now;
        }
        #endregion

        #region "THREACMANAGER MEMBER OVERRIDES"

        public override string Name
        {
            get { return "Badge Communications Monitor"; }
        }
        #endregion

        #region EXTERNAL METHODS...

        /// <summary>
        /// Restarting the clock without signalling the worker is enough. A wait already in progress
        /// ends at the old deadline, finds time remaining and simply waits again.
        /// </summary>
        public void ActivityOccured()
        {
            mLastActivityTime = DateTime.Now;
            if (mCurrentState != RunState.Active)
            {
                mCurrentState = RunState.Active;
            }
        }

        public void LogInUser( CALVENEXUser User )
        {
            mUser = User;
            ActivityOccured();
        }

        /// <summary>
        /// Going Inactive stops the inactivity check from firing again until the next activity.
        /// </summary>
        public void LogOutUser()
        {
            mUser = null;
            mCurrentState = RunState.Inactive;
        }

        /// <summary>
        /// Needs mBarcodeCom, which only Connect creates, so a connection attempt must have
        /// happened first.
        /// </summary>
        public void GetLastBarcodeData( ref string BarcodeData, ref DateTime BarcodeTimestamp )
        {
            mBarcodeCom.GetLastBarcodeData(ref BarcodeData, ref BarcodeTimestamp);
        }

        public void ClearLastBarcodeData()
        {
            mBarcodeCom.ClearLastBarcodeData();
        }
        #endregion

        #region EXTERNAL PROPERTY ACCESSORS...

        /// <summary>
        /// Port and location id exclude each other: setting one clears the other. Changing either
        /// does not reconnect an existing connection, because the worker reconnects only while
        /// IsConnected is false.
        /// </summary>
        public string ComPort
        {
            get { return mComPort; }
            set
            {
                mComPort = value;
                mLocationId = -1;
            }
        }

        public int LocationId
        {
            get { return mLocationId; }
            set
            {
                mLocationId = value;
                mComPort = null;
            }
        }

        public bool IsConnected
        {
            get
            {
                return mBarcodeCom != null && mBarcodeCom.IsConnected;
            }
        }

        /// <summary>
        /// For example, 10 seconds becomes 30 seconds, 20 hours becomes 12 hours, and any negative
        /// value other than TimeSpan.MinValue becomes 30 seconds.
        /// </summary>
        public static void NormalizeInactivityTimespan( ref TimeSpan value )
        {
            if( value != TimeSpan.MinValue ) {
                if( value.CompareTo( INACTIVITY_TIMESPAN_MIN ) < 0 ) {
                    value = INACTIVITY_TIMESPAN_MIN;
                } else if( value.CompareTo( INACTIVITY_TIMESPAN_MAX ) > 0 ) {
                    value = INACTIVITY_TIMESPAN_MAX;
                }
            }
        }

        public TimeSpan ActivityTimeout
        {
            get { return mActivityTimeout; }
            set
            {
                NormalizeInactivityTimespan(ref value);
                mActivityTimeout = value;
                // The worker wakes and waits again with the new remaining time, instead of
                // sleeping out the old one.
                mTimeoutChangedEvent.Set();	// Make sure that this change is noticed...
            }
        }

        /// <summary>
        /// Remaining time from the time since the last activity (badge scan, ActivityOccured or
        /// keyboard input), rounded down to whole seconds, e.g. 60 s timeout with 45 s idle gives
        /// 15000 ms. With no timeout it is int.MaxValue; on error it is 0.
        /// </summary>
        public int MillisecondsUntilInactive
        {
            get
            {
                try
                {
                    int WaitMillisec = System.Int32.MaxValue;
                    if (mActivityTimeout != TimeSpan.MinValue)
                    {
                        // Both terms are cut to whole seconds before subtracting, so the result is
                        // always a multiple of 1000. Reading TimeSinceLastActivity can also move
                        // mLastActivityTime forward.
                        WaitMillisec = (int)mActivityTimeout.TotalSeconds;
                        WaitMillisec -= (int)TimeSinceLastActivity.TotalSeconds;
                        if (WaitMillisec < 0)
                            WaitMillisec = 0;
                        WaitMillisec *= 1000;	// Convert to milliseconds.
                    }
                    return WaitMillisec;
                }
                catch (Exception ex)
                {
                    AppLogger.LogMsg( LogLevel.System, "Unexpected error in badge reader monitor: {0}", ex );
                }
                // Returning 0 makes the worker's WaitAny return at once rather than block.
                return 0;
            }
        }
        public TimeSpan TimeSinceLastActivity
        {
            get
            {
                // Moves the last activity forward to the last keyboard input when that input is
                // newer, so both barcode reads and typing count. An idle time of 0 also means the
                // system cannot tell (Misc.GetIdleTime), so it moves nothing.
                uint KeybrdIdle = Misc.GetIdleTime();
                DateTime KeybrdAct = DateTime.Now.AddSeconds(-(int)KeybrdIdle);
                if (KeybrdIdle > 0 && KeybrdAct.CompareTo(mLastActivityTime) >= 0)
                {
                    mLastActivityTime = KeybrdAct;
                }
                return DateTime.Now.Subtract(mLastActivityTime);
            }
        }
        public DateTime TimeoutTime
        {
            get
            {
                // Unlike TimeSinceLastActivity, this uses the stored time without first folding in
                // keyboard input.
                return mActivityTimeout == TimeSpan.MinValue ? DateTime.MaxValue : mLastActivityTime.Add(mActivityTimeout);
            }
        }

        public bool IsActive
        {
            get
            {
                return mCurrentState == RunState.Active;
            }
        }

        public CALVENEXUser CurrentUser
        {
            get { return mUser; }
        }
        #endregion

        #region "UTILITY METHODS..."
        /// <summary>
        /// Activity is recorded before handlers run, so they see the station as Active. The worker
        /// is woken last.
        /// </summary>
        private void OnRxBarcode( BarcodeComm sender, string BarcodeData )
        {
            ActivityOccured();
            RxBarcode?.Invoke(this, BarcodeData);
            mBarcodeRead.Set();
        }
        #endregion

        #region INTERNAL WORKER THREAD HANDLING...
        protected override void ThreadMain()
        {
            // Without Startup among the enabled modes, the thread returns at once and no
            // inactivity monitoring happens.
            if (App.IsOpModeEnabled(OperationMode.Startup))
            {
                try
                {
                    // The array order fixes the WaitAny index: 0 shutdown, 1 timeout changed, 2
                    // barcode read.
                    WaitHandle[] Handles = { ShutdownEvent, mTimeoutChangedEvent, mBarcodeRead };
                    bool ShutdownRequest = false;
                    int WhichOccurred = -1;

                    do
                    {
                        try
                        {
                            // A shutdown seen here ends the loop only after this pass; the connect
                            // or wait step below still runs once.
                            if (ShutdownEvent.WaitOne(0, false))
                                ShutdownRequest = true;
                            // Make sure we're connected...
                            if (!mNoBadgeReader && !IsConnected)
                            {
                                // Attempt to connect...
                                HandleConnection();
                            }
                            else
                            {
                                // Wait for inactivity or new command...
                                WhichOccurred = WaitHandle.WaitAny(Handles, MillisecondsUntilInactive, false);

                                // Handle app shutdown.
                                if (WhichOccurred == 0)
                                {
                                    // No-op.  ShutdownRequest's already been set...
                                }
                                else if (WhichOccurred == 1)
                                {
                                    mTimeoutChangedEvent.Reset();
                                }
                                else if (WhichOccurred == 2)
                                {
                                    mBarcodeRead.Reset();
                                }
                            }

                            // Did the activity timeout occur?  If so trigger the event...
                            if ((mActivityTimeout != TimeSpan.MinValue) &&
                                (mCurrentState == RunState.Active) &&
                                (MillisecondsUntilInactive < 500))
                            {
                                if (Inactivity != null)
                                    Inactivity(this);
                                // Dropping to Inactive makes the event fire once per idle period.
                                mCurrentState = RunState.Inactive;
                            }
                        }
                        catch (Exception ex)
                        {
                            AppLogger.LogMsg( LogLevel.System,"Unexpected error in badge reader monitor: {0}", ex);
                        }
                    } while (!ShutdownRequest);

                    // Closes the reader once the loop has ended.
                    if (mBarcodeCom != null)
                        mBarcodeCom.Disconnect();
                }
                catch (Exception ex)
                {
                    // Here, we catch unexpected exceptions, usually from critical
                    // fails, like failing to read configuration files...
                    AppLogger.LogMsg(LogLevel.System, "Unexpected error in badge reader monitor: {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// A location id of zero or more takes precedence over the COM port.
        /// </summary>
        private void HandleConnection()
        {
            string ErrMsg = null;
            if (mLocationId > -1)
            {
                ErrMsg = Connect(mLocationId);
            }
            else if (!string.IsNullOrEmpty(mComPort))
            {
                ErrMsg = Connect(mComPort);
            }
            else
            {
                ErrMsg = "Must select communications via an explicit COM port or a defined location identifier first.";
            }

            if (!string.IsNullOrEmpty(ErrMsg))
            {
                // Pauses retries, because the loop calls this again on every pass while it is not
                // connected.
                Thread.Sleep(1000);
            }
            else
            {
                bool NoResponse = mBarcodeCom.IsConnected;
            }
        }

        private string Connect(string ComPort)
        {
            // The reader object and its handler subscription are created once; later attempts
            // disconnect and reuse the object, so OnRxBarcode is attached only once. A null return
            // means connected.
            if (mBarcodeCom == null)
            {
                mBarcodeCom = new BarcodeComm();
                mBarcodeCom.RxBarcode += new BarcodeComm.RxBarcodeDelegate(OnRxBarcode);
            }
            else
                mBarcodeCom.Disconnect();

            if (!string.IsNullOrEmpty(ComPort))
                mBarcodeCom.Connect(ComPort);

            if (!mBarcodeCom.IsConnected)
            {
                return "Unable to connect.";    // Error !
            }
            return null;
        }

        private string Connect(int LocationId)
        {
            if (mBarcodeCom == null)
            {
                mBarcodeCom = new BarcodeComm();
                mBarcodeCom.RxBarcode += new BarcodeComm.RxBarcodeDelegate(OnRxBarcode);
            }
            else
                mBarcodeCom.Disconnect();

            if (LocationId >= 0)
            {
                // The FTDI device at this location runs at 9600 baud, 8 data bits, no parity, 1
                // stop bit, with XON/XOFF flow control.
                FTDIUSBConnection DevConn = new FTDIUSBConnection((uint)LocationId, 9600,
                    FTDI.Data_Bits.BITS_8,
                    FTDI.Parity.PARITY_NONE,
                    FTDI.Stop_Bits.STOP_BITS_1,
                    FTDI.Flow_Control.FLOW_XON_XOFF);
                mBarcodeCom.Connect(DevConn);
            }

            if (!mBarcodeCom.IsConnected)
            {
                return "Unable to connect.";    // Error !
            }
            return null;
        }
        #endregion
    }
}
