/*
 * Base user control that pairs a ListView with optional command controls (add, add many, edit,
 * remove, move up, move down) that derived classes supply through protected properties. Each
 * control's Click goes to an On...Click method, which raises the matching event with the list in
 * ItemManagementEventArgs and then recomputes which controls are enabled from the current
 * selection. Remove and the two moves fall back to built-in list operations when no handler marks
 * the event handled; add, add many and edit rely wholly on subscribers. LockRow pins the first or
 * last row so it cannot be removed or moved, and AddItem inserts ahead of a pinned last row.
 * ManagedList must be assigned before commands run, since most methods read it without a null
 * check.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;

namespace Obrotro.WI.SnapIn.Forms.Controls.ManagedList
{
    public class ManagedListViewBase : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Assigning this field directly skips the event wiring done by the ManagedList setter.
        /// </summary>
        protected System.Windows.Forms.ListView m_ManagedList;
        private System.Windows.Forms.Control m_AddButton;
        private System.Windows.Forms.Control m_AddManyButton;
        private System.Windows.Forms.Control m_EditButton;
        private System.Windows.Forms.Control m_RemoveButton;
        private System.Windows.Forms.Control m_MoveUpButton;
        private System.Windows.Forms.Control m_MoveDownButton;
        private LockableRow m_LockRow = LockableRow.None;

        /// <summary>
        /// When true, disabling the list also drops its selection; set through ClearListOnDisable.
        /// </summary>
        private bool m_clearListOnDisable = true;

        public ManagedListViewBase()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        #region Things exposed for use in Manager pages
        
        public delegate void ItemManagementEventHandler(object sender, ItemManagementEventArgs e);

        public event ItemManagementEventHandler Add;
        public event ItemManagementEventHandler AddMany;
        public event ItemManagementEventHandler Remove;
        public event ItemManagementEventHandler Edit;
        public event ItemManagementEventHandler MoveUp;
        public event ItemManagementEventHandler MoveDown;

        public enum LockableRow
        {
            None,
            First,
            Last
        }

        /// <summary>
        /// Changing the lock does not refresh the controls by itself; the new rule takes effect on
        /// the next selection change, command or enable change.
        /// </summary>
        [Category("Appearance"),
        Description("Defines if the first or last row is locked or none"),
        Localizable(true),
        DefaultValue(LockableRow.None)]
        public LockableRow LockRow
        {
            get
            {
                return m_LockRow;
            }
            set
            {
                m_LockRow = value;
            }
        }

        public ListView ManagedList
        {
            get { return m_ManagedList; }
            // Attaches the state handlers to each list assigned; handlers on a previously assigned
            // list are left attached to it.
            set
            {
                m_ManagedList = value;
                // State-management event handlers
                m_ManagedList.SelectedIndexChanged +=new EventHandler(m_ManagedList_SelectedIndexChanged);
                m_ManagedList.ItemActivate += new EventHandler(m_ManagedList_ItemActivated);
                m_ManagedList.EnabledChanged += new EventHandler(m_ManagedList_EnabledChanged);
				// Tooltips are switched on here, and their text is filled from each item's Text in
				// UpdateControlsState.
				this.ManagedList.ShowItemToolTips = true;
            }
        }

        /// <summary>
        /// Keeps a pinned last row at the end. For example, with items [A, B, L] and LockRow Last,
        /// Count is 3, so the item is inserted at 2, giving [A, B, new, L]. On an empty list it is
        /// simply appended and becomes the last row itself. Control state is not refreshed here.
        /// </summary>
        public void AddItem(ListViewItem newItem)
        {
            if (m_LockRow == LockableRow.Last && m_ManagedList.Items.Count >= 1)
            {
                // insert before last item
                int insertPosition = m_ManagedList.Items.Count - 1;
                m_ManagedList.Items.Insert(insertPosition,newItem);
            }
            else
            {
                // add the new list view item
                m_ManagedList.Items.Add(newItem);
            }
        }


        public bool ClearListOnDisable
        {
            set 
            { 
                m_clearListOnDisable = value; 
            }
        }

        /// <summary>
        /// Each command-control setter hooks Click on the control it receives; a replaced control
        /// keeps its old hook, and null just clears the reference. Typed as Control, so any control
        /// with a Click event works.
        /// </summary>
        protected Control MoveDownButton
        {
            get { return m_MoveDownButton; }
            set
            {
                m_MoveDownButton = value;
                if (m_MoveDownButton != null)
                {
                    m_MoveDownButton.Click += new EventHandler(MoveDownClick);
                }
            }
        }

        protected Control MoveUpButton
        {
            get { return m_MoveUpButton; }
            set
            {
                m_MoveUpButton = value;
                if (m_MoveUpButton != null)
                {
                    m_MoveUpButton.Click += new EventHandler(MoveUpClick);
                }
            }
        }

        protected Control RemoveButton
        {
            get { return m_RemoveButton; }
            set
            {
                m_RemoveButton = value;
                if (m_RemoveButton != null)
                {
                    m_RemoveButton.Click += new EventHandler(RemoveClick);
                }
            }
        }


        protected Control EditButton
        {
            get { return m_EditButton; }
            set
            {
                m_EditButton = value;
                if (m_EditButton != null)
                {
                    m_EditButton.Click += new EventHandler(EditClick);
                }
            }
        }

        protected Control AddManyButton
        {
            get { return m_AddManyButton; }
            set
            {
                m_AddManyButton = value;
                if (m_AddManyButton != null)
                {
                    m_AddManyButton.Click += new EventHandler(AddManyClick);
                }
            }
        }

        protected Control AddButton
        {
            get { return m_AddButton; }
            set
            {
                m_AddButton = value;
                if (m_AddButton != null)
                {
                    m_AddButton.Click += new EventHandler(AddClick);
                }
            }
        }
        #endregion


        #region Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // ManagedListViewBase
            // 
            this.Name = "ManagedListViewBase";
            this.Size = new System.Drawing.Size(564, 281);
            this.Load += new System.EventHandler(this.ManagedListViewBase_Load);

        }
        #endregion


        #region Event handlers
        /// <summary>
        /// There is no built-in fallback, so adding happens only in an Add subscriber; control
        /// state is refreshed whether or not one is attached.
        /// </summary>
        public void OnAddClick(EventArgs e)
        {
            if (Add != null)
            {
                ItemManagementEventArgs args = new ItemManagementEventArgs(ManagedList);
                Add(this, args);
            }
            UpdateControlsState();
        }
        
		/// <summary>
		/// Virtual so derived pages can change edit behaviour; item activation in the list also
		/// ends up here.
		/// </summary>
		public virtual void OnEditClick(EventArgs e)
        {
            if (Edit != null)
            {
                ItemManagementEventArgs args = new ItemManagementEventArgs(ManagedList);
                Edit(this, args);
            }
            UpdateControlsState();
        }

        public void OnAddManyClick(EventArgs e)
        {
            if (AddMany != null)
            {
                ItemManagementEventArgs args = new ItemManagementEventArgs(ManagedList);
                AddMany(this, args);
            }
            UpdateControlsState();
        }

        /// <summary>
        /// The built-in removal runs whenever args.Handled is false after subscribers return, so a
        /// handler that removes items itself must set Handled. The row lock is enforced only by
        /// disabling the remove control in UpdateControlsState; RemoveSelectedItems itself removes
        /// any selected row.
        /// </summary>
        public void OnRemoveClick(EventArgs e)
        {
            ItemManagementEventArgs args = new ItemManagementEventArgs(ManagedList);
            if (Remove != null)
            {
                Remove(this, args);
            }

            if (!args.Handled)
            {
                RemoveSelectedItems();
            }
            UpdateControlsState();
        }

        /// <summary>
        /// Same pattern as remove: a MoveUp handler that sets Handled replaces the built-in
        /// single-step move.
        /// </summary>
        public void OnMoveUpClick(EventArgs e)
        {
            ItemManagementEventArgs args = new ItemManagementEventArgs(ManagedList);
            if (MoveUp != null)
            {
                MoveUp(this, args);
            }

            if (!args.Handled)
            {
                MoveSelectedItemUp();
            }
            UpdateControlsState();
        }

        public void OnMoveDownClick(EventArgs e)
        {
            ItemManagementEventArgs args = new ItemManagementEventArgs(ManagedList);
            if (MoveDown != null)
            {
                MoveDown(this, args);
            }

            if (!args.Handled)
            {
                MoveSelectedItemDown();
            }
            UpdateControlsState();
        }
        #endregion

        #region Common list management functions
        public void RemoveSelectedItems()
        {
            // Copies the selection first, because removing items changes SelectedItems while it
            // would be enumerated.
            ArrayList selectedItems = new ArrayList(ManagedList.SelectedItems);
            foreach (ListViewItem item in selectedItems)
            {
                ManagedList.Items.Remove(item);
            }
        }

        /// <summary>
        /// Acts only on a single selection. For example, an item at index 3 is removed and
        /// reinserted at 2; an item at index 0 stays put but is still refocused. It does not check
        /// LockRow; the disabled move buttons keep locked rows in place.
        /// </summary>
        public void MoveSelectedItemUp()
        {
            if (ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem moveItem = ManagedList.SelectedItems[0];

                int selectedIndex = moveItem.Index;
                if (selectedIndex > 0)
                {
                    // Item can be moved up
                    ManagedList.Items.RemoveAt(selectedIndex);
                    ManagedList.Items.Insert(selectedIndex - 1, moveItem);
                }
                // Focus and selection are set again after the remove and insert so the moved item
                // stays the selected, focused row.
                ManagedList.Focus();
                // make sure that item is selected
                moveItem.Focused = true;
                moveItem.Selected = true;
            }
        }

        public void MoveSelectedItemDown()
        {
            if (ManagedList.SelectedItems.Count == 1)
            {
                ListViewItem moveItem = ManagedList.SelectedItems[0];

                int selectedIndex = moveItem.Index;
                // Moves only when the item is not already the last row, e.g. index 2 of 5 items
                // goes to index 3.
                if (selectedIndex < ManagedList.Items.Count - 1)
                {
                    // Item can be moved down
                    ManagedList.Items.RemoveAt(selectedIndex);
                    ManagedList.Items.Insert(selectedIndex + 1, moveItem);
                }
                ManagedList.Focus();
                // make sure that item is selected
                moveItem.Focused = true;
                moveItem.Selected = true;
            }
        }
        #endregion

        #region State-management functions
        
        /// <summary>
        /// Worked case: LockRow Last with 4 items gives lastRow 3; one selection at index 2 makes
        /// moveControlsEnabled true (2 &gt;= 0 and 2 &lt; 3). Move up is enabled because 2 &gt; 0,
        /// but lastMovableRow is 3 - 2 = 1, so move down is disabled, since moving down would swap
        /// the item with the pinned row.
        /// </summary>
        protected virtual void UpdateControlsState()
        {
            if (ManagedList == null) return;
            int selCount = ManagedList.SelectedIndices.Count;
            bool oneSelected = (selCount == 1);

            if (EditButton != null)
            {
                EditButton.Enabled = oneSelected;
            }

            if (RemoveButton != null)
            {
                RemoveButton.Enabled = ((selCount > 0) && !LockedRowSelected());
            }

            // Stays -1 for zero or several selected items, which fails every index test below, so
            // moves need exactly one selection.
            int selectedIndex = -1;
            if (oneSelected)
            {
                selectedIndex = ManagedList.SelectedIndices[0];
            }

            // With the first row pinned, index 1 may move down but not up, because move up needs
            // an index above firstMovableRow.
            int firstMovableRow = (m_LockRow == LockableRow.First ? 1 : 0);
            bool moveControlsEnabled = false;
            int lastRow = ManagedList.Items.Count - 1;
            if (m_LockRow == LockableRow.Last)
            {
                moveControlsEnabled = (selectedIndex >= firstMovableRow && selectedIndex < lastRow);
            }
            else
            {
                // Without a pinned last row only the lower bound is tested here; the end of the
                // list is handled by lastMovableRow below.
                moveControlsEnabled = (selectedIndex >= firstMovableRow);
            }

            if (MoveUpButton != null)
            {
                MoveUpButton.Enabled = (moveControlsEnabled && selectedIndex > firstMovableRow);
            }

            if (MoveDownButton != null)
            {
                int lastMovableRow = (m_LockRow == LockableRow.Last ? lastRow - 2 : lastRow - 1);
                MoveDownButton.Enabled = (moveControlsEnabled && selectedIndex <= lastMovableRow);
            }

            // show tooltips
            foreach (ListViewItem item in ManagedList.Items)
            {
                item.ToolTipText = item.Text;
            }
        }

        /// <summary>
        /// True only when the pinned row exists and is selected. An empty list returns false;
        /// lastRow is -1 then, but it is only used when Count is not zero.
        /// </summary>
        private bool LockedRowSelected()
        {
            bool rc = false;
            int lastRow = ManagedList.Items.Count - 1;
            if (ManagedList.Items.Count != 0)
            {
                switch (m_LockRow)
                {
                    case LockableRow.First:
                        rc = ManagedList.Items[0].Selected;
                        break;

                    case LockableRow.Last:
                        rc = ManagedList.Items[lastRow].Selected;
                        break;

                    case LockableRow.None:
                        rc = false;
                        break;
                }
            }
            return rc;
        }

        private void m_ManagedList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlsState();
        }

        /// <summary>
        /// Activating an item runs the edit path even if the edit control is disabled, for example
        /// with several items selected.
        /// </summary>
        private void m_ManagedList_ItemActivated(object sender, EventArgs e)
        {
            OnEditClick(e);
        }

        /// <summary>
        /// Sets the initial enable state when the control loads; it returns early if no list is
        /// assigned yet.
        /// </summary>
        private void ManagedListViewBase_Load(object sender, EventArgs e)
        {
            UpdateControlsState();
        }

        private void AddClick(object sender, EventArgs e)
        {
            OnAddClick(e);
        }

        private void AddManyClick(object sender, EventArgs e)
        {
            OnAddManyClick(e);
        }

        private void EditClick(object sender, EventArgs e)
        {
            OnEditClick(e);
        }

        private void RemoveClick(object sender, EventArgs e)
        {
            OnRemoveClick(e);
        }

        private void MoveDownClick(object sender, EventArgs e)
        {
            OnMoveDownClick(e);
        }

        private void MoveUpClick(object sender, EventArgs e)
        {
            OnMoveUpClick(e);
        }

        private void m_ManagedList_EnabledChanged(object sender, EventArgs e)
        {
            // Control state is computed from the selection as it stands before the selection is
            // possibly cleared below.
            UpdateControlsState();
            if (m_ManagedList.Enabled)
            {
                // change colors to indicate enabled
                m_ManagedList.BackColor = SystemColors.Window;
                m_ManagedList.ForeColor = SystemColors.WindowText;
            }
            else
            {
                // With ClearListOnDisable set to false, the selection survives a disable and
                // re-enable cycle.
                if (m_clearListOnDisable)
                {
                    m_ManagedList.SelectedItems.Clear();
                }
                    
                // change colors to indicate disabled
                m_ManagedList.BackColor = SystemColors.Control;
                m_ManagedList.ForeColor = SystemColors.GrayText;
            }
        }
        #endregion
    }
}
