using System;
using System.Collections;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel.UI;
using Obrotro.WI.SnapIn.Util;
using System.ComponentModel;
using UITests.Support;


namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    /// <summary>
    /// This user control handles the CV page
    /// </summary>
    [UITestsIgnoreMember("u_selectionLabel", IgnoreCategory.TabOrder)]
    public partial class ChangeViewControl : UserControl
    {
        public ChangeViewControl()
        {
            InitializeComponent();            
            // Sets the combo's accessible name from the label text as it stands right after
            // InitializeComponent, so a later change to DefaultViewText does not reach the combo.
            MaintainAccessibility();            
        }

        /// <summary>
        /// Raised with no null check by the state-changed handler, so a host must subscribe before
        /// any checkbox or the combo can change, including during PopulateFromData.
        /// </summary>
        [Category("Property Changed"), Description("Handles event when anything on the page is changed")]
        public event EventHandler OnGroupBoxItemChanged;

        /// <summary>
        /// The text to be displayed as the label of the groupbox containing the view selection  
        /// </summary>
        [Category("Appearance"), Description("The label for the control's group box"), Localizable(true)]
        public string GroupboxTitle
        {
            get { return u_changeViewGroupBox.Text; }
            // The setters that trim throw on null, because Trim is called on the value.
            set { u_changeViewGroupBox.Text = value.Trim(); }
        }

        /// <summary>
        /// Whether to show the checkbox for the Details view
        /// </summary>        
        [Category("Appearance"), Description("Whether to show Deatils view option or not")]
        public bool ShowDetails
        {
            get { return u_detailsCB.Visible; }
            set { u_detailsCB.Visible = value; }
        }

        /// <summary>
        /// Whether to show the checkbox for the Tree view
        /// </summary>        
        [Category("Appearance"), Description("Whether to show Tree view option or not")]
        public bool ShowTree
        {
            get { return u_treeCB.Visible; }
            set { u_treeCB.Visible = value; }
        }

        /// <summary>
        /// Whether to show the checkbox for the Groups view
        /// </summary>        
        [Category("Appearance"), Description("Whether to show Groups view option or not")]
        public bool ShowGroups
        {
            get { return u_groupsCB.Visible; }
            set { u_groupsCB.Visible = value; }
        }

        /// <summary>
        /// The text to be displayed as the label for the icons view checkbox
        /// </summary>
        [Category("Appearance"), Description("The text for the icons view checkbox"), Localizable(true)]
        public string IconsText
        {
            get { return u_iconsCB.Text; }
            set { u_iconsCB.Text = value.Trim(); }
        }

        /// <summary>
        /// The text to be displayed as the label for the list view checkbox
        /// </summary>
        [Category("Appearance"), Description("The text for the list view checkbox"), Localizable(true)]
        public string ListText
        {
            get { return u_listCB.Text; }
            set { u_listCB.Text = value.Trim(); }
        }

        /// <summary>
        /// The text to be displayed as the label for the default view combobox
        /// </summary>
        [Category("Appearance"), Description("The text for the default view label"), Localizable(true)]
        public string DefaultViewText
        {
            get { return u_defaultViewLabel.Text; }
            set { u_defaultViewLabel.Text = value.Trim(); }
        }

        #region Accessibility

        private void MaintainAccessibility()
        {
            this.u_defaultViewCombo.AccessibleName =
                UIStringsHelper.TrimAccessibleName(this.u_defaultViewLabel.Text);
        }
        #endregion

        #region ComboBox Selection Handling
        /// <summary>
        /// Represents the selected view style from the default view style combo box
        /// </summary>
        private ViewStyles DefaultViewStyle
        {
            // Throws InvalidCastException if the combo holds an item that is not a ViewStyles;
            // with nothing selected the cast of null yields null.
            get
            {
                return (ViewStyles)u_defaultViewCombo.SelectedItem;
            }
            set
            {
                u_defaultViewCombo.SelectedItem = value;
            }
        }

        /// <summary>
        /// Adds view style name to the default view style combo box if it does not already exist
        /// </summary>
        /// <param name="viewStyle">view style to add to the combo box items</param>
        private void AddViewStyle(ViewStyles viewStyle)
        {
            // Keeps each view style in the combo at most once, since both PopulateFromData and the
            // checkbox handler may add the same style.
            if (!u_defaultViewCombo.Items.Contains(viewStyle))
            {
                u_defaultViewCombo.Items.Add(viewStyle);
            }
        }

        #endregion

        #region Callback handlers

        /// <summary>
        /// The combo items are the record of which views are offered; their order, which is the
        /// order of checking, becomes the order written to the configuration.
        /// </summary>
        private ArrayList SelectedViewStyles()
        {
            ArrayList viewStyleArrayList = new ArrayList();

            for (int index = 0; index < u_defaultViewCombo.Items.Count; index++)
            {
                viewStyleArrayList.Add(((ViewStyles)(u_defaultViewCombo.Items[index])).ViewStyle);
            }

            return viewStyleArrayList;
        }

        #endregion

        #region Update data

        /// <summary>
        /// Populates the CV control based on the configuration
        /// </summary>        
        /// <param name="viewStyleArray">View styles present in the configuration</param>
        /// <param name="defaultViewStyle">Default view style in the configuration</param>
        public void PopulateFromData(IList viewStyleArray, ViewStyleType defaultViewStyle)
        {
            // Clearing first drops styles from an earlier load, but checkboxes checked before stay
            // checked, because only styles in the list are set here.
            u_defaultViewCombo.Items.Clear();

            foreach (ViewStyleType viewTypeName in viewStyleArray)
            {
                ViewStyles viewStyle = ViewStyles.FromViewStyleType(viewTypeName);
                // Checking a box raises CheckedChanged, which already adds the style, so the
                // AddViewStyle call after it finds it present and does nothing.
                EnableViewStyleCBState(viewStyle);
                AddViewStyle(viewStyle);    
            }
            // If the default is not among the combo items, the selection stays unchanged and the
            // default read back may differ from the one given.
            DefaultViewStyle = ViewStyles.FromViewStyleType(defaultViewStyle);
        }

        /// <summary>
        /// Updates the data in wiUiConfig based on what's there in the CV control
        /// </summary>        
        /// <param name="wiUIConfig">wiUiConfig object</param>
        public void UpdateConfiguration(WIUIConfiguration wiUIConfig, bool isFullGraphics)
        {
            // Full graphics writes ViewStyles and DefaultViewStyle; otherwise the compact pair is
            // written, so one control serves either layout.
            if (isFullGraphics)
            {
                if (NoViewStyleChecked)
                {
                    // If no view style has been selected then we need to offer at least one view style
                    // Hence default to the icons view whenever this case is encountered
                    wiUIConfig.DefaultViewStyle = ViewStyleType.ICONS;
                    ArrayList viewStyleArray = new ArrayList(1);
                    viewStyleArray.Add(ViewStyleType.ICONS);
                    wiUIConfig.ViewStyles = viewStyleArray;
                }
                else
                {
                    wiUIConfig.ViewStyles = SelectedViewStyles();
                    // DefaultViewStyle is read without a null check; the handler selects index 0
                    // whenever items exist and nothing is selected, so a selection is expected
                    // here.
                    wiUIConfig.DefaultViewStyle = DefaultViewStyle.ViewStyle;
                }
            }
            else
            {
                if (NoViewStyleChecked)
                {
                    // If no view style has been selected then we need to offer at least one view style
                    // Hence default to the list view whenever this case is encountered
                    wiUIConfig.DefaultCompactViewStyle = ViewStyleType.LIST;
                    ArrayList viewStyleArray = new ArrayList(1);
                    viewStyleArray.Add(ViewStyleType.LIST);
                    wiUIConfig.CompactViewStyles = viewStyleArray;
                }
                else
                {
                    wiUIConfig.CompactViewStyles = SelectedViewStyles();
                    wiUIConfig.DefaultCompactViewStyle = DefaultViewStyle.ViewStyle;
                }
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Returns null for a name matching no view checkbox; that null reaches UpdateComboItems.
        /// </summary>
        private ViewStyles GetViewStyleName(string checkBoxName)
        {
            ViewStyles viewStyle = null; 

            if (checkBoxName.Equals(u_iconsCB.Name))
            {
                viewStyle = ViewStyles.Icons;
            }
            else if (checkBoxName.Equals(u_listCB.Name))
            {
                viewStyle = ViewStyles.List;
            }
            else if (checkBoxName.Equals(u_detailsCB.Name))
            {
                viewStyle = ViewStyles.Details;
            }
            else if (checkBoxName.Equals(u_treeCB.Name))
            {
                viewStyle = ViewStyles.Tree;
            }
            else if (checkBoxName.Equals(u_groupsCB.Name))
            {
                viewStyle = ViewStyles.Groups;
            }
            return viewStyle;
        }
        
        private void EnableViewStyleCBState(ViewStyles name)
        {
            if (name.Equals(ViewStyles.Icons))
            {
                u_iconsCB.Checked = true;
            }
            else if (name.Equals(ViewStyles.Details))
            {
                u_detailsCB.Checked = true;
            }
            else if (name.Equals(ViewStyles.List))
            {
                u_listCB.Checked = true;
            }
            else if (name.Equals(ViewStyles.Tree))
            {
                u_treeCB.Checked = true;
            }
            else if (name.Equals(ViewStyles.Groups))
            {
                u_groupsCB.Checked = true;
            }
        }

        private void u_changeViewGroupBox_StateChanged(object sender, EventArgs e)
        {
            // Only checkboxes change the combo items; the combo's own SelectedIndexChanged just
            // forwards the event.
            if (sender is CheckBox)
            {
                CheckBox checkBox = (CheckBox)sender;
                UpdateComboItems(GetViewStyleName(checkBox.Name), checkBox.Checked);
            }
            if (OnGroupBoxItemChanged != null)
            {
                OnGroupBoxItemChanged(this, e);
            }
        }

        private void UpdateComboItems(ViewStyles viewStyle, bool add)
        {
            if (add)
            {
                AddViewStyle(viewStyle);
            }
            else
            {
                u_defaultViewCombo.Items.Remove(viewStyle);
            }
            // The default-view picker is disabled while no view is offered, so no default is
            // chosen from an empty list.
            u_defaultViewPanel.Enabled = !NoViewStyleChecked;

            // After the selected style is removed the selection is empty, so the first remaining
            // item becomes the default. Example: checked Icons then List, Icons was default;
            // unchecking Icons makes List the default.
            if (u_defaultViewCombo.Items.Count > 0 && this.DefaultViewStyle == null)
            {
                this.u_defaultViewCombo.SelectedIndex = 0;
            }
        }

        #endregion

        #region Helpers

        public bool NoViewStyleChecked
        {
            get
            {
                // A hidden Tree, Details or Groups box counts as unchecked even if its Checked is
                // true; Icons and List are always counted because they cannot be hidden here.
                return (!u_treeCB.Visible || !u_treeCB.Checked) &&
                       (!u_detailsCB.Visible || !u_detailsCB.Checked) &&
                       (!u_groupsCB.Visible || !u_groupsCB.Checked) &&
                       !u_iconsCB.Checked && !u_listCB.Checked;
            }
        }

        #endregion
    }

}
