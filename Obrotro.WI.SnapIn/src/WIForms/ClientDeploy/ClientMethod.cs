/*
 * ClientMethod pairs a display string with an enabled flag. ClientMethodListViewItem shows one
 * ClientMethod as a checkable ListView row and keeps it in Tag. ClientsCollection creates three
 * fixed methods named from localized resources: local, Java and RDP. Enumerating a
 * ClientsCollection yields those same three instances in that order. So changes made while
 * iterating, such as PopulateFromData, persist in the collection.
 */
namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy
{
    using System.Windows.Forms;
	using Obrotro.WI.ConfigModel.Client;

	public class ClientMethod
	{
        /// <summary>
        /// The string is kept unchanged and becomes the item's text through ToString.
        /// </summary>
        internal ClientMethod(string client)
		{
			m_ClientString = client;
		}
        
        /* ------ Properties ------ */

        internal bool Enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

        /* ------ Data Methods ------ */

        internal void PopulateFromData( Obrotro.WI.ConfigModel.Client.Client method ) {
			// Copies only the enabled flag; the display string stays as constructed.
			Enabled	= method.Enabled;
        }

        /* ------ Overrides ------ */

        public override string ToString()
		{
			return m_ClientString;
		}

        /* ------ Data Members ------ */

        private bool m_Enabled = false;
		private string m_ClientString = "";
	}

    /* --------------- ClientMethodListViewItem --------------- */

    public class ClientMethodListViewItem : System.Windows.Forms.ListViewItem
    {
        public ClientMethodListViewItem(ClientMethod method) 
        {
            // Tag is set first because the next two lines read the method back from it.
            Tag = method;	// Remember the ClientMethod
            // The check state is a snapshot taken here; a later change to Enabled is not pushed to
            // the item, and UpdateText refreshes only the text.
            Checked = ((ClientMethod) Tag).Enabled;
            UpdateText();
        }

        /* ------ Data Methods ------ */

        // calls ClientMethod.ToString() to get its value
        internal void UpdateText()
		{
			ClientMethod method = (ClientMethod) Tag;
			Text = method.ToString();
		}
    }

    /* --------------- ClientsCollection --------------- */

	/// <summary>
    /// A collection for enumerating cilent methods
    /// Usage:
    ///		ClientsCollection clients = new ClientsCollection();
    ///		foreach (ClientMethod client in clients)
    ///		{
    ///			... do stuff
    ///		}
    /// </summary>
	public class ClientsCollection : System.Collections.IEnumerable
	{
		public ClientsCollection()
		{
			// All three start disabled, because m_Enabled defaults to false until PopulateFromData
			// is called.
			m_LocalClient = new ClientMethod(Obrotro.WI.SnapIn.Resources.Strings.ClientDeploy_LocalClient);
            m_JavaClient = new ClientMethod(Obrotro.WI.SnapIn.Resources.Strings.ClientDeploy_JavaClient);
			m_RdpClient = new ClientMethod(Obrotro.WI.SnapIn.Resources.Strings.ClientDeploy_RdpClient);
        }

        /* ------ Data Methods ------ */

        internal ClientMethod LocalClient
		{
			get { return m_LocalClient; }
		}
        
        internal ClientMethod JavaClient
		{
			get { return m_JavaClient; }
		}
        
        internal ClientMethod RdpClient
		{
			get { return m_RdpClient; }
		}

        /* ------ System.Collections.IEnumerable ------ */

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// An iterator: each enumeration hands out the same three instances rather than copies.
			yield return LocalClient;
			yield return JavaClient;
			yield return RdpClient;
        }

        /* ------ Data Members ------ */

        ClientMethod m_LocalClient;
        ClientMethod m_JavaClient;
		ClientMethod m_RdpClient;
    }
}
