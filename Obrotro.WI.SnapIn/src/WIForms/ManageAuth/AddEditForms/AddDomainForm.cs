/*
 * A dialog for adding or editing one domain name. Its data constructor keeps the list of all
 * domains and the current one, and copies the current one into the text box. On an OK close, the
 * trimmed entry must pass the domain validator and must not match any other domain in the list. A
 * failure shows a warning and cancels the close, while success stores the entry for the Domain
 * property.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms
{
	public class AddDomainForm : BasicForm
	{
		private StringCollection m_allDomains;
		private string m_domain;
		private TextBox u_domainValue;
		private Label u_domainLabel;
		private Panel u_bodyPanel;
		private System.ComponentModel.IContainer components;

		public AddDomainForm()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

		/// <summary>
		/// allDomains must be non-null, since ValidateInput searches it.
		/// </summary>
		public AddDomainForm( StringCollection allDomains, string domain ) : this()
		{
			m_allDomains = allDomains;
			m_domain = domain;
			PopulateFromData();
		}

		internal string Domain
		{
			get
			{
				return m_domain;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddDomainForm));
			this.u_domainValue = new System.Windows.Forms.TextBox();
			this.u_domainLabel = new System.Windows.Forms.Label();
			this.u_bodyPanel = new System.Windows.Forms.Panel();
			this.u_bodyPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_domainValue
			// 
			resources.ApplyResources(this.u_domainValue, "u_domainValue");
			this.u_domainValue.Name = "u_domainValue";
			// 
			// u_domainLabel
			// 
			resources.ApplyResources(this.u_domainLabel, "u_domainLabel");
			this.u_domainLabel.Name = "u_domainLabel";
			// 
			// u_bodyPanel
			// 
			this.u_bodyPanel.Controls.Add(this.u_domainValue);
			this.u_bodyPanel.Controls.Add(this.u_domainLabel);
			resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
			this.u_bodyPanel.Name = "u_bodyPanel";
			// 
			// AddDomainForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_bodyPanel);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
			this.Name = "AddDomainForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_bodyPanel, 0);
			this.u_bodyPanel.ResumeLayout(false);
			this.u_bodyPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private void MaintainAccessibility()
		{
			this.u_domainValue.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_domainLabel.Text);
		}

		private void PopulateFromData()
		{
			u_domainValue.Text = Domain;
		}

		private bool ValidateInput()
		{
			bool inputIsValid = true;

			string domain = u_domainValue.Text.Trim();

			if( !Validator.IsValidDomain(domain) )
			{
				MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_InvalidDomain_Message);
				inputIsValid = false;
			}
			else if( m_allDomains.Contains(domain) && !domain.Equals(m_domain) )
			{
				// Reached only for a well-formed domain; the entry equal to m_domain may stay, so
				// unchanged edits validate, and matching is case-sensitive, so "Corp" and "corp"
				// count as different domains.
				MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_DomainAlreadyExists_Message);
				inputIsValid = false;
			}

			return inputIsValid;
		}

		private void UpdateConfiguration()
		{
			// Copies the untrimmed text; ValidateInput only checked its trimmed form.
			m_domain = u_domainValue.Text;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);

			if( DialogResult == DialogResult.OK )
			{
				bool inputIsValid = ValidateInput();
				e.Cancel = !inputIsValid;

				if( inputIsValid )
				{
					UpdateConfiguration();
				}
			}
		}
	}
}
