/*
 * A property page for kiosk mode and for whether users may customize their settings. It works
 * against a non-generic transaction and fills its controls only when the configuration is a
 * WIConfiguration. Otherwise the designer defaults stay: kiosk disabled and settings allowed. On
 * Undefined, Ok or Apply navigation, ValidateInput runs first, and the two values are written back
 * only if it passes.
 */
namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{
    using UITests.Support;
	using System;
	using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
	using Obrotro.WI.SnapIn.Forms.Property;
	using Obrotro.WI.SnapIn.Util;
    using Obrotro.WI.ConfigModel;

    [UITestsIgnoreMember("u_SettingsLabel", IgnoreCategory.TabOrder)]
    [UITestsIgnoreMember("u_KioskLabel", IgnoreCategory.TabOrder)]
	public partial class UserCustomizations : BasicPropertyPage
	{
		public UserCustomizations() : base(PAGE_ID)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public UserCustomizations(CategoryPage parent,  ITransaction configTransaction) 
            : base(parent, PAGE_ID)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ButtonHandler.CreateButtonGroup(new System.Windows.Forms.ButtonBase[] { u_EnableKiosk, u_DisableKiosk});
			ButtonHandler.CreateButtonGroup(new System.Windows.Forms.ButtonBase[] { u_DisplaySettings});

			m_ConfigTransaction = configTransaction;

            // The type test guards the cast; for any other Configuration type the controls keep
            // their designer defaults.
            if (Config is WIConfiguration)
            {
                PopulateFromData((WIConfiguration)Config);
            }
		}

		public override bool PageValidate(EditorNavigation navigation)
		{
			bool valid = true;

			switch (navigation)
			{
				case EditorNavigation.Undefined:
				case EditorNavigation.Ok:
				case EditorNavigation.Apply:
					valid = ValidateInput();
					if (valid)
					{
						UpdateConfiguration();
					}
					break;
				default:
					break;
			}

			return valid;
		}

		private void PopulateFromData(WIConfiguration wiConfig)
		{
			u_EnableKiosk.Checked = wiConfig.KioskMode;
			// With remote deployment off, the kiosk choices are only hidden; EnableKiosk still
			// carries the configured value and is still written back by UpdateConfiguration.
			if (false == wiConfig.ApplicationDeployment.RemoteEnabled)
			{
				u_KioskLabel.Visible = false;
				u_DisableKiosk.Visible = false;
				u_EnableKiosk.Visible = false;
			}
			u_DisplaySettings.Checked = wiConfig.AllowCustomizeSettings;
		}

		protected override void UpdateConfiguration()
		{
			UpdateConfiguration((WIConfiguration)Config);
		}

		private void UpdateConfiguration(WIConfiguration wiConfig)
		{
			// KioskMode comes from EnableKiosk alone; DisableKiosk is its partner in the radio
			// pair, so unchecking one checks the other.
			wiConfig.KioskMode = u_EnableKiosk.Checked;
			wiConfig.AllowCustomizeSettings = u_DisplaySettings.Checked;
		}

        private Configuration Config
        {
            get { return m_ConfigTransaction.Configuration; }
        }

        private void anyControl_CheckedChanged(object sender, System.EventArgs e)
        {
            IsDirty = true;
        }
	}
}
