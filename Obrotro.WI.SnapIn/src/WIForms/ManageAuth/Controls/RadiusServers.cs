/*
 * A managed list view with an address column and a port column. The address column stretches to
 * fill whatever width the port column leaves.
 */
namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Obrotro.WI.SnapIn.Forms.Controls.ManagedList;

    public class RadiusServers : AERUDManagedListView
    {
        private ColumnHeader u_address;
        private ColumnHeader u_port;
        private IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadiusServers"/> class.
        /// </summary>
        public RadiusServers()
            : base()
        {
            InitializeComponent();
            // Replaces any columns already on the inner list view with these two, in
            // address-then-port order.
            u_ListView.Columns.Clear();
            u_ListView.Columns.Add(u_address);
            u_ListView.Columns.Add(u_port);
            this.UseShortcutKeySet = ShortcutKeySet.KEYLIST_AERU;
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RadiusServers));
            this.u_address = new ColumnHeader();
            this.u_port = new ColumnHeader();
            this.SuspendLayout();
            // 
            // u_ListView
            // 
            resources.ApplyResources(this.u_ListView, "u_ListView");
            this.u_ListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            // 
            // u_address
            // 
            resources.ApplyResources(this.u_address, "u_address");
            // 
            // u_port
            // 
            resources.ApplyResources(this.u_port, "u_port");
            // 
            // RadiusServers
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "RadiusServers";
            this.Resize += new EventHandler(this.RadiusServers_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Adjust size of the columns.
        /// </summary>
        /// <param name="sender">The object which call this function.</param>
        /// <param name="e">The parameter of an EventHandler function.</param>
        private void RadiusServers_Resize(object sender, EventArgs e)
        {

            // Example: a list width of 300 and a port width of 80 give an address width of 300 -
            // (80 + 4) = 216.
            u_address.Width = u_ListView.Width - (u_port.Width + 4);
        }
    }
}
