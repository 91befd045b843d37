/*
 * A dialog that edits the host and port of one RADIUS server entry held as a
 * RadiusServerListViewItem. The data constructor keeps the list view of all servers and the item
 * being edited, and shows its host and port in two text boxes. On an OK close, ValidateInput
 * checks the host, then the port, then looks for another item with the same pair; any failure
 * shows its own warning and cancels the close. On success, UpdateConfiguration writes the new
 * values straight into the passed item, which Host and Port then read.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms
{
	public class AddRadiusServerForm : BasicForm
	{
		private ListView m_allServers;
		private RadiusServerListViewItem m_server;
		private Panel u_bodyPanel;
		private TextBox u_addressValue;
		private Label u_addressLabel;
		private Label u_portLabel;
		private TextBox u_portValue;
		private System.ComponentModel.IContainer components;

		public AddRadiusServerForm()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

		/// <summary>
		/// server must not be null: PopulateFromData, the properties and validation all read it.
		/// </summary>
		public AddRadiusServerForm( ListView allServers, RadiusServerListViewItem server ) : this()
		{
			m_allServers = allServers;
			m_server = server;
			PopulateFromData();
		}

		internal string Host
		{
			get
			{
				return m_server.Host;
			}
		}

		internal int Port
		{
			get
			{
				return m_server.Port;
			}
		}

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRadiusServerForm));
			this.u_bodyPanel = new System.Windows.Forms.Panel();
			this.u_portValue = new System.Windows.Forms.TextBox();
			this.u_portLabel = new System.Windows.Forms.Label();
			this.u_addressValue = new System.Windows.Forms.TextBox();
			this.u_addressLabel = new System.Windows.Forms.Label();
			this.u_bodyPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_bodyPanel
			// 
			this.u_bodyPanel.Controls.Add(this.u_portValue);
			this.u_bodyPanel.Controls.Add(this.u_portLabel);
			this.u_bodyPanel.Controls.Add(this.u_addressValue);
			this.u_bodyPanel.Controls.Add(this.u_addressLabel);
			resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
			this.u_bodyPanel.Name = "u_bodyPanel";
			// 
			// u_portValue
			// 
			resources.ApplyResources(this.u_portValue, "u_portValue");
			this.u_portValue.Name = "u_portValue";
			// 
			// u_portLabel
			// 
			resources.ApplyResources(this.u_portLabel, "u_portLabel");
			this.u_portLabel.Name = "u_portLabel";
			// 
			// u_addressValue
			// 
			resources.ApplyResources(this.u_addressValue, "u_addressValue");
			this.u_addressValue.Name = "u_addressValue";
			// 
			// u_addressLabel
			// 
			resources.ApplyResources(this.u_addressLabel, "u_addressLabel");
			this.u_addressLabel.Name = "u_addressLabel";
			// 
			// AddRadiusServerForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_bodyPanel);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
			this.Name = "AddRadiusServerForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_bodyPanel, 0);
			this.u_bodyPanel.ResumeLayout(false);
			this.u_bodyPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private void MaintainAccessibility()
		{
			this.u_addressValue.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_addressLabel.Text);
			this.u_portValue.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_portLabel.Text);
		}

		private void PopulateFromData()
		{
			u_addressValue.Text = m_server.Host;
			u_portValue.Text = Convert.ToString(m_server.Port);
		}

		private bool ValidateInput()
		{
			// Starts false and becomes true only once host, port and the duplicate scan all pass.
			bool inputIsValid = false;
			bool duplicate = false;
			string host = u_addressValue.Text.Trim();
			string textPort = u_portValue.Text.Trim();

			if( Validator.IsValidServerName(host) )
			{
				int port;

				if( Validator.IsValidPortNumber(textPort, out port) )
				{
					// Every item in the list view must be a RadiusServerListViewItem, because
					// foreach casts each one.
					foreach( RadiusServerListViewItem otherItem in m_allServers.Items )
					{
						// A clash needs both host and port to match, and is ignored when the entry
						// equals the original pair: editing (a,1812) with b at 1812 listed,
						// entering (b,1812) is rejected while keeping (a,1812) is accepted.
						if( otherItem.Host.Equals(host) && !(host.Equals(m_server.Host) && port == m_server.Port) && otherItem.Port == port )
						{
							MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_RadiusServerAlreadyExists_Message);
							duplicate = true;
							break;
						}
					}

					inputIsValid = !duplicate;
				}
				else
				{
					MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_RadiusServerInvalidPort_Message);
				}

			}
			else
			{
				MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_RadiusServerInvalidAddress_Message);
			}

			return inputIsValid;
		}

		private void UpdateConfiguration()
		{
			m_server.Host = u_addressValue.Text;
			m_server.Port = Convert.ToInt32(u_portValue.Text);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);

			if( DialogResult == DialogResult.OK )
			{
				bool inputIsValid = ValidateInput();
				e.Cancel = !inputIsValid;

				if( inputIsValid )
				{
					UpdateConfiguration();
				}
			}
		}
	}
}
