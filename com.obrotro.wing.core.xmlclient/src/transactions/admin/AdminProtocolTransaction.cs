/*
 * Abstract base for admin protocol transactions, which concrete subclasses extend. Its
 * constructors turn either an MPSConnectionConfig or explicit server and proxy settings into the
 * connection arguments of ParsedTransaction. getProtocolMarshaller supplies the admin protocol
 * marshaller used by every subclass.
 */
using System;
using com.obrotro.wing.config;
using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.types;
using com.obrotro.xml;
using com.obrotro.xml.rt;

namespace com.obrotro.wing.core.xmlclient.transactions.admin
{
    public abstract class AdminProtocolTransaction : ParsedTransaction
    {
        // -----------------------------------------------------------------------
        // Constants
        // -----------------------------------------------------------------------
        public const String ADMIN_PROTOCOL_PATH = "/scripts/ctxadmin/ctxadmin.dll";
        /// <summary>
        /// Takes transport, host, port and admin path from the connection config, and passes that
        /// same host together with the SSL relay port as the proxy pair; the other constructor uses
        /// the fixed ADMIN_PROTOCOL_PATH instead.
        /// </summary>
        public AdminProtocolTransaction(IOConfig ioConfig, MPSConnectionConfig connConfig) : base(
                ioConfig,
                connConfig.getTransport().ToString(),
                connConfig.getAddress().getHost(),
                connConfig.getAddress().getPort(),
                connConfig.getAdminPath(),
                connConfig.getAddress().getHost(),
                connConfig.getSSLRelayPort()) { }

        // -----------------------------------------------------------------------
        // Constructors
        // -----------------------------------------------------------------------
        public AdminProtocolTransaction(IOConfig ioConfig, String transport,
                String obrotroServer, int obrotroServerTcpPort,
                String proxyServer, int proxyServerTcpPort)
                : base(ioConfig, transport, obrotroServer, obrotroServerTcpPort,
                        ADMIN_PROTOCOL_PATH, proxyServer, proxyServerTcpPort) {}

        /// <summary>
        /// Returns a new marshaller on every call, built with the integers 5 and 1.
        /// </summary>
        public override XmlMarshall getProtocolMarshaller()
        {
            return new com.obrotro.xml.AdminProtocol.AdminProtocolMarshaller(
                    new java.lang.Integer(5), new java.lang.Integer(1));
        }
    }
}
