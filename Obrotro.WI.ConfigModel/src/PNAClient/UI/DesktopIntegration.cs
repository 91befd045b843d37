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
            this.StartMenu = DesktopIntegrationOptions.ADD;
            this.Desktop = DesktopIntegrationOptions.ADD;
        }

        public DesktopIntegrationOptions StartMenu
        {
            get;
            set;
        }
        public DesktopIntegrationOptions Desktop
        {
            get;
            set;
        }
    }
}
