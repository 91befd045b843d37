using System;
using Obrotro.WI.SnapIn.Util;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Routing.Client;
using Obrotro.WI.ConfigModel.Routing.Server;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
	/// <summary>
	/// This class encapsulates a wrapper around a farm item configuration object and 
	/// a list of items that we want to configure for that farm
	/// </summary>
	public class FarmListViewItem : ListViewItem
	{
		#region Private members
		private StringCollection				m_XMLServers = new StringCollection();
		private MPSFarmConfig					m_FarmConfig;
		/// <summary>
		/// Kept for the dialogs that receive this item; the item itself only stores it.
		/// </summary>
		public Configuration					m_Config;
		private string							m_Name;
		private int								m_BypassDuration;
		private bool							m_LoadBalance;
		private int								m_XMLPort;
		private XMLServiceTransport				m_XMLTransport;
		private int								m_SSLRelayPort;  
		private bool							m_UseTickets;
		private int								m_IcaTicketTTL;
		private int								m_RadeTicketTTL;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="farmConfig">Farm information in configuration format</param>
		/// <param name="config">Complete configuration object</param>
		public FarmListViewItem(MPSFarmConfig farmConfig, Configuration config)
		{
			m_FarmConfig = farmConfig;
			m_Config = config;

			m_Name = farmConfig.Name;
			m_BypassDuration = farmConfig.FailedServerBypassDuration;
			m_LoadBalance = farmConfig.UseLoadBalancing;
			m_UseTickets = farmConfig.UseAuthenticationTickets;
			m_IcaTicketTTL = farmConfig.TicketTimeToLive;
			m_RadeTicketTTL = farmConfig.RadeTicketTimeToLive;
			
			MPSConnectionConfig mcc = null;
			// All connections share one port, transport and relay port, so those are taken from
			// the first connection only.
			foreach (MPSConnectionConfig mccLocal in farmConfig.Connections)
			{
				if (mcc == null)
				{
					mcc = mccLocal;
				}
				m_XMLServers.Add(mccLocal.Address);
			}

			if (mcc != null)
			{
				m_XMLPort = mcc.Port;
				m_XMLTransport = mcc.Transport;
				m_SSLRelayPort = mcc.SSLRelayPort;
			}
			else
			{
				// A farm with no connections gets HTTP on port 80 with relay port 443, matching
				// the chooser's designer defaults.
				m_XMLPort = 80;
				m_XMLTransport = XMLServiceTransport.HTTP;
				m_SSLRelayPort = 443;
			}

			this.UpdateSubItems();
		}
		#endregion
		
		#region Public properties
		/// <summary>
		/// This property is the MPSFarmConfig object which describes this farm.
		/// </summary>
		public MPSFarmConfig FarmConfig
		{
			get
			{
				return m_FarmConfig;
			}
		}

		/// <summary>
		/// This property is the farm name as displayed in the farm list.
		/// </summary>
		public string Name
		{
			set
			{
				m_Name = value;
				this.UpdateSubItems();
			}
			get
			{
				return m_Name;
			}
		}

		/// <summary>
		/// This property is the time in minutes a farm with failed servers will be bypassed for.
		/// </summary>
		public int BypassDuration
		{
			set
			{
				m_BypassDuration = value;
			}
			get
			{
				return m_BypassDuration;
			}
		}

		/// <summary>
		/// This property indicates if the Web Interface should do load balancing on this farm.  true = do load balancing 
		/// and false = do not do load balancing.
		/// </summary>
		public bool LoadBalance
		{
			set
			{
				m_LoadBalance = value;
			}
			get
			{
				return m_LoadBalance;
			}
		}

		/// <summary>
		/// This property is the transport the should be used when communicating with servers
		/// in this farm.
		/// </summary>
		public XMLServiceTransport XMLTransport
		{
			get
			{
				return m_XMLTransport;
			}
			set
			{
				m_XMLTransport = value;
				this.UpdateSubItems();
			}
		}

		/// <summary>
		/// This property is the port that the SSL Relay should use to contact the XML servers in this
		/// farm.
		/// </summary>
		public int SSLRelayPort
		{
			set
			{
				m_SSLRelayPort = value;
				this.UpdateSubItems();
			}
			get
			{
				return m_SSLRelayPort;
			}
		}

		/// <summary>
		/// This property is the port that the Web Interface should use to contact the XML servers in this
		/// farm.
		/// </summary>
		public int XMLPort
		{
			set
			{
				m_XMLPort = value;
				this.UpdateSubItems();
			}
			get
			{
				return m_XMLPort;
			}
		}

		/// <summary>
		/// This property indicates if the Web Interface should use authentication tickets with servers in this
		/// farm.  true = use tickets, false = do not use tickets.
		/// </summary>
		public bool UseTickets
		{
			set
			{
				m_UseTickets = value;
			}
			get
			{
				return m_UseTickets;
			}
		}

		/// <summary>
		/// This property is the amount of time ICA authentication tickets should be created for
		/// </summary>
		public int IcaTicketTTL
		{
			set
			{
				m_IcaTicketTTL = value;
			}
			get
			{
				return m_IcaTicketTTL;
			}
		}

		/// <summary>
		/// This property is the amount of time RADE authentication tickets should be created for
		/// </summary>
		public int RadeTicketTTL
		{
			set
			{
				m_RadeTicketTTL = value;
			}
			get
			{
				return m_RadeTicketTTL;
			}
		}

		/// <summary>
		/// This property is a list of XML servers contained within this farm.  These can be either IP address or DNS names.
		/// </summary>
		public StringCollection XMLServers
		{
			set
			{
				m_XMLServers = value;
				this.UpdateSubItems();
			}
			get
			{
				return m_XMLServers;
			}
		}
		#endregion

		#region Protected methods
		/// <summary>
		/// This method updates the sub items in the list view item
		/// </summary>
		protected virtual void UpdateSubItems()
		{
			int visibleColumns = 5;
			// The sub-items are rebuilt only when the count differs, e.g. 1 on a new item, which
			// becomes 5 after four blanks are added.
			if (this.SubItems.Count != visibleColumns)
			{
				this.SubItems.Clear();
				for (int i = 1; i < visibleColumns; i++)		// Sub item of index 0 is item itself
				{
					SubItems.Add("");
				}
			}

			int count = 0;
			this.SubItems[count++].Text = this.Name;
			this.SubItems[count++].Text = this.XMLPort.ToString();
			this.SubItems[count++].Text = "" + XMLTransportType.FromXMLServiceTransport(this.XMLTransport);

			string sslPortText = "";
			// The relay port is shown only for the transport that uses it; other transports leave
			// the column blank.
			if (this.XMLTransport == XMLServiceTransport.SSL_RELAY)
			{
				sslPortText = this.SSLRelayPort.ToString();
			}
			this.SubItems[count++].Text = sslPortText;

			this.SubItems[count++].Text = UIStringsHelper.CreateCommaSeparatedString(this.XMLServers);
		}
		#endregion
	
		#region Internal methods
		/// <summary>
		/// This method updates the FarmConfig object based on the current values
		/// in this class
		/// </summary>
		internal void UpdateConfiguration()
		{
			m_FarmConfig.Name = this.Name;
			m_FarmConfig.FailedServerBypassDuration = this.m_BypassDuration;
			m_FarmConfig.UseLoadBalancing = this.m_LoadBalance;
			m_FarmConfig.UseAuthenticationTickets = this.m_UseTickets;
			m_FarmConfig.TicketTimeToLive = this.m_IcaTicketTTL;
			m_FarmConfig.RadeTicketTimeToLive = this.m_RadeTicketTTL;
			
			// Connections are recreated from the server names, so each server gets the farm-wide
			// port, relay port and transport, and any other per-connection settings are not
			// carried over.
			ArrayList mpsConnectionCollection = new ArrayList(m_XMLServers.Count);
			MPSConnectionConfig connection;
			foreach (string xmlServer in m_XMLServers)
			{
				connection = m_FarmConfig.CreateMPSConnectionConfig(xmlServer);

				connection.Port = m_XMLPort;
				connection.SSLRelayPort = SSLRelayPort;
				connection.Transport = m_XMLTransport;

				mpsConnectionCollection.Add(connection);
			}

			m_FarmConfig.Connections = mpsConnectionCollection;
		}
		#endregion
	}
}
