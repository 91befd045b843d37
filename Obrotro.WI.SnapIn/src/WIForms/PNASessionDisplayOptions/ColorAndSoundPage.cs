/*
 * A property page that maps a session's color-depth flags and four audio-quality flags to check
 * boxes, copying each flag one-to-one in both directions. A notice that the settings apply only to
 * ICA is shown only when application streaming is enabled in the configuration. Every check box
 * change goes to PageDataChanged, which only forwards to the base page.
 */
namespace Obrotro.WI.SnapIn.WIForms.PNASessionDisplayOptions
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Obrotro.WI.ConfigModel;
    using Obrotro.WI.ConfigModel.PNAClient.Session;
    using Obrotro.WI.SnapIn.Forms.Controls;
	using UITests.Support;
    
    public class ColorAndSoundPage : BasicPropertyPage
    {
        /// <summary>
        /// Identifier passed to the base page constructor.
        /// </summary>
        const string PAGE_ID = "WISnapIn:PNASESSIONDISPLAY:COLORANDSOUNDPAGE";
        private Session m_SessionConfig;
        private PNAConfiguration m_Config;

        private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_iconMessage;
        private System.Windows.Forms.GroupBox u_AudioGroup;
        private System.Windows.Forms.CheckBox u_AudioNone;
        private System.Windows.Forms.CheckBox u_AudioLow;
        private System.Windows.Forms.CheckBox u_AudioMedium;
        private System.Windows.Forms.CheckBox u_AudioHigh;
        private System.Windows.Forms.GroupBox u_ColorDepthGroup;
        private System.Windows.Forms.CheckBox u_HighColor;
        private System.Windows.Forms.CheckBox u_TrueColor;

        /// <summary>
        /// Creates the controls without loading any data.
        /// </summary>
        public ColorAndSoundPage()
        {
            InitializeComponent();
            this.u_iconMessage.Message = Resources.Strings.WIForms_PNA_SettingsApplyToIcaOnly;
        }

        public ColorAndSoundPage(PNAClientConfiguration clientConfig, PNAConfiguration config)
            : base(ColorAndSoundPage.PAGE_ID)
        {
            InitializeComponent();
            // The session object is kept by reference, and UpdateConfiguration writes into that
            // same object.
            this.m_SessionConfig = clientConfig.SessionConfig;
            this.m_Config = config;
            this.u_iconMessage.Message = Resources.Strings.WIForms_PNA_SettingsApplyToIcaOnly;
            PopulateFromData();
        }

        protected override bool ValidateInput()
        {
            // Always succeeds, so UpdateConfiguration is never blocked by this page.
            return true;
        }

        protected override void UpdateConfiguration()
        {
            // Each box is copied on its own, with no exclusivity enforced, so None and High, or
            // both color flags, can be saved as true together.
            m_SessionConfig.ColorConfig.HighColor = u_HighColor.Checked;
            m_SessionConfig.ColorConfig.TrueColor = u_TrueColor.Checked;

            m_SessionConfig.AudioConfig.Off = u_AudioNone.Checked;
            m_SessionConfig.AudioConfig.Low = u_AudioLow.Checked;
            m_SessionConfig.AudioConfig.Medium = u_AudioMedium.Checked;
            m_SessionConfig.AudioConfig.High = u_AudioHigh.Checked;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorAndSoundPage));
            this.u_iconMessage = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
            this.u_AudioGroup = new System.Windows.Forms.GroupBox();
            this.u_AudioNone = new System.Windows.Forms.CheckBox();
            this.u_AudioLow = new System.Windows.Forms.CheckBox();
            this.u_AudioMedium = new System.Windows.Forms.CheckBox();
            this.u_AudioHigh = new System.Windows.Forms.CheckBox();
            this.u_ColorDepthGroup = new System.Windows.Forms.GroupBox();
            this.u_HighColor = new System.Windows.Forms.CheckBox();
            this.u_TrueColor = new System.Windows.Forms.CheckBox();
            this.u_AudioGroup.SuspendLayout();
            this.u_ColorDepthGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_iconMessage
            // 
            resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
            this.u_iconMessage.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Information;
            this.u_iconMessage.Name = "u_iconMessage";
            // 
            // u_AudioGroup
            // 
            resources.ApplyResources(this.u_AudioGroup, "u_AudioGroup");
            this.u_AudioGroup.Controls.Add(this.u_AudioNone);
            this.u_AudioGroup.Controls.Add(this.u_AudioLow);
            this.u_AudioGroup.Controls.Add(this.u_AudioMedium);
            this.u_AudioGroup.Controls.Add(this.u_AudioHigh);
            this.u_AudioGroup.Name = "u_AudioGroup";
            this.u_AudioGroup.TabStop = false;
            // 
            // u_AudioNone
            // 
            resources.ApplyResources(this.u_AudioNone, "u_AudioNone");
            this.u_AudioNone.Name = "u_AudioNone";
            this.u_AudioNone.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_AudioLow
            // 
            resources.ApplyResources(this.u_AudioLow, "u_AudioLow");
            this.u_AudioLow.Name = "u_AudioLow";
            this.u_AudioLow.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_AudioMedium
            // 
            this.u_AudioMedium.Checked = true;
            this.u_AudioMedium.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_AudioMedium, "u_AudioMedium");
            this.u_AudioMedium.Name = "u_AudioMedium";
            this.u_AudioMedium.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_AudioHigh
            // 
            resources.ApplyResources(this.u_AudioHigh, "u_AudioHigh");
            this.u_AudioHigh.Name = "u_AudioHigh";
            this.u_AudioHigh.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_ColorDepthGroup
            // 
            resources.ApplyResources(this.u_ColorDepthGroup, "u_ColorDepthGroup");
            this.u_ColorDepthGroup.Controls.Add(this.u_HighColor);
            this.u_ColorDepthGroup.Controls.Add(this.u_TrueColor);
            this.u_ColorDepthGroup.Name = "u_ColorDepthGroup";
            this.u_ColorDepthGroup.TabStop = false;
            // 
            // u_HighColor
            // 
            this.u_HighColor.Checked = true;
            this.u_HighColor.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_HighColor, "u_HighColor");
            this.u_HighColor.Name = "u_HighColor";
            this.u_HighColor.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_TrueColor
            // 
            resources.ApplyResources(this.u_TrueColor, "u_TrueColor");
            this.u_TrueColor.Name = "u_TrueColor";
            this.u_TrueColor.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // $this
            // 
            this.Controls.Add(this.u_AudioGroup);
            this.Controls.Add(this.u_ColorDepthGroup);
            this.Controls.Add(this.u_iconMessage);
            this.Name = "ColorAndSoundPage";
            resources.ApplyResources(this, "$this");
            this.PagePriority = 30;
            this.u_AudioGroup.ResumeLayout(false);
            this.u_ColorDepthGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged and so PageDataChanged for any box whose value
        /// differs from the designer default, where Medium and HighColor start checked.
        /// </summary>
        private void PopulateFromData()
        {
            Obrotro.WI.ConfigModel.PNAClient.Session.Color colorConfig = m_SessionConfig.ColorConfig;
            u_HighColor.Checked = colorConfig.HighColor;
            u_TrueColor.Checked = colorConfig.TrueColor;

            Audio audioConfig = m_SessionConfig.AudioConfig;
            u_AudioNone.Checked = audioConfig.Off;
            u_AudioLow.Checked = audioConfig.Low;
            u_AudioMedium.Checked = audioConfig.Medium;
            u_AudioHigh.Checked = audioConfig.High;
            // m_Config must be a Configuration, or the cast throws InvalidCastException.
            u_iconMessage.Visible = ((Configuration)m_Config).ApplicationDeployment.StreamingEnabled;
        }

        protected override void PageDataChanged(object sender, EventArgs e)
        {
            base.PageDataChanged(sender, e);
        }
    }
}
