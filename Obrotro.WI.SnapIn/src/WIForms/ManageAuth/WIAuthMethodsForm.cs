/*
 * Edits which authentication methods a site uses, working inside a configuration transaction.
 * OnLoad takes a checkpoint and fills the all-methods control from the authentication
 * configuration and a shared AuthsCollection. The Properties button first writes the control's
 * choices back, then opens a property dialog built from pages that the page builder derives from
 * the same collection. On an OK close the form checks that at least one method is enabled, writes
 * the choices and commits; on Cancel it rolls back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
  public class WIAuthMethodsForm : BasicForm
  {
    /// <summary>
    /// Used for the window title and passed to every property dialog this form opens.
    /// </summary>
    private string m_siteName;
    /// <summary>
    /// Shared with the page builder and each property dialog; it is checkpointed in OnLoad and
    /// committed or rolled back in OnClosing.
    /// </summary>
    private ITransaction<WIConfiguration> m_configTransaction;
    /// <summary>
    /// One instance serves the all-methods control, the page builder and UpdateControlStates, so a
    /// method's Enabled flag set through any of them is what the others read.
    /// </summary>
    private AuthsCollection m_collection;
    /// <summary>
    /// Replaced by a new dialog on each Properties click.
    /// </summary>
    private Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs.AuthPropertyDialog m_propertyDialog;
    /// <summary>
    /// Created once in the constructor and asked for a fresh set of pages on each Properties click.
    /// </summary>
    private Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs.AuthPageBuilder m_AuthPageBuilder;

    public WIAuthMethodsForm()
    {
      InitializeComponent();
    }
    
    /// <summary>
    /// Runs the parameterless constructor first so the designer controls exist before the title,
    /// builder and event hookup touch them; the collection is created before the builder because
    /// the builder is given it.
    /// </summary>
    public WIAuthMethodsForm(string siteName, ITransaction<WIConfiguration> configTransaction) : this()
    {
       m_configTransaction = configTransaction;
       m_siteName = siteName;

       m_collection = new AuthsCollection();
       this.FormTitle = Obrotro.WI.SnapIn.Util.UIStringsHelper.CreateWindowTitle(this.FormTitle, m_siteName);

       m_AuthPageBuilder = new Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs.WIASPAuthPageBuilder(m_configTransaction, m_collection);
       // Keeps the Properties button in step whenever the control reports that the set of enabled
       // methods changed.
       u_allMethods.UpdateMethods += new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.AllMethodsCtrl.MethodsChanged(UpdateControlStates);      
      
    }

    /// <summary>
    /// Loads the control from the configuration and the shared collection, then gives it focus.
    /// </summary>
    private void PopulateFromData()
    {
      //the collection is done in the creation function now.
      u_allMethods.PopulateFromData(m_configTransaction.Configuration.AuthenticationConfiguration, m_collection);
  
      this.ActiveControl = u_allMethods;
    }
    private void UpdateControlStates()
    {
      // True if any of the five methods is enabled: only Anonymous enabled gives an enabled
      // button, none enabled disables it.
      u_properties.Enabled = (m_collection.Explicit.Enabled || m_collection.Passthru.Enabled ||
                              m_collection.PassthruSmartcard.Enabled || m_collection.Smartcard.Enabled ||
                              m_collection.Anonymous.Enabled);

    }

    #region Validation, Updating and Commit/Rollback
    /// <summary>
    /// Fails with a warning when the control reports zero enabled methods; any other count passes.
    /// </summary>
    private bool ValidateInput()
    {
      bool valid = true;

      // authentication method
      if (u_allMethods.EnabledMethodsCount()==0)
      {
        Obrotro.WI.SnapIn.Util.MessageBoxHelper.WarningBox(Obrotro.WI.SnapIn.Resources.Strings.MessageBox_ManageAuth_NoMethodSelected_Message);
        valid = false;
      }

      return valid;
    }
    /// <summary>
    /// Copies the control's state into the configuration and collection; called before the property
    /// pages are built and again on an OK close.
    /// </summary>
    private void UpdateConfiguration()
    {
        u_allMethods.UpdateConfiguration(m_configTransaction.Configuration, m_collection);      
    }

    /// <summary>
    /// Reverts the transaction when the form is cancelled.
    /// </summary>
    private void Rollback()
    {
      m_configTransaction.Rollback();
    }
    /// <summary>
    /// Handed to each AuthPropertyDialog as its commit delegate; it reports success without
    /// touching the transaction, whose commit by this form happens in OnClosing.
    /// </summary>
    private bool Commit()
    {
        return true;
    }
    #endregion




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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIAuthMethodsForm));
        this.u_properties = new System.Windows.Forms.Button();
        this.u_allMethods = new Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.AllMethodsCtrl();
        this.u_bar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
        this.u_notSuppDesktop = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
        this.assistiveText = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
        this.SuspendLayout();
        // 
        // u_bottomPanel
        // 
        resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
        // 
        // u_properties
        // 
        resources.ApplyResources(this.u_properties, "u_properties");
        this.u_properties.Name = "u_properties";
        this.u_properties.UseVisualStyleBackColor = true;
        this.u_properties.Click += new System.EventHandler(this.u_properties_Click);
        // 
        // u_allMethods
        // 
        resources.ApplyResources(this.u_allMethods, "u_allMethods");
        this.u_allMethods.Name = "u_allMethods";
        // 
        // u_bar
        // 
        resources.ApplyResources(this.u_bar, "u_bar");
        this.u_bar.Name = "u_bar";
        this.u_bar.TabStop = false;
        // 
        // u_notSuppDesktop
        // 
        this.u_notSuppDesktop.AccessibleName = null;
        this.u_notSuppDesktop.BackColor = System.Drawing.SystemColors.Control;
        this.u_notSuppDesktop.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
        resources.ApplyResources(this.u_notSuppDesktop, "u_notSuppDesktop");
        this.u_notSuppDesktop.Multiline = true;
        this.u_notSuppDesktop.Name = "u_notSuppDesktop";
        this.u_notSuppDesktop.TruncatedToolTipText = null;
        this.u_notSuppDesktop.UntruncatedToolTipText = null;
        // 
        // assistiveText
        // 
        resources.ApplyResources(this.assistiveText, "assistiveText");
        this.assistiveText.Name = "assistiveText";
        // 
        // WIAuthMethodsForm
        // 
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this.assistiveText);
        this.Controls.Add(this.u_notSuppDesktop);
        this.Controls.Add(this.u_bar);
        this.Controls.Add(this.u_properties);
        this.Controls.Add(this.u_allMethods);
        this.u_helpExtender.SetHelpTopic(this, HelpTopic.configuringAuthentication);
        this.Name = "WIAuthMethodsForm";
        this.Controls.SetChildIndex(this.u_bottomPanel, 0);
        this.Controls.SetChildIndex(this.u_allMethods, 0);
        this.Controls.SetChildIndex(this.u_properties, 0);
        this.Controls.SetChildIndex(this.u_bar, 0);
        this.Controls.SetChildIndex(this.u_notSuppDesktop, 0);       
        this.Controls.SetChildIndex(this.assistiveText, 0);
        this.ResumeLayout(false);
        

    }

    #endregion
    #endregion

    #region Overrides / Events

    /// <summary>
    /// The checkpoint is taken before PopulateFromData, so it comes before this form reads or
    /// writes the configuration.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);      
      m_configTransaction.CreateCheckpoint();
      PopulateFromData();
    }  
    #endregion

    private System.Windows.Forms.Button u_properties;
    private Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls.AllMethodsCtrl u_allMethods;
    private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_notSuppDesktop;
    private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_bar;
    private Obrotro.WI.SnapIn.Forms.Controls.AssistiveText assistiveText;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Writes the current choices first so the pages are built from them; each click builds new
    /// pages, a new dialog, and subscribes that dialog to the builder's page-change requests.
    /// </summary>
    private void u_properties_Click(object sender, EventArgs e)
    {
      UpdateConfiguration();

      IList<BasicPropertyPage> pages = m_AuthPageBuilder.BuildPages();        
      m_propertyDialog = new Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs.AuthPropertyDialog(m_siteName, Commit, m_configTransaction, pages);
      m_AuthPageBuilder.ChangePageRequest += new Obrotro.WI.SnapIn.WIForms.ManageAuth.PropertyDialogs.AuthPropertyDialog.ChangePageRequestHandler(m_propertyDialog.OnChangePageRequest);
      // Modal and owned by this form, so the form waits here until the dialog closes.
      m_propertyDialog.ShowDialog(this);
      
    }

    /// <summary>
    /// With OK, a failed validation sets e.Cancel and the form stays open; Cancel rolls back; any
    /// other DialogResult neither commits nor rolls back.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {        
      base.OnClosing(e);

      if (this.DialogResult == DialogResult.OK)
      {
          bool valid = ValidateInput();
          e.Cancel = !valid;
          if (valid)
          {
              UpdateConfiguration();
              if (!m_configTransaction.Commit())
              {
                  return;
              }
          }       
      }
      else if (this.DialogResult == DialogResult.Cancel) {
          Rollback();
      }
    }
  }
}
