/*
 * A dialog for entering or editing one UPN suffix. Built with the list of all suffixes and the
 * suffix being edited, it shows that suffix in the text box. An OK close trims the entry and
 * rejects it with a warning and a cancelled close when the suffix validator fails or another
 * suffix already matches it. Otherwise it keeps the entry for the UPNSuffix property.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms
{
	public class AddUPNSuffixForm : BasicForm
	{
		private StringCollection m_allUPNSuffixes;
		private string m_upnSuffix;
		private Panel u_bodyPanel;
		private TextBox u_upnValue;
		private Label u_upnLabel;
		private System.ComponentModel.IContainer components;

		public AddUPNSuffixForm()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

		/// <summary>
		/// allUPNSuffixes must be non-null because ValidateInput calls Contains on it.
		/// </summary>
		public AddUPNSuffixForm( StringCollection allUPNSuffixes, string upnSuffix ) : this()
		{
			m_allUPNSuffixes = allUPNSuffixes;
			m_upnSuffix = upnSuffix;
			PopulateFromData();
		}

		internal string UPNSuffix
		{
			get
			{
				return m_upnSuffix;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddUPNSuffixForm));
			this.u_bodyPanel = new System.Windows.Forms.Panel();
			this.u_upnValue = new System.Windows.Forms.TextBox();
			this.u_upnLabel = new System.Windows.Forms.Label();
			this.u_bodyPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_bodyPanel
			// 
			this.u_bodyPanel.Controls.Add(this.u_upnValue);
			this.u_bodyPanel.Controls.Add(this.u_upnLabel);
			resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
			this.u_bodyPanel.Name = "u_bodyPanel";
			// 
			// u_upnValue
			// 
			resources.ApplyResources(this.u_upnValue, "u_upnValue");
			this.u_upnValue.Name = "u_upnValue";
			// 
			// u_upnLabel
			// 
			resources.ApplyResources(this.u_upnLabel, "u_upnLabel");
			this.u_upnLabel.Name = "u_upnLabel";
			// 
			// AddUPNSuffixForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_bodyPanel);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
			this.Name = "AddUPNSuffixForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_bodyPanel, 0);
			this.u_bodyPanel.ResumeLayout(false);
			this.u_bodyPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private void MaintainAccessibility()
		{
			this.u_upnValue.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_upnLabel.Text);
		}

		private void PopulateFromData()
		{
			u_upnValue.Text = UPNSuffix;
		}

		private bool ValidateInput()
		{
			bool inputIsValid = true;

			string upnSuffix = u_upnValue.Text.Trim();

			if( !Validator.IsValidUPNSuffix(upnSuffix) )
			{
				MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_InvalidUPNSuffix_Message);
				inputIsValid = false;
			}
			else if( m_allUPNSuffixes.Contains(upnSuffix) && !upnSuffix.Equals(m_upnSuffix) )
			{
				// The duplicate test is case-sensitive and skips the suffix being edited, so
				// re-saving "example.com" unchanged passes while changing it to another listed
				// suffix fails.
				MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_UPNSuffixAlreadyExists_Message);
				inputIsValid = false;
			}

			return inputIsValid;
		}

		private void UpdateConfiguration()
		{
			// Trims before storing, so the saved value is exactly the string that was validated.
			m_upnSuffix = u_upnValue.Text.Trim();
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
