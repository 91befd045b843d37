// Stand-in for Microsoft.ManagementConsole (MMC 3.0): scope nodes, their children, verbs and views.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.ManagementConsole
{
    /// <summary>
    /// Adding a node to Children sets its Parent, and SnapIn climbs Parent links to the root, whose
    /// OwnerSnapIn the RootNode setter fills.
    /// </summary>
    [Flags]
    public enum StandardVerbs
    {
        None = 0,
        Refresh = 1
    }

    /// <summary>Handed to the refresh callback; the host completes it when the callback returns.</summary>
    public class AsyncStatus
    {
        internal AsyncStatus() { }
    }

    public class ScopeNode
    {
        internal SnapIn OwnerSnapIn;

        /// <summary>
        /// The hideExpandIcon argument is ignored in this stub, whereas MMC uses it to hide the
        /// node's expand icon.
        /// </summary>
        public ScopeNode(bool hideExpandIcon)
        {
            Children = new ScopeNodeCollection(this);
            ViewDescriptions = new ViewDescriptionCollection();
            ActionsPaneItems = new ActionsPaneItemCollection();
            ActionsPaneHelpItems = new ActionsPaneItemCollection();
        }

        public string DisplayName { get; set; }
        public int ImageIndex { get; set; }
        public int SelectedImageIndex { get; set; }
        public string HelpTopic { get; set; }
        public StandardVerbs EnabledStandardVerbs { get; set; }
        public ScopeNode Parent { get; internal set; }
        public ScopeNodeCollection Children { get; private set; }
        public ViewDescriptionCollection ViewDescriptions { get; private set; }
        public ActionsPaneItemCollection ActionsPaneItems { get; private set; }
        public ActionsPaneItemCollection ActionsPaneHelpItems { get; private set; }

        public SnapIn SnapIn
        {
            get { return Parent != null ? Parent.SnapIn : OwnerSnapIn; }
        }

        /// <summary>Called when the user chooses the Refresh verb.</summary>
        protected internal virtual void OnRefresh(AsyncStatus status)
        {
        }

        internal void Refresh()
        {
            OnRefresh(new AsyncStatus());
        }
    }

    public class ScopeNodeCollection : Collection<ScopeNode>
    {
        private readonly ScopeNode _owner;

        internal ScopeNodeCollection(ScopeNode owner) { _owner = owner; }

        protected override void InsertItem(int index, ScopeNode item)
        {
            item.Parent = _owner;
            base.InsertItem(index, item);
        }
    }

    public class FormViewDescription
    {
        public string DisplayName { get; set; }
        public Type ControlType { get; set; }
        public Type ViewType { get; set; }
    }

    public class ViewDescriptionCollection : Collection<FormViewDescription>
    {
        public int DefaultIndex { get; set; }
    }
}
