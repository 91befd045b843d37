using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms;
using System.Threading;

namespace Obrotro.WI.SnapIn.WIForms.AGEURL
{
    /// <summary>
    /// Dialog that edits the smart card method of the gateway auth point. Entering or leaving
    /// pass-through routes the change through a background update with a progress window instead of
    /// writing the auth point directly.
    /// </summary>
    public class AGSmartCardOptionsForm : BasicForm
    {
        private ModifyPTSInProgress m_ProgressDialogBox;
        private IContainer components;
        private AGSmartCardOptionsCtrl u_agSmartCardOptionsCtrl;

        /// <summary>
        /// Initializes the form. Used by the designer.
        /// </summary>
        public AGSmartCardOptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialiser with arguments.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="sitePath"></param>
        /// <param name="site"></param>
        /// <param name="configuration"></param>
        /// <param name="parent"></param>
        public AGSmartCardOptionsForm(string name, string sitePath, IISSite site, WIConfiguration configuration, AGAuthMethodCtrl parent)
        {
            InitializeComponent();
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, name);

            SitePath = sitePath;
            IISSite = site;
            Configuration = configuration;
            ParentControl = parent;
        }

        /// <summary>
        /// Populate the data on the user control with the existing authpoint configuration
        /// </summary>
        public void PopulateFromData()
        {
            // The cast throws if the current auth point is not an AuthPointAG. The form assumes it
            // is opened only for gateway auth points.
            AuthPointAG authPoint = (AuthPointAG)Configuration.AuthenticationConfiguration.AuthPoint;
            this.u_agSmartCardOptionsCtrl.PopulateFromData(authPoint);
        }

        /// <summary>
        /// Update the configuration settings on EURL authpoint if PTS change is not required
        /// </summary>
        public void UpdateConfiguration()
        {
            AuthPointAG authPoint = (AuthPointAG)Configuration.AuthenticationConfiguration.AuthPoint;

            // The stored method is compared with the UI choice before anything is written. Writing
            // first would make the two equal and hide the transition.
            if (IsPTSUpdateNeeded(authPoint.AuthenticationMethod))
            {
                // On this path the auth point is not written here. NewAuthPoint is handed to
                // PTSUtil.DoPTSUpdate to apply.
                ModifyPTSState();
            }
            else
            {
                u_agSmartCardOptionsCtrl.UpdateConfiguration(authPoint);
            }
        }

        /// <summary>
        /// Path of the site being configured.
        /// </summary>
        public string SitePath
        {
            get;
            private set;
        }

        /// <summary>
        /// Web site hosting the site being configured.
        /// </summary>
        public IISSite IISSite
        {
            get;
            private set;
        }

        /// <summary>
        /// Configuration of the site.
        /// </summary>
        private WIConfiguration Configuration
        {
            get;
            set;
        }

        /// <summary>
        /// Authentication method control that opened this form.
        /// </summary>
        private AGAuthMethodCtrl ParentControl
        {
            get;
            set;
        }

        /// <summary>
        /// Called when the OK button is clicked.
        /// </summary>
        protected override void OnOK()
        {
            this.Close();
        }

        /// <summary>
        /// Called when the Cancel button is clicked.
        /// </summary>
        protected override void OnCancel()
        {
            this.Close();
        }

        /// <summary>
        /// Applies the configuration when the form is closed with OK.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Applies changes only for an OK close that no other handler cancelled. Cancel and the
            // window close button discard the selection.
            if (DialogResult == DialogResult.OK && !e.Cancel)
            {
                UpdateConfiguration();
            }
        }

        /// <summary>
        /// Check to see if PTS change is required based on existing authentication point and the selection made on UI
        /// </summary>
        /// <param name="authMethod"></param>
        /// <returns></returns>
        internal bool IsPTSUpdateNeeded(AGAuthenticationMethod authMethod)
        {
            // True only when crossing the pass-through boundary in either direction. For example,
            // stored pass-through with a PIN choice returns true, and stored PIN with a PIN choice
            // returns false.
            return (authMethod != AGAuthenticationMethod.SmartCardKerberos && u_agSmartCardOptionsCtrl.AuthenticationMethod == AGAuthenticationMethod.SmartCardKerberos) ||
                   (authMethod == AGAuthenticationMethod.SmartCardKerberos && u_agSmartCardOptionsCtrl.AuthenticationMethod == AGAuthenticationMethod.SmartCard);
        }

        /// <summary>
        /// Modifies PTS State
        /// </summary>
        internal void ModifyPTSState()
        {
            m_ProgressDialogBox = new ModifyPTSInProgress();

            // The update runs off the UI thread so the modal progress window below can keep
            // painting.
            Thread modifyPTSThread = new Thread(new ParameterizedThreadStart(PTSUtil.DoPTSUpdate));
            modifyPTSThread.Name = "WISnapIn.ModifyPTS";

            AuthPointAG authPoint = (AuthPointAG)Configuration.AuthenticationConfiguration.AuthPoint;

            // The thread is started before ShowDialog, which blocks here. Closing the progress
            // window is left to the receiver of ProgressDialogBox in the args.
            modifyPTSThread.Start(new PTSUtil.ProtocolTransitionServiceModificationArgs
            {
                NewAuthPoint = new Obrotro.WI.ConfigModel.Authentication.AuthPointAG(authPoint.AuthServiceURL, authPoint.PromptPassword, u_agSmartCardOptionsCtrl.AuthenticationMethod),
                Configuration = Configuration,
                Sender = this,
                ProgressDialogBox = m_ProgressDialogBox,
                AuthenticationMethodControl = ParentControl,
                SitePath = this.SitePath,
                WebSite = this.IISSite
            });

            // Owned by ParentForm. For a top-level form that is null, so no owner window is set.
            m_ProgressDialogBox.ShowDialog(this.ParentForm);
        }

        private void FormOnLoad(object sender, EventArgs e)
        {
            // Loads the stored method on Load rather than in the constructor, because the designer
            // constructor leaves Configuration unset.
            PopulateFromData();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGSmartCardOptionsForm));
            this.u_agSmartCardOptionsCtrl = new Obrotro.WI.SnapIn.WIForms.AGEURL.AGSmartCardOptionsCtrl();
            this.SuspendLayout();			
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            resources.ApplyResources(this.u_agSmartCardOptionsCtrl, "u_agSmartCardOptionsCtrl");
            this.u_agSmartCardOptionsCtrl.Name = "u_agSmartCardOptionsCtrl";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_agSmartCardOptionsCtrl);
            u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AGSmartCardOptionsForm";
            this.Load += new System.EventHandler(this.FormOnLoad);
            this.Controls.SetChildIndex(this.u_agSmartCardOptionsCtrl, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.ResumeLayout(false);
        }
    }
}
