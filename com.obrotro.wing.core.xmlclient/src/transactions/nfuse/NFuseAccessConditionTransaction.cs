using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.core.xmlclient.util;
using com.obrotro.wing.core.xmlclient.tracing;
using com.obrotro.wing.core.mpssource;
using com.obrotro.authentication.tokens;
using com.obrotro.xml.rt;
using com.obrotro.xml.NFuseProtocol;
using com.obrotro.wing.types;
using com.obrotro.wing.config;

namespace com.obrotro.wing.core.xmlclient.transactions.nfuse
{
	/// <summary>
	/// Superclass of NFuse protocol transactions that carry access conditions.
	/// </summary>
	public abstract class NFuseAccessConditionTransaction : NFuseProtocolTransaction , AccessConditionTransaction
	{
		/// <summary>
		/// This is public and may be null; the converter receives it exactly as set, including
		/// null.
		/// </summary>
		public AccessConditions accessConditions;
	
		public NFuseAccessConditionTransaction(com.obrotro.wing.core.xmlclient.IOConfig ioConfig,
			com.obrotro.wing.core.mpssource.MPSService mpsService): base(ioConfig, mpsService){
		}

		/// <summary>
		/// Sets the access conditions of the service to be utilized in the transaction. Access conditions are used to
		/// define the service environment. Please see the AccessConditions class for a description of the currently
		/// defined access conditions.
		/// </summary>
		/// <param name="accessConditions">The access conditions to use.</param>
		public virtual void setAccessConditions(AccessConditions accessConditions) 
		{
			// Call this before the transaction runs. Subclasses read the field while they build
			// the request.
			this.accessConditions = accessConditions;
		}
	}
}
