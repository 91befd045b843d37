namespace Obrotro.WI.ConfigModel.Routing.Server
{
    using System;

    /// <summary >
    ///  SGConnectionRoute represents a route which directs the specified
    /// request via a NetScaler with Access Gateway.  This requires the presence of XPI services on
    /// the Web Client host / Web Interface server, and the NetScaler with Access Gateway.
    ///</summary>
    public class SGConnectionRoute : ConnectionRoute
    {
        
        internal const int defaultGatewayPort = 443;
        internal const bool defaultGatewayReliablility = true;
        internal const bool defaultUseTwoTickets = false;

        private ConnectionRoute internalRoute;

        /// <summary>
        /// Internal, so SG routes are created only through ConnectionRoutingPolicy.CreateSGRoute,
        /// which shares that policy's data.
        /// </summary>
        internal SGConnectionRoute(SGConnectionData data)
        {
            SGData = data;
            // Default internal route is SimpleRoute
            SimpleRoute = new SimpleConnectionRoute(true);
            // Defaults to the alternate address route created just above.
            internalRoute = SimpleRoute;
        }

        internal SGConnectionData SGData { get; private set; }

        /// <summary>
        /// Specifies the simple route to be used - points at the alternate host/port combination.
        ///</summary>
        public SimpleConnectionRoute SimpleRoute { get; private set; }

        /// <summary>
        /// Specifies the map route to be used.
        ///</summary>
        public AddressTranslationMap MapRoute
        {
            get
            {
                // The map belongs to the shared data, so every SG route of the policy returns the
                // same map.
                return SGData.SGMapRoute;
            }
        }

        /// <summary>
        /// Specifies the address of the NetScaler or Secure Gateway - redirects go via this
        /// IP address or DNS name (or WAN address in the case of firewalls).  This field
        /// may not be set to null.
        /// </summary>
        public string GatewayAddress
        {
            get
            {
                return SGData.GatewayAddress;
            }
            set
            {
                // Setters on this route write to the shared data, so they change every SG route of
                // the policy.
                SGData.GatewayAddress = value;
            }
        }

        /// <summary >Specifies the NetScaler or  Access Gateway port to use (default 443).
        /// This specifies the port number which '//nfuseserver/' requests should be re-written
        /// into to go via this route if this route is selected.
        ///</summary>
        public int GatewayPort
        {
            get
            {
                return SGData.GatewayPort;
            }
            set
            {
                SGData.GatewayPort = value;
            }
        }

        /// <summary>Specifies whether upon redirection through the
        /// Secure Gateway, a server session reliability capable
        /// client should also be informed of the redirection,
        /// and hence each request /rendezvous/?reliableClientSessionId=
        /// should be followed by one to the server.  This
        /// boolean parameter and the next controls whether the
        /// reliable launch can be made.  Normally true.
        /// </summary>
        public bool EnableGatewaySessionReliablility
        {
            get
            {
                return SGData.EnableGatewaySessionReliablility;
            }
            set
            {
                SGData.EnableGatewaySessionReliablility = value;
            }
        }

        /// <summary >
        /// Specifies whether upon redirecte through via the Secure
        /// Gateway, the software should use the second ticket in the
        /// XML service response for the new request.  If this is not
        /// specified, the software will just break on trying to launch after
        /// a redirect.  If no redirection through an NFuse server is
        /// being performed, this parameter has no effect.  Normally
        /// false.
        ///</summary>
        public bool EnableUseTwoTickets
        {
            get
            {
                return SGData.EnableUseTwoTickets;
            }
            set
            {
                SGData.EnableUseTwoTickets = value;
            }
        }

        /// <summary >
        /// Contains the parameters specified in this route for the STA group which is device body to service hook-up over a
        /// Secure  Gateway connection.
        ///</summary>
        public STAGroup TicketAuthorities
        {
            get
            {
                return SGData.TicketAuthorities;
            }
        }

        // The internal route which the connection should be made
        // over after the external address is resolved.
        public ConnectionRoute InternalRoute {
            get {
                return internalRoute;
            }
            set
            {
                // Only this route's own SimpleRoute or the shared map is accepted; a null value
                // throws.
                if (SimpleRoute.Equals( value ) || MapRoute.Equals( value ))
                {
                    internalRoute = value;
                }
                else
                {
                    throw new ArgumentException("Internal Route must be one of the two supplied connection routes.");
                }
            }
        }
    }
}
