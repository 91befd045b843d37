/*
 * Draws a miniature page outline whose labels name its regions, greying the parts that do not
 * apply and bolding those that do. Setting Screen runs PopulateFromData, which reapplies header
 * and footer highlighting, resets the body labels to a greyed default and then activates the
 * labels for the chosen screen. HighlightHeader and HighlightFooter rerun only the header and
 * footer step, so they can change without disturbing the screen-specific labels.
 */
using System.Drawing;
using System.Windows.Forms;
using UITests.Support;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public class MiniOverview : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Panel u_panel1;
        private Label u_welcomeLabel;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_mainBottomBar;
        private Label u_systemMessageLabel;
        private Label u_labelFooter;
        private Label u_labelNavigationBar;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_separatorBarHeader;
        private Label u_labelHeader;
        private Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar u_separatorBarNavigationBar;
        private Label u_labelTitle;
        private Label u_labelButton;

        public MiniOverview()
        {
            InitializeComponent();
        }

        private Screen screen;
        /// <summary>
        /// Hidden from the designer's property grid. Every assignment, even of the same value,
        /// rebuilds the label states.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        internal virtual Screen Screen
        {
            get
            {
                return this.screen;
            }
            set
            {                
                this.screen = value;
                this.PopulateFromData();
            }
        }

        private bool highlightHeader;
        /// <summary>
        /// Listed in the designer under Appearance. True makes the header label bold in ControlText
        /// and false greys it; the label stays visible either way.
        /// </summary>
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("If the header should be highlighted.")]
        public virtual bool HighlightHeader
        {
            get
            {
                return this.highlightHeader;
            }
            set
            {
                this.highlightHeader = value;
                this.SetupHeaderAndFooter();
            }
        }

        private bool highlightFooter;
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("If the footer should be highlighted.")]
        public virtual bool HighlightFooter
        {
            get
            {                
                return this.highlightFooter;
            }
            set
            {
                this.highlightFooter = value;
                this.SetupHeaderAndFooter();
            }
        }

        /// <summary>
        /// SetupDefault must run before the page setup so that labels from the previous screen are
        /// reset first. A null screen, or one matched by none of the four branches such as
        /// SimpleLogin, keeps the greyed defaults with the button hidden.
        /// </summary>
        protected virtual void PopulateFromData()
        {
            this.SetupHeaderAndFooter();
            this.SetupDefault();
            if (this.screen != null)
            {
                if (ReferenceEquals(this.screen, Screen.PreLogin))
                {
                    this.SetupPreLoginPage();
                }
                else if (ReferenceEquals(this.screen, Screen.Login))
                {
                    this.SetupLoginPage();
                }
                else if (ReferenceEquals(this.screen, Screen.App))
                {
                    this.SetupApplicationsPage();
                }
                else if (ReferenceEquals(this.screen, Screen.Messages))
                {
                    this.SetupMessagesPage();
                }
            }
        }
        
        /// <summary>
        /// Both fonts are 8.25 point and differ only in weight. Instance initializers run before
        /// the constructor, so the fonts exist before any property setter uses them.
        /// </summary>
        private System.Drawing.Font normalFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
        private System.Drawing.Font highlightFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
        /// <summary>
        /// These are system colours, so greyed and active text follow the current Windows colour
        /// scheme.
        /// </summary>
        private Color inactiveColor = SystemColors.GrayText;
        private Color activeColor = SystemColors.ControlText;

        /// <summary>
        /// This overload greys a label and leaves it visible.
        /// </summary>
        private void DeactivateLabel(Label label)
        {
            this.DeactivateLabel(label, true);
        }

        private void DeactivateLabel(Label label, bool visible)
        {
            label.ForeColor = this.inactiveColor;
            label.Visible = visible;
            label.Font = this.normalFont;
        }

        /// <summary>
        /// Always makes the label visible, so a label hidden by SetupDefault, such as the button,
        /// reappears when a page activates it.
        /// </summary>
        private void ActivateLabel(Label label)
        {
            label.ForeColor = this.activeColor;
            label.Visible = true;
            label.Font = this.highlightFont;
        }

        /// <summary>
        /// The button starts hidden and the system message left-aligned; the page methods show or
        /// re-align them as needed.
        /// </summary>
        private void SetupDefault()
        {
            this.DeactivateLabel(u_labelTitle);
            this.DeactivateLabel(u_labelNavigationBar);
            this.DeactivateLabel(u_welcomeLabel);
            this.DeactivateLabel(u_labelButton, false);
            this.DeactivateLabel(u_systemMessageLabel);
            u_systemMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }

        private void SetupPreLoginPage()
        {
            this.ActivateLabel(u_labelTitle);
            this.ActivateLabel(u_welcomeLabel);
            this.ActivateLabel(u_labelButton);
            this.DeactivateLabel(u_systemMessageLabel, false);
        }

        /// <summary>
        /// Example: for Login, the title, welcome and system message labels turn bold and the title
        /// and message are centred, while the button stays hidden from SetupDefault.
        /// </summary>
        private void SetupLoginPage()
        {
            this.ActivateLabel(u_labelTitle);
            u_labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ActivateLabel(u_welcomeLabel);
            this.ActivateLabel(u_systemMessageLabel);
            u_systemMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }

        private void SetupApplicationsPage()
        {
            this.ActivateLabel(u_labelTitle);
            this.ActivateLabel(u_welcomeLabel);
            this.ActivateLabel(u_systemMessageLabel);
            u_systemMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// On Messages the system message label is hidden outright rather than greyed.
        /// </summary>
        private void SetupMessagesPage()
        {
            this.ActivateLabel(u_labelTitle);
            this.ActivateLabel(u_welcomeLabel);
            this.DeactivateLabel(u_systemMessageLabel, false);
        }

        /// <summary>
        /// Header and footer labels are never hidden; the two flags only switch them between bold
        /// and greyed.
        /// </summary>
        private void SetupHeaderAndFooter()
        {
            if (this.highlightHeader)
            {
                this.ActivateLabel(u_labelHeader);
            }
            else
            {
                this.DeactivateLabel(u_labelHeader);
            }

            if (this.highlightFooter)
            {
                this.ActivateLabel(u_labelFooter);
            }
            else
            {
                this.DeactivateLabel(u_labelFooter);
            }
        }

        /// <summary>
        /// components is never assigned in InitializeComponent, so only the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiniOverview));
            this.u_panel1 = new Panel();
            this.u_labelButton = new Label();
            this.u_labelTitle = new Label();
            this.u_systemMessageLabel = new Label();
            this.u_labelNavigationBar = new Label();
            this.u_separatorBarNavigationBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_separatorBarHeader = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_labelHeader = new Label();
            this.u_labelFooter = new Label();
            this.u_mainBottomBar = new Obrotro.WI.SnapIn.Forms.Controls.SeparatorBar();
            this.u_welcomeLabel = new Label();
            this.u_panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_panel1
            // 
            this.u_panel1.BackColor = SystemColors.Window;
            this.u_panel1.Controls.Add(this.u_labelButton);
            this.u_panel1.Controls.Add(this.u_labelTitle);
            this.u_panel1.Controls.Add(this.u_systemMessageLabel);
            this.u_panel1.Controls.Add(this.u_labelNavigationBar);
            this.u_panel1.Controls.Add(this.u_separatorBarNavigationBar);
            this.u_panel1.Controls.Add(this.u_separatorBarHeader);
            this.u_panel1.Controls.Add(this.u_labelHeader);
            this.u_panel1.Controls.Add(this.u_labelFooter);
            this.u_panel1.Controls.Add(this.u_mainBottomBar);
            this.u_panel1.Controls.Add(this.u_welcomeLabel);
            resources.ApplyResources(this.u_panel1, "u_panel1");
            this.u_panel1.ForeColor = Color.Black;
            this.u_panel1.Name = "u_panel1";
            // 
            // u_labelButton
            // 
            resources.ApplyResources(this.u_labelButton, "u_labelButton");
            this.u_labelButton.Name = "u_labelButton";
            // 
            // u_labelTitle
            // 
            resources.ApplyResources(this.u_labelTitle, "u_labelTitle");
            this.u_labelTitle.BackColor = Color.Transparent;
            this.u_labelTitle.Name = "u_labelTitle";
            // 
            // u_systemMessageLabel
            // 
            resources.ApplyResources(this.u_systemMessageLabel, "u_systemMessageLabel");
            this.u_systemMessageLabel.BackColor = Color.Transparent;
            this.u_systemMessageLabel.Name = "u_systemMessageLabel";
            // 
            // u_labelNavigationBar
            // 
            resources.ApplyResources(this.u_labelNavigationBar, "u_labelNavigationBar");
            this.u_labelNavigationBar.BackColor = Color.Transparent;
            this.u_labelNavigationBar.Name = "u_labelNavigationBar";
            // 
            // u_separatorBarNavigationBar
            // 
            resources.ApplyResources(this.u_separatorBarNavigationBar, "u_separatorBarNavigationBar");
            this.u_separatorBarNavigationBar.BackColor = Color.Transparent;
            this.u_separatorBarNavigationBar.Name = "u_separatorBarNavigationBar";
            this.u_separatorBarNavigationBar.TabStop = false;
            // 
            // u_separatorBarHeader
            // 
            resources.ApplyResources(this.u_separatorBarHeader, "u_separatorBarHeader");
            this.u_separatorBarHeader.BackColor = Color.Transparent;
            this.u_separatorBarHeader.Name = "u_separatorBarHeader";
            this.u_separatorBarHeader.TabStop = false;
            // 
            // u_labelHeader
            // 
            resources.ApplyResources(this.u_labelHeader, "u_labelHeader");
            this.u_labelHeader.BackColor = Color.Transparent;
            this.u_labelHeader.Name = "u_labelHeader";
            // 
            // u_labelFooter
            // 
            resources.ApplyResources(this.u_labelFooter, "u_labelFooter");
            this.u_labelFooter.BackColor = Color.Transparent;
            this.u_labelFooter.Name = "u_labelFooter";
            // 
            // u_mainBottomBar
            // 
            resources.ApplyResources(this.u_mainBottomBar, "u_mainBottomBar");
            this.u_mainBottomBar.BackColor = Color.Transparent;
            this.u_mainBottomBar.Name = "u_mainBottomBar";
            this.u_mainBottomBar.TabStop = false;
            // 
            // u_welcomeLabel
            // 
            resources.ApplyResources(this.u_welcomeLabel, "u_welcomeLabel");
            this.u_welcomeLabel.BackColor = Color.Transparent;
            this.u_welcomeLabel.Name = "u_welcomeLabel";
            // 
            // MiniOverview
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.BorderStyle = BorderStyle.Fixed3D;
            this.Controls.Add(this.u_panel1);
            this.Name = "MiniOverview";
            this.u_panel1.ResumeLayout(false);
            this.u_panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
