// Stand-in for the Microsoft Management Console (mmc.exe). It does the console's part for one snap-in:
// loads the assembly given on the command line, creates the class marked with SnapInSettingsAttribute,
// shows the scope tree, the form view of the selected node and the actions pane (node actions with the
// Refresh verb, help actions, the selection's actions; groups as drop-downs), and hosts the dialogs
// that the snap-in shows through its Console.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ManagementConsole;

namespace ManagementConsoleHost
{
    public sealed class ConsoleWindow : Form
    {
        private readonly TreeView _tree = new TreeView();
        private readonly Panel _viewPanel = new Panel();
        private readonly ToolStrip _actions = new ToolStrip();
        private ScopeNode _node;
        private FormView _view;

        [STAThread]
        public static int Main(string[] args)
        {
            // Takes the path of exactly one snap-in assembly and exits with 1 otherwise. mmc.exe
            // instead takes an optional .msc console file and opens an empty console when given
            // none.
            if (args.Length != 1)
            {
                System.Console.Error.WriteLine("usage: mmc <snap-in assembly>");
                return 1;
            }
            // The snap-in's own references (and the types its resources name) load from its folder.
            string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Type type = Assembly.LoadFrom(Path.GetFullPath(args[0])).GetTypes()
                .First(t => t.IsDefined(typeof(SnapInSettingsAttribute), false));
            Application.EnableVisualStyles();
            Application.Run(new ConsoleWindow((SnapIn)Activator.CreateInstance(type)));
            return 0;
        }

        public ConsoleWindow(SnapIn snapIn)
        {
            SnapInSettingsAttribute settings = (SnapInSettingsAttribute)Attribute.GetCustomAttribute(snapIn.GetType(), typeof(SnapInSettingsAttribute));
            Text = settings.DisplayName;
            Size = new Size(1200, 760);
            _viewPanel.Dock = DockStyle.Fill;
            _tree.Dock = DockStyle.Left;
            _tree.Width = 230;
            _tree.HideSelection = false;
            _tree.ImageList = new ImageList();
            _tree.ImageList.Images.AddRange(snapIn.SmallImages.ToArray());
            _actions.Dock = DockStyle.Right;
            _actions.AutoSize = false;
            _actions.Width = 230;
            _actions.GripStyle = ToolStripGripStyle.Hidden;
            _actions.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            Controls.AddRange(new Control[] { _viewPanel, _tree, _actions });

            snapIn.Console.Owner = this;
            snapIn.SelectScopeNode = node => _tree.SelectedNode = Find(_tree.Nodes, node);
            _tree.Nodes.Add(CreateTreeNode(snapIn.RootNode));
            _tree.ExpandAll();
            _tree.AfterSelect += delegate { ShowNode((ScopeNode)_tree.SelectedNode.Tag); };
            Load += delegate { _tree.SelectedNode = _tree.Nodes[0]; };
        }

        private static TreeNode CreateTreeNode(ScopeNode node)
        {
            TreeNode treeNode = new TreeNode(node.DisplayName, node.ImageIndex, node.SelectedImageIndex);
            treeNode.Tag = node;
            foreach (ScopeNode child in node.Children)
            {
                treeNode.Nodes.Add(CreateTreeNode(child));
            }
            return treeNode;
        }

        private static TreeNode Find(TreeNodeCollection nodes, ScopeNode node)
        {
            foreach (TreeNode treeNode in nodes)
            {
                TreeNode found = treeNode.Tag == node ? treeNode : Find(treeNode.Nodes, node);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Replaces the view of the previously selected node by the new node's default view.</summary>
        private void ShowNode(ScopeNode node)
        {
            if (_node != null)
            {
                _node.ActionsPaneItems.Changed -= OnActionsChanged;
                _view.SelectionData.Changed -= OnActionsChanged;
                _viewPanel.Controls.Remove(_view.Control);
                _view.Control.Dispose();
            }
            _node = node;
            _view = FormView.Create(node, _viewPanel);
            _node.ActionsPaneItems.Changed += OnActionsChanged;
            _view.SelectionData.Changed += OnActionsChanged;
            OnActionsChanged(this, EventArgs.Empty);
        }

        private void OnActionsChanged(object sender, EventArgs e)
        {
            _actions.Items.Clear();
            AddHeader(_node.DisplayName);
            if ((_node.EnabledStandardVerbs & StandardVerbs.Refresh) != 0)
            {
                _actions.Items.Add("Refresh", null, delegate { _node.Refresh(); });
            }
            ActionItems.AddTo(_actions.Items, _node.ActionsPaneItems, false);
            _actions.Items.Add(new ToolStripSeparator());
            ActionItems.AddTo(_actions.Items, _node.ActionsPaneHelpItems, false);
            if (_view.SelectionData.SelectionObject != null)
            {
                AddHeader(_view.SelectionData.DisplayName);
                ActionItems.AddTo(_actions.Items, _view.SelectionData.ActionsPaneItems, false);
            }
        }

        private void AddHeader(string text)
        {
            ToolStripLabel header = new ToolStripLabel(text);
            header.Font = new Font(_actions.Font, FontStyle.Bold);
            _actions.Items.Add(header);
        }
    }
}
