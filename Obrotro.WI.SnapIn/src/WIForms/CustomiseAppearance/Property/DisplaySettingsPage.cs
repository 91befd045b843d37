/*
 * Edits seven display flags of the web interface configuration. Search and hints each have a value
 * plus an allow-customise flag, edited through a BooleanSettingsControl, while persisted folder
 * location, its allow-customise flag and the refresh option are check boxes. PopulateFromData
 * copies the configuration into the controls and UpdateConfiguration copies the same seven values
 * back, so a new setting needs a line in both.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Property
{
	public class DisplaySettingsPage : BasicPropertyPage 
	{
		private const string c_PageID = "WISnapIn:CUSTOMISEAPPEARANCE.PROPERTY.DISPLAYSETTINGSPAGE";
		/// <summary>
		/// Read by UIConfig on every access; null when the parameterless constructor is used.
		/// </summary>
		ITransaction m_configTransaction;
		private System.ComponentModel.IContainer components;
		private Panel u_bodyPanel;
		private BooleanSettingsControl u_searchControl;
		private BooleanSettingsControl u_hintTextControl;
		private GroupBox u_grpApplicationDisplay;
		private CheckBox u_chkAllowCustomizePersistFolderLocation;
		private CheckBox u_chkPersistFolderLocation;
		private CheckBox u_chkShowRefresh;

		public DisplaySettingsPage() 
		{
			InitializeComponent();
		}

                public DisplaySettingsPage(ITransaction configTransaction) : base(c_PageID)
		{
			InitializeComponent();

			this.m_configTransaction = configTransaction;
			// The control events are attached in InitializeComponent, so this load can raise
			// PageDataChanged, for example through a check box's CheckedChanged when its value
			// differs from the one set there.
			this.PopulateFromData();
		}

		internal void PopulateFromData() 
		{
            WIUIConfiguration UIConfig = (WIUIConfiguration) this.UIConfig;
            u_searchControl.EnableBoolean = UIConfig.ShowSearch;
            u_searchControl.EnableCustomizeBoolean = UIConfig.AllowCustomizeShowSearch;
				
            u_hintTextControl.EnableBoolean = UIConfig.ShowHints;
            u_hintTextControl.EnableCustomizeBoolean = UIConfig.AllowCustomizeShowHints;

            u_chkPersistFolderLocation.Checked = UIConfig.PersistFolderLocation;
            u_chkAllowCustomizePersistFolderLocation.Checked = UIConfig.AllowCustomizePersistFolderLocation;
            u_chkShowRefresh.Checked = UIConfig.ShowRefresh;
		}

        UIConfiguration UIConfig
		{
			get
			{
				return ((WIConfiguration) this.m_configTransaction.Configuration).UIConfiguration;
			}
		}

		/// <summary>
		/// No combination of these settings is rejected, so this always returns true.
		/// </summary>
		protected override bool ValidateInput() {
			bool valid = true;
			return valid;
		}

		protected override void UpdateConfiguration() {
            WIUIConfiguration UIConfig = (WIUIConfiguration) this.UIConfig;
            UIConfig.ShowSearch = u_searchControl.EnableBoolean;
            UIConfig.AllowCustomizeShowSearch = u_searchControl.EnableCustomizeBoolean;

            UIConfig.ShowHints = u_hintTextControl.EnableBoolean;
            UIConfig.AllowCustomizeShowHints = u_hintTextControl.EnableCustomizeBoolean;

            UIConfig.PersistFolderLocation = u_chkPersistFolderLocation.Checked;
            UIConfig.AllowCustomizePersistFolderLocation = u_chkAllowCustomizePersistFolderLocation.Checked;
            UIConfig.ShowRefresh = u_chkShowRefresh.Checked;
		}

		/// <summary>
		/// Only forwards to the base handler; each control on the page is wired to it.
		/// </summary>
		protected override void PageDataChanged(object sender, EventArgs e) 
		{
			base.PageDataChanged(sender, e);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplaySettingsPage));
			this.u_bodyPanel = new Panel();
			this.u_grpApplicationDisplay = new GroupBox();
			this.u_chkAllowCustomizePersistFolderLocation = new CheckBox();
			this.u_chkPersistFolderLocation = new CheckBox();
			this.u_chkShowRefresh = new CheckBox();
			this.u_hintTextControl = new BooleanSettingsControl();
			this.u_searchControl = new BooleanSettingsControl();
			this.u_bodyPanel.SuspendLayout();
			this.u_grpApplicationDisplay.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bodyPanel
			// 
			this.u_bodyPanel.Controls.Add(this.u_grpApplicationDisplay);
			this.u_bodyPanel.Controls.Add(this.u_hintTextControl);
			this.u_bodyPanel.Controls.Add(this.u_searchControl);
			resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
			this.u_bodyPanel.Name = "u_bodyPanel";
			// 
			// u_grpApplicationDisplay
			// 
			resources.ApplyResources(this.u_grpApplicationDisplay, "u_grpApplicationDisplay");
			this.u_grpApplicationDisplay.Controls.Add(this.u_chkAllowCustomizePersistFolderLocation);
			this.u_grpApplicationDisplay.Controls.Add(this.u_chkPersistFolderLocation);
			this.u_grpApplicationDisplay.Controls.Add(this.u_chkShowRefresh);
			this.u_grpApplicationDisplay.Name = "u_grpApplicationDisplay";
			this.u_grpApplicationDisplay.TabStop = false;
			// 
			// u_chkAllowCustomizePersistFolderLocation
			// 
			resources.ApplyResources(this.u_chkAllowCustomizePersistFolderLocation, "u_chkAllowCustomizePersistFolderLocation");
			this.u_chkAllowCustomizePersistFolderLocation.Name = "u_chkAllowCustomizePersistFolderLocation";
			this.u_chkAllowCustomizePersistFolderLocation.UseVisualStyleBackColor = true;
			this.u_chkAllowCustomizePersistFolderLocation.CheckedChanged += new EventHandler(this.PageDataChanged);
			// 
			// u_chkPersistFolderLocation
			// 
			resources.ApplyResources(this.u_chkPersistFolderLocation, "u_chkPersistFolderLocation");
			this.u_chkPersistFolderLocation.Name = "u_chkPersistFolderLocation";
			this.u_chkPersistFolderLocation.UseVisualStyleBackColor = true;
			this.u_chkPersistFolderLocation.CheckedChanged += new EventHandler(this.PageDataChanged);
			// 
			// u_chkShowRefresh
			// 
			resources.ApplyResources(this.u_chkShowRefresh, "u_chkShowRefresh");
			this.u_chkShowRefresh.Name = "u_chkShowRefresh";
			this.u_chkShowRefresh.UseVisualStyleBackColor = true;
			this.u_chkShowRefresh.CheckedChanged += new EventHandler(this.PageDataChanged);
			// 
			// u_hintTextControl
			// 
			resources.ApplyResources(this.u_hintTextControl, "u_hintTextControl");
			this.u_hintTextControl.EnableBoolean = false;
			this.u_hintTextControl.EnableCustomizeBoolean = false;
			this.u_hintTextControl.Name = "u_hintTextControl";
			this.u_hintTextControl.OnBooleanStateChanged += new EventHandler(this.PageDataChanged);
			// 
			// u_searchControl
			// 
			resources.ApplyResources(this.u_searchControl, "u_searchControl");
			this.u_searchControl.EnableBoolean = false;
			this.u_searchControl.EnableCustomizeBoolean = false;
			this.u_searchControl.Name = "u_searchControl";
			this.u_searchControl.OnBooleanStateChanged += new EventHandler(this.PageDataChanged);
			// 
			// DisplaySettingsPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.u_bodyPanel);
			this.Name = "DisplaySettingsPage";
			this.u_bodyPanel.ResumeLayout(false);
			this.u_grpApplicationDisplay.ResumeLayout(false);
			this.u_grpApplicationDisplay.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
