/*
 * Page state for the application settings page, made of four show flags: client, connection,
 * workspace control and overall settings. All four are false on construction. Each flag has a
 * plain getter and setter, and nothing links them, so setting one never changes another.
 */
using System;
namespace com.obrotro.wi.ui {
	public class AppSettingsPageControl : PageControl {

        private System.Boolean showClientSettings;

        private System.Boolean showConnectionSettings;

        /// <summary>
        /// This flag is not derived from the other three. Callers must set it themselves even when
        /// a sub-section is shown.
        /// </summary>
        private System.Boolean showSettings;
		
		private System.Boolean showWorkspaceControlSettings;

		public AppSettingsPageControl()
		{
			showClientSettings = false;
			showConnectionSettings = false;
			showSettings = false;
			showWorkspaceControlSettings = false;
		}

		public virtual bool getShowClientSettings()
		{
			return this.showClientSettings;
		}
		
		public virtual void setShowClientSettings(bool value)
		{
			this.showClientSettings = value;
		}
		
		public virtual bool getShowConnectionSettings()
		{
			return this.showConnectionSettings;
		}
		
		public virtual void setShowConnectionSettings(bool value)
		{
			this.showConnectionSettings = value;
		}
		
		public virtual bool getShowSettings()
		{
			return this.showSettings;
		}
		
		public virtual void setShowSettings(bool value)
		{
			this.showSettings = value;
		}
		
		public virtual bool getShowWorkspaceControlSettings()
		{
			return showWorkspaceControlSettings;
		}
		
		public virtual void  setShowWorkspaceControlSettings(bool value)
		{
			showWorkspaceControlSettings = value;
		}
	} // class AppSettingsPageControl
} // namespace com.obrotro.wi.ui
