// Stand-in for Microsoft.ManagementConsole (MMC 3.0): the form view of a scope node, its selection
// data, and the console's dialog service. The host program places the view's control in its window.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole
{
    public interface IFormViewControl
    {
        void Initialize(FormView view);
    }

    public class FormView
    {
        [ThreadStatic]
        private static ScopeNode s_creating;

        public FormView()
        {
            // The snap-in and the node are known before the derived constructor runs.
            ScopeNode = s_creating;
            SnapIn = s_creating.SnapIn;
            SelectionData = new SelectionData();
        }

        public SnapIn SnapIn { get; private set; }
        public ScopeNode ScopeNode { get; private set; }
        public SelectionData SelectionData { get; private set; }
        internal Control Control { get; private set; }

        public void SelectScopeNode(ScopeNode node)
        {
            SnapIn.SelectScopeNode(node);
        }

        /// <summary>Shows the actions of the selection (or, when false, of the node) as a context menu.</summary>
        public void ShowContextMenu(Point screenCoordinates, bool selectionOnly)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            ActionItems.AddTo(menu.Items, selectionOnly ? SelectionData.ActionsPaneItems : ScopeNode.ActionsPaneItems, true);
            menu.Show(screenCoordinates);
        }

        /// <summary>
        /// Creates the node's default view and its control, as the console does when the node is
        /// selected: the control is placed in the result pane before it is initialized.
        /// </summary>
        internal static FormView Create(ScopeNode node, Control resultPane)
        {
            FormViewDescription description = node.ViewDescriptions[node.ViewDescriptions.DefaultIndex];
            s_creating = node;
            FormView view;
            try
            {
                view = (FormView)Activator.CreateInstance(description.ViewType, true);
            }
            finally
            {
                s_creating = null;
            }
            view.Control = (Control)Activator.CreateInstance(description.ControlType, true);
            view.Control.Dock = DockStyle.Fill;
            resultPane.Controls.Add(view.Control);
            ((IFormViewControl)view.Control).Initialize(view);
            return view;
        }
    }

    public class WritableSharedData
    {
    }

    public class SelectionData
    {
        private int _updates;

        internal SelectionData()
        {
            ActionsPaneItems = new ActionsPaneItemCollection();
            ActionsPaneItems.Changed += delegate { OnChanged(); };
        }

        internal event EventHandler Changed;

        public string DisplayName { get; set; }
        public string HelpTopic { get; set; }
        public ActionsPaneItemCollection ActionsPaneItems { get; private set; }
        internal object SelectionObject { get; private set; }

        public void BeginUpdates()
        {
            _updates++;
        }

        public void EndUpdates()
        {
            _updates--;
            OnChanged();
        }

        public void Update(object selectionObject, bool multiSelection, object nodeTypes, WritableSharedData sharedData)
        {
            SelectionObject = selectionObject;
            OnChanged();
        }

        public void Clear()
        {
            BeginUpdates();
            SelectionObject = null;
            DisplayName = null;
            ActionsPaneItems.Clear();
            EndUpdates();
        }

        private void OnChanged()
        {
            if (_updates == 0 && Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>Turns actions into tool strip items: buttons (or menu items) and drop-downs for groups.</summary>
    internal static class ActionItems
    {
        internal static void AddTo(ToolStripItemCollection target, ActionsPaneItemCollection items, bool menu)
        {
            foreach (ActionsPaneItem item in items)
            {
                Action action = item as Action;
                ActionGroup group = item as ActionGroup;
                if (action != null)
                {
                    ToolStripItem button = menu ? (ToolStripItem)new ToolStripMenuItem(action.DisplayName) : new ToolStripButton(action.DisplayName);
                    button.ToolTipText = action.Description;
                    button.Click += delegate { action.Trigger(); };
                    target.Add(button);
                }
                else if (group != null)
                {
                    ToolStripDropDownItem dropDown = menu ? (ToolStripDropDownItem)new ToolStripMenuItem(group.DisplayName) : new ToolStripDropDownButton(group.DisplayName);
                    AddTo(dropDown.DropDownItems, group.Items, true);
                    target.Add(dropDown);
                }
                else
                {
                    target.Add(new ToolStripSeparator());
                }
            }
        }
    }
}

namespace Microsoft.ManagementConsole.Advanced
{
    /// <summary>The console's dialog service: dialogs are shown modal to the console window.</summary>
    public class Console
    {
        internal IWin32Window Owner;

        public DialogResult ShowDialog(Form form)
        {
            return form.ShowDialog(Owner);
        }

        public DialogResult ShowDialog(CommonDialog dialog)
        {
            return dialog.ShowDialog(Owner);
        }

        public void Show(Form form)
        {
            form.Show(Owner);
        }
    }
}
