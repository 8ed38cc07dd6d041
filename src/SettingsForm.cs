/*
 * Dialog that edits five boolean user settings. The constructor copies the stored values into
 * check boxes; Save copies them back, persists them and closes; Restore resets the settings and
 * reloads the boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Shleep_Logger
{
    public class SettingsForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private CheckBox overlapCheckBox;
        private CheckBox deletePromptCheckBox;
        private CheckBox backupCheckBox;
        private CheckBox ignoreBlankCheckBox;
        private Button saveButton;
        private Button restoreButton;
        private CheckBox specifyDurationCheckBox;

        public SettingsForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the check boxes this method fills.
            LoadDefaultSettings();
        }

        private void LoadDefaultSettings()
        {
            overlapCheckBox.Checked = Properties.Settings.Default.indicateOverlap;
            deletePromptCheckBox.Checked = Properties.Settings.Default.promptBeforeDelete;
            backupCheckBox.Checked = Properties.Settings.Default.autoBackup;
            ignoreBlankCheckBox.Checked = Properties.Settings.Default.ignoreBlankCycles;
            specifyDurationCheckBox.Checked = Properties.Settings.Default.specifyDuration;
        }

        /// <summary>
        /// Calls Reset on the settings object rather than just unticking boxes, then re-reads the
        /// values so the dialog shows what the settings now hold.
        /// </summary>
        private void restoreButton_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.Reset();
            LoadDefaultSettings();
        }

        /// <summary>
        /// Closing the dialog any other way skips this copy-back, so edited boxes are discarded.
        /// Because AcceptButton is this button, pressing Enter runs this handler too.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            Shleep_Logger.Properties.Settings.Default.indicateOverlap = overlapCheckBox.Checked;
            Shleep_Logger.Properties.Settings.Default.promptBeforeDelete = deletePromptCheckBox.Checked;
            Shleep_Logger.Properties.Settings.Default.autoBackup = backupCheckBox.Checked;
            Shleep_Logger.Properties.Settings.Default.ignoreBlankCycles = ignoreBlankCheckBox.Checked;
            Shleep_Logger.Properties.Settings.Default.specifyDuration = specifyDurationCheckBox.Checked;
            Shleep_Logger.Properties.Settings.Default.Save();
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls: five check boxes stacked down the left, with Restore at bottom left
        /// and Save at bottom right, both anchored to the bottom edge.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.overlapCheckBox = new System.Windows.Forms.CheckBox();
            this.deletePromptCheckBox = new System.Windows.Forms.CheckBox();
            this.backupCheckBox = new System.Windows.Forms.CheckBox();
            this.ignoreBlankCheckBox = new System.Windows.Forms.CheckBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.restoreButton = new System.Windows.Forms.Button();
            this.specifyDurationCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // overlapCheckBox
            // 
            this.overlapCheckBox.AutoSize = true;
            this.overlapCheckBox.Location = new System.Drawing.Point(12, 12);
            this.overlapCheckBox.Name = "overlapCheckBox";
            this.overlapCheckBox.Size = new System.Drawing.Size(223, 17);
            this.overlapCheckBox.TabIndex = 0;
            this.overlapCheckBox.Text = "Warn me when my sleep sessions overlap";
            this.overlapCheckBox.UseVisualStyleBackColor = true;
            // 
            // deletePromptCheckBox
            // 
            this.deletePromptCheckBox.AutoSize = true;
            this.deletePromptCheckBox.Location = new System.Drawing.Point(12, 35);
            this.deletePromptCheckBox.Name = "deletePromptCheckBox";
            this.deletePromptCheckBox.Size = new System.Drawing.Size(175, 17);
            this.deletePromptCheckBox.TabIndex = 1;
            this.deletePromptCheckBox.Text = "Prompt before deleting sessions";
            this.deletePromptCheckBox.UseVisualStyleBackColor = true;
            // 
            // backupCheckBox
            // 
            this.backupCheckBox.AutoSize = true;
            this.backupCheckBox.Location = new System.Drawing.Point(12, 58);
            this.backupCheckBox.Name = "backupCheckBox";
            this.backupCheckBox.Size = new System.Drawing.Size(241, 17);
            this.backupCheckBox.TabIndex = 2;
            this.backupCheckBox.Text = "Automatically backup profile after 10 changes";
            this.backupCheckBox.UseVisualStyleBackColor = true;
            // 
            // ignoreBlankCheckBox
            // 
            this.ignoreBlankCheckBox.AutoSize = true;
            this.ignoreBlankCheckBox.Location = new System.Drawing.Point(12, 81);
            this.ignoreBlankCheckBox.Name = "ignoreBlankCheckBox";
            this.ignoreBlankCheckBox.Size = new System.Drawing.Size(184, 17);
            this.ignoreBlankCheckBox.TabIndex = 3;
            this.ignoreBlankCheckBox.Text = "Ignore blank cycles withing range";
            this.ignoreBlankCheckBox.UseVisualStyleBackColor = true;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(153, 136);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(106, 23);
            this.saveButton.TabIndex = 4;
            this.saveButton.Text = "Save Changes";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // restoreButton
            // 
            this.restoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.restoreButton.Location = new System.Drawing.Point(12, 136);
            this.restoreButton.Name = "restoreButton";
            this.restoreButton.Size = new System.Drawing.Size(106, 23);
            this.restoreButton.TabIndex = 5;
            this.restoreButton.Text = "Restore Defaults";
            this.restoreButton.UseVisualStyleBackColor = true;
            this.restoreButton.Click += new System.EventHandler(this.restoreButton_Click);
            // 
            // specifyDurationCheckBox
            // 
            this.specifyDurationCheckBox.AutoSize = true;
            this.specifyDurationCheckBox.Location = new System.Drawing.Point(12, 104);
            this.specifyDurationCheckBox.Name = "specifyDurationCheckBox";
            this.specifyDurationCheckBox.Size = new System.Drawing.Size(134, 17);
            this.specifyDurationCheckBox.TabIndex = 6;
            this.specifyDurationCheckBox.Text = "Specify Sleep Duration";
            this.specifyDurationCheckBox.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.saveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(269, 171);
            this.Controls.Add(this.specifyDurationCheckBox);
            this.Controls.Add(this.restoreButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.ignoreBlankCheckBox);
            this.Controls.Add(this.backupCheckBox);
            this.Controls.Add(this.deletePromptCheckBox);
            this.Controls.Add(this.overlapCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
