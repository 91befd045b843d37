/*
 * Lets the user choose between normal explicit logon, refined by a nested credential-format
 * control, and NDS logon with a tree name, for either a site configuration or a client logon
 * configuration. PopulateFromData picks the site path when the transaction's Configuration is a
 * WIConfiguration, while UpdateConfiguration picks the client path when the transaction itself is
 * an IPNATransaction. After loading, and after every user edit, UpdateControlStates enables the
 * tree fields only for NDS and the credential format only for normal logon. PageDataChanged then
 * forwards each change through DataChanged. UpdateConfiguration does not call ValidateInput, so an
 * empty tree name is rejected only when the caller validates first.
 */
using System;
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
   /// This control is a radio button panel to allow selection of
   /// authentication type
   /// </summary>
   public class AuthTypeCtrl : AuthTypeControl
   {
      #region Component Designer Variables
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;
      private System.Windows.Forms.Label u_treeLabel;
      private System.Windows.Forms.TextBox u_treeValue;
      private System.Windows.Forms.RadioButton u_nds;
      private System.Windows.Forms.RadioButton u_normal;
      #endregion

      /// <summary>
      /// Its DataChanged is wired to PageDataChanged, so edits inside it also refresh control
      /// states and raise this control's DataChanged.
      /// </summary>
      private CredentialFormatCtrl u_CredentialFormatCtrl;
      private System.Windows.Forms.FlowLayoutPanel u_subPanel;
      private System.Windows.Forms.FlowLayoutPanel u_mainPanel;
      private System.Windows.Forms.Panel u_treeNamePanel;
      
      public AuthTypeCtrl()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();
         
         // Maintain accessibility information
         MaintainAccessibility();
      }

      /// <summary>
      /// Initalize properties with values
      /// </summary>
      /// <param name="configTransaction">ConfigurationTransaction for this configuration</param>
      public override void PopulateFromData( ITransaction configTransaction )
      {
         if (configTransaction.Configuration is WIConfiguration)
         {
            PopulateFromData((WIConfiguration)configTransaction.Configuration);
         }
         else
         {
            // Any configuration that is not a WIConfiguration is taken to be client data, so the
            // transaction must implement IPNATransaction or this cast throws.
            PopulateFromData((IPNATransaction)configTransaction);
         }

         u_CredentialFormatCtrl.PopulateFromData(configTransaction);

         // Called directly because assigning Checked the value it already has raises no
         // CheckedChanged event, so the enabled states would otherwise stay stale.
         UpdateControlStates();
      }

      /// <summary>
      /// Check that a tree name is given when NDS is selected
      /// </summary>
      /// <returns></returns>
      public override bool ValidateInput()
      {
         bool valid = true;
         
         // A tree name is required only with NDS selected; with normal logon any tree text passes.
         if (u_nds.Checked && UIStringsHelper.IsTrimmedEmpty(u_treeValue.Text))
         {
            MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_NDSTreeNameRequired_Message);
            valid = false;
         }

        return valid;
      }
      
      /// <summary>
      /// Update the configuration
      /// </summary>
      /// <param name="transaction">ConfigurationTransaction for this configuration</param>
      public override void UpdateConfiguration(ITransaction transaction)
      {
         if (transaction is IPNATransaction)
         {
            Logon clientConfig =
               ((IPNATransaction)transaction).ClientConfiguration.LogonConfig;

            clientConfig.Prompt.SupportNDS = u_nds.Checked;
            // The tree text is saved even when NDS is unchecked, so the last entered name is kept.
            clientConfig.Prompt.NDSDefaultTree = u_treeValue.Text;

            u_CredentialFormatCtrl.UpdateConfiguration( transaction );
         }
         else
         {
            // On the site path the credential format is written before the NDS settings.
            u_CredentialFormatCtrl.UpdateConfiguration( transaction );

            ExplicitNDSAuth siteExplicitAuth = ((WIConfiguration)transaction.Configuration).AuthenticationConfiguration.ExplicitNDS;

            siteExplicitAuth.Enabled = u_nds.Checked;
            siteExplicitAuth.TreeName = u_treeValue.Text;
         }
      }
      
      /// <summary>
      /// Reflects the live radio state, not the saved configuration.
      /// </summary>
      public override bool NDS => u_nds.Checked;
      
      /// <summary>
      /// SelectedCredentialFormat
      /// </summary>
      public CredentialFormat SelectedCredentialFormat => u_CredentialFormatCtrl.SelectedCredentialFormat;
      
      //
      // Events
      //

      /// <summary>
      /// DataChanged event is fired whenever a user changes
      /// the value of any control on the page (i.e. EditBox, CheckBox, etc)
      /// </summary>
      [Category("Action")]
      [Localizable(true)]
      [Description("Fires an event when a UI control value has changed by the user")]
      public event EventHandler DataChanged;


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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthTypeCtrl));
         this.u_treeLabel = new System.Windows.Forms.Label();
         this.u_treeValue = new System.Windows.Forms.TextBox();
         this.u_nds = new System.Windows.Forms.RadioButton();
         this.u_normal = new System.Windows.Forms.RadioButton();
         this.u_CredentialFormatCtrl = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.CredentialFormatCtrl();
         this.u_subPanel = new System.Windows.Forms.FlowLayoutPanel();
         this.u_mainPanel = new System.Windows.Forms.FlowLayoutPanel();
         this.u_treeNamePanel = new System.Windows.Forms.Panel();
         this.u_subPanel.SuspendLayout();
         this.u_mainPanel.SuspendLayout();
         this.u_treeNamePanel.SuspendLayout();
         this.SuspendLayout();

         resources.ApplyResources(this.u_treeLabel, "u_treeLabel");
         this.u_treeLabel.Name = "u_treeLabel";
         //
         // u_treeValue
         //
         resources.ApplyResources(this.u_treeValue, "u_treeValue");
         this.u_treeValue.Name = "u_treeValue";
         this.u_treeValue.TextChanged += new System.EventHandler(this.PageDataChanged);
         //
         // u_nds
         //
         resources.ApplyResources(this.u_nds, "u_nds");
         this.u_nds.Name = "u_nds";
         this.u_nds.CheckedChanged += new System.EventHandler(this.PageDataChanged);
         //
         // u_normal
         //
         this.u_normal.Checked = true;
         resources.ApplyResources(this.u_normal, "u_normal");
         this.u_normal.Name = "u_normal";
         this.u_normal.TabStop = true;
         this.u_normal.CheckedChanged += new System.EventHandler(this.PageDataChanged);
         //
         // u_CredentialFormatCtrl
         //
         resources.ApplyResources(this.u_CredentialFormatCtrl, "u_CredentialFormatCtrl");
         this.u_CredentialFormatCtrl.Name = "u_CredentialFormatCtrl";

         this.u_CredentialFormatCtrl.DataChanged += new System.EventHandler(this.PageDataChanged);

         //
         // u_subPanel
         //
         resources.ApplyResources(this.u_subPanel, "u_subPanel");
         this.u_subPanel.Controls.Add(this.u_CredentialFormatCtrl);
         this.u_subPanel.Name = "u_subPanel";
         //
         // u_mainPanel
         //
         resources.ApplyResources(this.u_mainPanel, "u_mainPanel");
         this.u_mainPanel.Controls.Add(this.u_normal);
         this.u_mainPanel.Controls.Add(this.u_subPanel);
         this.u_mainPanel.Controls.Add(this.u_nds);
         this.u_mainPanel.Controls.Add(this.u_treeNamePanel);
         this.u_mainPanel.Name = "u_mainPanel";
         //
         // u_treeNamePanel
         //
         this.u_treeNamePanel.Controls.Add(this.u_treeValue);
         this.u_treeNamePanel.Controls.Add(this.u_treeLabel);
         resources.ApplyResources(this.u_treeNamePanel, "u_treeNamePanel");
         this.u_treeNamePanel.Name = "u_treeNamePanel";
         //
         // AuthTypeCtrl
         //
         resources.ApplyResources(this, "$this");
         this.Controls.Add(this.u_mainPanel);
         this.Name = "AuthTypeCtrl";
         this.u_subPanel.ResumeLayout(false);
         this.u_mainPanel.ResumeLayout(false);
         this.u_mainPanel.PerformLayout();
         this.u_treeNamePanel.ResumeLayout(false);
         this.u_treeNamePanel.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      private void PopulateFromData(WIConfiguration config)
      {
         // Only u_nds is set: u_normal starts checked, and checking u_nds clears it because both
         // radios share u_mainPanel.
         u_nds.Checked     = config.AuthenticationConfiguration.ExplicitNDS.Enabled;
         u_treeValue.Text  = config.AuthenticationConfiguration.ExplicitNDS.TreeName;
      }

      private void PopulateFromData(IPNATransaction configTransaction)
      {
         Logon clientConfig =
            configTransaction.ClientConfiguration.LogonConfig;

         // NDS shows as selected if either Prompt or SingleSignOn supports it, but
         // UpdateConfiguration writes only Prompt.SupportNDS. For example, Prompt false and
         // SingleSignOn true loads as NDS, and saving then sets Prompt true while leaving
         // SingleSignOn as it was.
         u_nds.Checked = clientConfig.Prompt.SupportNDS ||
                         clientConfig.SingleSignOn.SupportNDS;
         u_treeValue.Text = clientConfig.Prompt.NDSDefaultTree;
      }

     /// <summary>
     /// MaintainAccessibility
     /// Apply accessibility information for controls that don't support default mappings
     /// </summary>
     private void MaintainAccessibility()
     {
       u_treeValue.AccessibleName = UIStringsHelper.TrimAccessibleName( u_treeLabel.Text );
     } 

      private void UpdateControlStates()
      {
         u_treeLabel.Enabled = u_nds.Checked;
         u_treeValue.Enabled = u_nds.Checked;

         // The credential format applies only to normal logon, so it is disabled while NDS is
         // chosen.
         u_CredentialFormatCtrl.Enabled = u_normal.Checked;
      }

      //
      // Event Handlers
      //

      private void PageDataChanged(object sender, EventArgs e)
      {
         // Run before raising DataChanged so listeners see the refreshed enabled states.
         UpdateControlStates();

         // Send message to our parent 
         DataChanged?.Invoke(sender, e);
      }
   }
}
