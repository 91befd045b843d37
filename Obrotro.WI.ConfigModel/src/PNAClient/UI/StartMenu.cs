/*
 * Holds the start menu shortcut settings, with an enabled flag starting true and a folder name
 * starting empty, both modifiable and not forced to the default, plus a plain InProgramsMenu flag.
 */
namespace Obrotro.WI.ConfigModel.PNAClient.UI
{
    /// <summary>
    /// Containing configurations for the StartMenuShortcutDisplayConfig class.
    /// </summary>
    public class StartMenu
    {
        public StartMenu()
        {
            bool enabled = true;
            // Empty rather than null, so FolderName.Value is not null unless a caller sets it so.
            string folderName = string.Empty;

            // Initialize public vars
            Enabled = new UserSettableBoolean();
            Enabled.Value = enabled;
            Enabled.Modifiable = true;
            Enabled.ForceDefault = false;

            FolderName = new UserSettableString();
            FolderName.Value = folderName;
            FolderName.Modifiable = true;
            FolderName.ForceDefault = false;
        }

        public UserSettableBoolean Enabled
        {
            get;
            private set;
        }
        
        public UserSettableString FolderName
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Not set by the constructor, so it starts false.
        /// </summary>
        public bool InProgramsMenu
        {
            get;
            set;
        }
    }
}
