/*
 * Builds a client from a private copy of the configuration. It creates one server object per
 * configured server, each with its own secret or else the default secret, plus a time-limited
 * blacklist of failed servers. getBestServer picks among the servers the blacklist lets through:
 * the first one, or a random one when load balancing is on. getNextServerAndMarkDown blacklists a
 * failed server and returns the next usable one after it. Endpoints are not pooled: each checkout
 * opens a new socket and each return closes it.
 */
namespace com.obrotro.radius.impl
{
using System;

using com.ms.vjsharp.util;

using com.obrotro.radius;

using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;

using vmsUtilities = com.ms.vjsharp.util.Utilities;

using vmsRadiusClient = com.obrotro.radius.RadiusClient;

using vmsConfiguration = com.obrotro.radius.RadiusConfiguration;

using vmsServer = com.obrotro.radius.impl.Server;

using vmsRadiusException = com.obrotro.radius.RadiusException;

using vmsRadiusPacket = com.obrotro.radius.RadiusPacket;

using vmsArray = java.util.Arrays;

using vmsRandom = java.util.Random;

using javajlIllegalArgumentException = java.lang.IllegalArgumentException;

using javajlIllegalStateException = java.lang.IllegalStateException;
[com.ms.vjsharp.cor.JavaFlags(32), com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/radius/RadiusClient;")]
	public class ClientImpl : RadiusClient
	{
		public  ClientImpl(com.obrotro.radius.RadiusConfiguration config)
		{
			this.m_config = null;
			this.m_serverBlackList = null;
			this.m_servers = null;
			this.m_rng = null;
			// The cast requires a ConfigurationImpl. The clone shares arrays with the original,
			// but later setter calls on the caller's object do not reach this client.
			m_config = (com.obrotro.radius.impl.ConfigurationImpl) config.MemberwiseClone();
			m_serverBlackList = new com.obrotro.radius.impl.TimeLimitedBlackList(config.getBlackListDuration(), config.getBlackListRecoveryDelay());
			String[] srv = m_config.getServers();
			sbyte[][] secrets = m_config.getSecretsAsBytes();
			m_servers = new com.obrotro.radius.impl.Server[srv.Length];
			for (int i = 0; i < srv.Length; i++)
			{
				sbyte[] sec = m_config.getSecretBytes();
				// Secrets are matched to servers by index. A missing array or a null entry falls
				// back to the default secret.
				if (secrets != null && secrets[i] != null)
					sec = secrets[i];
				m_servers[i] = new com.obrotro.radius.impl.Server(srv[i], sec);
			}
			// m_rng stays null without load balancing, and getBestServer uses that to choose
			// between the first server and a random one.
			if (m_config.getLoadBalancingEnabled())
				m_rng = new java.util.Random();
		}
		public  virtual com.obrotro.radius.RadiusSession createSession()
		{
			return new com.obrotro.radius.impl.SessionImpl(this);
		}
		public  virtual com.obrotro.radius.RadiusPacket createPacket(sbyte code)
		{
			com.obrotro.radius.impl.PacketImpl pkt = new com.obrotro.radius.impl.PacketImpl(code);
			// Only for code 1 are the configured NAS identifier and NAS IP address added, as
			// attributes 32 and 4; absent values are skipped.
			if (code == 1)
			{
				if (m_config.getNasIdentifier() != null)
					pkt.setStringAttribute(32, m_config.getNasIdentifier());
				if (m_config.getNasIpAddress() != null)
					pkt.setAttribute(4, m_config.getNasIpAddress());
			}
			return pkt;
		}
		[com.ms.vjsharp.cor.JavaFlags(0), com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public   virtual ClientEndpoint checkOutEndpoint()
		{
			// Each checkout creates a new endpoint with its own socket and identifiers starting at
			// 0.
			return new com.obrotro.radius.impl.ClientEndpoint(m_config.getRetryDelay(), m_config.getRetryMultiplier(), m_config.getRetryMaximum());
		}
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public  virtual void returnEndpoint(ClientEndpoint endPoint)
		{
			endPoint.close();
		}
		[com.ms.vjsharp.cor.JavaFlags(0), com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public  virtual ClientEndpoint replaceEndpoint(ClientEndpoint endPoint)
		{
			returnEndpoint(endPoint);
			return checkOutEndpoint();
		}
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public   virtual Server getBestServer()
		{
			Object[] srvs = m_serverBlackList.filterAndHandleRecovery(m_servers);
			// A null or empty result from the blacklist filter means no server is usable, which is
			// reported as null.
			if (srvs == null || srvs.Length == 0)
				return null;
			if (m_rng == null)
				return (com.obrotro.radius.impl.Server) srvs[0];
			return (com.obrotro.radius.impl.Server) srvs[m_rng.nextInt(srvs.Length)];
		}
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual Server getNextServerAndMarkDown(Server downServer)
		{
			int idx = 0;
			while (idx < m_servers.Length && !m_servers[idx].Equals(downServer))
				idx++;
			if (idx >= m_servers.Length)
				throw new java.lang.IllegalArgumentException("Down server is unknown");
			m_serverBlackList.add(m_servers[idx]);
			
			Server[] vals = new Server[m_servers.Length];
			// Rotates the list to start just after the down server. With servers A, B, C and B
			// down, vals is C, A, B, so the down server comes last.
			for (int i = 0, j = (idx + 1) % m_servers.Length; i < m_servers.Length; i++, j++, j %= m_servers.Length)
				vals[i] = m_servers[j];
			Object[] postServers = m_serverBlackList.filterAndHandleRecovery(vals);
			if (postServers == null || postServers.Length == 0)
				return null;
			// Returns the first usable server in the rotated order, or null when the filter leaves
			// none.
			return (Server) postServers[0];
		}
		[com.ms.vjsharp.cor.JavaFlags(4227077), com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public   virtual object MemberwiseClone()
		{
			ObjectImpl.clone((object) this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string ToString()
		{
			return ObjectImpl.jloToString((object) this);
		}
		private ConfigurationImpl m_config;
		private TimeLimitedBlackList m_serverBlackList;
		private Server[] m_servers;
		private java.util.Random m_rng;
	
	}

}
