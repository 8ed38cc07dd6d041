/*
 * Drives the session list of an opened profile through the main form: logging by stop time or by
 * duration, the refusal and the overlap warning, the list columns, deleting with and without a
 * prompt, merging, automatic backups and the settings dialog. LogSession and the delete, merge and
 * settings clicks go through Answering, so each returns the texts of the dialogs shown, and the
 * tests compare those texts. Where the settings dialog is not under test, settings are changed
 * directly on Settings.Default, and Driver resets them between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Shleep_Logger.Properties;
using Xunit;

namespace Shleep_Logger.Tests
{
    public class SessionTests : Driver
    {
        private static MainForm OpenProfile(params SleepSession[] sessions)
        {
            SavedProfile("Alice", "first", sessions);
            MainForm form = StartMainForm();
            Find<ComboBox>(form, "profileComboBox").SelectedIndex = 0;
            return form;
        }

        /// <summary>
        /// A night from 23:00 on the given day to 7:00 the next day, 8 hours long.
        /// </summary>
        private static SleepSession Night(int day)
        {
            return new SleepSession(new DateTime(2026, 3, day, 23, 0, 0), new DateTime(2026, 3, day + 1, 7, 0, 0));
        }

        /// <summary>
        /// Sets both pickers before clicking add, so the form reads this start and stop; the
        /// returned list holds the text of each dialog that appeared.
        /// </summary>
        private static List<string> LogSession(MainForm form, DateTime start, DateTime stop, DialogResult answer)
        {
            Find<DateTimePicker>(form, "startPicker").Value = start;
            Find<DateTimePicker>(form, "stopPicker").Value = stop;
            return Answering(delegate { Click(form, "addButton"); }, answer);
        }

        private static Profile OpenedProfile(MainForm form)
        {
            return (Profile)Find<ComboBox>(form, "profileComboBox").SelectedItem;
        }

        private static void Select(MainForm form, params int[] indexes)
        {
            ListView sessions = Find<ListView>(form, "sessionsListView");
            foreach (int index in indexes)
                sessions.Items[index].Selected = true;
        }

        [Fact]
        public void LogASessionByStopOrByDurationWithRefusalAndOverlapWarning()
        {
            MainForm form = OpenProfile();
            Find<CheckBox>(form, "dreamedCheckBox").CheckState = CheckState.Checked;
            Find<TextBox>(form, "notesTextBox").Text = "cold room";
            // A session from 23:00 to 7:30 the next day lasts 8.5 hours and overlaps nothing, so
            // no dialog opens, and the checkbox state and notes are copied onto it.
            Assert.Empty(LogSession(form, new DateTime(2026, 3, 1, 23, 0, 0), new DateTime(2026, 3, 2, 7, 30, 0), DialogResult.OK));
            Profile profile = OpenedProfile(form);
            Assert.Equal(TimeSpan.FromHours(8.5), profile.SleepSessions[0].Duration);
            Assert.Equal(CheckState.Checked, profile.SleepSessions[0].Dreamed);
            Assert.Equal("cold room", profile.SleepSessions[0].Notes);

            // A start equal to the stop is refused with a message, and nothing is added.
            List<string> refused = LogSession(form, new DateTime(2026, 3, 5, 8, 0, 0), new DateTime(2026, 3, 5, 8, 0, 0), DialogResult.OK);
            Assert.Equal(new string[] { "A session must stop after it starts." }, refused);

            // 6:00 to 9:00 overlaps the first session, which ends at 7:30; answering No keeps one
            // session, and answering Yes adds the second.
            List<string> declined = LogSession(form, new DateTime(2026, 3, 2, 6, 0, 0), new DateTime(2026, 3, 2, 9, 0, 0), DialogResult.No);
            Assert.Equal(new string[] { "This session overlaps a session already logged. Add it anyway?" }, declined);
            Assert.Single(profile.SleepSessions);
            LogSession(form, new DateTime(2026, 3, 2, 6, 0, 0), new DateTime(2026, 3, 2, 9, 0, 0), DialogResult.Yes);
            Assert.Equal(2, profile.SleepSessions.Count);

            Settings.Default.specifyDuration = true;
            Settings.Default.indicateOverlap = false;
            // The settings dialog is opened and cancelled before the form is checked; afterwards
            // the stop picker is hidden and the duration fields are used instead.
            Answering(delegate { Click(form, "settingsButton"); }, DialogResult.Cancel);
            Assert.False(Find<DateTimePicker>(form, "stopPicker").Visible);
            Find<NumericUpDown>(form, "hoursUpDown").Value = 1;
            Find<NumericUpDown>(form, "minutesUpDown").Value = 15;
            // The stop picker's value is ignored: 8:00 plus 1 hour 15 minutes gives 9:15, and with
            // indicateOverlap off no warning appears even though it overlaps the 6:00 to 9:00
            // session.
            Assert.Empty(LogSession(form, new DateTime(2026, 3, 2, 8, 0, 0), new DateTime(2026, 3, 2, 8, 0, 0), DialogResult.OK));
            Assert.Equal(new DateTime(2026, 3, 2, 9, 15, 0), profile.SleepSessions[2].TimeStopped);
        }

        [Fact]
        public void SeeTheSessionsOfTheOpenProfile()
        {
            SleepSession session = Night(1);
            session.Dreamed = CheckState.Unchecked;
            session.Notes = "noisy";
            MainForm form = OpenProfile(session, Night(2));

            ListView sessions = Find<ListView>(form, "sessionsListView");
            Assert.Equal(2, sessions.Items.Count);
            ListViewItem first = sessions.Items[0];
            // The columns are start and stop in the general date-time format, the duration in
            // words, the dreamed state and the notes; Unchecked shows as No, and a session whose
            // dreamed state was never set shows empty text.
            Assert.Equal(new DateTime(2026, 3, 1, 23, 0, 0).ToString("g"), first.SubItems[0].Text);
            Assert.Equal(new DateTime(2026, 3, 2, 7, 0, 0).ToString("g"), first.SubItems[1].Text);
            Assert.Equal("8 hours", first.SubItems[2].Text);
            Assert.Equal("No", first.SubItems[3].Text);
            Assert.Equal("noisy", first.SubItems[4].Text);
            Assert.Equal(string.Empty, sessions.Items[1].SubItems[3].Text);
        }

        [Fact]
        public void DeleteASessionAskingFirstWhileTheSettingIsOn()
        {
            MainForm form = OpenProfile(Night(1), Night(2), Night(3));
            Profile profile = OpenedProfile(form);

            Select(form, 1);
            // Answering No leaves all three sessions; Yes removes only the selected middle one and
            // keeps the first and third in order.
            Assert.Equal(new string[] { "Delete the selected session?" }, Answering(delegate { Click(form, "deleteButton"); }, DialogResult.No));
            Assert.Equal(3, profile.SleepSessions.Count);
            Answering(delegate { Click(form, "deleteButton"); }, DialogResult.Yes);
            Assert.Equal(new DateTime[] { Night(1).TimeStarted, Night(3).TimeStarted }, new DateTime[] { profile.SleepSessions[0].TimeStarted, profile.SleepSessions[1].TimeStarted });

            Settings.Default.promptBeforeDelete = false;
            Select(form, 0);
            // With promptBeforeDelete off, the delete happens at once and no dialog appears.
            Assert.Empty(Answering(delegate { Click(form, "deleteButton"); }, DialogResult.No));
            Assert.Single(Find<ListView>(form, "sessionsListView").Items);
        }

        [Fact]
        public void MergeTwoSelectedSessionsOnly()
        {
            SleepSession nap = new SleepSession(new DateTime(2026, 3, 2, 8, 0, 0), new DateTime(2026, 3, 2, 9, 0, 0));
            nap.Notes = "nap";
            MainForm form = OpenProfile(Night(1), nap, Night(2));
            Profile profile = OpenedProfile(form);

            Select(form, 0);
            // A single selected session is refused with a message, and nothing changes.
            Assert.Equal(new string[] { "Select two sessions to merge." }, Answering(delegate { Click(form, "mergeButton"); }, DialogResult.OK));
            Assert.Equal(3, profile.SleepSessions.Count);

            Select(form, 0, 1);
            Click(form, "mergeButton");
            // The night ending at 7:00 and the nap from 8:00 to 9:00 merge into one session from
            // 23:00 to 9:00 that keeps the nap's notes; it sits at index 1, after the session that
            // was not merged.
            Assert.Equal(2, profile.SleepSessions.Count);
            SleepSession merged = profile.SleepSessions[1];
            Assert.Equal(new DateTime(2026, 3, 1, 23, 0, 0), merged.TimeStarted);
            Assert.Equal(new DateTime(2026, 3, 2, 9, 0, 0), merged.TimeStopped);
            Assert.Equal("nap", merged.Notes);
            Assert.Equal(2, Find<ListView>(form, "sessionsListView").Items.Count);
        }

        [Fact]
        public void EveryTenthChangeWritesABackupAndTellsTheUser()
        {
            MainForm form = OpenProfile();
            // Overlap warnings are turned off so that no warning can add to the notices collected.
            Settings.Default.indicateOverlap = false;
            List<string> notices = new List<string>();
            for (int day = 1; day <= 10; day++)
                notices.AddRange(LogSession(form, new DateTime(2026, 3, day, 1, 0, 0), new DateTime(2026, 3, day, 2, 0, 0), DialogResult.OK));

            // Ten logged sessions give exactly one notice, and the backup holds all ten.
            Assert.Equal(new string[] { "A backup of Alice was saved." }, notices);
            Profile backup = Profile.GetProfileFromPath(Path.Combine(BackupFolder, "Alice.profile"));
            Assert.Equal(10, backup.SleepSessions.Count);

            Directory.Delete(BackupFolder, true);
            Settings.Default.autoBackup = false;
            for (int day = 11; day <= 20; day++)
                notices.AddRange(LogSession(form, new DateTime(2026, 3, day, 1, 0, 0), new DateTime(2026, 3, day, 2, 0, 0), DialogResult.OK));
            // With autoBackup off, ten more sessions bring no notice and no backup folder.
            Assert.Single(notices);
            Assert.False(Directory.Exists(BackupFolder));
        }

        [Fact]
        public void SettingsAreSavedKeptAndRestored()
        {
            MainForm form = StartMainForm();
            Answering(delegate { Click(form, "settingsButton"); }, delegate(Form dialog)
            {
                Find<CheckBox>(dialog, "specifyDurationCheckBox").Checked = true;
                Find<CheckBox>(dialog, "overlapCheckBox").Checked = false;
                Click(dialog, "saveButton");
            });
            Assert.True(Find<NumericUpDown>(form, "hoursUpDown").Visible);

            // Reload reads the stored values back, so these checks show that the dialog's Save
            // wrote them and did not just change them in memory.
            Settings.Default.Reload();
            Assert.True(Settings.Default.specifyDuration);
            Assert.False(Settings.Default.indicateOverlap);

            Answering(delegate { Click(form, "settingsButton"); }, delegate(Form dialog)
            {
                Click(dialog, "restoreButton");
                Click(dialog, "saveButton");
            });
            Settings.Default.Reload();
            // Restore followed by Save brings back the defaults: duration entry off and the
            // overlap warning on.
            Assert.False(Settings.Default.specifyDuration);
            Assert.True(Settings.Default.indicateOverlap);
        }
    }
}
