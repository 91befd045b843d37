using System;

namespace Obrotro.WI.ConfigModel.PNAClient
{
    public class URL
    {
        private bool forceSSL;
        private bool isRelative;
        private string url;
        private string fileName;
        private PNAClientConfiguration parent;

        public URL(PNAClientConfiguration configurationRoot, bool alwaysUseSSL) 
        {
            parent = configurationRoot;
            forceSSL = alwaysUseSSL;
        }

        /// <summary>
        /// Set the protocol of the relative URL based on UseHTTPS of parent object
        /// </summary>
        /// <param name="useHTTPS">UseHTTPS parameter of parent object</param>
        internal void SetRelativeProtocol(bool useHTTPS) 
        {
            // A forced-SSL URL never changes the parent's UseHTTPS; any other URL writes to the
            // shared parent flag.
            if (!forceSSL)
            {
                parent.UseHTTPS = useHTTPS;
            }
        }
    
        /// <summary>
        /// Determines whether the URL is Relative or absolute
        /// </summary>
        public bool IsRelative
        {
            get
            {
                return isRelative;
            }
        }

        /// <summary>
        /// Gets or sets the complete URL.
        /// </summary>
        public string FullUrl
        {
            get
            {
                // in case the URL is relative
                if (isRelative)
                {
                    // Create it
                    string protocol = forceSSL || parent.UseHTTPS ? "https://" : "http://";
                    string path = "[SERVER_AND_PATH]";
                    return protocol + path + "/" + fileName;
                }
                else
                {
                    // return the absolute URL
                    return url;
                }
            }

            set
            {
                // Validate not null 
                if (value == null)
                {
                    throw new ArgumentNullException("value", "Should be a URL string");
                }

                // An empty string is accepted and gives an empty file name.
                url = value;

                if (value.Length > 0)
                {
                    // Extract filename
                    int pos = value.LastIndexOf('/');

                    if (pos > 0)
                    {
                        fileName = value.Substring(pos + 1);
                    }
                    else
                    {
                        throw new ArgumentException("URL contains no \"/\" character", "value");
                    }
                }
                else
                {
                    fileName = "";
                }

                isRelative = false;
            }
        }

        /// <summary>
        /// Gets or sets the http(s) request URL from this web service
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }

            set
            {
                // Validate not null 
                if (value == null)
                {
                    throw new ArgumentNullException("value", "Should be a file name");
                }

                fileName = value;

                // Now we are relative
                url = null;
                isRelative = true;
            }
        }
    }
}
