using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.WorkspaceCtrl
{
    /// <summary>
    /// The dialog of the workspace control task: the site's reconnect options, written back to the
    /// site configuration on OK.
    /// </summary>
    public class WorkspaceCtrlForm : BasicForm
    {
        private readonly WIConfiguration m_Config;
        private readonly ReconnectOptions u_reconnectOptions = new ReconnectOptions();

        public WorkspaceCtrlForm(string siteName, WIConfiguration config)
        {
            m_Config = config;
            // Sized from the options' own size, before docking fits them to the form.
            ClientSize = new Size(u_reconnectOptions.Width + 24, u_reconnectOptions.Height + u_bottomPanel.Height + 40);
            u_reconnectOptions.Dock = DockStyle.Fill;
            Controls.Add(u_reconnectOptions);
            Controls.SetChildIndex(u_reconnectOptions, 0);
            FormDescription = Strings.Task_WI_WorkspaceCtrl_Desc;
            FormTitle = UIStringsHelper.CreateWindowTitle(Strings.Task_WI_WorkspaceCtrl_Name, siteName);
            u_reconnectOptions.PopulateFromData(config);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                u_reconnectOptions.UpdateConfiguration(m_Config);
            }
            base.OnClosing(e);
        }
    }
}
