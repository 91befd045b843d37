/*
 * Copies authentication, farm and farm-group settings from a WIConfiguration into a new
 * IntermediateSessionConfiguration.
 */
namespace com.obrotro.wi.util
{
	using com.obrotro.wi.config;
	using com.obrotro.wing.config;
	
	using java.util;
	
	public class GlobalDataUpdateUtil
	{
		private GlobalDataUpdateUtil()
		{
		}
		
		public static IntermediateSessionConfiguration updateIntermediateSessionConfig(com.obrotro.wi.config.WIConfiguration config)
		{
			com.obrotro.wi.config.IntermediateSessionConfiguration rvConfig = new com.obrotro.wi.config.IntermediateSessionConfiguration();
			rvConfig.setAuthenticationConfiguration(config.getAuthenticationConfiguration());
			
			// Primary and recovery farms are converted the same way, each into a table keyed by
			// farm name.
			java.util.Hashtable farmConfiguration = convertFarmsToHashtable(config.getMPSFarmConfigs());
			rvConfig.setFarmConfiguration(farmConfiguration);
			
			java.util.Hashtable recoveryFarmConfiguration = convertFarmsToHashtable(config.getRecoveryMPSFarmConfigs());
			rvConfig.setRecoveryFarmConfiguration(recoveryFarmConfiguration);
			
			java.util.Hashtable farmGroupsConfiguration = new java.util.Hashtable();
			// The farm groups are put into a new Hashtable, so later changes to this table do not
			// touch the configuration's own map.
			farmGroupsConfiguration.putAll(config.getFarmGroups());
			rvConfig.setFarmGroupsConfiguration(farmGroupsConfiguration);
			
			return rvConfig;
		}
		
		/// <summary>
		/// Maps each farm's name to the set of host names of its connections; only the host is
		/// kept, not the port. Two connections to the same host collapse into one entry, and a
		/// later farm with the same name replaces an earlier one.
		/// </summary>
		private static java.util.Hashtable convertFarmsToHashtable(java.util.Collection farmsCol)
		{
			java.util.Hashtable rv = new java.util.Hashtable();
			
			java.util.Iterator it = farmsCol.iterator();
			while (it.hasNext())
			{
				MPSFarmConfig farm = (MPSFarmConfig) it.next();
				
				java.util.Iterator it2 = farm.getConnections().iterator();
				java.util.HashSet connectionSet = new java.util.HashSet();
				while (it2.hasNext())
				{
					MPSConnectionConfig conn = (MPSConnectionConfig) it2.next();
					System.String addrStr = conn.getAddress().getHost();
					connectionSet.add(addrStr);
				}
				rv.put(farm.getName(), connectionSet);
			}
			return rv;
		}
	}
}
