/*
 * Checks a web page for a newer release of this application and offers to open a download link.
 * BeginChecking downloads the page asynchronously. The completion handler finds a
 * "ProductName=[ver]x.x.x.x[ver]" tag, optionally with an a or b suffix, turns that version and
 * the running one into integers, and passes them to CheckVersions. CheckVersions then shows either
 * an update prompt or an up-to-date notice. All user-facing text lives in settable fields.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Diagnostics;


namespace Shleep_Logger
{
    class UpdateChecker
    {
        private string _downloadLink;
        private string _updatePageLink;

        private string _downloadErrorMsg = "Could not retrieve data from update page!\nYou can check manually on developers site";
        private string _newVersionMsg = "A newer version is available, click OK to download.";
        private string _betaDownloadMsg = "\n\nNote: The version you are downloading is in beta and may have a few bugs.";
        private string _alphaDownloadMsg = "\n\nNote: The version you are downloading is in alpha and may be a bit unstable.";
        /// <summary>
        /// {0} is filled with Application.ProductName.
        /// </summary>
        private string _upToDateMsg = "Your version of {0} is up to date!";
        private string _downloadLinkErrorMsg = "Could not navigate to download location";
        private string _scanErrorMsg = "Unable to find valid update info, sorry for the inconvenience!";


        public UpdateChecker(string downloadLink, string updatePageLink)
        {
            _downloadLink = downloadLink;
            _updatePageLink = updatePageLink;
        }

        /// <summary>
        /// Returns immediately; the result arrives later through DownloadStringCompleted.
        /// </summary>
        public void BeginChecking()
        {
            WebClient webClient = new WebClient();
            webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(webClient_DownloadStringCompleted);
            webClient.DownloadStringAsync(new Uri(_updatePageLink));
        }

        void webClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // e.Result is read only when Error is null, because reading it after a failed download
            // throws.
            if (e.Error != null || String.IsNullOrEmpty(e.Result))
            {
                MessageBox.Show(_downloadErrorMsg);
                return; 
            }

            // Each version part must be a single digit, and the status group accepts nothing, "a"
            // or "b". A page without the tag gives an empty version and the scan error.
            string pattern = Application.ProductName + @"=\[ver\](?<version>\d\.\d\.\d\.\d)(?<status>|a|b)\[ver\]";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(e.Result);
            
            string availableVersion = match.Groups["version"].Value;
            string availableVersionStatus = match.Groups["status"].Value;

            if (String.IsNullOrEmpty(availableVersion))
            {
                ShowError();
                return;
            }
            
            int intAvailableVersion = VersionToInt(availableVersion);
            int intAppVersion = VersionToInt(Application.ProductVersion);

            // Only the available version is checked for a parse failure; an unparsable running
            // version counts as 0 and is therefore treated as older.
            if (intAvailableVersion == 0)
            {
                ShowError();
                return;
            }

            CheckVersions(intAppVersion, intAvailableVersion, availableVersionStatus);
        }

        private void CheckVersions(int appVersion, int latestVersion, string status)
        {
            if (appVersion < latestVersion)
            {
                string msg = _newVersionMsg;

                if (status == "b")
                    msg += _betaDownloadMsg;
                else if (status == "a" || latestVersion < 1000)
                    msg += _alphaDownloadMsg;

                DialogResult result = MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                // Cancel closes the prompt without opening anything.
                if (result == DialogResult.OK)
                    GoToDownloadLocation();
            }
            else
            {
                string msg = String.Format(_upToDateMsg, Application.ProductName);
                MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Process.Start hands the link to the shell, so a URL opens in the default browser; any
        /// failure shows the link error instead.
        /// </summary>
        private void GoToDownloadLocation()
        {
            try
            {
                Process.Start(_downloadLink);
            }
            catch
            {
                MessageBox.Show(_downloadLinkErrorMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Returns 0 when the dot-free text is not a valid int.
        /// </summary>
        private static int VersionToInt(string version)
        {
            version = version.Replace(".", string.Empty);
            int intVersion = 0;
            int.TryParse(version, out intVersion);
            return intVersion;
        }

        private void ShowError()
        {
            MessageBox.Show(_scanErrorMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// These setters let callers change the links and messages after construction, as long as
        /// they do so before BeginChecking runs.
        /// </summary>
        public string DownloadLink
        {
            get { return _downloadLink; }  
            set { _downloadLink = value; }
        }

        public string UpdatePageToScan
        {
            get { return _updatePageLink; }  
            set { _updatePageLink = value; }
        }

        public string DownloadErrorMessage
        {
            get { return _downloadErrorMsg; }
            set { _downloadErrorMsg = value; }
        }

        public string NewVersionMessage
        {
            get { return _newVersionMsg; }
            set { _newVersionMsg = value; }
        }

        public string BetaDownloadMessage
        {
            get { return _betaDownloadMsg; }
            set { _betaDownloadMsg = value; }
        }

        public string AlphaDownloadMessage
        {
            get { return _alphaDownloadMsg; }
            set { _alphaDownloadMsg = value; }
        }

        public string UpToDateMessage
        {
            get { return _upToDateMsg; }
            set { _upToDateMsg = value; }
        }

        public string DownloadLinkError
        {
            get { return _downloadLinkErrorMsg; }
            set { _downloadLinkErrorMsg = value; }
        }

        public string ScanErrorMessage
        {
            get { return _scanErrorMsg; }
            set { _scanErrorMsg = value; }
        }
    }


}
