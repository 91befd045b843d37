/*
 * Wraps an existing MPS launch behavior and rewrites the address details of its result according
 * to a connection routing policy. launch evaluates the policy against the client device address
 * and picks a route handler by the route's type; any other route, or a non-remote access method,
 * passes straight through to the wrapped launch. Each handler calls the wrapped launch and then
 * edits the returned AppLaunchInfo in place. Depending on the route, it sets an alternate-address
 * flag in the parameter map, translates server and CGP addresses through a map, or sends the
 * session through a gateway and replaces the server address with a ticket from the STA client.
 */
using System;
namespace com.obrotro.wing.core.connectionroutingprovider
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/core/mpssource/MPSLaunch;")]
	public class CRPLaunch : com.obrotro.wing.core.mpssource.MPSLaunch
	{
		private const string LOCALHOST = "localhost";

		private const int DEFAULT_ICA_PORT = 1494;

		private const int DEFAULT_CGP_PORT = 2598;

		/// <summary>
		/// The wrapped launch behavior that does the actual launch on every route; the handlers
		/// below only adjust what it returns.
		/// </summary>
		private com.obrotro.wing.core.mpssource.MPSLaunch mpslaunch;

		private com.obrotro.wing.config.ConnectionRoutingPolicy policy;

		private com.obrotro.wing.config.GlobalConfiguration globalConf;

		/// <summary>
		/// Used only by the gateway route to request a ticket; it can be replaced later through
		/// setSTAClient.
		/// </summary>
		private com.obrotro.wing.core.xmlclient.STAClient staclient;

		public CRPLaunch(com.obrotro.wing.core.mpssource.MPSLaunch m, com.obrotro.wing.config.ConnectionRoutingPolicy p, com.obrotro.wing.config.GlobalConfiguration g, com.obrotro.wing.core.xmlclient.STAClient s) : base()
		{
			// All four collaborators are checked here, so the route handlers use them without
			// further null checks.
			if (m == null || p == null || g == null || s == null)
			{
				throw new java.lang.IllegalArgumentException("CRPLaunch: constructor cannot have null argument");
			}
			this.mpslaunch = m;
			this.policy = p;
			this.globalConf = g;
			this.staclient = s;
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/SourceIOException;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUseException;")]
		public virtual com.obrotro.wing.CommonAppLaunchInfo launch(java.util.HashMap @params, Context env, com.obrotro.wing.AppLaunchParams appLaunchParams)
		{
			if (env == null)
			{
				throw new java.lang.IllegalArgumentException("CRPLaunch: attempting to launch with null user context");
			}
			com.obrotro.wing.CommonAppLaunchInfo launchInfo;
			// Only remote access is routed; every other access method skips policy evaluation
			// entirely.
			if (appLaunchParams.getLaunchClientType().getAppAccessMethod() == com.obrotro.wing.types.AppAccessMethod.REMOTE)
			{
				// The client address is read with the global trust setting passed in; when it
				// comes back null, the policy is still evaluated, with a null string.
				com.obrotro.wing.types.Address clientAddr = env.getClientDeviceInfo().getAddress(this.globalConf.getTrustClientSuppliedAddresses());
				com.obrotro.wing.config.ConnectionRoute route = this.policy.evaluate((clientAddr == null) ? null : clientAddr.ToString());
				if (route is com.obrotro.wing.config.SimpleConnectionRoute)
				{
					launchInfo = this.launchSimpleRoute((com.obrotro.wing.config.SimpleConnectionRoute)route, @params, env, appLaunchParams);
				}
				else if (route is com.obrotro.wing.config.AddressTranslationMap)
				{
					launchInfo = this.launchTranslatedRoute((com.obrotro.wing.config.AddressTranslationMap)route, @params, env, appLaunchParams);
				}
				else if (route is com.obrotro.wing.config.SGConnectionRoute)
				{
					launchInfo = this.launchSGRoute((com.obrotro.wing.config.SGConnectionRoute)route, @params, env, appLaunchParams);
				}
				else
				{
					// Any other route type, including a null result from evaluate, falls back to
					// the unmodified wrapped launch.
					launchInfo = this.mpslaunch.launch(@params, env, appLaunchParams);
				}
			}
			else
			{
				launchInfo = this.mpslaunch.launch(@params, env, appLaunchParams);
			}
			return launchInfo;
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/SourceIOException;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUseException;")]
		private com.obrotro.wing.AppLaunchInfo launchSimpleRoute(com.obrotro.wing.config.SimpleConnectionRoute route, java.util.HashMap @params, Context env, com.obrotro.wing.AppLaunchParams appLaunchParams)
		{
			if (@params == null)
			{
				throw new java.lang.IllegalArgumentException("CRPLaunch: Null launch parameters are not allowed.");
			}
			// The flag is always written, true or false, so a value left in the map by an earlier
			// call is overwritten; the caller's map is changed in place.
			if (route.getUseAlternateAddress())
			{
				@params.put("UseAlternate", new java.lang.Boolean(true));
			}
			else
			{
				@params.put("UseAlternate", new java.lang.Boolean(false));
			}
			// The wrapped result is cast to AppLaunchInfo, so a launch that returns some other
			// CommonAppLaunchInfo fails here with a cast exception.
			com.obrotro.wing.AppLaunchInfo launchInfo = (com.obrotro.wing.AppLaunchInfo)this.mpslaunch.launch(@params, env, appLaunchParams);
			return launchInfo;
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/SourceIOException;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUseException;")]
		private com.obrotro.wing.AppLaunchInfo launchTranslatedRoute(com.obrotro.wing.config.AddressTranslationMap atmap, java.util.HashMap @params, Context env, com.obrotro.wing.AppLaunchParams appLaunchParams)
		{
			if (atmap == null)
			{
				throw new java.lang.IllegalArgumentException("CRPLaunch: cannot have null translation map");
			}
			com.obrotro.wing.AppLaunchInfo launchInfo = (com.obrotro.wing.AppLaunchInfo)this.mpslaunch.launch(@params, env, appLaunchParams);
			// The untranslated server address is kept because its host is reused below as the CGP
			// host when the CGP host is unspecified.
			com.obrotro.wing.types.ServiceAddress serverAddress = (com.obrotro.wing.types.ServiceAddress)launchInfo.getServerAddress();
			// The ICA default port is passed to the map with the server address; the CGP lookup
			// below passes the CGP default port instead.
			com.obrotro.wing.types.ServiceAddress translatedServerAddress = atmap.evaluate(serverAddress, com.obrotro.wing.core.connectionroutingprovider.CRPLaunch.DEFAULT_ICA_PORT);
			launchInfo.setServerAddress(translatedServerAddress);
			if (launchInfo.getCGPEnabled() && launchInfo.getCGPAddress() != null)
			{
				com.obrotro.wing.types.ServiceAddress cgpServerAddress = launchInfo.getCGPAddress();
				// An unspecified CGP host is replaced by the original, pre-translation ICA host,
				// so both addresses go through the map from the same server.
				if (com.obrotro.wing.util.Strings.equals(cgpServerAddress.getHost(), com.obrotro.wing.types.ServiceAddress.HOST_UNSPECIFIED))
				{
					cgpServerAddress = new com.obrotro.wing.types.ServiceAddress(serverAddress.getHost(), cgpServerAddress.getPort());
				}
				cgpServerAddress = atmap.evaluate(cgpServerAddress, com.obrotro.wing.core.connectionroutingprovider.CRPLaunch.DEFAULT_CGP_PORT);
				// Hosts are compared with case-sensitive string equality; when both translate to
				// the same host, the CGP address is rebuilt from its port alone, e.g. ICA and CGP
				// both mapping to host X leave the CGP address with just its translated port.
				if (cgpServerAddress.getHost().Equals(translatedServerAddress.getHost()))
				{
					cgpServerAddress = new com.obrotro.wing.types.ServiceAddress(cgpServerAddress.getPort());
				}
				launchInfo.setCGPAddress(cgpServerAddress);
			}
			return launchInfo;
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/SourceIOException;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUseException;")]
		private com.obrotro.wing.AppLaunchInfo launchSGRoute(com.obrotro.wing.config.SGConnectionRoute route, java.util.HashMap @params, Context env, com.obrotro.wing.AppLaunchParams appLaunchParams)
		{
			if (route == null)
			{
				throw new java.lang.IllegalArgumentException("CRPLaunch cannot have null SG route");
			}
			// The gateway route carries an inner route, which decides how the server and CGP
			// addresses are computed before the gateway settings are applied on top.
			com.obrotro.wing.config.ConnectionRoute internalRoute = route.getInternalRoute();
			com.obrotro.wing.AppLaunchInfo launchInfo;
			com.obrotro.wing.types.ServiceAddress serverAddress;
			// These stay null unless CGP is enabled with an address, and are then passed to the
			// ticket request as null.
			com.obrotro.wing.types.ServiceAddress serverCGPAddress = null;
			com.obrotro.wing.types.ServiceAddress actualIcaAddress = null;
			if (internalRoute is com.obrotro.wing.config.SimpleConnectionRoute)
			{
				launchInfo = this.launchSimpleRoute((com.obrotro.wing.config.SimpleConnectionRoute)internalRoute, @params, env, appLaunchParams);
				serverAddress = (com.obrotro.wing.types.ServiceAddress)launchInfo.getServerAddress();
				// With CGP enabled, the ticket's CGP endpoint is the server host at the CGP port,
				// the ICA endpoint becomes localhost at the ICA port, and the CGP address is
				// cleared from the launch info.
				if (launchInfo.getCGPEnabled() && launchInfo.getCGPAddress() != null)
				{
					serverCGPAddress = new com.obrotro.wing.types.ServiceAddress(serverAddress.getHost(), launchInfo.getCGPAddress().getPort());
					actualIcaAddress = new com.obrotro.wing.types.ServiceAddress(com.obrotro.wing.core.connectionroutingprovider.CRPLaunch.LOCALHOST, serverAddress.getPort());
					launchInfo.setCGPAddress(null);
				}
			}
			else if (internalRoute is com.obrotro.wing.config.AddressTranslationMap)
			{
				com.obrotro.wing.config.AddressTranslationMap atMap = (com.obrotro.wing.config.AddressTranslationMap)internalRoute;
				// Translation is done inline rather than through launchTranslatedRoute: the
				// translated CGP address goes only to the ticket request, and no same-host
				// collapse is applied.
				launchInfo = (com.obrotro.wing.AppLaunchInfo)this.mpslaunch.launch(@params, env, appLaunchParams);
				com.obrotro.wing.types.ServiceAddress icaAddress = (com.obrotro.wing.types.ServiceAddress)launchInfo.getServerAddress();
				serverAddress = atMap.evaluate(icaAddress, com.obrotro.wing.core.connectionroutingprovider.CRPLaunch.DEFAULT_ICA_PORT);
				launchInfo.setServerAddress(serverAddress);
				if (launchInfo.getCGPEnabled() && launchInfo.getCGPAddress() != null)
				{
					com.obrotro.wing.types.ServiceAddress cgpAddress = launchInfo.getCGPAddress();
					if (com.obrotro.wing.util.Strings.equals(cgpAddress.getHost(), com.obrotro.wing.types.ServiceAddress.HOST_UNSPECIFIED))
					{
						cgpAddress = new com.obrotro.wing.types.ServiceAddress(icaAddress.getHost(), cgpAddress.getPort());
					}
					serverCGPAddress = atMap.evaluate(cgpAddress, com.obrotro.wing.core.connectionroutingprovider.CRPLaunch.DEFAULT_CGP_PORT);
					// The localhost ICA address keeps the untranslated ICA port.
					actualIcaAddress = new com.obrotro.wing.types.ServiceAddress(com.obrotro.wing.core.connectionroutingprovider.CRPLaunch.LOCALHOST, icaAddress.getPort());
					launchInfo.setCGPAddress(null);
				}
			}
			else
			{
				// Any other inner route, including none, uses the wrapped launch with no
				// UseAlternate flag and no translation.
				launchInfo = (com.obrotro.wing.AppLaunchInfo)this.mpslaunch.launch(@params, env, appLaunchParams);
				serverAddress = (com.obrotro.wing.types.ServiceAddress)launchInfo.getServerAddress();
				if (launchInfo.getCGPEnabled() && launchInfo.getCGPAddress() != null)
				{
					serverCGPAddress = new com.obrotro.wing.types.ServiceAddress(serverAddress.getHost(), launchInfo.getCGPAddress().getPort());
					actualIcaAddress = new com.obrotro.wing.types.ServiceAddress(com.obrotro.wing.core.connectionroutingprovider.CRPLaunch.LOCALHOST, serverAddress.getPort());
					launchInfo.setCGPAddress(null);
				}
			}
			com.obrotro.wing.types.ServiceAddress remnantSSLAddress = null;
			// An SSL address that was already set is kept for the ticket before the SSL settings
			// are overwritten with the gateway's; if SSL was off, null is passed instead.
			if (launchInfo.getSSLEnabled())
			{
				remnantSSLAddress = launchInfo.getSSLAddress();
			}
			launchInfo.setSSLEnabled(true);
			launchInfo.setSSLAddress(new com.obrotro.wing.types.ServiceAddress(route.getGatewayAddress(), route.getGatewayPort()));
			launchInfo.setSSLConnectionMode(this.globalConf.getRequestClientSSLMode());
			// Turning off session reliability disables CGP in the launch info, but the CGP
			// addresses computed above are still passed to getTicket together with the false flag.
			if (!route.getUseSessionReliability())
			{
				launchInfo.setCGPEnabled(false);
				launchInfo.setCGPAddress(null);
			}
			// The ticket request gets the route's ticket authorities, the computed addresses, the
			// access token and internal name from the launch, and the route's reliability and
			// two-ticket flags.
			com.obrotro.wing.types.ServiceAddressTicket serviceAddressTicket = this.staclient.getTicket(route.getTicketAuthorities(), serverAddress, serverCGPAddress, actualIcaAddress, remnantSSLAddress, launchInfo.getAccessToken(), launchInfo.getInternalName(), route.getUseSessionReliability(), route.getUseTwoTickets());
			// The returned ticket replaces the server address computed above.
			launchInfo.setServerAddress(serviceAddressTicket);
			return launchInfo;
		}

		/// <summary>
		/// Replaces the client that later gateway launches use for tickets; the constructor's null
		/// check does not apply here.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual void setSTAClient(com.obrotro.wing.core.xmlclient.STAClient stac)
		{
			this.staclient = stac;
		}
	}
}
