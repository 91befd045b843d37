/*
 * Holds the secure gateway settings that ConnectionRoutingPolicy creates once and hands to every
 * SGConnectionRoute made by CreateSGRoute; those routes read and write their gateway address,
 * port, flags, map route and ticket authorities here, so a change made through one route shows in
 * all of them.
 */
namespace Obrotro.WI.ConfigModel.Routing.Server
{
    using System;
    
    internal class SGConnectionData
    {
        internal SGConnectionData()
        {
            SGMapRoute = new AddressTranslationMap();
            // Defaults come from SGConnectionRoute's constants: port 443, session reliability on,
            // two tickets off.
            GatewayPort = SGConnectionRoute.defaultGatewayPort;
            EnableGatewaySessionReliablility = SGConnectionRoute.defaultGatewayReliablility;
            EnableUseTwoTickets = SGConnectionRoute.defaultUseTwoTickets;
            TicketAuthorities = new STAGroup();
        }

        // Secure Gateway Connection Data
        //
        internal AddressTranslationMap SGMapRoute { get; private set; } 
        internal string GatewayAddress
        {
            get
            {
                return gatewayAddress;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentException("Gateway Address must be non-null");
                }
                else
                {
                    gatewayAddress = value;
                }
            }
        }
        internal bool EnableGatewaySessionReliablility { get; set; }

        internal bool EnableUseTwoTickets { get; set; }

        internal int GatewayPort
        {
            get
            {
                return gatewayPort;
            }
            set
            {
                // Zero passes; only negative ports throw.
                if (value < 0)
                {
                    throw new ArgumentException("Gateway port must be a positive number");
                }
                gatewayPort = value;
            }
        }

        internal STAGroup TicketAuthorities { get; private set; }

        private int gatewayPort;
        /// <summary>
        /// Starts empty rather than null, and the setter rejects null, so the getter never returns
        /// null.
        /// </summary>
        private string gatewayAddress = string.Empty;
    }
}
