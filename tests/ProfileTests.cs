/*
 * Covers the profile workflow as a user meets it: the saved profiles listed at start, the clean
 * argument, creating a profile and its two refusals, opening a saved profile and saving changes.
 * The first two tests run the program's entry point itself, which blocks in its message loop until
 * its window closes. The others build the main form through the Driver helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Shleep_Logger.Tests
{
    public class ProfileTests : Driver
    {
        [Fact]
        public void StartListsTheSavedProfiles()
        {
            SavedProfile("Alice", "first");
            SavedProfile("Bob", "second");
            List<string> listed = new List<string>();

            // The entry point does not return while its window is open, so a one-shot timer reads
            // the profile list from the first open form and then closes it, which ends the call.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 300;
            timer.Tick += delegate
            {
                timer.Stop();
                foreach (Form form in Application.OpenForms)
                {
                    foreach (Profile profile in Find<ComboBox>(form, "profileComboBox").Items)
                        listed.Add(profile.ProfileName);
                    form.Close();
                    break;
                }
            };
            timer.Start();
            typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            timer.Dispose();

            // Sorted so the check does not depend on the order in which profiles are listed.
            listed.Sort();
            Assert.Equal(new string[] { "Alice", "Bob" }, listed);
        }

        [Fact]
        public void StartWithAnArgumentDeletesTheProfilesAndOpensNoWindow()
        {
            SavedProfile("Alice", "first");

            // Given an argument, the entry point removes the profiles folder and returns without
            // showing a window.
            typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { "clean" } });

            Assert.False(Directory.Exists(ProfilesFolder));
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void CreateAProfileAndTheTwoRefusals()
        {
            MainForm form = StartMainForm();
            Find<TextBox>(form, "newNameTextBox").Text = "Night/Owl?";
            Find<TextBox>(form, "newDescriptionTextBox").Text = "Sleeps late";
            Click(form, "newProfileButton");

            // The '/' and '?' characters are dropped from the name, so both the file and the
            // listed name are NightOwl.
            Assert.True(File.Exists(Path.Combine(ProfilesFolder, "NightOwl.profile")));
            Assert.Equal("Sleeps late", Find<TextBox>(form, "descriptionTextBox").Text);
            Assert.Equal("NightOwl", ((Profile)Find<ComboBox>(form, "profileComboBox").SelectedItem).ProfileName);

            List<string> emptyName = Answering(delegate { Find<TextBox>(form, "newNameTextBox").Text = "?/*"; Click(form, "newProfileButton"); }, DialogResult.OK);
            List<string> takenName = Answering(delegate { Find<TextBox>(form, "newNameTextBox").Text = "Night*Owl"; Click(form, "newProfileButton"); }, DialogResult.OK);

            Assert.Equal(new string[] { "Please enter a name for the profile." }, emptyName);
            Assert.Equal(new string[] { "A profile named NightOwl already exists." }, takenName);
            // Neither refusal writes a file or adds an entry to the list.
            Assert.Single(Directory.GetFiles(ProfilesFolder));
            Assert.Single(Find<ComboBox>(form, "profileComboBox").Items);
        }

        [Fact]
        public void OpenASavedProfileAfterARestart()
        {
            SleepSession session = new SleepSession(new DateTime(2026, 3, 1, 23, 0, 0), new DateTime(2026, 3, 2, 7, 0, 0));
            session.Notes = "woke once";
            SavedProfile("Alice", "shift work", session);

            MainForm form = StartMainForm();
            Find<ComboBox>(form, "profileComboBox").SelectedIndex = 0;

            Assert.Equal("shift work", Find<TextBox>(form, "descriptionTextBox").Text);
            ListView sessions = Find<ListView>(form, "sessionsListView");
            Assert.Single(sessions.Items);
            // The notes appear in the fifth column of the sessions list.
            Assert.Equal("woke once", sessions.Items[0].SubItems[4].Text);
        }

        [Fact]
        public void SaveTheOpenProfile()
        {
            SavedProfile("Alice", "first");
            MainForm form = StartMainForm();
            Find<ComboBox>(form, "profileComboBox").SelectedIndex = 0;
            Find<DateTimePicker>(form, "startPicker").Value = new DateTime(2026, 3, 1, 23, 0, 0);
            Find<DateTimePicker>(form, "stopPicker").Value = new DateTime(2026, 3, 2, 6, 0, 0);
            Click(form, "addButton");

            Click(form, "saveButton");

            // The file is read back fresh, so the session added in the form is seen only if Save
            // wrote it.
            Profile saved = Profile.GetProfileFromPath(Path.Combine(ProfilesFolder, "Alice.profile"));
            Assert.Single(saved.SleepSessions);
            Assert.Equal(new DateTime(2026, 3, 2, 6, 0, 0), saved.SleepSessions[0].TimeStopped);
        }
    }
}
