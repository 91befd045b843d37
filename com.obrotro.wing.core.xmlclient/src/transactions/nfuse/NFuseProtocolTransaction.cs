/*
 * Base for NFuse protocol transactions. It turns an MPSService's connection settings into the
 * transport, host, port and path arguments of ParsedTransaction, supplies the protocol marshaller,
 * and provides helpers that subclasses call from TransactImpl. checkIntegratedAuthCapability and
 * queryServiceRequiresSids both run capability discovery against mpsService before checking its
 * capabilities. The one-argument send is blocked so that every exchange carries an AccessToken.
 * Error replies become XmlServiceErrorInfo, enriched with MPS error details and remedy hints,
 * before ErrorResponsePacket handles them.
 */
using System;
using System.Collections;

using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.core.xmlclient.util;
using com.obrotro.wing.core.xmlclient.tracing;
using com.obrotro.wing.core.mpssource;
using com.obrotro.authentication.tokens;
using com.obrotro.xml.rt;
using com.obrotro.xml.NFuseProtocol;
using com.obrotro.wing.types;
using com.obrotro.wing.config;

namespace com.obrotro.wing.core.xmlclient.transactions.nfuse
{
	/// <summary>
	/// Superclass of all NFuse protocol transactions.
	/// </summary>
	public abstract class NFuseProtocolTransaction : ParsedTransaction
	{
        /// <summary>
        /// Set only by the MPSService constructor. The address-based constructor leaves it null, so
        /// getMPSService returns null for such instances.
        /// </summary>
        public com.obrotro.wing.core.mpssource.MPSService mpsService = null;

		private const String MPS_ERROR	  = "MPSError";
		private const String REMEDY_HINT	  = "RemedyHint";

        /// <summary>
        /// The address-based constructor passes this path to the base, while the MPSService
        /// constructor uses the configured PN paths instead.
        /// </summary>
        public new const String NFUSE_PROTOCOL_PATH = "/scripts/wpnbr.dll";		

		/// <summary>
		/// Every base argument is read from mpsService's connection config, with the host passed
		/// twice. A null mpsService throws NullReferenceException while these arguments are
		/// evaluated.
		/// </summary>
		public NFuseProtocolTransaction(com.obrotro.wing.core.xmlclient.IOConfig ioConfig,
            com.obrotro.wing.core.mpssource.MPSService mpsService): base(ioConfig,
            mpsService.getConnectionConfig().getTransport().ToString(),
            mpsService.getConnectionConfig().getAddress().getHost(),
            mpsService.getConnectionConfig().getAddress().getPort(),
            mpsService.getConnectionConfig().getPNPath(),
            mpsService.getConnectionConfig().getIntegratedPNPath(),
            mpsService.getConnectionConfig().getIntegratedAuthentication(),
            mpsService.getConnectionConfig().getAddress().getHost(),
            mpsService.getConnectionConfig().getSSLRelayPort()) 
		{
            this.mpsService = mpsService;
		}

		public NFuseProtocolTransaction(com.obrotro.wing.core.xmlclient.IOConfig ioConfig, String transport,
            String obrotroServer, int obrotroServerTcpPort, String proxyServer, int proxyServerTcpPort) :
            base(ioConfig, transport, obrotroServer, obrotroServerTcpPort, NFUSE_PROTOCOL_PATH, proxyServer,
            proxyServerTcpPort)
        {
        }

		/// <summary>
		/// The actual marshaller to use with this protocol.
		/// </summary>
		public override XmlMarshall getProtocolMarshaller() 
		{
			// A new marshaller is built on each call, with the fixed arguments 5 and 1.
			return new NFuseProtocolMarshaller(
					new java.lang.Integer(5),
					new java.lang.Integer(1));
		}


		public virtual MPSService getMPSService()
		{
			return this.mpsService;
		}

