/*
 * Builds a composite list control from a single-column list view, a title label, an
 * Add/Edit/Remove panel and a Move up/Move down panel. It then hands the list view and the five
 * panel buttons to the base class through ManagedList and the button properties. Its own
 * properties show or hide each panel, set the title and its accessible name, and forward the
 * shortcut key set to both panels.
 */
using System.Windows.Forms;
using System.ComponentModel;
using UITests.Support;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.Forms.Controls.ManagedList
{
	/// <summary>
	/// This control defines a standard user control encapsulating a list view, Add/Edit/Remove and Up/Down buttons.
	/// </summary>
	[UITestsIgnoreClassAttribute(IgnoreCategory.AccessibleName)]
	public partial class AERUDManagedListView : ManagedListViewBase
	{
		#region Member Vars

		#endregion

		#region Constructors

		public AERUDManagedListView() : base()
		{
			//  Initalise Component
			InitializeComponent();

			// Sizes the only column to the list's client width once at start. Later resizes are
			// handled by u_ListView_SizeChanged, which does the same while exactly one column
			// exists.
			singleColumn.Width = u_ListView.ClientRectangle.Width;

			//  Set Managed List
			this.ManagedList = this.u_ListView;

			//  Set Buttons
			this.AddButton = this.u_AERButtonPanel.AddButton;
			this.EditButton = this.u_AERButtonPanel.EditButton;
			this.RemoveButton = this.u_AERButtonPanel.RemoveButton;
			
			this.MoveUpButton =this.u_UpDownButtonPanel.MoveUpButton;
			this.MoveDownButton = this.u_UpDownButtonPanel.MoveDownButton;
		}

		#endregion

		#region Properties

		[Description("Title label text for list"), Localizable(true)]
		[Category("Appearance")]
		public string ListTitle
		{
			get	{ return u_ListTitle.Text; }
			set	
			{ 
				// An empty title hides the label. The title is then passed through
				// UIStringsHelper.TrimAccessibleName and copied onto the list view's
				// AccessibleName, so the list is announced by its title.
				u_ListTitle.Text = value;
				u_ListTitle.Visible = ( value.Length > 0 );

				MaintainAccessibility();
			}
		}

		[Description("Whether to display the Move up/Move down panel"), Localizable(false)]
		[Category("Appearance")]
		public bool ShowUpDown
		{
			get	{ return u_UpDownButtonPanel.Visible; }
			set	{ u_UpDownButtonPanel.Visible = value; }
		}


		[Description("Whether to display the Add-Edit-Remove panel"), Localizable(false)]
		[Category("Appearance")]
		public bool ShowAddEditRemove
		{
			get	{ return u_AERButtonPanel.Visible; }
			set	{ u_AERButtonPanel.Visible = value; }
		}

		public void EnableAddButton(bool enable)
		{
			this.AddButton.Enabled = enable;
		}
		/// <summary>
		/// passes the shortcut key set on to the child button panels
		/// </summary>
		[Description("Use an alternative set of shortcut keys. For when this control is used twice on the same form")]
		[Category("Appearance")]
		public int UseShortcutKeySet
		{
			// Write-only, and the same value goes to both panels. In UpDownButtonPanel, 0 picks
			// the first text set and any other value picks the second.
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



	#region Helper classes

	/// <summary>
	/// Event arguments for list management method calls
	/// </summary>
	public class ItemManagementEventArgs
	{
		private System.Windows.Forms.ListView m_ListView;
		private bool m_Handled;

		public bool Handled
		{
			get { return m_Handled; }
			set { m_Handled = value; }
		}

		public System.Windows.Forms.ListView ManagedList 
		{
			get { return m_ListView; }
			set { m_ListView = value; }
		}

		public ItemManagementEventArgs(System.Windows.Forms.ListView listview) 
		{
			m_ListView = listview;
		}
	}

    #endregion
}
