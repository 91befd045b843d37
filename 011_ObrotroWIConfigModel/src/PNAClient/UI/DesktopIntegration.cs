namespace Obrotro.WI.ConfigModel.PNAClient.UI
{
    /// <summary>
    /// Handles client side desktopintegration feature
    /// </summary>
    public class DesktopIntegration
    {
        public DesktopIntegration()
        {
            // In database default is set to add always
            this.StartMenu = WI.ConfigModel.UI.DesktopIntegrationOptions.ADD;
            this.Desktop = WI.ConfigModel.UI.DesktopIntegrationOptions.ADD;
        }

        public WI.ConfigModel.UI.DesktopIntegrationOptions StartMenu
        {
            get;
            set;
        }
        public WI.ConfigModel.UI.DesktopIntegrationOptions Desktop
        {
            get;
            set;
        }
    }
}
