using System;
using System.Collections;
using System.Collections.Generic;

namespace Obrotro.WI.ConfigModel
{
	/// <summary>
	/// One server farm of a site configuration: its name, its XML servers and the farm-wide
	/// options. Made by Configuration.CreateMPSFarmConfig, and part of the configuration once it
	/// is in the list given to Configuration.MPSFarmConfigs.
	/// </summary>
	public class MPSFarmConfig
	{
		internal const int defaultFailedServerBypassDuration = 3600;
		internal const bool defaultUseLoadBalancing = false;
		internal const bool defaultUseAuthenticationTickets = true;
		internal const int defaultTicketTimeToLive = 200;
		internal const int defaultRadeTicketTimeToLive = 200;

		private Configuration configuration;
		private string name = String.Empty;
		private ArrayList connections = new ArrayList();

		internal MPSFarmConfig(Configuration configuration)
		{
			this.configuration = configuration;
			FailedServerBypassDuration = defaultFailedServerBypassDuration;
			UseLoadBalancing = defaultUseLoadBalancing;
			UseAuthenticationTickets = defaultUseAuthenticationTickets;
			TicketTimeToLive = defaultTicketTimeToLive;
			RadeTicketTimeToLive = defaultRadeTicketTimeToLive;
			UserGroups = new List<string>();
		}

		/// <summary>
		/// The name is the farm's key in its configuration; renaming to the name of another farm
		/// of the same configuration keeps the old name.
		/// </summary>
		public string Name
		{
			get { return name; }
			set
			{
				configuration.RenameMPSFarmConfig(ref name, value);
			}
		}

		/// <summary>
		/// The farm's XML servers, as MPSConnectionConfig objects in order.
		/// </summary>
		public IEnumerable Connections
		{
			get { return connections; }
			set
			{
				ArrayList newConnections = new ArrayList();
				foreach (object connection in value)
				{
					if (!(connection is MPSConnectionConfig))
						throw new ConfigurationException("Connections (Set): Object not an MPSConnectionConfig");
					newConnections.Add(connection);
				}
				connections = newConnections;
			}
		}

		/// <summary>
		/// Makes a connection with default settings for the given server; it belongs to the farm
		/// once it is in the list given to Connections.
		/// </summary>
		public MPSConnectionConfig CreateMPSConnectionConfig(string address)
		{
			return new MPSConnectionConfig(address);
		}

		/// <summary>
		/// Seconds for which a server that failed is bypassed (the file holds minutes).
		/// </summary>
		public int FailedServerBypassDuration
		{
			get;
			set;
		}

		public bool UseLoadBalancing
		{
			get;
			set;
		}

		public bool UseAuthenticationTickets
		{
			get;
			set;
		}

		public int TicketTimeToLive
		{
			get;
			set;
		}

		public int RadeTicketTimeToLive
		{
			get;
			set;
		}

		/// <summary>
		/// The user groups that this farm serves; empty for all users.
		/// </summary>
		public List<string> UserGroups
		{
			get;
			set;
		}
	}
}
