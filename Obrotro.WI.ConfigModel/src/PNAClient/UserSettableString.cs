namespace Obrotro.WI.ConfigModel.PNAClient
{
    /// <summary>
    /// A string value paired with the user-settable flags.
    /// </summary>
    public class UserSettableString : UserSettable
    {
        public UserSettableString()
        {
        }

        /// <summary>
        /// Get or sets the string of user settable.
        /// </summary>
        public string Value
        {
            get;
            set;
        }
    }
}
