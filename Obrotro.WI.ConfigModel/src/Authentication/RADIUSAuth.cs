/*
 * RADIUS two-factor settings. These are a failed-server duration, load balancing, a request
 * timeout, and a list of server addresses capped at MAXIMUM_NUMBER_OF_SERVERS. Whether it is
 * selected is handled by the parent through TwoFactorAuthMethod.Enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Obrotro.WI.ConfigModel.Routing.Server;

namespace Obrotro.WI.ConfigModel.Authentication
{
    public class RADIUSAuth : TwoFactorAuthMethod
    {
        internal const int FAILED_SERVER_DURATION_UNIT = 60;    // 1 min = 60 sec
        /// <summary>
        /// 60 × 60 = 3600 seconds.
        /// </summary>
        internal const int DEFAULT_FAILED_SERVER_DURATION = 60 * FAILED_SERVER_DURATION_UNIT; // one hour, in unit of seconds
        internal const bool DEFAULT_LOAD_BALANCING_ENABLED = false; // by default, load balancing is not enabled
        internal const int DEFAULT_REQUEST_TIMEOUT = 30; // in seconds
        internal const int DEFAULT_PORT_NUMBER = 1812; // Default radius port number
        internal const int MAXIMUM_NUMBER_OF_SERVERS = 512; // Maximum number of RADIUS servers permitted

        private ArrayList servers;

        void InitBlock()
        {
            servers = new ArrayList();
            this.FailedServerDuration = DEFAULT_FAILED_SERVER_DURATION;
            this.LoadBalancingEnabled = DEFAULT_LOAD_BALANCING_ENABLED;
            this.RequestTimeout = DEFAULT_REQUEST_TIMEOUT;
        }
        public RADIUSAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
            InitBlock();
        }

        public int FailedServerDuration { get; set; }
        public bool LoadBalancingEnabled { get; set; }
        public int RequestTimeout { get; set; }

        /// <summary>
        /// Uses port 1812 when none is given.
        /// </summary>
        public ServiceAddress CreateServiceAddress(string host)
        {
            return new ServiceAddress(host, DEFAULT_PORT_NUMBER);
        }

        public ServiceAddress CreateServiceAddress(string host, int port)
        {
            return new ServiceAddress(host, port);
        }
        
        public int MaximumNumberOfRadiusServers { get { return MAXIMUM_NUMBER_OF_SERVERS; } }
        /// <summary>
        /// The getter returns the live list.
        /// </summary>
        public IEnumerable Servers
        {
            get
            {
                return servers;
            }
            set
            {
                // The new list is built on the side and swapped in only after the loop, so an
                // exception partway through leaves the old servers unchanged. A null value throws
                // NullReferenceException, and items that are not ServiceAddress fail the cast.
                ArrayList temp = new ArrayList();
                int servercount = 0;

                foreach (ServiceAddress address in value)
                {
                    servercount++;
                    // Stops once 512 items have been kept. Given 600 addresses, the first 512 are
                    // stored and the rest are dropped.
                    if (servercount >  MAXIMUM_NUMBER_OF_SERVERS)
                    {
                        break;
                    }
                    temp.Add(address);
                }
                servers = temp;
            }
        }
        public void AddServer(ServiceAddress s)
        {
            // Always throws; servers are supplied by assigning the Servers property.
            throw new Exception("This method has be replaced by the the addition of a set routine on the Servers property");
        }
    }
}
