/*
 * Represents one IIS application pool, addressed by an ADS path built from APP_POOLS_MONIKER and
 * the pool name, and read through the inherited property getters. getServiceStatus returns the
 * AppPoolState value. getIdentity turns the AppPoolIdentityType code into an IdentityReference.
 * Codes 0–2 map to well-known SIDs, 3 to the account in WAMUserName, and 4 to the pool's own "IIS
 * AppPool" account.
 */
using System;
using com.obrotro.wi.install.logging;
using java.util;

namespace com.obrotro.wi.install.iis
{
    public class IISAppPool : IISService
    {
        private System.String appPoolName;
        private const string PROP_APP_POOL_STATE = "AppPoolState";
        private const string PROP_APP_POOL_ID_TYPE = "AppPoolIdentityType";
        private const string PROP_APP_POOL_USER = "WAMUserName";
        private const int ACCT_SYSTEM = 0;
        private const int ACCT_LOCAL_SERVICE = 1;
        private const int ACCT_NETWORK_SERVICE = 2;
        private const int ACCT_SPECIFIC_USER = 3;
        private const int ACCT_APP_POOL_ID = 4;
		public static IISAppPool getAppPoolObj(string appPoolName)
		{
			return new IISAppPool(appPoolName);
		}

/// <summary>
/// The base receives the ADS path. For example, the name "Pool1" gives APP_POOLS_MONIKER +
/// "/Pool1".
/// </summary>
public IISAppPool(System.String appPoolName) : base(getADSPath(appPoolName))
{
	this.appPoolName = appPoolName;
}


public override int getServiceStatus()
{
	return getIntegerPropertyValue(PROP_APP_POOL_STATE);
}
public virtual System.Security.Principal.IdentityReference getIdentity()
{
	IISAppPool appPoolObj = this;
	System.Security.Principal.IdentityReference siteAppPoolId = null;
	int appPoolType = getIntegerPropertyValue(PROP_APP_POOL_ID_TYPE);
	// Any code outside 0–4 throws IIS_SETUP_FAILED, with the method name and the pool's ADS path
	// as context.
	switch (appPoolType)
	{
	case ACCT_SYSTEM: 
		siteAppPoolId = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.LocalSystemSid, null);
		break;
	
	case ACCT_LOCAL_SERVICE: 
		siteAppPoolId = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.LocalServiceSid, null);
		break;
	
	case ACCT_NETWORK_SERVICE: 
		siteAppPoolId = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.NetworkServiceSid, null);
		break;
	
	case ACCT_SPECIFIC_USER: 
		siteAppPoolId = appPoolObj.getSpecificAccount();
		break;
	
	case ACCT_APP_POOL_ID: 
		siteAppPoolId = getServiceSpecificIdentity();
		break;
	
	default: 
		throw new SiteLibException(SiteLibException.IIS_SETUP_FAILED, "Unrecognized app pool identity type: " + appPoolType, "getIdentity", getADSPath(appPoolName));
	}
	return siteAppPoolId;
}

        /// <summary>
        /// Builds the account name "IIS AppPool\" followed by the pool name, only when Util reports
        /// Windows Server 2008, Vista or later. Otherwise it throws UnsupportedOperationException
        /// rather than SiteLibException, so callers of getIdentity can receive either exception
        /// type.
        /// </summary>
        public virtual System.Security.Principal.IdentityReference getServiceSpecificIdentity()
        {
			if (Util.isW2K8OrVistaOrLater())
            {
				return new System.Security.Principal.NTAccount("IIS AppPool" + "\\" + this.appPoolName);
			}
			else
			{
				throw new java.lang.UnsupportedOperationException("Built-in app pool account not supported on Windows 2003 or earlier");
			}
		}
private System.Security.Principal.IdentityReference getSpecificAccount()
{
	System.String specificUserName = getStringPropertyValue(PROP_APP_POOL_USER);
	// According to MSDN, this shouldn't happen
	if (specificUserName == null)
	{
		throw new SiteLibException(SiteLibException.IIS_SETUP_FAILED, "Could not obtain specific app pool account", "getIdentity", getADSPath(appPoolName));
	}
	// The account name is wrapped as given, without being resolved to a SID.
	return new System.Security.Principal.NTAccount(specificUserName);
}

        private static System.String getADSPath(System.String appPoolName)
        {
            return APP_POOLS_MONIKER + "/" + appPoolName;
        }
    }
}
