/*
 * Dialog for a site's error settings. It hosts the Logging control for duplicate suppression and
 * two radio buttons that choose between the default error URL and a custom one. Data is loaded
 * from the two configuration objects given to the constructor when the form's Load event fires.
 * Those same objects are written only when the form closes with DialogResult.OK and the input
 * passes validation. A failed check shows a warning and cancels the close, so the user's edits
 * stay on screen. The URL text box is enabled only while the custom option is selected.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Obrotro.WI.ConfigModel.Logging;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ErrorLog
{
    [UITests.Support.UITestsIgnoreMember("u_LogLimitPostfix", UITests.Support.IgnoreCategory.TabOrder)]
    /// <summary>
    /// Form for viewing and configuring general WI error log configuration.
    /// </summary>
    public class WIErrorLogForm : BasicForm
    {
        private DiagnosticLogging m_loggingConfig;
        private WIUIConfiguration m_uiConfig;

        private Panel u_bodyPanel;
        private Logging u_logging;

        private TextBox u_errorURLValue;
        private RadioButton u_default;
        private RadioButton u_customise;
        private TLabel u_errorURLDesc;
        private GroupBox u_errorURLGroup;
        private IContainer components;

        /// <summary>
        /// Builds the controls only; with this constructor m_loggingConfig and m_uiConfig stay
        /// null.
        /// </summary>
        private WIErrorLogForm()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            MaintainAccessibility();
        }

        public WIErrorLogForm(string siteName, DiagnosticLogging loggingConfig, WIUIConfiguration uiConfig)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            MaintainAccessibility();

            ButtonHandler.CreateButtonGroup(new ButtonBase[]
            {
                u_default,
                u_customise
            });

            // set up title bar.
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);

            // store this- it's probably dealing with policy.  Not it's problem to work out what the underlying
            //      configuration is.
            m_loggingConfig = loggingConfig;
            // Both references are kept as given, and UpdateConfiguration later writes into these
            // objects, so the caller sees the edits after an OK close.
            m_uiConfig = uiConfig;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Any other result, such as Cancel, skips both validation and the write, leaving the
            // configuration objects as they were.
            if (DialogResult == DialogResult.OK)
            {
                bool isValid = ValidateInput();

                if (isValid)
                {
                    UpdateConfiguration();
                }
                else
                {
                    // Cancelling keeps the dialog open with nothing written, so the user can
                    // correct the input and press OK again.
                    e.Cancel = true;
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIErrorLogForm));
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_errorURLGroup = new System.Windows.Forms.GroupBox();
            this.u_errorURLDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_customise = new System.Windows.Forms.RadioButton();
            this.u_default = new System.Windows.Forms.RadioButton();
            this.u_errorURLValue = new System.Windows.Forms.TextBox();
            this.u_logging = new Obrotro.WI.SnapIn.WIForms.ErrorLog.Logging();
            this.u_bodyPanel.SuspendLayout();
            this.u_errorURLGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.Controls.Add(this.u_errorURLGroup);
            this.u_bodyPanel.Controls.Add(this.u_logging);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_errorURLGroup
            // 
            this.u_errorURLGroup.Controls.Add(this.u_errorURLDesc);
            this.u_errorURLGroup.Controls.Add(this.u_customise);
            this.u_errorURLGroup.Controls.Add(this.u_default);
            this.u_errorURLGroup.Controls.Add(this.u_errorURLValue);
            resources.ApplyResources(this.u_errorURLGroup, "u_errorURLGroup");
            this.u_errorURLGroup.Name = "u_errorURLGroup";
            this.u_errorURLGroup.TabStop = false;
            // 
            // u_errorURLDesc
            // 
            this.u_errorURLDesc.AccessibleName = null;
            this.u_errorURLDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_errorURLDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_errorURLDesc, "u_errorURLDesc");
            this.u_errorURLDesc.Multiline = true;
            this.u_errorURLDesc.Name = "u_errorURLDesc";
            this.u_errorURLDesc.TruncatedToolTipText = null;
            this.u_errorURLDesc.UntruncatedToolTipText = null;
            // 
            // u_customise
            // 
            resources.ApplyResources(this.u_customise, "u_customise");
            this.u_customise.Name = "u_customise";
            this.u_customise.CheckedChanged += new System.EventHandler(this.u_customise_CheckedChanged);
            // 
            // u_default
            // 
            this.u_default.Checked = true;
            resources.ApplyResources(this.u_default, "u_default");
            this.u_default.Name = "u_default";
            this.u_default.TabStop = true;
            this.u_default.CheckedChanged += new System.EventHandler(this.u_default_CheckedChanged);
            // 
            // u_errorURLValue
            // 
            resources.ApplyResources(this.u_errorURLValue, "u_errorURLValue");
            this.u_errorURLValue.Name = "u_errorURLValue";
            // 
            // u_logging
            // 
            resources.ApplyResources(this.u_logging, "u_logging");
            this.u_logging.LogInterval = 60;
            this.u_logging.LogLimit = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.u_logging.Name = "u_logging";
            // 
            // WIErrorLogForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.defaultPage);
            this.Name = "WIErrorLogForm";
            this.Load += new System.EventHandler(this.WIErrorLogForm_Load);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.u_errorURLGroup.ResumeLayout(false);
            this.u_errorURLGroup.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void MaintainAccessibility()
        {
            this.u_errorURLValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_customise.Text);
        }

        /// <summary>
        /// Populate the controls with data from the supplied data containers.
        /// </summary>
        private void PopulateFromData()
        {
            // this is done in the child
            u_logging.PopulateFromData(m_loggingConfig);

            // A URL that is empty once trimmed selects the default option. For example, "  " shows
            // as default with the text box left empty.
            if (UIStringsHelper.IsTrimmedEmpty(m_uiConfig.ErrorCallbackURL))
            {
                u_default.Checked = true;
            }
            else
            {
                u_customise.Checked = true;
                // The box shows the trimmed URL, so surrounding spaces in the stored value are
                // dropped if the form is saved.
                u_errorURLValue.Text = m_uiConfig.ErrorCallbackURL.Trim();
            }
        }

        /// <summary>
        /// Verify whether all the supplied information is valid.
        /// </summary>
        /// <returns>True/False</returns>
        private bool ValidateInput()
        {
            bool retVal = true;

            // The URL checks run only if the Logging control reports its input as valid.
            if (u_logging.ValidateInput())
            {
                if (u_customise.Checked)
                {
                    // Whitespace is trimmed before checking, so "   " counts as empty and gets the
                    // required-URL warning rather than the invalid-URL one.
                    string urlBase = u_errorURLValue.Text.Trim();
                    if (urlBase.Length == 0)
                    {
                        MessageBoxHelper.WarningBox(Strings.MessageBox_ErrorLog_ErrorFallbackURLRequired_Message);
                        retVal = false;
                    }
                    else if (!Validator.IsValidBaseOrRelativeURL(urlBase))
                    {
                        MessageBoxHelper.WarningBox(Strings.MessageBox_ErrorLog_InvalidErrorFallbackURL_Message);
                        retVal = false;
                    }
                }
            }

            // At most one warning is shown per call, since the two URL checks are exclusive
            // branches.
            return retVal;
        }

        /// <summary>
        /// Copy the UI into the configuration data structures.
        /// </summary>
        private void UpdateConfiguration()
        {
            u_logging.UpdateConfiguration(m_loggingConfig);
            // Default stores null rather than the box text, so a custom URL left in the disabled
            // box is discarded. Custom stores the text exactly as it stands in the box.
            m_uiConfig.ErrorCallbackURL = u_default.Checked ? null : u_errorURLValue.Text;
        }

        /// <summary>
        /// Update the status of the user controls based upon the
        /// values from other controls.
        /// </summary>
        private void UpdateControlsState()
        {
            // Called from both radio handlers. Selecting one radio unchecks the other, so each
            // switch runs this twice with the same result.
            u_errorURLValue.Enabled = u_customise.Checked;
        }

        private void u_default_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlsState();
        }

        private void u_customise_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlsState();
        }

        /// <summary>
        /// Form initialization
        /// </summary>
        private void WIErrorLogForm_Load(object sender, System.EventArgs e)
        {
            PopulateFromData();
            // Needed after PopulateFromData because u_default starts checked in the designer code,
            // and checking it again raises no CheckedChanged to update the text box.
            UpdateControlsState();
        }
    }
}
