using System;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.AccountSelfService;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Pages
{
   /// <summary>
   /// User Account Self-Service Settings property page.
   /// </summary>
   public class SelfServicePage : BasicPropertyPage
   {
      /// <summary>
      /// Page ID.
      /// </summary>
      private const string c_PageID = "WISnapIn:MANAGEAUTH.PAGE.SELFSERVICEPAGE";

      private ITransaction<WIConfiguration> m_configTransaction;

      private System.Windows.Forms.CheckBox u_PwdReset;
      private System.Windows.Forms.CheckBox u_Unlock;
      private Obrotro.WI.SnapIn.Forms.Controls.URLTextBox u_URLTextbox;
      private System.Windows.Forms.Label u_URLLabel;
      private Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender u_HelpExtender;
      private Obrotro.WI.SnapIn.Forms.Controls.AssistiveText u_assistiveText;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Public default constructor.  Only the Windows Forms Designer should call this.
      /// </summary>
      public SelfServicePage()
      {
         InitializeComponent();
         // The label text comes from resources during InitializeComponent, so this call must come
         // after it.
         MaintainAccessibility();
      }
      /// <summary>
      /// Maintain Accesibility - not in constructor because Accessible strings are loaded in InitializeComponent !
      /// </summary>
      private void MaintainAccessibility()
      {
         u_URLTextbox.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_URLLabel.Text);
      }

      /// <summary>
      /// The real CTOR we control.  Make the button groups so they act together
      /// and do what we need to.  So call the base class and do normal stuff.
      /// </summary>
      /// <param name="categoryPage">Our parent CategoryPage</param>
      /// <param name="configTransaction">Transaction</param>
      public SelfServicePage(CategoryPage categoryPage, ITransaction<WIConfiguration> configTransaction)
         : base(categoryPage, c_PageID)
      {
         InitializeComponent();
         // The password reset and unlock boxes are linked through ButtonHandler so they behave as
         // one group.
         ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_PwdReset, u_Unlock });
         u_assistiveText.HelpLinkClicked +=
            new EventHandler<Forms.Controls.AssistiveTextLinkClickedEventArgs>
                     (u_HelpExtender.AssistiveTextHelpLinkClicked);
         m_configTransaction = configTransaction;
         // This runs after the transaction is set, because the properties it reads go through
         // m_configTransaction.
         PopulateFromData();
      }

      #region BasicPropertyPage overrides

      /// <summary>
      /// Override so we can set the page state at the time.
      /// </summary>
      public override void PageActivate(Forms.Controls.PropertyEditor.EditorNavigation navigation)
      {
         //Update our states now that we are entering the page.
         UpdateControlStates();
      }

      /// <summary>
      /// Override this method to process and displays all input validation
      /// errors. The developer must set focus to the control holding the
      /// incorrect value when this method is called.
      /// </summary>
      /// <returns>True if all data is valid, otherwise false</returns>
      protected override bool ValidateInput()
      {
         //If allow self service password reset or account unlock is set, check the URL textbox.
         bool valid = true;
         // The URL is checked only when a self-service option is checked and enabled. A greyed-out
         // option does not require a URL.
         if ( ( u_PwdReset.Checked && u_PwdReset.Enabled ) || 
            ( u_Unlock.Checked && u_Unlock.Enabled ) )
         {
            // A prefix that is empty or only whitespace is rejected before the full URL is parsed,
            // so only one warning is shown.
            if ( UIStringsHelper.IsTrimmedEmpty(u_URLTextbox.Prefix ))
            {
               MessageBoxHelper.WarningBox( Strings.MessageBox_ManageAuth_AccountSelfServiceURLRequired_Message );
               valid = false;
            }
            //See if we need to test it.
            if ( valid )
            {
               if ( !Validator.IsValidAccountSelfServiceURL( u_URLTextbox.FullURL ) )
               {
                  MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_InvalidAccountSelfServiceURL_Message);
                  valid = false;
               }
            }
         }
         if ( valid) 
         {
            // Configuration is written only after the input passes, so a rejected URL never
            // reaches the transaction.
            UpdateConfiguration();
         }
         return valid;
      }

      /// <summary>
      /// Updates the configuration object with values in the UI.  Pass new values
      /// To the settings decorator outggoing object but don't save until they say so.
      /// </summary>
      protected override void UpdateConfiguration()
      {
         //Set stuff in the transaction
         SelfServiceConfiguration.AllowUserPasswordReset = u_PwdReset.Checked;
         SelfServiceConfiguration.AllowUserAccountUnlock = u_Unlock.Checked;
         // The URL is saved even when both options are off, which keeps whatever text is in the
         // box.
         SelfServiceConfiguration.AccountSelfServiceUrl = u_URLTextbox.FullURL;
      }
      #endregion

      #region private class properties
      /// <summary>
      /// Gets the account self service config decorator
      /// </summary>
      private AccountSelfServiceConfiguration SelfServiceConfiguration
      {
         get
         {
            return m_configTransaction.Configuration.AccountSelfServiceConfiguration;
         }
      }
      /// <summary>
      /// Authentication method = Normal
      /// </summary>
      private bool SelectedNormal
      {
         get
         {
            ExplicitNDSAuth ndsAuth =
               m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitNDS;
            // NDS disabled is taken to mean the normal (UDP) authentication method.
            return !ndsAuth.Enabled;   // we want the entry to be normal
                                       // normal authentication is UDP = Normal
         }
      }
      /// <summary>
      /// Change Password = Never
      /// </summary>
      private AllowChangePassword SelectedChangePassword
      {
         get
         {
            ExplicitUDPAuth normalAuth =
               m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;
            // Password reset is allowed only when this policy is Never; see UpdateControlStates.
            return normalAuth.PasswordChangePolicy;
         }
      }
      /// <summary>
      /// Credential format - not 2FA
      /// </summary>
      private CredentialFormat SelectedCredentialFormat
      {
         get
         {
            AuthenticationConfiguration authenticationConfiguration =
               m_configTransaction.Configuration.AuthenticationConfiguration;
            ExplicitUDPAuth normalAuth = authenticationConfiguration.ExplicitUDP;
            return normalAuth.CredentialFormatPolicy;
         }
      }
      #endregion

      #region data handling and control events

      /// <summary>
      /// Load data from the configuration transaction into the page's controls.
      /// </summary>
      private void PopulateFromData()
      {

         // Populate all fields from the configuration
         u_PwdReset.Checked = SelfServiceConfiguration.AllowUserPasswordReset;
         u_Unlock.Checked = SelfServiceConfiguration.AllowUserAccountUnlock;
         u_URLTextbox.FullURL = SelfServiceConfiguration.AccountSelfServiceUrl;
         UpdateControlStates();
      }

      /// <summary>
      /// Update the data in the controls on the page dependent on what they are
      /// set to.
      /// </summary>
      private void UpdateControlStates()
      {
         // Grey the controls for authentication method != normal
         bool enable =
            SelectedNormal &&
            SelectedChangePassword == AllowChangePassword.NEVER &&
            !(SelectedCredentialFormat == CredentialFormat.UNDEFINED);
         // Unlock ignores the change password policy, so it can stay enabled while reset is greyed
         // out.
         bool unlockEnabled =
            SelectedNormal
            && !(SelectedCredentialFormat == CredentialFormat.UNDEFINED);

         u_PwdReset.Enabled = enable;
         u_Unlock.Enabled = unlockEnabled;

         //Enable Account Self-Service URL when AllowUserPasswordReset or AllowUserAccountUnlock is enabled
         bool bEnabled = ( enable && u_PwdReset.Checked ) || ( unlockEnabled && u_Unlock.Checked );
         u_URLLabel.Enabled = bEnabled;
         u_URLTextbox.Enabled = bEnabled;

         // Update the textbox state to reflect the enabled state.
         u_URLTextbox.UpdateExampleEnabledState(bEnabled);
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
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelfServicePage));
         this.u_PwdReset = new System.Windows.Forms.CheckBox();
         this.u_Unlock = new System.Windows.Forms.CheckBox();
         this.u_URLTextbox = new Obrotro.WI.SnapIn.Forms.Controls.URLTextBox();
         this.u_URLLabel = new System.Windows.Forms.Label();
         this.u_HelpExtender = new Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender(this.components);
         this.u_assistiveText = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
         this.SuspendLayout();
         // 
         // u_PwdReset
         // 
         resources.ApplyResources(this.u_PwdReset, "u_PwdReset");
         this.u_PwdReset.Name = "u_PwdReset";
         this.u_PwdReset.UseVisualStyleBackColor = true;
         this.u_PwdReset.CheckedChanged += new System.EventHandler(this.PageDataChanged);
         // 
         // u_Unlock
         // 
         resources.ApplyResources(this.u_Unlock, "u_Unlock");
         this.u_Unlock.Name = "u_Unlock";
         this.u_Unlock.UseVisualStyleBackColor = true;
         this.u_Unlock.CheckedChanged += new System.EventHandler(this.PageDataChanged);
         // 
         // u_URLTextbox
         // 
         this.u_URLTextbox.CtxAccessibilityName = null;
         this.u_URLTextbox.FullURL = "";
         resources.ApplyResources(this.u_URLTextbox, "u_URLTextbox");
         this.u_URLTextbox.Name = "u_URLTextbox";
         this.u_URLTextbox.Prefix = "";
         this.u_URLTextbox.DataChanged += new System.EventHandler(this.PageDataChanged);
         // 
         // u_URLLabel
         // 
         resources.ApplyResources(this.u_URLLabel, "u_URLLabel");
         this.u_URLLabel.Name = "u_URLLabel";
         // 
         //  u_assistiveText
         // 
         resources.ApplyResources(this.u_assistiveText, "u_assistiveText");
         this.u_assistiveText.Name = "u_assistiveText";
         // 
         // SelfServicePage
         // 
         this.Controls.Add(this.u_assistiveText);
         this.Controls.Add(this.u_URLLabel);
         this.Controls.Add(this.u_URLTextbox);
         this.Controls.Add(this.u_Unlock);
         this.Controls.Add(this.u_PwdReset);
         this.Name = "SelfServicePage";
         this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
         resources.ApplyResources(this, "$this");
         this.ResumeLayout(false);
         this.PerformLayout();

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
         // States are refreshed first, so the URL field's enabled state is correct before the base
         // records the change.
         UpdateControlStates();
         base.PageDataChanged(sender, e);
      }
      #endregion
   }
}
