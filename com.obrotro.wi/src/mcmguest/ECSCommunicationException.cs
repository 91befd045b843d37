using System;
using com.obrotro.wi.util;

namespace com.obrotro.wi.mcmguest
{
	
	/// <summary>Communication with the ECS web-service has failed. </summary>
	public class ECSCommunicationException : ServiceCommunicationException
	{
		/// <summary>Constructor </summary>
		/// <param name="messageKey">The resource bundle message key 
		/// </param>
		public ECSCommunicationException(System.String messageKey) : base(messageKey)
		{
		}
		/// <summary>Constructor </summary>
		/// <param name="messageKey">The resource bundle message key
		/// </param>
		/// <param name="args">message arguments 
		/// </param>
		public ECSCommunicationException(System.String messageKey, System.Object[] args) : base(messageKey, args)
		{
		}
	} // class ECSCommunicationException
} // namespace com.obrotro.wi.mcmguest
