using System;
using System.Text.RegularExpressions;
using System.Text;
using System.Web;
using System.Collections.Generic;
using Obrotro.WI.SnapIn.Resources;
using System.IO;

namespace Obrotro.WI.SnapIn.Util
{
    public class Validator
    {
        public const int MAX_RADIUS_SERVERS = 512;
        public const int MAX_WINDOW_SIZE = 32767;

        const string ACCOUNT_SELF_SERVICE_PATH = "/MPMService/";

        // these chars are invalid in farm names.
        private const string CHARS_INVALID_IN_FARM_NAMES = "\\/;:.*?=<>|[]()'\"#";

        const string CONFIG_NAME_EXTENSION = "xml";
        const string HTTPS = "https://";
        const string HTTP = "http://";

        const char LOCALE_SEPARATOR = '_';
        const string LDAP = "ldap://";
        const string LDAPS = "ldaps://";

        private const string NON_ALPHANUMERIC_CHARS_VALID_IN_SITE_PATHS = "/-_ ";
        private const string NON_ALPHANUMERIC_CHARS_VALID_IN_CLIENT_NAMES = "-_";


        #region Constructor

        /// <summary>
        /// Private constructor: all methods are static and should be accessed as such
        /// </summary>
        private Validator()
        {
        }

        #endregion

        #region Server Name

        /// <summary>
        /// Check that the passed in address is a valid IP address or FQDN
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static bool IsValidServerName(string address)
        {
            // An IPv4 or IPv6 address or any valid DNS name passes. A single-label name such as
            // "server" passes too.
            UriHostNameType type = Uri.CheckHostName(address);
            return (type != UriHostNameType.Unknown);
        }

        /// <summary>
        /// Check that the string is a Fully Qualified Name i.e. at least one "." and no other
        /// special characters except "-" (those are allowed in host names)
        /// </summary>
        /// <param name="fqdn">The string to be checked for fully qualified nature</param>
        /// <returns></returns>
        public static bool IsValidFQDN(string fqdn)
        {
            bool valid = true;
            // splitting along "." will change "abc." into {"abc", ""}.  Hence,
            // currently names ending or beginning with "." will fail this check
            char[] sep = new char[1] { '.' };
            // The string is trimmed before splitting. A leading, trailing or doubled dot makes an
            // empty label and fails.
            string[] parts = fqdn.Trim().Split(sep);

            string matchPattern =@"^[\da-zA-Z-]+$";

            // if string contains at least 1 "."
            if (parts.Length > 1 && parts.Length < 128) {
                foreach (string str in parts)
                {
                    if (str.Length == 0 || str.Length > 63 || str.StartsWith("-") ||
                        !Regex.IsMatch(str, matchPattern)
                       ) {
                        valid = false;
                        break;
                    }
                }
            }
            else {
                // String does not contain a '.' so cannot be a valid FQDN
                valid = false;
            }

            return valid;
        }
        #endregion

        #region URL

        /// <summary>
        /// Valid if the User provides a complete base URL <para/>
        /// or a well-formed relative URL.
        /// </summary>
        /// <param name="url">the URL to be validated</param>
        /// <returns></returns>
        public static bool IsValidBaseOrRelativeURL(string url)
        {
            // check is Base URL first, then relative url
            bool isBaseUrl = IsValidBaseURL(url);
            // Relative strings pass too, so plain text with no scheme such as "abc" is accepted.
            bool isRelativeUrl = Uri.IsWellFormedUriString(url, UriKind.Relative);

            return (isBaseUrl || isRelativeUrl) ? true : false;
        }
        
        /// <summary>
        /// Validate if the URL contains a filename
        /// </summary>
        /// <param name="url">the URL to be validated</param>
        /// <returns> <code>true</code> if the final portion of the URL is a valid filename,
        ///           <code>false</code> otherwise</returns>
        public static bool IsFileNameInURL(string url)
        {
            bool hasFileName = false;
            int lastSlashIndex = url.LastIndexOf('/');
            int lastDotIndex = url.LastIndexOf('.');

            // Having no slash, or a slash as the last character, falls back to looking for any dot
            // anywhere in the string.
            if (lastSlashIndex == -1 || lastSlashIndex == (url.Length - 1))
            {
                hasFileName = (lastDotIndex != -1);
            }
            else
            {
                // if there's a 'dot' in the URL, and the dot comes after the slash
                // and if the slash isn't the last character in the URL, then
                // the URL contains a valid filename, so return true - now to check if
                // the file name is proper.

                // also need to make sure that whats after this final slash isn't 
                // a '.' - if so, this isn't a file name. This would happen if the
                // URL was like http://www.host.example/foo.bar/foobar.jpg, where 'foobar.jpg'
                // is the actual file name and 'foo.bar' is a directory
                hasFileName = (lastDotIndex > lastSlashIndex) &&
                              (url[lastSlashIndex + 1] != '.');
            }

            // if the '.' is the last character, so it can't actually have a filename
            hasFileName = hasFileName && (lastDotIndex != (url.Length - 1));

            return hasFileName;
        }

