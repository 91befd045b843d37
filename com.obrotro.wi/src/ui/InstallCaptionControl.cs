/*
 * Collects what is needed to show an install message: a message type from the MESSAGE_ constants,
 * a message key with optional argument strings, an override message, and two ordered lists of
 * InstallCaption entries, main and additional. Callers add entries one at a time or as an array,
 * and read them back as new typed arrays or as counts. The message type starts at MESSAGE_NONE,
 * and every text field starts null.
 */
using System;
using System.Collections;
using com.obrotro.wi;
using com.obrotro.wi.types;
namespace com.obrotro.wi.ui
{
	using System;
	using System.Collections;
	using com.obrotro.wi;
	using com.obrotro.wi.types;
	
	public class InstallCaptionControl
	{
		public const int MESSAGE_WARN = 0;
		
		public const int MESSAGE_INFO = 1;
		
		public const int MESSAGE_NONE = 2;
		
		private int messageType;
		
		private System.String overrideMessage;
		
		private System.String messageKey;
		
		private System.String[] messageArguments; // Used to pass through arguments that are being replaced
		
		private System.Collections.ArrayList mainClients;
		
		private System.Collections.ArrayList additionalClients;
		
		public InstallCaptionControl()
		{
			messageType = MESSAGE_NONE;
			overrideMessage = null;
			messageKey = null;
			messageArguments = null;
			mainClients = new System.Collections.ArrayList();
			additionalClients = new System.Collections.ArrayList();
		}
		
		/// <summary>
		/// Appends the entry as given; a null entry is stored too.
		/// </summary>
		public virtual void  addMainClient(com.obrotro.wi.types.InstallCaption clientInfo)
		{
			mainClients.Add(clientInfo);
		}
		
		/// <summary>
		/// A null array is ignored; otherwise its entries are appended in array order after any
		/// entries already held.
		/// </summary>
		public virtual void  addMainClient(com.obrotro.wi.types.InstallCaption[] clientInfo)
		{
			if (clientInfo != null)
			{
				for (int i = 0; i < clientInfo.Length; i++)
				{
					mainClients.Add(clientInfo[i]);
				}
			}
		}
		
		public virtual void  addAdditionalClient(com.obrotro.wi.types.InstallCaption clientInfo)
		{
			additionalClients.Add(clientInfo);
		}
		
		public virtual void  addAdditionalClient(com.obrotro.wi.types.InstallCaption[] clientInfo)
		{
			if (clientInfo != null)
			{
				for (int i = 0; i < clientInfo.Length; i++)
				{
					additionalClients.Add(clientInfo[i]);
				}
			}
		}
		
		public virtual int getMessageType()
		{
			return messageType;
		}
		
		public virtual void  setMessageType(int value)
		{
			messageType = value;
		}
		public virtual System.String getMessageKey()
		{
			return messageKey;
		}
		
		public virtual void  setMessageKey(System.String key)
		{
			messageKey = key;
		}
		/// <summary>
		/// Sets the key and its arguments together; the one-argument overload leaves any previously
		/// set arguments in place.
		/// </summary>
		public virtual void  setMessageKey(System.String key, System.String[] args)
		{
			messageKey = key;
			messageArguments = args;
		}
		public virtual System.String[] getMessageArgs()
		{
			return messageArguments;
		}
		
		public virtual System.String getOverrideMessage()
		{
			return overrideMessage;
		}
		
		public virtual void  setOverrideMessage(System.String value)
		{
			overrideMessage = value;
		}
		
		/// <summary>
		/// Each call copies the list into a new array in insertion order, so changing the returned
		/// array does not affect the stored list.
		/// </summary>
		public virtual com.obrotro.wi.types.InstallCaption[] getMainClients()
		{
			return (com.obrotro.wi.types.InstallCaption[]) mainClients.ToArray(typeof(com.obrotro.wi.types.InstallCaption));
		}
		
		public virtual com.obrotro.wi.types.InstallCaption[] getAdditionalClients()
		{
			return (com.obrotro.wi.types.InstallCaption[]) additionalClients.ToArray(typeof(com.obrotro.wi.types.InstallCaption));
		}
        public virtual int getMainClientsLength()
        {
            return mainClients.Count;
        }
        public virtual int getAdditionalClientsLength()
        {
            return additionalClients.Count;
        }
	}
}
