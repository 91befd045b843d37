using System;

using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth
{
    /// <summary>
    /// A class to support testing for the purpose of the list of domains.
    /// </summary>
    public class DomainsPurpose
    {
        internal static readonly DomainsPurpose Selection = new DomainsPurpose(Strings.ManageAuth_DomainsSelection);
        internal static readonly DomainsPurpose Restriction = new DomainsPurpose(Strings.ManageAuth_RestrictedDomains);
        internal static readonly DomainsPurpose Empty = new DomainsPurpose(Strings.ManageAuth_DomainsEmpty);
        internal static readonly DomainsPurpose PrePopulated = new DomainsPurpose(Strings.ManageAuth_DomainsPrePopulated);

        /// <summary>
        /// Set only by the private constructor, so each instance always carries one of the four
        /// resource strings.
        /// </summary>
        private String m_DomainsPurpose = "";

        private DomainsPurpose(String purpose)
        {
            this.m_DomainsPurpose = purpose;
        }

        /// <summary>
        /// Returns a string value of this domains purpose.
        /// </summary>
        /// <returns>The native string value of this domains purpose.</returns>
        public override String ToString()
        {
            return m_DomainsPurpose;
        }
    }
}
