/*
 * Holds the settings a RADIUS client is built from: servers, default and per-server secrets, NAS
 * identity, retry timing and blacklist timing. Secrets are kept as UTF-8 bytes and decoded back to
 * strings when read through the string getters. The retry setters clamp their inputs to fixed
 * ranges, while blacklist parameters and NAS values are stored as given. Cloning goes through the
 * copy constructor, which copies field references. Equals compares every setting by value.
 */
namespace com.obrotro.radius.impl
{
using ArrayStore = System.Array;

using System;

using SystemIOStream = System.IO.Stream;

using StringImpl = com.ms.vjsharp.lang.StringImpl;

using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;

using vmsRadiusConfiguration = com.obrotro.radius.RadiusConfiguration;

using javaioIOException = java.io.IOException;

using javaioUnsupportedEncodingException = java.io.UnsupportedEncodingException;

using javajlRuntimeException = java.lang.RuntimeException;
[com.ms.vjsharp.cor.JavaFlags(48), com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/radius/RadiusConfiguration;")]
	public sealed class ConfigurationImpl : RadiusConfiguration
	{
		/// <summary>
		/// Defaults are retry delay 2000, multiplier 1.4, 5 retries, blacklist duration 300000 and
		/// recovery delay 10000, with no servers, secrets or NAS values.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public  ConfigurationImpl()
		{
			m_NasIpAddress = null;
			m_NasIdentifier = null;
			m_servers = null;
			m_secrets = null;
			m_loadBalance = false;
			m_defSecret = null;
			m_retryDelay = 2000;
			m_retryMult = 1.4F;
			m_retryMax = 5;
			m_blackListDuration = 300000;
			m_blackListRecoveryDelay = 10000;
		}
		/// <summary>
		/// Copies every setting from toCopy, overwriting the defaults set just above. Arrays are
		/// shared with toCopy rather than duplicated.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public  ConfigurationImpl(ConfigurationImpl toCopy)
		{
			m_NasIpAddress = null;
			m_NasIdentifier = null;
			m_servers = null;
			m_secrets = null;
			m_loadBalance = false;
			m_defSecret = null;
			m_retryDelay = 2000;
			m_retryMult = 1.4F;
			m_retryMax = 5;
			m_blackListDuration = 300000;
			m_blackListRecoveryDelay = 10000;
			m_servers = toCopy.m_servers;
			m_secrets = toCopy.m_secrets;
			m_loadBalance = toCopy.m_loadBalance;
			m_defSecret = toCopy.m_defSecret;
			m_retryDelay = toCopy.m_retryDelay;
			m_retryMult = toCopy.m_retryMult;
			m_retryMax = toCopy.m_retryMax;
			m_blackListDuration = toCopy.m_blackListDuration;
			m_blackListRecoveryDelay = toCopy.m_blackListRecoveryDelay;
			m_NasIdentifier = toCopy.m_NasIdentifier;
			m_NasIpAddress = toCopy.m_NasIpAddress;
		}
		/// <summary>
		/// Returns a new ConfigurationImpl through the copy constructor rather than
		/// object.MemberwiseClone. ClientImpl casts the result to this type.
		/// </summary>
		public  object MemberwiseClone()
		{
			return new ConfigurationImpl(this);
		}
		public  void setServers(String[] servers)
		{
			// Builds a new array so that later writes to the caller's array do not change the
			// stored server list.
			String[] temp = new String[servers.Length];
			for (int i = 0; i < servers.Length; i++)
				temp[i] = StringImpl.createString(servers[i]);
			m_servers = temp;
		}
		public  String[] getServers()
		{
			return m_servers;
		}
		public  String[] getSecrets()
		{
			// Decodes each per-server secret from UTF-8; null entries stay null.
			if (m_secrets == null)
				return null;
			String[] ret = new String[m_secrets.Length];
			for (int i = 0; i < ret.Length; i++)
				ret[i] = secretFromBytes(m_secrets[i]);
			return ret;
		}
		public  void setLoadBalancingEnabled(bool enabled)
		{
			m_loadBalance = enabled;
		}
		public  bool getLoadBalancingEnabled()
		{
			return m_loadBalance;
		}
		public  void setRetryParameters(long delay, float mult, int max)
		{
			setRetryDelay(delay);
			setRetryMultiplier(mult);
			setRetryMaximum(max);
		}
		public  void setRetryDelay(long delay)
		{
			// Clamped to 10..60000, so 5 becomes 10 and 90000 becomes 60000. ClientEndpoint uses
			// this value as its first receive timeout in milliseconds.
			if (delay < 10)
				m_retryDelay = 10;
			else if (delay > 60000)
				m_retryDelay = 60000;
			else
				m_retryDelay = delay;
		}
		public  long getRetryDelay()
		{
			return m_retryDelay;
		}
		public  void setRetryMultiplier(float mult)
		{
			// Clamped to 1..100, so the timeout in ClientEndpoint never shrinks between attempts.
			if (mult < 1)
				m_retryMult = 1;
			else if (mult > 100)
				m_retryMult = 100;
			else
				m_retryMult = mult;
		}
		public  void setNasIpAddress(sbyte[] NasIpAddress)
		{
			// Stored by reference, with no copy and no length check.
			m_NasIpAddress = NasIpAddress;
		}
		public  sbyte[] getNasIpAddress()
		{
			return m_NasIpAddress;
		}
		public  void setNasIdentifier(String NasIdentifier)
		{
			m_NasIdentifier = NasIdentifier;
		}
		public  String getNasIdentifier()
		{
			return m_NasIdentifier;
		}
		public  float getRetryMultiplier()
		{
			return m_retryMult;
		}
		public  void setRetryMaximum(int max)
		{
			// Clamped to 0..100. A value of 0 means a request is sent once with no resend.
			if (max < 0)
				m_retryMax = 0;
			else if (max > 100)
				m_retryMax = 100;
			else
				m_retryMax = max;
		}
		public  int getRetryMaximum()
		{
			return m_retryMax;
		}
		public  void setBlackListParameters(long duration, long recoveryDelay)
		{
			// Both values are stored as given, without range checks.
			m_blackListDuration = duration;
			m_blackListRecoveryDelay = recoveryDelay;
		}
		public  long getBlackListDuration()
		{
			return m_blackListDuration;
		}
		public  long getBlackListRecoveryDelay()
		{
			return m_blackListRecoveryDelay;
		}
		public   void setSecret(String secret)
		{
			// Stored as UTF-8 bytes; a null secret stores null.
			m_defSecret = secretToBytes(secret);
		}
		public  String getSecret()
		{
			return secretFromBytes(m_defSecret);
		}
		public   sbyte[] getSecretBytes()
		{
			return m_defSecret;
		}
		public  sbyte[][] getSecretsAsBytes()
		{
			return m_secrets;
		}
		/// <summary>
		/// Reads both sides through RadiusConfiguration getters, so it can match any
		/// implementation. Secrets are compared as decoded strings, and the multiplier by exact
		/// float equality.
		/// </summary>
		public  override bool Equals(Object o)
		{
			
			if (o == null)
				return false;
			if (!(o is com.obrotro.radius.RadiusConfiguration))
				return false;
			com.obrotro.radius.RadiusConfiguration c = (com.obrotro.radius.RadiusConfiguration) this, c2 = (com.obrotro.radius.RadiusConfiguration) o;
			if (c == c2)
				return true;
			if (c.getBlackListDuration() != c2.getBlackListDuration())
				return false;
			if (c.getBlackListRecoveryDelay() != c2.getBlackListRecoveryDelay())
				return false;
			if (c.getLoadBalancingEnabled() != c2.getLoadBalancingEnabled())
				return false;
			if (c.getRetryDelay() != c2.getRetryDelay())
				return false;
			if (c.getRetryMaximum() != c2.getRetryMaximum())
				return false;
			if (c.getRetryMultiplier() != c2.getRetryMultiplier())
				return false;
			if (!stringEquals(c.getSecret(), c2.getSecret()))
				return false;
			if (!arrayEquals(c.getServers(), c2.getServers()))
				return false;
			if (!arrayEquals(c.getSecrets(), c2.getSecrets()))
				return false;
			if (!stringEquals(c.getNasIdentifier(), c2.getNasIdentifier()))
				return false;
			if (!arrayEquals(c.getNasIpAddress(), c2.getNasIpAddress()))
				return false;
			return true;
		}
		private  bool arrayEquals(sbyte[] b1, sbyte[] b2)
		{
			// The same reference, including both null, is equal. Otherwise the lengths are
			// compared first, then each byte.
			if (b1 == b2)
				return true;
			if (b1 == null || b2 == null)
				return false;
			if (b1.Length != b2.Length)
				return false;
			for (int i = 0; i < b1.Length; i++)
				if (b1[i] != b2[i])
					return false;
			return true;
		}
		private  bool arrayEquals(Object[] o1, Object[] o2)
		{
			if (o1 == o2)
				return true;
			if (o1 == null || o2 == null)
				return false;
			if (o1.Length != o2.Length)
				return false;
			for (int i = 0; i < o1.Length; i++)
			{
				// A null element matches only a null element at the same index.
				if (o1[i] != null)
				{
					if (!o1[i].Equals(o2[i]))
						return false;
				}
				else
				{
					if (o2[i] != null)
						return false;
				}
			}
			return true;
		}
		private  bool stringEquals(String s0, String s1)
		{
			// Two nulls are equal; null and non-null are not.
			return (s0 != null?StringImpl.equals(s0, s1):(s1 != null?false:true));
		}
		public  sbyte[] secretToBytes(String secret)
		{
			try
			{
				// A missing UTF-8 encoding is rethrown as an unchecked RuntimeException.
				return secret != null?StringImpl.getBytes(secret, "UTF8"):null;
			}
			catch (javaioUnsupportedEncodingException)
			{
				throw new java.lang.RuntimeException("UTF8 encoding not available");
			}
		}
		public  String secretFromBytes(sbyte[] secret)
		{
			try
			{
				return secret != null?StringImpl.createString(secret, "UTF8"):null;
			}
			catch (javaioUnsupportedEncodingException)
			{
				throw new java.lang.RuntimeException("UTF8 encoding not available");
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string ToString()
		{
			return ObjectImpl.jloToString((object) this);
		}
		private sbyte[] m_NasIpAddress;
		private String m_NasIdentifier;
		private String[] m_servers;
		/// <summary>
		/// Per-server secrets, indexed like m_servers. ClientImpl treats a null array or a null
		/// entry as a signal to use the default secret.
		/// </summary>
		private sbyte[][] m_secrets;
		private bool m_loadBalance;
		private sbyte[] m_defSecret;
		private long m_retryDelay;
		private float m_retryMult;
		private int m_retryMax;
		private long m_blackListDuration;
		private long m_blackListRecoveryDelay;
	
	}

}
