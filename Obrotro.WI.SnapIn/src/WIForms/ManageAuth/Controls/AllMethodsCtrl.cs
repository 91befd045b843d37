using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;

using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
   /// <summary>
   /// The available authentication methods listed as checkboxes
   /// </summary>
   public class AllMethodsCtrl : UserControl
   {
      /// <summary>
      /// Raised whenever the selection or a check state changes, so the owner can refresh its
      /// buttons and the default marker.
      /// </summary>
      internal delegate void MethodsChanged();
      internal event MethodsChanged UpdateMethods;
      /// <summary>
      /// Relays a double-click on the list unchanged; the owner decides what a double-click opens.
      /// </summary>
      internal delegate void MethodDoubleClicked(object sender, EventArgs e);
      internal event MethodDoubleClicked UpdateMethodDoubleClick;

      #region Component Designer Variables
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;
      private System.Windows.Forms.Label u_methodsLabel;
      private System.Windows.Forms.ListView u_methodsList;
      #endregion Component Designer Variables

      ///////////////////////////////////////////////////////////////////////////
      //
      // Constructor and Dispose code

      public AllMethodsCtrl()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();

         // Maintain accessibility information
         MaintainAccessibility();
      }


      ///////////////////////////////////////////////////////////////////////////
      //
      // Public API

      /// <summary>
      /// Populate the controls from the given site configuration data
      /// </summary>
      /// <param name="authConfig">site authentication configuration object</param>
      /// <param name="authsCollection">collection of auth method objects</param>
      internal void PopulateFromData(AuthenticationConfiguration authConfig, AuthsCollection authsCollection)
      {
         // Only the items are cleared, not the columns, so each call adds one more column header;
         // the single column is sized to the list width.
         u_methodsList.Items.Clear();
         // ListView columns
         u_methodsList.Columns.Add(new ColumnHeader());
         u_methodsList.Columns[0].Width = u_methodsList.Width;

         ArrayList lvList = new ArrayList();


         // Explicit
         //
         AuthMethod explicitAuth;
         // Explicit maps to one of two config objects: the UDP one when enabled, otherwise the NDS
         // one, even if that is disabled too.
         if (authConfig.ExplicitUDP.Enabled)
         {
            explicitAuth = authConfig.ExplicitUDP;
         }
         else
         {
            explicitAuth = authConfig.ExplicitNDS;
         }
         authsCollection.Explicit.PopulateFromData(explicitAuth);

         // Passthru
         //
         authsCollection.Passthru.PopulateFromData(authConfig.SingleSignOn);

         // Passthru Smartcard
         //
         authsCollection.PassthruSmartcard.PopulateFromData(authConfig.SmartCardSingleSignOn);

         // Smart card
         //
         authsCollection.Smartcard.PopulateFromData(authConfig.SmartCard);

         // Anonymous
         //
         authsCollection.Anonymous.PopulateFromData(authConfig.Anonymous);

         //
         // Add methods to the list
         //

         lvList = new ArrayList();
         // The list order here fixes which enabled method becomes the default in
         // UpdateDefaultMethod, which picks the first enabled item.
         lvList.Add(new AuthMethodListViewItem(authsCollection.Explicit));
         lvList.Add(new AuthMethodListViewItem(authsCollection.Passthru));
         lvList.Add(new AuthMethodListViewItem(authsCollection.PassthruSmartcard));
         lvList.Add(new AuthMethodListViewItem(authsCollection.Smartcard));
         lvList.Add(new AuthMethodListViewItem(authsCollection.Anonymous));
         // Items are added under m_AddingItems so the ItemCheck events raised while adding do not
         // write back to the method objects.
         AddItemsToMethodsList(lvList);

         // Runs after the items are added, so a method is selected whenever the list is non-empty.
         SetSelectedMethod();
      }


      /// <summary>
      /// Populate the controls from the given client configuration data
      /// </summary>
      /// <param name="clientConfig">client configuration object</param>
      /// <param name="authsCollection">collection of auth method objects</param>
      internal void PopulateFromData(Logon clientConfig, AuthsCollection authsCollection)
      {
         // Same layout as the site overload, but the first entry is Prompt instead of Explicit and
         // the sources are the client logon settings.
         u_methodsList.Items.Clear();
         // ListView columns
         u_methodsList.Columns.Add(new ColumnHeader());
         u_methodsList.Columns[0].Width = u_methodsList.Width;

         ArrayList lvList = new ArrayList();


         // Prompt
         //
         authsCollection.Prompt.PopulateFromData(clientConfig.Prompt);

         // Passthru
         //
         authsCollection.Passthru.PopulateFromData(clientConfig.SingleSignOn);

         // Passthru Smartcard
         //
         authsCollection.PassthruSmartcard.PopulateFromData(clientConfig.SmartcardSingleSignOn);

         // Smart card
         //
         authsCollection.Smartcard.PopulateFromData(clientConfig.SmartcardPrompt);

         // Anonymous
         //
         authsCollection.Anonymous.PopulateFromData(clientConfig.Anonymous);

         //
         // Add methods to the list
         //

         lvList = new ArrayList();
         // Order matters for the default: Prompt comes first, so it becomes the default when it is
         // enabled and no other default is set.
         lvList.Add(new AuthMethodListViewItem(authsCollection.Prompt));
         lvList.Add(new AuthMethodListViewItem(authsCollection.Passthru));
         lvList.Add(new AuthMethodListViewItem(authsCollection.PassthruSmartcard));
         lvList.Add(new AuthMethodListViewItem(authsCollection.Smartcard));
         lvList.Add(new AuthMethodListViewItem(authsCollection.Anonymous));
         AddItemsToMethodsList(lvList);

         SetSelectedMethod();
      }


      /// <summary>
      /// Update the site configuration object
      /// </summary>
      /// <param name="siteConfig">reference to site configuration object</param>
      internal void UpdateConfiguration(WIConfiguration siteConfig, AuthsCollection authsCollection)
      {
         // Writes straight into the live site configuration; nothing is copied or rolled back
         // here.
         AuthenticationConfiguration authConfig = siteConfig.AuthenticationConfiguration;

         // Explicit
         if (authsCollection.Explicit.Enabled)
         {
            // enforce explicit auth has either NT or NDS enabled
            if (!authConfig.ExplicitNDS.Enabled &&
                !authConfig.ExplicitUDP.Enabled)
            {
               // Explicit must keep at least one backing method, so UDP is switched on when
               // neither is; an enabled NDS method is left alone.
               authConfig.ExplicitUDP.Enabled = true;
            }
         }
         else
         {
            // Turning Explicit off clears both backing methods, which also drops any NDS tree
            // selection.
            authConfig.ExplicitNDS.Enabled = false;
            authConfig.ExplicitUDP.Enabled = false;
         }

         // Passthru
         authConfig.SingleSignOn.Enabled = authsCollection.Passthru.Enabled;
            
         // Passthru Smartcard
         authConfig.SmartCardSingleSignOn.Enabled = authsCollection.PassthruSmartcard.Enabled;

         // Smart card
         authConfig.SmartCard.Enabled           = authsCollection.Smartcard.Enabled;

         // Anonymous
         authConfig.Anonymous.Enabled           = authsCollection.Anonymous.Enabled;

         // MPS Address Resolution Type is set to DNS if Kerberos is enabled
         bool kerberosEnabled =
            authsCollection.Passthru.Enabled &&
            authConfig.SingleSignOn.UseKerberos;
         // DNS resolution is forced only when Kerberos is on; turning Kerberos off does not
         // restore the previous resolution type.
         if (kerberosEnabled)
         {
           siteConfig.GlobalConfig.MPSAddressResolutionType = MPSAddressingType.DNS;  
         }
      }


      /// <summary>
      /// Update the client configuration object
      /// </summary>
      /// <param name="siteConfig">reference to site configuration object</param>
      /// <param name="clientConfig">reference to client configuration object</param>
      internal void UpdateConfiguration(PNAConfiguration siteConfig, Logon clientConfig, AuthsCollection authsCollection)
      {
         // Prompt
         clientConfig.Prompt.Enabled = authsCollection.Prompt.Enabled;

         // Passthru
         clientConfig.SingleSignOn.Enabled = authsCollection.Passthru.Enabled;

         // Passthru Smartcard
         clientConfig.SmartcardSingleSignOn.Enabled = authsCollection.PassthruSmartcard.Enabled;

         // Smart card
         clientConfig.SmartcardPrompt.Enabled = authsCollection.Smartcard.Enabled;

         // Anonymous
         clientConfig.Anonymous.Enabled = authsCollection.Anonymous.Enabled;

         //
         // Setup kerberos
         //
         bool neededKerberos =
            (authsCollection.Passthru.Enabled || 
             authsCollection.PassthruSmartcard.Enabled) &&
            siteConfig.AuthenticationConfiguration.SingleSignOn.UseKerberos;
         // EnforceKerberos is cleared only when Kerberos is not needed; when it is needed, the
         // existing client flags are kept.
         if (!neededKerberos)
         {
            clientConfig.SingleSignOn.EnforceKerberos = false;
            clientConfig.SmartcardSingleSignOn.EnforceKerberos = false;
         }

         // MPS Address Resolution Type is set to DNS if Kerberos is enabled
         bool kerberosEnabled =
            (authsCollection.Passthru.Enabled || 
             authsCollection.PassthruSmartcard.Enabled) &&
            siteConfig.AuthenticationConfiguration.SingleSignOn.UseKerberos;
         // The same condition as neededKerberos: Kerberos in use forces DNS address resolution for
         // the whole site.
         if (kerberosEnabled)
         {
           siteConfig.GlobalConfig.MPSAddressResolutionType = MPSAddressingType.DNS;  
         }
      }


      /// <summary>
      /// Updates display string of enabled methods
      /// with/without "PNA Default" string.
      /// </summary>
      /// <remarks>Only one method can be designated "PNA default."</remarks>
      internal void UpdateDefaultMethod()
      {
         // Keeps at most one default: a disabled default is cleared, and the first enabled method
         // takes over when none remains. With Prompt disabled and Passthru enabled, Passthru
         // becomes the default.
         AuthenticationMethod firstEnabledMethod = null;
         AuthenticationMethod defaultMethod = null;

         foreach (AuthMethodListViewItem authMethodListViewItem in u_methodsList.Items)
         {
            AuthenticationMethod currentMethod =
               (AuthenticationMethod)authMethodListViewItem.Tag;

            if (firstEnabledMethod == null && currentMethod.Enabled)
            {
               firstEnabledMethod = currentMethod;
            }

            // A disabled default is cleared before the fallback runs, so it never stays marked
            // next to the new default.
            if (currentMethod.PNAIsDefault)
            {
               if (currentMethod.Enabled) // found default!
               {
                  defaultMethod = currentMethod;
               }
               else // found disabled default..
               {
                  currentMethod.PNAIsDefault = false;
               }
            }
         }

         // When nothing is enabled, no method is marked default.
         if (defaultMethod == null && firstEnabledMethod != null)
         {
            // no default (or disabled default) found..
            //  set default to first enabled item
            firstEnabledMethod.PNAIsDefault = true;
         }

         // force repaint all items
         foreach (AuthMethodListViewItem item in u_methodsList.Items)
         {
            // Text is rebuilt for every item because the marker may have moved from one item to
            // another.
            item.UpdateText();
         }
      }


      /// <summary>
      /// Get count of enabled methods
      /// </summary>
      internal int EnabledMethodsCount()
      {
         int enabledMethodsCount = 0;

         // Every item is assumed to carry an AuthenticationMethod in its Tag; the cast throws
         // otherwise.
         if(u_methodsList.Items != null)
         foreach (AuthMethodListViewItem authMethodListViewItem in u_methodsList.Items)
         {
            AuthenticationMethod currentMethod =
               (AuthenticationMethod)authMethodListViewItem.Tag;

            if (currentMethod.Enabled)
            {
               enabledMethodsCount++;
            }
         }

         return enabledMethodsCount;
      }
      
      ///////////////////////////////////////////////////////////////////////////
      //
      // Public Properties

      internal ListView MethodsList
      {
         get { return u_methodsList; }
      }

      /// <summary>
      /// Returns null when nothing is selected; with MultiSelect off, only the first selected item
      /// is read.
      /// </summary>
      internal AuthenticationMethod SelectedMethod
      {
         get
         {
            AuthenticationMethod selectedMethod = null;
            if (u_methodsList.SelectedItems.Count > 0)
            {
               AuthMethodListViewItem authMethodListViewItem =
                     (AuthMethodListViewItem)u_methodsList.SelectedItems[0];
               selectedMethod = (AuthenticationMethod)authMethodListViewItem.Tag;
            }
            return selectedMethod;
         }
      }
      
      ///////////////////////////////////////////////////////////////////////////
      //
      // Dispose & Initialize code

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            // If disposing equals true, dispose all managed resources.
            components.Dispose();
         }

         base.Dispose(disposing);
      }


      /// <summary>
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllMethodsCtrl));
         this.u_methodsLabel = new System.Windows.Forms.Label();
         this.u_methodsList = new System.Windows.Forms.ListView();
         this.SuspendLayout();

         resources.ApplyResources(this.u_methodsLabel, "u_methodsLabel");
         this.u_methodsLabel.Name = "u_methodsLabel";
         //
         // u_methodsList
         //
         this.u_methodsList.CheckBoxes = true;
         resources.ApplyResources(this.u_methodsList, "u_methodsList");
         this.u_methodsList.MultiSelect = false;
         this.u_methodsList.Name = "u_methodsList";
         this.u_methodsList.UseCompatibleStateImageBehavior = false;
         this.u_methodsList.View = System.Windows.Forms.View.List;
         this.u_methodsList.DoubleClick += new System.EventHandler(this.u_methodsList_DoubleClick);
         this.u_methodsList.SelectedIndexChanged += new System.EventHandler(this.u_methodsList_SelectedIndexChanged);
         this.u_methodsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.u_methodsList_ItemCheck);
         //
         // AllMethodsCtrl
         //
         this.Controls.Add(this.u_methodsList);
         this.Controls.Add(this.u_methodsLabel);
         this.Name = "AllMethodsCtrl";
         resources.ApplyResources(this, "$this");
         this.ResumeLayout(false);

      }
      
      /// <summary>
      /// MaintainAccessibility
      /// Apply accessibility information for controls that don't support default mappings
      /// </summary>
      private void MaintainAccessibility()
      {
         u_methodsList.AccessibleName = UIStringsHelper.TrimAccessibleName( u_methodsLabel.Text );
      }
      /// <summary>
      /// Set the first checked item as the selected item
      /// </summary>
      private void SetSelectedMethod()
      {
         // An existing selection is kept; otherwise the first checked item is chosen, or the first
         // item when none are checked.
         if (u_methodsList.Items.Count > 0 && u_methodsList.SelectedItems.Count == 0)
         {
            ListViewItem firstItem = (u_methodsList.CheckedItems.Count > 0)?u_methodsList.CheckedItems[0]:u_methodsList.Items[0];    
            firstItem.Selected = true;
         }
      }

      private void AddItemsToMethodsList(ArrayList list)
      {
         ListViewItem[] itemsToAdd = new ListViewItem[list.Count];
         // ToArray throws InvalidCastException if any element is not a ListViewItem.
         itemsToAdd = (ListViewItem[])list.ToArray(typeof(ListViewItem));

         // The flag is reset only on success; if AddRange throws, later ItemCheck events are
         // ignored.
         m_AddingItems = true;
         u_methodsList.Items.AddRange(itemsToAdd);
         m_AddingItems = false;
      }

      private void UpdateControlStates()
      {
         if (UpdateMethods != null)
         {
            UpdateMethods();
         }
      }

      //
      // Event Handlers
      //

      private void u_methodsList_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         UpdateControlStates();
      }

      private void u_methodsList_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
      {
         // Check states set while items are being added are not user edits, so they must not
         // overwrite Enabled.
         if (m_AddingItems == true) { return; }

         if (e.Index >= 0)
         {
            AuthMethodListViewItem listViewItem = (AuthMethodListViewItem)u_methodsList.Items[e.Index];
            AuthenticationMethod authMethod = (AuthenticationMethod)listViewItem.Tag;
            // ItemCheck fires before the checkbox changes, so NewValue is the state being applied,
            // not the current one.
            authMethod.Enabled = (e.NewValue == CheckState.Checked);
            // Selecting the checked item keeps the owner's detail panel on the method just
            // toggled.
            listViewItem.Selected = true;

            UpdateControlStates();
         }
      }

      void u_methodsList_DoubleClick(object sender, EventArgs e)
      {
         if (UpdateMethodDoubleClick != null)
         {
            UpdateMethodDoubleClick(sender, e);
         }
      }

      /// <summary>
      /// True only while AddItemsToMethodsList runs; ItemCheck reads it to ignore the checks raised
      /// by adding items.
      /// </summary>
      bool m_AddingItems = false;
   }
}
