/*
 * Holds server settings that apply across farms. Each starts from its internal default constant
 * and can be set freely afterwards. No setter checks ranges, so a zero or negative NetworkTimeout,
 * for example, is stored as given.
 */
namespace Obrotro.WI.ConfigModel
{
	public class GlobalConfiguration
	{
	    internal const int defaultNetworkTimeout = 60;
        internal const SSLConnectionMode defaultRequestClientSSLMode = SSLConnectionMode.DETECT_ANYCIPHERS;
        internal const int defaultServerCommunicationAttempts = 2;
        internal const bool defaultTrustClientSuppliedAddresses = false;
        internal const bool defaultSocketPooling = true;
        internal const MPSAddressingType defaultMPSAddressResolutionType = MPSAddressingType.DNS_PORT;
        internal const MultiFarmAuthMode defaultMultiFarmAuthenticationMode = MultiFarmAuthMode.ALL;

		/// <summary>
		/// Most of these assignments go through virtual properties. In a subclass that overrides
		/// them, the overrides therefore run here, before the subclass constructor body.
		/// </summary>
		public GlobalConfiguration()
		{
			NetworkTimeout = defaultNetworkTimeout;
			ServerCommunicationAttempts = 	defaultServerCommunicationAttempts;
			SocketPooling = defaultSocketPooling;
			RequestClientSSLMode = defaultRequestClientSSLMode;
			TrustClientSuppliedAddresses = defaultTrustClientSuppliedAddresses;
			MPSAddressResolutionType = defaultMPSAddressResolutionType;
			MultiFarmAuthenticationMode = defaultMultiFarmAuthenticationMode;
		}
        
		public int NetworkTimeout
		{
			get;
			set;
		}

		public virtual int ServerCommunicationAttempts
		{
			get;
			set;
		}

		public virtual bool SocketPooling
		{
			get;
			set;
		}

		public virtual SSLConnectionMode RequestClientSSLMode
		{
			get;
			set;
		}

		public virtual bool TrustClientSuppliedAddresses
		{
			get;
			set;
		}

		public virtual MPSAddressingType MPSAddressResolutionType
		{
			get;
			set;
		}

		public MultiFarmAuthMode MultiFarmAuthenticationMode
		{
			get;
			set;
		}
	}
}
