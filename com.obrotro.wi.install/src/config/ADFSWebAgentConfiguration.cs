/*
 * Holds the settings of an ADFS web agent as four strings: service URL, return URL, cookie path
 * and cookie domain. Each has a plain getter and setter that store whatever is given, null
 * included, with no checks.
 */
using System;

namespace com.obrotro.wi.install.config
{

	/// <summary>  <p>This is an abstract representation of the contents in the Active
	/// Directory Federation Services(ADFS) web agent configuration file
	/// </p>
	/// </summary>
	public class ADFSWebAgentConfiguration
	{
		private String serviceUrl;
		private String returnUrl;
		private String cookiePath;
		private String cookieDomain;

		/// <summary>
		/// A new object starts with this one-space value as its cookie domain, while the other
		/// three fields start as null until they are set.
		/// </summary>
		private const String DEFAULT_COOKIE_DOMAIN = " ";

		public ADFSWebAgentConfiguration()
		{
			serviceUrl = null;
			returnUrl = null;
			cookiePath = null;
			cookieDomain = DEFAULT_COOKIE_DOMAIN;
		}


		public virtual String getServiceUrl()
		{
			return serviceUrl;
		}


		public virtual void setServiceUrl(String url)
		{
			serviceUrl = url;
		}

		public virtual String getReturnUrl()
		{
			return returnUrl;
		}


		public virtual void setReturnUrl(String url)
		{
			returnUrl = url;
		}


		public virtual String getCookiePath()
		{
			return cookiePath;
		}


		public virtual void setCookiePath(String path)
		{
			cookiePath = path;
		}


		public virtual String getCookieDomain()
		{
			return cookieDomain;
		}


		public virtual void setCookieDomain(String domain)
		{
			cookieDomain = domain;
		}
	}
}
