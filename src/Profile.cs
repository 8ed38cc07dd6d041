/*
 * Holds one user's sleep sessions with a name and description, and saves or loads them as a
 * binary-serialized .profile file. Static members scan the Profiles folder beside the executable
 * and deserialize every file there to list profiles or to check a name. Saving goes through
 * GetSaveDirectory, which picks that folder or a backup folder, and a successful backup raises
 * BackupSaved. The Changes counter triggers a backup save when it reaches ten. Only name,
 * description and sessions are stored, and Stats is rebuilt on every construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Shleep_Logger.Properties;


namespace Shleep_Logger
{
    [Serializable()]
    public class Profile : ISerializable
    {
        /// <summary>
        /// Listeners are not stored with the profile, so a loaded profile starts with no
        /// subscribers.
        /// </summary>
        [field: NonSerialized] //non serialized events, serialized members need to go in serialize info
        public event EventHandler BackupSaved;

        private List<SleepSession> _sleepSessions = new List<SleepSession>();
        private Stats _stats;
        private string _description;
        private string _profileName;
        private int _changes;


        internal Profile(string profileName, string description)
        {
            _profileName = profileName;
            _description = description;
            _stats = new Stats(this);
        }

        //for deserialization
        public Profile(SerializationInfo info, StreamingContext context)
        {
            // Keys must match those written in GetObjectData. A file missing one makes this
            // constructor throw, which GetProfileFromPath reports before returning null.
            _profileName = info.GetString("profileName");
            _description = info.GetString("description");
            _sleepSessions = (List<SleepSession>)info.GetValue("sleepSessions", typeof(List<SleepSession>));
            _stats = new Stats(this);
        }

        public void RemoveSession(SleepSession seshToRemove)
        {
            for (int i = 0; i < _sleepSessions.Count; i++)
            {
                if (seshToRemove == _sleepSessions[i])
                    _sleepSessions.RemoveAt(i);
            }
        }

        protected virtual void OnBackupSaved()
        {
            if (BackupSaved != null)
                BackupSaved(this, EventArgs.Empty);
        }

        /// <summary>
        /// The merged session runs from the earlier start to the later stop, gap included, so
        /// 22:00–01:00 and 02:00–07:00 become 22:00–07:00. It is appended at the end of the list.
        /// </summary>
        public void MergeSessions(SleepSession session1, SleepSession session2)
        {
            DateTime earliestTime = session1.TimeStarted < session2.TimeStarted ? session1.TimeStarted : session2.TimeStarted;
            DateTime latestTime = session1.TimeStopped > session2.TimeStopped ? session1.TimeStopped : session2.TimeStopped;
            SleepSession mergedSession = new SleepSession(earliestTime, latestTime);

            // Notes come from session1 unless empty, otherwise from session2; the two are never
            // combined.
            if (String.IsNullOrEmpty(session1.Notes))
                mergedSession.Notes = session2.Notes;
            else
                mergedSession.Notes = session1.Notes;

            // An Indeterminate state on session1 defers to session2's value, whatever that is.
            if (session1.Dreamed == CheckState.Indeterminate)
                mergedSession.Dreamed = session2.Dreamed;
            else
                mergedSession.Dreamed = session1.Dreamed;

            for (int i = 0; i < _sleepSessions.Count; i++)
            {
                if (_sleepSessions[i] == session1 || _sleepSessions[i] == session2)
                    _sleepSessions.RemoveAt(i);
            }

            RemoveSession(session1);
            RemoveSession(session2);
            this.SleepSessions.Add(mergedSession);
        }

        /// <summary>
        /// Deserializes every profile to compare names, using an exact, case-sensitive match.
        /// </summary>
        public static bool ProfileExists(string profileName)
        {
            foreach(Profile profile in GetAll())
            {
                if (profile.ProfileName == profileName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Backups go to a folder under the user's Personal folder, or under the executable's
        /// folder when that path is empty. Normal saves go to Profiles beside the executable. Both
        /// results end with a separator so a file name can be appended directly.
        /// </summary>
        private string GetSaveDirectory(bool saveAsBackup)
        {
            string path = string.Empty;

            if (saveAsBackup)
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (path == string.Empty)
                    path = Application.StartupPath;

                path = Path.Combine(path, "Shleep Logger Profile Backup") + Path.DirectorySeparatorChar;
            }
            else
            {
                path = Path.Combine(Application.StartupPath, "Profiles") + Path.DirectorySeparatorChar;
            }

            return path;
        }

        /// <summary>
        /// The file name is the profile name plus .profile, and FileMode.Create overwrites any
        /// existing file, so each backup replaces the previous backup of the same profile. Errors
        /// are shown in a message box rather than thrown, and BackupSaved fires only after a backup
        /// serializes without an exception.
        /// </summary>
        public void SaveToFile(bool saveAsBackup)
        {
            Stream stream = null;
            try
            {
                string saveDir = GetSaveDirectory(saveAsBackup);
                string filepath = saveDir + _profileName + ".profile";

                if (!Directory.Exists(saveDir))
                    Directory.CreateDirectory(saveDir);

                stream = File.Open(filepath, FileMode.Create);
                BinaryFormatter bFormatter = new BinaryFormatter();
                bFormatter.Serialize(stream, this);

                if (saveAsBackup)
                    OnBackupSaved();
            }
            catch (FileLoadException e)
            {
                MessageBox.Show(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show(e.Message);
            }
            catch
            {
                if (saveAsBackup)
                    MessageBox.Show("Unable to backup profile to file!");
                else
                    MessageBox.Show("Unable to save profile to file!");
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
        }


        /// <summary>
        /// Reads only the Profiles folder, not the backup folder. Files that fail to load are
        /// reported by GetProfileFromPath and skipped, so the count can be lower than the number of
        /// files.
        /// </summary>
        public static List<Profile> GetAll()
        {
            List<Profile> profiles = new List<Profile>();
            foreach (string profileToLoad in GetFileNames())
            {
                Profile profile = GetProfileFromPath(profileToLoad);
                if (profile != null)
                    profiles.Add(profile);
            }
            return profiles;
        }

        /// <summary>
        /// A session is included when its start or its stop falls on the given date, so one from
        /// 23:00 to 07:00 appears on both days. Because results pass through a stack, the array
        /// lists them in reverse of their order in sessions.
        /// </summary>
        public static SleepSession[] GetSessionsFromDay(DateTime dateTime, List<SleepSession> sessions)
        {
            Stack<SleepSession> sessionsToReturn = new Stack<SleepSession>();

            foreach (SleepSession session in sessions)
            {
                if (OnSameDay(session.TimeStarted, dateTime) || OnSameDay(session.TimeStopped, dateTime))
                    sessionsToReturn.Push(session);
            }

            return sessionsToReturn.ToArray();
        }

        private static bool OnSameDay(DateTime date1, DateTime date2)
        {
            // Year plus day of year identifies the calendar date; the time of day is ignored.
            if (date1.Year == date2.Year && date1.DayOfYear == date2.DayOfYear)
                return true;

            return false;
        }

        /// <summary>
        /// Shows the exception message and returns null when the file cannot be opened, cannot be
        /// deserialized, or does not hold a Profile.
        /// </summary>
        public static Profile GetProfileFromPath(string path)
        {
            Stream stream = null;
            Profile profile = null;

            try
            {
                stream = File.Open(path, FileMode.Open);
                BinaryFormatter bFormatter = new BinaryFormatter();
                profile = (Profile)bFormatter.Deserialize(stream);
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }

            return profile;
        }

        /// <summary>
        /// Returns full paths of *.profile files. A missing folder gives an empty array, and an
        /// error while listing is shown and also leaves the array empty.
        /// </summary>
        public static string[] GetFileNames()
        {
            List<string> filepaths = new List<string>();
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(Application.StartupPath, "Profiles"));
                if (dirInfo.Exists)
                {
                    FileInfo[] files = dirInfo.GetFiles("*.profile");
                    foreach(FileInfo file in files)
                    {
                        filepaths.Add(file.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK);
            }
            return filepaths.ToArray();
        }

        public List<SleepSession> SleepSessions
        {
            get { return _sleepSessions; }
            set { _sleepSessions = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string ProfileName
        {
            get { return _profileName; }
            set { _profileName = value; }
        }

        public string ProfileFullName
        {
            get { return "Profiles" + @"\" + _profileName + ".profile"; }
        }

        public Stats Statistics { get { return _stats; } }

        /// <summary>
        /// With no sessions the loop never runs and DateTime.MinValue is returned.
        /// </summary>
        public DateTime EarliestSessionDate
        {
            get
            {
                DateTime earliestDate = new DateTime();
                for (int i = 0; i < _sleepSessions.Count; i++)
                {
                    if (i == 0 || _sleepSessions[i].TimeStarted < earliestDate)
                        earliestDate = _sleepSessions[i].TimeStarted;
                }
                return earliestDate;
            }
        }

        public DateTime LatestSessionDate
        {
            get
            {
                DateTime latestDate = new DateTime();
                for (int i = 0; i < _sleepSessions.Count; i++)
                {
                    if (i == 0 || _sleepSessions[i].TimeStopped > latestDate)
                        latestDate = _sleepSessions[i].TimeStopped;
                }
                return latestDate;
            }
        }

        /// <summary>
        /// Counts calendar days inclusively. An earliest start on the 1st at 23:00 and a latest
        /// stop on the 3rd at 07:00 give 2 + 1 = 3. With no sessions both ends are
        /// DateTime.MinValue and the result is 1.
        /// </summary>
        public int TotalDaysWithData
        {
            get { return (int)((this.LatestSessionDate.Date - this.EarliestSessionDate.Date).TotalDays + 1); }
        }

        /// <summary>
        /// Any assignment of 10 or more resets the counter to 0 and calls BackupProfile, so
        /// counting up by one triggers a backup attempt on every tenth step. The reset happens even
        /// when auto-backup is off.
        /// </summary>
        public int Changes
        {
            get { return _changes; }
            set
            {
                _changes = value;

                if (_changes >= 10)
                {
                    _changes = 0;
                    BackupProfile();
                }
            }
        }

        private void BackupProfile()
        {
            if (Settings.Default.autoBackup)
                this.SaveToFile(true);
        }

        /// <summary>
        /// Writes the same three keys the deserialization constructor reads, so a new persisted
        /// field needs a matching entry in both places.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("profileName", _profileName);
            info.AddValue("description", _description);
            info.AddValue("sleepSessions", _sleepSessions);
        }

    }
}
