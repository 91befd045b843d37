using System;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.PNAClient.Authentication;
using Obrotro.WI.SnapIn.Resources;


namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages
{
   /// <summary>
   /// Page which define property page at Server Farm->ManageAuth->ObrotroPasswordManager Settings->PasswordManager Settings.
   /// </summary>
   public class PNAPasswordPage : BasicPropertyPage
   {
      /// <summary>
      /// Page ID.
      /// </summary>
      private const string c_PageID = "WISnapIn:MANAGEAUTH.PAGES.PNAPASSWORDPAGE";
 
      #region local variables

      /// <summary>
      /// Transaction
      /// </summary>
      private IPNATransaction m_configTransaction;

      private System.Windows.Forms.CheckBox u_ChangePassword;
      private System.Windows.Forms.GroupBox u_SaveGroup;
      private System.Windows.Forms.GroupBox u_ChangeGroup;
      private System.Windows.Forms.RadioButton u_Direct;
      private System.Windows.Forms.RadioButton u_Proxy;
      private System.Windows.Forms.CheckBox u_PromptSettings;
      private System.Windows.Forms.RadioButton u_DirectWithFallback;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      #endregion local variables
      #region initialization

      /// <summary>
      /// Public default constructor.  Only the Windows Forms Designer should call this.
      /// </summary>
      public PNAPasswordPage()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Page Constructor
      /// </summary>
      /// <param name="categoryPage">Parent Category page</param>
      /// <param name="configTransaction">Transaction</param>
      public PNAPasswordPage(CategoryPage categoryPage, IPNATransaction configTransaction)
         : base(categoryPage, c_PageID)
      {
         InitializeComponent();
         m_configTransaction = configTransaction;
         // Controls are built before this call, so loading config here fills live controls; the
         // transaction must be set first, since loading reads it.
         PopulateFromData();
      }

      #endregion initialization
      #region properties

      #region configuration configurable properties

      /// <summary>
      /// Indicate how the users can change their passwords.
      /// </summary>
      private AllowChangePassword AllowChangePassword
      {
         get
         {
            AllowChangePassword change = AllowChangePassword.EXPIRED_ONLY;
            // An unchecked box maps to EXPIRED_ONLY, not NEVER, so this page can never write NEVER
            // back to the client settings.
            if (u_ChangePassword.Checked)
            {
               change = AllowChangePassword.ALWAYS;
            }
            return change;
         }
      }

      /// <summary>
      /// Gets the change password method. The change password method.
      /// </summary>
      /// <value>The change password method.</value>
      private ChangePasswordMethod ChangePasswordMethod
      {
         get
         {
            // Direct is the result when no radio button is checked. DIRECT_WITH_FALLBACK is tested
            // last, so it wins if more than one is somehow checked.
            ChangePasswordMethod method = ChangePasswordMethod.DIRECT_ONLY;
            if (u_Proxy.Checked)
            {
               method = ChangePasswordMethod.PROXY;
            }
            if (u_DirectWithFallback.Checked)
            {
               method = ChangePasswordMethod.DIRECT_WITH_FALLBACK;
            }
            return method;
         }
      }

      #endregion configuration configurable properties

      #endregion properties

      #region BasicPropertyPage implementation

      /// <summary>
      /// Override this method to process and displays all input validation
      /// errors. The developer must set focus to the control holding the
      /// incorrect value when this method is called.
      /// </summary>
      /// <returns>True if all data is valid, otherwise false</returns>
      protected override bool ValidateInput()
      {
         // Writing happens during validation, and this page always reports its input as valid.
         UpdateConfiguration();
         return true;
      }

      /// <summary>
      /// Updates the configuration object with values in the UI. The derived
      /// page needs to override this method to commit all controls' data to
      /// the configuration object that is to be saved.
      /// </summary>
      protected override void UpdateConfiguration()
      {
         // SaveMyPassword.
         m_configTransaction.ClientConfiguration.LogonConfig.Prompt.
            EnableSavePassword = u_PromptSettings.Checked;

         // Allow change password
         m_configTransaction.ClientConfiguration.ChangePassword.
            AllowChangePassword = AllowChangePassword;

         // The method is written even when the change box is unchecked and the radio buttons are
         // disabled, so a stale choice is kept.
         m_configTransaction.ClientConfiguration.ChangePassword.
            ChangePasswordMethod = ChangePasswordMethod;

      }

      #endregion BasicPropertyPage implementation

      #region data handling and control events
      /// <summary>
      /// Load data from the configuration transaction into the page's controls.
      /// </summary>
      private void PopulateFromData()
      {
         // Save Password
         u_PromptSettings.Checked =
            m_configTransaction.ClientConfiguration.LogonConfig.Prompt.EnableSavePassword;

         // The change group is shown on every load, whatever its designer visibility.
         u_ChangeGroup.Visible = true;

         // Allow Change Password
         ExplicitUDPAuth explicitUdpAuth = 
            m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;
         // The checkbox is read from the server-side UDP policy, but the save path writes the
         // client ChangePassword setting. Any policy other than Always loads as unchecked.
         u_ChangePassword.Checked = explicitUdpAuth.PasswordChangePolicy ==
            AllowChangePassword.ALWAYS;

         ChangePasswordMethod method =
            m_configTransaction.ClientConfiguration.ChangePassword.ChangePasswordMethod;

         // Each assignment raises CheckedChanged and so UpdateControlStates; at that point the
         // later buttons still hold their old state.
         u_Direct.Checked = (method == ChangePasswordMethod.DIRECT_ONLY);

         u_Proxy.Checked = (method == ChangePasswordMethod.PROXY);

         u_DirectWithFallback.Checked =
            (method == ChangePasswordMethod.DIRECT_WITH_FALLBACK);

         // This runs last so the enabled states, and any forced switch to Proxy, reflect the fully
         // loaded values.
         UpdateControlStates();
      }


      /// <summary>
      /// Updates the change password control states.
      /// </summary>
      private void UpdateControlStates()
      {
         // The three method buttons are enabled only while changing passwords is allowed.
         bool enabled = u_ChangePassword.Checked;

         u_Direct.Enabled = enabled;
         u_Proxy.Enabled = enabled;
         u_DirectWithFallback.Enabled = enabled;

         if (enabled)
         {
            // With NDS enabled, only Proxy stays selectable; both direct variants are greyed.
            u_Direct.Enabled = !m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitNDS.Enabled;
            u_DirectWithFallback.Enabled = !m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitNDS.Enabled;

            // A checked but disabled direct option would be saved as is, so Proxy is forced.
            // Setting it fires CheckedChanged and reenters this method; the second pass finds
            // Proxy checked and does not recurse further.
            if (( u_Direct.Checked && !u_Direct.Enabled ) || 
               (u_DirectWithFallback.Checked && !u_DirectWithFallback.Enabled))
            {
               // Force the fallback setting to be allowed for NDS enabled farms when 
               // this method has to be supported
               u_Proxy.Checked = true;
               // The forced Proxy choice is written to the transaction right away, even if the
               // user never presses Apply.
               UpdateConfiguration();
            }
         }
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PNAPasswordPage));
         this.u_ChangePassword = new System.Windows.Forms.CheckBox();
         this.u_SaveGroup = new System.Windows.Forms.GroupBox();
         this.u_PromptSettings = new System.Windows.Forms.CheckBox();
         this.u_ChangeGroup = new System.Windows.Forms.GroupBox();
         this.u_Direct = new System.Windows.Forms.RadioButton();
         this.u_DirectWithFallback = new System.Windows.Forms.RadioButton();
         this.u_Proxy = new System.Windows.Forms.RadioButton();
         this.u_SaveGroup.SuspendLayout();
         this.u_ChangeGroup.SuspendLayout();
         this.SuspendLayout();
         // 
         // u_ChangePassword
         // 
         this.u_ChangePassword.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
         resources.ApplyResources(this.u_ChangePassword, "u_ChangePassword");
         this.u_ChangePassword.Name = "u_ChangePassword";
         this.u_ChangePassword.CheckedChanged += new System.EventHandler(this.PageDataChanged);
         // 
         // u_SaveGroup
         // 
         this.u_SaveGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this.u_SaveGroup.Controls.Add(this.u_PromptSettings);
         resources.ApplyResources(this.u_SaveGroup, "u_SaveGroup");
         this.u_SaveGroup.Name = "u_SaveGroup";
         this.u_SaveGroup.TabStop = false;
         // 
         // u_PromptSettings
         // 
         this.u_PromptSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
         resources.ApplyResources(this.u_PromptSettings, "u_PromptSettings");
         this.u_PromptSettings.Name = "u_PromptSettings";
         this.u_PromptSettings.UseVisualStyleBackColor = true;
         this.u_PromptSettings.CheckedChanged += new System.EventHandler(this.PageDataChanged);
         // 
         // u_ChangeGroup
         // 
         this.u_ChangeGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this.u_ChangeGroup.Controls.Add(this.u_Direct);
         this.u_ChangeGroup.Controls.Add(this.u_DirectWithFallback);
         this.u_ChangeGroup.Controls.Add(this.u_Proxy);
         this.u_ChangeGroup.Controls.Add(this.u_ChangePassword);
         resources.ApplyResources(this.u_ChangeGroup, "u_ChangeGroup");
         this.u_ChangeGroup.Name = "u_ChangeGroup";
         this.u_ChangeGroup.TabStop = false;
         // 
         // u_Direct
         // 
         resources.ApplyResources(this.u_Direct, "u_Direct");
         this.u_Direct.Name = "u_Direct";
         this.u_Direct.UseVisualStyleBackColor = true;
         this.u_Direct.CheckedChanged += new System.EventHandler(this.PageDataChanged);
         // 
         // u_DirectWithFallback
         // 
         resources.ApplyResources(this.u_DirectWithFallback, "u_DirectWithFallback");
         this.u_DirectWithFallback.Name = "u_DirectWithFallback";
         this.u_DirectWithFallback.UseVisualStyleBackColor = true;
         this.u_DirectWithFallback.CheckedChanged += new System.EventHandler(this.PageDataChanged);
         // 
         // u_Proxy
         // 
         resources.ApplyResources(this.u_Proxy, "u_Proxy");
         this.u_Proxy.Name = "u_Proxy";
         this.u_Proxy.UseVisualStyleBackColor = true;
         this.u_Proxy.CheckedChanged += new System.EventHandler(this.PageDataChanged);
         // 
         // PNAPasswordPage
         // 
         this.Controls.Add(this.u_ChangeGroup);
         this.Controls.Add(this.u_SaveGroup);
         this.Name = "PNAPasswordPage";
         this.PagePriority = 10;
         this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
         resources.ApplyResources(this, "$this");
         this.VisibleChanged += new System.EventHandler(this.EnteredPage);
         this.u_SaveGroup.ResumeLayout(false);
         this.u_ChangeGroup.ResumeLayout(false);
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
         // States are refreshed before the base is notified, so the base sees the controls after
         // any forced Proxy switch.
         UpdateControlStates();
         base.PageDataChanged(sender, e);
      }
      #endregion

      #region EnteredPage
      /// <summary>
      /// Called when [entered page].
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The event.</param>
      protected void EnteredPage(object sender, EventArgs e)
      {
         // VisibleChanged fires both when the page is shown and when it is hidden, so the controls
         // reload from the transaction both times. Unsaved edits are lost unless
         // UpdateConfiguration has already run.
         PopulateFromData();
      }
      #endregion
   }

}
