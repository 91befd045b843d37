/*
 * Shows one checkbox for each Java client package flag and one for letting users customize the
 * packages, all bound to the JavaClient found under the configuration's remote client deployment
 * settings. PopulateFromData copies the flags into the boxes and UpdateConfiguration copies every
 * box back, whether or not it changed. Each checkbox's CheckedChanged goes through PageDataChanged
 * to the public OnChange event, so a host page learns of edits. JavaClientPrefsForm subscribes
 * only after populating, so the Checked changes made while loading reach no listener there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls;

namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls
{
	/// <summary>
	/// Summary description for JavaPackagesCtrl.
	/// </summary>
	public class JavaPackagesCtrl : UserControl
	{
		private CheckBox u_configUI;
		private CheckBox u_printerMapping;
		private CheckBox u_driveMapping;
		private CheckBox u_Encryption;
		private CheckBox u_sslTls;
		private CheckBox u_localTextEcho;
		private CheckBox u_clipboard;
		private CheckBox u_audio;
		private CheckBox u_allowUser;
		private TLabel u_packageDesc;
		private System.Windows.Forms.GroupBox u_PackagesGroupBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Event triggered when something changed on a page
		/// </summary>
		public event EventHandler OnChange;

		/// <summary>
		/// When nothing is subscribed, the change is dropped rather than raising an exception.
		/// </summary>
		private void PageDataChanged(object sender, EventArgs e)
		{
			if (OnChange != null)
			{
				OnChange(sender, e);
			}
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="JavaPackagesCtrl"/> class.
		/// </summary>
		public JavaPackagesCtrl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		internal void PopulateFromData(Configuration config)
		{
			// The whole chain is dereferenced, so a null link anywhere in it throws here.
			JavaClient javaClient = config.ApplicationDeployment.RemoteClientDeploymentConfiguration.JavaClientConfig;

			// The cast relies on a SiteType.WI configuration being a WIConfiguration.
			if (config.Type == SiteType.WI)
			{
				// When the site does not allow customized settings, the box still shows the stored
				// value but cannot be changed.
				u_allowUser.Enabled = ((WIConfiguration)config).AllowCustomizeSettings;
			}
			else
			{
				// For other site types the box is hidden but still gets its stored value below, so
				// UpdateConfiguration writes that same value back.
				u_allowUser.Visible = false;
			}

			u_audio.Checked = javaClient.AudioPackageEnabled;
			u_clipboard.Checked = javaClient.ClipboardPackageEnabled;
			// The local text echo box maps to ZeroLatenceyPackageEnabled.
			u_localTextEcho.Checked = javaClient.ZeroLatenceyPackageEnabled;
			u_sslTls.Checked = javaClient.SSLPackageEnabled;
			u_Encryption.Checked = javaClient.SecureICAPackageEnabled;
			u_driveMapping.Checked = javaClient.ClientDriveMappingPackageEnabled;
			u_printerMapping.Checked = javaClient.PrinterMappingPackageEnabled;
			u_configUI.Checked = javaClient.ConfigUIPackageEnabled;
			u_allowUser.Checked = javaClient.AllowCustomizeJavaPackages;
		}

        /// <summary>
        /// Updates the specified configuration.
        /// </summary>
        /// <param name="config">Not Specified.</param>
		internal void UpdateConfiguration(Configuration config)
		{
			// Each assignment here mirrors one line of PopulateFromData, so a new package box must
			// be added in both places.
			JavaClient javaClient = config.ApplicationDeployment.RemoteClientDeploymentConfiguration.JavaClientConfig;

			javaClient.AudioPackageEnabled = u_audio.Checked;
			javaClient.ClipboardPackageEnabled = u_clipboard.Checked;
			javaClient.ZeroLatenceyPackageEnabled = u_localTextEcho.Checked;
			javaClient.SSLPackageEnabled = u_sslTls.Checked;
			javaClient.SecureICAPackageEnabled = u_Encryption.Checked;
			javaClient.ClientDriveMappingPackageEnabled = u_driveMapping.Checked;
			javaClient.PrinterMappingPackageEnabled = u_printerMapping.Checked;
			javaClient.ConfigUIPackageEnabled = u_configUI.Checked;
			javaClient.AllowCustomizeJavaPackages = u_allowUser.Checked;
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Not Specified.</param>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JavaPackagesCtrl));
			this.u_configUI = new System.Windows.Forms.CheckBox();
			this.u_printerMapping = new System.Windows.Forms.CheckBox();
			this.u_driveMapping = new System.Windows.Forms.CheckBox();
			this.u_Encryption = new System.Windows.Forms.CheckBox();
			this.u_sslTls = new System.Windows.Forms.CheckBox();
			this.u_localTextEcho = new System.Windows.Forms.CheckBox();
			this.u_clipboard = new System.Windows.Forms.CheckBox();
			this.u_audio = new System.Windows.Forms.CheckBox();
			this.u_packageDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
			this.u_allowUser = new System.Windows.Forms.CheckBox();
			this.u_PackagesGroupBox = new System.Windows.Forms.GroupBox();
			this.u_PackagesGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_configUI
			// 
			resources.ApplyResources(this.u_configUI, "u_configUI");
			this.u_configUI.Name = "u_configUI";
			this.u_configUI.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_printerMapping
			// 
			resources.ApplyResources(this.u_printerMapping, "u_printerMapping");
			this.u_printerMapping.Name = "u_printerMapping";
			this.u_printerMapping.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_driveMapping
			// 
			resources.ApplyResources(this.u_driveMapping, "u_driveMapping");
			this.u_driveMapping.Name = "u_driveMapping";
			this.u_driveMapping.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_Encryption
			// 
			resources.ApplyResources(this.u_Encryption, "u_Encryption");
			this.u_Encryption.Name = "u_Encryption";
			this.u_Encryption.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_sslTls
			// 
			resources.ApplyResources(this.u_sslTls, "u_sslTls");
			this.u_sslTls.Name = "u_sslTls";
			this.u_sslTls.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_localTextEcho
			// 
			resources.ApplyResources(this.u_localTextEcho, "u_localTextEcho");
			this.u_localTextEcho.Name = "u_localTextEcho";
			this.u_localTextEcho.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_clipboard
			// 
			resources.ApplyResources(this.u_clipboard, "u_clipboard");
			this.u_clipboard.Name = "u_clipboard";
			this.u_clipboard.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_audio
			// 
			resources.ApplyResources(this.u_audio, "u_audio");
			this.u_audio.Name = "u_audio";
			this.u_audio.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			//
			// u_packageDesc
			//
			this.u_packageDesc.AccessibleName = null;
			resources.ApplyResources(this.u_packageDesc, "u_packageDesc");
			this.u_packageDesc.BackColor = System.Drawing.SystemColors.Control;
			this.u_packageDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_packageDesc.Multiline = true;
			this.u_packageDesc.Name = "u_packageDesc";
			this.u_packageDesc.TruncatedToolTipText = null;
			this.u_packageDesc.UntruncatedToolTipText = null;
			// 
			// u_allowUser
			// 
			resources.ApplyResources(this.u_allowUser, "u_allowUser");
			this.u_allowUser.Name = "u_allowUser";
			this.u_allowUser.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_PackagesGroupBox
			// 
			this.u_PackagesGroupBox.Controls.Add(this.u_allowUser);
			this.u_PackagesGroupBox.Controls.Add(this.u_packageDesc);
			this.u_PackagesGroupBox.Controls.Add(this.u_configUI);
			this.u_PackagesGroupBox.Controls.Add(this.u_audio);
			this.u_PackagesGroupBox.Controls.Add(this.u_printerMapping);
			this.u_PackagesGroupBox.Controls.Add(this.u_clipboard);
			this.u_PackagesGroupBox.Controls.Add(this.u_driveMapping);
			this.u_PackagesGroupBox.Controls.Add(this.u_localTextEcho);
			this.u_PackagesGroupBox.Controls.Add(this.u_Encryption);
			this.u_PackagesGroupBox.Controls.Add(this.u_sslTls);
			resources.ApplyResources(this.u_PackagesGroupBox, "u_PackagesGroupBox");
			this.u_PackagesGroupBox.Name = "u_PackagesGroupBox";
			this.u_PackagesGroupBox.TabStop = false;
			// 
			// JavaPackagesCtrl
			// 
			this.Controls.Add(this.u_PackagesGroupBox);
			this.Name = "JavaPackagesCtrl";
			resources.ApplyResources(this, "$this");
			this.u_PackagesGroupBox.ResumeLayout(false);
			this.u_PackagesGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
