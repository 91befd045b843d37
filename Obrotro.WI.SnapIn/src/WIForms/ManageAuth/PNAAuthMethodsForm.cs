/*
 * Lets an administrator choose which authentication methods a site offers and which one is the
 * default, editing the configuration inside a transaction. OnLoad takes a checkpoint on the
 * transaction and fills the method list. Selection and list events from the methods control drive
 * UpdateControlStates, and the Default button or a double-click moves the default flag. The
 * Properties button writes the list state into the configuration and opens a property dialog built
 * from the same AuthsCollection. Closing with OK validates, writes and commits the transaction;
 * closing with Cancel rolls it back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs;
namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
    public class PNAAuthMethodsForm : BasicForm
    {
        private string m_siteName;
        private IPNATransaction m_configTransaction;
        /// <summary>
        /// Shared method objects: the methods control, the page builder and UpdateConfiguration all
        /// read and change this one instance, so a change made through one shows up in the others.
        /// </summary>
        private AuthsCollection m_collection;
        /// <summary>
        /// Replaced by a new dialog on each Properties click.
        /// </summary>
        private AuthPropertyDialog m_PropertyDialog;
        private AuthPageBuilder m_AuthPageBuilder;

        public PNAAuthMethodsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the designer controls exist before their
        /// events are wired below.
        /// </summary>
        public PNAAuthMethodsForm(string siteName,
                IPNATransaction configTransaction)
            : this()
        {
            this.m_siteName = siteName;
            this.m_configTransaction = configTransaction;
            this. m_collection = new AuthsCollection();
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);

            m_AuthPageBuilder = new PNAASPAuthPageBuilder(m_configTransaction, m_collection);
            u_allMethods.UpdateMethods += UpdateControlStates;
            // Double-clicking a method in the list behaves like pressing the Default button.
            u_allMethods.UpdateMethodDoubleClick += this.u_defaultButton_Click;
        }


        /// <summary>
        /// Populates the page's external controls with information from the configuration.
        /// </summary>
        private void PopulateFromData()
        {
            u_allMethods.PopulateFromData(m_configTransaction.ClientConfiguration.LogonConfig, m_collection);
            AuthenticationMethod method;
            // Selects the first item whose method is flagged as default; the break stops there
            // even if more than one item carries the flag.
            foreach (AuthMethodListViewItem item in u_allMethods.MethodsList.Items)
            {
                method = (AuthenticationMethod)item.Tag;
                if (method.PNAIsDefault)
                {
                    item.Selected = true;
                    break;
                }
            }

            this.ActiveControl = u_allMethods;
        }

        /// <summary>
        /// Update user interface
        /// </summary>
        private void UpdateControlStates()
        {
            if (u_allMethods.MethodsList.Items.Count == 5)
            {
                u_allMethods.UpdateDefaultMethod();
            }

            AuthenticationMethod selectedMethod = u_allMethods.SelectedMethod;

            // The Default button stays off when nothing is selected or when the selected method
            // already is the default, so it cannot be pressed again for the same method.
            if (selectedMethod != null)
            {
                u_defaultButton.Enabled = !selectedMethod.PNAIsDefault;
            }
            else
            {
                u_defaultButton.Enabled = false;
            }

            // Properties is usable only while at least one of these four methods is enabled.
            u_properties.Enabled = m_collection.Prompt.Enabled || m_collection.Passthru.Enabled
                || m_collection.PassthruSmartcard.Enabled || m_collection.Smartcard.Enabled;
        }

        /// <summary>
        /// Returns false if no authentication method is enabled.
        /// </summary>
        private bool ValidateInput()
        {
            bool valid = true;

            // A count of zero makes OnClosing cancel the close, so the form stays open behind the
            // warning.
            if (u_allMethods.EnabledMethodsCount() == 0)
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_NoMethodSelected_Message);

                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Updates configuration object out of the respective form
        /// </summary>
        private void UpdateConfiguration()
        {
            // Prompt is the fallback default when no listed method carries the default flag.
            AuthenticationMethod defaultMethod = m_collection.Prompt;
            AuthenticationMethod method;
            foreach (AuthMethodListViewItem item in u_allMethods.MethodsList.Items)
            {
                method = (AuthenticationMethod)item.Tag;
                if (method.PNAIsDefault)
                {
                    defaultMethod = method;
                    break;
                }
            }

            // The chosen method's logon entry is marked as default before the control writes all
            // methods back to the configuration.
            defaultMethod.PNALogonMethod.DefaultMethod = true;

            u_allMethods.UpdateConfiguration(m_configTransaction.Configuration,
                    m_configTransaction.ClientConfiguration.LogonConfig,
                    m_collection);

        }

        private void Rollback()
        {
            m_configTransaction.Rollback();
        }

        private bool Commit()
        {
            // Passed to the property dialog as its commit delegate, it only reports success; this
            // form commits or rolls back the transaction itself in OnClosing.
            return true;
        }

        #region Windows Forms Designer generated code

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNAAuthMethodsForm));
            this.u_defaultButton = new System.Windows.Forms.Button();
            this.u_properties = new System.Windows.Forms.Button();
            this.u_allMethods = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.AllMethodsCtrl();
            this.u_bar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.assistiveText = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
            this.u_notSuppDesktop = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_defaultButton
            // 
            resources.ApplyResources(this.u_defaultButton, "u_defaultButton");
            this.u_defaultButton.Name = "u_defaultButton";
            this.u_defaultButton.Click += new System.EventHandler(this.u_defaultButton_Click);
            // 
            // u_properties
            // 
            resources.ApplyResources(this.u_properties, "u_properties");
            this.u_properties.Name = "u_properties";
            this.u_properties.UseVisualStyleBackColor = true;
            this.u_properties.Click += new System.EventHandler(this.u_properties_Click);
            // 
            // u_allMethods
            // 
            resources.ApplyResources(this.u_allMethods, "u_allMethods");
            this.u_allMethods.Name = "u_allMethods";
            // 
            // u_bar
            // 
            resources.ApplyResources(this.u_bar, "u_bar");
            this.u_bar.Name = "u_bar";
            this.u_bar.TabStop = false;
            // 
            // assistiveText
            // 
            resources.ApplyResources(this.assistiveText, "assistiveText");
            this.assistiveText.Name = "assistiveText";
            // 
            // u_notSuppDesktop
            // 
            this.u_notSuppDesktop.AccessibleName = null;
            this.u_notSuppDesktop.BackColor = System.Drawing.SystemColors.Control;
            this.u_notSuppDesktop.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_notSuppDesktop, "u_notSuppDesktop");
            this.u_notSuppDesktop.Multiline = true;
            this.u_notSuppDesktop.Name = "u_notSuppDesktop";
            this.u_notSuppDesktop.TruncatedToolTipText = null;
            this.u_notSuppDesktop.UntruncatedToolTipText = null;
            // 
            // PNAAuthMethodsForm
            // 
          
            resources.ApplyResources(this, "$this");
            
            this.Controls.Add(this.u_notSuppDesktop);
            this.Controls.Add(this.assistiveText);
            this.Controls.Add(this.u_bar);
            this.Controls.Add(this.u_defaultButton);
            this.Controls.Add(this.u_properties);
            this.Controls.Add(this.u_allMethods);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.configuringAuthentication);
            this.Name = "PNAAuthMethodsForm";
            this.Controls.SetChildIndex(this.u_allMethods, 0);
            this.Controls.SetChildIndex(this.u_properties, 0);
            this.Controls.SetChildIndex(this.u_defaultButton, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bar, 0);
            this.Controls.SetChildIndex(this.assistiveText, 0);
            this.Controls.SetChildIndex(this.u_notSuppDesktop, 0);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button u_defaultButton;
        private System.Windows.Forms.Button u_properties;
        private Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.AllMethodsCtrl u_allMethods;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_bar;
        private Obrotro.WI.SnapIn.Forms.Controls.AssistiveText assistiveText;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_notSuppDesktop;
        private System.ComponentModel.IContainer components;

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The checkpoint is taken before any data is read or changed; Cancel later calls
            // Rollback on this same transaction.
            m_configTransaction.CreateCheckpoint();
            PopulateFromData();
        }

        private void u_defaultButton_Click(object sender, EventArgs e)
        {
            AuthenticationMethod serverMethod = u_allMethods.SelectedMethod;
            //Checks the selected server method and set all others to false.
            // UpdateControlStates() will take of disable the selected one so the user cant select it again.
            AuthenticationMethod method;
            foreach (AuthMethodListViewItem item in u_allMethods.MethodsList.Items)
            {
                method = (AuthenticationMethod)item.Tag;
                // Exactly one method keeps the default flag, the selected one, which is also
                // checked and enabled so the new default is an active method.
                method.PNAIsDefault = (method == serverMethod);
                if (method == serverMethod)
                {
                    item.Checked = true;
                    serverMethod.Enabled = true;
                }
            }

            // The selected method is now the default, so this turns the Default button off.
            UpdateControlStates();
        }

        private void u_properties_Click(object sender, EventArgs e)
        {
            // Writes the list's current state into the configuration first, so the pages built
            // next see the methods as they stand in the form.
            UpdateConfiguration();

            IList<BasicPropertyPage> pages = m_AuthPageBuilder.BuildPages();

            m_PropertyDialog = new AuthPropertyDialog(m_siteName,
                new PropertyDialog.CommitDelegate(Commit),
                m_configTransaction,
                pages);

            // Routes the builder's page-change requests to the newly created dialog.
            m_AuthPageBuilder.ChangePageRequest += m_PropertyDialog.OnChangePageRequest;

            DialogResult result = m_PropertyDialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // After OK the dialog may have changed the shared methods, so the list is rebuilt
                // from the configuration.
                PopulateFromData();
            }
        }


        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Only OK validates and saves, and only Cancel rolls back; any other result does
            // neither.
            if (DialogResult == DialogResult.OK)
            {
                bool isValid = ValidateInput();

                // Setting Cancel keeps the form open when validation fails, so the user can enable
                // a method and try again.
                e.Cancel = !isValid;
                if (isValid)
                {
                    UpdateConfiguration();

                    if (!m_configTransaction.Commit())
                    {
                        return;
                    }
                }
            }
            else if (DialogResult == DialogResult.Cancel)
            {
                Rollback();
            }
        }
    }
}
