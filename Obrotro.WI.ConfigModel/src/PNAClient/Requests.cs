namespace Obrotro.WI.ConfigModel.PNAClient
{
    /// <summary>
    /// Base class Web requests.
    /// </summary>
    public class Request
    {
        public Request(PNAClientConfiguration configRoot)
        {
            Server = new RedirectableURL(configRoot);
            // Smartcard requests always build an https URL, whatever UseHTTPS says.
            SmartcardServer = new URL(configRoot, true);
            IntegratedServer = new URL(configRoot, false);
        }

        /// <summary>
        /// URL to which general request are redirected.  
        /// </summary>
        public RedirectableURL Server
        {
            get;
            private set;
        }

        /// <summary>
        /// URL that is always redirected to using ssl and port 443.
        /// </summary>
        public URL SmartcardServer
        {
            get;
            private set;
        }

        /// <summary>
        /// URL that can always redirected to without ssl and using port 80.
        /// </summary>
        public URL IntegratedServer
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Appication Enumeration request.
    /// </summary>
    public class EnumerationRequest : Request
    {
        public EnumerationRequest(PNAClientConfiguration configRoot) : base(configRoot)
        {
            Refresh = new RefreshPolicy();
        }

        /// <summary>
        /// Stores refresh policy of application enumeration.
        /// </summary>
        public RefreshPolicy Refresh
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Handles different web requests from client to server.
    /// </summary>
    public class Requests
    {
        // web requests
        private Request resource;
        private EnumerationRequest enumeration;
        private Request reconnect;
        private Request changePassword;

        /// <summary>
        /// A contstructor create various web requests.
        /// </summary>
        public Requests(PNAClientConfiguration rootConfig)
        {
            // enumeration server needs to be modifiable by user.
            enumeration = new EnumerationRequest(rootConfig);
            enumeration.Server.Modifiable = true;
            enumeration.Server.ForceDefault = false;
            // The file name makes the URL relative, so its scheme comes from UseHTTPS.
            enumeration.Server.FileName = "enum.[FILE_FORMAT]";
            enumeration.SmartcardServer.FileName = "smartcard_enum.[FILE_FORMAT]";
            enumeration.IntegratedServer.FileName = "integrated_enum.[FILE_FORMAT]";
            enumeration.Refresh.OnApplicationEnumeration.Value = false;
            enumeration.Refresh.OnApplicationEnumeration.Modifiable = true;
            enumeration.Refresh.OnApplicationEnumeration.ForceDefault = false;
            enumeration.Refresh.OnApplicationLaunch.Value = true;
            enumeration.Refresh.OnApplicationLaunch.Modifiable = true;
            enumeration.Refresh.OnApplicationLaunch.ForceDefault = false;
            // Enumeration polls every 6 hours by default, while ConfigurationSource uses 8 hours
            // with polling off.
            enumeration.Refresh.Poll.Enabled = true;
            enumeration.Refresh.Poll.Modifiable = true;
            enumeration.Refresh.Poll.Period = 6;//the default val is 6 hours
           
            // resource server url
            resource = new Request(rootConfig);
            resource.Server.Modifiable = true;
            resource.Server.ForceDefault = false;
            resource.Server.FileName = "launch.[FILE_FORMAT]";
            resource.SmartcardServer.FileName = "smartcard_launch.[FILE_FORMAT]";
            resource.IntegratedServer.FileName = "integrated_launch.[FILE_FORMAT]";

            // reconnect server 
            reconnect = new Request(rootConfig);
            reconnect.Server.Modifiable = true;
            reconnect.Server.ForceDefault = false;
            reconnect.Server.FileName = "reconnect.[FILE_FORMAT]";
            reconnect.SmartcardServer.FileName = "smartcard_reconnect.[FILE_FORMAT]";
            reconnect.IntegratedServer.FileName = "integrated_reconnect.[FILE_FORMAT]";

            // Change-password has no smartcard or integrated endpoint; the empty names still mark
            // those URLs relative.
            changePassword = new Request(rootConfig);
            changePassword.Server.Modifiable = true;
            changePassword.Server.ForceDefault = false;
            changePassword.Server.FileName = "change_password.[FILE_FORMAT]";
            // A relative URL with an empty file name still builds a string that ends in "/".
            changePassword.SmartcardServer.FileName = "";
            changePassword.IntegratedServer.FileName = "";
        }

        /// <summary>
        /// Request for application launch.
        /// </summary>
        public Request Resource
        {
            get
            {
                return resource;
            }
        }
        /// <summary>
        /// Request for enumeration application.
        /// </summary>
        public EnumerationRequest Enumeration
        {
            get
            {
                return enumeration;
            }
        }
        /// <summary>
        /// Request for reconnecting.
        /// </summary>
        public Request Reconnect
        {
            get
            {
                return reconnect;
            }
        }
        /// <summary>
        /// Request for changing password.
        /// </summary>
        public Request ChangePassword
        {
            get
            {
                return changePassword;
            }
        }
    }
}
