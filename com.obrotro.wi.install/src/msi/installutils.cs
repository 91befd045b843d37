using System;
using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.registry;
using com.obrotro.wi.util;
using WindowsInstaller;

namespace com.obrotro.wi.install.msi
{
	/// <summary>
	/// Static helpers over the Windows Installer automation object for finding related product
	/// installations, reading their properties and classifying them for upgrade.
	/// </summary>
	public class InstallUtils
	{
		public const String WI_UPGRADE_CODE = "{6D776606-160F-428F-8852-BDFBEC55CDB9}";
		public const String WI_PRODUCT_CODE = "{EEC9F265-100F-46EB-895C-76E21482E070}";

		private static readonly Installer installerObj;

		private const String PRE40WI_UPGRADE_CODE = "{FA3474F9-F2F5-4998-9661-F6C09A703AD5}";
		private const String TURNKEY_WI_UPGRADE_CODE = "{C05CE041-63DB-4467-B777-9FCB30013CA2}";

		private const String NFUSE_JAR_COMPONENT = "{911F7A03-F3B1-4EF5-BAD6-170E5A2DB9E8}";
		private const String SITE_MGMT_TOOL_COMPONENT = "{2337EE14-FC0F-D3E8-74E6-5171CFBEF8FA}";

		/// <summary>
		/// Set to 4.5 in the static constructor; installations below this are counted as
		/// unsupported rather than upgradeable.
		/// </summary>
		private static readonly VersionNumber MIN_SUPPORTED_VERSION;

		/**
		 * Returns a list of VersionNumber objects representing product versions found
		 * that we can upgrade from
		 * @throws SiteLibException
		 */
		public static java.util.List getUpgradeableInstallations()
		{
			java.util.List installations = new java.util.ArrayList();
			java.util.Iterator i = getInstalledVersionsOf(WI_UPGRADE_CODE).iterator();
			while (i.hasNext())
			{
				InstalledProduct product = (InstalledProduct)i.next();
				// Only versions in the half-open range [4.5, current) qualify, so the running
				// version itself and anything newer are never offered for upgrade.
				if (product.version.compareTo(MIN_SUPPORTED_VERSION) >= 0 && product.version.compareTo(com.obrotro.wi.Version.getVersionNumber()) < 0)
				{
					//We can upgrade from this installation. Add it to the list
					Logger.getLogger().log(java.lang.Class.FromType(typeof (InstallUtils)), "Found old installation with product code " + product.productCode + " and version " + product.version, MessageSeverity.INFO);
					var installation = new OldInstallation();
					installation.setProductCode(product.productCode);
					installation.setVersion(product.version);
					installation.setProductName(product.productName);
					installations.add(installation);
				}
			}
			return installations;
		}

		/**
		 * @return A version number representing the most recent version installed
		 */
		public static VersionNumber getMostRecentInstalledVersionOf(String upgradeCode)
		{
			java.util.List allInstalledProducts = getInstalledVersionsOf(upgradeCode);
			var mostRecentProductFound = new VersionNumber("0.0.0.0");
			var i = allInstalledProducts.iterator();
			while (i.hasNext())
			{
				InstalledProduct prod = (InstalledProduct)i.next();
				// Strictly greater, so with equal versions the first one found is kept.
				if (prod.version.compareTo(mostRecentProductFound) > 0)
					mostRecentProductFound = prod.version;
			}
			return mostRecentProductFound;
		}

		/**
		 * Returns true if any of the unsupported products are installed. The unsupported products
		 * are 4.0 and Turnkey 4.0. We check these all through UpgradeCodes.
		 * @return true, if any unsupported WI products are currently installed
		 * @throws SiteLibException
		 */
		public static bool getUnsupportedProductsInstalled()
		{
			var i = getInstalledVersionsOf(WI_UPGRADE_CODE).iterator();
			InstalledProduct prod;
			while (i.hasNext())
			{
				prod = (InstalledProduct)i.next();
				if (prod.version.compareTo(MIN_SUPPORTED_VERSION) < 0)
					return true;
			}
			//Check for 40wi
			java.util.List pre40wi = getInstalledVersionsOf(PRE40WI_UPGRADE_CODE);
			if (!pre40wi.isEmpty())
				return true;

			//Check for Turnkey 40wi
			var j = getInstalledVersionsOf(TURNKEY_WI_UPGRADE_CODE).iterator();
			while (j.hasNext())
			{
				prod = (InstalledProduct)j.next();
				// A Turnkey product counts only if this component has a path; a null path,
				// including one caused by a COM failure, is treated as absent.
				if (getComponentPath(prod.productCode, NFUSE_JAR_COMPONENT) != null)
					return true;
			}
			return false;
		}

