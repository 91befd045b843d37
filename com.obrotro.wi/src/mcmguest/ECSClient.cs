/*
 * Declares the operations of an ECS client: validating a guest by conference ID, guest ID and
 * friendly name, and reporting user name, password, domain, application name, horizontal and
 * vertical resolution, and colour depth.
 */
using System;
using ColorDepth = com.obrotro.wing.types.ColorDepth;
namespace com.obrotro.wi.mcmguest
{
	
	public interface ECSClient
	{
		void  validateGuest(System.String conferenceID, System.String guestID, System.String friendlyName);
		System.String getUserName();
		System.String getPassword();
		System.String getDomain();
		System.String getApplicationName();
		int getHRes();
		int getVRes();
		ColorDepth getColorDepth();
    }
    
}
