/*
 * Describes one configuration source: a list of service addresses plus a port, a transport type
 * and an SSL relay host and port. Port, transport and relay port start as sentinel values, -1 or
 * null, which the has methods test to tell an unset value from a set one, and ToString writes only
 * the set parts. Transport types are kept upper-cased by both the setter and the four-argument
 * constructor.
 */
using System;
using System.Text;
using System.Collections;

namespace com.obrotro.wi.install.config 
{
    /// <summary>
    /// The Service Source class represents a configuration source location
    /// used by the web interface.
    /// </summary>
    public class ServiceSource
    {
        // Constants defining string values for serivce source params used by
        // ConfigService
        public const string PORT = "Port";
        public const string TRANSPORT = "Transport";
        public const string SSL_RELAY_PORT = "SSLRelayPort";

        public const string TRANSPORT_TYPE_HTTP = "HTTP";
        public const string TRANSPORT_TYPE_HTTPS = "HTTPS";
        public const string TRANSPORT_TYPE_SSL = "SSL";

        public const string DEFAULT_TRANSPORT = "HTTP";
        public const int DEFAULT_PORT = 80;
        public static readonly String DEFAULT_SSL_RELAY_HOST = "127.0.0.1";
        public const int DEFAULT_SSL_RELAY_PORT = 443;

        /// <summary>
        /// These sentinels mark a value as not given, so a caller that sets the port to -1 makes it
        /// read as unset again.
        /// </summary>
        private const int UNSPECIFIED_PORT = -1;
        private const String UNSPECIFIED_TRANSPORT = null;
        private const int UNSPECIFIED_SSL_RELAY_PORT = -1;

        private java.util.List services;
        private int servicePort;
        private String transportType;

        private String sslRelayHost;
        private int sslRelayPort;

        /// <summary>
        /// A fresh source has no services and no port, transport or relay port, but its relay host
        /// is already 127.0.0.1.
        /// </summary>
        public ServiceSource() 
        {
            servicePort = UNSPECIFIED_PORT;
            services = new java.util.ArrayList();
            transportType = UNSPECIFIED_TRANSPORT;

            sslRelayHost = DEFAULT_SSL_RELAY_HOST;
            sslRelayPort = UNSPECIFIED_SSL_RELAY_PORT;
        }

		/// <summary>
		/// Takes the list itself rather than a copy. transportType must not be null, because it is
		/// upper-cased here.
		/// </summary>
		public ServiceSource(java.util.List services, int servicePort, String transportType, int sslRelayPort)
		{
			this.services = services;
			this.servicePort = servicePort;
			this.transportType = transportType.ToUpper();
			this.sslRelayHost = DEFAULT_SSL_RELAY_HOST;
			this.sslRelayPort = sslRelayPort;
		}

        public virtual java.util.List getServices()
        {
			return services;
        }
        
        /// <summary>
        /// Stores the given list reference, so later changes made by the caller show through
        /// getServices.
        /// </summary>
        public virtual void setServices(java.util.List services)
        {
            this.services = services;
        }

        public virtual int getServicePort()
        {
            return servicePort;
        }

        public virtual bool hasServicePort()
        {
            return (servicePort != UNSPECIFIED_PORT);
        }

        public virtual bool hasTransportType()
        {
	        // Tests only for null, as UNSPECIFIED_TRANSPORT is null; any string, even an empty
	        // one, counts as set.
	        return !(transportType == UNSPECIFIED_TRANSPORT);
        }

        public virtual bool hasSslRelayPort()
        {
	        return (sslRelayPort != UNSPECIFIED_SSL_RELAY_PORT);
        }
        
        public virtual void setServicePort(int servicePort)
        {
            this.servicePort = servicePort;
        }

        public virtual String getTransportType()
        {
            return transportType;
        }

        public virtual void setTransportType(String transportType)
        {
            this.transportType = transportType.ToUpper();
        }

        public virtual String getSslRelayHost()
        {
	        return sslRelayHost;
        }

        public virtual void setSslRelayHost(String sslRelayHost)
        {
	        this.sslRelayHost = sslRelayHost;
        }

        public virtual int getSslRelayPort()
        {
	        return sslRelayPort;
        }

        public virtual void setSslRelayPort(int sslRelayPort)
        {
	        this.sslRelayPort = sslRelayPort;
        }

        public override String ToString()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("[");
            if (!getServices().isEmpty()) 
            {
                stb.Append("Services=");
				java.util.Iterator serviceIt = getServices().iterator();
				while (serviceIt.hasNext())
				{
					stb.Append(serviceIt.next().ToString());
                    if (serviceIt.hasNext()) 
                    {
                        stb.Append(",");
                    }
                }
                stb.Append(";");
            }

            if (hasServicePort())
            {
                stb.Append("Port=").Append(getServicePort()).Append(";");
            }

            if (hasTransportType())
            {
                stb.Append("Transport=").Append(getTransportType()).Append(";");
            }

            String sslRelay = getSslRelayHost();
            // The relay port is printed only inside this block, so a set relay port is left out
            // when the relay host has been set to null.
            if ((sslRelay != null))
            {
                stb.Append("SSLRelay=").Append(sslRelay).Append(";");
                if (hasSslRelayPort())
                {
                    stb.Append("SSLRelayPort=").Append(getSslRelayPort()).Append(";");
                }
            }

            stb.Append("]");

            return stb.ToString();
        }
    }
}
