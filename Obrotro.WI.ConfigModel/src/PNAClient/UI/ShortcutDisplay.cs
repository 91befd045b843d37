using Obrotro.WI.ConfigModel.UI;

namespace Obrotro.WI.ConfigModel.PNAClient.UI
{
    /// <summary>
    /// Containing configurations for where shortcuts are display for a session launched by web interface.
    /// </summary>
    public class ShortcutDisplay
    {
        public ShortcutDisplay(PNAClientConfiguration configurationRoot)
        {
            // add where the shortcuts are display for a session launched by web interface
            DesktopConfig = new Desktop(configurationRoot);
            MenuConfig = new StartMenu();
            SysTrayConfig = new SystemTray();
        }

        public Desktop DesktopConfig
        {
            get;
            private set;
        }
        public StartMenu MenuConfig
        {
            get;
            private set; 
        }
        public SystemTray SysTrayConfig
        {
            get;
            private set;
        }
    }
}
