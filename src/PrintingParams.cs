using System;

namespace Shleep_Logger
{
    /// <summary>
    /// What the printed report holds: its title, the days from FromDate up to but not including
    /// ToDate, and whether the description and the statistics are printed.
    /// </summary>
    internal class PrintingParams
    {
        private string _title = string.Empty;
        private DateTime _fromDate;
        private DateTime _toDate;
        private bool _printDescription;
        private bool _printStatistics;

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value; }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set { _toDate = value; }
        }

        public bool PrintDescription
        {
            get { return _printDescription; }
            set { _printDescription = value; }
        }

        public bool PrintStatistics
        {
            get { return _printStatistics; }
            set { _printStatistics = value; }
        }
    }
}
