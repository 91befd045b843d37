/*
 * Works out which Java client archives to list and which entry class to use. Admin settings from
 * the deployment configuration are combined with optional user preferences. The constructor fills
 * enabledPackages once, and setPackageEnabled and setUseSeamless can change it later. getArchives
 * and getCode then read the final state, so those setters must be called before either getter.
 */
namespace com.obrotro.wi.ui
{
	
	using com.obrotro.wing;
	using com.obrotro.wi.types;
	using java.io;
	using java.util;
	
	public class JICAPackages
	{
		private java.util.Set enabledPackages;
		private bool useSeamless;
		/// <summary>
		/// Packages on this list follow only the admin's selection whenever user customization
		/// applies.
		/// </summary>
		private static readonly com.obrotro.wi.types.JavaPackage[] ADMIN_ONLY_PACKAGES;
		private static readonly System.String JICA_AUDIO = "JICA-audioN.jar";
		private static readonly System.String JICA_CDM = "JICA-cdmN.jar";
		private static readonly System.String JICA_CLIPBOARD = "JICA-clipboardN.jar";
		private static readonly System.String JICA_CONFIG_UI = "JICA-configN.jar";
		private static readonly System.String JICA_PRINTER_MAPPING = "JICA-printerN.jar";
		private static readonly System.String JICA_SECURE_ICA = "JICA-sicaN.jar";
		private static readonly System.String JICA_SSL = "sslN.jar";
		private static readonly System.String JICA_ZERO_LATENCY = "JICA-zlcN.jar";
		private static readonly System.String JICA_CORE = "JICA-coreN.jar";
		//Connection center packages
		private static readonly System.String JICA_SEAMLESS = "JICA-seamlessN.jar";
		private static readonly System.String JICA_CRYPTOJ = "cryptojN.jar";
		/// <summary>
		/// Used by getArchives to turn each enabled JavaPackage into its archive file name.
		/// </summary>
		private static readonly java.util.Map PACKAGE_MAP;
		private const System.String CLASS_CONN_CENTER = "com.obrotro.ConnectionCenter";
		private const System.String CLASS_JICA = "com.obrotro.JICA";
		
		public JICAPackages(com.obrotro.wi.config.ClientDeploymentConfiguration cdc):this(cdc, (com.obrotro.wi.ui.UserPreferences) null)
		{
		}
		
		
		/// <summary>
		/// A null cdc throws IllegalArgumentException; a null userPrefs simply turns off
		/// customization.
		/// </summary>
		public JICAPackages(com.obrotro.wi.config.ClientDeploymentConfiguration cdc, com.obrotro.wi.ui.UserPreferences userPrefs)
		{
			enabledPackages = new java.util.HashSet();
			useSeamless = false;
			if (cdc == null)
			{
				throw new java.lang.IllegalArgumentException("Client config is required");
			}
			
			// With no Java client config, the admin allows nothing, so the result is an empty
			// list.
			java.util.List allowedPackages = (cdc.getJavaClientConfig() == null) ? java.util.Collections.EMPTY_LIST : cdc.getJavaClientConfig().getSelectedPackages();
			java.util.Set customPackages = (userPrefs == null) ? null : userPrefs.getJavaClientPackages();
			// The user's package set is used only when the admin allows customization and the
			// preferences actually supply a set.
			bool customizationEnabled = cdc.getAllowCustomizeJavaPackages() && (customPackages != null);
			
			if (customizationEnabled)
			{
				//start off by enabling user's packages
				enabledPackages.addAll(customPackages);
				
				//now cross reference with the admin configured packages
				for (int i = 0; i < ADMIN_ONLY_PACKAGES.Length; i ++)
				{
					// Even when the user chose a package from this list, it is removed if the
					// admin did not allow it. It is added whenever the admin did allow it.
					com.obrotro.wi.types.JavaPackage packageType = ADMIN_ONLY_PACKAGES[i];
					
					//if it's allowed by admin, use the user's choice; otherwise disable
					if (allowedPackages.contains(packageType))
					{
						enabledPackages.add(packageType);
					}
					else
					{
						enabledPackages.remove(packageType);
					}
				}
			}
			else
			{
				//populate with the admin's list of packages
				enabledPackages.addAll(allowedPackages);
			}
		}
		
		
		/// <summary>
		/// Returns a comma-separated list. The core archive comes first, then the seamless archive
		/// if enabled, then one archive per enabled package in HashSet order, and finally the
		/// crypto archive when SECURE_ICA is on. With seamless on and no packages, the result is
		/// "JICA-coreN.jar,JICA-seamlessN.jar".
		/// </summary>
		public virtual System.String getArchives()
		{
			java.util.List result = new java.util.ArrayList();
			
			result.add(JICA_CORE);
			if (useSeamless)
				result.add(JICA_SEAMLESS);
			
			java.util.Iterator it = enabledPackages.iterator();
			while (it.hasNext())
			{
				com.obrotro.wi.types.JavaPackage jp = (com.obrotro.wi.types.JavaPackage) it.next();
				System.String archiveName = (System.String) PACKAGE_MAP.get(jp);
				result.add(archiveName);
			}
			
			if (isPackageEnabled(com.obrotro.wi.types.JavaPackage.SECURE_ICA))
				result.add(JICA_CRYPTOJ);
			
			java.lang.StringBuffer buf = new java.lang.StringBuffer();
			java.util.Iterator it2 = result.iterator();
			bool firstPass = true;
			while (it2.hasNext())
			{
				if (firstPass)
					firstPass = false;
				else
					buf.append(",");
				buf.append((System.String) it2.next());
			}
				
			return buf.ToString();
		}
		
		/// <summary>
		/// Matches the archive list: the seamless setting that adds the seamless jar also selects
		/// the connection-center class.
		/// </summary>
		public virtual System.String getCode()
		{
			return(!useSeamless)?CLASS_JICA:CLASS_CONN_CENTER;
		}
		
		public virtual bool isPackageEnabled(com.obrotro.wi.types.JavaPackage jp)
		{
			return enabledPackages.contains(jp);
		}
		
		public virtual void  setPackageEnabled(com.obrotro.wi.types.JavaPackage jp, bool enable)
		{
			if (enable)
				enabledPackages.add(jp);
			else
				enabledPackages.remove(jp);
		}
		
		public virtual bool getUseSeamless()
		{
			return useSeamless;
		}
		
		public virtual void  setUseSeamless(bool b)
		{
			useSeamless = b;
		}
	}
}
