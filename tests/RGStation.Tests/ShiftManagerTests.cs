/*
 * Checks how ShiftManager maps a moment onto the start of the current and next shift from three
 * daily start times. It also checks that its shift-change event keeps firing after a handler
 * throws. The theories build each moment from a fixed day plus a time of day. The expected start
 * is that day moved by a whole number of days, plus a start time.
 */
using System;
using CabineTRACK.CALVENEX.RGStation;
using Xunit;

namespace RGStation.Tests
{
    public class ShiftManagerTests
    {
        // The shift table as the program builds it from AppConfig's defaults (06:00, 14:00, 22:00).
        private static ShiftManager DefaultShifts()
        {
            var config = new AppConfig();
            return new ShiftManager(config.Shift1StartTime, config.Shift2StartTime, config.Shift3StartTime);
        }

        private static readonly DateTime Day = new DateTime(2024, 3, 5);

        /// <summary>
        /// Times before the day's first start (00:00 to 05:59:59) belong to the third shift, which
        /// began the previous evening, hence the offset of -1.
        /// </summary>
        [Theory]
        [InlineData("23:59:59", 0, "22:00", 3)]
        [InlineData("00:00:00", -1, "22:00", 3)]
        [InlineData("05:59:59", -1, "22:00", 3)]
        [InlineData("06:00:00", 0, "06:00", 1)]
        [InlineData("13:59:59", 0, "06:00", 1)]
        [InlineData("14:00:00", 0, "14:00", 2)]
        [InlineData("21:59:59", 0, "14:00", 2)]
        [InlineData("22:00:00", 0, "22:00", 3)]
        public void CurrentShiftAtTheDaysEdges(string at, int startDayOffset, string start, int shift)
        {
            DefaultShifts().GetCurrentStartShiftDateTimeAndShift(Day.Add(TimeSpan.Parse(at)), out DateTime startShift, out int shiftNum);

            Assert.Equal(Day.AddDays(startDayOffset).Add(TimeSpan.Parse(start)), startShift);
            Assert.Equal(shift, shiftNum);
        }

        /// <summary>
        /// Shift 1 starts 1.5 s from now, shift 2 at 3 s and shift 3 at 0.05 h (3 minutes), so the
        /// first two changes happen within the 10 s waits.
        /// </summary>
        [Fact]
        public void ShiftChangesAreStillSeenAfterAHandlerThrew()
        {
            TimeSpan now = DateTime.Now.TimeOfDay;
            // From 23.9 h (23:54) onward, the third start at now + 3 minutes could pass midnight,
            // so the test returns without asserting.
            if (now > TimeSpan.FromHours(23.9))
                return;     // the shifts below must start today
            var changes = new System.Collections.Concurrent.BlockingCollection<int>();
            var shifts = new ShiftManager(now.Add(TimeSpan.FromSeconds(1.5)), now.Add(TimeSpan.FromSeconds(3)), now.Add(TimeSpan.FromHours(0.05)));
            // The handler throws on shift 1, and the test then requires that the change to shift 2
            // is still reported.
            shifts.OnShiftChange += mgr =>
            {
                changes.Add(mgr.CurrentShiftNum);
                if (mgr.CurrentShiftNum == 1)
                    throw new InvalidOperationException("a display that failed");
            };

            Assert.True(changes.TryTake(out int first, TimeSpan.FromSeconds(10)));
            Assert.Equal(1, first);
            Assert.True(changes.TryTake(out int second, TimeSpan.FromSeconds(10)), "the change to shift 2 went unseen");
            Assert.Equal(2, second);
        }

        /// <summary>
        /// At 22:00 or later the next start is 06:00 on the following day, hence the offset of 1.
        /// </summary>
        [Theory]
        [InlineData("23:59:59", 1, "06:00", 1)]
        [InlineData("00:00:00", 0, "06:00", 1)]
        [InlineData("05:59:59", 0, "06:00", 1)]
        [InlineData("06:00:00", 0, "14:00", 2)]
        [InlineData("14:00:00", 0, "22:00", 3)]
        [InlineData("21:59:59", 0, "22:00", 3)]
        [InlineData("22:00:00", 1, "06:00", 1)]
        public void NextShiftAtTheDaysEdges(string at, int startDayOffset, string start, int shift)
        {
            DefaultShifts().GetNextStartShiftDateTimeAndShift(Day.Add(TimeSpan.Parse(at)), out DateTime startShift, out int shiftNum);

            Assert.Equal(Day.AddDays(startDayOffset).Add(TimeSpan.Parse(start)), startShift);
            Assert.Equal(shift, shiftNum);
        }
    }
}
