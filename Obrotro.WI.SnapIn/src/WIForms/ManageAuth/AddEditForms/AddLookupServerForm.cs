/*
 * A dialog for adding or editing one lookup server URL, held in a URLTextBox and read through its
 * FullURL property. The data constructor takes all configured URLs and the URL being edited, and
 * loads the latter into the control. Closing with OK validates the trimmed FullURL as an LDAP
 * server URL and checks it against the others. On failure it shows a warning and cancels the
 * close; otherwise the URL is stored for the URL property.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms
{
	public class AddLookupServerForm : BasicForm
	{
		private StringCollection m_allURLs;
		private string m_URL;
		private Panel u_bodyPanel;
		private Label u_urlLabel;
		private Obrotro.WI.SnapIn.Forms.Controls.URLTextBox u_urlValue;
		private System.ComponentModel.IContainer components;

		public AddLookupServerForm()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

		public AddLookupServerForm( StringCollection allURLs, string url ) : this()
		{
			m_allURLs = allURLs;
			m_URL = url;
			PopulateFromData();
		}

		internal string URL
		{
			get
			{
				return m_URL;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddLookupServerForm));
			this.u_bodyPanel = new System.Windows.Forms.Panel();
			this.u_urlLabel = new System.Windows.Forms.Label();
			this.u_urlValue = new Obrotro.WI.SnapIn.Forms.Controls.URLTextBox();
			this.u_bodyPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_bodyPanel
			// 
			this.u_bodyPanel.Controls.Add(this.u_urlLabel);
			this.u_bodyPanel.Controls.Add(this.u_urlValue);
			resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
			this.u_bodyPanel.Name = "u_bodyPanel";
			// 
			// u_urlLabel
			// 
			resources.ApplyResources(this.u_urlLabel, "u_urlLabel");
			this.u_urlLabel.Name = "u_urlLabel";
			// 
			// u_urlValue
			// 
			this.u_urlValue.CtxAccessibilityName = null;
			this.u_urlValue.FullURL = "";
			resources.ApplyResources(this.u_urlValue, "u_urlValue");
			this.u_urlValue.Name = "u_urlValue";
			this.u_urlValue.Prefix = "";
			// 
			// AddLookupServerForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_bodyPanel);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
			this.Name = "AddLookupServerForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_bodyPanel, 0);
			this.u_bodyPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void MaintainAccessibility()
		{
			// The URL control takes its accessible name through CtxAccessibilityName rather
			// than AccessibleName.
			this.u_urlValue.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(this.u_urlLabel.Text);
		}

		private void PopulateFromData()
		{
			// url must not be null since its Length is read; an empty one leaves the control at
			// the empty FullURL set in InitializeComponent.
			if( m_URL.Length > 0 )
				u_urlValue.FullURL = m_URL;
		}

		private bool ValidateInput()
		{
			bool inputIsValid = true;

			string url = u_urlValue.FullURL.Trim();

			if( !Validator.IsValidLDAPServerURL(url) )
			{
				MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_InvalidLDAPServer_Message);
				inputIsValid = false;
			}
			// Runs only when the format check passed, so at most one warning appears; the URL
			// being edited still passes through its exact Equals comparison with m_URL.
			if( inputIsValid && IEnumerableHelper.Contains(m_allURLs, url, true) && !url.Equals(m_URL) )
			{
				MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_LDAPServerAlreadyExists_Message);
				inputIsValid = false;
			}

			return inputIsValid;
		}

		private void UpdateConfiguration()
		{
			// Stores FullURL untrimmed.
			m_URL = u_urlValue.FullURL;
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
