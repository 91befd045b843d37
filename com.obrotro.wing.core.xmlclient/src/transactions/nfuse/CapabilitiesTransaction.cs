/*
 * Asks the service behind an MPSService for its capability identifiers and keeps them as a list.
 * TransactImpl sends one RequestCapabilities with the access token given at construction and reads
 * only the first reply, and getCapabilities returns the list it built.
 */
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
	/// Transaction to query an XenApp for the list of capabilities it offers.
	/// </summary>

	public class CapabilitiesTransaction : NFuseProtocolTransaction
	{
		/// <summary>
		/// Stays null until a ResponseCapabilities with a non-null CapabilityId array has been
		/// processed, so callers of getCapabilities must allow for null.
		/// </summary>
		private java.util.List capabilityList = null;
		private com.obrotro.authentication.tokens.AccessToken accessToken = null;

		public CapabilitiesTransaction(com.obrotro.wing.core.xmlclient.IOConfig ioConfig,
			com.obrotro.wing.core.mpssource.MPSService mpsService,
			com.obrotro.authentication.tokens.AccessToken accessToken) :base(ioConfig, mpsService)
		{
			this.accessToken = accessToken;
		}
		public override void TransactImpl() 
		{
			RequestCapabilities request = new RequestCapabilities();
			XmlMessage[] responses = sendAndReceiveXmlMessage(request, accessToken);	
			XmlMessage response = responses[0];

			if (response is ResponseCapabilities) 
			{
				ResponseCapabilities capabilityResponse = (ResponseCapabilities)response;
				if (capabilityResponse.CapabilityId!=null)
				{
					int capLength = capabilityResponse.CapabilityId.Length;
					// The list is sized to the array, but null entries are skipped, so three
					// entries with one null give a list of two identifiers.
					capabilityList = new java.util.ArrayList(capLength);

					for (int j = 0; j < capLength; j++)
					{
						CapabilityId c = capabilityResponse.CapabilityId[j];
						if (c != null){
							capabilityList.add(c.CapabilityId);
						}
					}						
				}
			} 
			else if (response is ResponseError)
			{
				handleResponseError(response);
			} 
			else
			{
				// Any reply that is neither a capabilities reply nor an error reply is rejected
				// with WireException.
				throw new WireException("BadCharlotteSyntax");
			}
		}

		public virtual java.util.List getCapabilities() 
		{
			return capabilityList;
		}
	}
}
