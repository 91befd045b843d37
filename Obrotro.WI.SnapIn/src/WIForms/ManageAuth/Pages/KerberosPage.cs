/*
 * Property page with one checkbox that edits the UseKerberos flag under single sign-on in a
 * WIConfiguration transaction. The transaction constructor loads the flag into the checkbox, and
 * ValidateInput writes it back and always accepts. Checkbox changes are reported through
 * PageDataChanged, which only passes them to the base page.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages
{
	public class KerberosPage : BasicPropertyPage
	{
		#region private members
		private const string c_PageID = "WISnapIn:MANAGEAUTH.PAGES.KERBEROSPAGE";
		/// <summary>
		/// Only the transaction constructor sets this; the parameterless constructor only builds
		/// the controls.
		/// </summary>
		private ITransaction<WIConfiguration> m_configTransaction;
		private System.Windows.Forms.CheckBox u_UseKerberos;
		private System.ComponentModel.IContainer components;
		#endregion //private members

		#region constructor and destructor

		public KerberosPage()
		{
			InitializeComponent();
		}

		/// <param name="categoryPage"></param>
		/// <param name="configTransaction"></param>
		public KerberosPage(CategoryPage categoryPage, ITransaction<WIConfiguration> configTransaction)
			: base(categoryPage, c_PageID)
        {
			InitializeComponent();

			m_configTransaction = configTransaction;

			PopulateFromData();
		}
		#endregion //constructor and destructor

		#region data validation
		protected override bool ValidateInput()
		{
			// Validation doubles as the save step: the checkbox is copied into the transaction
			// before returning true, so input is never rejected.
			UpdateConfiguration();
			return true;
		}
		#endregion //data validation

		#region populate and update

		protected override void UpdateConfiguration()
		{
			m_configTransaction.Configuration.AuthenticationConfiguration.SingleSignOn.UseKerberos = u_UseKerberos.Checked;
		}

		private void PopulateFromData()
		{
			u_UseKerberos.Checked = m_configTransaction.Configuration.AuthenticationConfiguration.SingleSignOn.UseKerberos;
		}
        #endregion //populate


		#region windows form designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KerberosPage));
			this.u_UseKerberos = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// u_UseKerberos
			// 
			resources.ApplyResources(this.u_UseKerberos, "u_UseKerberos");
			this.u_UseKerberos.Name = "u_UseKerberos";
			this.u_UseKerberos.UseVisualStyleBackColor = true;
			this.u_UseKerberos.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// KerberosPage
			// 
			this.Controls.Add(this.u_UseKerberos);
			this.Name = "KerberosPage";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion rest of wif generated code

		#region new methods
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected override void PageDataChanged(object sender, System.EventArgs e)
		{
			base.PageDataChanged(sender, e);
		}
		#endregion //new methods
	}
}
