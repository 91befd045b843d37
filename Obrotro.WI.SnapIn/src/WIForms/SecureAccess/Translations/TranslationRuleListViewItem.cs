/*
 * Represents one address translation as a five-column list row: an internal host and port mapped
 * to an external host and port, with flags for the client route and the SG route. Each property
 * setter stores its value and then rebuilds the row's text and sub-items, so the displayed columns
 * follow the data.
 */
using System;

using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.Translations
{

	public class TranslationRuleListViewItem : System.Windows.Forms.ListViewItem
	{
		private string 		m_InternalAddress;
		private string 		m_ExternalAddress;
		private int    		m_InternalPort;
		private int   		m_ExternalPort;
		private bool   		m_AppliesToSG;
		private bool   		m_AppliesToClient;
		

		/// <summary>
		/// Neither constructor builds the row's columns; they appear only once a property setter
		/// runs. A new item defaults to port 1494 on both sides, empty addresses and the client
		/// route only.
		/// </summary>
		public TranslationRuleListViewItem()
		{
			m_InternalAddress = "";
			m_ExternalAddress = "";
			m_InternalPort    = 1494;
			m_ExternalPort 	  = 1494;
			m_AppliesToClient = true;
			m_AppliesToSG	  = false;
		}

		/// <summary>
		/// The route flags stay false here; the caller sets AppliesToClient or AppliesToSG, which
		/// also fills in the columns.
		/// </summary>
		public TranslationRuleListViewItem(AddressTranslationRule rule)
		{
			m_InternalAddress  = rule.InternalAddress.Host;
			m_ExternalAddress  = rule.ExternalAddress.Host;
			m_InternalPort  = rule.InternalAddress.Port;
			m_ExternalPort = rule.ExternalAddress.Port;
		}

		public bool AppliesToClient
		{
			get
			{
				return m_AppliesToClient;
			}
			set
			{
				m_AppliesToClient = value;
				CreateSubItems();
			}
		}

		public bool AppliesToSG
		{
			get
			{
				return m_AppliesToSG;
			}
			set
			{
				m_AppliesToSG = value;
				CreateSubItems();
			}
		}

		public int ExternalPort
		{
			get
			{
				return m_ExternalPort;
			}
			set
			{
				m_ExternalPort = value;
				CreateSubItems();
			}
		}

		public int InternalPort
		{
			get
			{
				return m_InternalPort;
			}
			set
			{
				m_InternalPort = value;
				CreateSubItems();
			}
		}

		public string ExternalAddress
		{
			get
			{
				return m_ExternalAddress;
			}
			set
			{
				m_ExternalAddress = value;
				CreateSubItems();
			}
		}

		public string InternalAddress
		{
			get
			{
				return m_InternalAddress;
			}
			set
			{
				m_InternalAddress = value;
				CreateSubItems();
			}
		}

		/// <summary>
		/// Compares hosts and ports only, with case-sensitive string equality; the route flags play
		/// no part.
		/// </summary>
		public bool Matches(AddressTranslationRule rule)
		{
			return  rule.InternalAddress.Host.Equals(m_InternalAddress) &&
					rule.ExternalAddress.Host.Equals(m_ExternalAddress) &&
					rule.InternalAddress.Port == m_InternalPort &&
					rule.ExternalAddress.Port == m_ExternalPort;
		}

		private void CreateSubItems()
		{
			SubItems.Clear();

			string typeString;
			// A row with neither flag set is labelled as an SG route.
			if(AppliesToClient && AppliesToSG)
			{
				typeString = Strings.WIForms_SecureAccess_BothRoutes;
			}
			else if(AppliesToClient)
			{
				typeString =  Strings.WIForms_SecureAccess_ClientRoute;
			}
			else
			{
				typeString =  Strings.WIForms_SecureAccess_SGRoute;
			}
			Text = typeString;
			SubItems.Add(InternalAddress);
			SubItems.Add(InternalPort.ToString());
			SubItems.Add(ExternalAddress);
			SubItems.Add(ExternalPort.ToString());
		}

		public override int GetHashCode()
		{
			string hashcode = m_InternalAddress + ":" + m_InternalPort;
			return hashcode.GetHashCode();
		}
	}
}
