/*
 * Group box with an assistive label and an Advanced button. Button clicks are forwarded as the
 * AdvancedButtonClick event, and the label text is picked from the federation flag and site type.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Obrotro.WI.ConfigModel;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{ 
  public partial class AdvancedGroupBoxCtrl : UserControl
  {
     public AdvancedGroupBoxCtrl()
     {
       InitializeComponent();
     }

     /// <summary>
     /// Passes straight through to the label, and is marked localizable so the designer stores it
     /// per culture.
     /// </summary>
     [Localizable(true)]
     [Category("Appearance")]
     [Description("Assistive text to describe the content of the dialog from the Advanced button")]
     public string UText
     {
       get { return u_label.UText; }
       set { u_label.UText = value; }
    }
     
    /// <summary>
    /// Four cases: federated WI, federated other, unfederated WI, unfederated other; any SiteType
    /// other than WI gets the PNA text.
    /// </summary>
    public void SetAssistiveText(bool adfs, Obrotro.WI.ConfigModel.SiteType siteType)
    {
      System.String assistiveText = string.Empty;

      if (adfs)
      {
        assistiveText = (siteType == SiteType.WI) ?
            Obrotro.WI.SnapIn.Resources.Strings.WIForms_ManageFarms_AdvancedGroupBox_Federated_WI : Obrotro.WI.SnapIn.Resources.Strings.WIForms_ManageFarms_AdvancedGroupBox_Federated_PNA;
      }
      else
      {
          assistiveText = (siteType == SiteType.WI) ? Obrotro.WI.SnapIn.Resources.Strings.WIForms_ManageFarms_AdvancedGroupBox_Unfederated_WI : Obrotro.WI.SnapIn.Resources.Strings.WIForms_ManageFarms_AdvancedGroupBox_Unfederated_PNA;
      }
      
        this.u_label.UText = assistiveText;
    }

    /// <summary>
    /// Raised with this control as sender and null arguments; the null check skips it when nothing
    /// subscribes.
    /// </summary>
    private void u_AdvancedButton_Click(object sender, EventArgs e)
    {
      if (AdvancedButtonClick != null)
      {
        AdvancedButtonClick(this, null);
      }
    }

    private void u_label_Load(object sender, EventArgs e)
    {
    }
  }
}
