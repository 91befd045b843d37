using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;


namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
  partial class AddFarmForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Label u_FarmNameLabel;
    private System.Windows.Forms.TextBox m_FarmNameTextBox;
    protected ServersCtrl u_ServersCtrl;
    protected Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_ServersSeparator;
    private System.Windows.Forms.Panel u_farmNamePanel;
    protected FarmSettingsCtrl u_FarmSettingsCtrl;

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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddFarmForm));
        this.u_FarmNameLabel = new System.Windows.Forms.Label();
        this.m_FarmNameTextBox = new System.Windows.Forms.TextBox();
        this.u_ServersCtrl = new Obrotro.WI.SnapIn.WIForms.ManageFarms.ServersCtrl();
        this.u_ServersSeparator = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
        this.u_farmNamePanel = new System.Windows.Forms.Panel();
        this.u_FarmSettingsCtrl = new Obrotro.WI.SnapIn.WIForms.ManageFarms.FarmSettingsCtrl();
        this.u_farmNamePanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // u_bottomPanel
        // 
        resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
        // 
        // u_FarmNameLabel
        // 
        resources.ApplyResources(this.u_FarmNameLabel, "u_FarmNameLabel");
        this.u_FarmNameLabel.Name = "u_FarmNameLabel";
        // 
        // m_FarmNameTextBox
        // 
        resources.ApplyResources(this.m_FarmNameTextBox, "u_FarmName");
        this.m_FarmNameTextBox.Name = "u_FarmName";
        // 
        // u_ServersCtrl
        // 
        resources.ApplyResources(this.u_ServersCtrl, "u_ServersCtrl");
        this.u_ServersCtrl.Name = "u_ServersCtrl";
        // 
        // u_ServersSeparator
        // 
        resources.ApplyResources(this.u_ServersSeparator, "u_ServersSeparator");
        this.u_ServersSeparator.Name = "u_ServersSeparator";
        this.u_ServersSeparator.TabStop = false;
        // 
        // u_farmNamePanel
        // 
        this.u_farmNamePanel.Controls.Add(this.u_FarmNameLabel);
        this.u_farmNamePanel.Controls.Add(this.m_FarmNameTextBox);
        resources.ApplyResources(this.u_farmNamePanel, "u_farmNamePanel");
        this.u_farmNamePanel.Name = "u_farmNamePanel";
        // 
        // u_FarmSettingsCtrl
        // 
        resources.ApplyResources(this.u_FarmSettingsCtrl, "u_FarmSettingsCtrl");
        this.u_FarmSettingsCtrl.Name = "u_FarmSettingsCtrl";
        // 
        // AddFarmForm
        // 
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this.u_FarmSettingsCtrl);
        this.Controls.Add(this.u_ServersCtrl);
        this.Controls.Add(this.u_ServersSeparator);
        this.Controls.Add(this.u_farmNamePanel);
        this.u_helpExtender.SetHelpTopic(this, HelpTopic.manageFarms);
        this.Name = "AddFarmForm";
        this.Controls.SetChildIndex(this.u_farmNamePanel, 0);
        this.Controls.SetChildIndex(this.u_ServersSeparator, 0);
        this.Controls.SetChildIndex(this.u_ServersCtrl, 0);
        this.Controls.SetChildIndex(this.u_FarmSettingsCtrl, 0);
        this.Controls.SetChildIndex(this.u_bottomPanel, 0);
        this.u_farmNamePanel.ResumeLayout(false);
        this.u_farmNamePanel.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    #region Overrides

    protected override void OnClosing(CancelEventArgs e)
    {
      if (this.DialogResult == DialogResult.OK)
      {
        bool valid = ValidateInput();
        e.Cancel = !valid;
        if (valid)
        {         
          UpdateConfiguration();
        }
      }     
      base.OnClosing(e);
    }
    #endregion
  }
}
