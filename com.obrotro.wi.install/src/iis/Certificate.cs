using System;
using System.Security.Cryptography;
using com.obrotro.wi.install.logging;
using System.Security.Cryptography.X509Certificates;
using System.Security.AccessControl;
using System.Security;
using Microsoft.Win32;
using java.util;

namespace com.obrotro.wi.install.iis
{
	/// <summary>
	/// Wraps one X509 certificate together with the name of the LocalMachine store it was found in.
	/// Instances come only from fromWebServer, which returns null when no certificate matches.
	/// </summary>
	public class Certificate
	{
		private X509Certificate2 cert;
		
		private string storeName;
		private Certificate(X509Certificate2 c, string storeName)
		{
			if ((c == null))
			{
				// A null certificate is rejected here, so every other method can use cert without
				// checking it.
				throw new java.lang.IllegalArgumentException("Certificate cannot be null");
			}
			
			this.cert = c;
			this.storeName = storeName;
		}
		
		public virtual string getThumbprint()
		{
			return this.cert.Thumbprint;
		}
		
		public virtual string getStoreName()
		{
			return this.storeName;
		}

		public virtual void setStoreName(string storeName) {
			this.storeName = storeName;		
		}
		
		private const string COMMON_NAME_PF = "CN=";
		
		public virtual string getCommonName()
		{
			string commonName = null;
			string cName = this.cert.SubjectName.Name;
			// Only the first "CN=" in the subject is used. For "CN=portal.example, O=Example" the
			// result is "portal.example". For a subject with no CN at all, the result is null.
			int cnIndex = cName.IndexOf(COMMON_NAME_PF);
			if (cnIndex != -1)
			{
				int cnStartIndex = cnIndex + COMMON_NAME_PF.Length;
				// The common name may or may not be the last
				// element in the string.  We want to scan for
				// a comma and assume that the common name ends
				// there, if it is present.
				int cnEndIndex = cName.IndexOf(",", cnStartIndex);
				if (cnEndIndex == -1)
				{
					// No comma, read to the end of the string
					commonName = cName.Substring(cnStartIndex);
				}
				else
				{
					// The end index is exclusive, so the comma is left out. Spaces inside the
					// value are kept as they are.
					commonName = cName.Substring(cnStartIndex, cnEndIndex - cnStartIndex);
				}
			}
			return commonName;
		}
		

		/// <summary>* Returns an ACL for the key pair associated with this certificate.  The ACL
		/// is returned as a CryptoKeySecurity object which, according to
		/// MSDN, contains an ACL.</summary>
		
		public virtual CryptoKeySecurity getKeyPermissions()
		{
			return getKeyContainerInfo().CryptoKeySecurity;
		}

		/// <summary>* Sets the ACL for the key pair associated with this certificate.  The
		/// parameter is a CryptoKeySecurity object.  According to MSDN,
		/// this contains an ACL.</summary>
		
		public virtual void setKeyPermissions(CryptoKeySecurity cks)
		{
			// The ACL is applied by reopening the existing machine key container by its unique
			// name with CryptoKeySecurity set. The provider object itself is never used after
			// construction.
			CspParameters cp = new CspParameters();
			// Certificate private keys for IIS sites live in the machine key store. Without this
			// flag the lookup would go to the current user's store.
			cp.Flags = CspProviderFlags.UseMachineKeyStore;
			cp.KeyContainerName = getKeyContainerInfo().UniqueKeyContainerName;
			cp.CryptoKeySecurity = cks;
			new RSACryptoServiceProvider(cp);
		}
		
		/// <summary>* Private utility method for retrieving the certificate's key
		/// container info.  This only works if the certificate uses an
		/// RSACryptoServiceProvider.</summary>
		
		private CspKeyContainerInfo getKeyContainerInfo()
		{
			// Keys that are not held by an RSACryptoServiceProvider have no CspKeyContainerInfo,
			// so both key permission methods throw for them.
			if ((cert.PrivateKey is RSACryptoServiceProvider) == false)
			{
				throw new java.lang.UnsupportedOperationException("This certificate does not support key permissions");
			}
			RSACryptoServiceProvider csp = (RSACryptoServiceProvider) cert.PrivateKey;
			return csp.CspKeyContainerInfo;
		}
		
		/// <summary>* Factory method for initializing a Certificate object from the
		/// properties for a given IISWebServer.</summary>
		/// <param name="iisSiteId">The ID of the site for which to load the certificate</param>
		/// 
			
		public static Certificate fromWebServer(long iisSiteId)
		{
			Certificate cert = null;
			object[] hashAsStrings = null;
			string certStore = null;
			try
			{
				IISWebServer ws = IISWebServer.getWebServerObj(iisSiteId);
				hashAsStrings = ws.getArrayPropertyValue("SSLCertHash");
				certStore = ws.getStringPropertyValue("SSLStoreName");
			}
			catch (SiteLibException sle)
			{
				com.obrotro.wi.install.logging.Logger.getLogger().log(java.lang.Class.FromType(typeof(Certificate)), "Exception while attempting to obtain certificate info from IIS site " + iisSiteId + ": " + sle, MessageSeverity.WARNING);
			}

			// An empty store name or an empty hash means the site has no SSL certificate bound, so
			// null is returned rather than an exception thrown.
			if (certStore == null || certStore.Equals("") || hashAsStrings == null || hashAsStrings.Length <= 0 )
			{
				return null;
			}
			byte[] hash = convertHashToBinary(hashAsStrings);
			cert = findCert(certStore, hash);
			
			return cert;
		}
		
		/// <summary>* Converts the hash (as returned from IIS) to the format expected
		/// by the .NET search methods.</summary>
		/// <param name="hashString">The array of strings corresponding to the characters
		/// in the hash.</param>
		
		private static byte[] convertHashToBinary(object[] hashString)
		{
			byte[] ret = new byte[hashString.Length];
			for (int i = 0; i < hashString.Length; i++)
			{
				ret[i] = System.Byte.Parse((string)hashString[i], System.Globalization.NumberStyles.HexNumber);
			}
			return ret;
		}
		
		/// <summary>* Given the name of a certificate store and a hash, searches for
		/// a certificate with the matching hash.  If found, creates
		/// a Certificate object.</summary>
		/// <param name="storeName">The name of the certificate store. </param>
		/// 
		
		
		private static Certificate findCert(string storeName, byte[] certHash)
		{
			Certificate cert = null;
			// The store is always opened under LocalMachine. A store name that does not exist
			// there gives an empty collection, so the result is null.
			X509Store store = new X509Store(storeName, StoreLocation.LocalMachine);
			try
			{
				store.Open(OpenFlags.ReadOnly);
				X509Certificate2Collection certsToSearch = store.Certificates;
				// The loop does not stop at the first match. If the same hash occurs more than
				// once, the last match wins.
				for (int i = 0; i < certsToSearch.Count; i++)
				{
					X509Certificate2 testCert = certsToSearch[i];
					if (areHashesEqual(certHash, testCert.GetCertHash()))
					{
						cert = new Certificate(testCert, storeName);
					}
				}
			}
			finally
			{
				// Closes the store even when opening it or reading from it throws.
				store.Close();
			}
			return cert;
		}
		
		/// <summary>* Utility method for testing the equality of two binary hashes.</summary>
		
		private static bool areHashesEqual(byte[] h1, byte[] h2)
		{
			// Arrays of different lengths never compare equal, so the loop below cannot run past
			// the end of h2.
			if (h1.Length != h2.Length)
			{
				return false;
			}
			for (int i = 0; i < h1.Length; i++)
			{
				if (h1[i] != h2[i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
