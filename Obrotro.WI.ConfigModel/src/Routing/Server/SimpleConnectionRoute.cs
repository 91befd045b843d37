namespace Obrotro.WI.ConfigModel.Routing.Server
{

    /// <summary>
    /// Represents a route which connects either to the original address or
    /// to the alternate address.
    /// </summary>
    public class SimpleConnectionRoute : ConnectionRoute
    {
        // Constructors

        /// <summary >Constructs a connection route which uses the alternate address
        /// if useAlternateAddress is true, and the original address otherwise.
        ///</summary>
        public SimpleConnectionRoute(bool useAlternateAddress)
        {
            // Set default value for this property
            UseAlternateAddress = useAlternateAddress;
        }

        /// <summary >Gets or sets a value which specifies whether the alternate address should be used for
        /// the subsequent launch of a session as a result of selecting a link when
        /// this route is taken.
        ///</summary>
        public virtual bool UseAlternateAddress { get; set; }
    }
}
