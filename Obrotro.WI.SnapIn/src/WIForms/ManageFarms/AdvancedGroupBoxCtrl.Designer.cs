using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
  partial class AdvancedGroupBoxCtrl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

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
    private System.Windows.Forms.GroupBox u_groupBox;
    private TLabel u_label;
    private System.Windows.Forms.Button u_advancedButton;
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedGroupBoxCtrl));
        this.u_groupBox = new System.Windows.Forms.GroupBox();
        this.u_label = new TLabel();
        this.u_advancedButton = new System.Windows.Forms.Button();
        this.u_groupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // u_groupBox
        // 
        resources.ApplyResources(this.u_groupBox, "u_groupBox");
        this.u_groupBox.Controls.Add(this.u_label);
        this.u_groupBox.Controls.Add(this.u_advancedButton);
        this.u_groupBox.Name = "u_groupBox";
        this.u_groupBox.TabStop = false;
        // 
        // u_label
        // 
        this.u_label.AccessibleName = null;
        resources.ApplyResources(this.u_label, "u_label");
        this.u_label.BackColor = System.Drawing.SystemColors.Control;
        this.u_label.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
        this.u_label.Multiline = true;
        this.u_label.Name = "u_label";
        this.u_label.TruncatedToolTipText = null;
        this.u_label.UntruncatedToolTipText = null;
        this.u_label.Load += new System.EventHandler(this.u_label_Load);
        // 
        // u_advancedButton
        // 
        resources.ApplyResources(this.u_advancedButton, "u_advancedButton");
        this.u_advancedButton.Name = "u_advancedButton";
        this.u_advancedButton.Click += new System.EventHandler(this.u_AdvancedButton_Click);
        // 
        // AdvancedGroupBoxCtrl
        // 
        this.Controls.Add(this.u_groupBox);
        this.Name = "AdvancedGroupBoxCtrl";
        resources.ApplyResources(this, "$this");
        this.u_groupBox.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion

    public event System.EventHandler AdvancedButtonClick;
  }
}
