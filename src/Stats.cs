/*
 * Works out a profile's report statistics from its sessions, recomputing everything on each
 * property read so that a change to the sessions or to the ignoreBlankCycles setting shows at
 * once. Per-day figures come from GetCycleData, which turns each calendar day from the earliest to
 * the latest session date into one value, and GetExtreme or GetAverage then reduce that list. The
 * total and the night share walk the sessions directly. The day share is whatever the night share
 * leaves, and both percentages are 0 when nothing was slept.
 */
using System;
using System.Collections.Generic;
using Shleep_Logger.Properties;

namespace Shleep_Logger
{
    /// <summary>
    /// Statistics of a profile, worked out from its sessions each time one is read. A cycle is one
    /// calendar day from the earliest to the latest session date; days without a session are left
    /// out while the setting ignoreBlankCycles is on.
    /// </summary>
    public class Stats
    {
        // Sleep from 22:00 to 6:00 the next morning counts as night sleep.
        private static readonly TimeSpan NightStart = TimeSpan.FromHours(22);
        private static readonly TimeSpan NightLength = TimeSpan.FromHours(8);

        private Profile _profile;

        public Stats(Profile profile)
        {
            _profile = profile;
        }

        /// <summary>
        /// One value a cycle: the ticks slept that day, or the number of its sessions.
        /// </summary>
        private List<long> GetCycleData(bool sessionCounts)
        {
            List<long> data = new List<long>();
            // With no sessions the earliest and latest dates mean nothing, so an empty list is
            // returned and every extreme and average comes out as 0.
            if (_profile.SleepSessions.Count == 0)
                return data;

            // Both end days are included, so a session from 23:00 to 7:00 the next morning gives
            // two cycles, one of 1 hour and one of 7.
            for (DateTime day = _profile.EarliestSessionDate.Date; day <= _profile.LatestSessionDate.Date; day = day.AddDays(1))
            {
                SleepSession[] sessions = Profile.GetSessionsFromDay(day, _profile.SleepSessions);
                if (Settings.Default.ignoreBlankCycles && sessions.Length == 0)
                    continue;

                long sleep = 0;
                foreach (SleepSession session in sessions)
                    sleep += session.GetSessionDuration(day).Ticks;

                data.Add(sessionCounts ? sessions.Length : sleep);
            }
            return data;
        }

        private static long GetExtreme(List<long> values, bool most)
        {
            long result = 0;
            for (int i = 0; i < values.Count; i++)
            {
                // The first value seeds the result, so no sentinel is needed; an empty list
                // returns 0.
                if (i == 0 || (most ? values[i] > result : values[i] < result))
                    result = values[i];
            }
            return result;
        }

        private static double GetAverage(List<long> values)
        {
            // An empty list returns 0 rather than dividing by zero.
            if (values.Count == 0)
                return 0;

            long total = 0;
            foreach (long value in values)
                total += value;
            return (double)total / values.Count;
        }

        private TimeSpan NightSleep
        {
            get
            {
                TimeSpan result = TimeSpan.Zero;
                foreach (SleepSession session in _profile.SleepSessions)
                {
                    // The night that began the evening before the start may still be running.
                    for (DateTime day = session.TimeStarted.Date.AddDays(-1); day <= session.TimeStopped.Date; day = day.AddDays(1))
                    {
                        // Only the overlap between the session and this night, 22:00 of day to
                        // 6:00 the next morning, is added. A session from 1:00 to 5:00 is caught
                        // by the previous evening's night and gives 4 hours, while one from 23:00
                        // to 7:00 gives 7.
                        DateTime nightStart = day + NightStart;
                        DateTime nightStop = nightStart + NightLength;
                        DateTime from = session.TimeStarted > nightStart ? session.TimeStarted : nightStart;
                        DateTime to = session.TimeStopped < nightStop ? session.TimeStopped : nightStop;
                        if (to > from)
                            result += to - from;
                    }
                }
                return result;
            }
        }

        public TimeSpan TimeSlept
        {
            get
            {
                TimeSpan result = TimeSpan.Zero;
                foreach (SleepSession session in _profile.SleepSessions)
                    result += session.Duration;
                return result;
            }
        }

        public TimeSpan AverageTimeSlept
        {
            get { return TimeSpan.FromTicks((long)GetAverage(GetCycleData(false))); }
        }

        public TimeSpan MostSleepInACycle
        {
            get { return TimeSpan.FromTicks(GetExtreme(GetCycleData(false), true)); }
        }

        public TimeSpan LeastSleepInACycle
        {
            get { return TimeSpan.FromTicks(GetExtreme(GetCycleData(false), false)); }
        }

        public int MostSessionsInCycle
        {
            get { return (int)GetExtreme(GetCycleData(true), true); }
        }

        public int LeastSessionsInCycle
        {
            get { return (int)GetExtreme(GetCycleData(true), false); }
        }

        public double AverageSessionsInCycle
        {
            get { return Math.Round(GetAverage(GetCycleData(true)), 2); }
        }

        public int PercentOfNightSleep
        {
            get
            {
                TimeSpan total = TimeSlept;
                if (total == TimeSpan.Zero)
                    return 0;
                // Rounded to the nearest percent, so 11 night hours out of 13 give 84.6, which
                // becomes 85.
                return (int)Math.Round(NightSleep.Ticks * 100.0 / total.Ticks);
            }
        }

        public int PercentOfDaySleep
        {
            get
            {
                if (TimeSlept == TimeSpan.Zero)
                    return 0;
                // Taken as the rest of the night share, so that the two percentages add up to 100.
                return 100 - PercentOfNightSleep;
            }
        }
    }
}
