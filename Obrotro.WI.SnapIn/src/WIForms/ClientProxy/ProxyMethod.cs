using Obrotro.WI.ConfigModel.Routing.Client;

namespace Obrotro.WI.SnapIn.WIForms.ClientProxy
{
    /// <summary>
    /// The proxy method is a wrapper around a return type of 
    /// a proxy configuration script, combined with the
    /// localized descriptions of the type.
    /// </summary>
    public class ProxyMethod
    {
        /// <summary>
        /// Pairs a ProxyType with its localized name and description; instances are what the method
        /// dropdown lists.
        /// </summary>
        private ProxyType m_Type;

        /// <summary>
        /// Creates a proxy method of a given type.
        /// </summary>
        /// <param name="type">the proxy type to create</param>
        public ProxyMethod(ProxyType type)
        {
            m_Type = type;
        }
        
        /// <summary>
        /// gets or sets the proxy type for this
        /// method.
        /// </summary>
        public ProxyType Type
        {
            get
            {
                return m_Type;
            }
            
            
            set
            {
                m_Type = value;
            }
        }
        
        /// <summary>
        /// Gets a boolean indicating whether or not the
        /// method is an "explicit" proxy, i.e. it requires
        /// an address and a port number.
        /// </summary>
        public bool IsExplicit
        {
            get
            {
                // Only these two types need an address and port; every display and validation path
                // branches on this.
                return ((m_Type == ProxyType.HTTPS) || (m_Type == ProxyType.SOCKS));
            }
        }

        /// <summary>
        /// Gets a localized representation of this method type, meant to
        /// be listed when showing a list of proxy options to choose from.
        /// </summary>
        /// <returns>the string representation of a proxy type</returns>
        public override string ToString()
        {
            // A type not in the switch yields an empty string, which shows as a blank entry in
            // lists and combo boxes.
            string ret = string.Empty;

            switch (m_Type)
            {
                case ProxyType.AUTO: ret = Resources.Strings.ClientProxy_Auto;
                    break;
                case ProxyType.CLIENT: ret = Resources.Strings.ClientProxy_Client;
                    break;
                case ProxyType.HTTPS: ret = Resources.Strings.ClientProxy_Https;
                    break;
                case ProxyType.NONE: ret = Resources.Strings.ClientProxy_None;
                    break;
                case ProxyType.SOCKS: ret = Resources.Strings.ClientProxy_Socks;
                    break;
                case ProxyType.WPADAUTO: ret = Resources.Strings.ClientProxy_WpadAuto;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Returns a localized description of this method of matching
        /// client traffic. This description is meant to be displayed
        /// with a pulldown box to allow the user to pick the appropriate
        /// proxy method.
        /// </summary>
        /// <returns>the localized description of this method.</returns>
        public string MethodDescription()
        {
            // A type with no case here gets an empty description rather than an exception.
            string desc = string.Empty;

            switch (m_Type)
            {
                case ProxyType.AUTO: desc = Resources.Strings.ClientProxy_Auto_Desc;
                    break;
                case ProxyType.CLIENT: desc = Resources.Strings.ClientProxy_Client_Desc;
                    break;
                case ProxyType.HTTPS: desc = Resources.Strings.ClientProxy_Https_Desc;
                    break;
                case ProxyType.NONE: desc = Resources.Strings.ClientProxy_None_Desc;
                    break;
                case ProxyType.SOCKS: desc = Resources.Strings.ClientProxy_Socks_Desc;
                    break;
                case ProxyType.WPADAUTO: desc = Resources.Strings.ClientProxy_WpadAuto_Desc;
                    break;
            }

            return desc;
        }
    }
}
