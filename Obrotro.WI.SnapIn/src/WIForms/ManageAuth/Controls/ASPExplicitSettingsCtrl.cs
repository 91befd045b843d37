using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;

using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
   /// <summary>
   /// Panel is part of ManageAuthentication and allows configuration of
   /// ASP Explicit authentication settings
   /// </summary>
   public class ASPExplicitSettingsCtrl : UserControl
   {
      #region Component Designer Variables
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;
      private System.Windows.Forms.ComboBox     u_2factorCombo;
      private System.Windows.Forms.Label        u_2factorLabel;
      private System.Windows.Forms.PictureBox u_infoRequiresRSAIcon;
      private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_infoRequiresRSALabel;
      private System.Windows.Forms.CheckBox     u_PasswordIntegration;
      private System.Windows.Forms.CheckBox     u_SendDomain;
      #endregion Component Designer Variables

      ///////////////////////////////////////////////////////////////////////////
      //
      // Constructor and Dispose code

      public ASPExplicitSettingsCtrl()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();

         // Maintain accessibility information
         MaintainAccessibility();

         // Show the system information icon
         u_infoRequiresRSAIcon.Image = SystemIcons.Information.ToBitmap();
      }

      ///////////////////////////////////////////////////////////////////////////
      //
      // Public API

      /// <summary>
      /// Populate the controls from the given data
      /// </summary>
      /// <param name="explicitAuth">reference to explicit authentication object</param>
      internal void PopulateFromData(ExplicitAuth explicitAuth)
      {
         //
         // Two Factor Authentication
         //
         u_2factorCombo.Items.Clear();
         // The fixed options in fixed order; a custom entry is appended only when the config names
         // one.
         u_2factorCombo.Items.Add(TwoFactorAuthOption.Disable);
         u_2factorCombo.Items.Add(TwoFactorAuthOption.SecurID);
         u_2factorCombo.Items.Add(TwoFactorAuthOption.SafeWord);

         TwoFactorAuthOption selectedOption = TwoFactorAuthOption.FromExplicitAuth(explicitAuth);
         // A named custom option makes the combo editable, so the custom name can be typed or
         // changed.
         if (explicitAuth.CustomTwoFactor.Name != null)
         {
            // Custom is a shared instance, so setting its Text here affects every user of that
            // option.
            TwoFactorAuthOption.Custom.Text = explicitAuth.CustomTwoFactor.Name;
            u_2factorCombo.Items.Add(TwoFactorAuthOption.Custom);
            u_2factorCombo.DropDownStyle = ComboBoxStyle.DropDown;
         }
         // If the option from FromExplicitAuth is not in the list, no item ends up selected.
         u_2factorCombo.SelectedItem = selectedOption;

         u_SendDomain.Checked = explicitAuth.SecurID.UseFullyQualifiedUserNames;
         u_PasswordIntegration.Checked = explicitAuth.SecurID.PasswordIntegration;
      }


      /// <summary>
      /// Update the configuration with the control data
      /// </summary>
      /// <param name="siteConfig">reference to site configuration object</param>
      /// <param name="explicitAuth">reference to explicit authentication object</param>
      internal void UpdateConfiguration(AuthenticationConfiguration siteConfig, ExplicitAuth explicitAuth)
      {
         TwoFactorAuthOption twoFactorOption = (TwoFactorAuthOption)u_2factorCombo.SelectedItem;
         // An editable combo can hold typed text that matches no item; blank text is treated as
         // Disable.
         bool twoFactorEmpty = UIStringsHelper.IsTrimmedEmpty(u_2factorCombo.Text);
         
         // Determine 2-factor auth setting
         if (twoFactorOption == TwoFactorAuthOption.SafeWord)
         {
            // Only the chosen method is enabled here; switching off the others is left to the
            // ExplicitAuth model.
            explicitAuth.SafeWord.Enabled = true;
         }
         else if (twoFactorOption == TwoFactorAuthOption.SecurID)
         {
            explicitAuth.SecurID.Enabled = true;
         }
         else if (twoFactorOption == TwoFactorAuthOption.Disable ||
                  twoFactorEmpty)
         {
            explicitAuth.DisableTwoFactor();
         }
         else // 3rd party is selected
         {
            // Any other selection or typed text is saved as the custom method's name.
            explicitAuth.CustomTwoFactor.Name = u_2factorCombo.Text;
            explicitAuth.CustomTwoFactor.Enabled = true;
         }

         // Saved even when SecurID is not the selected option, because the checkbox keeps its last
         // value while disabled.
         explicitAuth.SecurID.UseFullyQualifiedUserNames = u_SendDomain.Checked;
         explicitAuth.SecurID.PasswordIntegration = u_PasswordIntegration.Checked;

         // Window password integration requires ExplicitUDP
         //
         if (IsUsingWindowsPasswordIntegration)
         {
            // Windows password integration needs ExplicitUDP, so it is switched on; it is never
            // switched off here.
            siteConfig.ExplicitUDP.Enabled = true;
         }
      }

      ///////////////////////////////////////////////////////////////////////////
      //
      // Public Properties

      internal TwoFactorAuthOption TwoFactorOption
      {
         get { return (TwoFactorAuthOption)u_2factorCombo.SelectedItem; }
      }

      /// <summary>
      /// The checkbox is enabled only while SecurID is selected, so a checked but disabled box does
      /// not count.
      /// </summary>
      internal bool IsUsingWindowsPasswordIntegration
      {
         get
         {
            return u_PasswordIntegration.Checked && u_PasswordIntegration.Enabled;
         }
      }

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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ASPExplicitSettingsCtrl));
         this.u_infoRequiresRSAIcon = new System.Windows.Forms.PictureBox();
         this.u_infoRequiresRSALabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
         this.u_PasswordIntegration = new System.Windows.Forms.CheckBox();
         this.u_SendDomain = new System.Windows.Forms.CheckBox();
         this.u_2factorCombo = new System.Windows.Forms.ComboBox();
         this.u_2factorLabel = new System.Windows.Forms.Label();
         ((System.ComponentModel.ISupportInitialize)(this.u_infoRequiresRSAIcon)).BeginInit();
         this.SuspendLayout();

         //
         // u_infoRequiresRSAIcon
         //
         resources.ApplyResources(this.u_infoRequiresRSAIcon, "u_infoRequiresRSAIcon");
         this.u_infoRequiresRSAIcon.Name = "u_infoRequiresRSAIcon";
         this.u_infoRequiresRSAIcon.TabStop = false;

         //
         // u_infoRequiresRSALabel
         //
         this.u_infoRequiresRSALabel.AccessibleName = null;
         this.u_infoRequiresRSALabel.BackColor = SystemColors.Control;
         this.u_infoRequiresRSALabel.LinkArea = new LinkArea(0, 0);
         resources.ApplyResources(this.u_infoRequiresRSALabel, "u_infoRequiresRSALabel");
         this.u_infoRequiresRSALabel.Multiline = true;
         this.u_infoRequiresRSALabel.Name = "u_infoRequiresRSALabel";
         this.u_infoRequiresRSALabel.TextAlign = ContentAlignment.MiddleLeft;
         this.u_infoRequiresRSALabel.TruncatedToolTipText = null;
         this.u_infoRequiresRSALabel.UntruncatedToolTipText = null;
         //
         // u_PasswordIntegration
         //
         resources.ApplyResources(this.u_PasswordIntegration, "u_PasswordIntegration");
         this.u_PasswordIntegration.Name = "u_PasswordIntegration";
         this.u_PasswordIntegration.CheckedChanged += new EventHandler(PageDataChanged);
         //
         // u_SendDomain
         //
         resources.ApplyResources(this.u_SendDomain, "u_SendDomain");
         this.u_SendDomain.Name = "u_SendDomain";
         this.u_SendDomain.CheckedChanged += new EventHandler(PageDataChanged);
         //
         // u_2factorCombo
         //
         resources.ApplyResources(this.u_2factorCombo, "u_2factorCombo");
         this.u_2factorCombo.DropDownStyle = ComboBoxStyle.DropDownList;
         this.u_2factorCombo.Name = "u_2factorCombo";
         this.u_2factorCombo.SelectedIndexChanged += new EventHandler(PageDataChanged);
         //
         // u_2factorLabel
         //
         resources.ApplyResources(this.u_2factorLabel, "u_2factorLabel");
         this.u_2factorLabel.Name = "u_2factorLabel";

         //
         // ASPExplicitSettingsCtrl
         //
         this.Controls.Add(this.u_infoRequiresRSAIcon);
         this.Controls.Add(this.u_infoRequiresRSALabel);
         this.Controls.Add(this.u_PasswordIntegration);
         this.Controls.Add(this.u_SendDomain);
         this.Controls.Add(this.u_2factorCombo);
         this.Controls.Add(this.u_2factorLabel);
         this.Name = "ASPExplicitSettingsCtrl";
         resources.ApplyResources(this, "$this");
         ((System.ComponentModel.ISupportInitialize)(this.u_infoRequiresRSAIcon)).EndInit();
         this.ResumeLayout(false);

      }
      
      /// <summary>
      /// MaintainAccessibility
      /// Apply accessibility information for controls that don't support default mappings
      /// </summary>
      private void MaintainAccessibility()
      {
        u_2factorCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_2factorLabel.Text);
      }

      /// <summary> 
      /// Enable or show the controls that depend on the 2-factor auth selection
      /// </summary>
      private void UpdateControlStates()
      {
         // Reference comparison: it works because the combo holds the shared TwoFactorAuthOption
         // instances.
         bool securIDSelected = (u_2factorCombo.SelectedItem == TwoFactorAuthOption.SecurID);

         // you can only choose these based on the 2-factor auth selection
         //
         u_PasswordIntegration.Enabled = securIDSelected;
         u_SendDomain.Enabled = securIDSelected;

         // additional options are required with desired settings.
         bool isUsingWindowsPasswordIntegration = (securIDSelected && u_PasswordIntegration.Checked);
         // The notice shows only when SecurID and password integration are both in effect.
         u_infoRequiresRSAIcon.Visible = isUsingWindowsPasswordIntegration;
         u_infoRequiresRSALabel.Visible = isUsingWindowsPasswordIntegration;
      }

      //
      // Event Handlers
      //

      /// <summary>
      /// UpdateControlStates whenever a data changed event is received and call our parent method
      /// </summary>
      /// <param name="sender">reference to sender object</param>
      /// <param name="e">EventArgs</param>
      private void PageDataChanged(object sender, EventArgs e)
      {
         // Control states are refreshed before the parent hears of the change, so the parent reads
         // IsUsingWindowsPasswordIntegration as it now stands.
         UpdateControlStates();

         // Send message to our parent 
         if (DataChanged != null)
            DataChanged(sender, e);
      }
      
   }
}
