// Stand-in for Microsoft.ManagementConsole (MMC 3.0): the items of the actions pane.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.ManagementConsole
{
    public abstract class ActionsPaneItem
    {
    }

    public class ActionSeparator : ActionsPaneItem
    {
    }

    public abstract class Action : ActionsPaneItem
    {
        protected Action(string displayName, string description, int imageIndex, object tag)
        {
            DisplayName = displayName;
            Description = description;
            ImageIndex = imageIndex;
            Tag = tag;
        }

        public string DisplayName { get; set; }
        public string Description { get; set; }
        public int ImageIndex { get; set; }
        public object Tag { get; set; }

        internal abstract void Trigger();
    }

    public class SyncActionEventArgs : EventArgs
    {
        internal SyncActionEventArgs(SyncAction action) { Action = action; }
        public SyncAction Action { get; private set; }
    }

    public class SyncAction : Action
    {
        public delegate void SyncActionEventHandler(object sender, SyncActionEventArgs e);

        public event SyncActionEventHandler Triggered;

        public SyncAction(string displayName, string description, int imageIndex)
            : this(displayName, description, imageIndex, null)
        {
        }

        public SyncAction(string displayName, string description, int imageIndex, object tag)
            : base(displayName, description, imageIndex, tag)
        {
        }

        internal override void Trigger()
        {
            if (Triggered != null)
            {
                Triggered(this, new SyncActionEventArgs(this));
            }
        }
    }

    /// <summary>A sub-menu of actions; the host shows it as a drop-down.</summary>
    public class ActionGroup : ActionsPaneItem
    {
        public ActionGroup(string displayName, string description)
        {
            DisplayName = displayName;
            Description = description;
            Items = new ActionsPaneItemCollection();
        }

        public string DisplayName { get; set; }
        public string Description { get; set; }
        public ActionsPaneItemCollection Items { get; private set; }
    }

    /// <summary>The actions of a node or a selection; the host redraws the pane whenever it changes.</summary>
    public class ActionsPaneItemCollection : Collection<ActionsPaneItem>
    {
        internal event EventHandler Changed;

        protected override void InsertItem(int index, ActionsPaneItem item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, ActionsPaneItem item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }
}
