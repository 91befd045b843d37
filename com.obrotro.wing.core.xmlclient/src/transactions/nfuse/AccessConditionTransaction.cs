using com.obrotro.wing.core.mpssource;

using com.obrotro.xml.NFuseProtocol;

namespace com.obrotro.wing.core.xmlclient.transactions.nfuse {
	/// <summary>
	/// This class only exists to factorize code for both the request and the response.
	/// It is only instanciated by its inherited classes.
	/// </summary>
	public abstract class AccessConditionTransaction : NFuseProtocolTransaction {
		
		/// <summary>
		/// buildSessionContext is static and does not read these fields, so callers pass the values
		/// in as arguments.
		/// </summary>
		public string ageSessionId;
		public string[] conditions;
		public string farmName;
		public string farmId;

		public AccessConditionTransaction(IOConfig ioConfig, MPSService mpsService) : base(ioConfig, mpsService) {}

		public virtual void setAgeSessionId(string ageSessionId) {
			this.ageSessionId = ageSessionId;
		} // setAgeSessionId

		public virtual void setConditions(string[] conditions) {
			this.conditions = conditions;
		} // setConditions

		public virtual void setFarmName(string farmName) {
			this.farmName = farmName;
		} // setFarmName

		public virtual void setFarmId(string farmId) {
			this.farmId = farmId;
		} // setFarmId
                
		/// <summary>
		/// Method to build a SessionContext object, from a conditions array, a farm name, a farm id, and a session id.
		/// When no session id or no conditions array is passed in, null is returned.
		/// </summary>
		public static SessionContext buildSessionContext(string[] conditions, string farmName, string farmId, string sessionId) {

			// Only a missing session id or conditions array gives null. A null farm name or farm
			// id is passed through as an entry value.
			if(sessionId == null || conditions == null) {
				return null;
			}

			// 5 is the starting number of entries, specific ones
			SessionContextEntry[] entries=new SessionContextEntry[conditions.Length + 5];
                    
			// Five fixed entries fill indexes 0 to 4, then one entry per condition from index 5.
			// Two conditions give 7 entries, and an empty array gives just the five.
			entries[0]=new SessionContextEntry();
			entries[0].name="Obrotro.SessionProductType";
			entries[0].value="MSAM";

			entries[1]=new SessionContextEntry();
			entries[1].name="Obrotro.SessionProductVersion";
			entries[1].value="1";

			// NSG #339977
			entries[2]=new SessionContextEntry();
			entries[2].name="Obrotro.FarmName";
			entries[2].value=farmName;

			entries[3]=new SessionContextEntry();
			entries[3].name="Obrotro.FarmID";
			entries[3].value=farmId;

			// NSNG #342579
			entries[4]=new SessionContextEntry();
			entries[4].name="Obrotro.SessionID";
			entries[4].value=sessionId;

			// all the remaining
			for(int i=0;i<conditions.Length;i++)
			{
				// Conditions keep their order and any duplicates, each becoming its own
				// Obrotro.Condition entry.
				entries[i+5]=new SessionContextEntry();
				entries[i+5].name="Obrotro.Condition";
				entries[i+5].value=conditions[i];
			}

			SessionContext context = new SessionContext();
			context.SessionContextEntry = entries;

			return context;
		} // buildSessionContext
	} // AccessConditionTransaction
} // namespace com.obrotro.wing.core.xmlclient.transactions.nfuse
