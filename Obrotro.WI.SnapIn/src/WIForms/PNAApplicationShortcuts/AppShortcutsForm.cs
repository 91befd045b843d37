/*
 * A property dialog that shows the application shortcut pages it is given. The main constructor
 * passes the commit delegate and page list to BasicPropertyDialog and then adds the site name to
 * the window title and hides the title of the navigation pane. The parameterless constructor is
 * for the designer and does not pass any pages. InitializeComponent only applies localized
 * resources to panels that the base class provides and sets the help topic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.PNAClient;
using Obrotro.WI.ConfigModel.PNAClient.UI;

using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;

namespace Obrotro.WI.SnapIn.WIForms.PNAApplicationShortcuts
{
	/// <summary>
	/// Summary description for AppShortcutsForm.
	/// </summary>
	[UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AccessibleName)]
	public class AppShortcutsForm : BasicPropertyDialog
	{
		/// <summary>
		/// Designer container for components; it stays null here because InitializeComponent adds
		/// no components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructors

		/// <summary>
		/// Default ctor for System.Windows.Designer
		/// </summary>
		public AppShortcutsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Initializes a new instance of the AppShortcutsForm class.
		/// </summary>
        public AppShortcutsForm(string siteName, PropertyDialog.CommitDelegate commitDelegate, IList<BasicPropertyPage> pages)
            : base(commitDelegate, pages)
		{
			//set ui
			InitializeComponent();

			//set naming
            Title = UIStringsHelper.CreateWindowTitle(Title, siteName);

            // suppress navigation pane title
            ShowNavBarTitle = false;
		}

		#endregion

		#region IDisposable implementation
		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base dialog
		/// release its own panels.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
				
		/// <summary>
		/// This method is only useful for doing local customizations. 
		/// To fully auto-generate, use the file...Dlg.cs.template file. 
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppShortcutsForm));
            this.u_topPanel.SuspendLayout();
            this.u_navPanel.SuspendLayout();
            this.u_rightPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // u_bottomPanel
            //
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            //
            // u_topPanel
            //
            resources.ApplyResources(this.u_topPanel, "u_topPanel");
            //
            // u_navPanel
            //
            resources.ApplyResources(this.u_navPanel, "u_navPanel");
            //
            // u_rightPanel
            //
            resources.ApplyResources(this.u_rightPanel, "u_rightPanel");
            //
            // u_pageDescriptionPanel
            //
            resources.ApplyResources(this.u_pageDescriptionPanel, "u_pageDescriptionPanel");
            //
            // u_pagePanel
            //
            resources.ApplyResources(this.u_pagePanel, "u_pagePanel");
            //
            // u_treeView
            //
            resources.ApplyResources(this.u_treeView, "u_treeView");
            //
            // AppShortcutsForm
            //
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.defaultPage);
            this.Name = "AppShortcutsForm";
            this.u_topPanel.ResumeLayout(false);
            this.u_navPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion
	}
}
