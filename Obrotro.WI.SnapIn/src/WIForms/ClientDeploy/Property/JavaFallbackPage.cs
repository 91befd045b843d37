/*
 * Lets the user pick one of three JavaFallbackMode values with radio buttons and stores the choice
 * in the remote client deployment configuration. PopulateFromData maps None, Manual and Auto to
 * the no-fallback, native-first and silent buttons, and any other value to no fallback. A click on
 * any button runs PageDataChanged, which shows the information note whenever a fallback other than
 * none is selected. UpdateConfiguration maps the checked button back to a mode, defaulting to
 * None. Only the two-argument constructor passes PAGE_ID to the base and sets m_Config.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.ConfigModel;
using System.Web;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.WIForms.Controls;
using Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls;
using Obrotro.WI.SnapIn.Forms;

namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy.Property
{
	/// <summary>
	/// Summary description for JavaFallbackPage.
	/// </summary>
	public class JavaFallbackPage : BasicPropertyPage
	{
        private const string PAGE_ID = "WISnapIn:CLIENTDEPLOY:JAVAFALLBACKPAGE";

		private Configuration m_Config = null;
        private WIClientDeployProperty m_Parent;

		private System.ComponentModel.IContainer components = null;
		private AssistiveText u_assistiveText;
		private WIHelpExtender u_wiHelpExtender;
		private RadioButton u_NativeFirstFallback;
		private RadioButton u_SilentFallback;
		private IconMessage u_fallbackNote;
		private RadioButton u_noFallback;

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaFallbackPage"/> class.
        /// </summary>
		public JavaFallbackPage()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaFallbackPage"/> class.
        /// </summary>
        /// <param name="parent">Not Specified.</param>
        /// <param name="config">Not Specified.</param>
		public JavaFallbackPage(WIClientDeployProperty parent, Configuration config)
            : base(PAGE_ID)
		{
			InitializeComponent();

			ButtonHandler.CreateButtonGroup(new ButtonBase[] {u_noFallback, u_NativeFirstFallback, u_SilentFallback});
			// Clicks on the help link in the assistive text are handed to the help extender.
			u_assistiveText.HelpLinkClicked += new EventHandler<AssistiveTextLinkClickedEventArgs>(u_wiHelpExtender.AssistiveTextHelpLinkClicked);

			m_Config = config;
            m_Parent = parent;

			// This runs after InitializeComponent so that the radio buttons and the note already
			// exist.
			PopulateFromData();
		}

        /// <summary>
        /// Populates the controls from the session.
        /// </summary>
		private void PopulateFromData()
		{
			// The note starts hidden and is only shown for Manual or Auto, matching the rule in
			// PageDataChanged.
			u_fallbackNote.Visible = false;
			switch (m_Config.ApplicationDeployment.RemoteClientDeploymentConfiguration.JavaFallback)
			{
				case JavaFallbackMode.None:
					u_noFallback.Checked = true;
					break;
				case JavaFallbackMode.Manual:
					u_NativeFirstFallback.Checked = true;
					u_fallbackNote.Visible = true;
					break;
				case JavaFallbackMode.Auto:
					u_SilentFallback.Checked = true;
					u_fallbackNote.Visible = true;
					break;
				// An unlisted mode is shown as no fallback, so saving the page without changes
				// would store None.
				default:
					u_noFallback.Checked = true;
					break;
			}
		}

		private RemoteClientDeploymentConfiguration RemoteClientConfig
		{
			get { return m_Config.ApplicationDeployment.RemoteClientDeploymentConfiguration; }
		}

		#region Windows Form Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JavaFallbackPage));
			this.u_assistiveText = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
			this.u_NativeFirstFallback = new System.Windows.Forms.RadioButton();
			this.u_SilentFallback = new System.Windows.Forms.RadioButton();
			this.u_noFallback = new System.Windows.Forms.RadioButton();
			this.u_wiHelpExtender = new Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender(this.components);
			this.u_fallbackNote = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
			this.SuspendLayout();
			// 
			// u_assistiveText
			// 
			resources.ApplyResources(this.u_assistiveText, "u_assistiveText");
			this.u_assistiveText.Name = "u_assistiveText";
			// 
			// u_NativeFirstFallback
			// 
			resources.ApplyResources(this.u_NativeFirstFallback, "u_NativeFirstFallback");
			this.u_NativeFirstFallback.Name = "u_NativeFirstFallback";
			this.u_NativeFirstFallback.TabStop = true;
			this.u_NativeFirstFallback.UseVisualStyleBackColor = true;
			this.u_NativeFirstFallback.Click += new System.EventHandler(this.PageDataChanged);
			// 
			// u_SilentFallback
			// 
			resources.ApplyResources(this.u_SilentFallback, "u_SilentFallback");
			this.u_SilentFallback.Name = "u_SilentFallback";
			this.u_SilentFallback.TabStop = true;
			this.u_SilentFallback.UseVisualStyleBackColor = true;
			this.u_SilentFallback.Click += new System.EventHandler(this.PageDataChanged);
			// 
			// u_noFallback
			// 
			resources.ApplyResources(this.u_noFallback, "u_noFallback");
			this.u_noFallback.Name = "u_noFallback";
			this.u_noFallback.TabStop = true;
			this.u_noFallback.UseVisualStyleBackColor = true;
			this.u_noFallback.Click += new System.EventHandler(this.PageDataChanged);
			// 
			// u_fallbackNote
			// 
			resources.ApplyResources(this.u_fallbackNote, "u_fallbackNote");
			this.u_fallbackNote.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
			this.u_fallbackNote.Name = "u_fallbackNote";
			// 
			// JavaFallbackPage
			// 
			this.Controls.Add(this.u_fallbackNote);
			this.Controls.Add(this.u_NativeFirstFallback);
			this.Controls.Add(this.u_SilentFallback);
			this.Controls.Add(this.u_noFallback);
			this.Controls.Add(this.u_assistiveText);
			this.Name = "JavaFallbackPage";
			resources.ApplyResources(this, "$this");
			this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Validates the input.
        /// </summary>
        /// <returns>Not Specified.</returns>
        protected override bool ValidateInput()
        {
            // Every radio selection is valid, so this page never blocks the dialog.
            return (true);
        }

        /// <summary>
        /// Pages the data changed.
        /// </summary>
        /// <param name="sender">Not Specified.</param>
        /// <param name="e">Not Specified.</param>
		protected override void PageDataChanged(object sender, System.EventArgs e)
		{
			// For example, clicking the silent button unchecks no-fallback and shows the note.
			u_fallbackNote.Visible = !u_noFallback.Checked;
			base.PageDataChanged(sender, e);
		}

        /// <summary>
        /// Updates the configuration.
        /// </summary>
		protected override void UpdateConfiguration()
		{
			// None is the default, so it is saved when the no-fallback button is checked or when
			// no button is checked.
			JavaFallbackMode newFallback = JavaFallbackMode.None;
			if (u_NativeFirstFallback.Checked)
			{
				newFallback = JavaFallbackMode.Manual;
			}
			else if(u_SilentFallback.Checked)
			{
				newFallback = JavaFallbackMode.Auto;
			}

			// Writes through RemoteClientConfig, the same object PopulateFromData read.
			RemoteClientConfig.JavaFallback = newFallback;
		}
	}
}
