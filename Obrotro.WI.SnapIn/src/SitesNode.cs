using Obrotro.WI.ConfigModel;

using Microsoft.ManagementConsole;
using Access = Microsoft.ManagementConsole.Advanced;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn
{
    /// <summary>
    /// Scope node for one group of sites. The SiteType given at construction picks the display name
    /// and icon, and it cannot change afterwards.
    /// </summary>
    public  class SitesNode : ScopeNode
    {
        #region Constructors

        public SitesNode(SiteType siteType)
            : base(true)
        {
            _siteType = siteType;

            // Only Refresh is enabled. The node reacts to it by asking the snap-in to reload the
            // site list, and does no work of its own.
            this.EnabledStandardVerbs = StandardVerbs.Refresh;
            // A SiteType other than these three leaves DisplayName and the image indexes at their
            // defaults.
            switch (siteType)
            {
                case SiteType.WI:
                    DisplayName = Strings.WIForms_SitesNode_XenAppWebSites;
                    // Image indexes point into the snap-in's image list. Normal and selected use
                    // the same image, so the icon does not change on selection.
                    ImageIndex = 0;
                    SelectedImageIndex = 0;
                    break;
                case SiteType.DAC:
                    DisplayName = Strings.WIForms_SitesNode_XenDesktopSites;
                    ImageIndex = 3;
                    SelectedImageIndex = 3;
                    break;
                case SiteType.PNA:
                    DisplayName = Strings.WIForms_SitesNode_XenAppServicesSites;
                    ImageIndex = 1;
                    SelectedImageIndex = 1;
                    break;
            }

            // Workaround for a bug in the MMC framework where, even after we say to use a FormView, when the user right-clicks on this ScopeNode in
            // the scope pane, the resulting menu contains "Taskpad View...". Have to set a ViewDescription to prevent this from happening. 
            FormViewDescription viewDescription = new FormViewDescription();
            viewDescription.DisplayName = "SitesNode";
            viewDescription.ControlType = typeof(SitesControl);
            viewDescription.ViewType = typeof(FormViewBase);
            ViewDescriptions.Add(viewDescription);
            ViewDescriptions.DefaultIndex = 0;

            HelpTopic = "wi-admin-wrapper-gransden.html";
        }   

        #endregion

        #region Properties

        public SiteType SiteType
        {
            get { return _siteType; }
        }

        /// <summary>
        /// No code here reads or sets this value. It is left for other code to say which site URL
        /// should start out selected.
        /// </summary>
        public string InitialSelectedSiteUrl
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /*
         * Callback from the base class when the user asks to refresh this Sites node.
         */
        protected override void OnRefresh( AsyncStatus status )
        {
            // The cast assumes this node always lives inside MainSnapIn. Any other host throws
            // InvalidCastException.
            MainSnapIn snapIn = (MainSnapIn) SnapIn;
            // The status object is not used. Completion of the refresh is up to whatever handles
            // RaiseRefreshSites.
            snapIn.RaiseRefreshSites( );
        }

        #endregion

        #region Private variables

        private SiteType _siteType;

        #endregion
    }
}
