/*
 * Edits the domain list and UPN suffixes used by explicit authentication, inside a configuration
 * transaction. The credential format policy read from the configuration decides which of the two
 * sections is shown, loaded, validated and saved: DOMAIN_USERNAME drops the suffixes, UPN drops
 * the domain list, and ALL or any other value keeps both. OnLoad checkpoints the transaction and
 * populates the visible sections. On close, OK validates, writes the visible sections and commits,
 * while every other result rolls back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using UITests.Support;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
  [UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
  [UITestsIgnoreMember("u_iconMessage", IgnoreCategory.TabOrder)]
  [UITestsIgnoreClass(IgnoreCategory.HotKey)]
  public class WIDomainUPNForm : BasicForm
  {
    /// <summary>
    /// The policy is read from this transaction on each call, so the credential format it holds at
    /// that moment decides which sections are used.
    /// </summary>
    private ITransaction<WIConfiguration> m_configTransaction;
    private System.Windows.Forms.FlowLayoutPanel u_bodyPanel;
    private Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.DomainDisplay u_domainDisplay;
    private Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.UPNSuffixes u_upnSuffixes;
    /// <summary>
    /// Shown only when the suffix section is visible and the configuration has its domains
    /// restricted.
    /// </summary>
    private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_iconMessage;
    private System.ComponentModel.IContainer components = null;

    public WIDomainUPNForm()
    {
      InitializeComponent();            
    }

    /// <summary>
    /// Runs the parameterless constructor first so the controls exist; nothing is loaded until
    /// OnLoad.
    /// </summary>
    public WIDomainUPNForm(ITransaction<WIConfiguration> configTransaction)
      : this()
    {
      m_configTransaction = configTransaction;            
    }  

    #region Windows Form Designer generated code
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Designer generated code
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIDomainUPNForm));
        this.u_upnSuffixes = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.UPNSuffixes();
        this.u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.u_iconMessage = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
        this.u_domainDisplay = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.DomainDisplay();
        this.u_bodyPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // u_bottomPanel
        // 
        resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
        // 
        // u_upnSuffixes
        // 
        resources.ApplyResources(this.u_upnSuffixes, "u_upnSuffixes");
        this.u_upnSuffixes.Name = "u_upnSuffixes";
        // 
        // u_bodyPanel
        // 
        resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
        this.u_bodyPanel.Controls.Add(this.u_iconMessage);
        this.u_bodyPanel.Controls.Add(this.u_domainDisplay);
        this.u_bodyPanel.Controls.Add(this.u_upnSuffixes);
        this.u_bodyPanel.Name = "u_bodyPanel";
        // 
        // u_iconMessage
        // 
        resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
        this.u_iconMessage.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
        this.u_iconMessage.Name = "u_iconMessage";
        this.u_iconMessage.TabStop = false;
        // 
        // u_domainDisplay
        // 
        resources.ApplyResources(this.u_domainDisplay, "u_domainDisplay");
        this.u_domainDisplay.Name = "u_domainDisplay";
        // 
        // WIDomainUPNForm
        // 
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this.u_bodyPanel);
        this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
        this.Name = "WIDomainUPNForm";
        this.Controls.SetChildIndex(this.u_bottomPanel, 0);
        this.Controls.SetChildIndex(this.u_bodyPanel, 0);
        this.u_bodyPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
    #endregion

    /// <summary>
    /// Loads only the sections the format keeps, and sets visibility between the two loads.
    /// Example: UPN loads and shows only the suffixes, leaving the domain display unloaded and
    /// hidden.
    /// </summary>
    internal void PopulateFromData()
    {
        ExplicitUDPAuth configObj = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;      
       
        bool bDomainList = true;
        bool bUPNSuite = true;

        // ALL keeps both sections, DOMAIN_USERNAME drops the suffixes, UPN drops the
        // domain list; any other value keeps both.
        switch (GetSelectedCredentialFormat())
        {
            case CredentialFormat.ALL:
                break;

            case CredentialFormat.DOMAIN_USERNAME:
                bUPNSuite = false;
                break;

            case CredentialFormat.UPN:
                bDomainList = false;
                break;
        }

        if (bDomainList)
        {
            u_domainDisplay.PopulateFromData(configObj);
        }
              
       
        this.UpdateControlStates();

        if (bUPNSuite)
        {
            u_upnSuffixes.PopulateFromData(configObj);           
        }
    }


    /// <summary>
    /// Writes back only the sections the format keeps, so a hidden section's values in the
    /// configuration are left as they were.
    /// </summary>
    internal void UpdateConfiguration()
    {
        ExplicitUDPAuth configObj = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;      
    
        bool bDomainList = true;
        bool bUPNSuite = true;

        switch (GetSelectedCredentialFormat())
        {
            case CredentialFormat.ALL:
                break;

            case CredentialFormat.DOMAIN_USERNAME:
                bUPNSuite = false;
                break;

            case CredentialFormat.UPN:
                bDomainList = false;
                break;
        }

        if (bDomainList)
        {
            u_domainDisplay.UpdateConfiguration(configObj);          
        }
       
        if (bUPNSuite)
        {
            u_upnSuffixes.UpdateConfiguration(configObj);           
        }
      
    }


    #region Validation & Updating
    /// <summary>
    /// Example: DOMAIN_USERNAME hides the suffixes and the info message whatever DomainsRestricted
    /// is; ALL with DomainsRestricted true shows both sections and the message.
    /// </summary>
    private void UpdateControlStates()
    {        
        bool bSuffix = true;        
        bool bDomains = true;

        switch (GetSelectedCredentialFormat())
        {
            case CredentialFormat.ALL:
                break;

            case CredentialFormat.DOMAIN_USERNAME:
                bSuffix = false;
                break;

            case CredentialFormat.UPN:
                bDomains = false;              
                break;
        }

        ExplicitUDPAuth configObj = m_configTransaction.Configuration.AuthenticationConfiguration.ExplicitUDP;
        u_iconMessage.Visible = bSuffix && configObj.DomainsRestricted;

        u_domainDisplay.Visible = bDomains;
        u_upnSuffixes.Visible = bSuffix;

    }
    /// <summary>
    /// The domain display is checked first and the suffixes only if it passed, so one attempt
    /// reports at most one failing section; under UPN valid stays true until the suffix check.
    /// </summary>
    private bool ValidateInput()
    {
        bool valid = true;
        bool bSuffix = true;
        bool bDomains = true;

        switch (GetSelectedCredentialFormat())
        {
            case CredentialFormat.ALL:
                break;

            case CredentialFormat.DOMAIN_USERNAME:
                bSuffix = false;
                break;

            case CredentialFormat.UPN:
                bDomains = false;              
                break;
        }

        if (bDomains)
            valid = u_domainDisplay.ValidateInput();

        if (valid)
        {
            if (bSuffix)
                valid = u_upnSuffixes.ValidateInput();
        }
      
        return valid;
    }

    /// <summary>
    /// Each of the four switches calls this afresh rather than caching the policy.
    /// </summary>
    private CredentialFormat GetSelectedCredentialFormat()
    {
        AuthenticationConfiguration authConfig = m_configTransaction.Configuration.AuthenticationConfiguration;
        return authConfig.ExplicitUDP.CredentialFormatPolicy; 
           
    }
    #endregion

    #region Overrides / Events
   
    /// <summary>
    /// Checkpoints before PopulateFromData, so it comes before any control reads the configuration.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);      
      m_configTransaction.CreateCheckpoint();
      PopulateFromData();
    }

    /// <summary>
    /// base.OnClosing runs last, after e.Cancel has been set, so the base implementation sees the
    /// outcome of validation.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {     

      if (this.DialogResult == DialogResult.OK)
      {
        bool valid = ValidateInput();
        e.Cancel = !valid;
        if (valid)
        {          
          UpdateConfiguration();
          m_configTransaction.Commit();
        }
      }
      else
      {
        // Any result other than OK, including Cancel or None, rolls the transaction back.
        m_configTransaction.Rollback();
      }

      base.OnClosing(e);
    }
    #endregion   
  }
}
