/*
 * Shows a read-only summary of the choices that earlier wizard pages stored in the shared
 * NewSiteWizardInfo. Every activation clears the summary box and rebuilds it from that info, so
 * values changed on a revisited page show up here. Site type, site name, IIS site, the
 * make-default flag and the login URL are always listed. An authentication section is added only
 * for the WI and DAC site types.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite
{
	/// <summary>
	/// Summary description for NewSiteWizPage4.
	/// </summary>
	public class NewSiteWizPage4 : Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.PageBase
	{
		/// <summary>
		/// Shared wizard state taken from the parent wizard; this page only reads it.
		/// </summary>
		NewSiteWizardInfo			m_WizInfo;
		NewSiteWizard				m_WizBase;

		private Obrotro.WI.SnapIn.Forms.Controls.SummaryBox u_SummaryBox;

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSiteWizPage4));
            this.u_SummaryBox = new Obrotro.WI.SnapIn.Forms.Controls.SummaryBox();
            this.SuspendLayout();
            // 
            // u_SummaryBox
            // 
            resources.ApplyResources(this.u_SummaryBox, "u_SummaryBox");
            this.u_SummaryBox.Name = "u_SummaryBox";
            // 
            // NewSiteWizPage4
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_SummaryBox);
            this.Name = "NewSiteWizPage4";
            this.ResumeLayout(false);

		}

		private NewSiteWizPage4() : base()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Chaining to this() runs InitializeComponent before the wizard references are stored.
		/// </summary>
		public NewSiteWizPage4(NewSiteWizard parent) :
			this()
		{
			m_WizBase = parent;
			m_WizInfo = parent.NewSiteWizardInfo;
		}

		public override void PageActivate(Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorNavigation navigation)
		{
			BuildWizardSummary();
		}

		private void BuildWizardSummary()
		{
			// Clearing first stops entries from piling up when the user goes Back and then Forward
			// to this page again.
			u_SummaryBox.ClearBox();

			LocalizedSiteType lsiteType = new LocalizedSiteType(m_WizInfo.Type);
			string SiteTypeValue = lsiteType.ToString();
			u_SummaryBox.AddEntry(Strings.WIForms_CreateSiteSummary_SiteType, SiteTypeValue);			
			u_SummaryBox.AddEntry(Strings.WIForms_CreateSiteSummary_SiteName, m_WizInfo.SiteName);
			u_SummaryBox.AddEntry(Strings.WIForms_CreateSiteSummary_IISSite,m_WizInfo.WebSite.Description);

			// A boolean is shown as the localized Yes or No text.
			string IsChecked = (m_WizInfo.MakeDefault) ? Strings.WIForms_SummaryPage_Yes : Strings.WIForms_SummaryPage_No ;
			u_SummaryBox.AddEntry(Strings.WIForms_CreateSiteSummary_IsDefault, IsChecked);

			u_SummaryBox.AddEntry(Strings.WIForms_CreateSiteSummary_ExampleSiteURL, m_WizInfo.LoginURL);

			if (m_WizInfo.Type == SiteType.WI || m_WizInfo.Type == SiteType.DAC)
				AddAuthenticationDetails();
		}


		private void AddAuthenticationDetails()
		{

			u_SummaryBox.StartSection(Strings.WIForms_CreateSiteSummary_Authentication);

			// adfs and ag stay null unless the auth point is of that type, and they decide below
			// which extra subheadings appear; authPointValue stays null if AuthPoint matches none
			// of the four checked types.
			AuthPointADFS adfs = null;
			AuthPointAG ag = null;
			string authPointValue = null;
			if (m_WizInfo.AuthPoint is AuthPointWI)
			{
				authPointValue = Strings.WIForms_CreateSiteSummary_AuthPoint_WI;

			}
			else if (m_WizInfo.AuthPoint is AuthPointADFS)
			{
				authPointValue = Strings.WIForms_CreateSiteSummary_AuthPoint_ADFS;
				adfs = (AuthPointADFS) m_WizInfo.AuthPoint;

			}
			else if (m_WizInfo.AuthPoint is AuthPointAG)
			{
				authPointValue = Strings.WIForms_CreateSiteSummary_AuthPoint_AG;
				ag = (AuthPointAG) m_WizInfo.AuthPoint;

			}
			else if (m_WizInfo.AuthPoint is AuthPoint3rdParty)
			{
				authPointValue = Strings.WIForms_CreateSiteSummary_AuthPoint_3rdParty;
			}

			u_SummaryBox.AddSubHeading(Strings.WIForms_CreateSiteSummary_AuthenticationPoint,authPointValue);
			if (adfs != null)
				u_SummaryBox.AddSubHeading(Strings.WIForms_CreateSiteSummary_FederationReturnURL, adfs.ReturnURL);

			if (ag != null)
			{
				string promptPassword = (ag.PromptPassword) ? Strings.WIForms_SummaryPage_Yes : Strings.WIForms_SummaryPage_No;
				// Stays empty for any authentication method outside the three cases listed.
				string authMethod = string.Empty;
				switch (ag.AuthenticationMethod)
				{
					case AGAuthenticationMethod.Explicit:
						authMethod = Strings.AccessGateway_Authentication_Explicit;
						break;

					case AGAuthenticationMethod.SmartCard:
						authMethod = Strings.AccessGateway_Authentication_SmartCard;
						break;

					case AGAuthenticationMethod.SmartCardKerberos:
						authMethod = Strings.AccessGateway_Authentication_SmartCardPassThrough;
						break;
					
				}
				u_SummaryBox.AddSubHeading(Strings.WIForms_CreateSiteSummary_AuthServiceURL, ag.AuthServiceURL);
				u_SummaryBox.AddSubHeading(Strings.WIForms_CreateSiteSummary_AGAuthMethod, authMethod);

				// conditionally add
				if (ag.AuthenticationMethod == AGAuthenticationMethod.Explicit)
				{
					u_SummaryBox.AddSubHeading(Strings.WIForms_CreateSiteSummary_AGPromptPassword, promptPassword);
				}
			}

			// Called once all subheadings are added, matching the StartSection call at the top of
			// this method.
			u_SummaryBox.WriteSection();
		}
    }
}
