/*
 * Selects the site layout mode and shows a matching preview image. The constructor reads the mode
 * from the transaction's configuration. Every selection change runs UpdateControlStates, which
 * swaps the thumbnail and writes the mode straight back to the configuration, so the transaction
 * changes on each click rather than only when the page is applied.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Property
{
	[UITestsIgnoreMember("u_FullLayoutDesc", UITests.Support.IgnoreCategory.TabOrder)]
	[UITestsIgnoreMember("u_MinimalLayoutDescription", UITests.Support.IgnoreCategory.TabOrder)]
	[UITestsIgnoreMember("u_MinimalLayoutNote", UITests.Support.IgnoreCategory.TabOrder)]
	public class SiteLayoutModePage : BasicPropertyPage
	{
		private const string c_PageID = "WISnapIn:CUSTOMISEAPPEARANCE.PROPERTY.SITELAYOUTMODEPAGE";
		ITransaction m_configTransaction;
		private System.ComponentModel.IContainer components;
		private PictureBox u_previewThumbnail;
		private FullMinimalLayoutControl u_fullMinimalLayout;

		public SiteLayoutModePage()
		{
			InitializeComponent();
		}

                public SiteLayoutModePage(ITransaction configTransaction) : base(c_PageID)
		{
			InitializeComponent();

			m_configTransaction = configTransaction;

			PopulateFromData();
			// This also writes the just-read mode back through UpdateConfiguration, so loading
			// stores the same value again.
			UpdateControlStates();
		}

		protected override void UpdateConfiguration()
		{
			UIConfig.SiteLayoutMode = u_fullMinimalLayout.SelectedOption;
		}

		void PopulateFromData()
		{
			u_fullMinimalLayout.SelectedOption = UIConfig.SiteLayoutMode;
		}

		void UpdateControlStates()
		{
			// Only Advanced and Simple swap the image; any other mode keeps the current one, which
			// starts as the Simple image set in InitializeComponent.
			if (u_fullMinimalLayout.SelectedOption == LayoutMode.Advanced) 
			{
				u_previewThumbnail.Image = Resources.Images.FullAdvancedLoginSmall;
			}
			else if (u_fullMinimalLayout.SelectedOption == LayoutMode.Simple)
			{
				u_previewThumbnail.Image = Resources.Images.FullSimpleLoginSmall;
			}
			
			UpdateConfiguration();
		}

		WIUIConfiguration UIConfig
		{
			get
			{
                return ((WIConfiguration)m_configTransaction.Configuration).UIConfiguration;
			}
		}

		/// <summary>
		/// The page state is updated before the base handler runs, so the configuration already
		/// holds the new mode by then.
		/// </summary>
		protected override void PageDataChanged(object sender, EventArgs e)
		{
			UpdateControlStates();

			base.PageDataChanged(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteLayoutModePage));
			this.u_previewThumbnail = new PictureBox();
			this.u_fullMinimalLayout = new FullMinimalLayoutControl();
			((System.ComponentModel.ISupportInitialize)(this.u_previewThumbnail)).BeginInit();
			this.SuspendLayout();
			// 
			// u_previewThumbnail
			// 
			this.u_previewThumbnail.BackColor = System.Drawing.Color.Black;
			this.u_previewThumbnail.Image = Resources.Images.FullSimpleLoginSmall;
			resources.ApplyResources(this.u_previewThumbnail, "u_previewThumbnail");
			this.u_previewThumbnail.Name = "u_previewThumbnail";
			this.u_previewThumbnail.TabStop = false;
			// 
			// u_fullMinimalLayout
			// 
			resources.ApplyResources(this.u_fullMinimalLayout, "u_fullMinimalLayout");
			this.u_fullMinimalLayout.Name = "u_fullMinimalLayout";
			this.u_fullMinimalLayout.SelectedOption = LayoutMode.Simple;
			this.u_fullMinimalLayout.SelectedOptionChanged += new EventHandler(this.PageDataChanged);
			// 
			// SiteLayoutModePage
			// 
			this.Controls.Add(this.u_fullMinimalLayout);
			this.Controls.Add(this.u_previewThumbnail);
			this.Name = "SiteLayoutModePage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.u_previewThumbnail)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
