/*
 * Holds the desktop shortcut settings as two user-settable values, created once by the constructor
 * and exposed read-only, so callers change their Value, Modifiable and ForceDefault members in
 * place.
 */
namespace Obrotro.WI.ConfigModel.PNAClient.UI
{
	/// <summary>
	/// Containing configurations for the DesktopShortcutDisplayConfig class.
	/// </summary>
    public class Desktop
    {
        public Desktop(PNAClientConfiguration configRoot)
        {
            bool enabled = false;
            // Starts as null, unlike the start menu folder name, so readers of FolderName.Value
            // must handle null.
            string folderName = null;

            // Initialize the values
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
    }
}
