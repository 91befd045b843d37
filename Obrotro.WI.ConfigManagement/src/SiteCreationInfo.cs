using System;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;

namespace Obrotro.WI.ConfigManagement
{
    /// <summary>
    /// Wraps everything required to create and/or modify an existing DeliveryServices site.
    /// </summary>
    /// <remarks>
    /// This class is intentionally left mutable (non-readonly) so that the object can be modified by user input.
    /// Subscribers to the change events are notified when the values change.   
    /// </remarks>
    public class SiteCreationInfo
    {
        /// <summary>
        /// The type of site we want to create.
        /// </summary>
        private SiteType type;

        /// <summary>
        /// The root path of the site we want to create/modify.
        /// </summary>
        private string path;

        /// <summary>
        /// The iis web site that path belongs to.
        /// </summary>
        private IISSite webSite;

        /// <summary>
        /// Specifies whether the site should be made the default site for hosting content.  Only used when creating a new 
        /// website not a Desktop Application Consolidation site or PNA site.  Default value is false.  
        /// </summary>
        private bool makeDefault;
       
        /// <summary>
        /// The authentication point to use for this site.
        /// </summary>
        private AuthPoint authPoint;

        /// <summary>
        /// Creates an empty SiteCreationInfo. The caller should subscribe to the change events 
        /// before making any modifications.
        /// </summary>
        public SiteCreationInfo()
        {
            //Do nothing
        }

        #region events
        /// <summary>
        /// Signals that the <see cref="Type"/> property has changed value.
        /// </summary>
        public event InfoChangedArgs TypeChanged;

        /// <summary>
        /// Signals that the <see cref="WebSite"/> property has changed value.
        /// </summary>
        public event InfoChangedArgs WebSiteChanged;

        /// <summary>
        /// Signals that the <see cref="Path"/> property has changed value.
        /// </summary>
        public event InfoChangedArgs PathChanged;

        /// <summary>
        /// Signals that the <see cref="MakeDefault"/> property has changed value.
        /// </summary>
        public event InfoChangedArgs MakeDefaultChanged;
        #endregion

        #region public CRUD properties
        /// <summary>
        /// Gets or sets the <see cref="SiteType"/> of site which is to be created. Triggers the <see cref="TypeChanged"/> event.
        /// </summary>
        public SiteType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                // Setting the same value again raises no event. Handlers run synchronously within
                // the setter.
                if (this.type != value)
                {
                    this.type = value;
                    if (TypeChanged != null)
                    {
                        TypeChanged();
                    }
                }
            }
        }

        /// <summary>
        ///  Gets or sets the <see cref="IISSite"/> instance that the delivery-services site is to be added to.
        ///  Triggers the <see cref="WebSiteChanged"/> event.
        /// </summary>
        public IISSite WebSite
        {
            get
            {
                return webSite;
            }
            set
            {
                // Change is detected by reference, so a different IISSite object with the same ID
                // still raises WebSiteChanged.
                if ((object)this.webSite != (object)value)
                {
                    this.webSite = value;
                    if (WebSiteChanged != null)
                    {
                        WebSiteChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the path of site to be created/modified.
        /// </summary>
        /// <value>Trailing '/' characters are removed.</value>
        /// <value>Triggers the <see cref="PathChanged"/> event.</value>
        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                if (value != null)
                {
                    // Only forward slashes are trimmed, so "a/b//" becomes "a/b", while
                    // backslashes are kept. Comparing after trimming means "x/" and "x" count as
                    // the same value and raise no event.
                    value = value.TrimEnd('/');
                }

                if (this.path != value)
                {
                    this.path = value;
                    if (PathChanged != null)
                    {
                        PathChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether site being created should be made default site. 
        /// Only applies when creating a new site with type WebInterface, i.e not a Desktop Application Consolidation site or PNA site.
        /// Triggers the <see cref="MakeDefaultChanged"/> event.
        /// </summary>
        public bool MakeDefault
        {
            get
            {
                return this.makeDefault;
            }
            set
            {
                if (this.makeDefault != value)
                {
                    this.makeDefault = value;
                    if (MakeDefaultChanged != null)
                    {
                        MakeDefaultChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the authentication point to use.
        /// </summary>
        public AuthPoint AuthPoint
        {
            get { return authPoint; }
            // Unlike the other properties, this raises no change event and is not part of Valid,
            // so a site can be valid with no auth point.
            set { authPoint = value; }
        }
        #endregion
        #region public properties
        /// <summary>
        /// Indicates that all properties have been specified such that a site creation command could be issued
        /// for the options held in this object.
        /// </summary>
        public bool Valid
        {
            get
            {
                // An Unknown site type is never valid, whatever the other settings are.
                if (type == SiteType.WI || type == SiteType.DAC || type == SiteType.PNA)
                {
                    // An empty path counts as valid here; only null is rejected.
                    if (webSite != null && path != null)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        #endregion

        #region helper methods
        /// <summary>
        /// Ensures that the given URI does not have any slashes on the end, regenerating the uri without them if neccassry.
        /// </summary>
        private Uri StripURLSlashes(Uri uri)
        {
            if (uri != null)
            {
                string uriString = uri.ToString();

                string uriTrimmed = uriString.TrimEnd('/');
                Uri uri2 = null;
                if (Uri.TryCreate(uriTrimmed, UriKind.RelativeOrAbsolute, out uri2))
                    uri = uri2;
            }
            return uri;
        }
        #endregion
    }
}
