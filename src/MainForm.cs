/*
 * Runs the main window of a sleep-session logger. It lists the profiles from Profile.GetAll, and
 * picking one makes it the current profile, fills the session list, the one-day timeline and the
 * print range, and enables the panel of per-profile controls. Button handlers add, delete or merge
 * sessions in that profile, increment its Changes count and then rebuild every view through
 * ShowSessions. Print, preview and page setup all go through one Printing object per profile,
 * which GetPrinting refreshes from the print controls. Application settings choose between
 * entering a stop time or a duration, and whether overlaps and deletes ask for confirmation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Shleep_Logger.Properties;


namespace Shleep_Logger
{
    public class MainForm : System.Windows.Forms.Form
    {
        private Label profileLabel;
        private ComboBox profileComboBox;
        private Button settingsButton;
        private Button updateButton;
        private TextBox descriptionTextBox;
        private Label newNameLabel;
        private TextBox newNameTextBox;
        private Label newDescriptionLabel;
        private TextBox newDescriptionTextBox;
        private Button newProfileButton;
        /// <summary>
        /// Holds every control that needs a current profile; it starts disabled and OpenProfile
        /// enables it, so its handlers can use _profile without a null check.
        /// </summary>
        private Panel profilePanel;
        /// <summary>
        /// Each item's Tag is its SleepSession, which is how delete and merge find the session
        /// objects behind the selected rows.
        /// </summary>
        private ListView sessionsListView;
        private ColumnHeader startColumn;
        private ColumnHeader stopColumn;
        private ColumnHeader durationColumn;
        private ColumnHeader dreamedColumn;
        private ColumnHeader notesColumn;
        private Button deleteButton;
        private Button mergeButton;
        private Button saveButton;
        private Label startLabel;
        private DateTimePicker startPicker;
        private Label stopLabel;
        private DateTimePicker stopPicker;
        private NumericUpDown hoursUpDown;
        private NumericUpDown minutesUpDown;
        private CheckBox dreamedCheckBox;
        private Label notesLabel;
        private TextBox notesTextBox;
        private Button addButton;
        private Label dayLabel;
        private DateTimePicker dayPicker;
        private Timeline dayTimeline;
        private Label titleLabel;
        private TextBox printTitleTextBox;
        private Label fromLabel;
        private DateTimePicker printFromPicker;
        private Label toLabel;
        private DateTimePicker printToPicker;
        private CheckBox printDescriptionCheckBox;
        private CheckBox printStatisticsCheckBox;
        private Button printButton;
        private Button printPreviewButton;
        private Button pageSetupButton;
        private Label presetLabel;
        private ComboBox presetComboBox;
        private Timeline presetTimeline;

        /// <summary>
        /// Null until a profile is chosen; OpenProfile is the only place that sets it.
        /// </summary>
        private Profile _profile;
        /// <summary>
        /// Built lazily by GetPrinting, and disposed and cleared whenever another profile is
        /// opened.
        /// </summary>
        private Printing _printing;
        /// <summary>
        /// The same instance is reused for every print request; GetPrinting overwrites its fields
        /// each time.
        /// </summary>
        private PrintingParams _printingParams = new PrintingParams();
        // SetPreset's numbers for the entries of presetComboBox.
        private int[] _presetNumbers = new int[] { 0, 1, 3 };

        public MainForm()
        {
            // Must come first, because every control field is null until it runs.
            InitializeComponent();
            startPicker.Value = DateTime.Today;
            stopPicker.Value = DateTime.Today;
            ApplySettings();

            foreach (Profile profile in Profile.GetAll())
                profileComboBox.Items.Add(profile);

            // Setting the index raises presetComboBox_SelectedIndexChanged, which draws the first
            // example pattern at startup.
            presetComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Swaps stop-time entry for duration entry. hoursUpDown sits at the same spot as
        /// stopPicker, so only the visibility flags change.
        /// </summary>
        private void ApplySettings()
        {
            bool specifyDuration = Settings.Default.specifyDuration;
            stopLabel.Text = specifyDuration ? "Duration (hours, minutes):" : "Stop:";
            stopPicker.Visible = !specifyDuration;
            hoursUpDown.Visible = specifyDuration;
            minutesUpDown.Visible = specifyDuration;
        }

        private void OpenProfile(Profile profile)
        {
            // Detaching from the old profile keeps its backups from raising messages that would
            // name the new profile.
            if (_profile != null)
                _profile.BackupSaved -= new EventHandler(profile_BackupSaved);
            // A Printing is tied to the profile it was built with, so it is dropped here and the
            // next GetPrinting builds one for the new profile.
            if (_printing != null)
                _printing.Dispose();
            _printing = null;

            _profile = profile;
            _profile.BackupSaved += new EventHandler(profile_BackupSaved);
            descriptionTextBox.Text = profile.Description;
            printTitleTextBox.Text = profile.ProfileName;
            profilePanel.Enabled = true;
            ShowSessions();
        }

        private void ShowSessions()
        {
            // The list is rebuilt from scratch after each change rather than edited in place.
            sessionsListView.Items.Clear();
            foreach (SleepSession session in _profile.SleepSessions)
            {
                ListViewItem item = new ListViewItem(session.TimeStarted.ToString("g"));
                item.SubItems.Add(session.TimeStopped.ToString("g"));
                item.SubItems.Add(Misc.ToReadableString(session.Duration));
                item.SubItems.Add(session.DreamedText);
                item.SubItems.Add(session.Notes);
                item.Tag = session;
                sessionsListView.Items.Add(item);
            }

            // The printed days cover the profile's sessions.
            if (_profile.SleepSessions.Count > 0)
            {
                printFromPicker.Value = _profile.EarliestSessionDate.Date;
                // The end is the midnight after the latest session's day. For example, a latest
                // session on day N gives a To value of day N+1 at 00:00, so that whole day is
                // included.
                printToPicker.Value = _profile.LatestSessionDate.Date.AddDays(1);
            }
            else
            {
                printFromPicker.Value = DateTime.Today;
                printToPicker.Value = DateTime.Today;
            }

            ShowDay();
        }

        private void ShowDay()
        {
            dayTimeline.DateDisplayed = dayPicker.Value.Date;
            // dayPicker can raise ValueChanged before any profile is open, hence the null check.
            if (_profile != null)
                dayTimeline.GraphSessions(Profile.GetSessionsFromDay(dayPicker.Value.Date, _profile.SleepSessions));
        }

        /// <summary>
        /// Two sessions overlap when each starts before the other stops, which is a strict test. A
        /// logged session from 22:00 to 06:00 and a new one from 06:00 to 07:00 only touch and do
        /// not count. A new one from 05:00 to 07:00 does count.
        /// </summary>
        private bool OverlapsLoggedSession(SleepSession session)
        {
            foreach (SleepSession logged in _profile.SleepSessions)
            {
                if (session.TimeStarted < logged.TimeStopped && logged.TimeStarted < session.TimeStopped)
                    return true;
            }
            return false;
        }

        private Printing GetPrinting()
        {
            _printingParams.Title = printTitleTextBox.Text;
            _printingParams.FromDate = printFromPicker.Value.Date;
            _printingParams.ToDate = printToPicker.Value.Date;
            _printingParams.PrintDescription = printDescriptionCheckBox.Checked;
            _printingParams.PrintStatistics = printStatisticsCheckBox.Checked;

            // One Printing a profile keeps what page setup chose for the prints after it.
            if (_printing == null)
                _printing = new Printing(_profile, _printingParams);
            return _printing;
        }

        /// <summary>
        /// The drop-down only lists Profile objects, so the cast holds.
        /// </summary>
        private void profileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            OpenProfile((Profile)profileComboBox.SelectedItem);
        }

        private void newProfileButton_Click(object sender, EventArgs e)
        {
            string profileName = Misc.MakeStringFilenameSafe(newNameTextBox.Text);
            // The check runs on the name after MakeStringFilenameSafe, not on the raw text.
            if (profileName == string.Empty)
            {
                MessageBox.Show("Please enter a name for the profile.", Application.ProductName);
                return;
            }
            if (Profile.ProfileExists(profileName))
            {
                MessageBox.Show("A profile named " + profileName + " already exists.", Application.ProductName);
                return;
            }

            Profile profile = new Profile(profileName, newDescriptionTextBox.Text);
            // The profile is saved before it is listed. Setting SelectedIndex to the index
            // returned by Add raises SelectedIndexChanged, which opens the new profile.
            profile.SaveToFile(false);
            profileComboBox.SelectedIndex = profileComboBox.Items.Add(profile);
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            _profile.SaveToFile(false);
        }

        /// <summary>
        /// Only the current profile is subscribed, because OpenProfile detaches the previous one.
        /// </summary>
        private void profile_BackupSaved(object sender, EventArgs e)
        {
            MessageBox.Show("A backup of " + _profile.ProfileName + " was saved.", Application.ProductName);
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            DateTime start = startPicker.Value;
            DateTime stop = stopPicker.Value;
            if (Settings.Default.specifyDuration)
                stop = start + new TimeSpan((int)hoursUpDown.Value, (int)minutesUpDown.Value, 0);

            if (stop <= start)
            {
                MessageBox.Show("A session must stop after it starts.", Application.ProductName);
                return;
            }

            SleepSession session = new SleepSession(start, stop);
            if (Settings.Default.indicateOverlap && OverlapsLoggedSession(session))
            {
                DialogResult result = MessageBox.Show("This session overlaps a session already logged. Add it anyway?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result != DialogResult.Yes)
                    return;
            }

            // The Dreamed box is three-state, so the unknown state is kept as well as yes and no.
            session.Dreamed = dreamedCheckBox.CheckState;
            session.Notes = notesTextBox.Text;
            _profile.SleepSessions.Add(session);
            _profile.Changes++;
            ShowSessions();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            // Does nothing when no row is selected.
            if (sessionsListView.SelectedItems.Count == 0)
                return;
            if (Settings.Default.promptBeforeDelete)
            {
                DialogResult result = MessageBox.Show("Delete the selected session?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                    return;
            }

            // Every selected row is removed, but Changes goes up only once for the whole batch.
            foreach (ListViewItem item in sessionsListView.SelectedItems)
                _profile.RemoveSession((SleepSession)item.Tag);
            _profile.Changes++;
            ShowSessions();
        }

        private void mergeButton_Click(object sender, EventArgs e)
        {
            // The merge needs exactly two selected rows; any other count only shows a message.
            if (sessionsListView.SelectedItems.Count != 2)
            {
                MessageBox.Show("Select two sessions to merge.", Application.ProductName);
                return;
            }

            _profile.MergeSessions((SleepSession)sessionsListView.SelectedItems[0].Tag, (SleepSession)sessionsListView.SelectedItems[1].Tag);
            _profile.Changes++;
            ShowSessions();
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
            using (SettingsForm settingsForm = new SettingsForm())
                settingsForm.ShowDialog(this);
            // Reapplied after the modal dialog closes, so a changed entry mode shows at once.
            ApplySettings();
        }

        private void updateButton_Click(object sender, EventArgs e)
        {
            UpdateChecker updateChecker = new UpdateChecker(Settings.Default.downloadLink, Settings.Default.updatePageLink);
            updateChecker.BeginChecking();
        }

        private void dayPicker_ValueChanged(object sender, EventArgs e)
        {
            ShowDay();
        }

        private void presetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // presetComboBox's item order must match _presetNumbers, since the selected index is
            // used to look up the number in that array.
            TimelinePresets.SetPreset(presetTimeline, _presetNumbers[presetComboBox.SelectedIndex]);
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            GetPrinting().Print();
        }

        private void printPreviewButton_Click(object sender, EventArgs e)
        {
            GetPrinting().ShowPrintPreview();
        }

        private void pageSetupButton_Click(object sender, EventArgs e)
        {
            GetPrinting().ShowPageSetupDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // _printing is not one of the form's designer components, so it is released here along
            // with them.
            if (disposing && (_printing != null))
            {
                _printing.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls. hoursUpDown allows up to 999 and minutesUpDown up to 59.
        /// The Dreamed box starts out indeterminate, and both print options start checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.profileLabel = new Label();
            this.profileComboBox = new ComboBox();
            this.settingsButton = new Button();
            this.updateButton = new Button();
            this.descriptionTextBox = new TextBox();
            this.newNameLabel = new Label();
            this.newNameTextBox = new TextBox();
            this.newDescriptionLabel = new Label();
            this.newDescriptionTextBox = new TextBox();
            this.newProfileButton = new Button();
            this.profilePanel = new Panel();
            this.sessionsListView = new ListView();
            this.startColumn = new ColumnHeader();
            this.stopColumn = new ColumnHeader();
            this.durationColumn = new ColumnHeader();
            this.dreamedColumn = new ColumnHeader();
            this.notesColumn = new ColumnHeader();
            this.deleteButton = new Button();
            this.mergeButton = new Button();
            this.saveButton = new Button();
            this.startLabel = new Label();
            this.startPicker = new DateTimePicker();
            this.stopLabel = new Label();
            this.stopPicker = new DateTimePicker();
            this.hoursUpDown = new NumericUpDown();
            this.minutesUpDown = new NumericUpDown();
            this.dreamedCheckBox = new CheckBox();
            this.notesLabel = new Label();
            this.notesTextBox = new TextBox();
            this.addButton = new Button();
            this.dayLabel = new Label();
            this.dayPicker = new DateTimePicker();
            this.dayTimeline = new Shleep_Logger.Timeline();
            this.titleLabel = new Label();
            this.printTitleTextBox = new TextBox();
            this.fromLabel = new Label();
            this.printFromPicker = new DateTimePicker();
            this.toLabel = new Label();
            this.printToPicker = new DateTimePicker();
            this.printDescriptionCheckBox = new CheckBox();
            this.printStatisticsCheckBox = new CheckBox();
            this.printButton = new Button();
            this.printPreviewButton = new Button();
            this.pageSetupButton = new Button();
            this.presetLabel = new Label();
            this.presetComboBox = new ComboBox();
            this.presetTimeline = new Shleep_Logger.Timeline();
            ((System.ComponentModel.ISupportInitialize)(this.hoursUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesUpDown)).BeginInit();
            this.profilePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // profileLabel
            // 
            this.profileLabel.AutoSize = true;
            this.profileLabel.Location = new Point(12, 15);
            this.profileLabel.Name = "profileLabel";
            this.profileLabel.Text = "Profile:";
            // 
            // profileComboBox
            // 
            this.profileComboBox.DisplayMember = "ProfileName";
            this.profileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.profileComboBox.Location = new Point(70, 12);
            this.profileComboBox.Name = "profileComboBox";
            this.profileComboBox.Size = new Size(220, 21);
            this.profileComboBox.SelectedIndexChanged += new System.EventHandler(this.profileComboBox_SelectedIndexChanged);
            // 
            // settingsButton
            // 
            this.settingsButton.Image = global::Shleep_Logger.Properties.Resources.Settings;
            this.settingsButton.Location = new Point(300, 10);
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Size = new Size(90, 25);
            this.settingsButton.Text = "Settings";
            this.settingsButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // updateButton
            // 
            this.updateButton.Image = global::Shleep_Logger.Properties.Resources.Update;
            this.updateButton.Location = new Point(396, 10);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new Size(90, 25);
            this.updateButton.Text = "Update";
            this.updateButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Location = new Point(12, 44);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ReadOnly = true;
            this.descriptionTextBox.ScrollBars = ScrollBars.Vertical;
            this.descriptionTextBox.Size = new Size(536, 86);
            // 
            // newNameLabel
            // 
            this.newNameLabel.AutoSize = true;
            this.newNameLabel.Location = new Point(560, 12);
            this.newNameLabel.Name = "newNameLabel";
            this.newNameLabel.Text = "New profile name:";
            // 
            // newNameTextBox
            // 
            this.newNameTextBox.Location = new Point(560, 28);
            this.newNameTextBox.Name = "newNameTextBox";
            this.newNameTextBox.Size = new Size(228, 20);
            // 
            // newDescriptionLabel
            // 
            this.newDescriptionLabel.AutoSize = true;
            this.newDescriptionLabel.Location = new Point(560, 52);
            this.newDescriptionLabel.Name = "newDescriptionLabel";
            this.newDescriptionLabel.Text = "Description:";
            // 
            // newDescriptionTextBox
            // 
            this.newDescriptionTextBox.Location = new Point(560, 68);
            this.newDescriptionTextBox.Multiline = true;
            this.newDescriptionTextBox.Name = "newDescriptionTextBox";
            this.newDescriptionTextBox.Size = new Size(228, 36);
            // 
            // newProfileButton
            // 
            this.newProfileButton.Location = new Point(560, 108);
            this.newProfileButton.Name = "newProfileButton";
            this.newProfileButton.Size = new Size(228, 25);
            this.newProfileButton.Text = "Create Profile";
            this.newProfileButton.Click += new System.EventHandler(this.newProfileButton_Click);
            // 
            // profilePanel
            // 
            this.profilePanel.Controls.Add(this.sessionsListView);
            this.profilePanel.Controls.Add(this.deleteButton);
            this.profilePanel.Controls.Add(this.mergeButton);
            this.profilePanel.Controls.Add(this.saveButton);
            this.profilePanel.Controls.Add(this.startLabel);
            this.profilePanel.Controls.Add(this.startPicker);
            this.profilePanel.Controls.Add(this.stopLabel);
            this.profilePanel.Controls.Add(this.stopPicker);
            this.profilePanel.Controls.Add(this.hoursUpDown);
            this.profilePanel.Controls.Add(this.minutesUpDown);
            this.profilePanel.Controls.Add(this.dreamedCheckBox);
            this.profilePanel.Controls.Add(this.notesLabel);
            this.profilePanel.Controls.Add(this.notesTextBox);
            this.profilePanel.Controls.Add(this.addButton);
            this.profilePanel.Controls.Add(this.dayLabel);
            this.profilePanel.Controls.Add(this.dayPicker);
            this.profilePanel.Controls.Add(this.dayTimeline);
            this.profilePanel.Controls.Add(this.titleLabel);
            this.profilePanel.Controls.Add(this.printTitleTextBox);
            this.profilePanel.Controls.Add(this.fromLabel);
            this.profilePanel.Controls.Add(this.printFromPicker);
            this.profilePanel.Controls.Add(this.toLabel);
            this.profilePanel.Controls.Add(this.printToPicker);
            this.profilePanel.Controls.Add(this.printDescriptionCheckBox);
            this.profilePanel.Controls.Add(this.printStatisticsCheckBox);
            this.profilePanel.Controls.Add(this.printButton);
            this.profilePanel.Controls.Add(this.printPreviewButton);
            this.profilePanel.Controls.Add(this.pageSetupButton);
            this.profilePanel.Enabled = false;
            this.profilePanel.Location = new Point(0, 140);
            this.profilePanel.Name = "profilePanel";
            this.profilePanel.Size = new Size(800, 380);
            // 
            // sessionsListView
            // 
            this.sessionsListView.Columns.AddRange(new ColumnHeader[] {
            this.startColumn,
            this.stopColumn,
            this.durationColumn,
            this.dreamedColumn,
            this.notesColumn});
            this.sessionsListView.FullRowSelect = true;
            this.sessionsListView.HideSelection = false;
            this.sessionsListView.Location = new Point(12, 0);
            this.sessionsListView.Name = "sessionsListView";
            this.sessionsListView.Size = new Size(536, 180);
            this.sessionsListView.View = View.Details;
            // 
            // startColumn
            // 
            this.startColumn.Text = "Start";
            this.startColumn.Width = 115;
            // 
            // stopColumn
            // 
            this.stopColumn.Text = "Stop";
            this.stopColumn.Width = 115;
            // 
            // durationColumn
            // 
            this.durationColumn.Text = "Duration";
            this.durationColumn.Width = 120;
            // 
            // dreamedColumn
            // 
            this.dreamedColumn.Text = "Dreamed";
            this.dreamedColumn.Width = 65;
            // 
            // notesColumn
            // 
            this.notesColumn.Text = "Notes";
            this.notesColumn.Width = 105;
            // 
            // deleteButton
            // 
            this.deleteButton.Image = global::Shleep_Logger.Properties.Resources.Delete;
            this.deleteButton.Location = new Point(12, 186);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new Size(90, 25);
            this.deleteButton.Text = "Delete";
            this.deleteButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // mergeButton
            // 
            this.mergeButton.Image = global::Shleep_Logger.Properties.Resources.Done;
            this.mergeButton.Location = new Point(108, 186);
            this.mergeButton.Name = "mergeButton";
            this.mergeButton.Size = new Size(90, 25);
            this.mergeButton.Text = "Merge";
            this.mergeButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.mergeButton.Click += new System.EventHandler(this.mergeButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Image = global::Shleep_Logger.Properties.Resources.Save;
            this.saveButton.Location = new Point(458, 186);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(90, 25);
            this.saveButton.Text = "Save";
            this.saveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // startLabel
            // 
            this.startLabel.AutoSize = true;
            this.startLabel.Location = new Point(560, 0);
            this.startLabel.Name = "startLabel";
            this.startLabel.Text = "Start:";
            // 
            // startPicker
            // 
            this.startPicker.CustomFormat = "yyyy-MM-dd HH:mm";
            this.startPicker.Format = DateTimePickerFormat.Custom;
            this.startPicker.Location = new Point(560, 16);
            this.startPicker.Name = "startPicker";
            this.startPicker.Size = new Size(228, 20);
            // 
            // stopLabel
            // 
            this.stopLabel.AutoSize = true;
            this.stopLabel.Location = new Point(560, 42);
            this.stopLabel.Name = "stopLabel";
            this.stopLabel.Text = "Stop:";
            // 
            // stopPicker
            // 
            this.stopPicker.CustomFormat = "yyyy-MM-dd HH:mm";
            this.stopPicker.Format = DateTimePickerFormat.Custom;
            this.stopPicker.Location = new Point(560, 58);
            this.stopPicker.Name = "stopPicker";
            this.stopPicker.Size = new Size(228, 20);
            // 
            // hoursUpDown
            // 
            this.hoursUpDown.Location = new Point(560, 58);
            this.hoursUpDown.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.hoursUpDown.Name = "hoursUpDown";
            this.hoursUpDown.Size = new Size(60, 20);
            // 
            // minutesUpDown
            // 
            this.minutesUpDown.Location = new Point(630, 58);
            this.minutesUpDown.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.minutesUpDown.Name = "minutesUpDown";
            this.minutesUpDown.Size = new Size(60, 20);
            // 
            // dreamedCheckBox
            // 
            this.dreamedCheckBox.AutoSize = true;
            this.dreamedCheckBox.CheckState = CheckState.Indeterminate;
            this.dreamedCheckBox.Location = new Point(560, 86);
            this.dreamedCheckBox.Name = "dreamedCheckBox";
            this.dreamedCheckBox.Text = "Dreamed";
            this.dreamedCheckBox.ThreeState = true;
            // 
            // notesLabel
            // 
            this.notesLabel.AutoSize = true;
            this.notesLabel.Location = new Point(560, 110);
            this.notesLabel.Name = "notesLabel";
            this.notesLabel.Text = "Notes:";
            // 
            // notesTextBox
            // 
            this.notesTextBox.Location = new Point(560, 126);
            this.notesTextBox.Multiline = true;
            this.notesTextBox.Name = "notesTextBox";
            this.notesTextBox.Size = new Size(228, 54);
            // 
            // addButton
            // 
            this.addButton.Image = global::Shleep_Logger.Properties.Resources.Add;
            this.addButton.Location = new Point(560, 186);
            this.addButton.Name = "addButton";
            this.addButton.Size = new Size(228, 25);
            this.addButton.Text = "Log Session";
            this.addButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // dayLabel
            // 
            this.dayLabel.AutoSize = true;
            this.dayLabel.Location = new Point(12, 221);
            this.dayLabel.Name = "dayLabel";
            this.dayLabel.Text = "Day:";
            // 
            // dayPicker
            // 
            this.dayPicker.Location = new Point(50, 218);
            this.dayPicker.Name = "dayPicker";
            this.dayPicker.Size = new Size(200, 20);
            this.dayPicker.ValueChanged += new System.EventHandler(this.dayPicker_ValueChanged);
            // 
            // dayTimeline
            // 
            this.dayTimeline.BackColor = Color.White;
            this.dayTimeline.Location = new Point(12, 244);
            this.dayTimeline.Name = "dayTimeline";
            this.dayTimeline.Size = new Size(536, 40);
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new Point(12, 297);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Text = "Title:";
            // 
            // printTitleTextBox
            // 
            this.printTitleTextBox.Location = new Point(50, 294);
            this.printTitleTextBox.Name = "printTitleTextBox";
            this.printTitleTextBox.Size = new Size(200, 20);
            // 
            // fromLabel
            // 
            this.fromLabel.AutoSize = true;
            this.fromLabel.Location = new Point(260, 297);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.Text = "From:";
            // 
            // printFromPicker
            // 
            this.printFromPicker.Format = DateTimePickerFormat.Short;
            this.printFromPicker.Location = new Point(300, 294);
            this.printFromPicker.Name = "printFromPicker";
            this.printFromPicker.Size = new Size(100, 20);
            // 
            // toLabel
            // 
            this.toLabel.AutoSize = true;
            this.toLabel.Location = new Point(410, 297);
            this.toLabel.Name = "toLabel";
            this.toLabel.Text = "To:";
            // 
            // printToPicker
            // 
            this.printToPicker.Format = DateTimePickerFormat.Short;
            this.printToPicker.Location = new Point(440, 294);
            this.printToPicker.Name = "printToPicker";
            this.printToPicker.Size = new Size(108, 20);
            // 
            // printDescriptionCheckBox
            // 
            this.printDescriptionCheckBox.AutoSize = true;
            this.printDescriptionCheckBox.Checked = true;
            this.printDescriptionCheckBox.CheckState = CheckState.Checked;
            this.printDescriptionCheckBox.Location = new Point(12, 322);
            this.printDescriptionCheckBox.Name = "printDescriptionCheckBox";
            this.printDescriptionCheckBox.Text = "Print description";
            // 
            // printStatisticsCheckBox
            // 
            this.printStatisticsCheckBox.AutoSize = true;
            this.printStatisticsCheckBox.Checked = true;
            this.printStatisticsCheckBox.CheckState = CheckState.Checked;
            this.printStatisticsCheckBox.Location = new Point(150, 322);
            this.printStatisticsCheckBox.Name = "printStatisticsCheckBox";
            this.printStatisticsCheckBox.Text = "Print statistics";
            // 
            // printButton
            // 
            this.printButton.Image = global::Shleep_Logger.Properties.Resources.Print;
            this.printButton.Location = new Point(12, 348);
            this.printButton.Name = "printButton";
            this.printButton.Size = new Size(100, 25);
            this.printButton.Text = "Print";
            this.printButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // printPreviewButton
            // 
            this.printPreviewButton.Image = global::Shleep_Logger.Properties.Resources.PrintPreview;
            this.printPreviewButton.Location = new Point(118, 348);
            this.printPreviewButton.Name = "printPreviewButton";
            this.printPreviewButton.Size = new Size(120, 25);
            this.printPreviewButton.Text = "Print Preview";
            this.printPreviewButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.printPreviewButton.Click += new System.EventHandler(this.printPreviewButton_Click);
            // 
            // pageSetupButton
            // 
            this.pageSetupButton.Image = global::Shleep_Logger.Properties.Resources.ProductDoc;
            this.pageSetupButton.Location = new Point(244, 348);
            this.pageSetupButton.Name = "pageSetupButton";
            this.pageSetupButton.Size = new Size(110, 25);
            this.pageSetupButton.Text = "Page Setup";
            this.pageSetupButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.pageSetupButton.Click += new System.EventHandler(this.pageSetupButton_Click);
            // 
            // presetLabel
            // 
            this.presetLabel.AutoSize = true;
            this.presetLabel.Location = new Point(12, 533);
            this.presetLabel.Name = "presetLabel";
            this.presetLabel.Text = "Example pattern:";
            // 
            // presetComboBox
            // 
            this.presetComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.presetComboBox.Items.AddRange(new object[] {
            "Typical sleep",
            "Delayed sleep phase",
            "Narcolepsy"});
            this.presetComboBox.Location = new Point(120, 530);
            this.presetComboBox.Name = "presetComboBox";
            this.presetComboBox.Size = new Size(200, 21);
            this.presetComboBox.SelectedIndexChanged += new System.EventHandler(this.presetComboBox_SelectedIndexChanged);
            // 
            // presetTimeline
            // 
            this.presetTimeline.BackColor = Color.White;
            this.presetTimeline.Location = new Point(12, 556);
            this.presetTimeline.Name = "presetTimeline";
            this.presetTimeline.Size = new Size(536, 40);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 608);
            this.Controls.Add(this.profileLabel);
            this.Controls.Add(this.profileComboBox);
            this.Controls.Add(this.settingsButton);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.newNameLabel);
            this.Controls.Add(this.newNameTextBox);
            this.Controls.Add(this.newDescriptionLabel);
            this.Controls.Add(this.newDescriptionTextBox);
            this.Controls.Add(this.newProfileButton);
            this.Controls.Add(this.profilePanel);
            this.Controls.Add(this.presetLabel);
            this.Controls.Add(this.presetComboBox);
            this.Controls.Add(this.presetTimeline);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Shleep Logger";
            ((System.ComponentModel.ISupportInitialize)(this.hoursUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesUpDown)).EndInit();
            this.profilePanel.ResumeLayout(false);
            this.profilePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
