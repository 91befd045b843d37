namespace Obrotro.WI.ConfigModel.PNAClient
{
    /// <summary>
    /// A boolean value paired with the user-settable flags.
    /// </summary>
    public class UserSettableBoolean : UserSettable
    {
        public UserSettableBoolean()
        {
        }

        /// <summary>
        /// Get or sets the boolean of user settable.
        /// </summary>
        public bool Value
        {
            get;
            set;
        }
    }
}
