namespace Obrotro.WI.ConfigModel.PNAClient.UI
{
    /// <summary>
    /// Handles application shortcuts removal.
    /// </summary>
    public class ShortcutRemoval
    {
        public ShortcutRemoval()
        {
            // Shortcuts are kept on logoff and exit by default; depth 0 is the starting value for
            // folder cleanup.
            OnLogoff = false;
            OnExit = false;
            DeleteUserShortcuts = true;
            FolderDepth = 0;
        }

        /// <summary>
        /// Remove Application shortcuts when the user logs off.
        /// </summary>
        public bool OnLogoff
        {
            get;
            set;
        }
        /// <summary>
        /// Remove application shortcuts when the program exits.
        /// </summary>
        public bool OnExit
        {
            get;
            set;
        }
        /// <summary>
        /// Remove user shortcuts when the logs off or exit.
        /// </summary>
        public bool DeleteUserShortcuts
        {
            get;
            set;
        }
        /// <summary>
        /// depth of recursive shortcut removal for cleaning up empty folders left behind by the application shortcuts removal. 
        /// </summary>
        public int FolderDepth
        {
            get;
            set;
        }

    }
}
