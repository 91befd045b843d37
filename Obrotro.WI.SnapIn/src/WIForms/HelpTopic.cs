using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.WIForms
{
    /// <summary>
    /// Summary for HelpTopic
    /// </summary>
    public enum HelpTopic
    {
        /// <summary>
        /// Inherit
        /// </summary>
        inherit,

        /// <summary>
        /// defaultPage
        /// </summary>
        [HelpTopicFile("wi-admin-wrapper-gransden.html")]
        defaultPage,

        /// <summary>
        /// addEditFarm
        /// </summary>
        [HelpTopicFile("wi-add-server-farm-gransden.html")]
        addEditFarm,

        /// <summary>
        /// advancedFarmSettings
        /// </summary>
        [HelpTopicFile("wi-specify-advanced-settings-gransden.html")]
        advancedFarmSettings,

        /// <summary>
        /// alternateAddress
        /// </summary>
        [HelpTopicFile("wi-configure-address-translation-gransden.html")]
        alternateAddress,

        /// <summary>
        /// clientSideProxy
        /// </summary>
        [HelpTopicFile("wi-edit-client-side-proxy-gransden.html")]
        clientSideProxy,        

        /// <summary>
        /// configureFarm
        /// </summary>
        [HelpTopicFile("wi-configure-settings-all-servers-gransden.html")]
        configureFarm,

        /// <summary>
        /// configuringAuthentication
        /// </summary>
        [HelpTopicFile("wi-authenticate-wrapper-gransden.html")]
        configuringAuthentication,

        /// <summary>
        /// customizingUserExperience
        /// </summary>
        [HelpTopicFile("wi-customize-appearance-users-gransden.html")]
        customizingUserExperience,

        /// <summary>
        /// dmzSettings
        /// </summary>
        [HelpTopicFile("wi-configure-alternate-address-gransden.html")]
        dmzSettings,

        /// <summary>
        /// faultTolerance
        /// </summary>
        [HelpTopicFile("wi-configure-fault-tolerance-gransden.html")]
        faultTolerance,

        /// <summary>
        /// gatewaySettings
        /// </summary>
        [HelpTopicFile("wi-configure-gateway-settings-gransden.html")]
        gatewaySettings,      
        
        /// <summary>
        /// gettingStarted
        /// </summary>
        [HelpTopicFile("wi-get-started-wrapper-gransden.html")]
        gettingStarted,

        /// <summary>
        /// loadBalancing
        /// </summary>
        [HelpTopicFile("wi-enable-load-balancing-gransden.html")]
        loadBalancing,

        /// <summary>
        /// manageClientDeployment
        /// </summary>
        [HelpTopicFile("wi-manage-plugin-deployment-gransden.html")]
        manageClientDeployment,

        /// <summary>
        /// manageFarms
        /// </summary>
        [HelpTopicFile("wi-manage-server-farms-gransden.html")]
        manageFarms,

        /// <summary>
        /// passwordSettings
        /// </summary>
        [HelpTopicFile("wi-configure-password-settings-explicit-gransden.html")]
        passwordSettings,

        /// <summary>
        /// secureClientAccess
        /// </summary>
        [HelpTopicFile("wi-manage-secure-access-gransden.html")]
        secureClientAccess,

        /// <summary>
        /// workspaceControl
        /// </summary>
        [HelpTopicFile("wi-configure-workspace-control-gransden.html")]
        workspaceControl
    }
}
