/*
 * Edits the site-wide layout choice and whether users may customise the layout, as a property page
 * over a configuration transaction. The constructor that takes a transaction builds the controls,
 * names the combo for accessibility, then loads the combo and check box from the transaction's UI
 * configuration. A change in either control raises PageDataChanged. That handler refreshes the
 * description text and writes both values straight back into the configuration before passing the
 * event to the base page. The isInitialized flag stops those write-backs while the controls are
 * being filled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.UI;

namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Property
{
    public class OverallPage : Obrotro.WI.SnapIn.WIForms.BasicPropertyPage
    {
        private const string c_PageID = "WISnapIn:CUSTOMISEAPPEARANCE.PROPERTY.OVERALLPAGE";
        private ITransaction m_configTransaction = null;
        /// <summary>
        /// False while PopulateFromData fills the controls; UpdateConfiguration writes nothing
        /// until it is true.
        /// </summary>
        private bool isInitialized = false;

        private System.Windows.Forms.Label u_screenLabel;
        private System.Windows.Forms.CheckBox u_customScreen;
        private System.Windows.Forms.Panel u_screenPane;
        private System.Windows.Forms.ComboBox u_screenCombo;
        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_screenDesc;
        private System.Windows.Forms.FlowLayoutPanel u_flowPane;
        private System.Windows.Forms.GroupBox u_descGroupBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the controls only; no transaction is stored and no data is loaded.
        /// </summary>
        public OverallPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            MaintainAccessibility();
        }

        public OverallPage( ITransaction configTransaction ) : base( c_PageID )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            MaintainAccessibility();

            // Must be stored before PopulateFromData, which reads the configuration through
            // UIConfig.
            m_configTransaction = configTransaction;
            PopulateFromData();
        }

        internal void PopulateFromData()
        {
            // Setting SelectedItem and Checked below raises PageDataChanged. With the flag
            // cleared, the handler still refreshes the description but does not write back, so the
            // check box's not-yet-loaded state cannot overwrite AllowCustomizeLayout.
            isInitialized = false;

            u_screenCombo.Items.Clear();
            u_screenCombo.Items.Add(UILayout.Normal);
            u_screenCombo.Items.Add(UILayout.Compact);
            u_screenCombo.Items.Add(UILayout.Auto);
            // FromLayoutType returns one of the same three static instances added above, so the
            // selection matches by reference; a stored value other than COMPACT or NORMAL selects
            // Auto.
            u_screenCombo.SelectedItem = UILayout.FromLayoutType(UIConfig.SiteLayout);

            Obrotro.WI.ConfigModel.UI.WIUIConfiguration wiUiConfig = UIConfig as Obrotro.WI.ConfigModel.UI.WIUIConfiguration;
            u_customScreen.Checked = wiUiConfig.AllowCustomizeLayout;

            isInitialized = true;
        }


        private void MaintainAccessibility()
        {
			// Runs after InitializeComponent so the label text has already been applied from
			// resources.
			u_screenCombo.AccessibleName = Util.UIStringsHelper.TrimAccessibleName(u_screenLabel.Text);
        }

        protected override bool ValidateInput()
        {
            return true;
        }


        protected override void UpdateConfiguration()
        {
            if (isInitialized)
            {
                // The combo is a drop-down list filled only with UILayout instances, so the cast
                // holds once an item is selected.
                UILayout layout = (UILayout) u_screenCombo.SelectedItem;
                UIConfig.SiteLayout = layout.Layout;

                Obrotro.WI.ConfigModel.UI.WIUIConfiguration wiUiConfig = (Obrotro.WI.ConfigModel.UI.WIUIConfiguration) UIConfig;
                wiUiConfig.AllowCustomizeLayout = u_customScreen.Checked;
            }
        }


        private void UpdateControlStates()
        {
            UILayout layout = (UILayout)u_screenCombo.SelectedItem;
            u_screenDesc.Text = layout.getDescription();
        }


        private Obrotro.WI.ConfigModel.UI.UIConfiguration UIConfig
        {
            get
            {
                // Resolved from the transaction on every access; the page keeps no copy of the
                // configuration.
                UIConfiguration uiConfig = ((WIConfiguration)(object)m_configTransaction.Configuration).UIConfiguration;
                return uiConfig;
            }
        }


        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            // Order matters: the description follows the new selection first, then the
            // configuration is updated, then the base page sees the change.
            UpdateControlStates();

            UpdateConfiguration();
            base.PageDataChanged (sender, e);
        }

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

        #region WinForms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverallPage));
            this.u_screenLabel = new System.Windows.Forms.Label();
            this.u_screenCombo = new System.Windows.Forms.ComboBox();
            this.u_customScreen = new System.Windows.Forms.CheckBox();
            this.u_flowPane = new System.Windows.Forms.FlowLayoutPanel();
            this.u_screenPane = new System.Windows.Forms.Panel();
            this.u_descGroupBox = new System.Windows.Forms.GroupBox();
            this.u_screenDesc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_flowPane.SuspendLayout();
            this.u_screenPane.SuspendLayout();
            this.u_descGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_screenLabel
            // 
            resources.ApplyResources(this.u_screenLabel, "u_screenLabel");
            this.u_screenLabel.Name = "u_screenLabel";
            // 
            // u_screenCombo
            // 
            resources.ApplyResources(this.u_screenCombo, "u_screenCombo");
            this.u_screenCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_screenCombo.Name = "u_screenCombo";
            this.u_screenCombo.SelectedIndexChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_customScreen
            // 
            resources.ApplyResources(this.u_customScreen, "u_customScreen");
            this.u_customScreen.Name = "u_customScreen";
            this.u_customScreen.UseVisualStyleBackColor = true;
            this.u_customScreen.CheckedChanged += new System.EventHandler(this.PageDataChanged);
            // 
            // u_flowPane
            // 
            resources.ApplyResources(this.u_flowPane, "u_flowPane");
            this.u_flowPane.Controls.Add(this.u_screenPane);
            this.u_flowPane.Controls.Add(this.u_descGroupBox);
            this.u_flowPane.Controls.Add(this.u_customScreen);
            this.u_flowPane.Name = "u_flowPane";
            // 
            // u_screenPane
            // 
            this.u_screenPane.Controls.Add(this.u_screenCombo);
            this.u_screenPane.Controls.Add(this.u_screenLabel);
            resources.ApplyResources(this.u_screenPane, "u_screenPane");
            this.u_screenPane.Name = "u_screenPane";
            // 
            // u_descGroupBox
            // 
            resources.ApplyResources(this.u_descGroupBox, "u_descGroupBox");
            this.u_descGroupBox.Controls.Add(this.u_screenDesc);
            this.u_descGroupBox.Name = "u_descGroupBox";
            this.u_descGroupBox.TabStop = false;
            // 
            // u_screenDesc
            // 
            this.u_screenDesc.AccessibleName = null;
            this.u_screenDesc.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_screenDesc, "u_screenDesc");
            this.u_screenDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_screenDesc.Multiline = true;
            this.u_screenDesc.Name = "u_screenDesc";
            this.u_screenDesc.TruncatedToolTipText = null;
            this.u_screenDesc.UntruncatedToolTipText = null;
            // 
            // OverallPage
            // 
            this.Controls.Add(this.u_flowPane);
            this.Name = "OverallPage";
            resources.ApplyResources(this, "$this");
            this.u_flowPane.ResumeLayout(false);
            this.u_flowPane.PerformLayout();
            this.u_screenPane.ResumeLayout(false);
            this.u_descGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
