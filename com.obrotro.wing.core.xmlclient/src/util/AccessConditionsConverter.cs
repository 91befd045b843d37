/*
 * Converts an AccessConditions object into a session context for either the NFuse or the
 * MachineControl protocol. Both public methods build the same ordered list of name/value pairs
 * through one private helper and then copy it into that protocol's entry array, so the two outputs
 * hold identical entries in identical order. A null input yields null rather than an empty
 * context.
 */
using com.obrotro.wing.types;
using com.obrotro.xml.NFuseProtocol;

namespace com.obrotro.wing.core.xmlclient.util
{
	public class AccessConditionsConverter
	{
		public const string KEY_SESSION_PROD_TYPE = "Obrotro.SessionProductType";
		public const string KEY_SESSION_PROD_VERSION = "Obrotro.SessionProductVersion";
		public const string KEY_FARM_NAME = "Obrotro.FarmName";
		public const string KEY_FARM_ID = "Obrotro.FarmID";
		public const string KEY_SESSION_ID = "Obrotro.SessionID";
		public const string KEY_CONDITION = "Obrotro.Condition";
		public const string VAL_PROD_TYPE = "MSAM";
		public const string VAL_PROD_VERSION = "1";

		private AccessConditionsConverter()
		{
		}

		public static SessionContext accessConditionsToNFuseSessionContext(AccessConditions ac)
		{
			if( ac == null ) return null;
			SessionContextAdaptor adaptor = accessConditionsToSessionContext(ac);
			return adaptor.getNFuseSessionContext();
		}

		public static com.obrotro.xml.MachineControlProtocol.SessionContext accessConditionsToMachineControlSessionContext(AccessConditions ac)
		{
			if( ac == null ) return null;
			SessionContextAdaptor adaptor = accessConditionsToSessionContext(ac);
			return adaptor.getMachineControlSessionContext();
		}

		/// <summary>
		/// Entry order is fixed: product type, product version, farm name, farm id, session id,
		/// then one entry per condition, all under the same condition key. Two conditions give
		/// seven entries, and null conditions leave just the first five.
		/// </summary>
		private static SessionContextAdaptor accessConditionsToSessionContext(AccessConditions ac)
		{
			SessionContextAdaptor adaptor = new SessionContextAdaptor();
			adaptor.addEntry(KEY_SESSION_PROD_TYPE, VAL_PROD_TYPE);
			adaptor.addEntry(KEY_SESSION_PROD_VERSION, VAL_PROD_VERSION);
			adaptor.addEntry(KEY_FARM_NAME, ac.getFarmName());
			adaptor.addEntry(KEY_FARM_ID, ac.getFarmId());
			adaptor.addEntry(KEY_SESSION_ID, ac.getSessionId());
			string[] conds = ac.getConditions();
			if( conds != null )
			{
				for (int i = 0; i < conds.Length; ++i)
				{
					adaptor.addEntry(KEY_CONDITION, conds[i]);
				}
			}
			return adaptor;
		}

		/// <summary>
		/// Stores each entry as a two-element string array of name then value, so repeated names
		/// are kept; 20 is only the starting capacity.
		/// </summary>
		private class SessionContextAdaptor
		{
			private java.util.ArrayList entries;

			public SessionContextAdaptor()
			{
				this.entries = new java.util.ArrayList(20);
			}

			public virtual void addEntry(string name, string value)
			{
				this.entries.add(new string[] { name, value });
			}

			/// <summary>
			/// Each stored pair becomes one SessionContextEntry, with the name in name and the
			/// value in its SessionContextEntry field. The array length always equals the number of
			/// added entries.
			/// </summary>
			public virtual SessionContext getNFuseSessionContext()
			{
				SessionContext ctx = new SessionContext();
				SessionContextEntry[] nfuseEntries = new SessionContextEntry[this.entries.size()];
				for (int i = 0; i < this.entries.size(); ++i)
				{
					string[] ent = (string[])this.entries.get(i);
					(nfuseEntries[i] = new SessionContextEntry()).name = ent[0];
					nfuseEntries[i].SessionContextEntry = ent[1];
				}
				ctx.SessionContextEntry = nfuseEntries;
				return ctx;
			}

			/// <summary>
			/// Same copy as getNFuseSessionContext, built with the MachineControl protocol types.
			/// </summary>
			public virtual com.obrotro.xml.MachineControlProtocol.SessionContext getMachineControlSessionContext()
			{
				com.obrotro.xml.MachineControlProtocol.SessionContext ctx = new com.obrotro.xml.MachineControlProtocol.SessionContext();
				com.obrotro.xml.MachineControlProtocol.SessionContextEntry[] machineControlEntries = new com.obrotro.xml.MachineControlProtocol.SessionContextEntry[this.entries.size()];
				for (int i = 0; i < this.entries.size(); ++i)
				{
					string[] ent = (string[])this.entries.get(i);
					(machineControlEntries[i] = new com.obrotro.xml.MachineControlProtocol.SessionContextEntry()).name = ent[0];
					machineControlEntries[i].SessionContextEntry = ent[1];
				}
				ctx.SessionContextEntry = machineControlEntries;
				return ctx;
			}
		}
	}
}
