namespace Obrotro.WI.ConfigModel.PNAClient
{
    /// <summary>
    /// Base class for that can be user settable or not.
    /// </summary>
    public abstract class UserSettable
    {
        /// <summary>
        /// Both flags start false, so each owner sets Modifiable and ForceDefault explicitly.
        /// </summary>
        protected UserSettable()
        {
        }

        /// <summary>
        /// Whether the url can be set by user
        /// </summary>
        public bool Modifiable
        {
            get;
            set;
        }

        /// <summary>
        /// Whether to use the property value from client default
        /// </summary>
        public bool ForceDefault
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Handles redirectable url requests.
    /// </summary>
    public class RedirectableURL : UserSettable
    {
        private URL url;

        public RedirectableURL(PNAClientConfiguration configurationRoot) 
        {
            // The URL is not forced to SSL, so for a relative URL the scheme follows the parent's
            // UseHTTPS.
            url = new URL(configurationRoot, false);
        }

        /// <summary>
        /// Set the protocol of the relative URL based on UseHTTPS of parent object
        /// </summary>
        /// <param name="useHTTPS">UseHTTPS parameter of parent object</param>
        internal void SetRelativeProtocol(bool useHTTPS) 
        {
            url.SetRelativeProtocol(useHTTPS);
        }

        /// <summary>
        /// Determines whether the URL is Relative or absolute
        /// </summary>
        public bool IsRelative
        {
            get
            {
                return url.IsRelative;
            }
        }

        /// <summary>
        /// Whether to redirect requests to FileName specified at this URL. Default is false.
        /// </summary>
        public bool RedirectNow
        {
            get;
            set;
        }

        /// <summary>
        /// Path on the server to which we will redirect
        /// </summary>
        public string FullUrl
        {
            get
            {
                return url.FullUrl;
            }
            set
            {
                url.FullUrl = value;
            }
        }

        /// <summary>
        /// Name of the file to redirect, not including a path.
        /// </summary>
        public string FileName
        {
            get
            {
                return url.FileName;
            }
            set
            {
                url.FileName = value;
            }
        }
    }

    /// <summary>
    /// Handles refresh policy.
    /// </summary>
    public class RefreshPolicy
    {
        public RefreshPolicy()
        {
            // Initialize parameters
            OnApplicationLaunch = new UserSettableBoolean();

            OnApplicationEnumeration = new UserSettableBoolean();

            Poll = new Polling();
        }

        /// <summary>
        /// Stores whether to refresh configuration file when click an application
        /// </summary>
        public UserSettableBoolean OnApplicationLaunch
        {
            get;
            private set;
        }
        /// <summary>
        /// Stores whether to refresh configuration file during application enumeration
        /// Note that if both OnApplicationLaunch and OnApplicationEnumeration are false, regenerated configuration will never be used. 
        /// </summary>
        public UserSettableBoolean OnApplicationEnumeration
        {
            get;
            private set;
        }
        /// <summary>
        /// Stores whether to use polling and how often to refresh configuration file when enabled.
        /// Note that if both OnApplicationLaunch and OnApplicationEnumeration are false  and polling is disabled, the regenerated configuration file will never be used. 
        /// The default configuration file was generated during agent start stage will be used.
        /// </summary>
        public Polling Poll
        {
            get;
            private set;
        } 
    }
}
