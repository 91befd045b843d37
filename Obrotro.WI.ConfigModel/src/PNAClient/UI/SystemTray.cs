namespace Obrotro.WI.ConfigModel.PNAClient.UI
{
	/// <summary>
	/// Containing configurations for the SysTrayShortcutDisplay class.
	/// </summary>
	public class SystemTray
	{
		public SystemTray()
		{
            // System tray display is on by default and can be changed by the user.
            bool enabled = true;
		
            // Initialize public vars
            Enabled = new UserSettableBoolean();
            Enabled.Value = enabled;
            Enabled.Modifiable = true;
            Enabled.ForceDefault = false;
        }

		/// <summary>
		/// Gets or sets the Enabled property wrapping the sys tray.
		/// </summary>
		public UserSettableBoolean Enabled
		{
			get;
			private set;
		}
	}
}
