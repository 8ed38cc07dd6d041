/*
 * Checks the printed report end to end. A profile is saved, opened in the main form and printed or
 * previewed through the form's buttons, and the PDF that results is read back with pdftotext and
 * pdfinfo. PrintToPdf clears the output folder, answers the print dialog and polls until a
 * finished file appears, so each test sees only its own job. One test checks the statistics
 * figures directly, with and without blank cycles.
 */
using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Shleep_Logger.Properties;
using Xunit;

namespace Shleep_Logger.Tests
{
    /// <summary>
    /// Printing goes to the default printer: stubs/printer.sh's PDF printer, which writes to ~/PDF.
    /// </summary>
    public class PrintingTests : Driver
    {
        private static readonly string PdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");

        // 1 March: 1h of a night to 7:00 on 2 March; 2 March: 7h of it and a 1h nap; 3 March: none;
        // 4 March: 4h. 11 of the 13 hours fall in the night.
        private static SleepSession[] FourDays()
        {
            return new SleepSession[] {
                new SleepSession(new DateTime(2026, 3, 1, 23, 0, 0), new DateTime(2026, 3, 2, 7, 0, 0)),
                new SleepSession(new DateTime(2026, 3, 2, 14, 0, 0), new DateTime(2026, 3, 2, 15, 0, 0)),
                new SleepSession(new DateTime(2026, 3, 4, 1, 0, 0), new DateTime(2026, 3, 4, 5, 0, 0)) };
        }

        /// <summary>
        /// Saves a profile, starts the main form and selects the only entry in the profile list to
        /// open it.
        /// </summary>
        private static MainForm OpenProfile(params SleepSession[] sessions)
        {
            SavedProfile("Alice", "Night shifts since March.", sessions);
            MainForm form = StartMainForm();
            Find<ComboBox>(form, "profileComboBox").SelectedIndex = 0;
            return form;
        }

        /// <summary>
        /// Each night runs from 23:00 to 6:00 the next day, one night a day, so 20 nights give 140
        /// hours and reach the 21st day.
        /// </summary>
        private static SleepSession[] Nights(int count)
        {
            SleepSession[] sessions = new SleepSession[count];
            for (int i = 0; i < count; i++)
                sessions[i] = new SleepSession(new DateTime(2026, 3, 1, 23, 0, 0).AddDays(i), new DateTime(2026, 3, 2, 6, 0, 0).AddDays(i));
            return sessions;
        }

