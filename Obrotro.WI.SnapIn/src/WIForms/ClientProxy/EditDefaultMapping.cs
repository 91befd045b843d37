using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Obrotro.WI.SnapIn.WIForms;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Routing.Client;

namespace Obrotro.WI.SnapIn.WIForms.ClientProxy
{
    /// <summary>
    /// Edit proxy, shows the default client proxy settings
    /// Inherits from BasicForm
    /// </summary>
    public class EditDefaultMapping : BasicForm
    {
        /// <summary>
        /// The item that OK writes back to; it is changed directly, so Cancel leaves it untouched
        /// only because nothing is written before validation passes.
        /// </summary>
        ClientProxyListViewItem m_LVI;
        Configuration m_config;
        ProxySpecCtrl u_ProxySpecCtrl;
        
        /// <summary>
        /// The required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor for form
        /// </summary>
        /// <param name="lvi">the rule currently being used by the form</param>
        /// <param name="config">the configuration that this form will modify</param>
        public EditDefaultMapping(ClientProxyListViewItem lvi, Configuration config) : this()
        {
                        m_LVI = lvi;
            m_config = config;
                        // Needs the designer-created control, so this runs after the chained
                        // default constructor.
                        u_ProxySpecCtrl.PopulateFromData(lvi, m_config);
        }
     
        /// <summary>
        /// Default Constructor
        /// </summary>
        public EditDefaultMapping()
        {
            InitializeComponent();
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
                        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditDefaultMapping));
            this.u_ProxySpecCtrl = new ProxySpecCtrl();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_ProxySpecCtrl
            // 
            resources.ApplyResources(this.u_ProxySpecCtrl, "u_ProxySpecCtrl");
            this.u_ProxySpecCtrl.Name = "u_ProxySpecCtrl";
            // 
            // EditDefaultMapping
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_ProxySpecCtrl);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.WI.SnapIn.WIForms.HelpTopic.clientSideProxy);
            this.Name = "EditDefaultMapping";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_ProxySpecCtrl, 0);
            this.ResumeLayout(false);

                    }
        #endregion

        /// <summary>
        /// Whenever the form is closing, if the user clicks OK,
        /// make sure the input is valid.
        /// </summary>
        /// <param name="e">Ignored</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Only OK is checked; Cancel or closing the window closes without validating or
            // saving.
            if (this.DialogResult == DialogResult.OK)
            {
                // if it is not valid, we will kill the cancellation event
                // and return the form to event loop.
                bool valid = u_ProxySpecCtrl.ValidateInput();
                if (!valid)
                {
                    // Cancelling the close keeps the dialog open so the user can correct the value
                    // shown in the warning.
                    e.Cancel = true;
                }
                else
                {
                    // Runs only after ValidateInput succeeded, which is what sets the parsed port
                    // this call writes.
                    u_ProxySpecCtrl.UpdateConfiguration(m_LVI);
                }
            }
            
            base.OnClosing(e );
        }
    }
}
