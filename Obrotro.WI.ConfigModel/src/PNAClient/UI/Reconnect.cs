/*
 * Holds the reconnect settings for logon and for the button, each a user-settable option that
 * starts at DISCONNECTED_AND_ACTIVE, modifiable and not forced to the client default.
 */
namespace Obrotro.WI.ConfigModel.PNAClient.UI
{
    public class Reconnect
    {
        /// <summary>
        /// Created only in the constructor and never replaced; the getters return these same
        /// instances, so edits made through them persist.
        /// </summary>
        private UserSettableReconnectOption fromLogon;
        private UserSettableReconnectOption fromButton;

        public Reconnect()
        {
            fromLogon = new UserSettableReconnectOption();
            fromButton = new UserSettableReconnectOption();

            // Defaults
            fromLogon.Value = WI.ConfigModel.UI.ReconnectOption.DISCONNECTED_AND_ACTIVE;
            fromLogon.Modifiable = true;
            fromLogon.ForceDefault = false;

            fromButton.Value = WI.ConfigModel.UI.ReconnectOption.DISCONNECTED_AND_ACTIVE;
            fromButton.Modifiable = true;
            fromButton.ForceDefault = false;
        }

        public UserSettableReconnectOption FromLogon
        {
            get
            {
                return fromLogon;
            }
        }

        public UserSettableReconnectOption FromButton
        {
            get
            {
                return fromButton;
            }
        }
    }
}
