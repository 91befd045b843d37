using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;
namespace Obrotro.WI.SnapIn.WIForms.ClientConnection
{
    public class PersistentUrls : BasicPropertyPage
    {
        private const string PAGE_ID = "WISnapIn:CLIENTCONNECTION:PERSISTENTURLS";
        private ITransaction<WIConfiguration> m_ConfigTransaction;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private TLabel u_PersistentUrlsAssistiveText;
        private GroupBox groupBox1;
        private CheckBox u_AllowBookmarks;

        /// <summary>
        /// For designer support
        /// </summary>
        public PersistentUrls() : base(PAGE_ID)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Create a new 'persistent urls' page.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="configTransaction">Object containing all the configurable parts of the Web Interface</param>
        public PersistentUrls(CategoryPage parent, ITransaction<WIConfiguration> configTransaction)
            : base(parent, PAGE_ID)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            m_ConfigTransaction = configTransaction;
            // Must follow the assignment above, since populating reads the configuration through
            // the transaction.
            PopulateFromData();
        }

        #region Page activate and validate
        public override bool PageValidate(EditorNavigation navigation)
        {
            bool ok = true;

            switch (navigation)
            {
                case EditorNavigation.Undefined:
                case EditorNavigation.Ok:
                case EditorNavigation.Apply:
                    // Values are written back only when validation passes and the navigation is
                    // Ok, Apply or Undefined; any other navigation skips both and returns true.
                    ok = ValidateInput();

                    if (ok)
                        UpdateConfiguration();
                    break;
            }

            return ok;
        }
        #endregion

        #region Controller overrides

        /// <summary>
        /// Populate the controls on this page from the provided configuration
        /// </summary>
        private void PopulateFromData()
        {                
            // Overrides the designer default of checked, so the page always shows the stored value
            // and never the default. Setting it raises CheckedChanged, which can mark the page
            // dirty while it is being built.
            u_AllowBookmarks.Checked = Config.EnablePassthroughURLs;
        }

        /// <summary>
        /// Updates the provided configuration object with the values
        /// in controls on this page.
        /// </summary>
        protected override void UpdateConfiguration()
        {
            // The only value this page writes back to the configuration.
            Config.EnablePassthroughURLs = u_AllowBookmarks.Checked;
        }

        //When we are dealing with multi select logic, all related controllers have to use this logic.
        private WIConfiguration Config
        {
            // Each access reads the current configuration from the transaction and is never
            // cached.
            get { return m_ConfigTransaction.Configuration; }
        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersistentUrls));
            this.u_PersistentUrlsAssistiveText = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.u_AllowBookmarks = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_PersistentUrlsAssistiveText
            // 
            this.u_PersistentUrlsAssistiveText.AccessibleName = null;
            this.u_PersistentUrlsAssistiveText.BackColor = System.Drawing.SystemColors.Control;
            this.u_PersistentUrlsAssistiveText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_PersistentUrlsAssistiveText, "u_PersistentUrlsAssistiveText");
            this.u_PersistentUrlsAssistiveText.Multiline = true;
            this.u_PersistentUrlsAssistiveText.Name = "u_PersistentUrlsAssistiveText";
            this.u_PersistentUrlsAssistiveText.TruncatedToolTipText = null;
            this.u_PersistentUrlsAssistiveText.UntruncatedToolTipText = null;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.u_AllowBookmarks);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // u_AllowBookmarks
            // 
            resources.ApplyResources(this.u_AllowBookmarks, "u_AllowBookmarks");
            this.u_AllowBookmarks.Checked = true;
            this.u_AllowBookmarks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_AllowBookmarks.Name = "u_AllowBookmarks";
            this.u_AllowBookmarks.UseVisualStyleBackColor = true;
            this.u_AllowBookmarks.CheckedChanged += new System.EventHandler(this.u_AllowBookmarks_CheckedChanged);
            // 
            // PersistentUrls
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.u_PersistentUrlsAssistiveText);
            this.Name = "PersistentUrls";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private void u_AllowBookmarks_CheckedChanged(object sender, EventArgs e)
        {
            // Any change to the checkbox marks the page as needing to be saved.
            IsDirty = true;
        }
    }

}