        private static string Run(string program, string arguments)
        {
            // All output is read before waiting for exit, so that a full pipe cannot stall the
            // child process.
            Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        /// <summary>
        /// Clicks Print, answers OK in the print dialog and returns the PDF that the printer writes.
        /// </summary>
        private static string PrintToPdf(MainForm form)
        {
            // Any earlier PDF is removed, so the file picked below belongs to this job.
            if (Directory.Exists(PdfFolder))
                Directory.Delete(PdfFolder, true);
            Answering(delegate { Click(form, "printButton"); }, delegate(Form dialog) { dialog.AcceptButton.PerformClick(); });
            // The file appears only after the job is spooled, so messages are pumped for up to a
            // minute.
            WaitFor(delegate { return Directory.Exists(PdfFolder) && Directory.GetFiles(PdfFolder, "*.pdf").Length > 0; }, 60);
            string pdf = Directory.GetFiles(PdfFolder, "*.pdf")[0];
            // cups-pdf writes the file while the job ends.
            WaitFor(delegate { return Run("pdfinfo", "\"" + pdf + "\"").Contains("Pages:"); }, 30);
            return pdf;
        }

        [Fact]
        public void StatisticsOverCyclesWithAndWithoutTheBlankDay()
        {
            Stats stats = new Profile("Alice", string.Empty).Statistics;
            Assert.Equal(TimeSpan.Zero, stats.AverageTimeSlept);
            Assert.Equal(0, stats.LeastSessionsInCycle);
            // With no sessions, the averages, the extremes and both percentages are all zero.
            Assert.Equal(0, stats.PercentOfNightSleep + stats.PercentOfDaySleep);

            Profile profile = new Profile("Alice", string.Empty);
            profile.SleepSessions.AddRange(FourDays());
            stats = profile.Statistics;
            Assert.Equal(TimeSpan.FromHours(13), stats.TimeSlept);
            // The night hours are 7 from the first night and 4 from the early-morning session, 11
            // of 13, which rounds from 84.6 to 85; the day share is the 15 that is left.
            Assert.Equal(85, stats.PercentOfNightSleep);
            Assert.Equal(15, stats.PercentOfDaySleep);
            Assert.Equal(TimeSpan.FromHours(8), stats.MostSleepInACycle);
            Assert.Equal(2, stats.MostSessionsInCycle);

            // The blank third day counts as a cycle of zero: cycles of 1, 8, 0 and 4 hours average
            // 13/4, and the least sleep and the fewest sessions are both 0.
            Assert.Equal(TimeSpan.FromHours(13.0 / 4), stats.AverageTimeSlept);
            Assert.Equal(TimeSpan.Zero, stats.LeastSleepInACycle);
            Assert.Equal(0, stats.LeastSessionsInCycle);
            Assert.Equal(1, stats.AverageSessionsInCycle);

            // The setting is read on each property read, so the same object now skips the blank
            // day: 13 hours over 3 cycles, a least of 1 hour, and session counts of 1, 2 and 1
            // averaging 1.33.
            Settings.Default.ignoreBlankCycles = true;
            Assert.Equal(TimeSpan.FromHours(13.0 / 3), stats.AverageTimeSlept);
            Assert.Equal(TimeSpan.FromHours(1), stats.LeastSleepInACycle);
            Assert.Equal(1, stats.LeastSessionsInCycle);
            Assert.Equal(1.33, stats.AverageSessionsInCycle);

            // A day inside a session counts whole; days before or after it count nothing.
            SleepSession twoNights = new SleepSession(new DateTime(2026, 3, 1, 23, 0, 0), new DateTime(2026, 3, 3, 6, 0, 0));
            Assert.Equal(TimeSpan.FromDays(1), twoNights.GetSessionDuration(new DateTime(2026, 3, 2)));
            Assert.Equal(TimeSpan.Zero, twoNights.GetSessionDuration(new DateTime(2026, 2, 28)));
            Assert.Equal(TimeSpan.Zero, twoNights.GetSessionDuration(new DateTime(2026, 3, 4)));
        }

        [Fact]
        public void PrintTheReportOverSeveralPages()
        {
            // Twenty 7-hour nights give 140 hours, printed as 5 days, 20 hours, with dates from
            // the first day to the 21st, which fills two pages.
            MainForm form = OpenProfile(Nights(20));
            Find<TextBox>(form, "printTitleTextBox").Text = "Alice in March";

            string pdf = PrintToPdf(form);

            string firstPage = Run("pdftotext", "-f 1 -l 1 \"" + pdf + "\" -");
            // Mono gives no printable area, so the centred title starts left of the page.
            Assert.EndsWith(" March", firstPage.Split('\n')[0]);
            Assert.Contains("Description: Night shifts since March.", firstPage);
            Assert.Contains("Time slept: 5 days, 20 hours", firstPage);
            Assert.Contains(new DateTime(2026, 3, 1).ToLongDateString(), firstPage);
            string all = Run("pdftotext", "\"" + pdf + "\" -");
            Assert.Contains(new DateTime(2026, 3, 21).ToLongDateString(), all);
            // The report stops at the last day that a session touches.
            Assert.DoesNotContain(new DateTime(2026, 3, 22).ToLongDateString(), all);
            Assert.Matches(@"Pages:\s+2\n", Run("pdfinfo", "\"" + pdf + "\""));
        }

        [Fact]
        public void PreviewShowsTheSameReportEachTime()
        {
            MainForm form = OpenProfile(Nights(20));
            // The one document is preview-printed twice; equal page counts show that nothing left
            // over from the first run shortens the second.
            int[] pageCounts = new int[2];

            Answering(delegate { Click(form, "printPreviewButton"); }, delegate(Form dialog)
            {
                PrintDocument document = ((PrintPreviewDialog)dialog).Document;
                for (int i = 0; i < 2; i++)
                {
                    PreviewPrintController controller = new PreviewPrintController();
                    document.PrintController = controller;
                    document.Print();
                    pageCounts[i] = controller.GetPreviewPageInfo().Length;
                }
                dialog.Close();
            });

            Assert.Equal(new int[] { 2, 2 }, pageCounts);
        }

        [Fact]
        public void LandscapeChosenInPageSetupGivesALandscapePrint()
        {
            MainForm form = OpenProfile(FourDays());
            Answering(delegate { Click(form, "pageSetupButton"); }, delegate(Form dialog)
            {
                Find<RadioButton>(dialog, "radio_landscape").Checked = true;
                dialog.AcceptButton.PerformClick();
            });

            string info = Run("pdfinfo", "\"" + PrintToPdf(form) + "\"");
            // The page size asserted is wider than it is tall, which shows the orientation chosen
            // in page setup reached the print job.
            Assert.Matches(@"Page size:\s+841 x 594 pts", info);
        }
    }
}
