/*
 * Shows a small preview of a chosen screen, either as a stored example image on the bordered
 * overview panel or as a wireframe of separator bars, dotted labels and placeholder panes with the
 * screen name as its main label. UpdateControlStates picks the mode and the image.
 * ShowWireFrameModel toggles every wireframe control together, so the image and the wireframe
 * never show at the same time.
 */
using System.Windows.Forms;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public class LowOverview : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_mainBottomBar;
        private Label u_headerLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_mainTopBar;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_headerBar;
        private Panel u_overview;
        private Label u_mainLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_mainBar2;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_mainBar1;
        private Label u_mainDots;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_mainBar3;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_bottomBar;
        private Panel u_mainPlaceholderPane;
        private Panel u_navLinksPane;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_navBar1;
        private Label u_navDots;

        public LowOverview()
        {
            InitializeComponent();
        }

        internal void UpdateControlStates(Screen screen, bool showExample)
        {
            // The name is written in both modes, so it is already current when the wireframe is
            // next shown. screen must not be null, or ToString throws.
            u_mainLabel.Text = screen.ToString();
            if (showExample)
            {
                System.Drawing.Image image;
                if (ReferenceEquals(screen, Screen.App))
                {
                    image = Resources.Images.LowApp;
                }
                else if (ReferenceEquals(screen, Screen.Messages))
                {
                    image = Resources.Images.LowMessages;
                }
                else if (ReferenceEquals(screen, Screen.PreLogin))
                {
                    image = Resources.Images.LowPreLogin;
                }
                else
                {
                    // Any screen other than App, Messages and PreLogin, such as Login or
                    // SimpleLogin, falls through to the login image.
                    image = Resources.Images.LowLogin;
                }
                
                ShowWireFrameModel(false);
                u_overview.BackgroundImage = image;
            }
            else
            {
                ShowWireFrameModel(true);
                // Clearing the image leaves the plain ControlLightLight background of the overview
                // panel behind the wireframe.
                u_overview.BackgroundImage = null;
            }
        }

        private void ShowWireFrameModel(bool show)
        {
            u_bottomBar.Visible = show;
            u_headerBar.Visible = show;
            u_headerLabel.Visible = show;
            u_mainBar1.Visible = show;
            u_mainBar2.Visible = show;
            u_mainBar3.Visible = show;
            u_mainBottomBar.Visible = show;
            u_mainDots.Visible = show;
            u_mainLabel.Visible = show;
            u_mainPlaceholderPane.Visible = show;
            u_mainTopBar.Visible = show;
            u_navBar1.Visible = show;
            u_navDots.Visible = show;
            u_navLinksPane.Visible = show;
        }

        /// <summary>
        /// components is never assigned in InitializeComponent, so it stays null and only the base
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Nests the nav and main placeholder panes inside the overview panel, with their bars and
        /// dots inside them. Layout comes from resources keyed by control name and stays suspended
        /// until every child has been added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LowOverview));
            this.u_headerLabel = new Label();
            this.u_overview = new Panel();
            this.u_navLinksPane = new Panel();
            this.u_navDots = new Label();
            this.u_mainPlaceholderPane = new Panel();
            this.u_mainDots = new Label();
            this.u_mainLabel = new Label();
            this.u_navBar1 = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_mainBar2 = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_mainBar1 = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_mainBar3 = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_bottomBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_mainBottomBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_mainTopBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_headerBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_overview.SuspendLayout();
            this.u_navLinksPane.SuspendLayout();
            this.u_mainPlaceholderPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_headerLabel
            // 
            this.u_headerLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_headerLabel, "u_headerLabel");
            this.u_headerLabel.Name = "u_headerLabel";
            // 
            // u_overview
            // 
            this.u_overview.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.u_overview, "u_overview");
            this.u_overview.BorderStyle = BorderStyle.FixedSingle;
            this.u_overview.Controls.Add(this.u_navLinksPane);
            this.u_overview.Controls.Add(this.u_mainPlaceholderPane);
            this.u_overview.Controls.Add(this.u_bottomBar);
            this.u_overview.Controls.Add(this.u_mainBottomBar);
            this.u_overview.Controls.Add(this.u_mainLabel);
            this.u_overview.Controls.Add(this.u_headerLabel);
            this.u_overview.Controls.Add(this.u_mainTopBar);
            this.u_overview.Controls.Add(this.u_headerBar);
            this.u_overview.Name = "u_overview";
            // 
            // u_navLinksPane
            // 
            this.u_navLinksPane.Controls.Add(this.u_navBar1);
            this.u_navLinksPane.Controls.Add(this.u_navDots);
            resources.ApplyResources(this.u_navLinksPane, "u_navLinksPane");
            this.u_navLinksPane.Name = "u_navLinksPane";
            // 
            // u_navDots
            // 
            this.u_navDots.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_navDots, "u_navDots");
            this.u_navDots.Name = "u_navDots";
            // 
            // u_mainPlaceholderPane
            // 
            this.u_mainPlaceholderPane.Controls.Add(this.u_mainBar2);
            this.u_mainPlaceholderPane.Controls.Add(this.u_mainBar1);
            this.u_mainPlaceholderPane.Controls.Add(this.u_mainDots);
            this.u_mainPlaceholderPane.Controls.Add(this.u_mainBar3);
            resources.ApplyResources(this.u_mainPlaceholderPane, "u_mainPlaceholderPane");
            this.u_mainPlaceholderPane.Name = "u_mainPlaceholderPane";
            // 
            // u_mainDots
            // 
            this.u_mainDots.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_mainDots, "u_mainDots");
            this.u_mainDots.Name = "u_mainDots";
            // 
            // u_mainLabel
            // 
            resources.ApplyResources(this.u_mainLabel, "u_mainLabel");
            this.u_mainLabel.BackColor = System.Drawing.Color.Transparent;
            this.u_mainLabel.Name = "u_mainLabel";
            // 
            // u_navBar1
            // 
            this.u_navBar1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_navBar1, "u_navBar1");
            this.u_navBar1.Name = "u_navBar1";
            this.u_navBar1.TabStop = false;
            // 
            // u_mainBar2
            // 
            this.u_mainBar2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_mainBar2, "u_mainBar2");
            this.u_mainBar2.Name = "u_mainBar2";
            this.u_mainBar2.TabStop = false;
            // 
            // u_mainBar1
            // 
            this.u_mainBar1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_mainBar1, "u_mainBar1");
            this.u_mainBar1.Name = "u_mainBar1";
            this.u_mainBar1.TabStop = false;
            // 
            // u_mainBar3
            // 
            this.u_mainBar3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_mainBar3, "u_mainBar3");
            this.u_mainBar3.Name = "u_mainBar3";
            this.u_mainBar3.TabStop = false;
            // 
            // u_bottomBar
            // 
            this.u_bottomBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_bottomBar, "u_bottomBar");
            this.u_bottomBar.Name = "u_bottomBar";
            this.u_bottomBar.TabStop = false;
            // 
            // u_mainBottomBar
            // 
            this.u_mainBottomBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_mainBottomBar, "u_mainBottomBar");
            this.u_mainBottomBar.Name = "u_mainBottomBar";
            this.u_mainBottomBar.TabStop = false;
            // 
            // u_mainTopBar
            // 
            this.u_mainTopBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_mainTopBar, "u_mainTopBar");
            this.u_mainTopBar.Name = "u_mainTopBar";
            this.u_mainTopBar.TabStop = false;
            // 
            // u_headerBar
            // 
            this.u_headerBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.u_headerBar, "u_headerBar");
            this.u_headerBar.Name = "u_headerBar";
            this.u_headerBar.TabStop = false;
            // 
            // LowOverview
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.u_overview);
            this.Name = "LowOverview";
            this.u_overview.ResumeLayout(false);
            this.u_overview.PerformLayout();
            this.u_navLinksPane.ResumeLayout(false);
            this.u_mainPlaceholderPane.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
