using System;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel.Routing.Server;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
    /// <summary>
    /// This class represents a RADIUS server list item currently configured in the list.
    /// </summary>
    public class RadiusServerListViewItem : ListViewItem
    {
        #region Private Fields

        /// <summary>
        /// Stays null when the host and port constructor is used, until the setter assigns it.
        /// </summary>
        private ServiceAddress m_serviceAddress = null;

        private string m_host;
        private int    m_port;

        #endregion

        #region Public Methods

        /// <summary>
        /// This creates an item for the RADIUS server list on the ListView.
        /// </summary>
        /// <param name="serviceAddress">An instance of a ServiceAddress class.</param>
        public RadiusServerListViewItem(ServiceAddress serviceAddress)
        {
            m_serviceAddress = serviceAddress;
            // Host and port are copied once. Later changes to ServiceAddress, or to Host and Port,
            // do not reach these fields, so PopulateFromData always restores the constructor
            // values.
            m_host = m_serviceAddress.Host;
            m_port = serviceAddress.Port;

            PopulateFromData();
        }

        /// <summary>
        /// This creates as new RADIUS server list item for the ListView.
        /// </summary>
        /// <param name="address">The IP address or hostname of the RADIUS server.</param>
        /// <param name="port">The port of the RADIUS server.</param>
        public RadiusServerListViewItem(string address, int port)
        {
            m_host = address;
            m_port = port;

            PopulateFromData();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the ServiceAddress associated with this ListViewItem.
        /// </summary>
        public ServiceAddress ServiceAddress
        {
            get
            {
                return m_serviceAddress;
            }
            set
            {
                m_serviceAddress = value;
            }
        }

        /// <summary>
        /// The hostname/IP address of the RADIUS server.
        /// </summary>
        public string Host
        {
            get
            {
                // Sub-item 0 is the item's own text, shown in the first column.
                return SubItems[0].Text;
            }
            set
            {
                SubItems[0].Text = value;
            }
        }
        /// <summary>
        /// The port of the RADIUS server.
        /// </summary>
        public int Port
        {
            get
            {
                // Throws FormatException if the port text is not a whole number.
                return Convert.ToInt32(SubItems[1].Text);
            }
            set
            {
                SubItems[1].Text = Convert.ToString(value);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Populate the ListViewItem with local data.
        /// </summary>
        public void PopulateFromData()
        {
            // Rebuilds exactly two sub-items, so that the indices 0 and 1 used by Host and Port
            // exist.
            SubItems.Clear();
            SubItems.Add("");
            SubItems.Add("");

            SubItems[0].Text = m_host;
            SubItems[1].Text = Convert.ToString(m_port);
        }

        #endregion
    }
}
