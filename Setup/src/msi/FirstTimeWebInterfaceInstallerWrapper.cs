namespace com.obrotro.wi.install.msi {
	using System;
	using Logger = com.obrotro.wi.install.logging.Logger;
	using MessageSeverity = com.obrotro.wi.install.logging.MessageSeverity;
	using ActionEnvironment = com.obrotro.wi.install.ActionEnvironment;
	using SiteLibException = com.obrotro.wi.install.SiteLibException;
	using Options = com.obrotro.wi.install.cli.Options;
	using RegistryUtil = com.obrotro.wi.install.registry.RegistryUtil;
	
	/// <summary>
	/// Runs the installer package with the transform for the current culture, then applies any
	/// extra options it left in the registry and removes them.
	/// </summary>
	public class FirstTimeWebInterfaceInstallerWrapper : WebInterfaceInstallerWrapper
	{
		
		/// <exception cref="SiteLibException" />
        public virtual void  run(bool interactive, ActionEnvironment actEnv)
        {
            if (actEnv == null)
            {
                throw new java.lang.IllegalArgumentException("actEnv cannot be null");
            }
			 
            // This stays null if base.run throws, so the finally block then leaves the registry
            // untouched.
            System.String originalExtraParamValue = null;
			
			// The culture must be chosen before this point. Changing it later does not affect the
			// transform.
			System.String transformPath = getTransformPath(actEnv.getCurrentCulture());

			// Without a matching transform the package runs with no TRANSFORMS property.
			if (transformPath != null) {
                addProperty("TRANSFORMS", transformPath);
            }

			try
			{
				// call the superclass method to actually set off the Web Interface MSI
				//
				base.run(interactive);
			
				// now we are restarted we must look in the registry (new in 2.0 via autorun)
				// and run any wi setup actions we still need to
				// we must do this in the new installer so that we can use the assemblies
				// and all of the details in the app.config file etc.
				
				// we can only do this:
				// AFTER the MSI has been run with a new extra parameters
				// BEFORE we clear the extra parameters
				//
				originalExtraParamValue = RegistryUtil.getExtraParameters();
				
				// if we don't have any extra options, don't bother
				if (originalExtraParamValue != null)
				{
					// this may result in the VETOs being thrown
                    Options options = new Options(originalExtraParamValue, actEnv);
					
					Logger.getLogger().log(this, "Extra options added by this MSI run were:", MessageSeverity.INFO);
					Logger.getLogger().log(this, options.ToString(), MessageSeverity.INFO);
					
					// this may throw SiteLibExceptions or VetoExceptions
					options.actOn(actEnv);
				}
			}
			finally
			{
				// we've tried running the extra options
				// so we don't want to try again in case of error
				// 
				if (originalExtraParamValue != null)
				{
					// The extra options are deleted even when acting on them failed, so a failing
					// option is not retried on the next run.
					RegistryUtil.deleteExtraParameters();
				}
				
			}
        }

        private string getTransformPath(System.Globalization.CultureInfo culture) {
            string transformPath = null;
			// The lookup is by neutral culture name, such as "de". A name that is not listed means no
			// transform.
			string transformFileExt = (string) TRANSFORM_CULTURES.get(culture.Name);
			if (transformFileExt != null) {
                string msiDir = new System.IO.FileInfo(getMsiFile()).Directory.FullName;
                // For example, a package in C:\setup with the value "de" gives
                // C:\setup\WebInterface_de.mst.
                string transform = msiDir + @"\WebInterface_" + transformFileExt + ".mst";
                if (System.IO.File.Exists(transform)) {
                    transformPath = transform;        
                } else {
                    // A missing file is only logged, and the install goes on without a transform.
                    Logger.getLogger().log(this, "Expected to find transform at " + transform + " but it did not exist", MessageSeverity.WARNING);
                }
            }

            return transformPath;
        }
        
		/// <summary>
		/// The transform of each supported culture but English, the package's own language.
		/// </summary>
		private static readonly java.util.Map TRANSFORM_CULTURES = new java.util.HashMap();
		
		static FirstTimeWebInterfaceInstallerWrapper()
		{
			System.String[] cultures = new System.String[]{"de", "es", "fr", "it", "ja", "ko", "pt", "zh"};
			for (int i = 0; i < cultures.Length; i++)
			{
				TRANSFORM_CULTURES.put(cultures[i], cultures[i]);
			}
		}
	}
}
