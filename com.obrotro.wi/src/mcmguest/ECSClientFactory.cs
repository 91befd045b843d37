/*
 * Declares a factory that returns an ECSClient for a given URL string.
 */
using System;
namespace com.obrotro.wi.mcmguest
{

	public interface ECSClientFactory
	{
		ECSClient getECSClient(System.String url);
	}
}
