/*
 * A dialog that lets the user pick any number of domains from a multi-select list. The data
 * constructor copies each available domain into the list box and creates an empty collection for
 * the choice. There is no validation: an OK close copies the selected items into that collection,
 * which the Domains property returns, and any other close leaves it empty. Ctrl+A in the list
 * selects every item.
 */
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms
{
	[UITestsIgnoreMember("u_multiSelectText", IgnoreCategory.TabOrder)]
	public class AddRestrictedDomainForm : BasicForm
	{
		private Label u_domainLabel;
		private ListBox u_availableDomains;
		private FlowLayoutPanel u_flowLayoutPanel;
		private SeparatorBar u_separator;
		private Label u_multiSelectText;
		private System.ComponentModel.IContainer components;

		private StringCollection m_domainsAvailable;
		private StringCollection m_domainsSelected;

		#region Construction

		public AddRestrictedDomainForm()
		{
			InitializeComponent();

			MaintainAccessibility();
		}

		/// <summary>
		/// Only this constructor creates the selection collection; Domains returns null after the
		/// parameterless one.
		/// </summary>
		public AddRestrictedDomainForm( StringCollection availableDomains ): this()
		{
			m_domainsAvailable = availableDomains;
			m_domainsSelected = new StringCollection();

			PopulateFromData();
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRestrictedDomainForm));
			this.u_domainLabel = new System.Windows.Forms.Label();
			this.u_availableDomains = new System.Windows.Forms.ListBox();
			this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.u_multiSelectText = new System.Windows.Forms.Label();
			this.u_separator = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
			this.u_flowLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_domainLabel
			// 
			resources.ApplyResources(this.u_domainLabel, "u_domainLabel");
			this.u_domainLabel.Name = "u_domainLabel";
			// 
			// u_availableDomains
			// 
			resources.ApplyResources(this.u_availableDomains, "u_availableDomains");
			this.u_availableDomains.FormattingEnabled = true;
			this.u_availableDomains.Name = "u_availableDomains";
			this.u_availableDomains.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.u_availableDomains.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
			// 
			// u_flowLayoutPanel
			// 
			resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
			this.u_flowLayoutPanel.Controls.Add(this.u_domainLabel);
			this.u_flowLayoutPanel.Controls.Add(this.u_availableDomains);
			this.u_flowLayoutPanel.Controls.Add(this.u_multiSelectText);
			this.u_flowLayoutPanel.Controls.Add(this.u_separator);
			this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
			// 
			// u_multiSelectText
			// 
			resources.ApplyResources(this.u_multiSelectText, "u_multiSelectText");
			this.u_multiSelectText.Name = "u_multiSelectText";
			// 
			// u_separator
			// 
			resources.ApplyResources(this.u_separator, "u_separator");
			this.u_separator.Name = "u_separator";
			this.u_separator.TabStop = false;
			// 
			// AddRestrictedDomainForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_flowLayoutPanel);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
			this.Name = "AddRestrictedDomainForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_flowLayoutPanel, 0);
			this.u_flowLayoutPanel.ResumeLayout(false);
			this.u_flowLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		internal StringCollection Domains
		{
			get
			{
				return m_domainsSelected;
			}
		}

		private void MaintainAccessibility()
		{
			u_availableDomains.AccessibleName = Strings.WIForms_ManageAuth_AvailableDomainsAccessibleName;
		}

		private void PopulateFromData()
		{
			u_availableDomains.Items.Clear();

			foreach( string domain in m_domainsAvailable )
				u_availableDomains.Items.Add(domain);
		}

		private void UpdateConfiguration()
		{
			// Clearing first makes Domains hold only the selection present at close, never earlier
			// contents.
			m_domainsSelected.Clear();

			foreach( string domain in u_availableDomains.SelectedItems )
				m_domainsSelected.Add(domain);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);

			if( DialogResult == DialogResult.OK )
				UpdateConfiguration();
		}

		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			if( e.Control && e.KeyCode == Keys.A )
			{
				// Selects items one index at a time; with an empty list the loop does nothing.
				int count = u_availableDomains.Items.Count;

				for( int i = 0; i < count; i++ )
				{
					u_availableDomains.SetSelected(i, true);
				}

				// Marks the keystroke as processed once the select-all has run.
				e.Handled = true;
			}
		}
	}
}
