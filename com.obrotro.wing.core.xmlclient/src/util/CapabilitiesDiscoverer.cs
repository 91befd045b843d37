/*
 * Fetches the capability list of an MPS service once and caches it on the service object. The
 * first call runs a CapabilitiesTransaction, parses each returned string and keeps only the values
 * MPSServiceCapabilityType recognises; later calls return the cached list.
 */
using com.obrotro.wing.core.xmlclient.transactions.nfuse;
using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.core.mpssource;
using com.obrotro.wi.util;
using com.obrotro.authentication.tokens;

namespace com.obrotro.wing.core.xmlclient.util
{
	public class CapabilitiesDiscoverer
	{
		private CapabilitiesDiscoverer()
		{
		}

		public static java.util.List discoverCapabilities(MPSService mpsService, IOConfig ioConfig, AccessToken accessToken)
		{
			java.util.List capsList = null;
			if (mpsService.capabilitiesDiscovered())
			{
				capsList = mpsService.getCapabilities();
			}
			else
			{
				capsList = new java.util.ArrayList();
				try
				{
					CapabilitiesTransaction trans = new CapabilitiesTransaction(ioConfig, mpsService, accessToken);
					trans.Transact();
					java.util.List capps = trans.getCapabilities();
					if (capps != null)
					{
						java.util.Iterator it = capps.iterator();
						while (it.hasNext())
						{
							MPSServiceCapabilityType ct = MPSServiceCapabilityType.parse((string)it.next());
							if (ct != null)
							{
								capsList.add(ct);
							}
						}
					}
				}
				catch (WireException we)
				{
					if (Trace.enabled("Network"))
					{
						Trace.trace(java.lang.Class.FromType(typeof(CapabilitiesDiscoverer)), "getCapabilities - WireException: " + we.getMessage(), we);
					}
					// A 405 or bad-request wire error is treated as no capabilities, so the list,
					// empty when Transact threw, is still cached. Any other wire error is rethrown
					// before setCapabilities runs, which leaves the service undiscovered so the
					// next call tries again.
					if (!we.isEqual("HttpErrorPacket405") && !we.isEqual("CharlotteErrorBadRequest"))
					{
						throw;
					}
				}
				mpsService.setCapabilities(capsList);
			}
			return capsList;
		}

		public static java.util.List discoverCapabilities(MPSService mpsService, IOConfig ioConfig)
		{
			return discoverCapabilities(mpsService, ioConfig, null);
		}
	}
}
