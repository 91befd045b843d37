/*
 * Lets the user pick remote applications, streamed applications or both, and maps that choice to
 * and from an ApplicationDeploymentConfiguration. The three radio buttons share one container, so
 * only one is checked at a time. PopulateFromData selects a radio button from the config's two
 * flags. RemoteEnabled and StreamingEnabled work those flags back out from the radio buttons, and
 * UpdateConfiguration writes them into the config. Every CheckedChanged event reruns
 * UpdateControlStates, which makes only the selected option's description label a tab stop.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.SnapIn.Util;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls
{   
    /// <summary>
    /// User control for choosing whether remote applications,
    /// streamed applications or both are delivered.
    /// </summary>
    [UITestsIgnoreMember("u_IcaAndRadeAppsText", IgnoreCategory.TabOrder)]
    [UITestsIgnoreMember("u_RadeAppsText", IgnoreCategory.TabOrder)]
    [UITestsIgnoreMember("u_IcaAppsText", IgnoreCategory.TabOrder)]
    public class ApplicationTypeCtrl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// One radio button per choice; the combined button sets both flags.
        /// </summary>
        private System.Windows.Forms.RadioButton u_IcaAndRadeAppsRadio;
        private System.Windows.Forms.RadioButton u_RadeAppsRadio;
        private System.Windows.Forms.RadioButton u_IcaAppsRadio;
        /// <summary>
        /// Description labels, each paired with the radio button of the same prefix.
        /// </summary>
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_IcaAppsText;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_RadeAppsText;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_IcaAndRadeAppsText;

        public enum Type
        {
            Remote,
            Streaming
        }

        /// <summary>
        /// The required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ApplicationTypeCtrl()
        {
            // The designer checks the remote-only button before its handler is attached, so
            // UpdateControlStates does not run during construction.
            InitializeComponent();
        }

        /// <summary>
        /// Determines whether or not you need to populate from the config file. 
        /// </summary>
        /// <param name="config">configuration</param>
        public void PopulateFromData(ApplicationDeploymentConfiguration config)
        {
            // The combined case is tested first so that a config with both flags is not caught by
            // the streaming-only branch.
            if (config.RemoteEnabled && config.StreamingEnabled)
            {
                u_IcaAndRadeAppsRadio.Checked = true;
            }
            else if (config.StreamingEnabled)
            {
                u_RadeAppsRadio.Checked = true;
            }
            else
            {
                // Covers remote-only and also a config with neither flag set. For example,
                // RemoteEnabled=false and StreamingEnabled=false still selects the remote-only
                // button.
                u_IcaAppsRadio.Checked = true;
            }
        }

        /// <summary>
        /// Updates the Deployment Configuration based on the Application Type selection
        /// </summary>
        /// <param name="config">configuration</param>
        public void UpdateConfiguration(ApplicationDeploymentConfiguration config)
        {
            // Both values come from the radio state, so choosing the combined button writes true
            // to both flags.
            config.RemoteEnabled  = RemoteEnabled;
            config.StreamingEnabled = StreamingEnabled;

            // Only the combined choice changes the client sub-configurations, which are cast to
            // Client to reach Enabled. Afterwards the local client is the only one of the three
            // left enabled.
            if(RemoteEnabled && StreamingEnabled )
            {
                // We've already validated teh LocalICA, but just in case...
                if (null != config.RemoteClientDeploymentConfiguration )
                {
                    ((Obrotro.WI.ConfigModel.Client.Client)config.RemoteClientDeploymentConfiguration.LocalICAClientConfig).Enabled = true;
                    ((Obrotro.WI.ConfigModel.Client.Client)config.RemoteClientDeploymentConfiguration.JavaClientConfig).Enabled = false;
                    ((Obrotro.WI.ConfigModel.Client.Client)config.RemoteClientDeploymentConfiguration.RDPWebClientConfig).Enabled = false;
                    
                }
            }            
        }

        /// <summary>
        /// Update the state of your controls
        /// </summary>
        private void UpdateControlStates()
        {
            // Helps to assist differences in AccSet and using the mouse
            // in tab order.
            u_IcaAndRadeAppsText.TabStop = u_IcaAndRadeAppsRadio.Checked;
            u_RadeAppsText.TabStop = u_RadeAppsRadio.Checked;
            u_IcaAppsText.TabStop = u_IcaAppsRadio.Checked;

        }

        /// <summary>
        /// Returns whether or not remote clients are supported.
        /// </summary>
        public bool RemoteEnabled
        {
            get
            {
                // True for the combined button or the remote-only button.
                return (u_IcaAndRadeAppsRadio.Checked || u_IcaAppsRadio.Checked);
            }
        }

        /// <summary>
        /// Returns whether or not streaming clients are supported.
        /// </summary>
        public bool StreamingEnabled
        {
            get
            {
                // True for the combined button or the streaming-only button, so the two properties
                // are both true only in the combined case.
                return (u_IcaAndRadeAppsRadio.Checked || u_RadeAppsRadio.Checked);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are released only on an explicit dispose, but the base class is called in
            // every case.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
                        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationTypeCtrl));
            this.u_IcaAndRadeAppsRadio = new System.Windows.Forms.RadioButton();
            this.u_RadeAppsRadio = new System.Windows.Forms.RadioButton();
            this.u_IcaAppsRadio = new System.Windows.Forms.RadioButton();
            this.u_IcaAppsText = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_RadeAppsText = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_IcaAndRadeAppsText = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.SuspendLayout();
            // 
            // u_IcaAndRadeAppsRadio
            // 
            resources.ApplyResources(this.u_IcaAndRadeAppsRadio, "u_IcaAndRadeAppsRadio");
            this.u_IcaAndRadeAppsRadio.Name = "u_IcaAndRadeAppsRadio";
            this.u_IcaAndRadeAppsRadio.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // u_RadeAppsRadio
            // 
            resources.ApplyResources(this.u_RadeAppsRadio, "u_RadeAppsRadio");
            this.u_RadeAppsRadio.Name = "u_RadeAppsRadio";
            this.u_RadeAppsRadio.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // u_IcaAppsRadio
            // 
            this.u_IcaAppsRadio.Checked = true;
            resources.ApplyResources(this.u_IcaAppsRadio, "u_IcaAppsRadio");
            this.u_IcaAppsRadio.Name = "u_IcaAppsRadio";
            this.u_IcaAppsRadio.TabStop = true;
            this.u_IcaAppsRadio.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // u_IcaAppsText
            // 
            this.u_IcaAppsText.AccessibleName = null;
            resources.ApplyResources(this.u_IcaAppsText, "u_IcaAppsText");
            this.u_IcaAppsText.BackColor = System.Drawing.SystemColors.Control;
            this.u_IcaAppsText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_IcaAppsText.Multiline = true;
            this.u_IcaAppsText.Name = "u_IcaAppsText";
            this.u_IcaAppsText.TruncatedToolTipText = null;
            this.u_IcaAppsText.UntruncatedToolTipText = null;
            // 
            // u_RadeAppsText
            // 
            this.u_RadeAppsText.AccessibleName = null;
            resources.ApplyResources(this.u_RadeAppsText, "u_RadeAppsText");
            this.u_RadeAppsText.BackColor = System.Drawing.SystemColors.Control;
            this.u_RadeAppsText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_RadeAppsText.Multiline = true;
            this.u_RadeAppsText.Name = "u_RadeAppsText";
            this.u_RadeAppsText.TabStop = false;
            this.u_RadeAppsText.TruncatedToolTipText = null;
            this.u_RadeAppsText.UntruncatedToolTipText = null;
            // 
            // u_IcaAndRadeAppsText
            // 
            this.u_IcaAndRadeAppsText.AccessibleName = null;
            resources.ApplyResources(this.u_IcaAndRadeAppsText, "u_IcaAndRadeAppsText");
            this.u_IcaAndRadeAppsText.BackColor = System.Drawing.SystemColors.Control;
            this.u_IcaAndRadeAppsText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_IcaAndRadeAppsText.Multiline = true;
            this.u_IcaAndRadeAppsText.Name = "u_IcaAndRadeAppsText";
            this.u_IcaAndRadeAppsText.TabStop = false;
            this.u_IcaAndRadeAppsText.TruncatedToolTipText = null;
            this.u_IcaAndRadeAppsText.UntruncatedToolTipText = null;
            // 
            // ApplicationTypeCtrl
            // 
            this.Controls.Add(this.u_IcaAndRadeAppsText);
            this.Controls.Add(this.u_RadeAppsText);
            this.Controls.Add(this.u_IcaAppsText);
            this.Controls.Add(this.u_IcaAndRadeAppsRadio);
            this.Controls.Add(this.u_RadeAppsRadio);
            this.Controls.Add(this.u_IcaAppsRadio);
            this.Name = "ApplicationTypeCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Update the control states if a setting changed
        /// </summary>
        /// <param name="sender">associated object</param>
        /// <param name="e">event args</param>
        private void CheckedChanged(object sender, System.EventArgs e)
        {
            // All three radio buttons share this handler. Switching the selection fires it for
            // both the unchecked button and the newly checked one, so the label tab stops are
            // recomputed twice.
            UpdateControlStates();
        }
    }
}