		public virtual void checkIntegratedAuthCapability(AccessToken accessToken)
		{
			MPSConnectionConfig mpsConnectionConfig = mpsService.getConnectionConfig();
			// If integrated authentication is not configured, no discovery runs and the check
			// passes.
			if (mpsConnectionConfig.getIntegratedAuthentication())
			{
                CapabilitiesDiscoverer.discoverCapabilities(mpsService, ioConfig, accessToken);
				if (!mpsService.hasCapability(MPSServiceCapabilityType.INTEGRATED_AUTHENTICATION))
				{
					throw new WireException("CapabilityNotSupported", MPSServiceCapabilityType.INTEGRATED_AUTHENTICATION.ToString());
				}
			}
		}


		public virtual bool queryServiceRequiresSids(AccessToken accessToken)
		{
			bool requiresSIDs = false;

			// Determine if the access token requires SID enumeration before it will include group SIDs in the token
			if (accessToken is com.obrotro.authentication.tokens.SupportsSidEnumeration)
			{
				// Discovery only runs for tokens that support SID enumeration. The result is true
				// when the service lacks SID_ENUMERATION, so a service that advertises it yields
				// false. Other tokens return false without contacting the service.
				CapabilitiesDiscoverer.discoverCapabilities(mpsService, ioConfig, accessToken);
				requiresSIDs = (!mpsService.hasCapability(MPSServiceCapabilityType.SID_ENUMERATION));
			}
			return requiresSIDs;
		}

		/// <summary>
		/// All NFuse protocol transactions must use sendAndReceiveXmlMessage(XmlMessage, AccessToken) instead of this
		/// base class implementation in order to support integrated authentication to the XML service.
		/// </summary>
		public override XmlMessage[] sendAndReceiveXmlMessage(XmlMessage request)
		{
			const string errorMessage = "NFuse Protocol transactions must use sendAndReceiveXmlMessage(XmlMessage, AccessToken) in order to support integrated authentication to the XML service.";
			// Always throws, so subclasses must call the overload that takes an AccessToken.
			throw new java.lang.UnsupportedOperationException(errorMessage);
		}

		/// <summary>
		/// Takes a response, extracts known information from it and populates properties to generate
		/// a <code>XmlServiceException</code> to notify the caller of an error.
		/// This overloaded function will generate additional properties added in to the final error
		/// property list.
		/// </summary>
		public virtual void handleResponseError(XmlMessage response, java.util.Map properties) 
		{
			XmlServiceErrorInfo errorInfo = createErrorInfoFromResponse(response);
			// The extra properties are attached to the error info before
			// ErrorResponsePacket.handleError receives it.
			errorInfo.setProperties(properties);
			ErrorResponsePacket.handleError(errorInfo);
		}

		public override XmlServiceErrorInfo createErrorInfoFromResponse(XmlMessage response)
		{
			XmlServiceErrorInfo errorInfo = base.createErrorInfoFromResponse(response);

			// MPS error details are copied only when the MPSError field holds an MPSError object.
			// Otherwise the base error info is left as it is.
			Object mpsErrorObj = response.getObjectField(MPS_ERROR);
			if (mpsErrorObj is MPSError) 
			{
				MPSError mpsError = (MPSError) mpsErrorObj;
				errorInfo.setInternalErrorType(mpsError.type);
				errorInfo.setInternalErrorValue(mpsError.MPSError);			
			}

			Object remedyHintObj = response.getObjectField(REMEDY_HINT);

			if (remedyHintObj is String[])
			{
				String[] remedyHintArray = (String[]) remedyHintObj;

				ArrayList errorResolutions = new ArrayList(5);

				for (int i = 0; i < remedyHintArray.Length; i++)
				{
					String mps_resolution = remedyHintArray[i];

					// The comparison is ordinal and exact. Only "restart-desktop" maps to a
					// resolution, other hints are dropped, and repeats add duplicates, so
					// ["restart-desktop", "x", "restart-desktop"] gives two RESTART_DESKTOP
					// entries.
					if (String.Equals(mps_resolution, "restart-desktop"))
					{
						errorResolutions.Add(ErrorResolution.RESTART_DESKTOP);
					}
				}
				// Suggested resolutions are set only when at least one hint matched, and are left
				// untouched otherwise.
				if (errorResolutions.Count > 0)
				{
					errorInfo.setSuggestedResolutions((ErrorResolution[]) errorResolutions.ToArray(typeof(ErrorResolution)));
				}
			}

			return errorInfo;
		}
	}
}
