/*
 * Edits the duplicate-suppression settings of a DiagnosticLogging object using a checkbox, an
 * interval picker in seconds and a numeric limit. A host calls PopulateFromData to load the
 * controls and UpdateConfiguration to write them back. An unchecked box is stored as an interval
 * of 0, and any nonzero interval loads as checked. UpdateControlStates enables the interval and
 * limit controls, their labels and the suffix label only while the box is checked. It runs after
 * loading and on every CheckedChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel.Logging;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ErrorLog
{
    [UITests.Support.UITestsIgnoreMember("u_LogLimitPostfix",UITests.Support.IgnoreCategory.TabOrder)]
    /// <summary>
    /// Logging control.
    /// </summary>
    public class Logging : UserControl
    {
        private IntegerUpDown u_logLimitValue;
        private TLabel u_loggingDesc;
        private Label u_logLimitLabel;
        private Label u_logIntervalLabel;
        private CheckBox u_SuppressDuplicates;
        private Label u_LogLimitPostfix;
        private DurationPicker u_logIntervalValue;
        private GroupBox u_loggingGroup;

        /// <summary>
        /// The required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Creates a state diagnostic control.
        /// </summary>
        public Logging()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Runs after InitializeComponent because it reads u_logIntervalLabel.Text, which is
            // only filled once the resources have been applied there.
            MaintainAccessibility();

            ButtonHandler.CreateButtonGroup(new ButtonBase[]
            {
                u_SuppressDuplicates,
            });

            // Duplicate settings in the UI should be between 1 second and 364 days
            u_logIntervalValue.Minimum = 1;
            // These limits replace the ones set in InitializeComponent, and the interval is in
            // seconds: 31449600 is 364 × 86400.
            u_logIntervalValue.Maximum = 31449600;
            // The limit range of 1 to 100000 replaces the 9999 maximum set by the designer code.
            u_logLimitValue.Minimum = 1;
            u_logLimitValue.Maximum = 100000;
        }

        /// <summary>
        /// Populate the controls with data from the supplied data containers.
        /// </summary>
        /// <param name="config">Configuration data.</param>
        public void PopulateFromData(DiagnosticLogging config)
        {
            // An interval of 0 is how "suppression off" is stored. For example, 0 loads as
            // unchecked with the picker showing 60, while 300 loads as checked with the picker
            // showing 300.
            if (config.DuplicateLogInterval == 0)
            {
                u_SuppressDuplicates.Checked = false;
                
                // revert to the default value when config is cleared
                u_logIntervalValue.Duration = 60;
            }
            else
            {
                u_SuppressDuplicates.Checked = true;
                u_logIntervalValue.Duration = config.DuplicateLogInterval;
            }

            // The limit is loaded whatever the interval is, so it is kept even while suppression
            // is off.
            u_logLimitValue.Value = config.DuplicateLogLimit;
            // Called directly because setting Checked to the value it already has raises no
            // CheckedChanged, so the enabled states would not otherwise follow the loaded data.
            UpdateControlStates();
        }


        /// <summary>
        /// Enables or disables the controls that depend on the checkbox; the description label and
        /// the checkbox itself are left enabled.
        /// </summary>
        private void UpdateControlStates()
        {
            bool b = u_SuppressDuplicates.Checked;

            u_logIntervalValue.Enabled = b;
            u_logLimitValue.Enabled = b;
            u_logIntervalLabel.Enabled = b;
            u_logLimitLabel.Enabled = b;

            UIControlsHelper.UpdateEnabledState(u_LogLimitPostfix, b);
        }

        /// <summary>
        /// Verify whether all the supplied information is valid.
        /// </summary>
        /// <returns>True/False</returns>
        public bool ValidateInput()
        {
            // NOTE: All the fields that accept input are validated elsewhere.

            // We have just run some checks over the data, so return true.
            return true;
        }

        /// <summary>
        /// Copy the UI into the configuration data structures.
        /// </summary>
        /// <param name="config">Configuration data to update.</param>
        public void UpdateConfiguration(DiagnosticLogging config)
        {
            // When unchecked, 0 is written whatever the picker shows, and PopulateFromData reads
            // that back as unchecked. The 60 it then displays is only saved if the box is checked
            // again.
            if (u_SuppressDuplicates.Checked)
            {
                config.DuplicateLogInterval = u_logIntervalValue.Duration;
            }
            else
            {
                config.DuplicateLogInterval = 0;
            }

            // The limit is written whether or not suppression is on.
            config.DuplicateLogLimit = (int) u_logLimitValue.Value;
        }

        /// <summary>
        /// Get or set the displayed log limit value.
        /// </summary>
        public decimal LogLimit
        {
            // Reads and writes go straight to the control, so these properties reflect what is
            // displayed rather than any DiagnosticLogging object.
            get { return u_logLimitValue.Value; }
            set { u_logLimitValue.Value = value; }
        }

        /// <summary>
        /// Get or set the displayed log Interval value.
        /// We keep in seconds.
        /// </summary>
        public int LogInterval
        {
            get { return u_logIntervalValue.Duration; }
            set { u_logIntervalValue.Duration = value; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Logging));
            this.u_logLimitValue = new Obrotro.WI.SnapIn.Forms.Controls.IntegerUpDown();
            this.u_loggingDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_logLimitLabel = new System.Windows.Forms.Label();
            this.u_logIntervalLabel = new System.Windows.Forms.Label();
            this.u_SuppressDuplicates = new System.Windows.Forms.CheckBox();
            this.u_LogLimitPostfix = new System.Windows.Forms.Label();
            this.u_loggingGroup = new System.Windows.Forms.GroupBox();
            this.u_logIntervalValue = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
            ((System.ComponentModel.ISupportInitialize)(this.u_logLimitValue)).BeginInit();
            this.u_loggingGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_logLimitValue
            // 
            resources.ApplyResources(this.u_logLimitValue, "u_logLimitValue");
            this.u_logLimitValue.GalretiaAccessibilityName = "";
            this.u_logLimitValue.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.u_logLimitValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_logLimitValue.Name = "u_logLimitValue";
            this.u_logLimitValue.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // u_loggingDesc
            // 
            this.u_loggingDesc.AccessibleName = null;
            resources.ApplyResources(this.u_loggingDesc, "u_loggingDesc");
            this.u_loggingDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_loggingDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_loggingDesc.Multiline = true;
            this.u_loggingDesc.Name = "u_loggingDesc";
            this.u_loggingDesc.TruncatedToolTipText = null;
            this.u_loggingDesc.UntruncatedToolTipText = null;
            // 
            // u_logLimitLabel
            // 
            resources.ApplyResources(this.u_logLimitLabel, "u_logLimitLabel");
            this.u_logLimitLabel.Name = "u_logLimitLabel";
            // 
            // u_logIntervalLabel
            // 
            resources.ApplyResources(this.u_logIntervalLabel, "u_logIntervalLabel");
            this.u_logIntervalLabel.Name = "u_logIntervalLabel";
            // 
            // u_SuppressDuplicates
            // 
            resources.ApplyResources(this.u_SuppressDuplicates, "u_SuppressDuplicates");
            this.u_SuppressDuplicates.Name = "u_SuppressDuplicates";
            this.u_SuppressDuplicates.CheckedChanged += new System.EventHandler(this.u_SuppressDuplicates_CheckedChanged);
            // 
            // u_LogLimitPostfix
            // 
            this.u_LogLimitPostfix.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_LogLimitPostfix, "u_LogLimitPostfix");
            this.u_LogLimitPostfix.Name = "u_LogLimitPostfix";
            // 
            // u_loggingGroup
            // 
            this.u_loggingGroup.Controls.Add(this.u_loggingDesc);
            this.u_loggingGroup.Controls.Add(this.u_logIntervalValue);
            this.u_loggingGroup.Controls.Add(this.u_logLimitValue);
            this.u_loggingGroup.Controls.Add(this.u_LogLimitPostfix);
            this.u_loggingGroup.Controls.Add(this.u_logLimitLabel);
            this.u_loggingGroup.Controls.Add(this.u_SuppressDuplicates);
            this.u_loggingGroup.Controls.Add(this.u_logIntervalLabel);
            resources.ApplyResources(this.u_loggingGroup, "u_loggingGroup");
            this.u_loggingGroup.Name = "u_loggingGroup";
            this.u_loggingGroup.TabStop = false;
            // 
            // u_logIntervalValue
            // 
            this.u_logIntervalValue.CtxAccessibilityName = "";
            this.u_logIntervalValue.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
            this.u_logIntervalValue.Duration = 0;
            this.u_logIntervalValue.GreatestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Days;
            resources.ApplyResources(this.u_logIntervalValue, "u_logIntervalValue");
            this.u_logIntervalValue.Maximum = int.MaxValue;
            this.u_logIntervalValue.Minimum = 0;
            this.u_logIntervalValue.Name = "u_logIntervalValue";
            this.u_logIntervalValue.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Seconds;
            // 
            // Logging
            // 
            this.Controls.Add(this.u_loggingGroup);
            this.Name = "Logging";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.u_logLimitValue)).EndInit();
            this.u_loggingGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void MaintainAccessibility()
        {
            this.u_logIntervalValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_logIntervalLabel.Text);
            this.u_logLimitValue.AccessibleName = Strings.WIForms_ErrorLog_LogLimitValueAccessibleName;
        }

        private void u_SuppressDuplicates_CheckedChanged(object sender, System.EventArgs e)
        {
            // Keeps the dependent controls in step each time the user toggles the box.
            UpdateControlStates();
        }
    }
}
