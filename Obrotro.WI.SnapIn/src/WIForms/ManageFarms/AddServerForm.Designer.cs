using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
  partial class AddServerForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TextBox u_ServerNameTextBox;
    private System.Windows.Forms.Label u_ServerNameLabel;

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddServerForm));
        this.u_ServerNameTextBox = new System.Windows.Forms.TextBox();
        this.u_ServerNameLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // u_bottomPanel
        // 
        resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
        // 
        // u_ServerNameTextBox
        // 
        resources.ApplyResources(this.u_ServerNameTextBox, "u_ServerName");
        this.u_ServerNameTextBox.Name = "u_ServerName";
        // 
        // u_ServerNameLabel
        // 
        resources.ApplyResources(this.u_ServerNameLabel, "u_ServerNameLabel");
        this.u_ServerNameLabel.Name = "u_ServerNameLabel";
        // 
        // AddServerForm
        // 
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this.u_ServerNameLabel);
        this.Controls.Add(this.u_ServerNameTextBox);
        this.u_helpExtender.SetHelpTopic(this, HelpTopic.manageFarms);
        this.Name = "AddServerForm";
        this.Controls.SetChildIndex(this.u_bottomPanel, 0);
        this.Controls.SetChildIndex(this.u_ServerNameTextBox, 0);
        this.Controls.SetChildIndex(this.u_ServerNameLabel, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    #region Overrides / Events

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
