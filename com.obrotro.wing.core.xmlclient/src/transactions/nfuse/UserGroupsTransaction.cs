using System;

using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.core.xmlclient.util;
using com.obrotro.wing.core.xmlclient.tracing;
using com.obrotro.wing.core.mpssource;
using com.obrotro.xml.rt;
using com.obrotro.xml.NFuseProtocol;
using com.obrotro.wing.types;
using com.obrotro.wing.config;

namespace com.obrotro.wing.core.xmlclient.transactions.nfuse
{
	/// <summary>
	/// Transaction to discover all the groups to which the user belongs.
	/// </summary>
	public abstract class UserGroupsTransaction : NFuseProtocolTransaction {
	
		public string desiredInfo = null;
		public string userNameSAM = null;
		public string userNameUPN = null;
		public string userSID = null;
		/// <summary>
		/// Starts empty, and fetchUserIdentityInformation appends to it, so calling that method
		/// twice accumulates SIDs from both calls.
		/// </summary>
		public java.util.List userGroupSIDs;

		public UserGroupsTransaction(com.obrotro.wing.core.xmlclient.IOConfig ioConfig,
			com.obrotro.wing.core.mpssource.MPSService mpsService):base(ioConfig, mpsService)
		{
			this.desiredInfo = null;
			this.userNameSAM = null;
			this.userNameUPN = null;
			this.userSID = null;
			this.userGroupSIDs = new java.util.LinkedList();
		}

		public UserGroupsTransaction(com.obrotro.wing.core.xmlclient.IOConfig ioConfig,
			String transport,
			String obrotroServer,
			int obrotroServerTcpPort,
			String proxyServer,
			int proxyServerTcpPort):base(ioConfig,transport,obrotroServer,obrotroServerTcpPort,proxyServer,proxyServerTcpPort)
		{
			this.desiredInfo = null;
			this.userNameSAM = null;
			this.userNameUPN = null;
			this.userSID = null;
			this.userGroupSIDs = new java.util.LinkedList();		
		}


		/// <summary>
		/// Extracts the user's SAM name, the optional UPN, the user's account SID and the group SIDs
		/// from the specified ID fields, in that order. A WireException is thrown if the fields
		/// are missing or not in that order.
		/// </summary>
		public virtual void fetchUserIdentityInformation(ID[] respIDs) 
		{			
			// At least a SAM name and the user SID are required. A UPN, when present, raises the
			// minimum to three entries, which the check at the SID read enforces.
			if (respIDs == null ||
				respIDs.Length < 2)		// user name of some type; and SID
			{
				throw new WireException("BadCharlotteSyntax");
			}

			String SID_TYPE = AccountInfoType.SID.ToString();
			String SAM_TYPE = AccountInfoType.SAM.ToString();
			String UPN_TYPE = AccountInfoType.UPN.ToString();

			if (String.Equals(SAM_TYPE,respIDs[0].type))
			{
				userNameSAM = respIDs[0].ID;
			}
			else
			{
				throw new WireException("BadCharlotteSyntax");
			}

			// index points to the user SID: 1 without a UPN, or 2 with one. For example, [SAM,
			// UPN, SID, SID] gives the user SID at 2 and one group SID.
			int index = 1;
			
			if (String.Equals(UPN_TYPE,respIDs[1].type))
			{
				userNameUPN = respIDs[1].ID;
				index = 2;
			}

			if (respIDs.Length > index && String.Equals(SID_TYPE,respIDs[index].type))
			{
				userSID = respIDs[index].ID;
			}
			else
			{
				throw new WireException("BadCharlotteSyntax");
			}

			// Every entry after the user SID must be a group SID. A single wrong type rejects the
			// whole response, but groups added before it stay in the list.
			for (int i = index+1; i < respIDs.Length; i++)
			{
				if (!String.Equals(SID_TYPE,respIDs[i].type))
				{
					throw new WireException("BadCharlotteSyntax");
				}
				else
				{
					userGroupSIDs.add(respIDs[i].ID);
				}
			}	
		}

		public virtual String getUserNameSAM()
		{
			return(this.userNameSAM);
		}

		public virtual String getUserNameUPN()
		{
			return(this.userNameUPN);
		}


		public virtual String getUserSID()
		{
			return this.userSID;
		}
		public virtual java.util.List getUserGroupSIDs()
		{
			return this.userGroupSIDs;
		}

		public virtual void setDesiredInfo(String desiredInfo)
		{
			this.desiredInfo = desiredInfo;
		}
	}
}
