/*
 * Dialog that edits one translation rule list item from entered internal and external addresses,
 * ports and a route choice. Closing with OK makes OnClosing run ValidateInput, and only on success
 * UpdateConfiguration, which copies the entries onto the item passed to the two-argument
 * constructor. That constructor must be used before an OK close, since UpdateConfiguration writes
 * to the stored item.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.Translations
{
	/// <summary>
	/// Dialog that fills the given list item from the entered addresses, ports and route choice.
	/// The item is written only when the dialog closes with OK and every field passes its check.
	/// </summary>
	public class AddTranslationForm : BasicForm
	{
		private System.ComponentModel.IContainer components;
        private StringCollection  		m_OtherRules;
        protected System.Windows.Forms.TextBox u_ExtAddress;
        protected System.Windows.Forms.TextBox u_ExtPort;
        private System.Windows.Forms.GroupBox u_AccessTypeGroup;
        protected System.Windows.Forms.RadioButton u_AllRoutesRadio;
        protected System.Windows.Forms.RadioButton u_ClientRouteRadio;
        protected System.Windows.Forms.RadioButton u_SGRouteRadio;
        protected System.Windows.Forms.TextBox u_IntPort;
        private System.Windows.Forms.Label u_ExtAddressLabel;
        private System.Windows.Forms.Label u_IntPortLabel;
        private System.Windows.Forms.Label u_IntAddrLabel;
        private System.Windows.Forms.Label u_ExtPortLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_BottomBar;
        protected System.Windows.Forms.TextBox u_IntAddress;
        /// <summary>
        /// The caller's list item; UpdateConfiguration sets its properties directly, so the caller
        /// reads the new values from it after an OK close.
        /// </summary>
        protected TranslationRuleListViewItem	m_Item;

		public AddTranslationForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent, because it reads label captions that
			// InitializeComponent loads from resources.
			MaintainAccessibility();
		}

		/// <summary>
		/// The chained this() runs first, so all controls exist before the item and rule list are
		/// stored.
		/// </summary>
		public AddTranslationForm(StringCollection otherRules, TranslationRuleListViewItem lvi) : this()
		{
			m_Item 		= lvi;
			m_OtherRules = otherRules;
		}

		/// <summary>
		/// Checks run at close time, not per field. A failed check cancels the close, so the dialog
		/// stays open with the user's entries.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Any other result, such as Cancel, skips validation and leaves the item unchanged.
			if(DialogResult == DialogResult.OK)
			{
				bool ok = ValidateInput();

				if(!ok)
					e.Cancel = true;
				else
				{
					// Runs only after all four fields pass, so the item is never left half
					// updated.
					UpdateConfiguration();
				}
			}
			// Runs even after a cancel, so Closing handlers see e.Cancel already set.
			base.OnClosing(e);
		}

		private void MaintainAccessibility()
		{
			// Each text box takes its accessible name from its label's caption, so screen readers
			// announce the same wording the user sees.
			u_IntAddress.AccessibleName = UIStringsHelper.TrimAccessibleName(u_IntAddrLabel.Text);
			u_IntPort.AccessibleName    = UIStringsHelper.TrimAccessibleName(u_IntPortLabel.Text);
			u_ExtAddress.AccessibleName = UIStringsHelper.TrimAccessibleName(u_ExtAddressLabel.Text);
			u_ExtPort.AccessibleName    = UIStringsHelper.TrimAccessibleName(u_ExtPortLabel.Text);
		}

		/// <summary>
		/// Checks stop at the first bad field, so the user sees one warning at a time, in field
		/// order.
		/// </summary>
		private bool ValidateInput()
		{
			bool ok = true;

			if(ok)
			{
				ok = WI.SnapIn.Util.Validator.IsValidServerName(u_IntAddress.Text);
				if(!ok)
				{
					MessageBoxHelper.WarningBox(WI.SnapIn.Resources.Strings.MessageBox_SecureAccess_InvalidInternalAddress_Message);
				}
			}
			if(ok)
			{
				int port;
				// The parsed port is thrown away here; only the pass or fail result matters at
				// this stage.
				ok = Validator.IsValidPortNumber(u_IntPort.Text, out port);

				if(!ok)
				{
					MessageBoxHelper.WarningBox(WI.SnapIn.Resources.Strings.MessageBox_SecureAccess_InvalidInternalPort_Message);
				}
			}
			if(ok)
			{
				ok = WI.SnapIn.Util.Validator.IsValidServerName(u_ExtAddress.Text);

				if(!ok)
				{
					MessageBoxHelper.WarningBox(WI.SnapIn.Resources.Strings.MessageBox_SecureAccess_InvalidExternalAddress_Message);
				}
			}
			if(ok)
			{
				int port;
				ok = Validator.IsValidPortNumber(u_ExtPort.Text, out port);	
				
				if(!ok)
				{
					MessageBoxHelper.WarningBox(WI.SnapIn.Resources.Strings.MessageBox_SecureAccess_InvalidExternalPort_Message);
				}
			}

			// True only when all four checks passed; one false stops the later checks from
			// running.
			return ok;
		}

		private void UpdateConfiguration()
		{
			// Example: with the client radio checked, clientRouteChecked is true and the others
			// false, so AppliesToClient becomes true and AppliesToSG false; with all routes
			// checked, both become true.
			bool clientRouteChecked  = u_ClientRouteRadio.Checked;
			bool sgRouteChecked      = u_SGRouteRadio.Checked;
			bool allRoutesChecked    = u_AllRoutesRadio.Checked;

			
			// All routes sets both flags. Otherwise exactly one of client or gateway is set, since
			// the radio buttons are exclusive.
			m_Item.AppliesToClient = allRoutesChecked ? true  : clientRouteChecked;
			m_Item.AppliesToSG     = allRoutesChecked ? true  : sgRouteChecked;
			m_Item.InternalAddress = 		u_IntAddress.Text;

			int intPort;
			// The port text already passed ValidateInput, so this call is used here only to parse
			// it.
			Validator.IsValidPortNumber(u_IntPort.Text, out intPort);
			m_Item.InternalPort 	= 		intPort;

			int extPort;
			// As with the internal port, the text was validated before this runs, so extPort holds
			// the parsed value.
			Validator.IsValidPortNumber(u_ExtPort.Text, out extPort);
			m_Item.ExternalPort 	= 		extPort;

			m_Item.ExternalAddress = 		u_ExtAddress.Text;
		}

		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not from a finalizer, where
			// other managed objects may already be gone.
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddTranslationForm));
			this.u_ExtAddress = new System.Windows.Forms.TextBox();
			this.u_ExtAddressLabel = new System.Windows.Forms.Label();
			this.u_IntPortLabel = new System.Windows.Forms.Label();
			this.u_ExtPort = new System.Windows.Forms.TextBox();
			this.u_AccessTypeGroup = new System.Windows.Forms.GroupBox();
			this.u_AllRoutesRadio = new System.Windows.Forms.RadioButton();
			this.u_ClientRouteRadio = new System.Windows.Forms.RadioButton();
			this.u_SGRouteRadio = new System.Windows.Forms.RadioButton();
			this.u_IntAddrLabel = new System.Windows.Forms.Label();
			this.u_ExtPortLabel = new System.Windows.Forms.Label();
			this.u_IntPort = new System.Windows.Forms.TextBox();
			this.u_BottomBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
			this.u_IntAddress = new System.Windows.Forms.TextBox();
			this.u_AccessTypeGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_ExtAddress
			// 
			resources.ApplyResources(this.u_ExtAddress, "u_ExtAddress");
			this.u_ExtAddress.Name = "u_ExtAddress";
			// 
			// u_ExtAddressLabel
			// 
			resources.ApplyResources(this.u_ExtAddressLabel, "u_ExtAddressLabel");
			this.u_ExtAddressLabel.Name = "u_ExtAddressLabel";
			// 
			// u_IntPortLabel
			// 
			resources.ApplyResources(this.u_IntPortLabel, "u_IntPortLabel");
			this.u_IntPortLabel.Name = "u_IntPortLabel";
			// 
			// u_ExtPort
			// 
			resources.ApplyResources(this.u_ExtPort, "u_ExtPort");
			this.u_ExtPort.Name = "u_ExtPort";
			// 
			// u_AccessTypeGroup
			// 
			this.u_AccessTypeGroup.Controls.Add(this.u_AllRoutesRadio);
			this.u_AccessTypeGroup.Controls.Add(this.u_ClientRouteRadio);
			this.u_AccessTypeGroup.Controls.Add(this.u_SGRouteRadio);
			resources.ApplyResources(this.u_AccessTypeGroup, "u_AccessTypeGroup");
			this.u_AccessTypeGroup.Name = "u_AccessTypeGroup";
			this.u_AccessTypeGroup.TabStop = false;
			// 
			// u_AllRoutesRadio
			// 
			resources.ApplyResources(this.u_AllRoutesRadio, "u_AllRoutesRadio");
			this.u_AllRoutesRadio.Name = "u_AllRoutesRadio";
			// 
			// u_ClientRouteRadio
			// 
			this.u_ClientRouteRadio.Checked = true;
			resources.ApplyResources(this.u_ClientRouteRadio, "u_ClientRouteRadio");
			this.u_ClientRouteRadio.Name = "u_ClientRouteRadio";
			this.u_ClientRouteRadio.TabStop = true;
			// 
			// u_SGRouteRadio
			// 
			resources.ApplyResources(this.u_SGRouteRadio, "u_SGRouteRadio");
			this.u_SGRouteRadio.Name = "u_SGRouteRadio";
			// 
			// u_IntAddrLabel
			// 
			resources.ApplyResources(this.u_IntAddrLabel, "u_IntAddrLabel");
			this.u_IntAddrLabel.Name = "u_IntAddrLabel";
			// 
			// u_ExtPortLabel
			// 
			resources.ApplyResources(this.u_ExtPortLabel, "u_ExtPortLabel");
			this.u_ExtPortLabel.Name = "u_ExtPortLabel";
			// 
			// u_IntPort
			// 
			resources.ApplyResources(this.u_IntPort, "u_IntPort");
			this.u_IntPort.Name = "u_IntPort";
			// 
			// u_BottomBar
			// 
			resources.ApplyResources(this.u_BottomBar, "u_BottomBar");
			this.u_BottomBar.Name = "u_BottomBar";
			this.u_BottomBar.TabStop = false;
			// 
			// u_IntAddress
			// 
			resources.ApplyResources(this.u_IntAddress, "u_IntAddress");
			this.u_IntAddress.Name = "u_IntAddress";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_IntAddress);
			this.Controls.Add(this.u_BottomBar);
			this.Controls.Add(this.u_ExtAddress);
			this.Controls.Add(this.u_IntPortLabel);
			this.Controls.Add(this.u_ExtPort);
			this.Controls.Add(this.u_AccessTypeGroup);
			this.Controls.Add(this.u_IntAddrLabel);
			this.Controls.Add(this.u_ExtPortLabel);
			this.Controls.Add(this.u_IntPort);
			this.Controls.Add(this.u_ExtAddressLabel);
			this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.alternateAddress);
			this.Name = "AddTranslationForm";
			this.Controls.SetChildIndex(this.u_ExtAddressLabel, 0);
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_IntPort, 0);
			this.Controls.SetChildIndex(this.u_ExtPortLabel, 0);
			this.Controls.SetChildIndex(this.u_IntAddrLabel, 0);
			this.Controls.SetChildIndex(this.u_AccessTypeGroup, 0);
			this.Controls.SetChildIndex(this.u_ExtPort, 0);
			this.Controls.SetChildIndex(this.u_IntPortLabel, 0);
			this.Controls.SetChildIndex(this.u_ExtAddress, 0);
			this.Controls.SetChildIndex(this.u_BottomBar, 0);
			this.Controls.SetChildIndex(this.u_IntAddress, 0);
			this.u_AccessTypeGroup.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
