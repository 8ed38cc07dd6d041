/*
 * Prints a profile's sleep report through a PrintDocument: a centred title, an optional wrapped
 * description and an optional statistics block on the first page, then one timeline image per day
 * from FromDate onward, flowing across pages. Layout state lives in fields. _yPos is the vertical
 * cursor that every Draw method reads and advances. _printingDate is the next day to draw and
 * persists between PrintPage events, so each page resumes where the last one stopped. BeginPrint
 * resets this state so each print or preview starts over. One Timeline control is reused to render
 * every day and to supply the Graphics used to measure text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Collections.Generic;

namespace Shleep_Logger
{
    internal class Printing : IDisposable
    {
        Profile _profile;
        PrintingParams _printingParams;
        PrintDocument _printDocument = new PrintDocument();
        PrintDialog _printDialog = new PrintDialog();
        /// <summary>
        /// Reused for every day: resized to the page width, filled with one day's sessions and
        /// copied to a bitmap; it also lends its Graphics for text measurement.
        /// </summary>
        Timeline _timeline = new Timeline();
        Font _font;

        /// <summary>
        /// Next day to draw; kept across PrintPage calls so a new page continues with the day the
        /// previous page stopped at.
        /// </summary>
        DateTime _printingDate;
        /// <summary>
        /// Height of one line of _font, measured once and used as the line step for headers and
        /// description lines.
        /// </summary>
        float _textHeight;
        float _marginX;
        /// <summary>
        /// Vertical cursor in page units; each Draw method draws at it and then moves it down by
        /// the space it used.
        /// </summary>
        float _yPos;
        /// <summary>
        /// Pages drawn in the current job; zero marks the first page, the only one that gets the
        /// title, description and statistics.
        /// </summary>
        int _pagesPrinted;

        public Printing(Profile profile, PrintingParams printingParams)
        {
            _printingParams = printingParams;
            _printingDate = _printingParams.FromDate;

            _printDocument.DocumentName = printingParams.Title;

            _profile = profile;
            _timeline.Width = (int)PrintingWidth;
            _timeline.BackColor = Color.White;

            _printDialog.Document = _printDocument;
            _font = new Font(FontFamily.GenericSansSerif, 12.0f);
            // Measuring a sample of capitals, symbols and digits gives one line's height; a
            // Graphics is needed for that, so one is borrowed from the timeline control.
            using (Graphics graphics = _timeline.CreateGraphics())
                _textHeight = graphics.MeasureString("ABCD!@#123", _font).Height;

            // PrintPage is raised once per page for as long as the handler leaves HasMorePages set
            // to true.
            _printDocument.PrintPage += new PrintPageEventHandler(_printDoc_PrintPage);
            _printDocument.BeginPrint += new PrintEventHandler(_printDoc_BeginPrint);
        }

        // Each print job, a preview's included, starts again at the title and FromDate, with the
        // timelines as wide as the page that page setup last chose.
        private void _printDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            _timeline.Width = (int)PrintingWidth;
            _printingDate = _printingParams.FromDate;
            _pagesPrinted = 0;
        }

        public void Print()
        {
            try
            {
                // The dialog is bound to _printDocument, so the printer chosen in it is the one
                // Print uses.
                if (_printDialog.ShowDialog() == DialogResult.OK)
                    _printDocument.Print();
            }
            catch (InvalidPrinterException x)
            {
                // An invalid printer is reported in a message box instead of being thrown to the
                // caller.
                MessageBox.Show(x.Message);
            }
        }

        private void _printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Each page starts its cursor at the top-left of that page's margin bounds.
            _marginX = e.MarginBounds.X;
            _yPos = e.MarginBounds.Y;

            if (_pagesPrinted == 0)
            {
                DrawTitle(e.Graphics);
                DrawDescription(e.Graphics);
                DrawSleepStats(e.Graphics);
            }

            // DrawTimelineData sets HasMorePages when the next day no longer fits on the page.
            DrawTimelineData(e.Graphics, e);

            _pagesPrinted++;
        }

        private void DrawTitle(Graphics graphics)
        {
            Font titleFont = new Font(FontFamily.GenericSansSerif, 15);
            SizeF titleSize = graphics.MeasureString(_printingParams.Title, titleFont);
            // For example, with a printable width of 800 and a title 200 wide, the centre is 400
            // and the title starts at 300.
            float titleX = _printDocument.DefaultPageSettings.PrintableArea.Width / 2;

            // subtract half the width to make sure the title doesn't start in the middle.
            titleX -= titleSize.Width / 2;

            PointF titleLocation = new PointF(titleX, _yPos);
            graphics.DrawString(_printingParams.Title, titleFont, Brushes.Black, titleLocation);
            // Advancing by twice the title's height leaves a blank line's worth of space below it.
            _yPos += titleSize.Height * 2;
            titleFont.Dispose();
        }

        private void DrawDescription(Graphics graphics)
        {
            if (_printingParams.PrintDescription && !string.IsNullOrEmpty(_profile.Description))
            {
                // The label is joined before wrapping, so its width counts toward the first line.
                List<string> lines = GetPrintableLines("Description: " + _profile.Description);
                foreach (string line in lines)
                {
                    PointF location = new PointF(_marginX, _yPos);
                    graphics.DrawString(line, _font, Brushes.Black, location);
                    _yPos += _textHeight;
                }

                // add a bit of extra space.
                _yPos += _textHeight;
            }
        }

        private void DrawSleepStats(Graphics graphics)
        {
            if (_printingParams.PrintStatistics)
            {
                // give some extra space because the text uses a larger size.
                float spaceCorrection = _textHeight * 1.2f;
                Font smallerFont = new Font(_font.FontFamily, 10f);

                graphics.DrawString("Sleep statistics:", _font, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection * 1.5f;


                string data = "Time slept: " + Misc.ToReadableString(_profile.Statistics.TimeSlept);
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection;

                data = "Average time slept per cycle: " + Misc.ToReadableString(_profile.Statistics.AverageTimeSlept);
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection;

                data = "Percent of time slept at night: " + _profile.Statistics.PercentOfNightSleep.ToString() + "%";
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection;

                data = "Percent of time slept in the day: " + _profile.Statistics.PercentOfDaySleep.ToString() + "%";
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection;

                data = "Most sleep in a cycle: " + Misc.ToReadableString(_profile.Statistics.MostSleepInACycle);
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection;

                data = "Least sleep in a cycle: " + Misc.ToReadableString(_profile.Statistics.LeastSleepInACycle);
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection;

                data = "Most ocurrences of sleep In a cycle: " + _profile.Statistics.MostSessionsInCycle.ToString();
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection;

                data = "Least ocurrences of sleep In a cycle: " + _profile.Statistics.LeastSessionsInCycle.ToString();
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection;

                data = "Average ocurrences of sleep In a cycle: " + _profile.Statistics.AverageSessionsInCycle.ToString();
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection;

                data = "Earliest submission: " + _profile.EarliestSessionDate.ToLongDateString();
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection;

                data = "Latest submission: " + _profile.LatestSessionDate.ToLongDateString();
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection;

                // The log duration is the span from the earliest to the latest session date.
                TimeSpan duration = _profile.LatestSessionDate - _profile.EarliestSessionDate;
                data = "Total log duration: " + Misc.ToReadableString(duration);
                graphics.DrawString(data, smallerFont, Brushes.Black, new PointF(_marginX, _yPos));
                _yPos += spaceCorrection * 2;
                smallerFont.Dispose();
            }
        }

        private void DrawTimelineData(Graphics graphics, PrintPageEventArgs args)
        {
            // Days are drawn while the date is before ToDate, so a day whose date-time equals
            // ToDate is not drawn.
            while (_printingDate < _printingParams.ToDate)
            {
                // if the next timeline will get cut off, go to next page.
                if (_yPos + _timeline.Height >= args.MarginBounds.Bottom)
                {
                    // _printingDate is left unchanged here, so the next page begins with the same
                    // day.
                    args.HasMorePages = true;
                    _yPos = args.MarginBounds.Y;
                    break;
                }

                SleepSession[] sessions = Profile.GetSessionsFromDay(_printingDate, _profile.SleepSessions);
                _timeline.DateDisplayed = _printingDate.Date;

                // skip the day if it has no sessions and settings call for it
                if (Properties.Settings.Default.ignoreBlankCycles && sessions.Length == 0)
                {
                    // A skipped day advances the date without using any vertical space.
                    _printingDate = _printingDate.AddDays(1);
                    continue;
                }

                string header = _printingDate.Date.ToLongDateString();
                DrawTimelineHeader(graphics, header);

                _timeline.GraphSessions(sessions);
                // The control is rendered into a bitmap of its client size, drawn at the cursor,
                // then disposed.
                Bitmap bitmap = new Bitmap(_timeline.ClientRectangle.Width, _timeline.ClientRectangle.Height);
                _timeline.DrawToBitmap(bitmap, _timeline.ClientRectangle);

                // Adding 0.5 before the int cast rounds positive coordinates to the nearest whole
                // unit, e.g. 100.6 becomes 101.
                Point offset = new Point((int)(_marginX + 0.5f), (int)(_yPos + 0.5f));
                graphics.DrawImageUnscaled(bitmap, offset);
                bitmap.Dispose();
                _yPos += _timeline.Height;

                _printingDate = _printingDate.AddDays(1);
            }
        }

        private void DrawTimelineHeader(Graphics graphics, string header)
        {
            PointF location = new PointF(_marginX, _yPos);
            graphics.DrawString(header, _font, Brushes.Black, location);
            _yPos += _textHeight;
        }

        private List<string> GetPrintableLines(string text)
        {
            // Removing carriage returns lets a CRLF pair act as a single '\n' break.
            text = text.Replace("\r", string.Empty);
            float width = PrintingWidth;


            List<string> lines = new List<string>();
            int start = 0;
            int i = 1;

            while (++i < text.Length)
            {
                if (text[i] == '\n')
                {
                    // start moves onto the newline itself; Trim drops it from the next line.
                    lines.Add(text.Substring(start, i - start).Trim());
                    start = i;
                    continue;
                }

                string current = text.Substring(start, i - start);

                // Each growing prefix is measured in _font until it reaches the printable width.
                if (GetStringWidth(current) >= width)
                {
                    // oldPos marks the last index before the width was reached, used as a hard
                    // break if no space is found.
                    int oldPos = i - 1;

                    // Walks back to the nearest space and ends the line there; the space is left
                    // for Trim to remove from the next line.
                    while (i-- > 0)
                    {
                        if (text[i] == ' ')
                        {
                            int subStringLen = i - start;
                            lines.Add(text.Substring(start, subStringLen).Trim());
                            start = i;
                            break;
                        }
                        else if (i == start + 1)
                        {
                            // No space between start+1 and the overflow, so the line is cut at
                            // oldPos and scanning resumes from there.
                            int subStringLen = oldPos - start;
                            lines.Add(text.Substring(start, subStringLen).Trim());
                            start = i = oldPos;
                            break;
                        }
                    }
                }
            }

            // If no break was made, the whole text is one line, untrimmed; otherwise the remainder
            // after the last break becomes the final line.
            if (lines.Count == 0)
                lines.Add(text);
            else
                lines.Add(text.Substring(start).Trim());

            return lines;
        }

        private float GetStringWidth(string line)
        {
            // Every call creates and disposes a Graphics, once per character scanned while
            // wrapping.
            using (Graphics graphics = _timeline.CreateGraphics())
                return graphics.MeasureString(line, _font).Width;
        }

        // determine the printing width
        private float PrintingWidth
        {
            get
            {
                // In landscape the paper's height is the horizontal extent. For example, 850x1100
                // paper with 100 margins gives 650 in portrait and 900 in landscape.
                if (_printDocument.DefaultPageSettings.Landscape)
                    return _printDocument.DefaultPageSettings.PaperSize.Height - _printDocument.DefaultPageSettings.Margins.Left - _printDocument.DefaultPageSettings.Margins.Right;

                return _printDocument.DefaultPageSettings.PaperSize.Width - _printDocument.DefaultPageSettings.Margins.Left - _printDocument.DefaultPageSettings.Margins.Right;
            }
        }

        public void ShowPrintPreview()
        {
            // IsValid is false when no usable printer is configured, so the preview is not opened.
            if (_printDocument.PrinterSettings.IsValid)
            {
                PrintPreviewDialog printPrevDlg = new PrintPreviewDialog();
                // The preview is 800 wide and as tall as the primary screen's working area.
                printPrevDlg.ClientSize = new Size(800, Screen.PrimaryScreen.WorkingArea.Height);
                printPrevDlg.Document = _printDocument;
                printPrevDlg.ShowDialog();
                printPrevDlg.Dispose();
            }
            else
            {
                MessageBox.Show("No Printer");
            }
        }

        public void ShowPageSetupDialog()
        {
            if (_printDocument.PrinterSettings.IsValid)
            {
                PageSetupDialog pageSetupDlg = new PageSetupDialog();
                pageSetupDlg.Document = _printDocument;
                // Choices made in the dialog are written into _printDocument's default page
                // settings; the next BeginPrint reads the new width from them.
                pageSetupDlg.ShowDialog();
                pageSetupDlg.Dispose();
            }
            else
            {
                MessageBox.Show("No Printer");
            }
        }

        public void Dispose()
        {
            // Releases the timeline control, the shared font, the print dialog and the document
            // created in the constructor.
            _timeline.Dispose();
            _font.Dispose();
            _printDialog.Dispose();
            _printDocument.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
