/*
 * Builds the same list, title and button-panel composite as AERUDManagedListView, but creates the
 * list view with no columns, so callers add their own. The constructor wires the list and the five
 * panel buttons into the base class. The properties show or hide each panel, set the title and its
 * accessible name, and forward the shortcut key set to both panels.
 */
using System.Windows.Forms;
using System.ComponentModel;
using UITests.Support;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;

namespace Obrotro.WI.SnapIn.Forms.Controls.ManagedList
{
    /// <summary>
    /// This control defines a standard user control encapsulating a list view, Add/Edit/Remove and Up/Down buttons.
    /// </summary>
    [UITestsIgnoreClassAttribute(IgnoreCategory.AccessibleName)]
    public partial class CustomManagedListView : ManagedListViewBase
    {
        #region Constructors

        /// <summary>
        /// No column width is set here. The SizeChanged handler widens a column to the client width
        /// only once exactly one column has been added.
        /// </summary>
        public CustomManagedListView() : base()
        {
            //  Initalise Component
            InitializeComponent();

            //  Set Managed List
            this.ManagedList = this.u_ListView;

            //  Set Buttons
            this.AddButton = this.u_AERButtonPanel.AddButton;
            this.EditButton = this.u_AERButtonPanel.EditButton;
            this.RemoveButton = this.u_AERButtonPanel.RemoveButton;

            this.MoveUpButton = this.u_UpDownButtonPanel.MoveUpButton;
            this.MoveDownButton = this.u_UpDownButtonPanel.MoveDownButton;
        }

        #endregion

        #region Properties

        [Category("Appearance"), Localizable(true)]
        [Description("Title label text for list")]
        public string ListTitle
        {
            get { return u_ListTitle.Text; }
            set 
            { 
                u_ListTitle.Text = value;
                // A zero-length title hides the label, and MaintainAccessibility then copies the
                // trimmed title onto the list view's AccessibleName.
                u_ListTitle.Visible = (value.Length > 0);
                MaintainAccessibility();
            }
        }

        [Description("Whether to display the Move up/Move down panel"), Localizable(false)]
        [Category("Appearance")]
        public bool ShowUpDown
        {
            get { return u_UpDownButtonPanel.Visible; }
            set { u_UpDownButtonPanel.Visible = value; }
        }
        [Description("Whether to display the Add-Edit-Remove panel"), Localizable(false)]
        [Category("Appearance")]
        public bool ShowAddEditRemove
        {
            get { return u_AERButtonPanel.Visible; }
            set { u_AERButtonPanel.Visible = value; }
        }

        /// <summary>
        /// passes the shortcut key set on to the child button panels
        /// </summary>
        [Description("Use an alternative set of shortcut keys. For when this control is used twice on the same form")]
        [Category("Appearance")]
        public int UseShortcutKeySet
        {
            // Write-only; it forwards one value to both panels, so both switch text sets together.
            set
            {
                u_AERButtonPanel.UseShortcutKeySet = value;
                u_UpDownButtonPanel.UseShortcutKeySet = value;
            }
        }
        #endregion

        #region Methods

        #endregion
    }
}
