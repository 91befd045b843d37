/*
 * Dialog for editing one farm entry shown in a list view: its name, its servers and its settings,
 * with both child controls pointed at the same FarmListViewItem. The constructor loads the item
 * into the controls. On an OK close the designer part's OnClosing runs ValidateInput and, only if
 * it passes, UpdateConfiguration; nothing is written otherwise. The members are virtual so derived
 * forms can change each step.
 */
using System;
using System.Windows.Forms;

using UITests.Support;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
  [UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
  public partial class AddFarmForm : BasicForm
  {
    /// <summary>
    /// Its items are scanned to keep farm names unique.
    /// </summary>
    protected ListView m_ListView;
    /// <summary>
    /// Its Name remains the original name during validation and is replaced only in
    /// UpdateConfiguration.
    /// </summary>
    protected FarmListViewItem m_FarmItem;

    public AddFarmForm()
    {
      InitializeComponent();
      MaintainAccessibility();      
    }

    /// <summary>
    /// PopulateFromData is called after both fields are set because it reads the item.
    /// </summary>
    public AddFarmForm(ListView view, FarmListViewItem item) : this()
    {
      m_FarmItem = item;
      m_ListView = view;
      PopulateFromData();
    }

    protected virtual void MaintainAccessibility()
    {
      m_FarmNameTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_FarmNameLabel.Text);
    }
    protected virtual void PopulateFromData()
    {
      m_FarmNameTextBox.Text = m_FarmItem.Name;
      this.u_ServersCtrl.FarmItem = this.m_FarmItem;
      this.u_FarmSettingsCtrl.FarmItem = this.m_FarmItem; 
    }

    /// <summary>
    /// Checks in order: empty name, name format, uniqueness, servers, settings, stopping at the
    /// first failure. Uniqueness compares the trimmed name case-sensitively to each row's Text:
    /// keeping "FarmA" matches its own row but equals the original, so it passes; renaming to an
    /// existing "FarmB" fails.
    /// </summary>
    protected virtual bool ValidateInput()
    {
      bool valid = true;

      string farmName = m_FarmNameTextBox.Text.Trim();
      if (UIStringsHelper.IsTrimmedEmpty(farmName))
      {
          // name
          MessageBoxHelper.WarningBox(Strings.MessageBox_ManageFarms_FarmNameRequired_Message);
          valid = false;
      }

      if (valid)
      {
          if (!Validator.IsValidFarmName(farmName))
          {
              MessageBoxHelper.WarningBox(Strings.MessageBox_ManageFarms_InvalidFarmName_Message);
              valid = false;
          }
      }

      // make sure the farm name is unique
      if (valid)
      {
          string originalName = m_FarmItem.Name;

          foreach (FarmListViewItem curItem in m_ListView.Items)
          {
              if (farmName.Equals(curItem.Text) && !farmName.Equals(originalName))
              {
                  MessageBoxHelper.WarningBox(Strings.MessageBox_ManageFarms_FarmNameAlreadyExists_Message);
                  valid = false;
                  break;
              }
          }
      }
      
      // servers
       if (valid)
      {
        valid = u_ServersCtrl.ValidateInput();
      }

      if (valid)
      {
          valid = this.u_FarmSettingsCtrl.ValidateInput();
      }

      return valid;
    }

    /// <summary>
    /// Writes the name, then lets each child control write its own part to the item.
    /// </summary>
    protected virtual void UpdateConfiguration()
    {
      m_FarmItem.Name = m_FarmNameTextBox.Text;      
      u_ServersCtrl.UpdateConfiguration();
      u_FarmSettingsCtrl.UpdateConfiguration();

    }
  }
}
