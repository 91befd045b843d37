using System.ComponentModel;

using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.Translations
{
	/// <summary>
	/// Same dialog as the add form, but opened with the fields filled from an existing item. That
	/// item is changed in place on OK.
	/// </summary>
	public class EditTranslationForm : AddTranslationForm
	{
		private System.ComponentModel.IContainer components;
			
		public EditTranslationForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The base constructor has already built the controls and stored the item, so m_Item is
		/// set before PopulateFromData reads it.
		/// </summary>
		public EditTranslationForm(System.Collections.Specialized.StringCollection otherRules, TranslationRuleListViewItem lvi)
									: base(otherRules, lvi)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Init
			//
			PopulateFromData();
		}

		private void PopulateFromData()
		{
			// radio buttons
			if(m_Item.AppliesToClient && m_Item.AppliesToSG)
			{
				u_AllRoutesRadio.Checked = true;
			}
			else if(m_Item.AppliesToSG)
			{
				u_SGRouteRadio.Checked = true;
			}
			else
			{
				u_ClientRouteRadio.Checked = true;
			}
			
			// internal address and port
			u_IntAddress.Text 	= m_Item.InternalAddress;
			u_IntPort.Text 		= m_Item.InternalPort.ToString();

			// external address and port
			u_ExtAddress.Text 	= m_Item.ExternalAddress;
			u_ExtPort.Text 		= m_Item.ExternalPort.ToString();
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTranslationForm));
			this.SuspendLayout();
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.alternateAddress);
			this.Name = "EditTranslationForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
