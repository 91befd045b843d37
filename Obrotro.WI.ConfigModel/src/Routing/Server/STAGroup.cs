namespace Obrotro.WI.ConfigModel.Routing.Server
{
    using System.Collections;

    /// <summary >
    /// Specifies a group of STAs (IP addresses on farm servers to which this Web Client should talk, identified
    /// as URLs here, port may optionally be specified).
    ///</summary>
    public class STAGroup
    {

        internal const bool DEFAULT_USE_LOAD_BALANCING = false;
        // The minimum time for which any remote STA will be considered
        // down (i.e. should *never* be used as an XML server),
        // and 1 hour in seconds (the default).
        internal const int BYPASS_DURATION_UNIT = 60;
        /// <summary>
        /// 1 * 60 * 60 = 3600 seconds, that is one hour.
        /// </summary>
        internal const int DEFAULT_BYPASS_DURATION = 1 * 60 * 60;

        #region Constructors
        /// <summary >
        /// Has to be declared explicitly so we can create the STA list
        ///</summary>
        public STAGroup()
        {
            // Initialise the remaining properties
            UseLoadBalancing = DEFAULT_USE_LOAD_BALANCING;
            // BypassDuration is not checked against the 60-second unit, so any value can be set.
            BypassDuration = DEFAULT_BYPASS_DURATION;
            staURLs = new ArrayList();
        }
        #endregion

        #region Parameters
        /// <summary>
        /// Gets or sets a value which specifies whether load balancing should be turned on for
        /// this STA group.  If true, STA URLs are used in a random fashion to attempt to
        /// spread the load across the servers in the farm.
        /// </summary>
        public virtual bool UseLoadBalancing { get; set; }

        /// <summary>
        /// Gets or sets the number of seconds for which any server marked
        /// as down by the software should be excluded from the active
        /// servers.  Generally one hour.  Minimum 60.
        /// </summary>
        public virtual int BypassDuration { get; set; }

        /// <summary>
        /// Gets or sets the rules (URLs) which make up a given STA
        /// group (i.e. which servers).  Each string in the collection is
        /// a fully fledged URL name (protocol, host name, port and
        /// path of a valid STA server are all specified).
        /// </summary>
        public virtual IEnumerable STAURLs {
            get {
                return staURLs;
            }
            set {
                ArrayList newURLs = new ArrayList();

                // Items that are not strings throw InvalidCastException and leave the old list in
                // place.
                foreach (string URL in value)
                {
                    newURLs.Add(URL);
                }
                staURLs = newURLs;
            }
        }

        #endregion

        #region Fields

        private ArrayList staURLs;

        #endregion
    }
}
