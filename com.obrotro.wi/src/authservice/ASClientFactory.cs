/*
 * Defines how a client for an auth service URL is obtained.
 */
using System;
namespace com.obrotro.wi.authservice
{
	
	public interface ASClientFactory
	{
		/// <exception cref="ASCommunicationException">
		/// </exception>
		ASClient getASClient(System.String url);
	}
}
