using System;

namespace Obrotro.WI.ConfigModel.Client
{
    /// <summary>
    /// The property of this class which is defaulted with Auto  will be used
    /// while rendering the base URL template specific to App-V.
    /// </summary>
    public class InstallCaptionConfiguration
    {
        internal const string defaultShowInstallCaption = "Auto";

        private string showInstallCaption = defaultShowInstallCaption;

        public InstallCaptionConfiguration()
        {
        }

        public String ShowInstallCaption
        {
            get { return this.showInstallCaption; }
            set {  showInstallCaption = value;  }
        }
    }
}
