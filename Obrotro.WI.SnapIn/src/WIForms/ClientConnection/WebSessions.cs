using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Util;

using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.SnapIn.Resources;


namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{
    public class WebSessions : BasicPropertyPage
    {
        private const string PAGE_ID = "WISnapIn:CLIENTCONNECTION:WEBSESSIONS";
        private ITransaction<WIConfiguration> m_ConfigTransaction;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private TLabel u_TimeoutAssistiveText;
        private Label u_TimeoutLabel;
        private DurationPicker u_TimeoutDuration;

        /// <summary>
        /// For designer support
        /// </summary>
        public WebSessions() : base(PAGE_ID)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Create a new 'Web Sessions' page.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="configTransaction">Object containing all the configurable parts of the Web Interface</param>
        public WebSessions(CategoryPage parent, ITransaction<WIConfiguration> configTransaction)
            : base(parent, PAGE_ID)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            m_ConfigTransaction = configTransaction;
            // Runs after InitializeComponent, because the accessible name is taken from the label
            // text loaded from resources.
            MaintainAccessibility();
            PopulateFromData();
        }

        #region Page activate and validate
        public override bool PageValidate(EditorNavigation navigation)
        {
            bool ok = true;

            switch (navigation)
            {
                case EditorNavigation.Undefined:
                case EditorNavigation.Ok:
                case EditorNavigation.Apply:
                    ok = ValidateInput();

                    if (ok)
                        UpdateConfiguration();
                    break;
            }
            return ok;
        }
        #endregion

        #region Controller overrides

        /// <summary>
        /// Populate the controls on this page from the provided configuration
        /// </summary>
        private void PopulateFromData()
        {
            // The smallest unit and minimum are set before the duration, so the stored timeout is
            // taken against the configured limits rather than the designer minimum of 0.
            u_TimeoutDuration.SmallestUnit = DurationPicker.Unit.Minutes;
            u_TimeoutDuration.Minimum = Config.MinimumWebSessionTimeout;
            // The picker limits lie between the configured minimum and the designer maximum of
            // 31449600.
            u_TimeoutDuration.Duration = Config.WebSessionTimeout;

            UpdateControlStates();
        }

        /// <summary>
        /// Updates the provided configuration object with the values
        /// in controls on this page.
        /// </summary>
        protected override void UpdateConfiguration()
        {
            // The duration is written back in the same units as it was read.
            Config.WebSessionTimeout = u_TimeoutDuration.Duration;
        }

        //The following mechanism helps us set accessible properties for controls that do
        //not have a predefined accessible property.
        private void MaintainAccessibility()
        {
            // Exposes the label text as the picker's accessible name, because the picker has no
            // label of its own.
            u_TimeoutDuration.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_TimeoutLabel.Text);
        }
        
        /// <summary>
        /// Called from populate and from every change, but has nothing to do yet; state-dependent
        /// logic for this page belongs here.
        /// </summary>
        private void UpdateControlStates()
        {

        }

        //When we are dealing with multi select logic, all related controllers have to use this logic.
        private WIConfiguration Config
        {
            get { return m_ConfigTransaction.Configuration; }
        }
        #endregion

        /// <summary>
        /// Catch value changes in any of the controls and set the
        /// dirty flag.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void anyControl_Changed(object sender, EventArgs e)
        {
            // Setting the duration while populating raises DataChanged, so building the page can
            // mark it dirty.
            IsDirty = true;

            UpdateControlStates();
        }

        #region Component Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebSessions));
            this.u_TimeoutAssistiveText = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_TimeoutLabel = new System.Windows.Forms.Label();
            this.u_TimeoutDuration = new Obrotro.WI.SnapIn.Forms.Controls.DurationPicker();
            this.SuspendLayout();
            // 
            // u_TimeoutAssistiveText
            // 
            this.u_TimeoutAssistiveText.AccessibleName = null;
            this.u_TimeoutAssistiveText.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_TimeoutAssistiveText, "u_TimeoutAssistiveText");
            this.u_TimeoutAssistiveText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_TimeoutAssistiveText.Multiline = true;
            this.u_TimeoutAssistiveText.Name = "u_TimeoutAssistiveText";
            this.u_TimeoutAssistiveText.TruncatedToolTipText = null;
            this.u_TimeoutAssistiveText.UntruncatedToolTipText = null;
            // 
            // u_TimeoutLabel
            // 
            resources.ApplyResources(this.u_TimeoutLabel, "u_TimeoutLabel");
            this.u_TimeoutLabel.Name = "u_TimeoutLabel";
            // 
            // u_TimeoutDuration
            // 
            this.u_TimeoutDuration.CtxAccessibilityName = "";
            this.u_TimeoutDuration.CurrentUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_TimeoutDuration.Duration = 0;
            this.u_TimeoutDuration.GreatestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Days;
            resources.ApplyResources(this.u_TimeoutDuration, "u_TimeoutDuration");
            this.u_TimeoutDuration.Maximum = 31449600;
            this.u_TimeoutDuration.Minimum = 0;
            this.u_TimeoutDuration.Name = "u_TimeoutDuration";
            this.u_TimeoutDuration.SmallestUnit = Obrotro.WI.SnapIn.Forms.Controls.DurationPicker.Unit.Minutes;
            this.u_TimeoutDuration.DataChanged += new System.EventHandler(this.anyControl_Changed);
            // 
            // WebSessions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_TimeoutDuration);
            this.Controls.Add(this.u_TimeoutLabel);
            this.Controls.Add(this.u_TimeoutAssistiveText);
            this.Name = "WebSessions";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
