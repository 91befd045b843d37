using System.Net;
using Obrotro.WI.ConfigModel.Routing.Client;

namespace Obrotro.WI.SnapIn.WIForms.ClientProxy
{
    /// <summary>
    /// List view Item for Client Proxy Configuration
    /// </summary>
    public class ClientProxyListViewItem : System.Windows.Forms.ListViewItem
    {
        /// <summary>
        /// Holds the values behind one row of the client proxy list; every setter below rebuilds
        /// the row's columns so the display never lags the data.
        /// </summary>
        private ProxyMethod m_Method;
        private IPAddress m_Address;
        private IPAddress m_Mask;
        private string m_ProxyAddress;
        private int m_ProxyPort;
        /// <summary>
        /// A default item shows a fixed localized label instead of its subnet, and its mask column
        /// stays empty.
        /// </summary>
        private bool m_IsDefault; //mandotory rule, per spec.

        /// <summary>
        /// Construct the default mapping.
        /// </summary>
        /// <param name="isDefault">True</param>
        public ClientProxyListViewItem(bool isDefault)
        {
            // No subnet, mask or proxy is set here, and sub items are not built until a property
            // setter or another path calls CreateSubItems.
            m_IsDefault = isDefault;

            // the default rule is to detect the proxy automatically.
            m_Method = new ProxyMethod(ProxyType.AUTO);
        }

        /// <summary>
        /// Constructs a client proxy rule from a proxy setting, where that proxy setting
        /// is the result of a given ClientProxy matching rule.
        /// </summary>
        /// <param name="spec">The result of a client proxy rule match</param>
        /// <param name="isDefault">wether this rule is a default or a sitespecific rule</param>
        public ClientProxyListViewItem(ProxySpecification spec, bool isDefault)
        {
            m_IsDefault = isDefault;

            // SetProxySpecification builds the sub items itself, so this constructor needs no
            // separate call.
            SetProxySpecification(spec);
        }
        
        /// <summary>
        /// Constructs a client proxy list view item from a client proxy
        /// rule.
        /// </summary>
        /// <param name="rule">The rule to convert to a list view item</param>
        /// <param name="isDefault">Wether or not this rule is to default.</param>
        public ClientProxyListViewItem(ClientProxyRule rule, bool isDefault)
        {
            m_IsDefault = isDefault;
            // Subnet and mask are stored before SetProxySpecification because it rebuilds the
            // columns from these fields.
            m_Address = rule.Condition.Subnet;
            m_Mask = rule.Condition.Mask;
            SetProxySpecification(rule.Result);
            // This rebuild repeats the one SetProxySpecification has just done; it is harmless
            // because CreateSubItems clears first.
            CreateSubItems();
        }

        /// <summary>
        /// Copies a proxy specification to a ClientProxyListViewItem
        /// </summary>
        /// <param name="proxy">The proxy specification to copy from</param>
        private void SetProxySpecification(ProxySpecification proxy)
        {
            m_Method = new ProxyMethod(proxy.Type);
            // Only SOCKS and HTTPS carry an endpoint; for other types proxy.Address is not read,
            // so it may be null, and any earlier address and port stay in the fields.
            if (m_Method.IsExplicit)
            {
                m_ProxyAddress = proxy.Address.Host;
                m_ProxyPort = proxy.Address.Port;
            }

            CreateSubItems();
        }

        /// <summary>
        /// Gets or sets boolean indicating if we are the default (canonical)
        /// mapping.
        /// </summary>
        public bool IsDefault
        {
            get { return m_IsDefault; }
            set { m_IsDefault = value; }
        }

        /// <summary>
        /// Gets or sets the network mask for this client proxy rule.
        /// </summary>
        public IPAddress Mask
        {
            get
            {
                return m_Mask;
            }


            set
            {
                m_Mask = value;
                CreateSubItems();
            }
        }

        /// <summary>
        /// Gets or sets the subnet for this client proxy rule.
        /// </summary>
        public IPAddress Address
        {
            get
            {
                return m_Address;
            }


            set
            {
                m_Address = value;
                CreateSubItems();
            }
        }
     
        /// <summary>
        /// Gets or sets the port to use for the proxy server, if this
        /// rule uses a specific proxy server.
        /// </summary>
        public int ProxyPort
        {
            get
            {
                return m_ProxyPort;
            }


            set
            {
                m_ProxyPort = value;
                CreateSubItems();
            }
        }
      
        /// <summary>
        /// Gets or sets the address of the proxy server for
        /// this proxy setting, if it is a specific proxy server.
        /// </summary>
        public string ProxyAddress
        {
            get
            {
                return m_ProxyAddress;
            }


            set
            {
                m_ProxyAddress = value;
                CreateSubItems();
            }
        }
        
        /// <summary>
        /// Gets or sets the proxy method used to handle
        /// client traffic which matches this client proxy
        /// rule.
        /// </summary>
        public ProxyMethod Method
        {
            get
            {
                return m_Method;
            }
            
            
            set
            {
                m_Method = value;
                CreateSubItems();
            }
        }

        /// <summary>
        /// Creates sub items, wich are the graphical representation of the
        /// properties of the proxy rule. This function updates the 
        /// graphical information based on the current properties.
        /// </summary>
        private void CreateSubItems()
        {
            // Clearing first keeps the column count fixed at name, mask, method, address, port
            // however often this runs.
            SubItems.Clear();
            string mask;
            string elementName;

            if (m_IsDefault)
            {
                mask = "";
                // The default rule is named by a resource string, so its subnet and mask are
                // ignored even if they are set.
                elementName = Resources.Strings.WIForms_SecureAccess_DefaultClientRule;
            }
            else
            {
                mask = (m_Mask != null) ? m_Mask.ToString() : "";
                elementName = (m_Address != null) ? m_Address.ToString() : "";
            }

            Text = elementName;
            
            SubItems.Add(mask  ?? "");
            // String concatenation turns a null method into an empty column instead of throwing.
            SubItems.Add("" + m_Method);

            // A stale address or port left from an earlier explicit method is hidden here once the
            // method stops being explicit.
            if (m_Method != null && m_Method.IsExplicit)
            {
                SubItems.Add(m_ProxyAddress ?? "");
                SubItems.Add("" + m_ProxyPort);
            }
            else
            {
                //Make two extra columns in non-explicit cases for consistency.
                SubItems.Add("");
                // Five columns in every row keep the list view's column layout aligned for all
                // methods.
                SubItems.Add("");
            }
        }
    }
}
