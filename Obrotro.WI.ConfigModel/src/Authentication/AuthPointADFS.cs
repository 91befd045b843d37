/*
 * Authentication point for ADFS. It holds a return URL, a cookie path and a global log-off flag.
 * Each constructor sets only its own arguments, so the other fields keep their initial values.
 */
using System;

namespace Obrotro.WI.ConfigModel.Authentication
{
    public class AuthPointADFS : AuthPoint
    {
        private string m_returnURL;
        private string m_cookiePath;
        /// <summary>
        /// Starts as true through the constant. A constructor that does not take globalLogOff
        /// leaves it true.
        /// </summary>
        private Boolean m_globalLogOff = defaultGlobalLogOff;

        internal const Boolean defaultGlobalLogOff = true;

        public AuthPointADFS()
        {
        }

        public AuthPointADFS(Boolean globalLogOff)
        {
            this.m_globalLogOff = globalLogOff;
        }

        /// <summary>
        /// GlobalLogOff stays at its default of true here.
        /// </summary>
        public AuthPointADFS(string returnURL, string cookiePath)
        {
            this.m_returnURL = returnURL;
            this.m_cookiePath = cookiePath;
        }

        public string ReturnURL
        {
            get { return this.m_returnURL; }
            set { this.m_returnURL = value; }
        }

        public string CookiePath
        {
            get { return this.m_cookiePath; }
            set { this.m_cookiePath = value; }
        }

        public Boolean GlobalLogOff
        {
            get { return this.m_globalLogOff; }
            set { this.m_globalLogOff = value; }
        }
    }
}
