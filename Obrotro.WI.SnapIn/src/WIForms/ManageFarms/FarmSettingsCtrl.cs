using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Routing.Server;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;


namespace Obrotro.WI.SnapIn.WIForms.ManageFarms
{
	/// <summary>
	/// Control for editing the communication and ticketing settings of a farm.
	/// </summary>
	public class FarmSettingsCtrl : UserControl
	{
		#region Private members
		private FarmListViewItem	m_FarmItem;
		#endregion

		#region Control definitions
		private System.Windows.Forms.Button u_ConfigureTicketingButton;
		private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_TicketingLabel;
		private ConfigureTicketingForm u_TicketingForm;
		private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_CommunicationSeparator;
		private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_TicketingSeparator;
		protected Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_bottomBar;
		private Obrotro.WI.SnapIn.WIForms.Controls.XMLTransportChooser u_xmlTransportChooser;
		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FarmSettingsCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Internal properties
		/// <summary>
		/// This property specifies the FarmListViewItem for which
		/// we want to display settings.
		/// </summary>
		internal FarmListViewItem FarmItem
		{
			set
			{
				m_FarmItem = value;
				// A fresh ticketing dialog is built for each farm item, so its durations start
				// from that item's values and only the item's UpdateConfiguration copies them
				// back.
				u_TicketingForm = new ConfigureTicketingForm(value);
				this.PopulateFromData();
			}
		}
		#endregion
	
		#region Private methods
		/// <summary>
		/// This method puts the underlying farm configuration data to the
		/// appropriate controls on this dialog
		/// </summary>
		private void PopulateFromData()
		{
			// The relay port and port are set before the transport type, so the chooser already
			// holds both ports when the transport is applied.
			u_xmlTransportChooser.SSLRelayPort = m_FarmItem.SSLRelayPort;
			u_xmlTransportChooser.Port = m_FarmItem.XMLPort;
			u_xmlTransportChooser.TransportType = m_FarmItem.XMLTransport;
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// This method is called to validate the user input in the dialog.
		/// </summary>
		/// <returns>bool whether we have succeeded in validating the input or not</returns>
		internal bool ValidateInput()
		{
			return u_xmlTransportChooser.ValidateInput();
		}

		/// <summary>
		/// This method updates the farm configuration data from 
		/// the contents of the appropriate controls on this dialog
		/// </summary>
		internal void UpdateConfiguration()
		{
			// Save the items from communications section

			// Set Transport
			m_FarmItem.XMLTransport = u_xmlTransportChooser.TransportType;

			// Set XMLPort
			Validator.IsValidPortNumber(u_xmlTransportChooser.Port);
			// The result of the port check is discarded; the chooser's ValidateInput is what
			// guards these values.
			m_FarmItem.XMLPort = u_xmlTransportChooser.Port;

			// Set SSL Relay port
			Validator.IsValidPortNumber(u_xmlTransportChooser.SSLRelayPort);
			m_FarmItem.SSLRelayPort = u_xmlTransportChooser.SSLRelayPort;

			// Save Ticketing
			m_FarmItem.IcaTicketTTL = u_TicketingForm.IcaTicketsDuration;
			// Ticket lifetimes are copied even if the ticketing dialog was never opened, which
			// leaves the item's own values unchanged.
			m_FarmItem.RadeTicketTTL = u_TicketingForm.RadeTicketsDuration;
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FarmSettingsCtrl));
			this.u_TicketingLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
			this.u_ConfigureTicketingButton = new System.Windows.Forms.Button();
			this.u_xmlTransportChooser = new Obrotro.WI.SnapIn.WIForms.Controls.XMLTransportChooser();
			this.u_bottomBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
			this.u_TicketingSeparator = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
			this.u_CommunicationSeparator = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
			this.SuspendLayout();
			// 
			// u_TicketingLabel
			// 
			this.u_TicketingLabel.AccessibleName = null;
			this.u_TicketingLabel.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.u_TicketingLabel, "u_TicketingLabel");
			this.u_TicketingLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_TicketingLabel.Multiline = true;
			this.u_TicketingLabel.Name = "u_TicketingLabel";
			this.u_TicketingLabel.TruncatedToolTipText = null;
			this.u_TicketingLabel.UntruncatedToolTipText = null;
			// 
			// u_ConfigureTicketingButton
			// 
			resources.ApplyResources(this.u_ConfigureTicketingButton, "u_ConfigureTicketingButton");
			this.u_ConfigureTicketingButton.Name = "u_ConfigureTicketingButton";
			this.u_ConfigureTicketingButton.Click += new System.EventHandler(this.ConfigureTicketing);
			// 
			// u_xmlTransportChooser
			// 
			this.u_xmlTransportChooser.AlternatePortName = null;
			resources.ApplyResources(this.u_xmlTransportChooser, "u_xmlTransportChooser");
			this.u_xmlTransportChooser.Name = "u_xmlTransportChooser";
			this.u_xmlTransportChooser.Port = 80;
			this.u_xmlTransportChooser.SSLRelayPort = 443;
			this.u_xmlTransportChooser.TransportType = Obrotro.WI.ConfigModel.Routing.Server.XMLServiceTransport.HTTP;
			// 
			// u_bottomBar
			// 
			resources.ApplyResources(this.u_bottomBar, "u_bottomBar");
			this.u_bottomBar.Name = "u_bottomBar";
			this.u_bottomBar.TabStop = false;
			// 
			// u_TicketingSeparator
			// 
			resources.ApplyResources(this.u_TicketingSeparator, "u_TicketingSeparator");
			this.u_TicketingSeparator.Name = "u_TicketingSeparator";
			this.u_TicketingSeparator.TabStop = false;
			// 
			// u_CommunicationSeparator
			// 
			resources.ApplyResources(this.u_CommunicationSeparator, "u_CommunicationSeparator");
			this.u_CommunicationSeparator.Name = "u_CommunicationSeparator";
			this.u_CommunicationSeparator.TabStop = false;
			// 
			// FarmSettingsCtrl
			// 
			this.Controls.Add(this.u_xmlTransportChooser);
			this.Controls.Add(this.u_bottomBar);
			this.Controls.Add(this.u_TicketingSeparator);
			this.Controls.Add(this.u_CommunicationSeparator);
			this.Controls.Add(this.u_ConfigureTicketingButton);
			this.Controls.Add(this.u_TicketingLabel);
			this.Name = "FarmSettingsCtrl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion

		private void ConfigureTicketing(object sender, System.EventArgs e)
		{
			u_TicketingForm.ShowDialog(this);
		}
	}
}
