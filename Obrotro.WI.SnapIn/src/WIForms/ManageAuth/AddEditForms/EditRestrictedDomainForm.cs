/*
 * Dialog that lets the user pick one domain from a supplied list and reports the pick through
 * Domain after the dialog closes. The list-taking constructor chains to the parameterless one, so
 * the controls exist before PopulateFromData fills the drop-down and selects its first entry.
 * OnClosing copies the drop-down choice into m_domainSelected only when the result is OK. After a
 * cancel, Domain still returns the empty string that the constructor set.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// Summary description for EditRestrictedDomainForm.
    /// </summary>
    public class EditRestrictedDomainForm : BasicForm
    {
        /// <summary>
        /// Read only by PopulateFromData to fill the drop-down.
        /// </summary>
        StringCollection                 m_domainsAvailable;

        /// <summary>
        /// Null after the parameterless constructor and empty after the list constructor, until a
        /// close with OK stores the chosen item.
        /// </summary>
        private String                        m_domainSelected;


        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label u_domainLabel;
        private System.Windows.Forms.ComboBox u_domainSelection;
        private System.Windows.Forms.FlowLayoutPanel u_bodyPanel;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_separator;

        public EditRestrictedDomainForm() : base ()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Chains to this() so that InitializeComponent and MaintainAccessibility run before
        /// PopulateFromData touches u_domainSelection.
        /// </summary>
        public EditRestrictedDomainForm(StringCollection  availableDomains)
        : this()
        {
            m_domainsAvailable = availableDomains;

            m_domainSelected = string.Empty;

            PopulateFromData();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();

                // We do not no need to and must not dispose controls since it may confict with the main form.
                // And it does no harm not to dispose controls, because GC will recycle the memory.
            }
            base.Dispose( disposing );
        }

        #region Code quality exemption - 40% code complexity is due to auto-generated code
        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRestrictedDomainForm));
            this.u_domainLabel = new System.Windows.Forms.Label();
            this.u_domainSelection = new System.Windows.Forms.ComboBox();
            this.u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_separator = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_domainLabel
            // 
            resources.ApplyResources(this.u_domainLabel, "u_domainLabel");
            this.u_domainLabel.Name = "u_domainLabel";
            // 
            // u_domainSelection
            // 
            resources.ApplyResources(this.u_domainSelection, "u_domainSelection");
            this.u_domainSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_domainSelection.FormattingEnabled = true;
            this.u_domainSelection.Name = "u_domainSelection";
            // 
            // u_bodyPanel
            // 
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Controls.Add(this.u_domainLabel);
            this.u_bodyPanel.Controls.Add(this.u_domainSelection);
            this.u_bodyPanel.Controls.Add(this.u_separator);
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_separator
            // 
            resources.ApplyResources(this.u_separator, "u_separator");
            this.u_separator.Name = "u_separator";
            this.u_separator.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this,HelpTopic.defaultPage);
            this.Name = "EditRestrictedDomainForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.u_bodyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region properties
        internal String Domain
        {
            get
            {
                return m_domainSelected;
            }
        }
        #endregion

        #region private member functions

        private void MaintainAccessibility()
        {
            // Reads the label text that InitializeComponent applied from resources, so it must run
            // after that call.
            u_domainSelection.AccessibleName = UIStringsHelper.TrimAccessibleName(u_domainLabel.Text);
        }

        private void PopulateFromData()
        {
            // availableDomains must hold at least one entry, because setting SelectedIndex to 0 on
            // an empty list throws ArgumentOutOfRangeException. With two domains, both are added
            // and the first one starts out selected.
            string[] Items = new string[m_domainsAvailable.Count];
            m_domainsAvailable.CopyTo(Items, 0);

            u_domainSelection.Items.AddRange(Items);
            u_domainSelection.SelectedIndex = 0;
        }
        #endregion

        #region Base Member Function overloads
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // The base closing logic runs first, and the selection is captured only for an OK
            // result.
            if(DialogResult == DialogResult.OK)
            {
                UpdateConfiguration();
            }
        }
        #endregion

        private void UpdateConfiguration()
        {
            // A DropDownList combo box has SelectedIndex -1 only when nothing is selected; in that
            // case the earlier value of m_domainSelected is kept.
            if (u_domainSelection.SelectedIndex >= 0)
            {
                m_domainSelected = u_domainSelection.SelectedItem as string;
            }
        }
    }
}
