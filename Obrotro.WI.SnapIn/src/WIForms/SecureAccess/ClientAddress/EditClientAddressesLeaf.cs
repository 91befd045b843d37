/*
 * UserControl that edits a ConnectionRoutingPolicy through an AERUDClientRoute table. Setting
 * Configuration loads the policy's rules and default route into list rows, and the add and edit
 * handlers open dialogs that write into the row items directly. UpdateConfiguration later rebuilds
 * the policy's Default and Rules from the rows in their current order, so Configuration must be
 * set before UpdateConfiguration runs. Each add, edit, remove or move raises DataChanged so the
 * hosting page can notice the change.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Routing;
using Obrotro.WI.ConfigModel.PNAClient;
using Obrotro.WI.ConfigModel.Routing.Server;


namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.ClientAddress
{
    public class EditClientAddressesLeaf : System.Windows.Forms.UserControl
    {
        private ConnectionRoutingPolicy m_RoutingPolicy;
		private AERUDClientRoute u_ClientRouteTable;

        public EditClientAddressesLeaf()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public ConnectionRoutingPolicy Configuration
        {
            set
            {
                m_RoutingPolicy = value;
                PopulateFromData();
            }
        }

        /// <summary>
        /// Rows are appended to whatever the list already holds; the list is not cleared first.
        /// </summary>
        private void PopulateFromData()
        {
            
            IList methodsInUse;
            ListViewItem[] items = CreateClientRuleListViewItems(m_RoutingPolicy, out methodsInUse);
            u_ClientRouteTable.ManagedList.Items.AddRange(items);
        }

        /// <summary>
        /// Builds the default item first, so its method is the first entry of methodsInUse, but
        /// adds it to the result last, which puts the default row at the bottom. Rules without a
        /// condition are skipped, and methodsInUse holds each method once, compared by reference.
        /// Example: rules Direct, Translated, Direct with an Alternate default give items rule1,
        /// rule2, rule3, default and methodsInUse Alternate, Direct, Translated.
        /// </summary>
        internal static ClientRuleListViewItem[] CreateClientRuleListViewItems(ConnectionRoutingPolicy policy, out IList methodsInUse)
        {
            methodsInUse = new ArrayList();
            ConnectionRoute route = policy.Default;
            ClientRuleListViewItem defaultItem = new ClientRuleListViewItem(route);
            methodsInUse.Add(defaultItem.Method);
            
            ArrayList items = new ArrayList();
            foreach (ConnectionRoutingRule rule in policy.Rules)
            {
                if (rule.Condition != null)
                {
                    ClientRuleListViewItem item = new ClientRuleListViewItem(rule);
                    AccessMethod method = item.Method;
                    if (!methodsInUse.Contains(method))
                    {
                        methodsInUse.Add(method);
                    }
                    items.Add(item);
                }
            }

            items.Add(defaultItem);

            return (ClientRuleListViewItem[])items.ToArray(typeof(ClientRuleListViewItem));
        }

        #region Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditClientAddressesLeaf));
            this.u_ClientRouteTable = new AERUDClientRoute();
            this.SuspendLayout();
            // 
            // u_ClientRouteTable
            // 
            resources.ApplyResources(this.u_ClientRouteTable, "u_ClientRouteTable");
            this.u_ClientRouteTable.Name = "u_ClientRouteTable";
            this.u_ClientRouteTable.MoveDown += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.PageDataChanged);
            this.u_ClientRouteTable.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditClientRoute);
            this.u_ClientRouteTable.MoveUp += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.PageDataChanged);
            this.u_ClientRouteTable.Remove += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.RemoveClientRoute);
            this.u_ClientRouteTable.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddClientRoute);
            // 
            // EditClientAddressesLeaf
            // 
            this.Controls.Add(this.u_ClientRouteTable);
            this.Name = "EditClientAddressesLeaf";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        /// <summary>
        /// The dialog fills the new item on an OK close, and the item is added to the table only
        /// then; DataChanged is raised either way.
        /// </summary>
        private void AddClientRoute(object sender, ItemManagementEventArgs e)
        {

            ListView view = u_ClientRouteTable.ManagedList;

            ClientRuleListViewItem item = new ClientRuleListViewItem();

            AddClientRouteForm form = new AddClientRouteForm(view, item);
            ParentForm.AddOwnedForm(form);

            if (form.ShowDialog() == DialogResult.OK)
            {
                u_ClientRouteTable.AddItem(item);

                e.Handled = true;
            }

            PageDataChanged(this, new EventArgs());

        } // end AddClientRoute

        private void EditClientRoute(object sender, ItemManagementEventArgs e)
        {

            if (u_ClientRouteTable.ManagedList.SelectedItems.Count == 1)
            {
                ListView view = u_ClientRouteTable.ManagedList;

                // Exactly one selected row is required; the dialog then writes into this item in
                // place, so nothing needs to be re-inserted.
                ClientRuleListViewItem item = (ClientRuleListViewItem)view.SelectedItems[0];

                BasicForm form;

                // The default row gets EditDefaultRouteForm, and every other row gets
                // EditClientRouteForm.
                if (item.IsDefault)
                {
                    form = new EditDefaultRouteForm(item);
                }
                else
                {
                    form = new EditClientRouteForm(view, item);
                }

                ParentForm.AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    e.Handled = true;
                }
            }

            PageDataChanged(this, new EventArgs());

        } // end EditClientRoute

        private void RemoveClientRoute(object sender, ItemManagementEventArgs e)
        {

            u_ClientRouteTable.RemoveSelectedItems();

            PageDataChanged(this, new EventArgs());

            e.Handled = true;

        } // end RemoveClientRoute


        /// <summary>
        /// No checks are made here; each rule's address and mask are checked in its dialog before
        /// it is accepted.
        /// </summary>
        internal bool ValidateInput(bool silent)
        {

            return true;
        }

        internal void UpdateConfiguration()
        {

            ListView view = u_ClientRouteTable.ManagedList;
            ArrayList rules = new ArrayList();

            // Rows are read in display order, so moving rows up or down sets the order of the
            // policy's Rules. The default row sets Default instead of becoming a rule; if no row
            // is marked default, Default keeps its previous value.
            foreach (ClientRuleListViewItem item in view.Items)
            {

                if (item.IsDefault)
                {
                    AccessMethod method = item.Method;
                    m_RoutingPolicy.Default = ConvertToRoute(method);
                }
                else
                {
                    ConnectionRoutingRule rule = CreateRule(item);
                    rules.Add(rule);
                }
            }

            // The previous rule list is replaced as a whole, so removed rows disappear from the
            // policy.
            m_RoutingPolicy.Rules = rules;

        }

        private ConnectionRoutingRule CreateRule(ClientRuleListViewItem lvi)
        {
            AccessMethod method = lvi.Method;
            ConnectionRoute result = ConvertToRoute(method);

            ConnectionRoutingRule rule = m_RoutingPolicy.CreateConnectionRoutingRule(result);

            // The condition matches clients by the item's address and mask.
            rule.Condition = rule.CreateMaskCondition(lvi.Address, lvi.Mask);

            return rule;
        }

        /// <summary>
        /// Reverses the mapping in ClientRuleListViewItem. Direct and Alternate give a simple route
        /// with the matching alternate flag, Translated gives a map route, and the SG variants give
        /// an SG route wrapping one of these. A method outside the six gives null.
        /// </summary>
        private ConnectionRoute ConvertToRoute(AccessMethod method)
        {

            if (method.IsDirect || method.IsAlternate)
            {
                bool useAlternate = method.IsAlternate;
                SimpleConnectionRoute route = m_RoutingPolicy.CreateSimpleRoute(useAlternate);
                return route;
            }
            else if (method.IsSGDirect || method.IsSGAlternate)
            {
                bool useAlternate = method.IsSGAlternate;
                SGConnectionRoute routeSG = (SGConnectionRoute)m_RoutingPolicy.CreateSGRoute();
                SimpleConnectionRoute route = routeSG.SimpleRoute;
                // The SG route's own simple route gets the flag and is then installed as its
                // internal route, so SGAlternate becomes an SG route around an alternate simple
                // route.
                route.UseAlternateAddress = useAlternate;
                routeSG.InternalRoute = route;
                return routeSG;
            }
            else if (method.IsTranslated)
            {
                AddressTranslationMap route = m_RoutingPolicy.CreateMapRoute();
                return route;
            }
            else if (method.IsSGTranslated)
            {
                SGConnectionRoute routeSG = (SGConnectionRoute)m_RoutingPolicy.CreateSGRoute();
                AddressTranslationMap route = routeSG.MapRoute;
                routeSG.InternalRoute = route;
                return routeSG;
            }
            return null;
        }

        #region DataChanged event definition
        [Localizable(true)]
        [Description("Fires an event when a UI control value has changed by the user")]
        [Category("Action")]
        public event EventHandler DataChanged;

        /// <summary>
        /// Raises DataChanged only when a handler is attached.
        /// </summary>
        private void PageDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(sender, e);
            }
        }
        #endregion

		/// <summary>
		/// Used for MoveUp and MoveDown; it reports this control as the sender rather than the
		/// table.
		/// </summary>
		private void PageDataChanged(object sender, ItemManagementEventArgs e)
		{
			PageDataChanged(this, new EventArgs());
		}

    }
}
