using System;
using System.Drawing;
using System.Windows.Forms;

namespace Shleep_Logger
{
    /// <summary>
    /// A bar for the 24 hours of DateDisplayed with hour marks, and each graphed session as a block
    /// from its start to its stop time of day. All is painted in OnPaint, so DrawToBitmap draws it.
    /// </summary>
    public class Timeline : UserControl
    {
        private const int BarTop = 14;

        private DateTime _dateDisplayed = DateTime.Today;
        private SleepSession[] _sessions = new SleepSession[0];

        public Timeline()
        {
            this.Height = 40;
        }

        public void GraphSessions(SleepSession[] sessions)
        {
            _sessions = sessions;
            Invalidate();
        }

        /// <summary>
        /// A session that crosses midnight counts only its part on DateDisplayed; one that starts
        /// and stops on one date keeps its times whatever DateDisplayed is.
        /// </summary>
        private float GetHour(SleepSession session, bool stop)
        {
            if (session.TimeStarted.Date != session.TimeStopped.Date)
            {
                if (!stop && session.TimeStarted.Date < _dateDisplayed.Date)
                    return 0;
                if (stop && session.TimeStopped.Date > _dateDisplayed.Date)
                    return 24;
            }
            return (float)(stop ? session.TimeStopped : session.TimeStarted).TimeOfDay.TotalHours;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            float hourWidth = (this.Width - 1) / 24f;
            int barHeight = this.Height - BarTop - 1;

            foreach (SleepSession session in _sessions)
            {
                float start = GetHour(session, false);
                float stop = GetHour(session, true);
                if (stop > start)
                    graphics.FillRectangle(Brushes.SteelBlue, start * hourWidth, BarTop, (stop - start) * hourWidth, barHeight);
            }

            using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
            {
                for (int hour = 0; hour <= 24; hour++)
                {
                    float x = hour * hourWidth;
                    graphics.DrawLine(Pens.Gray, x, BarTop, x, BarTop + barHeight);
                    if (hour % 2 == 0 && hour < 24)
                        graphics.DrawString(hour.ToString(), font, Brushes.Black, x, 0);
                }
            }
            graphics.DrawRectangle(Pens.Black, 0, BarTop, this.Width - 1, barHeight);
        }

        public DateTime DateDisplayed
        {
            get { return _dateDisplayed; }
            set { _dateDisplayed = value; }
        }
    }
}
