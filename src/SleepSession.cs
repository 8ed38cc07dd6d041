/*
 * Holds one sleep period as start and stop times, plus a three-state dream flag and free-text
 * notes, and is marked serializable. GetSessionDuration splits the period by calendar day, so one
 * session can count toward each date it touches.
 */
using System;
using System.Windows.Forms;

namespace Shleep_Logger
{
    [Serializable]
    public class SleepSession
    {
        DateTime _timeStarted;
        DateTime _timeStopped;
        /// <summary>
        /// Indeterminate means no answer was recorded; DreamedText then returns an empty string.
        /// </summary>
        CheckState _dreamed = CheckState.Indeterminate;
        string _notes = string.Empty;

        public SleepSession(DateTime timeStarted, DateTime timeStopped)
        {
            _timeStarted = timeStarted;
            _timeStopped = timeStopped;
        }

        /// <summary>
        /// For a session from 22:00 on day 1 to 06:00 on day 2: day 1 takes the second branch, 24h
        /// minus 22h, giving 2h; day 2 takes the first branch and gets 6h; any other date gets
        /// zero.
        /// </summary>
        public TimeSpan GetSessionDuration(DateTime date)
        {
            TimeSpan result = new TimeSpan();

            // Started on an earlier day, so only the time from midnight up to the stop counts; a
            // period covering the whole date yields the whole day.
            if (TimeStarted.Date < date.Date && TimeStopped.Date >= date.Date)
                result += TimeStopped.Date > date.Date ? TimeSpan.FromDays(1) : TimeStopped.TimeOfDay;

            else if (TimeStarted.Date == date.Date && TimeStopped.Date > date.Date)
                result += (TimeSpan.FromDays(1) - TimeStarted.TimeOfDay);

            else if (TimeStarted.Date == date.Date)
                if (TimeStopped.Date == date.Date)
                    result += TimeStopped - TimeStarted;

            return result;
        }

        internal CheckState Dreamed
        {
            get { return _dreamed; }
            set { _dreamed = value; }
        }

        internal string DreamedText
        {
            get
            {
                if (_dreamed == CheckState.Checked)
                    return "Yes";
                else if (_dreamed == CheckState.Unchecked)
                    return "No";
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Unlike GetSessionDuration, this and Duration cover the whole period regardless of how
        /// many days it spans.
        /// </summary>
        internal double DurationInMins
        {
            get { return (_timeStopped - _timeStarted).TotalMinutes; }
        }

        internal string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        internal DateTime TimeStarted
        {
            get { return _timeStarted; }
            set { _timeStarted = value; }
        }

        internal DateTime TimeStopped
        {
            get { return _timeStopped; }
            set { _timeStopped = value; }
        }

        internal TimeSpan Duration
        {
            get { return TimeStopped - TimeStarted; }
        }
    }
}
