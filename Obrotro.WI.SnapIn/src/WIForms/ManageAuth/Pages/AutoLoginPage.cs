/*
 * Property page with two check boxes for a WI site's authentication settings: whether automatic
 * login is on by default and whether users may change that setting. The two-argument constructor
 * stores the configuration transaction and fills the boxes from it, and UpdateConfiguration writes
 * both values back. Both methods cast the transaction's configuration to WIConfiguration, so any
 * other configuration type throws InvalidCastException. The parameterless constructor leaves the
 * transaction null, so neither method can run on a page built that way.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

using Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.Routing.Server;

using Microsoft.ManagementConsole;
using System.Web;
using System.Net.Sockets;
using Microsoft.Win32;


namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages
{
    /// <summary>
    /// The property page to configure the automatic login settings
    /// </summary>
    public class AutoLoginPage : BasicPropertyPage
    {

        /// <summary>
        /// Page identifier handed to the base page along with the hosting category page.
        /// </summary>
        private const String c_PageID = "WISnapIn:MANAGEAUTH.PAGES.AUTOLOGINPAGE";

        private Obrotro.WI.ConfigModel.ITransaction m_configTransaction = null;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_pageDescription;
        private System.Windows.Forms.CheckBox u_AutoLoginDefault;
        private System.Windows.Forms.CheckBox u_AllowCustomizeAutoLogin;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Public constructor to add the page to the wizard's parent
        /// </summary>
        public AutoLoginPage() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Public constructor to add the page to a properties category page
        /// </summary>
        /// <param name="categoryPage"></param>
        /// <param name="configTransaction"></param>
        public AutoLoginPage(CategoryPage categoryPage, ITransaction configTransaction) : base(categoryPage, c_PageID)
        {
            // The transaction must be stored before PopulateFromData, which reads the
            // configuration from it.
            m_configTransaction = configTransaction;
            InitializeComponent();
            PopulateFromData();
        }

        /// <summary>
        /// Updates the model based on changes made to this page
        /// </summary>
        protected override void UpdateConfiguration()
        {
            Obrotro.WI.ConfigModel.Configuration configuration = m_configTransaction.Configuration;
            // A hard cast: this page only handles WIConfiguration.
            AuthenticationConfiguration authConfig = ((WIConfiguration)configuration).AuthenticationConfiguration;

            // Each check box maps straight onto one boolean of the authentication configuration,
            // with no validation needed.
            authConfig.AllowCustomizeAutoLogin = u_AllowCustomizeAutoLogin.Checked;
            authConfig.AutoLogin = u_AutoLoginDefault.Checked;
        }

        private void PopulateFromData()
        {
            Obrotro.WI.ConfigModel.Configuration configuration = m_configTransaction.Configuration;
            AuthenticationConfiguration authConfig = ((WIConfiguration)configuration).AuthenticationConfiguration;

            // Setting Checked can raise CheckedChanged, which the designer code wires to
            // PageDataChanged.
            u_AllowCustomizeAutoLogin.Checked = authConfig.AllowCustomizeAutoLogin;
            u_AutoLoginDefault.Checked = authConfig.AutoLogin;
            UpdateControlStates();
        }

        private void UpdateControlStates()
        {
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls are released by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoLoginPage));
            this.u_pageDescription = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_AutoLoginDefault = new System.Windows.Forms.CheckBox();
            this.u_AllowCustomizeAutoLogin = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // u_pageDescription
            // 
            this.u_pageDescription.AccessibleName = null;
            this.u_pageDescription.BackColor = System.Drawing.SystemColors.Control;
            this.u_pageDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_pageDescription, "u_pageDescription");
            this.u_pageDescription.Multiline = true;
            this.u_pageDescription.Name = "u_pageDescription";
            this.u_pageDescription.TruncatedToolTipText = null;
            this.u_pageDescription.UntruncatedToolTipText = null;
            // 
            // u_AutoLoginDefault
            // 
            resources.ApplyResources(this.u_AutoLoginDefault, "u_AutoLoginDefault");
            this.u_AutoLoginDefault.Name = "u_AutoLoginDefault";
            this.u_AutoLoginDefault.UseVisualStyleBackColor = true;
            this.u_AutoLoginDefault.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_AllowCustomizeAutoLogin
            // 
            resources.ApplyResources(this.u_AllowCustomizeAutoLogin, "u_AllowCustomizeAutoLogin");
            this.u_AllowCustomizeAutoLogin.Name = "u_AllowCustomizeAutoLogin";
            this.u_AllowCustomizeAutoLogin.UseVisualStyleBackColor = true;
            this.u_AllowCustomizeAutoLogin.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // AutoLoginPage
            // 
            this.Controls.Add(this.u_AllowCustomizeAutoLogin);
            this.Controls.Add(this.u_AutoLoginDefault);
            this.Controls.Add(this.u_pageDescription);
            this.Name = "AutoLoginPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Both check boxes route their CheckedChanged here; all handling is left to the base page.
        /// </summary>
        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            base.PageDataChanged(sender, e);            
        }
    }
}
