/*
 * Edits the window-size section of the client session settings, plus the ClearType remoting
 * setting, on one property page. The constructor binds the config, loads it into the controls with
 * PopulateFromData, then sorts the custom list using the page itself as comparer. Each stored size
 * either ticks one of five preset boxes or becomes a custom list entry, and each stored percentage
 * area becomes a custom entry. UpdateConfiguration empties the stored sizes and areas and rebuilds
 * them from the controls. Every change event passes through the PageDataChanged override, which
 * refreshes which controls are enabled.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.PNAClient;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.ConfigModel.PNAClient.Session;

using Obrotro.WI.SnapIn;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls;

using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.PNASessionDisplayOptions
{
	/// <summary>
	/// Session display page: window sizes, modes and font smoothing.
	/// </summary>
    [UITests.Support.UITestsIgnoreMember("u_PercentLabel", UITests.Support.IgnoreCategory.TabOrder)]
    public class DisplayPage : BasicPropertyPage, IComparer
	{
		/// <summary>
		/// The default width and height double as the 800x600 preset in PopulateFromData and
		/// UpdateConfiguration, so changing them changes which size that box stands for.
		/// </summary>
		private const int DEFAULT_WIDTH = 800;
		private const int DEFAULT_HEIGHT = 600;
		private const int DEFAULT_PERCENT = 80;
		private const string PAGE_ID = "WISnapIn:PNASESSIONDISPLAY:DISPLAYPAGE";

		#region Private member variables

		/// <summary>
		/// Stays null under the parameterless constructor; the other constructor points it at the
		/// live session object, which UpdateConfiguration edits in place.
		/// </summary>
		private WindowSize m_WindowConfig = null;
		/// <summary>
		/// Supplies the ClearType remoting settings and the streaming flag that decides whether the
		/// ICA-only notice is shown.
		/// </summary>
		private PNAConfiguration m_Config;

		private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_iconMessage;
		private System.Windows.Forms.GroupBox u_CustomSizesGroup;
		private Obrotro.WI.SnapIn.Forms.Controls.IntegerUpDown u_Percent;
		private Obrotro.WI.SnapIn.Forms.Controls.IntegerUpDown u_Height;
		private Obrotro.WI.SnapIn.Forms.Controls.IntegerUpDown u_Width;
		private System.Windows.Forms.Label u_CustomListTitle;
		private System.Windows.Forms.Label u_PercentLabel;
		private System.Windows.Forms.RadioButton u_PercentRadio;
		private System.Windows.Forms.RadioButton u_FixedRadio;
		private System.Windows.Forms.ListView u_CustomSizeList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button u_Add;
		private System.Windows.Forms.Button u_Remove;
		private System.Windows.Forms.Label u_WidthLabel;
		private System.Windows.Forms.Label u_HeightLabel;
		private System.Windows.Forms.GroupBox u_WindowSizesGroup;
		private System.Windows.Forms.CheckBox u_1600x1200;
		private System.Windows.Forms.CheckBox u_1280x1024;
		private System.Windows.Forms.CheckBox u_1024x768;
		private System.Windows.Forms.CheckBox u_800x600;
		private System.Windows.Forms.CheckBox u_640x480;
		private System.Windows.Forms.CheckBox u_ICASeamless;
		private System.Windows.Forms.CheckBox u_FullScreen;
		private System.Windows.Forms.GroupBox grpFontSmoothing;
		private System.Windows.Forms.CheckBox u_AllowFontSmoothing;

		#endregion

		#region Constructors

		/// <summary>
		/// Builds the controls without binding any configuration, so nothing is loaded.
		/// </summary>
		public DisplayPage()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

		public DisplayPage(PNAClientConfiguration clientConfig, PNAConfiguration config)
			: base(PAGE_ID)
		{
			InitializeComponent();
			MaintainAccessibility();

			ButtonHandler.CreateButtonGroup(
				new ButtonBase[]
				{
					u_FixedRadio,
					u_PercentRadio,
				});

			u_iconMessage.Message = Strings.WIForms_PNA_SettingsApplyToIcaOnly;

			// Ranges are set before the default values below, so 800, 600 and 80 fall inside them:
			// width and height run from 1 to 32767, and percent from 1 to 100.
			u_Width.Minimum = 1;
			u_Width.Maximum = Int16.MaxValue;
			u_Height.Minimum = 1;
			u_Height.Maximum = Int16.MaxValue;
			u_Percent.Minimum = 1;
			u_Percent.Maximum = 100;

			u_Width.Value = DEFAULT_WIDTH;
			u_Height.Value = DEFAULT_HEIGHT;
			u_Percent.Value = DEFAULT_PERCENT;

			m_WindowConfig = clientConfig.SessionConfig.WindowSizeConfig;
			m_Config = config;

			PopulateFromData();

			// The sorter is attached only after loading, and this single Sort orders every item
			// PopulateFromData added; later adds re-sort through AddCustomItem.
			u_CustomSizeList.ListViewItemSorter = this;
			u_CustomSizeList.Sort();
			// Runs last, so the Remove button and the spin boxes match the fixed-size radio's
			// initial checked state.
			UpdateControlsState();
		}

		#endregion

		/// <summary>
		/// Nothing to check, because the spin-box ranges already bound every value that can be
		/// entered.
		/// </summary>
		protected override bool ValidateInput()
		{
			return true;
		}

		#region UPDATING CONFIGURATION

		/// <summary>
		/// Clearing before re-adding means each apply writes exactly what the controls show;
		/// without it, sizes from earlier applies would stay in the config alongside the new ones.
		/// </summary>
		protected override void UpdateConfiguration()
		{
			//Remove all the sizes and percentages from our config
			m_WindowConfig.Sizes.RemoveAllSizes();
			m_WindowConfig.Areas.RemoveAllAreas();

			//Set the mode config
			m_WindowConfig.Modes.Fullscreen = u_FullScreen.Checked;
			m_WindowConfig.Modes.Seamless = u_ICASeamless.Checked;

			//Add all the checked sizes to our config
			if (u_640x480.Checked) 
			{
				m_WindowConfig.Sizes.AddSize(640, 480);
			}

			if (u_800x600.Checked)
			{
				m_WindowConfig.Sizes.AddSize(DEFAULT_WIDTH, DEFAULT_HEIGHT);
			}

			if (u_1024x768.Checked)
			{
				m_WindowConfig.Sizes.AddSize(1024, 768);
			}

			if (u_1280x1024.Checked)
			{
				m_WindowConfig.Sizes.AddSize(1280, 1024);
			}

			if (u_1600x1200.Checked)
			{
				m_WindowConfig.Sizes.AddSize(1600, 1200);
			}

			//Add all the custom sizes into our config
			foreach (DimensionListViewItem item in u_CustomSizeList.Items) 
			{
				// A fixed-size entry goes to Sizes and a percentage entry goes to Areas, the
				// reverse of the split PopulateFromData makes when loading.
				if (item.isFixedSize)
				{
					m_WindowConfig.Sizes.AddSize(item.FixedSize.Width, item.FixedSize.Height);
				}
				else
				{
					m_WindowConfig.Areas.AddArea(item.Percent);
				}

			}

			//update the customizable boolean
			m_WindowConfig.Customizable = allowCustomise();

			//update the font smoothing boolean
			FontSmoothingConfiguration.AllowFontSmoothing = u_AllowFontSmoothing.Checked;
		}

		#endregion

		#region DIALOG LAYOUT CODE

		#region Properties

		/// <summary>
		/// Read through m_Config on each access; both loading and saving use it for the font
		/// smoothing flag.
		/// </summary>
		private ClearTypeRemotingConfiguration FontSmoothingConfiguration
		{
			get
			{
				return m_Config.ClearTypeRemotingConfiguration;
			}
		}

		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayPage));
			this.u_iconMessage = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
			this.u_CustomSizesGroup = new System.Windows.Forms.GroupBox();
			this.u_Percent = new Obrotro.WI.SnapIn.Forms.Controls.IntegerUpDown();
			this.u_Height = new Obrotro.WI.SnapIn.Forms.Controls.IntegerUpDown();
			this.u_Width = new Obrotro.WI.SnapIn.Forms.Controls.IntegerUpDown();
			this.u_CustomListTitle = new System.Windows.Forms.Label();
			this.u_PercentLabel = new System.Windows.Forms.Label();
			this.u_PercentRadio = new System.Windows.Forms.RadioButton();
			this.u_FixedRadio = new System.Windows.Forms.RadioButton();
			this.u_CustomSizeList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.u_Add = new System.Windows.Forms.Button();
			this.u_Remove = new System.Windows.Forms.Button();
			this.u_WidthLabel = new System.Windows.Forms.Label();
			this.u_HeightLabel = new System.Windows.Forms.Label();
			this.u_WindowSizesGroup = new System.Windows.Forms.GroupBox();
			this.u_1600x1200 = new System.Windows.Forms.CheckBox();
			this.u_1280x1024 = new System.Windows.Forms.CheckBox();
			this.u_1024x768 = new System.Windows.Forms.CheckBox();
			this.u_800x600 = new System.Windows.Forms.CheckBox();
			this.u_640x480 = new System.Windows.Forms.CheckBox();
			this.u_ICASeamless = new System.Windows.Forms.CheckBox();
			this.u_FullScreen = new System.Windows.Forms.CheckBox();
			this.grpFontSmoothing = new System.Windows.Forms.GroupBox();
			this.u_AllowFontSmoothing = new System.Windows.Forms.CheckBox();
			this.u_CustomSizesGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.u_Percent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_Height)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_Width)).BeginInit();
			this.u_WindowSizesGroup.SuspendLayout();
			this.grpFontSmoothing.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_iconMessage
			// 
			resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
			this.u_iconMessage.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
			this.u_iconMessage.Name = "u_iconMessage";
			// 
			// u_CustomSizesGroup
			// 
			resources.ApplyResources(this.u_CustomSizesGroup, "u_CustomSizesGroup");
			this.u_CustomSizesGroup.Controls.Add(this.u_Percent);
			this.u_CustomSizesGroup.Controls.Add(this.u_Height);
			this.u_CustomSizesGroup.Controls.Add(this.u_Width);
			this.u_CustomSizesGroup.Controls.Add(this.u_CustomListTitle);
			this.u_CustomSizesGroup.Controls.Add(this.u_PercentLabel);
			this.u_CustomSizesGroup.Controls.Add(this.u_PercentRadio);
			this.u_CustomSizesGroup.Controls.Add(this.u_FixedRadio);
			this.u_CustomSizesGroup.Controls.Add(this.u_CustomSizeList);
			this.u_CustomSizesGroup.Controls.Add(this.u_Add);
			this.u_CustomSizesGroup.Controls.Add(this.u_Remove);
			this.u_CustomSizesGroup.Controls.Add(this.u_WidthLabel);
			this.u_CustomSizesGroup.Controls.Add(this.u_HeightLabel);
			this.u_CustomSizesGroup.Name = "u_CustomSizesGroup";
			this.u_CustomSizesGroup.TabStop = false;
			// 
			// u_Percent
			// 
			resources.ApplyResources(this.u_Percent, "u_Percent");
			this.u_Percent.GalretiaAccessibilityName = "";
			this.u_Percent.Name = "u_Percent";
			this.u_Percent.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// u_Height
			// 
			resources.ApplyResources(this.u_Height, "u_Height");
			this.u_Height.GalretiaAccessibilityName = "";
			this.u_Height.Name = "u_Height";
			this.u_Height.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// u_Width
			// 
			resources.ApplyResources(this.u_Width, "u_Width");
			this.u_Width.GalretiaAccessibilityName = "";
			this.u_Width.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.u_Width.Name = "u_Width";
			this.u_Width.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// u_CustomListTitle
			// 
			resources.ApplyResources(this.u_CustomListTitle, "u_CustomListTitle");
			this.u_CustomListTitle.Name = "u_CustomListTitle";
			// 
			// u_PercentLabel
			// 
			resources.ApplyResources(this.u_PercentLabel, "u_PercentLabel");
			this.u_PercentLabel.Name = "u_PercentLabel";
			// 
			// u_PercentRadio
			// 
			resources.ApplyResources(this.u_PercentRadio, "u_PercentRadio");
			this.u_PercentRadio.Name = "u_PercentRadio";
			this.u_PercentRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_FixedRadio
			// 
			resources.ApplyResources(this.u_FixedRadio, "u_FixedRadio");
			this.u_FixedRadio.Checked = true;
			this.u_FixedRadio.Name = "u_FixedRadio";
			this.u_FixedRadio.TabStop = true;
			this.u_FixedRadio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_CustomSizeList
			// 
			this.u_CustomSizeList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.u_CustomSizeList.FullRowSelect = true;
			this.u_CustomSizeList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			resources.ApplyResources(this.u_CustomSizeList, "u_CustomSizeList");
			this.u_CustomSizeList.Name = "u_CustomSizeList";
			this.u_CustomSizeList.UseCompatibleStateImageBehavior = false;
			this.u_CustomSizeList.View = System.Windows.Forms.View.Details;
			this.u_CustomSizeList.SelectedIndexChanged += new System.EventHandler(this.u_CustomSizeList_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// u_Add
			// 
			resources.ApplyResources(this.u_Add, "u_Add");
			this.u_Add.Name = "u_Add";
			this.u_Add.Click += new System.EventHandler(this.u_Add_Click);
			// 
			// u_Remove
			// 
			resources.ApplyResources(this.u_Remove, "u_Remove");
			this.u_Remove.Name = "u_Remove";
			this.u_Remove.Click += new System.EventHandler(this.u_Remove_Click);
			// 
			// u_WidthLabel
			// 
			resources.ApplyResources(this.u_WidthLabel, "u_WidthLabel");
			this.u_WidthLabel.Name = "u_WidthLabel";
			// 
			// u_HeightLabel
			// 
			resources.ApplyResources(this.u_HeightLabel, "u_HeightLabel");
			this.u_HeightLabel.Name = "u_HeightLabel";
			// 
			// u_WindowSizesGroup
			// 
			resources.ApplyResources(this.u_WindowSizesGroup, "u_WindowSizesGroup");
			this.u_WindowSizesGroup.Controls.Add(this.u_1600x1200);
			this.u_WindowSizesGroup.Controls.Add(this.u_1280x1024);
			this.u_WindowSizesGroup.Controls.Add(this.u_1024x768);
			this.u_WindowSizesGroup.Controls.Add(this.u_800x600);
			this.u_WindowSizesGroup.Controls.Add(this.u_640x480);
			this.u_WindowSizesGroup.Controls.Add(this.u_ICASeamless);
			this.u_WindowSizesGroup.Controls.Add(this.u_FullScreen);
			this.u_WindowSizesGroup.Name = "u_WindowSizesGroup";
			this.u_WindowSizesGroup.TabStop = false;
			// 
			// u_1600x1200
			// 
			resources.ApplyResources(this.u_1600x1200, "u_1600x1200");
			this.u_1600x1200.Name = "u_1600x1200";
			this.u_1600x1200.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_1280x1024
			// 
			resources.ApplyResources(this.u_1280x1024, "u_1280x1024");
			this.u_1280x1024.Name = "u_1280x1024";
			this.u_1280x1024.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_1024x768
			// 
			resources.ApplyResources(this.u_1024x768, "u_1024x768");
			this.u_1024x768.Name = "u_1024x768";
			this.u_1024x768.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_800x600
			// 
			resources.ApplyResources(this.u_800x600, "u_800x600");
			this.u_800x600.Name = "u_800x600";
			this.u_800x600.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_640x480
			// 
			resources.ApplyResources(this.u_640x480, "u_640x480");
			this.u_640x480.Name = "u_640x480";
			this.u_640x480.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_ICASeamless
			// 
			resources.ApplyResources(this.u_ICASeamless, "u_ICASeamless");
			this.u_ICASeamless.Name = "u_ICASeamless";
			this.u_ICASeamless.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_FullScreen
			// 
			resources.ApplyResources(this.u_FullScreen, "u_FullScreen");
			this.u_FullScreen.Name = "u_FullScreen";
			this.u_FullScreen.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// grpFontSmoothing
			// 
			this.grpFontSmoothing.Controls.Add(this.u_AllowFontSmoothing);
			resources.ApplyResources(this.grpFontSmoothing, "grpFontSmoothing");
			this.grpFontSmoothing.Name = "grpFontSmoothing";
			this.grpFontSmoothing.TabStop = false;
			// 
			// u_AllowFontSmoothing
			// 
			resources.ApplyResources(this.u_AllowFontSmoothing, "u_AllowFontSmoothing");
			this.u_AllowFontSmoothing.Name = "u_AllowFontSmoothing";
			this.u_AllowFontSmoothing.UseVisualStyleBackColor = true;
			this.u_AllowFontSmoothing.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// DisplayPage
			// 
			this.Controls.Add(this.grpFontSmoothing);
			this.Controls.Add(this.u_CustomSizesGroup);
			this.Controls.Add(this.u_WindowSizesGroup);
			this.Controls.Add(this.u_iconMessage);
			this.Name = "DisplayPage";
			resources.ApplyResources(this, "$this");
			this.PagePriority = 10;
			this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
			this.u_CustomSizesGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.u_Percent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_Height)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_Width)).EndInit();
			this.u_WindowSizesGroup.ResumeLayout(false);
			this.grpFontSmoothing.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region MAINTAIN ACCESSIBILITY

		/// <summary>
		/// Names the spin boxes and the list after their labels' text; this must follow
		/// InitializeComponent, which loads that text from resources.
		/// </summary>
		private void MaintainAccessibility()
		{
			u_CustomSizeList.AccessibleName = UIStringsHelper.TrimAccessibleName(u_CustomListTitle.Text);
			u_Width.AccessibleName = UIStringsHelper.TrimAccessibleName(u_WidthLabel.Text);
			u_Height.AccessibleName = UIStringsHelper.TrimAccessibleName(u_HeightLabel.Text);
			u_Percent.AccessibleName = UIStringsHelper.TrimAccessibleName(u_PercentLabel.Text);
		}

		#endregion

		#region POPULATE FROM DATA

		/// <summary>
		/// For example, a stored 1024x768 ticks its box, while 1152x864 matches no preset and
		/// becomes a custom fixed-size item. Duplicates are dropped by AddCustomItem.
		/// </summary>
		private void PopulateFromData()
		{
			Mode modeConfig = m_WindowConfig.Modes;
			u_FullScreen.Checked = modeConfig.Fullscreen;
			u_ICASeamless.Checked = modeConfig.Seamless;

			DimensionsList sizesConfig = m_WindowConfig.Sizes;

			foreach (Dimensions dim in sizesConfig.List)
			{
				if (dim.Width == 640 && dim.Height == 480)
				{
					u_640x480.Checked = true;
				}
				else if (dim.Width == DEFAULT_WIDTH && dim.Height == DEFAULT_HEIGHT)
				{
					u_800x600.Checked = true;
				}
				else if (dim.Width == 1024 && dim.Height == 768)
				{
					u_1024x768.Checked = true;
				}
				else if (dim.Width == 1280 && dim.Height == 1024)
				{
					u_1280x1024.Checked = true;
				}
				else if (dim.Width == 1600 && dim.Height == 1200)
				{
					u_1600x1200.Checked = true;
				}
				else
				{
					AddCustomItem(new DimensionListViewItem(new Size(dim.Width, dim.Height)));
				}
			}

			foreach (Area area in m_WindowConfig.Areas.List)
			{
				AddCustomItem(new DimensionListViewItem(area.Percentage));
			}

			//Set the font smoothing options
			u_AllowFontSmoothing.Checked = FontSmoothingConfiguration.AllowFontSmoothing;

			//The streaming advice is only shown when streaming is enabled
			u_iconMessage.Visible = m_Config.ApplicationDeployment.StreamingEnabled;
		}

		#endregion

		/// <summary>
		/// True when any mode or preset is checked or the custom list has entries; with everything
		/// unchecked and the list empty, Customizable is saved as false.
		/// </summary>
		private bool allowCustomise()
		{
			bool isChecked = false;

			//If any of the check boxes are checked or there are entries in the custom list return true
			if (u_FullScreen.Checked
				|| u_ICASeamless.Checked
				|| u_1024x768.Checked
				|| u_1280x1024.Checked
				|| u_1600x1200.Checked
				|| u_640x480.Checked
				|| u_800x600.Checked
				|| u_CustomSizeList.Items.Count > 0)
			{
				isChecked = true;
			}


			return isChecked;
		}

		//Adds the item unless an equal one is already in the custom list
		private bool AddCustomItem(DimensionListViewItem item)
		{
			// A linear scan in which CompareTo returning zero counts as a match. The result is
			// true only when the item was actually added, and u_Add_Click relies on this to decide
			// whether the page is marked changed.
			bool itemFound = false;

			foreach (DimensionListViewItem i in u_CustomSizeList.Items)
			{
				if (i.CompareTo(item) == 0)
				{
					itemFound = true;
					break;
				}
			}

			if (!itemFound)
			{
				u_CustomSizeList.Items.Add(item);
				u_CustomSizeList.Sort();
			}

			return !itemFound;
		}

		/// <summary>
		/// The fixed-size radio enables width and height and disables percent, and the percent
		/// radio does the reverse; Remove is enabled only while a list item is selected.
		/// </summary>
		private void UpdateControlsState()
		{
			bool useFixedSize = u_FixedRadio.Checked;

			u_Width.Enabled = useFixedSize;
			u_Height.Enabled = useFixedSize;
			u_Percent.Enabled = !useFixedSize;

			u_Remove.Enabled = (u_CustomSizeList.SelectedItems.Count > 0);
		}

		private void u_Add_Click(object sender, EventArgs e)
		{
			DimensionListViewItem item;

			if (u_FixedRadio.Checked)
			{
				// The spin values are decimals and are cast to int.
				item = new DimensionListViewItem(new Size((int)u_Width.Value, (int)u_Height.Value));
			}
			else
			{
				item = new DimensionListViewItem((int)u_Percent.Value);
			}

			//only count the page as dirty if we actually add something -- dups can't be added
			if (AddCustomItem(item))
			{
				PageDataChanged(sender, e);
			}
		}

		/// <summary>
		/// Selection changes pass through PageDataChanged mainly so UpdateControlsState can enable
		/// or disable Remove.
		/// </summary>
		private void u_CustomSizeList_SelectedIndexChanged(object sender, EventArgs e)
		{
			PageDataChanged(sender, e);
		}
		
		private void u_Remove_Click(object sender, EventArgs e)
		{
			// Convert the Selected Item Collection to an ArrayList 
			// and iterate through the ArrayList to remove the selected items from the
			// list
			
			IList selectedItems = new ArrayList(u_CustomSizeList.SelectedItems);
			foreach(DimensionListViewItem item in selectedItems)
			{
				u_CustomSizeList.Items.Remove(item);
			}

			// Remove is disabled when nothing is selected, so this normally follows a real
			// removal.
			PageDataChanged(sender, e);
		}

		/// <summary>
		/// The base handling runs first, and then the enabled state is refreshed for every
		/// checkbox, radio, add, remove and selection change.
		/// </summary>
		protected override void PageDataChanged(object sender, EventArgs e) 
		{
			base.PageDataChanged(sender, e);
			
			UpdateControlsState();
		}

		/// <summary>
		/// Serves as the list's sorter and defers to the first item's CompareTo; when x is not a
		/// DimensionListViewItem, it returns 1.
		/// </summary>
		public int Compare(object x, object y)
		{
			if(x is DimensionListViewItem)
			{
				return ((DimensionListViewItem) x).CompareTo(y);
			}
			else
			{
				return 1;
			}
		}
	}
}
