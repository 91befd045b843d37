/*
 * Hosts property pages in a Windows Forms dialog. A tree of pages sits on the left, and the
 * selected page's control is shown in a panel on the right. Each tree node's Tag holds its page.
 * Selecting a node first validates the current page in BeforeSelect, and then ShowPage swaps in
 * the new page's control. On Load the form sets the tree style and title, scales every page
 * control and picks the starting page. OK validates the current page and then every other page,
 * and runs the commit delegate when dirty tracking is on. The flag m_Closing is shared by OK,
 * Cancel and the Closing handler so the cancel path runs only once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
	[UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.IgnoreCompletely)]
	public class PropertyDialog : Form, IPropertyDialog, IEditorBase
	{
		public delegate bool CommitDelegate();
		
		/// <summary>
		/// Paints only a raised 3D border across the panel's full size and does not call the base
		/// OnPaint.
		/// </summary>
		public class RaisedPanel : Panel
		{
			protected override void OnPaint(PaintEventArgs e)
			{
				ControlPaint.DrawBorder3D(e.Graphics, 0, 0, this.Size.Width, this.Size.Height, Border3DStyle.Raised);
			}
		}
		
		private string m_title;
		private string m_navBarDescriptionText;
		private EditorSize m_editorSize = EditorSize.Normal;
		private string m_prefixToCurrentPageTitle;
		
		/// <summary>
		/// Null until the first page is shown, which normally happens when InitialExpandedTree
		/// selects the starting node during Load.
		/// </summary>
		private IPropertyPage m_currentPage = null;
		/// <summary>
		/// Recorded in the constructor right after InitializeComponent so that Load can divide the
		/// runtime AutoScaleBaseSize by it.
		/// </summary>
		private Size m_designTimeAutoScaleSize;
		/// <summary>
		/// Set before any close begun by OK or Cancel, so the Closing handler can tell those apart
		/// from other ways of closing the form.
		/// </summary>
		private bool m_Closing = false;

		public Panel u_bottomPanel;
		public RaisedPanel u_topPanel;
		public Panel u_navPanel;
		public Panel u_rightPanel;
		public Panel u_pageDescriptionPanel;
		public Panel u_pagePanel;
		private Button u_okButton;
		private Button u_cancelButton;
		public TreeView u_treeView;
		private System.Windows.Forms.Label u_navBarDescriptionLabel;
		private TLabel u_currentPageLabel;
		private Label u_pageHeaderLine;
		private System.ComponentModel.Container components = null;

		private CommitDelegate m_commitDelegate = null;
		/// <summary>
		/// Stays true until a page is nested or added through an IPropertyPage2 path; Load then
		/// hides tree lines, plus/minus signs and root lines.
		/// </summary>
		private bool mFlatList = true;
		private ExpandPropertyPages m_expandPages;
		private string m_startingPageID;
		
		/// <summary>
		/// Set by page Dirty events only when m_supportIsDirty is on, and cleared by a commit that
		/// succeeds.
		/// </summary>
		bool m_IsDirty;
		bool m_supportIsDirty;
		
		/// <summary>
		/// Both factors stay 1 until Load computes them.
		/// </summary>
		private float m_xScale = 1f;
		private float m_yScale = 1f;
		
		/// <summary>
		/// With this constructor m_supportIsDirty stays false, so DoCommit succeeds at once and
		/// OnOk always validates every page.
		/// </summary>
		public PropertyDialog()
		{
			InitializeComponent();
			
			m_designTimeAutoScaleSize = AutoScaleBaseSize;
		
			mFlatList = true;
			
			m_Closing = false;
		}
		
		public PropertyDialog(CommitDelegate commitDelegate) :
			this()
		{
			// The PropertyDialog is to show a status of dirty,
			// where the commitDelgate shall be used to persist the
			// modification done
			m_supportIsDirty = true;
			m_commitDelegate = commitDelegate;
		}

		public PropertyDialog(bool supportIsDirty) :
			this()
		{
			// The PropertyDialog is to side-step the dirty implementation
			m_supportIsDirty = supportIsDirty;
		}
		
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Constructor helpers - InitializeComponent

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyDialog));
			this.u_bottomPanel = new System.Windows.Forms.Panel();
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.u_okButton = new System.Windows.Forms.Button();
			this.u_topPanel = new Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.PropertyDialog.RaisedPanel();
			this.u_rightPanel = new System.Windows.Forms.Panel();
			this.u_pagePanel = new System.Windows.Forms.Panel();
			this.u_pageDescriptionPanel = new System.Windows.Forms.Panel();
			this.u_pageHeaderLine = new System.Windows.Forms.Label();
			this.u_currentPageLabel = new TLabel();
			this.u_navPanel = new System.Windows.Forms.Panel();
			this.u_treeView = new System.Windows.Forms.TreeView();
			this.u_navBarDescriptionLabel = new System.Windows.Forms.Label();
			this.u_bottomPanel.SuspendLayout();
			this.u_topPanel.SuspendLayout();
			this.u_rightPanel.SuspendLayout();
			this.u_pageDescriptionPanel.SuspendLayout();
			this.u_navPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			this.u_bottomPanel.AccessibleDescription = null;
			this.u_bottomPanel.AccessibleName = null;
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			this.u_bottomPanel.BackgroundImage = null;
			this.u_bottomPanel.Controls.Add(this.u_cancelButton);
			this.u_bottomPanel.Controls.Add(this.u_okButton);
			this.u_bottomPanel.Font = null;
			this.u_bottomPanel.Name = "u_bottomPanel";
			// 
			// u_cancelButton
			// 
			this.u_cancelButton.AccessibleDescription = null;
			this.u_cancelButton.AccessibleName = null;
			resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
			this.u_cancelButton.BackgroundImage = null;
			this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_cancelButton.Font = null;
			this.u_cancelButton.Name = "u_cancelButton";
			this.u_cancelButton.Click += new System.EventHandler(this.u_cancelButton_Click);
			// 
			// u_okButton
			// 
			this.u_okButton.AccessibleDescription = null;
			this.u_okButton.AccessibleName = null;
			resources.ApplyResources(this.u_okButton, "u_okButton");
			this.u_okButton.BackgroundImage = null;
			this.u_okButton.Font = null;
			this.u_okButton.Name = "u_okButton";
			this.u_okButton.Click += new System.EventHandler(this.u_okButton_Click);
			// 
			// u_topPanel
			// 
			this.u_topPanel.AccessibleDescription = null;
			this.u_topPanel.AccessibleName = null;
			resources.ApplyResources(this.u_topPanel, "u_topPanel");
			this.u_topPanel.BackgroundImage = null;
			this.u_topPanel.Controls.Add(this.u_rightPanel);
			this.u_topPanel.Controls.Add(this.u_navPanel);
			this.u_topPanel.Font = null;
			this.u_topPanel.Name = "u_topPanel";
			// 
			// u_rightPanel
			// 
			this.u_rightPanel.AccessibleDescription = null;
			this.u_rightPanel.AccessibleName = null;
			resources.ApplyResources(this.u_rightPanel, "u_rightPanel");
			this.u_rightPanel.BackgroundImage = null;
			this.u_rightPanel.Controls.Add(this.u_pagePanel);
			this.u_rightPanel.Controls.Add(this.u_pageDescriptionPanel);
			this.u_rightPanel.Font = null;
			this.u_rightPanel.Name = "u_rightPanel";
			// 
			// u_pagePanel
			// 
			this.u_pagePanel.AccessibleDescription = null;
			this.u_pagePanel.AccessibleName = null;
			resources.ApplyResources(this.u_pagePanel, "u_pagePanel");
			this.u_pagePanel.BackgroundImage = null;
			this.u_pagePanel.Font = null;
			this.u_pagePanel.Name = "u_pagePanel";
			// 
			// u_pageDescriptionPanel
			// 
			this.u_pageDescriptionPanel.AccessibleDescription = null;
			this.u_pageDescriptionPanel.AccessibleName = null;
			resources.ApplyResources(this.u_pageDescriptionPanel, "u_pageDescriptionPanel");
			this.u_pageDescriptionPanel.BackgroundImage = null;
			this.u_pageDescriptionPanel.Controls.Add(this.u_pageHeaderLine);
			this.u_pageDescriptionPanel.Controls.Add(this.u_currentPageLabel);
			this.u_pageDescriptionPanel.Font = null;
			this.u_pageDescriptionPanel.Name = "u_pageDescriptionPanel";
			// 
			// u_pageHeaderLine
			// 
			this.u_pageHeaderLine.AccessibleDescription = null;
			this.u_pageHeaderLine.AccessibleName = null;
			resources.ApplyResources(this.u_pageHeaderLine, "u_pageHeaderLine");
			this.u_pageHeaderLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.u_pageHeaderLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.u_pageHeaderLine.Font = null;
			this.u_pageHeaderLine.Name = "u_pageHeaderLine";
			// 
			// u_currentPageLabel
			// 
			this.u_currentPageLabel.AccessibleDescription = null;
			this.u_currentPageLabel.AccessibleName = null;
			resources.ApplyResources(this.u_currentPageLabel, "u_currentPageLabel");
			this.u_currentPageLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_currentPageLabel.BackgroundImage = null;
			this.u_currentPageLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_currentPageLabel.Name = "u_currentPageLabel";
			this.u_currentPageLabel.TruncatedToolTipText = null;
			this.u_currentPageLabel.UntruncatedToolTipText = null;
			// 
			// u_navPanel
			// 
			this.u_navPanel.AccessibleDescription = null;
			this.u_navPanel.AccessibleName = null;
			resources.ApplyResources(this.u_navPanel, "u_navPanel");
			this.u_navPanel.BackgroundImage = null;
			this.u_navPanel.Controls.Add(this.u_treeView);
			this.u_navPanel.Controls.Add(this.u_navBarDescriptionLabel);
			this.u_navPanel.Font = null;
			this.u_navPanel.Name = "u_navPanel";
			// 
			// u_treeView
			// 
			this.u_treeView.AccessibleDescription = null;
			this.u_treeView.AccessibleName = null;
			resources.ApplyResources(this.u_treeView, "u_treeView");
			this.u_treeView.BackgroundImage = null;
			this.u_treeView.Font = null;
			this.u_treeView.HideSelection = false;
			this.u_treeView.ItemHeight = 16;
			this.u_treeView.Name = "u_treeView";
			this.u_treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.u_treeView_BeforeSelect);
			this.u_treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.u_treeView_AfterSelect);
			// 
			// u_navBarDescriptionLabel
			// 
			this.u_navBarDescriptionLabel.AccessibleDescription = null;
			this.u_navBarDescriptionLabel.AccessibleName = null;
			resources.ApplyResources(this.u_navBarDescriptionLabel, "u_navBarDescriptionLabel");
			this.u_navBarDescriptionLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_navBarDescriptionLabel.Font = null;
			this.u_navBarDescriptionLabel.Name = "u_navBarDescriptionLabel";
			// 
			// PropertyDialog
			// 
			this.AcceptButton = this.u_okButton;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.CancelButton = this.u_cancelButton;
			this.Controls.Add(this.u_topPanel);
			this.Controls.Add(this.u_bottomPanel);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PropertyDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.PropertyDialog_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PropertyDialog_Closing);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PropertyDialog_HelpRequested);
			this.u_bottomPanel.ResumeLayout(false);
			this.u_topPanel.ResumeLayout(false);
			this.u_rightPanel.ResumeLayout(false);
			this.u_pageDescriptionPanel.ResumeLayout(false);
			this.u_navPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		
		[DefaultValue(EditorSize.Normal),
		Category("Editor"),
		Description("Standard sizes for the property sheet editor.  It can be overridden via the Size property.")]
		public EditorSize EditorSize
		{
			get
			{
				return m_editorSize;
			}
			set
			{
				m_editorSize = value;
				// Setting the property resizes the dialog at once rather than waiting for Load.
				this.SetSize(m_editorSize);
			}
		}

		[DefaultValue(""),
		Localizable(true),
		Category("Editor"),
		Description("Title of the property sheet dialog")]
		public string Title
		{
			get
			{
				return m_title;
			}
			set
			{
				m_title = value;
			}
		}

		[DefaultValue(""),
		Localizable(true),
		Category("Editor"),
		Description("Text just above the navigation bar")]
		public string NavBarTitle
		{
			get
			{
				return m_navBarDescriptionText;
			}
			set
			{
				m_navBarDescriptionText = value;
			}
		}
		
		[DefaultValue(true),
		Localizable(true),
		Category("Editor"),
		Description("Hide the text above the navigation bar")]
		public bool ShowNavBarTitle
		{
			get
			{
				// Reads and writes the label's visibility directly, so no separate field is kept.
				return u_navBarDescriptionLabel.Visible;
			}
			set
			{
				u_navBarDescriptionLabel.Visible = value;
			}
		}
		
		[DefaultValue(""),
		Localizable(true),
		Category("Editor"),
		Description("Text prepended to the page title, to be displayed just above the page")]
		public string PrefixToCurrentPageTitle
		{
			get
			{
				return m_prefixToCurrentPageTitle;
			}
			set
			{
				m_prefixToCurrentPageTitle = value;
			}
		}

		public virtual IEditorPage CurrentPage
		{
			get
			{
				return m_currentPage;
			}
		}

		protected virtual void OnHelp(HelpEventArgs helpEvent)
		{
			// Forwards help to whichever page is currently shown.
			m_currentPage.OnHelp(helpEvent);
		}
		
		protected virtual void OnCancel()
		{
			// Set before Close so that PropertyDialog_Closing, raised by Close, does not call
			// OnCancel a second time.
			m_Closing = true;
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		protected virtual bool OnOk()
		{
			m_Closing = true;
			
			// With dirty tracking on and no page marked dirty, the dialog closes with OK without
			// validating any page.
			if (m_supportIsDirty && !m_IsDirty)
				{
				DialogResult = DialogResult.OK;
				}
			else
				{
				// Test with the existing page first, and then the other pages 
				// in doing either, we should avoid losing unsaved persistency 
				// of the page
				if (ValidateAndShowPage(m_currentPage, EditorNavigation.Ok) &&
					ValidateAllPages(u_treeView.Nodes, EditorNavigation.Ok))
					{
					// A failed commit clears m_Closing, so the dialog stays open and the user can
					// retry or cancel.
					if (false == DoCommit())
						m_Closing = false;
					else	
						DialogResult = DialogResult.OK;
					}
				else
					{
					m_Closing = false;
					}
				}
			
			// Returns true only when the dialog was given a DialogResult of OK and will close.
			return m_Closing;
		}
		
		private bool DoCommit()
		{
			// Without dirty support there is nothing to persist, so the commit counts as
			// successful.
			if (!m_supportIsDirty)
				return true;
			
			if (m_commitDelegate != null)
				{
				// The buttons are disabled and a wait cursor is shown while the delegate runs, so
				// OK or Cancel cannot be pressed again. A delegate result of false keeps the page
				// dirty.
				u_okButton.Enabled = false;
				u_cancelButton.Enabled = false;
				Cursor = Cursors.WaitCursor;
				m_IsDirty = !m_commitDelegate();
				Cursor = Cursors.Arrow;

				u_okButton.Enabled = true;
				u_cancelButton.Enabled = true;
				}
			else
				m_IsDirty = false;

			return (!m_IsDirty);
		}
		
		private delegate void EnableButtonDelegate(EditorButton button, bool enable);
		
		public virtual void EnableButton(EditorButton button, bool enable)
		{
			// A call from another thread is posted back to the UI thread through BeginInvoke with
			// the same arguments.
			if(this.InvokeRequired)
			{
				this.BeginInvoke(new EnableButtonDelegate(EnableButton), new object[]{button, enable});
			}
		}

		public void AddPage(IPropertyPage propertyPage)
		{
			// IPropertyPage2 pages go to the overload that also subscribes to their Dirty event.
			if (propertyPage is IPropertyPage2)
				{
				AddPage((IPropertyPage2)propertyPage);
				return;
				}
		
			propertyPage.SetParent(this);
			if (propertyPage.ParentPage == null)
				{
				InsertPage(u_treeView.Nodes, propertyPage);
				}
			else
				{
				mFlatList = false;
				// The parent is matched by reference; if it is not in the tree yet, the page is
				// not added.
				TreeNode parent_node = FindNode(u_treeView.Nodes, propertyPage.ParentPage);
				if (parent_node != null)
					{
					InsertPage(parent_node.Nodes, propertyPage);
					}
				}
		}

		public IPropertyPage2 AddCategoryPage(string parentPageID, string pageID, string categoryName)
		{
			return AddCategoryPage(parentPageID, pageID, categoryName, null);
		}
		
		public IPropertyPage2 AddCategoryPage(string parentPageID, string pageID, string categoryName, string description)
		{
			IPropertyPage2 page = null;
		
			// A page with the same ID already in the tree is returned as is, so repeated calls
			// create no duplicate.
			page = FindPageByID(pageID);
			if (page == null)
			{
				// A new category page gets SelectPage as its selection callback and keeps its own
				// tree node.
				page = new InternalCategoryPage(parentPageID, pageID, categoryName, description);
				((InternalCategoryPage)page).PageSelected = new InternalCategoryPage.PageSelectedDelegate(SelectPage);
				((InternalCategoryPage)page).Node = AddPageToTree(null, page);
			}
			return page;
		}

		public IPropertyPage2 AddPage(IPropertyPage2 page)
		{
			AddPageToTree(null, page);
			page.Dirty += IsDirty;
			
			return page;
		}

		public IPropertyPage2 AddPage(string parentPageID, IPropertyPage2 page)
		{
			AddPageToTree(parentPageID, page);
			page.Dirty += IsDirty;
			
			return page;
		}

		private TreeNode AddPageToTree(string parentPageID, IPropertyPage2 page)
		{
			// The parent is resolved in this order: the explicit parentPageID, then
			// page.ParentPage by reference, then page.ParentPageID. If none of these is found, the
			// page goes at the root. For example, an unknown parentPageID falls through to the
			// page's own parent information.
			mFlatList = false;
			
			TreeNode parent_node = null;
			if (parentPageID != null && parentPageID.Length > 0)
			{
				parent_node = FindNodeByID(u_treeView.Nodes, parentPageID);
				if (parent_node != null)
				{
					return InsertPage(parent_node.Nodes, page);
				}
			}
			if (page.ParentPage != null)
			{
				parent_node = FindNode(u_treeView.Nodes, page.ParentPage);
			}
			else if (page.ParentPageID != null && page.ParentPageID.Length > 0)
			{
				parent_node = FindNodeByID(u_treeView.Nodes, page.ParentPageID);
			}	
			if (parent_node != null)
			{
				return InsertPage(parent_node.Nodes, page);
			}
			else
			{
				return InsertPage(u_treeView.Nodes, page);
			}
		}

		public IPropertyPage2 FindPageByID(string pageID)
		{
			TreeNode node = FindNodeByID(u_treeView.Nodes, pageID);
			if (node != null)
			{
				return node.Tag as IPropertyPage2;
			}
			return null;
		}

		public bool ContainsPage(string pageID)
		{
			return (FindPageByID(pageID) != null);
		}


		public void SwitchToPage(IPropertyPage propertyPage)
		{
			TreeNode node  = FindNode(u_treeView.Nodes, propertyPage);
			if (node != null)
			{
				u_treeView.SelectedNode = node;
				node.EnsureVisible();
				node.Expand();	// if collapsed, expand it
				}
		}

#region IPropertyDialog Members
		
		event System.EventHandler IPropertyDialog.Closed
		{
			add
			{
				this.Closed += value;
			}
			remove
			{
				this.Closed -= value;
			}
		}
		
		public ExpandPropertyPages ExpandPages
		{
			get
			{
				return m_expandPages;
			}
			set
			{
				m_expandPages = value;
			}
		}

		public string StartingPageID
		{
			get
			{
				return m_startingPageID;
			}
			set
			{
				m_startingPageID = value;
			}
		}

		protected CommitDelegate SetCommitDelegate
		{
			set
			{
				m_commitDelegate = value;
			}
		}
		
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float ScaleXFactor
		{
			get
			{
				return m_xScale;
			}
		}
		
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float ScaleYFactor
		{
			get
			{
				return m_yScale;
			}
		}
#endregion

#region Private Members

		private TreeNode InsertPage(TreeNodeCollection nodes, IPropertyPage page)
		{	
			// In a sorted tree, index ends just after the last sibling with lower priority, or
			// with equal priority and a lower title. For example, siblings (1,"A"), (2,"B"),
			// (2,"D") and a new page (2,"C") give index 2, between B and D.
			int index = 0;
			
			TreeNode node = new TreeNode(page.PropertyPageTitle);
			node.Tag = page;
			
			if (u_treeView.Sorted)
			{
				foreach(TreeNode n in nodes)
				{
					// Every sibling's Tag must be an IPropertyPage here, because the cast result
					// is dereferenced.
					if (page.PagePriority > (n.Tag as IPropertyPage).PagePriority)
						index = n.Index + 1;
					else if(page.PagePriority == (n.Tag as IPropertyPage).PagePriority && page.PropertyPageTitle.CompareTo((n.Tag as IPropertyPage).PropertyPageTitle) > 0)
						index = n.Index +1;
				}
				nodes.Insert(index, node);
			}
			else
				nodes.Add(node);
			return node;
		}

		private TreeNode FindNode(TreeNodeCollection nodes, IPropertyPage page)
		{
			// Searches depth-first in preorder and returns the first node whose Tag is the same
			// page object.
			foreach(TreeNode n in nodes)
			{
				if ((n.Tag as IPropertyPage) == page)
					return n;
				TreeNode fn = FindNode(n.Nodes, page);
				if (fn != null)
					return fn;
			}
			return null;
		}

		private TreeNode FindNodeByID(TreeNodeCollection nodes, string id)
		{
			foreach(TreeNode n in nodes)
			{
				// Nodes whose Tag is not an IPropertyPage2 are never matched, but their children
				// are still searched.
				IPropertyPage2 p = n.Tag as IPropertyPage2;
				if (p != null && p.PageID == id)
					return n;
				TreeNode fn = FindNodeByID(n.Nodes, id);
				if (fn != null)
					return fn;
			}
			return null;
		}

		private void SelectPage(TreeNode node)
		{
			// Setting SelectedNode raises BeforeSelect and AfterSelect, so the current page is
			// validated and the new page shown through those handlers.
			u_treeView.SelectedNode = node;
			u_treeView.SelectedNode.EnsureVisible();
		}

		private void ShowPage(IPropertyPage page)
		{
			if (page == null)
				return;

			// A null page is ignored above, so the previous page stays shown.
			m_currentPage = page;

			// The panel holds exactly one page control, docked to fill it.
			u_pagePanel.Controls.Clear();
			u_pagePanel.Controls.Add(m_currentPage.PageControl);
			m_currentPage.PageControl.BringToFront();
			m_currentPage.PageControl.Dock = DockStyle.Fill;
			
			u_currentPageLabel.UText = page.PropertyPageTitle;

			u_treeView.AccessibleName = u_navBarDescriptionLabel.Text;

			m_currentPage.PageActivate(EditorNavigation.Undefined);
		}
		
		private bool ValidateAllPages(TreeNodeCollection nodes, EditorNavigation navigation)
		{
			foreach(TreeNode n in nodes)
			{
				IPropertyPage p = n.Tag as IPropertyPage;
				// The current page is skipped because OnOk has already validated it; the search
				// stops at the first page that fails.
				if (p != m_currentPage && !ValidateAndShowPage(n, navigation))
					return false;
				if (!ValidateAllPages(n.Nodes, navigation))
					return false;
			}
			return true;
		}

		// Make sure the page is valid then return true to pass, or show the page and return false.
		private bool ValidateAndShowPage(IPropertyPage page, EditorNavigation navigation)
		{
			// Unlike the TreeNode overload, this leaves the tree selection unchanged.
			if (page != null && !page.PageValidate(navigation))
			{
				ShowPage(page);
				return false;
			}
			return true;
		}
		
		// Make sure the page is valid then return true to pass, or show the page and return false.
		private bool ValidateAndShowPage(TreeNode node, EditorNavigation navigation)
		{
			IPropertyPage p = node.Tag as IPropertyPage;
			if (p != null && !p.PageValidate(navigation))
			{
				// The node is selected before ShowPage so that the tree highlight matches the page
				// that failed.
				u_treeView.SelectedNode = node;
				ShowPage(p);
				return false;
			}
			return true;
		}
		
		private void SetSize(EditorSize size)
		{
			// Only the three named sizes resize the form; any other value leaves Size unchanged.
			switch(size)
			{
				case EditorSize.Small:
				case EditorSize.Normal:
				case EditorSize.Large:
					this.Size = PropertyDialog.DialogSize(size);
					break;
			}
		}

		private void InitialExpandedTree()
		{
			if (u_treeView.Nodes.Count == 0)
				return;
			
			TreeNode startingPageNode = null;
			
			if (StartingPageID != null && StartingPageID.Length > 0) 
			{
				startingPageNode = FindNodeByID(u_treeView.Nodes, StartingPageID);
			}
			// Without a StartingPageID, or with one that is not found, the first root node is used
			// and ExpandPages is forced to AllPages, overriding the caller's setting.
			if (startingPageNode == null)
			{
				startingPageNode = u_treeView.Nodes[0]; // if no starting page is specified, we need the following
				m_expandPages = ExpandPropertyPages.AllPages; // to always consider this on a flat list
			}
						
			switch (ExpandPages)
			{
				case ExpandPropertyPages.AllPages:
				{
					u_treeView.ExpandAll();
					break;
				}
				case ExpandPropertyPages.OnlyRootPages:
				{
					foreach (TreeNode node in u_treeView.Nodes)
						node.Expand();
					break;
				}
				case ExpandPropertyPages.StartPageAndBelow:
				{
					startingPageNode.ExpandAll();
					break;
				}
				case ExpandPropertyPages.StartPageAndChildren:
				{
					startingPageNode.Expand();
					break;
				}
				case ExpandPropertyPages.StartPageRoot:
				{
					// Climbs to the root ancestor of the starting page and expands that whole
					// subtree.
					TreeNode parent = startingPageNode;
					while (parent.Parent != null)
						parent = parent.Parent;
					parent.ExpandAll();
					break;
				}
			}
			
			// Select and ensure that the first of those "activated node/page" will be visible
			u_treeView.SelectedNode = startingPageNode;
			startingPageNode.EnsureVisible();
		}


		public static Size PageSize(EditorSize editorSize)
		{
			Size cSize;
			
			cSize = WizardDialog.PageSize(editorSize);
			// The page area is the wizard page size plus 56 pixels of height; for example, 400x300
			// becomes 400x356.
			cSize += new Size(0, 56);
			
			return cSize;
		}
		
		public static Size DialogSize(EditorSize editorSize)
		{
			Size cSize;
			
			cSize = WizardDialog.DialogSize(editorSize);
			// The dialog is the wizard dialog size plus 40 pixels of width.
			cSize += new Size(40, 0);
			
			return cSize;
		}

#endregion

		// Event handlers

		// Handler for dirty change
		private void IsDirty(object sender, EventArgs args)
		{
			// Pages can report changes at any time, but they only count when dirty tracking is on.
			if (m_supportIsDirty)
				{
				m_IsDirty = true;
				}
		}
		
		private void u_okButton_Click(object sender, System.EventArgs e)
		{
			OnOk();
		}

		private void u_cancelButton_Click(object sender, System.EventArgs e)
		{
			// Mono closes the dialog (and runs OnCancel) before the click when the button has a DialogResult.
			if (!m_Closing)
				OnCancel();
		}
		
		private void PropertyDialog_Load(object sender, EventArgs e)
		{
			// A flat list is drawn without tree lines so it looks like a plain list.
			u_treeView.ShowLines = !mFlatList;
			u_treeView.ShowPlusMinus = !mFlatList;
			u_treeView.ShowRootLines = !mFlatList;
			
			if (m_navBarDescriptionText != null && m_navBarDescriptionText.Length > 0)
			{
				u_treeView.AccessibleName = m_navBarDescriptionText;
				u_navBarDescriptionLabel.Text = m_navBarDescriptionText;
			}
			
			this.Text = m_title;

			Size runTimeSize = AutoScaleBaseSize;
			
			// For example, a design-time base of 6x13 and a runtime base of 8x16 give factors of
			// about 1.333 and 1.231.
			m_xScale = ((float)runTimeSize.Width) / ((float)m_designTimeAutoScaleSize.Width);
			m_yScale = ((float)runTimeSize.Height) / ((float)m_designTimeAutoScaleSize.Height);
			
			// Scaling runs before InitialExpandedTree, so page controls are scaled before any of
			// them is placed in the page panel.
			AutoScaleAllPages(u_treeView.Nodes);
			
			InitialExpandedTree();
		}
		
		private void AutoScaleAllPages(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				Control pageControl;
				// Every node's Tag is assumed to be an IPropertyPage here.
				pageControl = (node.Tag as IPropertyPage).PageControl;
				
				// A control already in the page panel is skipped, since it is scaled along with
				// the form.
				if (u_pagePanel.Controls.Contains(pageControl) == false)
					pageControl.Scale(new SizeF(m_xScale, m_yScale));
	
				AutoScaleAllPages(node.Nodes);
			}
		}
		
		private void u_treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			if (m_currentPage != null)
			{
				// Focus moves to the page control unless it is already on the tree or on one of
				// the buttons.
				if (!u_treeView.Focused && !u_okButton.Focused && !u_cancelButton.Focused)
					m_currentPage.PageControl.Focus();
				// When the current page is invalid, the selection is cancelled and the user stays
				// on that page.
				e.Cancel = !m_currentPage.PageValidate(EditorNavigation.Undefined);
			}
		}

		private void u_treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			ShowPage(u_treeView.SelectedNode.Tag as IPropertyPage);
		}
		
		private void PropertyDialog_HelpRequested(object sender, HelpEventArgs helpEvent)
		{
			OnHelp(helpEvent);
		}

		private void PropertyDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{	
			// Any close not started by OK or Cancel, such as the title-bar close box, is handled
			// as Cancel.
			if (!m_Closing)
				OnCancel();
		}
	}
}