		/**
		 * Returns the (full) installation path of a specified component of a product installation
		 */
		public static String getComponentPath(String productCode, String component)
		{
			String retval = null;
			try
			{
				retval = installerObj.get_ComponentPath(productCode, component);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				Logger.getLogger().log(java.lang.Class.FromType(typeof (InstallUtils)), "COM exception while obtaining path for component " + component + " of product " + productCode + "; " + e.Message,
									   MessageSeverity.WARNING);
			}
			return retval;
		}

		/**
		 * @return True if we have installed WI Common Files
		 */
		public static bool commonFilesInstalled()
		{
			return getComponentPath(WI_PRODUCT_CODE, SITE_MGMT_TOOL_COMPONENT) != null;
		}


		/// <summary>
		/// Reads a named product property through the installer; returns null and logs a warning on
		/// a COM error.
		/// </summary>
		public static String getProductInfo(String productCode, String attribute)
		{
			String retval = null;
			try
			{
				retval = installerObj.get_ProductInfo(productCode, attribute);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				Logger.getLogger().log(java.lang.Class.FromType(typeof (InstallUtils)), "COM exception while obtaining value of attribute '" + attribute + "' for product " + productCode + "; " + e.Message,
									   MessageSeverity.WARNING);
			}
			return retval;
		}

		/// <summary>
		/// Collects every product related to the upgrade code. Products whose name or version
		/// cannot be read or parsed are skipped, and a failed enumeration yields an empty list, so
		/// this never throws.
		/// </summary>
		private static java.util.List getInstalledVersionsOf(String upgradeCode)
		{
			java.util.List products = new java.util.ArrayList();
			try
			{
				StringList relProds = (StringList)installerObj.get_RelatedProducts(upgradeCode);
				System.Collections.IEnumerator enumer = relProds.GetEnumerator();
				while (enumer.MoveNext())
				{
					String productCode = (String)enumer.Current;
					try
					{
						String prodName = getProductInfo(productCode, "InstalledProductName");
						String versionString = getProductInfo(productCode, "VersionString");
						// A null version string throws here, and the product is then skipped by
						// the catch below.
						VersionNumber version = parseVersionString(versionString);
						products.add(new InstalledProduct(productCode, version, prodName));
					}
					catch (Exception e)
					{
						Logger.getLogger().log(java.lang.Class.FromType(typeof (InstallUtils)), "Can't understand MSI information for product " + productCode + ": " + e.StackTrace + "; ignoring and continuing",
											   MessageSeverity.WARNING);
					}
				}
			}
			catch (Exception e)
			{
				Logger.getLogger().log(java.lang.Class.FromType(typeof (InstallUtils)), "Can't enumerate MSI installations with upgrade code " + upgradeCode + ": " + e.StackTrace + "; ignoring and continuing",
									   MessageSeverity.WARNING);
			}
			return products;
		}

		private static VersionNumber parseVersionString(String v)
		{
			// Remove anything from a '#' onwards from the version string
			var vindex = v.IndexOf('#');
			if (vindex != -1)
				v = v.Substring(0, vindex);
			// First, try to parse the version string as an MSI version number. If it's
			// 4.6.x.x or higher, we want to return it
			var tempVersionNum = new VersionNumber(v, 3);
			if (tempVersionNum.getComponent(0) > 4 || (tempVersionNum.getComponent(0) == 4 && tempVersionNum.getComponent(1) >= 6))
				return tempVersionNum;
			// Otherwise, it is less than 4.6, so don't parse it as an MSI version number
			return new VersionNumber(v, 2);
		}

		#region java.lang.Object Methods
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		public override String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		/// <summary>
		/// Creates the installer automation object once, shared by all the static methods.
		/// </summary>
		static InstallUtils()
		{
			installerObj = new WindowsInstaller.Installer();
			MIN_SUPPORTED_VERSION = new VersionNumber(4, 5);
		}
		#endregion

		#region Nested type: InstalledProduct
		private class InstalledProduct
		{
			public String productCode;
			public VersionNumber version;
			public String productName;

			public InstalledProduct(String productCode, VersionNumber version, String productName)
			{
				this.productCode = productCode;
				this.version = version;
				this.productName = productName;
			}

			public virtual object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			public override String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
		#endregion
	}
}
