/*
 * Checks that a Timeline paints sleep in the right hours by rendering it to a bitmap and sampling
 * one pixel per queried hour. ShowsSleepAt is the shared probe. The day test saves one session
 * that crosses midnight and moves the day picker across three dates. The preset test reads the
 * example-pattern timeline before and after picking another preset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Shleep_Logger.Tests
{
    public class TimelineTests : Driver
    {
        /// <summary>
        /// Whether the timeline, drawn as Printing draws it, shows sleep at that hour of the day.
        /// </summary>
        private static bool ShowsSleepAt(Timeline timeline, double hour)
        {
            using (Bitmap bitmap = new Bitmap(timeline.Width, timeline.Height))
            {
                timeline.DrawToBitmap(bitmap, timeline.ClientRectangle);
                // Maps hours 0 to 24 onto pixel columns 0 to Width-1, so with a width of 241, hour
                // 6.2 lands on column 62; the bar is sampled 10 pixels above the bottom edge.
                int x = (int)(hour * (timeline.Width - 1) / 24);
                return bitmap.GetPixel(x, timeline.Height - 10).ToArgb() == Color.SteelBlue.ToArgb();
            }
        }

        [Fact]
        public void OneDayShowsItsPartOfASessionThatCrossesMidnight()
        {
            SavedProfile("Alice", "first", new SleepSession(new DateTime(2026, 3, 1, 22, 0, 0), new DateTime(2026, 3, 2, 6, 30, 0)));
            MainForm form = StartMainForm();
            Find<ComboBox>(form, "profileComboBox").SelectedIndex = 0;
            Timeline timeline = Find<Timeline>(form, "dayTimeline");
            DateTimePicker day = Find<DateTimePicker>(form, "dayPicker");

            // The session runs from 22:00 to 06:30 the next morning, so on its start day only the
            // hours after 22:00 are filled.
            day.Value = new DateTime(2026, 3, 1);
            Assert.True(ShowsSleepAt(timeline, 23.5));
            Assert.False(ShowsSleepAt(timeline, 3.5));
            Assert.False(ShowsSleepAt(timeline, 21.5));

            // On the next day only the part up to 06:30 shows, and 6.2 and 6.8 sit on either side
            // of that end.
            day.Value = new DateTime(2026, 3, 2);
            Assert.True(ShowsSleepAt(timeline, 0.5));
            Assert.True(ShowsSleepAt(timeline, 6.2));
            Assert.False(ShowsSleepAt(timeline, 6.8));
            Assert.False(ShowsSleepAt(timeline, 23.5));

            day.Value = new DateTime(2026, 3, 3);
            Assert.False(ShowsSleepAt(timeline, 3.5));
        }

        [Fact]
        public void AnExamplePatternIsDrawnAtItsTimes()
        {
            MainForm form = StartMainForm();
            Timeline timeline = Find<Timeline>(form, "presetTimeline");
            Assert.True(ShowsSleepAt(timeline, 8.5));

            Find<ComboBox>(form, "presetComboBox").SelectedIndex = 2;

            Assert.False(ShowsSleepAt(timeline, 8.5));
            Assert.True(ShowsSleepAt(timeline, 2.5));
            Assert.True(ShowsSleepAt(timeline, 22.75));
            Assert.False(ShowsSleepAt(timeline, 12));
        }
    }
}
