/*
 * Draws canned example sleep patterns on a Timeline. SetPreset maps an index to sessions built by
 * the private factories and passes them to GraphSessions.
 */
using System;

namespace Shleep_Logger
{
    static class TimelinePresets
    {
        public static void SetPreset(Timeline timeline, int presetIndex)
        {
            // An index with no graphing case leaves the timeline as it was.
            switch (presetIndex)
            {
                case 0://typical sleep
                    timeline.GraphSessions(new SleepSession[] { GetTypical() });
                    break;

                case 1://delayed sleep phase
                    timeline.GraphSessions(new SleepSession[] { GetDelayedSleepPhase() });
                    break;

                case 2:
                    break;

                case 3://narcolepsy
                    timeline.GraphSessions(GetNarcolepsy());
                    break;
            }
        }

        /// <summary>
        /// Five short sessions on one fixed day: 01:00–04:00, 05:00–06:00, 07:00–08:00, 20:00–21:00
        /// and 22:30–23:00, for 7.5 hours in total. They are built out of time order and returned
        /// in the order listed.
        /// </summary>
        private static SleepSession[] GetNarcolepsy()
        {
            DateTime start1 = new DateTime(1991, 12, 13, 5, 0, 0);
            DateTime stop1 = new DateTime(1991, 12, 13, 6, 0, 0);
            SleepSession session1 = new SleepSession(start1, stop1);

            DateTime start2 = new DateTime(1991, 12, 13, 7, 0, 0);
            DateTime stop2 = new DateTime(1991, 12, 13, 8, 0, 0);
            SleepSession session2 = new SleepSession(start2, stop2);

            DateTime start3 = new DateTime(1991, 12, 13, 1, 0, 0);
            DateTime stop3 = new DateTime(1991, 12, 13, 4, 0, 0);
            SleepSession session3 = new SleepSession(start3, stop3);

            DateTime start4 = new DateTime(1991, 12, 13, 20, 0, 0);
            DateTime stop4 = new DateTime(1991, 12, 13, 21, 0, 0);
            SleepSession session4 = new SleepSession(start4, stop4);

            DateTime start5 = new DateTime(1991, 12, 13, 22, 30, 0);
            DateTime stop5 = new DateTime(1991, 12, 13, 23, 0, 0);
            SleepSession session5 = new SleepSession(start5, stop5);


            return new SleepSession[]{ session1, session2, session3, session4, session5 };
        }

        /// <summary>
        /// A single nine-hour session from midnight to 09:00.
        /// </summary>
        private static SleepSession GetTypical()
        {
            DateTime start1 = new DateTime(1991, 12, 13, 0, 0, 0);
            DateTime stop1 = new DateTime(1991, 12, 13, 9, 0, 0);
            SleepSession session1 = new SleepSession(start1, stop1);

            return session1;
        }

        /// <summary>
        /// An eight-hour session shifted late, from 04:00 to noon, on the same fixed day as the
        /// other presets so that every preset shares one date.
        /// </summary>
        private static SleepSession GetDelayedSleepPhase()
        {
            DateTime start1 = new DateTime(1991, 12, 13, 4, 0, 0);
            DateTime stop1 = new DateTime(1991, 12, 13, 12, 0, 0);
            SleepSession session1 = new SleepSession(start1, stop1);

            return session1;
        }
    }
}
