/*
 * Shows the address translation rules of a connection routing policy in a list and writes them
 * back. Setting Configuration stores the policy and fills the list by merging the client
 * translation map and the SG translation map into one row per internal host and port. The add,
 * edit and remove handlers open the add or edit dialog and raise DataChanged so the page learns of
 * user edits. ValidateInput checks that rows exist for a route exactly when some routing rule, or
 * the policy default, uses the matching translated access method, and UpdateConfiguration rebuilds
 * both maps' rule lists from the rows. Configuration must be set before either of those two is
 * called.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.SecureAccess.ClientAddress;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.Translations
{
	public class TranslationsLeaf : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private AERTranslation u_TranslationList;

		/// <summary>
		/// Set only through Configuration; PopulateFromData, ValidateInput and UpdateConfiguration
		/// all read it.
		/// </summary>
		private ConnectionRoutingPolicy m_Policy;

		[Localizable(true)]
		[Description("Fires an event when a UI control value has changed by the user")]
		[Category("Action")]
		public event System.EventHandler DataChanged;
	
		public TranslationsLeaf()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		public ConnectionRoutingPolicy Configuration
		{
			set
			{
				m_Policy = value;
				PopulateFromData();
			}
		}

		private void PopulateFromData()
		{
			// hack to get the translation address listview
			// to apply the highlight color properly
			ListViewItem[] itemArray = CreateTranslationRulesListViewItems(m_Policy);
			// Rows are appended to whatever the list already holds.
			u_TranslationList.ManagedList.Items.AddRange(itemArray);
		}


		/// <summary>
		/// Returns false if either route is out of step; both checks run, so up to two warnings
		/// appear when silent is false. Example: one client-only row and a single rule using
		/// SGTranslated give a client row with no Translated rule and an SGTranslated rule with no
		/// SG row, so both warnings show and the result is false.
		/// </summary>
		internal bool ValidateInput(bool silent)
		{
			bool status = true;

			bool clientRoute = false;
			bool sgRoute = false;

			foreach(TranslationRuleListViewItem lvi in u_TranslationList.ManagedList.Items)
			{
				CheckTranslationRuleForClientAndSG(ref clientRoute,
												   ref sgRoute,
												   lvi);
			}

			bool configHasClientTranslation = false;
			bool configHasSGTranslation     = false;
			foreach(ConnectionRoutingRule rule in m_Policy.Rules)
			{
				CheckConnectionRoutingRuleForTranslatedAndSGTranslated(ref configHasClientTranslation,
																	   ref configHasSGTranslation,
																	   new ClientRuleListViewItem(rule));
			}

			// The policy default counts as well as the listed rules.
			CheckConnectionRoutingRuleForTranslatedAndSGTranslated(ref configHasClientTranslation,
																   ref configHasSGTranslation,
																   new ClientRuleListViewItem(m_Policy.Default));


			// Client rows and Translated rules must be both present or both absent; the SG check
			// below applies the same rule with SGTranslated.
			if(!clientRoute && configHasClientTranslation)
			{
				status = false;
				if(!silent)
				{
					MessageBoxHelper.WarningBox(Strings.MessageBox_Translations_ClientTranslationNotConfigured_Message);
				}
			}
			else if(clientRoute && !configHasClientTranslation)
			{
				status = false;
				if(!silent)
				{
					MessageBoxHelper.WarningBox(Strings.MessageBox_Translations_NoClientRoute_Message);
				}
			}
					
			if(!sgRoute && configHasSGTranslation)
			{
				status = false;
				if(!silent)
				{
					MessageBoxHelper.WarningBox(Strings.MessageBox_Translations_GatewayTranslationNotConfigured_Message);
				}
			}
			else if(sgRoute && !configHasSGTranslation)
			{
				status = false;
				if(!silent)
				{
					MessageBoxHelper.WarningBox(Strings.MessageBox_Translations_NoGatewayRoute_Message);
				}
			}
		
			
			return status;
		}
		
		private static void CheckTranslationRuleForClientAndSG(ref bool hasClientRule, ref bool hasSGRule,
							TranslationRuleListViewItem lvi)
		{
			if(lvi.AppliesToClient)
			{
				hasClientRule = true;
			}
			if(lvi.AppliesToSG)
			{
				hasSGRule = true;
			}

		}
		
		/// <summary>
		/// Reads the access method through a ClientRuleListViewItem wrapper; Translated sets the
		/// client flag, SGTranslated the SG flag, and any other method changes neither. Flags are
		/// only ever raised, never cleared.
		/// </summary>
		private static void CheckConnectionRoutingRuleForTranslatedAndSGTranslated(
									ref bool configHasClientTranslation,
									ref bool configHasSGTranslation,
									ClientRuleListViewItem ruleLVI)
		{
			AccessMethod ruleAccessMethod = ruleLVI.Method;

			if(AccessMethod.Translated.Equals(ruleAccessMethod))
			{
				configHasClientTranslation = true;
			}
			else if(AccessMethod.SGTranslated.Equals(ruleAccessMethod))
			{
				configHasSGTranslation = true;
			}

		}

		internal void UpdateConfiguration()
		{
			// get the "existing" template rule
			AddressTranslationMap sgMapRoute = m_Policy.CreateSGRoute().MapRoute;

			// now we create new rules
			ArrayList sgRoutes = new ArrayList();


			// there is one shortcoming with the AddressTranslationMap
			// it assumes that each of these atr are immutable. 
			// it is possible for a user to add an atr to mapRoule. then if they 
			// change rule foo from clientRoute to SGRoute, we would have
			// two atr with the same target, and then we get in trouble
			AddressTranslationMap mapRoute = m_Policy.CreateMapRoute();
			ArrayList mapRoutes = new ArrayList();

			// A row with both flags yields one rule in each map.
			foreach(TranslationRuleListViewItem lvi in u_TranslationList.ManagedList.Items)
			{
				if(lvi.AppliesToClient)
				{
					AddressTranslationRule rule = CreateRule(mapRoute, lvi);
					mapRoutes.Add(rule);
				}
				if(lvi.AppliesToSG)
				{
					AddressTranslationRule rule = CreateRule(sgMapRoute, lvi);
					sgRoutes.Add(rule);
				}
			}

			// set the client web rules
			mapRoute.Rules  = mapRoutes;
			// Both rule lists are replaced whole, so a rule with no row is dropped from its map.
			sgMapRoute.Rules = sgRoutes;


		}

		/// <summary>
		/// Both service addresses and the rule are created through the factory methods of the map
		/// the rule will be stored in.
		/// </summary>
		private AddressTranslationRule CreateRule(AddressTranslationMap map,
												  TranslationRuleListViewItem lvi)
		{
			ServiceAddress internalAdddress = map.CreateServiceAddress(lvi.InternalAddress, lvi.InternalPort);
			ServiceAddress externalAddress	= map.CreateServiceAddress(lvi.ExternalAddress, lvi.ExternalPort);

			AddressTranslationRule rule = map.CreateRule(internalAdddress, externalAddress);
			return rule;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TranslationsLeaf));
			this.u_TranslationList = new AERTranslation();
			this.SuspendLayout();
			// 
			// u_TranslationList
			// 
			resources.ApplyResources(this.u_TranslationList, "u_TranslationList");
			this.u_TranslationList.Name = "u_TranslationList";
			this.u_TranslationList.Edit += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditTranslationItem);
			this.u_TranslationList.Remove += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.RemoveTranslationItem);
			this.u_TranslationList.Add += new Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddTranslationItem);
			// 
			// TranslationsLeaf
			// 
			this.Controls.Add(this.u_TranslationList);
			this.Name = "TranslationsLeaf";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}

		#endregion

		private void AddTranslationItem(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			StringCollection translationAddresses = new StringCollection();
			foreach(TranslationRuleListViewItem lvi in u_TranslationList.ManagedList.Items)
			{
				// Collects the internal side of every existing row as "host:port", the same form
				// as CreateHashKey, and passes it to the dialog.
				translationAddresses.Add(lvi.InternalAddress + ":" + lvi.InternalPort);
			}

			TranslationRuleListViewItem lvi1 = new TranslationRuleListViewItem();

			Form dlg = new AddTranslationForm(translationAddresses, lvi1);
			ParentForm.AddOwnedForm(dlg);
			
			// The new row is added only if the dialog returns OK; otherwise it is discarded.
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				u_TranslationList.ManagedList.Items.Add(lvi1);
				PageDataChanged(this, new System.EventArgs());
			}
		}

		private void EditTranslationItem(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			// Does nothing unless exactly one row is selected.
			if(u_TranslationList.ManagedList.SelectedItems.Count == 1)
			{
				StringCollection translationAddresses = new StringCollection();
				foreach(TranslationRuleListViewItem lvi in u_TranslationList.ManagedList.Items)
				{
					translationAddresses.Add(lvi.InternalAddress + ":" + lvi.InternalPort);
				}

				TranslationRuleListViewItem lvi1 = (TranslationRuleListViewItem)u_TranslationList.ManagedList.SelectedItems[0];
			
				// The selected row itself goes to the dialog, and its own address is in the
				// collected list; on OK no row is added or replaced here, only DataChanged is
				// raised.
				Form dlg = new EditTranslationForm(translationAddresses, lvi1);
				ParentForm.AddOwnedForm(dlg);
				
				if(dlg.ShowDialog() == DialogResult.OK)
				{
					PageDataChanged(this, new System.EventArgs());
				}
			}
		}

		private void RemoveTranslationItem(object sender, Obrotro.WI.SnapIn.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			// Only raises DataChanged; this handler does not touch the rows.
			PageDataChanged(this, new System.EventArgs());
		}

		private void PageDataChanged(object sender, System.EventArgs e)
		{
			if(DataChanged != null)
			{	
				DataChanged(sender, e);
			}
		}

		internal static ListViewItem[] CreateTranslationRulesListViewItems(ConnectionRoutingPolicy policy)
		{
			// There are two addresses translation maps that we are going to go through and
			// merge: the translation map we have created for client; and the one for the sg;
			// should be the same except for options, however, if the check agent doesn't output
			// a consistent list, then we should merge 'em


			// key    -> internal address;
			// value  -> TranslationListViewItem
			IDictionary map = new Hashtable();


			AddressTranslationMap clientMap = (AddressTranslationMap)policy.CreateMapRoute();
			foreach(AddressTranslationRule rule in clientMap.Rules)
			{
				TranslationRuleListViewItem lvi = new TranslationRuleListViewItem(rule);
				lvi.AppliesToClient = true;
				string key   = CreateHashKey(rule);
				// A repeated key within the client map overwrites the earlier row.
				map[key]     = lvi;
			}

			{
			AddressTranslationMap sgMap = (AddressTranslationMap)policy.CreateSGRoute().MapRoute;
			foreach(AddressTranslationRule rule in sgMap.Rules)
			{
				string key = CreateHashKey(rule);
				TranslationRuleListViewItem lvi = (TranslationRuleListViewItem)map[key];
				// Hashtable returns null for a missing key, so this creates an SG-only row.
				if(null == lvi)
				{
					lvi  	  = new TranslationRuleListViewItem(rule);
					map[key] = lvi;
				}
				lvi.AppliesToSG = true;
			}
			}

			{
			// copy the working collection to an array
			ICollection values	 = map.Values;
			// Row order follows Hashtable enumeration, not the order of either map.
			ListViewItem[] array = new ListViewItem[values.Count];
			values.CopyTo(array, 0);
		
			return array;
			}
		}

		private static string CreateHashKey(AddressTranslationRule rule)
		{
			string key = rule.InternalAddress.Host + ":" + rule.InternalAddress.Port;
			return key;
		}
	}
}
