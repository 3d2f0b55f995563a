/*
 * Measures how long the station has had no user input, using the Win32 GetLastInputInfo call.
 * GetIdleTime gives whole idle seconds, or 0 when the call fails or less than a second has passed,
 * and BadgeControl treats 0 as "unknown". GetLastKeybrdActivityTime turns the same data into a
 * local timestamp.
 */
using System;
using System.Runtime.InteropServices;

namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// Miscellaneous routines and structures useful on the PC side for keyboard/user input....
    /// </summary>
    static class Misc
    {
        #region API DECLARATIONS...
        [DllImport( "user32.dll", EntryPoint = "GetLastInputInfo" )]
        private static extern bool GetLastInputInfoNative(ref LASTINPUTINFO plii);

        // Hosts without user32 (Mono on Linux) count as a failed call.
        private static bool GetLastInputInfo(ref LASTINPUTINFO plii)
        {
            // A missing user32 library or entry point counts as a failed call, the same as the API
            // returning false.
            try { return GetLastInputInfoNative(ref plii); }
            catch (DllNotFoundException) { return false; }
            catch (EntryPointNotFoundException) { return false; }
        }

        [StructLayout( LayoutKind.Sequential )]
        public struct LASTINPUTINFO
        {
            public static readonly int SizeOf =
            Marshal.SizeOf( typeof( LASTINPUTINFO ) );
            [MarshalAs( UnmanagedType.U4 )]
            public UInt32 cbSize;
            [MarshalAs( UnmanagedType.U4 )]
            public UInt32 dwTime;
        }
        #endregion

        public static uint GetIdleTime()
        {
            uint idleTime = 0;
            LASTINPUTINFO lastInputInfo = new LASTINPUTINFO();
            // cbSize must hold the structure size before the call.
            lastInputInfo.cbSize = (uint)Marshal.SizeOf(lastInputInfo);
            lastInputInfo.dwTime = 0;
            if (GetLastInputInfo(ref lastInputInfo))
            {
                // Unsigned 32-bit subtraction stays correct when the tick counter wraps. For
                // example, tick 5000 minus input time 2000 gives 3000 ms, which becomes 3 seconds.
                idleTime = (uint)Environment.TickCount - lastInputInfo.dwTime;
            }
            if (idleTime > 0)
                return (idleTime / 1000);
            return 0;
        }

        public static DateTime GetLastKeybrdActivityTime()
        {
            LASTINPUTINFO lastInputInfo = new LASTINPUTINFO();
            lastInputInfo.cbSize = (uint)Marshal.SizeOf(lastInputInfo);
            lastInputInfo.dwTime = 0;
            if (GetLastInputInfo(ref lastInputInfo))
            {
                return DateTime.Now.Subtract(TimeSpan.FromMilliseconds((uint)Environment.TickCount - lastInputInfo.dwTime));
            }
            // Failure returns DateTime's default value, not the current time.
            return new DateTime();
        }
    }
}
