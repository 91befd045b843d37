/*
 * List row for one client routing rule. It holds an access method, an address and a mask, and
 * shows them as the address text followed by mask and method subitems. It can be built empty for a
 * new rule, from a policy's default route, or from a routing rule, and in the last two cases it
 * turns the route type into an AccessMethod. Setting Method, Mask or Address rebuilds the row
 * text.
 */
using System;
using System.Windows.Forms;
using System.Net;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.ConfigModel.Routing.Server;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.ClientAddress
{
    public class ClientRuleListViewItem : ListViewItem
    {
        private AccessMethod m_Method = AccessMethod.Direct;
        private IPAddress m_Address;
        private IPAddress m_Mask;
        private bool m_IsDefault;

        public ClientRuleListViewItem()
        {
            CreateSubItems();
        }

        public ClientRuleListViewItem(ConnectionRoute defaultRoute)
        {
            // IsDefault is set before CreateSubItems so the row shows the default-rule label
            // instead of an address.
            SetAcccesMethod(defaultRoute);
            this.m_IsDefault = true;

            CreateSubItems();
        }

        public ClientRuleListViewItem(ConnectionRoutingRule rule)
        {

            // When Condition is null, no values are read and CreateSubItems is not called;
            // CreateClientRuleListViewItems passes only rules that have a condition.
            if (rule.Condition != null)
            {
                AddressMaskCondition condition = rule.Condition;

                m_Address = condition.Subnet;
                m_Mask = condition.Mask;

                ConnectionRoute route = rule.Result;

                SetAcccesMethod(route);

                CreateSubItems();
            }
        }

        /// <summary>
        /// Example: an SGConnectionRoute whose InternalRoute is a SimpleConnectionRoute with
        /// UseAlternateAddress true gives SGAlternate. Any other route type, or an SG route with
        /// another inner type, leaves m_Method unchanged, which is Direct unless it was set before.
        /// </summary>
        private void SetAcccesMethod(ConnectionRoute route)
        {
            if (route is SimpleConnectionRoute)
            {
                m_Method = ((SimpleConnectionRoute)route).UseAlternateAddress ? AccessMethod.Alternate : AccessMethod.Direct;
            }
            else if (route is AddressTranslationMap)
            {
                m_Method = AccessMethod.Translated;
            }
            else if (route is SGConnectionRoute)
            {
                ConnectionRoute internalRoute = ((SGConnectionRoute)route).InternalRoute;
                if (internalRoute is SimpleConnectionRoute)
                {
                    m_Method = ((SimpleConnectionRoute)internalRoute).UseAlternateAddress ? AccessMethod.SGAlternate : AccessMethod.SGDirect;
                }
                else if (internalRoute is AddressTranslationMap)
                {
                    m_Method = AccessMethod.SGTranslated;
                }
            }
            else
            {
                return;
            }
        }

        public bool IsDefault
        {
            get { return m_IsDefault; }
            // Setting this does not rebuild the row text; the text changes only on the next
            // Method, Mask or Address assignment.
            set { this.m_IsDefault = value; }
        }

        public AccessMethod Method
        {
            get { return m_Method; }
            set
            {
                m_Method = value;
                CreateSubItems();
            }
        }

        public IPAddress Mask
        {
            get { return m_Mask; }
            set
            {
                m_Mask = value;
                CreateSubItems();
            }
        }

        public IPAddress Address
        {
            get { return m_Address; }
            set
            {
                m_Address = value;
                CreateSubItems();
            }
        }

        private void CreateSubItems()
        {
            this.SubItems.Clear();

            String mask;
            String address;

            if (m_IsDefault)
            {
                mask = "";
                address = Strings.WIForms_SecureAccess_DefaultClientRule;
            }
            else
            {
                mask = m_Mask == null ? "" : m_Mask.ToString();
                address = m_Address == null ? "" : m_Address.ToString();
            }

            this.Text = address;
			this.SubItems.Add(mask);
            this.SubItems.Add(m_Method.ToString());
        }
        
    }
}
