using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// The page of a category in a PropertyDialog's tree: the category's description and a link to
    /// each page under it, which selects that page.
    /// </summary>
    internal class InternalCategoryPage : PageBase
    {
        public delegate void PageSelectedDelegate(TreeNode node);

        private readonly FlowLayoutPanel m_linkPanel = new FlowLayoutPanel();

        public InternalCategoryPage(string parentPageID, string pageID, string categoryName, string description)
            : base(parentPageID, pageID)
        {
            PropertyPageTitle = categoryName;
            PropertyPageDescription = description;
            m_linkPanel.Dock = DockStyle.Fill;
            m_linkPanel.FlowDirection = FlowDirection.TopDown;
            m_linkPanel.WrapContents = false;
            m_linkPanel.AutoScroll = true;
            Controls.Add(m_linkPanel);
        }

        public PageSelectedDelegate PageSelected { get; set; }

        /// <summary>
        /// The category's node in the tree; its child nodes are the pages listed here.
        /// </summary>
        public TreeNode Node { get; set; }

        public override void PageActivate(EditorNavigation navigation)
        {
            m_linkPanel.Controls.Clear();
            if (!string.IsNullOrEmpty(PropertyPageDescription))
            {
                Label description = new Label();
                description.AutoSize = true;
                description.MaximumSize = new System.Drawing.Size(m_linkPanel.ClientSize.Width - 8, 0);
                description.Text = PropertyPageDescription;
                m_linkPanel.Controls.Add(description);
            }
            foreach (TreeNode child in Node.Nodes)
            {
                TreeNode target = child;
                LinkLabel link = new LinkLabel();
                link.AutoSize = true;
                link.Text = child.Text;
                link.LinkClicked += delegate { PageSelected(target); };
                m_linkPanel.Controls.Add(link);
            }
        }
    }
}
