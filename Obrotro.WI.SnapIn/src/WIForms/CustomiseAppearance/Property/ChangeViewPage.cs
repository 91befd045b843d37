/*
 * Lets the user pick view styles for two sets, the full-graphics set (ViewStyles) and the compact
 * set (CompactViewStyles), each shown in its own ChangeViewControl. The constructor loads both
 * controls from the transaction's configuration. ValidateInput warns and refuses when a required
 * set has no style checked, and UpdateConfiguration writes both controls back.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Property
{
    [UITests.Support.UITestsIgnoreMember("u_selectionLabel", UITests.Support.IgnoreCategory.TabOrder)]
	public class ChangeViewPage : BasicPropertyPage
	{
		private const string c_PageID = "WISnapIn:CUSTOMISEAPPEARANCE.PROPERTY.CHANGEVIEWPAGE";
		/// <summary>
		/// Read through UIConfig on every access, so the page sees the transaction's current
		/// configuration; the parameterless constructor leaves it null.
		/// </summary>
		ITransaction m_configTransaction;
		private System.ComponentModel.IContainer components;
		private Panel u_flowPane;
		private ChangeViewControl u_lowGraphicsControl;
		private ChangeViewControl u_fullGraphicsControl;

		public ChangeViewPage()
		{
			InitializeComponent();
		}
		
                public ChangeViewPage(ITransaction configTransaction) : base(c_PageID)
		{
			InitializeComponent();

			m_configTransaction = configTransaction;

            // Runs after m_configTransaction is assigned, because UIConfig dereferences it.
            PopulateViewStyles((WIUIConfiguration) UIConfig);
		}

        private void PopulateViewStyles(WIUIConfiguration wiUIConfig)
        {
            u_fullGraphicsControl.PopulateFromData(wiUIConfig.ViewStyles, wiUIConfig.DefaultViewStyle);
            u_lowGraphicsControl.PopulateFromData(wiUIConfig.CompactViewStyles, wiUIConfig.DefaultCompactViewStyle);
		}

		protected override bool ValidateInput()
		{
            WIUIConfiguration wiUIConfig = (WIUIConfiguration) UIConfig;
			string message = null;
			// When users may customise the layout, both sets must have a style, the same rule as
			// AUTO below.
			if (wiUIConfig.AllowCustomizeLayout == true)
			{
				if (u_fullGraphicsControl.NoViewStyleChecked || u_lowGraphicsControl.NoViewStyleChecked)
				{
					message = Resources.Strings.MessageBox_AutofitViewStyles_NoViewStyleSelected_Message;
				}
			}
			else
			{
				// Otherwise only the set used by the fixed layout is checked; AUTO uses both
				// sets.
				switch (wiUIConfig.SiteLayout) 
				{
					case LayoutType.NORMAL:
						if (u_fullGraphicsControl.NoViewStyleChecked)
						{
							message = Resources.Strings.MessageBox_NormalViewStyles_NoViewStyleSelected_Message;
						}
						break;
					case LayoutType.COMPACT:
						if (u_lowGraphicsControl.NoViewStyleChecked)
						{
							message = Resources.Strings.MessageBox_CompactViewStyles_NoViewStyleSelected_Message;
						}
						break;
					case LayoutType.AUTO:
						if (u_fullGraphicsControl.NoViewStyleChecked || u_lowGraphicsControl.NoViewStyleChecked)
						{
							message = Resources.Strings.MessageBox_AutofitViewStyles_NoViewStyleSelected_Message;
						}
						break;
				}
			}

			// On failure the warning is shown here and false is returned; when no case sets a
			// message, such as a layout other than the three listed, the input passes.
			if (message != null)
			{
				MessageBoxHelper.WarningBox(message);
				return false;
			}

			return true;
		}

		protected override void UpdateConfiguration()
		{
            // The full-graphics control is passed true and the compact control false; both write
            // into the same configuration object.
            u_fullGraphicsControl.UpdateConfiguration((WIUIConfiguration) UIConfig, true);
            u_lowGraphicsControl.UpdateConfiguration((WIUIConfiguration) UIConfig, false);
		}

		UIConfiguration UIConfig
		{
			get
			{
                UIConfiguration uiCfg = ((WIConfiguration)m_configTransaction.Configuration).UIConfiguration;
                return uiCfg;
			}
		}


		protected override void PageDataChanged(object sender, EventArgs e)
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeViewPage));
			this.u_flowPane = new Panel();
			this.u_lowGraphicsControl = new ChangeViewControl();
			this.u_fullGraphicsControl = new ChangeViewControl();
			this.u_flowPane.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_flowPane
			// 
			resources.ApplyResources(this.u_flowPane, "u_flowPane");
			this.u_flowPane.Controls.Add(this.u_lowGraphicsControl);
			this.u_flowPane.Controls.Add(this.u_fullGraphicsControl);
			this.u_flowPane.Name = "u_flowPane";
			// 
			// u_lowGraphicsControl
			// 
			resources.ApplyResources(this.u_lowGraphicsControl, "u_lowGraphicsControl");
			this.u_lowGraphicsControl.Name = "u_lowGraphicsControl";
			this.u_lowGraphicsControl.ShowDetails = false;
			this.u_lowGraphicsControl.ShowGroups = false;
			this.u_lowGraphicsControl.ShowTree = false;
			this.u_lowGraphicsControl.OnGroupBoxItemChanged += new EventHandler(this.PageDataChanged);
			// 
			// u_fullGraphicsControl
			// 
			resources.ApplyResources(this.u_fullGraphicsControl, "u_fullGraphicsControl");
			this.u_fullGraphicsControl.Name = "u_fullGraphicsControl";
			this.u_fullGraphicsControl.ShowDetails = true;
			this.u_fullGraphicsControl.ShowGroups = true;
			this.u_fullGraphicsControl.ShowTree = true;
			this.u_fullGraphicsControl.OnGroupBoxItemChanged += new EventHandler(this.PageDataChanged);
			// 
			// ChangeViewPage
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_flowPane);
			this.Name = "ChangeViewPage";
			this.u_flowPane.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
