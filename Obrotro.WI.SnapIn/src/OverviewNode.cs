/*
 * Scope node that shows the overview form and turns the MMC Refresh verb into a refresh of the
 * site list. Its only view description hosts OverviewControl inside FormViewBase. OnRefresh raises
 * the snap-in's RefreshSites event, which the control handles by rebuilding its list.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ManagementConsole;

using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.ConfigManagement;


namespace Obrotro.WI.SnapIn
{
    public class OverviewNode : ScopeNode
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public OverviewNode()
            : base(true)
        {
            // Configure the Refresh verb to be available in the UI
            this.EnabledStandardVerbs = StandardVerbs.Refresh;

            this.DisplayName = Strings.WIForms_OverviewNode_DisplayName;

            // The same index for the normal and selected states keeps the icon unchanged when the
            // node is selected.
            ImageIndex = 2;
            SelectedImageIndex = 2;

            FormViewDescription fvd = new FormViewDescription();
            fvd.DisplayName = "OverviewNode";
            fvd.ControlType = typeof(OverviewControl);
            fvd.ViewType = typeof(FormViewBase);
            ViewDescriptions.Add(fvd);
            // Index 0 is the only view added above.
            ViewDescriptions.DefaultIndex = 0;


            this.HelpTopic = "wi-admin-wrapper-gransden.html";
        }

        protected override void OnRefresh(AsyncStatus status)
        {
            // The cast expects this node to belong to a MainSnapIn.
            MainSnapIn snapin = (MainSnapIn)SnapIn;

            snapin.RaiseRefreshSites();
        }

        #endregion
    }
}
