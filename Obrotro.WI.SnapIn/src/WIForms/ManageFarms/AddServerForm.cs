/*
 * Dialog for entering one server address. The Address property holds the value and refreshes the
 * text box when set. ValidateInput rejects an empty, malformed or duplicate name, and
 * UpdateConfiguration stores the trimmed text back into Address.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;

using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
  public partial class AddServerForm : BasicForm
  {
    private string m_Address;
    /// <summary>
    /// The farm's other server names, used for the duplicate check.
    /// </summary>
    private StringCollection m_ServersList;

    public AddServerForm()
    {   
      InitializeComponent();      
      MaintainAccessibility();
    }

    public AddServerForm(StringCollection otherServers, string address) : this()
    {
      m_ServersList = otherServers;
      m_Address = address;      
      PopulateFromData();
    }
    /// <summary>
    /// The getter keeps the original value until UpdateConfiguration, which lets ValidateInput tell
    /// an unchanged name from a clash.
    /// </summary>
    internal string Address
    {
      get
      {
        return m_Address;
      }
      set
      {
        m_Address = value;
        PopulateFromData();
      }
    }
    private void MaintainAccessibility()
    {
      u_ServerNameTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_ServerNameLabel.Text);
    }

    private void PopulateFromData()
    {      
      u_ServerNameTextBox.Text = Address;
    }
    /// <summary>
    /// Duplicates are case-insensitive: with "SRV2" in the list, typing "srv2" fails; when editing
    /// "srv1", typing "Srv1" matches "SRV1" but equals Address, so it passes.
    /// </summary>
    protected virtual bool ValidateInput()
    {
      bool valid = true;

      string address = u_ServerNameTextBox.Text.Trim();
      
      if(address.Length == 0)
      {
        MessageBoxHelper.WarningBox(Strings.MessageBox_ManageFarms_ServerNameRequired_Message);
        valid = false;
      }
      else if(!Validator.IsValidServerName(address))
      {
        MessageBoxHelper.WarningBox(Strings.MessageBox_ManageFarms_InvalidServerName_Message);
        valid = false;
      }

      if (valid)
      {
        foreach (string serverName in m_ServersList)
        {
          if (String.Compare(serverName, address, true) == 0 && String.Compare(address, Address, true) != 0)
          {
            MessageBoxHelper.WarningBox(Strings.MessageBox_ManageFarms_ServerNameAlreadyExists_Message);
            valid = false;
            break;
          }
        }
      }
     
      return valid;
    }
    internal void UpdateConfiguration()
    {
      m_Address = u_ServerNameTextBox.Text.Trim();
    }
  }
}
