using System;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages
{
   /// <summary>
   /// Page which define property page at Obrotro Password Manager Settings.
   /// </summary>
   public class RoamingPage: BasicPropertyPage
   {
      /// <summary>
      /// Page ID.
      /// </summary>
      private const string c_PageID = "WISnapIn:MANAGEAUTH.PAGES.ROAMINGPAGE";
      /// <summary>
      /// Local variables.
      /// </summary>
      private IPNATransaction m_configTransaction;

      private Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.PNASmartcardSettingsCtrl u_SmartcardSettings;
      private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_PageDesc;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      #region initialization

      /// <summary>
      /// Public default constructor.  Only the Windows Forms Designer should call this.
      /// </summary>
      public RoamingPage()
      {
         // The designer constructor leaves the transaction null, so PopulateFromData must not run
         // from it.
         InitializeComponent();
      }

      /// <summary>
      /// CTOR.
      /// </summary>
      /// <param name="categoryPage">CategoryPage that we are loading in</param>
      /// <param name="configTransaction">Transaction</param>
      public RoamingPage(CategoryPage categoryPage, IPNATransaction configTransaction)
         : base(categoryPage, c_PageID)
      {
         InitializeComponent();
         m_configTransaction = configTransaction;
         // This must follow the transaction assignment, because loading dereferences the
         // transaction.
         PopulateFromData();
      }

      #endregion initialization

      #region BasicPropertyPage implementation
      /// <summary>
      /// Validate the input on the page.
      /// </summary>
      /// <returns></returns>
      protected override bool ValidateInput()
      {
         // Smart card values are always accepted; any checking is left to the control itself.
         UpdateConfiguration();
         return true;
      }

      /// <summary>
      /// Updates the configuration.
      /// </summary>
      protected override void UpdateConfiguration()
      {
         // The control writes directly into the SmartcardPrompt object taken from the
         // transaction's client logon configuration.
         u_SmartcardSettings.UpdateConfiguration(m_configTransaction.ClientConfiguration.LogonConfig.SmartcardPrompt);
      }

      #endregion BasicPropertyPage implementation

      #region data handling and control events

      /// <summary>
      /// Load data from the configuration transaction into the page's controls.
      /// </summary>
      private void PopulateFromData()
      {
         u_SmartcardSettings.PopulateFromData(m_configTransaction.ClientConfiguration.LogonConfig.SmartcardPrompt);
      }

      #endregion data handling and control events

      #region VS Designer generated code
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoamingPage));
         this.u_SmartcardSettings = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.PNASmartcardSettingsCtrl();
         this.u_PageDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
         this.SuspendLayout();
         // 
         // u_SmartcardSettings
         // 
         resources.ApplyResources(this.u_SmartcardSettings, "u_SmartcardSettings");
         this.u_SmartcardSettings.Name = "u_SmartcardSettings";
         this.u_SmartcardSettings.DataChanged += new System.EventHandler(this.PageDataChanged);
         // 
         // u_PageDesc
         // 
         this.u_PageDesc.AccessibleName = null;
         resources.ApplyResources(this.u_PageDesc, "u_PageDesc");
         this.u_PageDesc.BackColor = System.Drawing.SystemColors.Control;
         this.u_PageDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
         this.u_PageDesc.Multiline = true;
         this.u_PageDesc.Name = "u_PageDesc";
         this.u_PageDesc.TruncatedToolTipText = null;
         this.u_PageDesc.UntruncatedToolTipText = null;
         // 
         // RoamingPage
         // 
         this.Controls.Add(this.u_PageDesc);
         this.Controls.Add(this.u_SmartcardSettings);
         this.Name = "RoamingPage";
         this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
         resources.ApplyResources(this, "$this");
         this.ResumeLayout(false);

      }
      #endregion VS Designer generated code

      #region PageDataChanged
      /// <summary>
      /// Page Data Changed.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The event.</param>
      protected override void PageDataChanged(object sender, EventArgs e)
      {
         // This override only forwards to the base, so smart card changes trigger no state refresh
         // here.
         base.PageDataChanged(sender, e);
      }
      #endregion
   }
}
