/*
 * Applies a change of authentication point to a site and reports the result on the thread that
 * owns the calling control. DoPTSUpdate builds a SiteCreationInfo from the shared argument object
 * and asks the local site manager to modify the site. It records the warnings or the manager's
 * error in that same object, then queues PTSUpdateCompleted onto Sender's thread. That completion
 * step closes the progress dialog and shows an error, warning or success box. When no error
 * occurred, it also stores the new auth point into the configuration.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.WIForms.AGEURL;

namespace Obrotro.WI.SnapIn.Util
{
    public class PTSUtil
    {
        /// <summary>
        /// Shared state that goes from the caller into DoPTSUpdate and on to PTSUpdateCompleted;
        /// the update fills in Error and Warnings, and the other members are inputs.
        /// </summary>
        internal class ProtocolTransitionServiceModificationArgs
        {
            public ContainerControl Sender { get; set; }
            public LocalSiteManagerError Error { get; set; }
            public string Warnings { get; set; }
            public WIConfiguration Configuration { get; set; }
            public AuthPointAG NewAuthPoint { get; set; }
            public ModifyPTSInProgress ProgressDialogBox { get; set; }
            public AGAuthMethodCtrl AuthenticationMethodControl { get; set; }
            public string SitePath { get; set; }
            public IISSite WebSite { get; set; }
        }


        private delegate void PTSUpdateCompletedRoutine(ProtocolTransitionServiceModificationArgs arguments);

        private static SiteCreationInfo CreateSiteCreationInfo(AuthPoint authPoint, string path, IISSite website)
        {
            SiteCreationInfo siteCreationInfo = new SiteCreationInfo();
            siteCreationInfo.AuthPoint = authPoint;
            // The site type is always WI here, whatever the kind of site being changed.
            siteCreationInfo.Type = SiteType.WI;
            siteCreationInfo.Path = path;
            siteCreationInfo.WebSite = website;

	        return siteCreationInfo;
        }


        /// <summary>
        /// The object parameter fits thread-start and work-item callback signatures. Any argument
        /// not of the expected type returns at once, without closing the progress dialog.
        /// </summary>
        public static void DoPTSUpdate(object arguments)
        {
            LocalSiteManager siteManager = WIManagement.GetInstance().SiteManager;
            ProtocolTransitionServiceModificationArgs args = arguments as ProtocolTransitionServiceModificationArgs;
            if (args == null)
            {
                return;
            }

            try
            {
                SiteCreationInfo siteCreationInfo = CreateSiteCreationInfo(args.NewAuthPoint, args.SitePath, args.WebSite);
                string warnings;
                siteManager.ModifySite(siteCreationInfo, out warnings);
                args.Warnings = warnings;
            }
            catch (LocalSiteManagerException exc)
            {
                // Only LocalSiteManagerException is caught; any other exception propagates, the
                // completion step is never queued, and the progress dialog stays open.
                args.Error = exc.Error;
            }
            
            // close the dialog box
            args.Sender.BeginInvoke(new PTSUpdateCompletedRoutine(PTSUpdateCompleted), new object[] {args});
        }

        internal static bool IsWindows2003()
        {
            // Windows Server 2003 reports OS version 5.2.
            return Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 2;
        }

        private static void PTSUpdateCompleted(ProtocolTransitionServiceModificationArgs arguments)
        {
            // The progress dialog is closed before any message box is shown.
            arguments.ProgressDialogBox.Close();
            if (arguments.Error != null)
            {
                string message = Localizer.Localize(arguments.Error);
                MessageBoxHelper.ErrorBox(Strings.MessageBox_ManageAuth_PTSUpdateError_Message, message);
                    
                // On error the configuration keeps its old auth point.
                return;
            }

            if (arguments.Warnings != null)
            {
                // Any non-null Warnings value, even an empty string, shows the warning box instead
                // of the success message; the new auth point is still stored below.
                MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_PTSUpdateWarning_Message, arguments.Warnings);
            }
            else
            {
                DisplaySuccessMessage(arguments);
            }
            arguments.Configuration.AuthenticationConfiguration.AuthPoint = arguments.NewAuthPoint;
        }

        private static void DisplaySuccessMessage(ProtocolTransitionServiceModificationArgs arguments)
        {
            if (arguments.NewAuthPoint.AuthenticationMethod == AGAuthenticationMethod.SmartCardKerberos)
            {
                // A restart notice is given only for smart card Kerberos on OS version 5.2; every
                // other case gets the plain success message.
                if (IsWindows2003())
                {
                    // only windows 2003 requires a restart
                    MessageBoxHelper.InfoBox(Strings.MessageBox_ManageAuth_PTSEnableSuccess_RestartRequired_Message);

                    // display restart required
                    arguments.AuthenticationMethodControl.ShowRestartRequiredMessage();
                }
                else
                {
                    MessageBoxHelper.InfoBox(Strings.MessageBox_ManageAuth_PTSUpdateSuccess_Message);
                }
            }
            else
            {
                MessageBoxHelper.InfoBox(Strings.MessageBox_ManageAuth_PTSUpdateSuccess_Message);
            }
        }
    }
}
