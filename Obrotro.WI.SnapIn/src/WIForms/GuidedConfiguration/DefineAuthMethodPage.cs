/*
 * Wizard page where the user ticks the authentication methods for a new site from five checkboxes.
 * Each checkbox is labelled and tagged with an AuthenticationMethod from a fresh AuthsCollection.
 * Every tick change re-runs UpdateControlStates, which keeps Next and Finish enabled only while at
 * least one box is ticked. When the user moves forward inside a GuideWizard, PageValidate tells
 * the wizard whether explicit authentication was chosen and whether the domain restriction page
 * applies. AddPageSummary lists the ticked methods for the summary page, and UpdateConfiguration
 * copies all five ticks onto the Enabled flags of a WI or PNA authentication configuration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Forms.Wizard;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.ManageAuth;  // for AuthsCollection

namespace Obrotro.WI.SnapIn.WIForms.GuidedConfiguration
{
    /// <summary>
    /// Wizard page for choosing the authentication methods of a site.
    /// </summary>
    public class DefineAuthMethodPage : PageBase, IPageSummary
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CheckBox u_explicit;
        private CheckBox u_passThrough;
        private CheckBox u_passThroughWithSmartCard;
        private CheckBox u_smartCard;
        private CheckBox u_anonymous;
        private TLabel u_notSuppDesktop;
        private TLabel u_Label;
        private AssistiveText assistiveText;
        protected Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender u_HelpExtender;

        public DefineAuthMethodPage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Runs after InitializeComponent so the text applied from resources is replaced by
            // each method's wizard text.
            PopulateFromData();

            ButtonHandler.CreateButtonGroup(new ButtonBase[]
            {
                u_anonymous, 
                u_explicit,
                u_passThrough, 
                u_passThroughWithSmartCard,
                u_smartCard
            });

            // Help links clicked in the assistive text are passed to the page's help extender.
            assistiveText.HelpLinkClicked +=
            new EventHandler<AssistiveTextLinkClickedEventArgs>(
            u_HelpExtender.AssistiveTextHelpLinkClicked);
        }

        /// <summary>
        /// Set up values for a checkbox
        /// </summary>
        /// <param name="checkBox"></param>
        /// <param name="authMethod"></param>
        private void SetupCheckbox(CheckBox checkBox, AuthenticationMethod authMethod)
        {
            // AddPageSummary reads this tag back to get the summary wording for a ticked box.
            checkBox.Tag = authMethod;
            checkBox.Text = authMethod.ToStringForWizard();
        }

        private void PopulateFromData()
        {
            AuthsCollection authsCollection = new AuthsCollection();

            SetupCheckbox(u_explicit, authsCollection.Explicit);
            SetupCheckbox(u_passThrough, authsCollection.Passthru);
            SetupCheckbox(u_passThroughWithSmartCard, authsCollection.PassthruSmartcard);
            SetupCheckbox(u_smartCard, authsCollection.Smartcard);
            SetupCheckbox(u_anonymous, authsCollection.Anonymous);
            
            // Does nothing while HostDialog is null; in that case the button states are first set
            // on a later tick change.
            UpdateControlStates();
        }

        public override bool PageValidate(EditorNavigation navigation)
        {
            // Only forward moves inside a GuideWizard update the wizard. Moving back, or any other
            // host, leaves the wizard's settings unchanged.
            if (HostDialog is GuideWizard && navigation == EditorNavigation.Forward)
            {
                GuideWizard wizard = (GuideWizard)HostDialog;

                wizard.IsExplicitAuth = u_explicit.Checked;
                
                // enable/disable the domain restriction page based on whether explicit, passthrough, 
                // or passthrough plus smart card has been selected
                bool bExplicitOrPassthrough =
                    u_explicit.Checked || u_passThrough.Checked ||
                    u_passThroughWithSmartCard.Checked;

                // For example, smart card alone or anonymous alone turns the domain restriction
                // page off, while explicit together with smart card turns it on.
                wizard.UpdateOptionalPage(GuideWizard.PageKey.DomainRestriction, bExplicitOrPassthrough);
            }
            
            // The page never blocks navigation; the rule that at least one method is chosen is
            // enforced through the button states instead.
            return true;
        }

        private AuthenticationConfiguration AuthConfig(Configuration config)
        {
            // Any configuration that is not a WIConfiguration is cast to PNAConfiguration. Another
            // type therefore throws InvalidCastException, and null throws NullReferenceException
            // on the property read.
            return (config is WIConfiguration) ?
                        ((WIConfiguration)config).AuthenticationConfiguration :
                        ((PNAConfiguration)config).AuthenticationConfiguration;
        }

        private void UpdateControlStates()
        {
            if (HostDialog != null)
            {
                bool enableButton = false;
                // With all five boxes clear, Next and Finish are both disabled; ticking any single
                // box enables both.
                if (u_explicit.Checked || u_passThrough.Checked || u_passThroughWithSmartCard.Checked || 
                    u_smartCard.Checked || u_anonymous.Checked)
               {
                   enableButton = true;
               }

                HostDialog.EnableButton(EditorButton.Next, enableButton);
                HostDialog.EnableButton(EditorButton.Finish, enableButton);
            }
        }

        public void AddPageSummary(SummaryBox box)
        {
            StringBuilder authMethods = new StringBuilder();
            
            // The separator is the localized list separator followed by a space, so a comma
            // resource gives ", ".
            string separator = Strings.WIForms_SummaryPage_ListSeparatorStyle;
            separator += " ";
            bool firstCheckboxProcessed = true;

          
            // Only direct children are scanned, in the order they were added in
            // InitializeComponent. The list therefore runs explicit, pass-through, pass-through
            // with smart card, smart card, then anonymous.
            foreach(Control control in Controls)
            {
                CheckBox checkBox = control as CheckBox;
                if (checkBox != null && checkBox.Checked)
                {
                    // The flag stays true until the first ticked box is appended, so separators go
                    // only between entries. Ticking explicit and anonymous gives their two summary
                    // strings joined by one separator, with none leading.
                    if (!firstCheckboxProcessed)
                    {
                        authMethods.Append(separator);
                    }

                    AuthenticationMethod authMethod = checkBox.Tag as AuthenticationMethod;
                    if (authMethod != null)
                    {
                        authMethods.Append(authMethod.ToStringForSummary());                                              
                    }
                    else
                    {
                        // A box whose tag is not an AuthenticationMethod falls back to its visible
                        // text.
                        authMethods.Append(checkBox.Text);
                    }
                    firstCheckboxProcessed = false;

                }
            }
          

            // With nothing ticked, the entry is added with an empty string.
            box.AddEntry(Strings.WIForms_CreateSiteSummary_AuthenticationMethods, authMethods.ToString());
        }

        public void UpdateConfiguration(Configuration config)
        {
            AuthenticationConfiguration authConfig = AuthConfig(config);

            // Each flag is set from its box whether ticked or not, so methods cleared on this page
            // are switched off in the configuration.
            authConfig.ExplicitUDP.Enabled = u_explicit.Checked;

            authConfig.SingleSignOn.Enabled = u_passThrough.Checked;

            authConfig.SmartCardSingleSignOn.Enabled = u_passThroughWithSmartCard.Checked;

            authConfig.SmartCard.Enabled = u_smartCard.Checked;

            authConfig.Anonymous.Enabled = u_anonymous.Checked;
           
        }

        private void OnCheckedChanged(object sender, System.EventArgs e)
        {
            // Also reached from u_smartCard, which is wired through CheckStateChanged rather than
            // CheckedChanged.
            UpdateControlStates();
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefineAuthMethodPage));
            this.u_explicit = new System.Windows.Forms.CheckBox();
            this.u_passThrough = new System.Windows.Forms.CheckBox();
            this.u_passThroughWithSmartCard = new System.Windows.Forms.CheckBox();
            this.u_smartCard = new System.Windows.Forms.CheckBox();
            this.u_anonymous = new System.Windows.Forms.CheckBox();
            this.u_notSuppDesktop = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_Label = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.assistiveText = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
            this.u_HelpExtender = new Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender(this.components);
            this.SuspendLayout();
            // 
            // u_explicit
            // 
            resources.ApplyResources(this.u_explicit, "u_explicit");
            this.u_explicit.Checked = true;
            this.u_explicit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_explicit.Name = "u_explicit";
            this.u_explicit.UseVisualStyleBackColor = true;
            this.u_explicit.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // u_passThrough
            // 
            resources.ApplyResources(this.u_passThrough, "u_passThrough");
            this.u_passThrough.Name = "u_passThrough";
            this.u_passThrough.UseVisualStyleBackColor = true;
            this.u_passThrough.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // u_passThroughWithSmartCard
            // 
            resources.ApplyResources(this.u_passThroughWithSmartCard, "u_passThroughWithSmartCard");
            this.u_passThroughWithSmartCard.Name = "u_passThroughWithSmartCard";
            this.u_passThroughWithSmartCard.UseVisualStyleBackColor = true;
            this.u_passThroughWithSmartCard.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // u_smartCard
            // 
            resources.ApplyResources(this.u_smartCard, "u_smartCard");
            this.u_smartCard.Name = "u_smartCard";
            this.u_smartCard.UseVisualStyleBackColor = true;
            this.u_smartCard.CheckStateChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // u_anonymous
            // 
            resources.ApplyResources(this.u_anonymous, "u_anonymous");
            this.u_anonymous.Name = "u_anonymous";
            this.u_anonymous.UseVisualStyleBackColor = true;
            this.u_anonymous.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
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
            // u_Label
            // 
            this.u_Label.AccessibleName = null;
            this.u_Label.BackColor = System.Drawing.SystemColors.Control;
            this.u_Label.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_Label, "u_Label");
            this.u_Label.Multiline = true;
            this.u_Label.Name = "u_Label";
            this.u_Label.TruncatedToolTipText = null;
            this.u_Label.UntruncatedToolTipText = null;
            // 
            // assistiveText
            // 
            resources.ApplyResources(this.assistiveText, "assistiveText");
            this.assistiveText.Name = "assistiveText";
            // 
            // DefineAuthMethodPage
            // 
            this.Controls.Add(this.assistiveText);
            this.Controls.Add(this.u_Label);
            this.Controls.Add(this.u_notSuppDesktop);
            this.Controls.Add(this.u_explicit);
            this.Controls.Add(this.u_passThrough);
            this.Controls.Add(this.u_passThroughWithSmartCard);
            this.Controls.Add(this.u_smartCard);
            this.Controls.Add(this.u_anonymous);
            this.Name = "DefineAuthMethodPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
