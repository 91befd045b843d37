namespace com.obrotro.wi.util
{
	using com.obrotro.authentication.tokens;
	using com.obrotro.wing;
	using com.obrotro.wing.types;
	using com.obrotro.wing.webpn;
	
	using java.util;
	
	/// <summary>
	/// Maps a roaming user's group SIDs to the farms those groups are assigned to. Group names from
	/// config are resolved to SIDs through the account converter.
	/// </summary>
	public class RoamingUserManager
	{
		private AccountFormatConverter accountFormatConverter;
		
		//Map of farm name string to set of server/group names assigned to that farm
		private java.util.Map farmToGroupNamesMap;
		
		//Map of farm name string to set of server/group SIDs assigned to that farm
		private java.util.Map farmToGroupSidsMap;
		
		//Map of group name string to group's SID
		private java.util.Map groupNameToSidMap;
		
		//Has the group name to SID map been populated enough to do comparisons
		//against the farm to group SID map. In other words has the WI server
		//connected to GW to resolve names to SIDs during the lifetime of this object.
		private bool haveAllSids;
		
		public RoamingUserManager()
		{
			farmToGroupNamesMap = new java.util.HashMap();
			farmToGroupSidsMap = new java.util.HashMap();
			groupNameToSidMap = new java.util.HashMap();
		}
		
		private java.util.Set fetchUniqueGroupNames()
		{
			java.util.Set retVal = new java.util.HashSet();
			
			java.util.Iterator iter = farmToGroupNamesMap.values().iterator();
			while (iter.hasNext())
			{
				
				java.util.Set nextGroups = (java.util.Set) iter.next();
				retVal.addAll(nextGroups);
			}
			
			return retVal;
		}
		
		private java.util.Set fetchUniqueGroupInfos()
		{
			java.util.Set retVal = new java.util.HashSet();
			
			java.util.Iterator iter = farmToGroupNamesMap.values().iterator();
			while (iter.hasNext())
			{
				
				java.util.Set nextGroups = (java.util.Set) iter.next();
				java.util.Iterator iter2 = nextGroups.iterator();
				while (iter2.hasNext())
				{
					
					System.String nextGroup = (System.String) iter2.next();
					retVal.add(new com.obrotro.wing.types.AccountInformation(nextGroup, com.obrotro.wing.types.AccountInfoType.SAM));
				}
			}
			
			return retVal;
		}
		
		private void  updateFarmToGroupNamesFromConfig(java.util.Map configFarmToGroupNamesMap)
		{
			// Replaces the whole map and takes copies of each set, so changes made to the caller's
			// map later have no effect here.
			farmToGroupNamesMap.clear();
			java.util.Iterator it = configFarmToGroupNamesMap.entrySet().iterator();
			while (it.hasNext())
			{
				java.util.Map.Entry kvpair = (java.util.Map.Entry) it.next();
				System.String key = (System.String) kvpair.getKey();
				java.util.Set groups = new java.util.HashSet();
				groups.addAll((java.util.Set) kvpair.getValue());
				// Copy for safety
				farmToGroupNamesMap.put(key, groups);
			}
		}
		
		/// <throws>  WIException </throws>
		private void  updateGroupNameToSidMap()
		{
			lock (this)
			{
				java.util.Set allGroupNames = fetchUniqueGroupNames();
				java.util.Set groupNames = groupNameToSidMap.keySet();
				// Names resolved earlier are kept and never dropped, so a lookup is needed only
				// when a new name appears.
				if (groupNames.containsAll(allGroupNames))
				{
					// Group SIDs up to date, so return
					return ;
				}
				try
				{
					java.util.Set groups = fetchUniqueGroupInfos();
					// The lookup runs on every name, not only on the new ones. Requires update to
					// have set accountFormatConverter first.
					java.util.Map groupsToSIDsMap = accountFormatConverter.getFullAccountInfo(groups);
					java.util.Iterator iter = groupsToSIDsMap.keySet().iterator();
					while (iter.hasNext())
					{
						
						com.obrotro.wing.types.AccountInformation nextKey = (com.obrotro.wing.types.AccountInformation) iter.next();
						
						com.obrotro.wing.types.FullAccountInfo nextValue = (com.obrotro.wing.types.FullAccountInfo) groupsToSIDsMap.get(nextKey);
						
						// Produced a better stack trace than an NPE for diagnosis
						if (nextValue == null)
						{
							// A group that can't be resolved fails the whole update, and entries
							// already put in the map stay there.
							throw new com.obrotro.wi.WIException("CannotGetGroupSIDs");
						}
						
						groupNameToSidMap.put(nextKey.getName(), nextValue.getSID());
					}
				}
				catch (SourceIOException ioe)
				{
					// An I/O failure talking to the account source is reported with the same
					// message key as an unresolved group.
					throw new com.obrotro.wi.WIException("CannotGetGroupSIDs");
				}
			}
		}
		
		/// <summary>
		/// Farms present in the new config are checked. A farm that was removed from config
		/// causes an update by itself.
		/// </summary>
		private bool isUpdateRequired(java.util.Map configFarmToGroupNamesMap)
		{
			if (configFarmToGroupNamesMap.size() != farmToGroupNamesMap.size())
			{
				return true;
			}
			java.util.Iterator it = configFarmToGroupNamesMap.entrySet().iterator();
			while (it.hasNext())
			{
				java.util.Map.Entry kvpair = (java.util.Map.Entry) it.next();
				System.String key = (System.String) kvpair.getKey();
				java.util.Set groups = (java.util.Set) kvpair.getValue();
				java.util.Set oldGroups = (java.util.Set) farmToGroupNamesMap.get(key);
				if (!groups.Equals(oldGroups))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary> Convert farm to groupNames map to farm to groupSids</summary>
		private void  constructFarmToGroupSidsMap()
		{
			// Cleared before the lookup. If the lookup throws, the map stays empty until a later
			// rebuild succeeds.
			farmToGroupSidsMap.clear();
			updateGroupNameToSidMap();
			
			java.util.Iterator iter = farmToGroupNamesMap.entrySet().iterator();
			while (iter.hasNext())
			{
				
				java.util.Map.Entry kvpair = (java.util.Map.Entry) iter.next();
				
				System.String key = (System.String) kvpair.getKey();
				java.util.Set glist = (java.util.Set) kvpair.getValue();
				java.util.Set sidList = new java.util.HashSet();
				
				java.util.Iterator iter2 = glist.iterator();
				while (iter2.hasNext())
				{
					
					System.String nextGroupName = (System.String) iter2.next();
					System.String groupSid = (System.String) groupNameToSidMap.get(nextGroupName);
					// A name with no SID adds null to the set.
					sidList.add(groupSid);
				}
				farmToGroupSidsMap.put(key, sidList);
			}
		}
		
		/// <summary> Must be called before getHomeFarmBindings</summary>
		/// <throws>  WIException </throws>
		public virtual void  update(AccountFormatConverter accountFormatConverter, java.util.Map configFarmToGroupNamesMap)
		{
			lock (this)
			{
				this.accountFormatConverter = accountFormatConverter;
				// No need to update when both maps are identical
				if (haveAllSids && !isUpdateRequired(configFarmToGroupNamesMap))
				{
					return ;
				}
				updateFarmToGroupNamesFromConfig(configFarmToGroupNamesMap);
				// Set false before the rebuild so a throw leaves the manager marked as unresolved.
				// getHomeFarmBindings then retries.
				haveAllSids = false;
				
				constructFarmToGroupSidsMap();
				haveAllSids = true;
			}
		}
		
		/// <summary> Must be called after "update" to construct the map of farm=>groupSids
		/// when necessary.
		/// </summary>
		public virtual java.util.Set getHomeFarmBindings(SIDBasedToken accessToken)
		{
			lock (this)
			{
				
				System.String[] groupSids = accessToken.getGroupSids();
				java.util.Set retVal = new java.util.HashSet(4);
				
				if (groupSids == null || groupSids.Length == 0)
				{
					// A token with no group SIDs matches no farm and gets an empty set.
					return retVal;
				}
				
				if (!haveAllSids)
				{
					try
					{
						constructFarmToGroupSidsMap();
						haveAllSids = true;
					}
					catch (com.obrotro.wi.WIException we)
					{
						// If SIDs can't be resolved, the result is no home farms, not an error.
						return retVal;
					}
				}
				
				
				java.util.Iterator iter = farmToGroupNamesMap.keySet().iterator();
				while (iter.hasNext())
				{
					
					System.String nextFarm = (System.String) iter.next();
					
					java.util.Set list = (java.util.Set) farmToGroupSidsMap.get(nextFarm);
					
					// Disabled farm may not be in the map
					if (list != null)
					{
						for (int i = 0; i < groupSids.Length; i++)
						{
							if (list.contains(groupSids[i]))
							{
								retVal.add(new com.obrotro.wing.webpn.FarmBinding(nextFarm, accessToken));
								// One binding per farm, however many of the user's groups match
								// it.
								break;
							}
						}
					}
				}
				return retVal;
			}
		}
	}
}
