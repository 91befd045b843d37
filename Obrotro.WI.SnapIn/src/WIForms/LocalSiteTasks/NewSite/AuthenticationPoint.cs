/*
 * Lets the user pick, from a drop-down, where authentication happens for a new site, and shows a
 * matching diagram panel and help text for the choice. The parent-taking constructor fills the
 * combo with ComboItem entries that pair an id, display text, assistive text and a panel. Every
 * selection change runs UpdateControlStates, which toggles visibility and enables Next.
 * PageActivate reloads the suggested return URL, and PageValidate on Forward checks input,
 * switches the optional gateway page and then calls UpdateConfiguration, which writes a new
 * AuthPoint into the shared wizard info.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using UITests.Support;

using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite
{
    [UITestsIgnoreMember("u_locationCombo", IgnoreCategory.AccessibleName)]
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public partial class AuthenticationPoint : Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.PageBase
    {
        /// <summary>
        /// Builds the controls and images but adds no combo items and leaves both wizard fields
        /// unset; only the other constructor prepares the page for use.
        /// </summary>
        public AuthenticationPoint()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it copies label text that the resource
            // loading has just applied.
            MaintainAccessibility();
            LoadImages();
        }
        public AuthenticationPoint(NewSiteWizard parent)
        {
            InitializeComponent();
            LoadImages();
            // Shared wizard state: it supplies the suggested return URL and site path, and it
            // receives the chosen AuthPoint.
            m_WizInfo = parent.NewSiteWizardInfo;
            m_WizBase = parent;
            // Drops any designer items so that only these five remain; the add order sets the
            // display order, and index 0 (web interface) becomes the default.
            this.u_locationCombo.Items.Clear();
            this.u_locationCombo.Items.Add(new ComboItem(ComboItem.ItemId.AtWebInterface,Strings.WIForms_NewSite_AuthLocation_AtWebInterface,
                Strings.WIForms_NewSite_AuthLocation_AtWebInterface_AssistiveText,u_webInterfacePanel));
            this.u_locationCombo.Items.Add(new ComboItem(ComboItem.ItemId.AtADFSAP,Strings.WIForms_NewSite_AuthLocation_AtADFS_AP,
                Strings.WIForms_NewSite_AuthLocation_AtADFS_AP_AssistiveText,u_ADFSpanel));
             this.u_locationCombo.Items.Add(new ComboItem(ComboItem.ItemId.AtAccessGateway,Strings.WIForms_NewSite_AuthLocation_AtAccessGateWay,
                Strings.WIForms_NewSite_AuthLocation_AtAccessGateWay_AssistiveText,u_accessGatewayPanel));
             this.u_locationCombo.Items.Add(new ComboItem(ComboItem.ItemId.At3rdParty,Strings.WIForms_NewSite_AuthLocation_At3rdParty,
                Strings.WIForms_NewSite_AuthLocation_At3rdParty_AssistiveText,u_3rdPartyPanel));
             // The web server choice reuses the web interface panel, and UpdateControlStates shows
             // that panel for either id.
             this.u_locationCombo.Items.Add(new ComboItem(ComboItem.ItemId.AtWebServer,Strings.WIForms_NewSite_AuthLocation_AtWebServer,
                Strings.WIForms_NewSite_AuthLocation_AtWebServer_AssistiveText,u_webInterfacePanel));
           
            // Setting the index raises SelectedIndexChanged, so UpdateControlStates runs here; it
            // calls m_WizBase, which is why the fields are assigned first.
            this.u_locationCombo.SelectedIndex = 0;
            MaintainAccessibility();
        }

        public override void PageActivate(Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorNavigation activationMode)
        {
            // Replaces any earlier edit with the suggested URL each time the page is shown.
            this.u_returnURLtextBox.Text = m_WizInfo.SuggestedADFSReturnURL;
            UpdateControlStates();
        }

        private void MaintainAccessibility()
        {
            this.u_locationCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_locationLabel.Text);
            this.u_returnURLtextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_returnURLlabel.Text);

        }

        public override bool PageValidate(Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorNavigation navigation)
        {
            bool isValid = true;
            // Backward navigation returns true without validating or touching the configuration,
            // so the previous AuthPoint stays in place.
            if (navigation == Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorNavigation.Forward)
            {
                isValid = ValidateInput();
                if (isValid)
                {
                    bool updateAGPage = ((ComboItem)u_locationCombo.SelectedItem).Id == ComboItem.ItemId.AtAccessGateway;
                    // Includes the Access Gateway SSO page only when that option is chosen, and
                    // drops it for every other choice.
                    m_WizBase.UpdateOptionalPage(NewSiteWizard.PageKey.AccessGatewaySSO, updateAGPage);
                    // Runs only after validation passes, so an invalid ADFS URL never reaches the
                    // wizard info.
                    UpdateConfiguration();
                }
            }

            return isValid;
        }

        private bool ValidateInput()
        {
            bool valOK = true;

            // Only the ADFS choice checks the URL; every other choice passes regardless of what
            // the hidden text box holds.
            if (((ComboItem)u_locationCombo.SelectedItem).Id == ComboItem.ItemId.AtADFSAP &&
                !Validator.IsValidBaseURL(u_returnURLtextBox.Text))
            {
                valOK = false;
                MessageBoxHelper.ErrorBox(Strings.MessageBox_NewSite_ADFS_BadReturnURL_Message);
            }

            return valOK;
        }

        private void UpdateControlStates()
        {
            // The cast cannot yield null because every item added in the constructor is a
            // ComboItem.
            ComboItem item = this.u_locationCombo.SelectedItem as ComboItem;

            u_assistiveTextLabel.UText = item.AssistiveText;
            
            u_returnURLlabel.Visible = item.Id == ComboItem.ItemId.AtADFSAP;
            u_returnURLtextBox.Visible = u_returnURLlabel.Visible;

            u_adfsNotSupportedWarning.Visible = item.Id == ComboItem.ItemId.AtADFSAP;
            if (u_adfsNotSupportedWarning.Visible)
            {
                // Gives the warning a tab stop only when a screen reader is on, so keyboard focus
                // can reach it and have it read aloud.
                u_adfsNotSupportedWarning.TabStop = Obrotro.WI.SnapIn.Util.Accessibility.IsScreenReaderOn;
            }
                
            // Each id maps to exactly one of the four panels, so only one diagram is visible and
            // the flow layout closes up around it.
            u_webInterfacePanel.Visible = item.Id == ComboItem.ItemId.AtWebInterface ||
                                            item.Id == ComboItem.ItemId.AtWebServer;
            u_ADFSpanel.Visible = item.Id == ComboItem.ItemId.AtADFSAP;
            u_accessGatewayPanel.Visible = item.Id == ComboItem.ItemId.AtAccessGateway;
            u_3rdPartyPanel.Visible = item.Id == ComboItem.ItemId.At3rdParty;

            // Next stays enabled whatever the URL text is, because the URL check is left to
            // PageValidate.
            m_WizBase.EnableButton(EditorButton.Next, true);
        }

        private void UpdateConfiguration()
        {
            AuthPoint authPoint = null;
            ComboItem.ItemId id = ((ComboItem)u_locationCombo.SelectedItem).Id;
            switch (id)
            {
                case ComboItem.ItemId.AtWebInterface :
                    authPoint = new AuthPointWI();
                    break;
                case ComboItem.ItemId.AtADFSAP:
                    // The path loses every trailing slash, for example "/sites/a//" becomes
                    // "/sites/a".
                    authPoint = new AuthPointADFS(u_returnURLtextBox.Text, m_WizInfo.Path.TrimEnd('/'));
            		break;
                case ComboItem.ItemId.AtAccessGateway:
                    authPoint = new AuthPointAG();
                    break;
                case ComboItem.ItemId.At3rdParty:
                    authPoint = new AuthPoint3rdParty();
                    break;
                case ComboItem.ItemId.AtWebServer:
                    authPoint = new AuthPointWebServer();
                    break;
            }
            // Overwrites the previous AuthPoint on each successful forward pass, so the last
            // choice wins.
            m_WizInfo.AuthPoint = authPoint;
        }

        private void LoadImages()
        {
            u_3rdPartyPicture.Image = Obrotro.WI.SnapIn.Resources.Images.AuthServer;
            u_accessGatewayPicture.Image = Obrotro.WI.SnapIn.Resources.Images.AuthAGServer;
            u_adfsAccPartPicture.Image = Obrotro.WI.SnapIn.Resources.Images.AuthServer;
            u_ADFSfedServPicture.Image = Obrotro.WI.SnapIn.Resources.Images.Server;
            u_webServerPicture.Image = Obrotro.WI.SnapIn.Resources.Images.AuthServer;
            u_WebServerPicture2.Image = Obrotro.WI.SnapIn.Resources.Images.WebServer;
            u_webServerPicture3.Image = Obrotro.WI.SnapIn.Resources.Images.WebServer;
            u_webServerPicture4.Image = Obrotro.WI.SnapIn.Resources.Images.WebServer;
            // The designer also assigns this image, so this line sets the same picture again.
            pictureBox2.Image = Obrotro.WI.SnapIn.Resources.Images.AuthPoint;

            u_arrowPicture.Image = Obrotro.WI.SnapIn.Resources.Images.ArrowEast;
            u_arrowPicture2.Image = Obrotro.WI.SnapIn.Resources.Images.ArrowEast;
            u_arrowPicture3.Image = Obrotro.WI.SnapIn.Resources.Images.ArrowEast;
            u_arrowPicture4.Image = Obrotro.WI.SnapIn.Resources.Images.ArrowSouthWest;
        }

        #region Helper Class
        /// <summary>
        /// Pairs a location id with its combo text, help text and diagram panel; ToString returns
        /// the combo text, which the ComboBox displays.
        /// </summary>
        public class ComboItem
        {
            public ComboItem(ItemId id, string comboText, string assistiveText, Panel panel)
            {
                m_id = id;
                m_comboText = comboText;
                m_assistiveText = assistiveText;
                m_panel = panel;
            }
            public override string ToString()
            {
            	return m_comboText;
            }

            public ItemId Id
            {
            	get { return m_id; }
            }

            public string Text
            {
                get { return m_comboText; }
            }
            public string AssistiveText
            {
                get { return m_assistiveText; }
            }
            public Panel GraphicsPanel
            {
                get { return m_panel; }
            }

            /// <summary>
            /// The declaration order differs from the order items are added to the combo, so the
            /// code compares by Id and never by index.
            /// </summary>
            public  enum ItemId
            {
                AtWebInterface,
                AtAccessGateway,
                AtADFSAP,
                At3rdParty,
                AtWebServer
            }
            ItemId   m_id;
            string m_comboText;
            string m_assistiveText;
            Panel m_panel;
        }
        #endregion

        /// <summary>
        /// Wired in InitializeComponent; it also fires from the constructor's SelectedIndex
        /// assignment.
        /// </summary>
        private void u_locationCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private NewSiteWizardInfo m_WizInfo;
        private NewSiteWizard m_WizBase;
    }
}
