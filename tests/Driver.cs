using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Shleep_Logger.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shleep_Logger.Tests
{
    /// <summary>
    /// Drives the program as a user would: each test starts with no saved profile and default
    /// settings, and the dialogs that the code opens are answered by the test's own timer.
    /// </summary>
    public class Driver : IDisposable
    {
        public static readonly string ProfilesFolder = Path.Combine(Application.StartupPath, "Profiles");
        public static readonly string BackupFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Shleep Logger Profile Backup");

        public Driver()
        {
            Clean();
        }

        public void Dispose()
        {
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
                forms.Add(form);
            foreach (Form form in forms)
                form.Dispose();
            Clean();
        }

        private static void Clean()
        {
            foreach (string folder in new string[] { ProfilesFolder, BackupFolder })
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
            Settings.Default.Reset();
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        public static MainForm StartMainForm()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static void Click(Control root, string buttonName)
        {
            Find<Button>(root, buttonName).PerformClick();
        }

        public static Profile SavedProfile(string name, string description, params SleepSession[] sessions)
        {
            Profile profile = new Profile(name, description);
            profile.SleepSessions.AddRange(sessions);
            profile.SaveToFile(false);
            return profile;
        }

        /// <summary>
        /// Runs the action; each dialog that opens meanwhile is handed to answer, which closes it,
        /// and its text (a message box's message, else its caption) is returned.
        /// </summary>
        public static List<string> Answering(Action action, Action<Form> answer)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.Modal)
                        continue;
                    FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    texts.Add(message != null ? (string)message.GetValue(form) : form.Text);
                    answer(form);
                    break;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        public static List<string> Answering(Action action, DialogResult result)
        {
            return Answering(action, delegate(Form form) { form.DialogResult = result; });
        }

        /// <summary>
        /// Pumps messages until the condition holds, for work that ends on a later message.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }
    }
}
