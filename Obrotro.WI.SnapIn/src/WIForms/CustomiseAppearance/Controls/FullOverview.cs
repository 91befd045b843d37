/*
 * Shows a full-size preview of a chosen screen in one of two modes: an example image with
 * transparent hotspot panels over its regions, or a wireframe of labels and separator bars naming
 * those regions. UpdateControlStates is the single entry point and calls ShowExample and
 * ShowWireFrameModel with opposite flags, so one set of controls is shown and the other hidden.
 * Both methods hide the header and navigation parts on the simple login screen and the system
 * message part on the messages screen.
 */
using System.Windows.Forms;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public class FullOverview : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Panel u_overview;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_footerBar;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_mainBottomBar;
        private Label u_welcomeLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_mainTopBar;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_headerBar;
        private ToolTip u_toolTips;
        private Panel u_NavPanel;
        private Panel u_titlePanel;
        private Panel u_systemPanel;
        private Panel u_headerPanel;
        private Panel u_footerPanel;
        private Label u_headerLabel;
        private Label u_navLabel;
        private Label u_mainLabel;
        private Label u_sysMessageLabel;
        private Panel u_welcomePanel;
        private Label u_footerTextLabel;

        public FullOverview()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because the label texts are loaded from
            // resources there. Each transparent panel gets its matching wireframe label's text, so
            // hovering a region of the example image names it while the labels themselves are
            // hidden.
            u_toolTips.SetToolTip(u_headerPanel, u_headerLabel.Text);
            u_toolTips.SetToolTip(u_NavPanel, u_navLabel.Text);
            u_toolTips.SetToolTip(u_titlePanel, u_mainLabel.Text);
            u_toolTips.SetToolTip(u_welcomePanel, u_welcomeLabel.Text);
            u_toolTips.SetToolTip(u_systemPanel, u_sysMessageLabel.Text);
            u_toolTips.SetToolTip(u_footerPanel, u_footerTextLabel.Text);
            u_toolTips.SetToolTip(u_titlePanel, u_mainLabel.Text); 
        }

        internal void UpdateControlStates(Screen screen, bool showExample)
        {
            ShowExample(showExample, screen);
            ShowWireFrameModel(!showExample, screen);
        }

        private void ShowExample(bool showExample, Screen screen)
        {
            System.Drawing.Image image = null;
            if (showExample)
            {
                // Screens are matched by reference against the static Screen instances. Any other
                // screen leaves image null, which clears the background.
                if (ReferenceEquals(screen, Screen.App))
                {
                    image = Resources.Images.FullApp;
                }
                else if (ReferenceEquals(screen, Screen.Messages))
                {
                    image = Resources.Images.FullMessages;
                }
                else if (ReferenceEquals(screen, Screen.Login))
                {
                    image = Resources.Images.FullLogin;
                }
                else if (ReferenceEquals(screen, Screen.SimpleLogin))
                {
                    image = Resources.Images.FullSimpleLogin;
                }
            }

            u_titlePanel.Visible = showExample;            
            u_footerPanel.Visible = showExample;
            // Example: for SimpleLogin with showExample true, the title, footer, welcome and
            // system panels appear over FullSimpleLogin, but the header and navigation panels are
            // hidden.
            u_headerPanel.Visible = showExample && !(ReferenceEquals(screen, Screen.SimpleLogin));            
            u_NavPanel.Visible = showExample && !(ReferenceEquals(screen, Screen.SimpleLogin));
            u_systemPanel.Visible = showExample && !(ReferenceEquals(screen, Screen.Messages));
            u_welcomePanel.Visible = showExample;

            u_overview.BackgroundImage = image;
        }

        private void ShowWireFrameModel(bool show, Screen screen)
        {           
            u_footerBar.Visible = show;
            u_footerTextLabel.Visible = show;

            u_welcomeLabel.Visible = show;

            u_mainBottomBar.Visible = show;
            u_mainTopBar.Visible = show;            
            u_mainLabel.Visible = show;

            u_headerBar.Visible = show && !(ReferenceEquals(screen, Screen.SimpleLogin));
            u_headerLabel.Visible = show && !(ReferenceEquals(screen, Screen.SimpleLogin));
            u_navLabel.Visible = show && !(ReferenceEquals(screen, Screen.SimpleLogin));

            u_sysMessageLabel.Visible = show && !(ReferenceEquals(screen, Screen.Messages));
            // This later assignment sets the bar's final state, so the bar is hidden on the
            // messages screen along with the system message label.
            u_mainBottomBar.Visible = show && !(ReferenceEquals(screen, Screen.Messages));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree, taking positions, sizes and label texts from the resource file
        /// keyed by each control name. The tooltip is registered in components, so Dispose releases
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FullOverview));
            this.u_overview = new Panel();
            this.u_footerTextLabel = new Label();
            this.u_headerLabel = new Label();
            this.u_navLabel = new Label();
            this.u_NavPanel = new Panel();
            this.u_mainLabel = new Label();
            this.u_sysMessageLabel = new Label();
            this.u_headerBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_footerBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_mainBottomBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_welcomeLabel = new Label();
            this.u_mainTopBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_headerPanel = new Panel();
            this.u_systemPanel = new Panel();
            this.u_footerPanel = new Panel();
            this.u_titlePanel = new Panel();
            this.u_welcomePanel = new Panel();
            this.u_toolTips = new ToolTip(this.components);
            this.u_overview.SuspendLayout();
            this.u_titlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_overview
            // 
            this.u_overview.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.u_overview, "u_overview");
            this.u_overview.BorderStyle = BorderStyle.FixedSingle;
            this.u_overview.Controls.Add(this.u_footerTextLabel);
            this.u_overview.Controls.Add(this.u_headerLabel);
            this.u_overview.Controls.Add(this.u_navLabel);
            this.u_overview.Controls.Add(this.u_mainLabel);
            this.u_overview.Controls.Add(this.u_sysMessageLabel);
            this.u_overview.Controls.Add(this.u_headerBar);
            this.u_overview.Controls.Add(this.u_footerBar);
            this.u_overview.Controls.Add(this.u_mainBottomBar);
            this.u_overview.Controls.Add(this.u_welcomeLabel);
            this.u_overview.Controls.Add(this.u_mainTopBar);
            this.u_overview.Controls.Add(this.u_systemPanel);
            this.u_overview.Controls.Add(this.u_footerPanel);
            this.u_overview.Controls.Add(this.u_titlePanel);
            this.u_overview.Controls.Add(this.u_NavPanel);
            this.u_overview.Controls.Add(this.u_headerPanel);
            this.u_overview.Name = "u_overview";
            // 
            // u_footerTextLabel
            // 
            resources.ApplyResources(this.u_footerTextLabel, "u_footerTextLabel");
            this.u_footerTextLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_footerTextLabel.Name = "u_footerTextLabel";
            // 
            // u_headerLabel
            // 
            resources.ApplyResources(this.u_headerLabel, "u_headerLabel");
            this.u_headerLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_headerLabel.Name = "u_headerLabel";
            // 
            // u_navLabel
            // 
            resources.ApplyResources(this.u_navLabel, "u_navLabel");
            this.u_navLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_navLabel.Name = "u_navLabel";
            // 
            // u_NavPanel
            // 
            this.u_NavPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_NavPanel, "u_NavPanel");
            this.u_NavPanel.Name = "u_NavPanel";
            // 
            // u_mainLabel
            // 
            resources.ApplyResources(this.u_mainLabel, "u_mainLabel");
            this.u_mainLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_mainLabel.Name = "u_mainLabel";
            // 
            // u_sysMessageLabel
            // 
            resources.ApplyResources(this.u_sysMessageLabel, "u_sysMessageLabel");
            this.u_sysMessageLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_sysMessageLabel.Name = "u_sysMessageLabel";
            // 
            // u_headerBar
            // 
            this.u_headerBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_headerBar, "u_headerBar");
            this.u_headerBar.Name = "u_headerBar";
            this.u_headerBar.TabStop = false;
            // 
            // u_footerBar
            // 
            this.u_footerBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_footerBar, "u_footerBar");
            this.u_footerBar.Name = "u_footerBar";
            this.u_footerBar.TabStop = false;
            // 
            // u_mainBottomBar
            // 
            this.u_mainBottomBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_mainBottomBar, "u_mainBottomBar");
            this.u_mainBottomBar.Name = "u_mainBottomBar";
            this.u_mainBottomBar.TabStop = false;
            // 
            // u_welcomeLabel
            // 
            resources.ApplyResources(this.u_welcomeLabel, "u_welcomeLabel");
            this.u_welcomeLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_welcomeLabel.Name = "u_welcomeLabel";
            // 
            // u_mainTopBar
            // 
            this.u_mainTopBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_mainTopBar, "u_mainTopBar");
            this.u_mainTopBar.Name = "u_mainTopBar";
            this.u_mainTopBar.TabStop = false;
            // 
            // u_headerPanel
            // 
            this.u_headerPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_headerPanel, "u_headerPanel");
            this.u_headerPanel.Name = "u_headerPanel";
            // 
            // u_systemPanel
            // 
            this.u_systemPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_systemPanel, "u_systemPanel");
            this.u_systemPanel.Name = "u_systemPanel";
            // 
            // u_footerPanel
            // 
            this.u_footerPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_footerPanel, "u_footerPanel");
            this.u_footerPanel.Name = "u_footerPanel";
            // 
            // u_titlePanel
            // 
            this.u_titlePanel.BackColor = System.Drawing.Color.Transparent;
            this.u_titlePanel.Controls.Add(this.u_welcomePanel);
            resources.ApplyResources(this.u_titlePanel, "u_titlePanel");
            this.u_titlePanel.Name = "u_titlePanel";
            // 
            // u_welcomePanel
            // 
            resources.ApplyResources(this.u_welcomePanel, "u_welcomePanel");
            this.u_welcomePanel.Name = "u_welcomePanel";
            // 
            // FullOverview
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.u_overview);
            this.Name = "FullOverview";
            this.u_overview.ResumeLayout(false);
            this.u_overview.PerformLayout();
            this.u_titlePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
