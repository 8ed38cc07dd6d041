/*
 * Tests the update check end to end against a local HttpListener that answers at the address in
 * the updatePageLink setting. Serve replies to each request with whatever _page holds and then
 * re-arms itself, so one listener serves every check in turn. CheckForUpdates swaps in a page,
 * clicks the update button and returns the messages the form shows, cancelling each one. The test
 * walks through newer, beta, alpha, older and unparsable versions, then stops the listener to get
 * the retrieval-failure message.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Shleep_Logger.Properties;
using Xunit;

namespace Shleep_Logger.Tests
{
    /// <summary>
    /// Serves the update page where the setting updatePageLink points, as stubs/update-page.sh does.
    /// </summary>
    public class UpdateTests : Driver
    {
        private string _page;

        private void Serve(IAsyncResult result)
        {
            HttpListener listener = (HttpListener)result.AsyncState;
            // Stopping the listener still completes the pending BeginGetContext, so the callback
            // returns here instead of ending a request on a stopped listener.
            if (!listener.IsListening)
                return;
            HttpListenerContext context = listener.EndGetContext(result);
            byte[] body = Encoding.UTF8.GetBytes(_page);
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
            listener.BeginGetContext(new AsyncCallback(Serve), listener);
        }

        private List<string> CheckForUpdates(MainForm form, string page)
        {
            _page = page;
            bool answered = false;
            return Answering(delegate
            {
                Click(form, "updateButton");
                // The dialog handler sets the flag and dismisses the dialog with Cancel, and the
                // click waits on that flag using WaitFor's limit of 20.
                WaitFor(delegate { return answered; }, 20);
            }, delegate(Form dialog) { answered = true; dialog.DialogResult = DialogResult.Cancel; });
        }

        [Fact]
        public void CheckForUpdatesAgainstThePage()
        {
            Assembly program = typeof(MainForm).Assembly;
            Assert.Equal("Shleep Logger", program.GetName().Name);
            Assert.Matches(@"^\d\.\d\.\d\.\d$", program.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion);

            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            MainForm form = StartMainForm();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(new Uri(Settings.Default.updatePageLink).GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            listener.BeginGetContext(new AsyncCallback(Serve), listener);
            // The version sits between [ver] markers, and a trailing b or a adds the beta or alpha
            // note to the message.
            string line = "<p>Shleep Logger=[ver]{0}[ver]</p>";
            string newer = "A newer version is available, click OK to download.";

            Assert.Equal(new string[] { newer }, CheckForUpdates(form, string.Format(line, "1.0.1.0")));
            Assert.Equal(new string[] { newer + "\n\nNote: The version you are downloading is in beta and may have a few bugs." }, CheckForUpdates(form, string.Format(line, "1.1.0.0b")));
            Assert.Equal(new string[] { newer + "\n\nNote: The version you are downloading is in alpha and may be a bit unstable." }, CheckForUpdates(form, string.Format(line, "2.0.0.0a")));
            Assert.Equal(new string[] { "Your version of Shleep Logger is up to date!" }, CheckForUpdates(form, string.Format(line, "0.9.0.0")));
            Assert.Equal(new string[] { "Unable to find valid update info, sorry for the inconvenience!" }, CheckForUpdates(form, "no version here"));

            listener.Stop();
            Assert.Equal(new string[] { "Could not retrieve data from update page!\nYou can check manually on developers site" }, CheckForUpdates(form, string.Empty));
        }
    }
}