        /// <summary>
        /// Check the validity of the given URL string
        /// </summary>
        /// <param name="url">server name representing the all-zone Uri</param>
        /// <returns></returns>
        public static bool IsValidBaseURL(string url)
        {
            bool isValid = false;
            Uri uri = null;

            // check for http prefix as well
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                // Only http and https are accepted, so ftp and file URIs are rejected.
                isValid = (uri.Scheme == Uri.UriSchemeHttp ||
                           uri.Scheme == Uri.UriSchemeHttps);
            }

            return isValid;
        }

        #endregion

        #region Domain checks

        /// <summary>
        /// Valid if: <para/>
        /// the string is not empty (""), <para/>
        /// the string contains no spaces, <para/>
        /// the string is not longer than 67 characters, <para/>
        /// the string does not begin or end with "-", <para/>
        /// the string contains only letters, digits, "-" and ".".
        /// </summary>
        /// <param name="domain">the Domain string to check</param>
        public static bool IsValidDomain(string domain)
        {
            bool isValid = false;

            // Must begin or end with no dashes
            if ( domain.Length > 0
                && domain.Length <= 67
                && domain.IndexOf( " " ) < 0
                && domain.IndexOf( "-" ) != 0
                && domain.IndexOf( "-" ) != domain.Length - 1
                && !Regex.Match( domain, "[^a-zA-Z0-9-.]" ).Success )
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// Valid if: <para/>
        /// the string is a valid domain
        /// the string does not contain an "@" char
        /// </summary>
        /// <param name="upnSuffix">the UPN Suffix string to validate</param>
        public static bool IsValidUPNSuffix(string upnSuffix)
        {
            bool isValid = false;

            // An '@' fails before the domain rules are applied.
            if (upnSuffix.IndexOf("@") < 0)
                isValid = Validator.IsValidDomain(upnSuffix);

            return isValid;
        }

        /// <summary>
        /// Valid if: <para/>
        /// the string is not empty after trimming
        /// </summary>
        /// <param name="context">the LDAP search context string to validate</param>
        public static bool IsValidContext(string context)
        {
            return context.Trim().Length > 0;
        }

        /// <summary>
        /// Valid if: <para/>
        /// the Server URL has a 'ldap(s)://' prefix, <para/>
        /// the Server URL has a valid host name or IP address, <para/>
        /// the Server URL has either no port and no path, or a valid port number. <para/>
        /// <para/>
        /// Example:  <code>ldaps://ldapserver.corp.example:636/</code> <para/>
        /// </summary>
        /// <param name="serverURL">the URL string to be validated</param>
        /// <returns><code>true</code> if valid LDAP URL, <code>false</code> otherwise</returns>
        public static bool IsValidLDAPServerURL(string serverURL)
        {
            bool isValid = false;
            if (serverURL.ToLower().StartsWith(Validator.LDAP) || 
                    serverURL.ToLower().StartsWith(Validator.LDAPS))
            {
                string query = "://";
                // The scheme test ignores case, but IndexOf here is case sensitive. Since "://"
                // has no letters, the two agree.
                int serverStartIndex = serverURL.IndexOf(query) + query.Length;
                int port = 0;
                string uri = "";
                // if the url contains only one ':' that would be the separater 
                // after the scheme else there is a ":" in the server name or
                // specified the port after the server name.
                if (serverURL.IndexOf(":") == serverURL.LastIndexOf(":")) {
                    uri = serverURL.Substring(serverStartIndex);
                    // removing the unnecessory "/" at the end if 1
                    char[] invalidChars = new char[] { '/' };
                    uri = uri.TrimEnd(invalidChars);

                    // since no port is present
                    isValid = !uri.Contains("/");
                }
                else {
                    uri = UIStringsHelper.SplitAddressPort(
                            serverURL.Substring(serverStartIndex), out port);
                    if (port > -1) {
                        isValid = true;
                    }
               }

                if (isValid) {
                    isValid = IsValidServerName(uri);
                }
            }

            return isValid;
        }

        /// <summary>
        /// Validates if the farm name has any of the chars '\/;:.*?=<>|[]()'"#' in it.
        /// </summary>
        /// <param name="farmName">the farm name string to be validated</param>
        /// <returns>true if valid farm Name and false otherwise</returns>
        public static bool IsValidFarmName(string farmName)
        {
            char[] chars = Validator.CHARS_INVALID_IN_FARM_NAMES.ToCharArray();
            // '.' is among the invalid characters, so a farm name with dots is rejected.
            int index = farmName.IndexOfAny(chars);

            return (index < 0);
        }

        /// <summary>
        /// Return true if this is a valid account self-service URL, which is an absolute
        /// https URL whose host is a fully qualified domain name
        /// </summary>
        /// <param name="url">The URL to check validity for</param>
        /// <returns>Whether the URL is a valid account self-service URL</returns>
        public static bool IsValidAccountSelfServiceURL(string url)
        {
            // Must be well-formed
            bool isValid = false;
            Uri extractedUri;
            if (Uri.TryCreate(url, UriKind.Absolute, out extractedUri))
            {
                // Only https is allowed, and the host must be a name with dots. An IP address
                // fails IsValidFQDN only when a label begins with a digit and... it fails when the
                // label count is wrong.
                isValid = ( extractedUri.Scheme == Uri.UriSchemeHttps ) && Validator.IsValidFQDN( extractedUri.Host );
            }

            return isValid;
        }
        #endregion

        #region Site Path and URL validation

        /// <summary>
        /// Normalise the site path so that it is easiwr for the server to manage.
        /// (Remove multiple slashes etc)
        /// 
        /// If, any character is encoded like a space " " should be converted to %20 by the caller 
        /// </summary>
        /// <param name="path">The raw path string user input</param>
        /// <returns>The normalised path with leading and trailing / </returns>
        public static string NormaliseSitePath(string path)
        {
            // Remove the individual bits of the path by splitting on /
            string[] parts = path.Trim().Split('/');

            // now build a normalised path.
            StringBuilder normalised = new StringBuilder( );
            // The result always starts and ends with '/'. For example, " //a//b " becomes "/a/b/",
            // and an empty input becomes "/".
            normalised.Append("/");
            foreach (string part in parts)
            {
                if (part.Length > 0)
                {
                    normalised.Append(part);
                    normalised.Append("/");
                }
            }

            return normalised.ToString();
        }

        public static string NormaliseAndEncodeSiteURL(string url)
        {
            // Encoding comes after normalising, so a space inside a segment becomes %20 in the
            // result.
            return HttpUtility.UrlPathEncode(NormaliseSitePath(url));
        }
        /// <summary>
        /// Validate that the passed in path is comprised of only alpha numeric chars, "-",
        /// "_" (underscore), " " (space) and "/"
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsValidSitePath(string path)
        {
            return IsValidBasicLatinStringString(path,NON_ALPHANUMERIC_CHARS_VALID_IN_SITE_PATHS);
        }

        /// <summary>
        /// Validate that the passed in name is valid, also appending the extension if
        /// not there. Updates the reference passed in.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool IsValidClientConfigName(ref string name)
        {
            bool valid = true;
            string[] parts = name.Split('.');

            // Examples: "cfg" becomes "cfg.xml", "cfg.XML" becomes "cfg.xml", and "cfg.txt" or
            // "a.b.xml" is invalid.
            switch (parts.Length)
            {
                case 1:
                    // Temp name, append extension
                    name = parts[0] + '.' + CONFIG_NAME_EXTENSION;
                    break;
                case 2:
                    if (parts[1] != CONFIG_NAME_EXTENSION)
                    {
                        if (parts[1].ToLower() == CONFIG_NAME_EXTENSION)
                        {
                            // replace extension
                            name = parts[0] + '.' + CONFIG_NAME_EXTENSION;
                        }
                        else
                        {
                            valid = false;
                        }
                    }
                    break;
                default:
                    valid = false;
                    break;
            }

            if (valid)
            {
                // Now validate the file name portion...
                valid = IsValidBasicLatinStringString(parts[0],NON_ALPHANUMERIC_CHARS_VALID_IN_CLIENT_NAMES);
            }

            return valid;
        }


        private static bool IsValidBasicLatinStringString( string toTest, string additionalChars )
        {
            bool valid = true;
            foreach ( char c in toTest )
            {
                // The c > 127 test rejects non-ASCII letters and digits that Char.IsLetterOrDigit
                // would otherwise accept. An empty string passes.
                if ( c > 127 || !Char.IsLetterOrDigit( c ) && additionalChars.IndexOf( c ) == -1 )
                {
                    valid = false;
                    break;
                }
            }

            return valid;
        }

        #endregion

        #region Port Validation

        /// <summary>
        /// The following criteria needs to be met before a port can be considered valid:<para/>
        /// a) The port number is not empty (""), <para/>
        /// b) Port number contains no alphabets or whitespaces, and<para/>
        /// c) Port number is greater or equal to 1.
        /// d) Port number not greater than 65535. 
        /// </summary>
        /// <param name="port">the port number string to validate</param>
        /// <param name="portNum">the parsed port number, or -1 if it could not be parsed</param>
        /// <returns>True if valid and False otherwise</returns>
        public static bool IsValidPortNumber(string port, out int portNum)
        {
            port = port.Trim();
            portNum = -1;
            // A parse failure leaves portNum at -1, which the range check rejects. Values that do
            // not fit in an int also fail to parse.
            try {
                portNum = int.Parse(port);
            }
            catch { }
            return Validator.IsValidPortNumber(portNum);
        }

        /// <summary>
        /// The following criteria needs to be met before a port can be considered valid:<para/>
        /// a) Port number is greater or equal to 1, and<para/>
        /// b) Port number not greater than 65535.
        /// </summary>
        /// <param name="port">the port number to validate</param>
        /// <returns>True if valid and False otherwise</returns>
        public static bool IsValidPortNumber(int portNum)
        {
            bool valid;
            // The range 1 to 65535 matches the 16-bit TCP and UDP port space. Port 0 is rejected.
            if (portNum >= 1 && portNum <= 65535)
            {
                valid = true;
            }
            else
            {
                valid = false;
            }

            return valid;
        }
        #endregion

        #region Locale Validation

        /// <summary>
        /// The following criteria needs to be met before a Locle can be considered valid:<para/>
        /// a) Characters accepted in all the three sections of the locale is same as JVM accepts.<para />
        /// b) In valid characters is not empty or null<para />
        /// The following details are taken from JVM Spec:<para />
        /// Locales matching the pattern language_country_variant <para />
        /// Language codes consist of two lower case letters, 
        /// as defined by ISO-639 <see href="http://www.ics.uci.edu/pub/ietf/http/related/iso639.txt" />
        /// Note there should not be any digits in the code <para />
        /// Country codes consist of two upper case letters, 
        /// as defined by ISO-3166 <see href="http://www.iso.org/iso/en/prods-services/iso3166ma/index.html" />
        /// Note there should not be any digits in the code <para />
        /// The variant field is truly variant, and there are no rules for how to define one
        /// Its valid characters are A-Z, a-z, 0-9, _, . and @ <para />
        /// If a variant is defined, then the country has to be defined and also the language
        /// </summary>
        /// <param name="locale"></param>
        /// <returns></returns>
        public static bool IsValidLocale(string locale)
        {
            char[] sep = new char[1] { Validator.LOCALE_SEPARATOR };
            bool isValid = false;

            if (locale.Length > 0)
            {
                // Splitting stops at 3 parts, so any further '_' stays in the variant. For
                // example, "en_US_a_b" has the variant "a_b", which is allowed.
                string[] localeArray = locale.Split(sep, 3);
                // Validate the language code using ISO639
                isValid = ContainsAlphaOnly(localeArray[0]) && !(UIStringsHelper.IsTrimmedEmpty(localeArray[0]));

                if (isValid && localeArray.Length > 1)
                {
                    // Validate the country code
                    isValid = ContainsAlphaOnly(localeArray[1]) && !(UIStringsHelper.IsTrimmedEmpty(localeArray[1]));
                }

                if (isValid && localeArray.Length > 2)
                {
                    // Validate the variant
                    // A-Z, a-z, 0-9, _, . and @ are valid chars and not empty
                    isValid = !(Regex.IsMatch(localeArray[2].Trim(), @"[^a-zA-Z0-9_\.@]")) && 
                              !(UIStringsHelper.IsTrimmedEmpty(localeArray[2]));
                }
            }
            return isValid;
        }

        private static bool ContainsAlphaOnly(string str)
        {
            return !(Regex.IsMatch(str, @"[^a-zA-Z]"));
        }

        /// <summary>
        /// Checks if the given path is a valid path
        /// </summary>
        public static bool IsValidPath(string path)
        {
            bool isValidPath = false;

            if (!string.IsNullOrEmpty(path))
            {
                List<char> tempInvalidChars = new List<char>(Path.GetInvalidFileNameChars());
                // Backslash is taken out of the invalid set so that paths with folders pass. '/'
                // and ':' stay invalid, so a drive letter path is rejected.
                tempInvalidChars.Remove('\\'); // we need to be able to at least check relative paths
                isValidPath = path.IndexOfAny(tempInvalidChars.ToArray()) < 0;
            }

            return isValidPath;
        }
        #endregion
    }
}
