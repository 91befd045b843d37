/*
 * Edits the key passthrough settings (local, remote, full screen only) and the special folder
 * redirection settings (enabled, customizable) of the client session configuration. The
 * constructor binds the session object, and PopulateFromData copies its flags into checkboxes.
 * UpdateConfiguration writes the same five flags back one-to-one. Each checkbox's CheckedChanged
 * is wired to PageDataChanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.PNAClient.Session;

using Obrotro.WI.SnapIn;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls;

using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.PNASessionDisplayOptions
{
	/// <summary>
	/// Local Resource Access page
	/// </summary>
	public class LocalResourcesPage : BasicPropertyPage
	{
		private const string PAGE_ID = "WISnapIn:PNASESSIONDISPLAY:LOCALRESOURCESPAGE";

		#region Private member variables

		/// <summary>
		/// The session object whose KeyPassthroughConfig and SpecialFolderRedirectionConfig this
		/// page reads and writes directly.
		/// </summary>
		private Obrotro.WI.ConfigModel.PNAClient.Session.Session m_SessionConfig;
		private PNAConfiguration m_Config;

		private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_iconMessage;
		private System.Windows.Forms.GroupBox u_WindowsKeyGroup;
		private System.Windows.Forms.CheckBox u_KeyFullscreen;
		private System.Windows.Forms.CheckBox u_KeyRemote;
		private System.Windows.Forms.CheckBox u_KeyLocal;
		private System.Windows.Forms.GroupBox u_SpecialFolderRedirectionGroup;
		private System.Windows.Forms.CheckBox u_AllowUserSpecialFolderRedirectionCustomize;
		private System.Windows.Forms.CheckBox u_ProvideSpecialFolderRedirectionToAll;
		private Obrotro.WI.SnapIn.Forms.Controls.AssistiveText u_AssistiveText;
		private Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender u_wiHelpExtender;

		#endregion

		#region Constructors

		/// <summary>
		/// Sets only the notice text; no configuration is bound or loaded.
		/// </summary>
		public LocalResourcesPage()
		{
			InitializeComponent();
			u_iconMessage.Message = Strings.WIForms_PNA_SettingsApplyToIcaOnly;
		}

		public LocalResourcesPage(PNAClientConfiguration clientConfig, PNAConfiguration config)
			: base(PAGE_ID)
		{
			InitializeComponent();

			// Joins the two special folder checkboxes through ButtonHandler, the same call
			// DisplayPage uses for its pair of size radios.
			ButtonHandler.CreateButtonGroup(
				new ButtonBase[]
				{
					u_ProvideSpecialFolderRedirectionToAll,
					u_AllowUserSpecialFolderRedirectionCustomize
				});

            // Forwards clicks on the assistive text's help link to the help extender created in
            // InitializeComponent.
            u_AssistiveText.HelpLinkClicked += u_wiHelpExtender.AssistiveTextHelpLinkClicked;

			m_SessionConfig = clientConfig.SessionConfig;
			m_Config = config;

			u_iconMessage.Message = Strings.WIForms_PNA_SettingsApplyToIcaOnly;

			PopulateFromData();
		}

		#endregion

		#region UPDATING CONFIGURATION

		/// <summary>
		/// Mirrors PopulateFromData field for field, so a value loaded and left untouched is
		/// written back unchanged.
		/// </summary>
		protected override void UpdateConfiguration()
		{
			m_SessionConfig.KeyPassthroughConfig.Local = u_KeyLocal.Checked;
			m_SessionConfig.KeyPassthroughConfig.Remote = u_KeyRemote.Checked;
			m_SessionConfig.KeyPassthroughConfig.FullScreenOnly = u_KeyFullscreen.Checked;

			m_SessionConfig.SpecialFolderRedirectionConfig.Customizable = u_AllowUserSpecialFolderRedirectionCustomize.Checked;
			m_SessionConfig.SpecialFolderRedirectionConfig.Enabled = u_ProvideSpecialFolderRedirectionToAll.Checked;
		}

		#endregion

		/// <summary>
		/// Always accepts, since every input is a plain checkbox.
		/// </summary>
		protected override bool ValidateInput()
		{
			return true;
		}

		#region COMPONENT INITIALIZATION

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalResourcesPage));
			this.u_iconMessage = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
			this.u_WindowsKeyGroup = new System.Windows.Forms.GroupBox();
			this.u_KeyFullscreen = new System.Windows.Forms.CheckBox();
			this.u_KeyRemote = new System.Windows.Forms.CheckBox();
			this.u_KeyLocal = new System.Windows.Forms.CheckBox();
			this.u_SpecialFolderRedirectionGroup = new System.Windows.Forms.GroupBox();
			this.u_AssistiveText = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
			this.u_AllowUserSpecialFolderRedirectionCustomize = new System.Windows.Forms.CheckBox();
			this.u_ProvideSpecialFolderRedirectionToAll = new System.Windows.Forms.CheckBox();
            this.u_wiHelpExtender = new Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender(this.components);
			this.u_WindowsKeyGroup.SuspendLayout();
			this.u_SpecialFolderRedirectionGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_iconMessage
			// 
			resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
			this.u_iconMessage.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
			this.u_iconMessage.Name = "u_iconMessage";
			// 
			// u_WindowsKeyGroup
			// 
			resources.ApplyResources(this.u_WindowsKeyGroup, "u_WindowsKeyGroup");
			this.u_WindowsKeyGroup.Controls.Add(this.u_KeyFullscreen);
			this.u_WindowsKeyGroup.Controls.Add(this.u_KeyRemote);
			this.u_WindowsKeyGroup.Controls.Add(this.u_KeyLocal);
			this.u_WindowsKeyGroup.Name = "u_WindowsKeyGroup";
			this.u_WindowsKeyGroup.TabStop = false;
			// 
			// u_KeyFullscreen
			// 
			resources.ApplyResources(this.u_KeyFullscreen, "u_KeyFullscreen");
			this.u_KeyFullscreen.Name = "u_KeyFullscreen";
			this.u_KeyFullscreen.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_KeyRemote
			// 
			resources.ApplyResources(this.u_KeyRemote, "u_KeyRemote");
			this.u_KeyRemote.Name = "u_KeyRemote";
			this.u_KeyRemote.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_KeyLocal
			// 
			resources.ApplyResources(this.u_KeyLocal, "u_KeyLocal");
			this.u_KeyLocal.Name = "u_KeyLocal";
			this.u_KeyLocal.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_SpecialFolderRedirectionGroup
			// 
			resources.ApplyResources(this.u_SpecialFolderRedirectionGroup, "u_SpecialFolderRedirectionGroup");
			this.u_SpecialFolderRedirectionGroup.Controls.Add(this.u_AssistiveText);
			this.u_SpecialFolderRedirectionGroup.Controls.Add(this.u_AllowUserSpecialFolderRedirectionCustomize);
			this.u_SpecialFolderRedirectionGroup.Controls.Add(this.u_ProvideSpecialFolderRedirectionToAll);
			this.u_SpecialFolderRedirectionGroup.Name = "u_SpecialFolderRedirectionGroup";
			this.u_SpecialFolderRedirectionGroup.TabStop = false;
			// 
			// u_AssistiveText
			// 
			resources.ApplyResources(this.u_AssistiveText, "u_AssistiveText");
			this.u_AssistiveText.Name = "u_AssistiveText";
			// 
			// u_AllowUserSpecialFolderRedirectionCustomize
			// 
			resources.ApplyResources(this.u_AllowUserSpecialFolderRedirectionCustomize, "u_AllowUserSpecialFolderRedirectionCustomize");
			this.u_AllowUserSpecialFolderRedirectionCustomize.Name = "u_AllowUserSpecialFolderRedirectionCustomize";
			this.u_AllowUserSpecialFolderRedirectionCustomize.UseVisualStyleBackColor = true;
			this.u_AllowUserSpecialFolderRedirectionCustomize.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// u_ProvideSpecialFolderRedirectionToAll
			// 
			resources.ApplyResources(this.u_ProvideSpecialFolderRedirectionToAll, "u_ProvideSpecialFolderRedirectionToAll");
			this.u_ProvideSpecialFolderRedirectionToAll.Name = "u_ProvideSpecialFolderRedirectionToAll";
			this.u_ProvideSpecialFolderRedirectionToAll.UseVisualStyleBackColor = true;
			this.u_ProvideSpecialFolderRedirectionToAll.CheckedChanged += new System.EventHandler(this.PageDataChanged);
			// 
			// LocalResourcesPage
			// 
			this.Controls.Add(this.u_SpecialFolderRedirectionGroup);
			this.Controls.Add(this.u_WindowsKeyGroup);
			this.Controls.Add(this.u_iconMessage);
			this.Name = "LocalResourcesPage";
			resources.ApplyResources(this, "$this");
			this.PagePriority = 20;
			this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
			this.u_WindowsKeyGroup.ResumeLayout(false);
			this.u_SpecialFolderRedirectionGroup.ResumeLayout(false);
			this.u_SpecialFolderRedirectionGroup.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region POPULATE FROM DATA

		private void PopulateFromData()
		{
			//Set key passthrough settings to correct initial value
			TransparentKeyPassthrough keySettings = m_SessionConfig.KeyPassthroughConfig;

			u_KeyLocal.Checked = keySettings.Local;
			u_KeyRemote.Checked = keySettings.Remote;
			u_KeyFullscreen.Checked = keySettings.FullScreenOnly;

			//Set special folder redirection settings to correct initial value
			SpecialFolderRedirection specialFolderSettings = m_SessionConfig.SpecialFolderRedirectionConfig;

			u_AllowUserSpecialFolderRedirectionCustomize.Checked = specialFolderSettings.Customizable;
			u_ProvideSpecialFolderRedirectionToAll.Checked = specialFolderSettings.Enabled;
			// Makes the redirection group visible whatever its designer state.
			u_SpecialFolderRedirectionGroup.Visible = true;

			// The ICA-only notice appears only when application streaming is enabled.
			u_iconMessage.Visible = m_Config.ApplicationDeployment.StreamingEnabled;
		}

		#endregion
		/// <summary>
		/// Adds nothing to the base handling; this page has no enabled state that depends on other
		/// controls.
		/// </summary>
		protected override void PageDataChanged(object sender, EventArgs e)
		{
			base.PageDataChanged(sender, e);
		}
	}
}
