using System;
using com.obrotro.wing;
using com.obrotro.wi.config;
using com.obrotro.wing.util;

namespace com.obrotro.wi.mcmguest {
	
	/// <summary>Authenticates a guest based upon a guest ID and conference ID</summary>
	public class GuestValidator
	{
		/// <summary>Constructor </summary>
		/// <param name="config">The gateway configuration information
		/// </param>
		/// <param name="factory">The ECSClient factory to use when communicating with ECS 
		/// </param>
		/// <param name="envAdaptor">The environment adapter to use 
		/// </param>
		public GuestValidator(com.obrotro.wi.config.Configuration config, com.obrotro.wi.mcmguest.ECSClientFactory factory, com.obrotro.wing.StaticEnvironmentAdaptor envAdaptor)
		{
			mpsFarms = null;
			// The casts to object make these reference comparisons, so no overloaded == operator
			// takes part in the null test.
			if ((System.Object) config == null || factory == null || (System.Object) envAdaptor == null)
				throw new java.lang.IllegalArgumentException("GuestValidator cannot have null arguments");
			mpsFarms = config.getMPSFarmConfigs();
			clientFactory = factory;
			this.envAdaptor = envAdaptor;
			bundleFactory = envAdaptor.getResourceBundleFactory(RESBUNDLE);
		} // ctor
		
		/// <summary> Queries each ECS in turn until one approves the guest</summary>
		/// <param name="conferenceID">The conference ID 
		/// </param>
		/// <param name="guestID">The guest ID  
		/// </param>
		/// <param name="friendlyName">A friendly name (useful in logging) 
		/// </param>
		/// <returns> A ConferenceInfo object
		/// </returns>
		/// <throws>  GuestRejectedException The ECS has not validated the details </throws>
		public virtual ConferenceInfo validateGuest(System.String conferenceID, System.String guestID, System.String friendlyName)
		{
			// Farms are tried in configured order, and the first farm that accepts the guest wins.
			java.util.Iterator mpsFarmsIter = mpsFarms.iterator();
			com.obrotro.wing.config.MPSFarmConfig farmConfig = null;
			ConferenceInfo result = null;
			bool valid = false;
			/* Iterate through the set of ECS, until one approves the guest or
			* we have run out of ECSs
			*/
            while (mpsFarmsIter.hasNext() && !valid)
			{
                farmConfig = (com.obrotro.wing.config.MPSFarmConfig) mpsFarmsIter.next();
				System.String URL = farmConfig.getECSURL();
				// A farm with no ECS URL is skipped without a log entry.
				if (URL != null)
				{
					com.obrotro.wi.mcmguest.ECSClient ecsClient = clientFactory.getECSClient(URL);
					try
					{
						ecsClient.validateGuest(conferenceID, guestID, friendlyName);
						// This is set as soon as the ECS accepts the guest, so the loop stops
						// after this farm.
						valid = true;
						result = new ConferenceInfo();
						result.setAccessToken(createAccessToken(ecsClient.getUserName(), ecsClient.getPassword(), ecsClient.getDomain()));
						result.setInternalName(createInternalAppName(farmConfig, ecsClient.getApplicationName()));
						result.setDisplayName(ecsClient.getApplicationName());
						result.setHRes(ecsClient.getHRes());
						result.setVRes(ecsClient.getVRes());
						result.setColorDepth(ecsClient.getColorDepth());
					}
					catch (com.obrotro.wi.mcmguest.ECSCommunicationException e)
					{
						// A communication failure is logged, and the next farm is tried.
						com.obrotro.wing.util.LocalizableString ls = new com.obrotro.wing.util.LocalizableString(bundleFactory , e.getMessageKey(), e.getMessageArguments());
						envAdaptor.getDiagnosticLogger().log(com.obrotro.wing.MessageType.ERROR, ls);
					}
					catch (com.obrotro.wi.mcmguest.ECSDetailsInvalidException)
					{
					}
				}
			} // while
			
			// An empty farm list, or a list where no farm accepts the guest, ends here with
			// GuestRejectedException.
			if (valid)
			{
				return result;
			}
			else
				throw new com.obrotro.wi.mcmguest.GuestRejectedException("Guest details were not accepted");
		} // validateGuest
		
		/// <summary>
		/// The credentials constructor takes the domain before the password, which is not the order
		/// of this method's parameters.
		/// </summary>
		private com.obrotro.authentication.tokens.AccessToken createAccessToken(System.String username, System.String password, System.String domain)
		{
			return new com.obrotro.authentication.tokens.UserDomainPasswordCredentials(username, domain, password);
		}

		/// <summary>
		/// Builds APP_PREFIX + farm name + "." + application name. For example, farm "Farm1" and
		/// application "Notepad" give "Obrotro.MPS.App.Farm1.Notepad".
		/// </summary>
		private System.String createInternalAppName(com.obrotro.wing.config.MPSFarmConfig farm, System.String appName)
		{
			return (new java.lang.StringBuffer(APP_PREFIX)).append(farm.getName()).append(".").append(appName).ToString();
		} // createInternalAppName
		
		private ECSClientFactory clientFactory;
		private ResourceBundleFactory bundleFactory;
		private StaticEnvironmentAdaptor envAdaptor;
		private java.util.List mpsFarms;
		private const System.String APP_PREFIX = "Obrotro.MPS.App.";
		private const System.String RESBUNDLE = "mcmguest_strings";
	}// class GuestValidator
} // namespace com.obrotro.wi.mcmguest
