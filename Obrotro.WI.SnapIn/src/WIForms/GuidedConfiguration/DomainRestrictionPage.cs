/*
 * A wizard page where the user either allows any login domain or restricts logins to a list of
 * domains, and writes that choice into the explicit UDP authentication settings.
 * UpdateControlStates is the one place that syncs the UI: it runs when the page is activated, when
 * the restrict radio button changes, and when the domain list raises UpdateDomains. It enables the
 * list only while restricting, and it disables Next while restricting with an empty list. When the
 * host GuideWizard reports explicit authentication, it also shows and sets a note. On finish, the
 * wizard calls UpdateConfiguration, and the summary page calls AddPageSummary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Forms.Wizard;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.GuidedConfiguration
{
    public class DomainRestrictionPage : PageBase, IPageSummary
    {
        /// <summary>
        /// Copied from the host GuideWizard on each activation and false until then. It decides
        /// whether the note label is shown and whether its text is updated.
        /// </summary>
        private bool m_isExplicitAuth;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton u_allowAnyDomains;
        private System.Windows.Forms.RadioButton u_restrictDomains;
        private LoginDomains u_domainList;
        private TLabel u_assistiveText;

        public DomainRestrictionPage() : base()
        {
            InitializeComponent();

            #region Configure allow/restrict buttons
            // Group the buttons together
            ButtonHandler.CreateButtonGroup(
                new ButtonBase[] { u_allowAnyDomains, u_restrictDomains } 
            );
            #endregion

            #region Tweak domains list
            u_domainList.ShowUpDown = false;
            // Adding the first domain or removing the last one changes whether Next is allowed, so
            // every list change re-runs the state update.
            u_domainList.UpdateDomains += new LoginDomains.DomainsChanged(UpdateControlStates);
            #endregion
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            // If the host is not a GuideWizard, the flag keeps whatever value it had from an
            // earlier activation.
            GuideWizard wizard = this.HostDialog as GuideWizard;

            if (null != wizard) {
                m_isExplicitAuth = wizard.IsExplicitAuth;
            }

            // Re-run on every activation because the explicit-auth flag may have changed since the
            // page was last shown.
            UpdateControlStates();
        }

        /// <summary>
        /// Update the control states on all UI elements.
        /// </summary>
        private void UpdateControlStates()
        {
            // These two lines run even without a WizardDialog host; only the Next button and note
            // text below depend on one.
            u_domainList.Enabled = u_restrictDomains.Checked;
            u_assistiveText.Visible = m_isExplicitAuth;
            
            // Update the next button state
            WizardDialog wizardDialog = this.HostDialog as WizardDialog;
            if (null != wizardDialog)
            {
                // Next is allowed in every case except restricting with zero domains.
                bool isOkEnabled = true;

                // Block finishing if there are no selected login domains.
                if (u_restrictDomains.Checked && u_domainList.Domains.Items.Count == 0) {
                    isOkEnabled = false;
                }

                wizardDialog.EnableButton(EditorButton.Next, isOkEnabled);

                // Restricting with zero domains matches neither count branch below, so the note
                // keeps its previous text.
                if(m_isExplicitAuth)
                {
                    if (u_restrictDomains.Checked)
                    {
                        if (u_domainList.Domains.Items.Count == 1)
                        {
                            u_assistiveText.UText = Strings.WIForms_CreateSite_DomainRestrictionNote_RestrictSingleDomain;
                        }
                        else if (u_domainList.Domains.Items.Count > 1)
                        {
                            u_assistiveText.UText = Strings.WIForms_CreateSite_DomainRestrictionNote_RestrictMultipleDomains;
                        }
                    }
                    else
                    {
                        u_assistiveText.UText = Strings.WIForms_CreateSite_DomainRestrictionNote_AllowAnyDomains;
                    }
                }
            }
        }

        /// <summary>
        /// Convenience method to fetch the explicit UDP config from the common configuration object.
        /// </summary>
        /// <param name="iConfig"></param>
        /// <returns></returns>
        private ExplicitUDPAuth ExplicitUDP(Configuration iConfig)
        {
            // Any configuration that is not a WIConfiguration is handled as a PNAConfiguration.
            if (iConfig is WIConfiguration)
            {
                WIConfiguration config = iConfig as WIConfiguration;
                return config.AuthenticationConfiguration.ExplicitUDP;
            }
            else
            {
                PNAConfiguration config = iConfig as PNAConfiguration;
                return config.AuthenticationConfiguration.ExplicitUDP;
            }
        }

        /// <summary>
        /// Convenience method to tweak control states when the radio button selection is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_restrictDomains_CheckedChanged(object sender, EventArgs e) {
            // Only the restrict button is wired to this handler; the two buttons form one group,
            // so switching either way raises its CheckedChanged.
            UpdateControlStates();
        }

        #region IPageSummary Members

        /// <summary>
        /// Implementation of part of IPageSummary interface. Provides a human-readable summary of changes 
        /// made in this page for display on the wizard's summary page.
        /// </summary>
        /// <param name="box">The summary box being used to display all page summaries</param>
        public void AddPageSummary(SummaryBox box) {
            if (u_restrictDomains.Checked) {
                box.AddEntry(Strings.WIForms_CreateSiteSummary_DomainRestriction, Strings.WIForms_CreateSiteSummary_RestrictDomains);
            
                // The separator is the resource string plus one space, placed only between names;
                // with a separator of "," and domains A, B, C the entry reads "A, B, C".
                string nameSeparator = Strings.WIForms_SummaryPage_ListSeparatorStyle + ' ';
                bool isFirst = true;
                StringBuilder builder = new StringBuilder();
                
                foreach (ListViewItem item in u_domainList.Domains.Items) {
                    if (!isFirst) {
                        builder.Append(nameSeparator);
                    }
                    builder.Append(item.Text);
                    isFirst = false;
                }

                // When restricting with an empty list, this entry is an empty string.
                box.AddEntry(Strings.WIForms_CreateSiteSummary_Domains, builder.ToString());
            } else {
                box.AddEntry(Strings.WIForms_CreateSiteSummary_DomainRestriction, 
                                     Strings.WIForms_CreateSiteSummary_AllowAnyDomains);
            }
        }

        /// <summary>
        /// Implementation of part of IPageSummary interface. Writes the changes made in this page
        /// back to the common model.
        /// </summary>
        /// <param name="config">The common model being updated</param>
        public void UpdateConfiguration(Configuration config) {
            // The restriction flag is always written, even when the user left "allow any"
            // selected.
            ExplicitUDPAuth udp = ExplicitUDP(config);

            udp.DomainsRestricted = u_restrictDomains.Checked;
            // The list control writes its own settings first, so when restricting, the assignments
            // below overwrite whatever it set for these properties. When not restricting, its
            // values stand.
            u_domainList.UpdateConfiguration(udp);

            if (u_restrictDomains.Checked) {
                List<string> domains = new List<string>(u_domainList.Domains.Items.Count);
            
                foreach (ListViewItem item in u_domainList.Domains.Items) {
                    domains.Add(item.Text);
                }

                udp.DisplayDomains = domains;
                // The domain field is hidden only for exactly one domain: one domain hides it, two
                // or more show it.
                udp.DomainFieldHidden = (domains.Count == 1);
                // Overwrites any earlier policy: users give a user name and pick the domain.
                udp.CredentialFormatPolicy = 
                    CredentialFormat.DOMAIN_USERNAME;
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// "Allow any" starts checked, so the domain list begins disabled until the user picks
        /// restrict.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DomainRestrictionPage));
            this.u_allowAnyDomains = new System.Windows.Forms.RadioButton();
            this.u_restrictDomains = new System.Windows.Forms.RadioButton();
            this.u_assistiveText = new TLabel();
            this.u_domainList = new LoginDomains();
            this.SuspendLayout();
            // 
            // u_allowAnyDomains
            // 
            resources.ApplyResources(this.u_allowAnyDomains, "u_allowAnyDomains");
            this.u_allowAnyDomains.Checked = true;
            this.u_allowAnyDomains.Name = "u_allowAnyDomains";
            this.u_allowAnyDomains.TabStop = true;
            this.u_allowAnyDomains.UseVisualStyleBackColor = true;
            // 
            // u_restrictDomains
            // 
            resources.ApplyResources(this.u_restrictDomains, "u_restrictDomains");
            this.u_restrictDomains.Name = "u_restrictDomains";
            this.u_restrictDomains.UseVisualStyleBackColor = true;
            this.u_restrictDomains.CheckedChanged += new System.EventHandler(this.u_restrictDomains_CheckedChanged);
            // 
            // u_assistiveText
            // 
            this.u_assistiveText.AccessibleName = null;
            this.u_assistiveText.BackColor = System.Drawing.SystemColors.Control;
            this.u_assistiveText.CausesValidation = false;
            this.u_assistiveText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_assistiveText, "u_assistiveText");
            this.u_assistiveText.Multiline = true;
            this.u_assistiveText.Name = "u_assistiveText";
            this.u_assistiveText.TruncatedToolTipText = null;
            this.u_assistiveText.UntruncatedToolTipText = null;
            // 
            // u_domainList
            // 
            resources.ApplyResources(this.u_domainList, "u_domainList");
            this.u_domainList.Name = "u_domainList";
            // 
            // DomainRestrictionPage
            // 
            this.Controls.Add(this.u_assistiveText);
            this.Controls.Add(this.u_domainList);
            this.Controls.Add(this.u_restrictDomains);
            this.Controls.Add(this.u_allowAnyDomains);
            this.Name = "DomainRestrictionPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }  
    
}
