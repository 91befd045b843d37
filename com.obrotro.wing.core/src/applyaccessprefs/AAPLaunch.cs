namespace com.obrotro.wing.core.applyaccessprefs
{
    using Resource = com.obrotro.wing.Resource;
    using Context = com.obrotro.wing.Context;
    using MPSLaunch = com.obrotro.wing.core.mpssource.MPSLaunch;
    using HashMap = java.util.HashMap;
    using AccessPrefs = com.obrotro.wing.AccessPrefs;


    /// <summary>  Acts as a decorator for an MPSLaunch object.
    /// 
    /// Created on May 1, 2002, 2:26 PM
    /// 
    /// </summary>
    /// <seealso cref="Resource">
    /// </seealso>
    /// <seealso cref="MPSLaunch">
    /// </seealso>
    public class AAPLaunch : MPSLaunch
    {
        
        /// <summary>
        /// The launch that does the real work; this class only adjusts the info it returns.
        /// </summary>
        private MPSLaunch wrappedLaunch;
        
        /// <summary>  Constructor for this decorator.
        /// 
        /// </summary>
        /// <param name="launch">The MPSLaunch object to wrap
        /// </param>
        public AAPLaunch(MPSLaunch launch)
        {
            // Rejecting null here means launch never has to check the wrapped object.
            if (launch == null)
            {
                throw new java.lang.IllegalArgumentException("AAPLaunch: constructor cannot have null argument");
            }
            this.wrappedLaunch = launch;
        }
        
        /// <summary>  This method simply wraps the launch in the MPSLaunch object.
        /// It then pulls the access prefs from the user context and updates the launch
        /// info attached to a particular session.
        /// 
        /// </summary>
		/// <exception cref="com.obrotro.wing.SourceIOException">
		/// </exception>
		/// <exception cref="com.obrotro.wing.AccessTokenException">
        /// </exception>
        /// <seealso cref="MPSLaunch.launch">
        /// </seealso>
		/// <throws>  SourceIOException </throws>
        /// <throws>  AccessTokenException </throws>
        /// <throws>  ResourceUseException </throws>
        public virtual com.obrotro.wing.CommonAppLaunchInfo launch(HashMap @params, Context env, com.obrotro.wing.AppLaunchParams appLaunchParams)
        {
            // Checked before the wrapped launch runs, so a null context never reaches it.
            if (env == null)
            {
                throw (new java.lang.IllegalArgumentException("AAPLaunch: attempting to launch with null user context"));
            }
            // The wrapped launch runs first; the preferences below overwrite what it produced, so
            // they win over its defaults.
            com.obrotro.wing.CommonAppLaunchInfo info = this.wrappedLaunch.launch(@params, env, appLaunchParams);
            AccessPrefs prefs = env.getAccessPrefs();
            // Only remote launches carry an AppLaunchInfo with these settings; other access
            // methods return the info untouched.
            if (appLaunchParams.getLaunchClientType().getAppAccessMethod() == com.obrotro.wing.types.AppAccessMethod.REMOTE)
            {
                // This cast assumes every remote launch returns an AppLaunchInfo; any other type
                // throws an invalid cast.
                com.obrotro.wing.AppLaunchInfo remAppInfo = (com.obrotro.wing.AppLaunchInfo) info;
                // Each preference is applied only when set, so a null preference keeps the value
                // the wrapped launch chose.
                if (prefs.getSeamless() != null)
                    remAppInfo.setSeamless(prefs.getSeamless().booleanValue());
                if (prefs.getAllowClearTypeRemoting() != null)
                    remAppInfo.setAllowFontSmoothing(prefs.getAllowClearTypeRemoting());
                if (prefs.getAppDisplaySize() != null)
                    remAppInfo.setDisplaySize(prefs.getAppDisplaySize());
                if (prefs.getAudioQuality() != null)
                    remAppInfo.setAudioQuality(prefs.getAudioQuality());
                if (prefs.getColorDepth() != null)
                    remAppInfo.setColorDepth(prefs.getColorDepth());
                if (prefs.getPrinterEnabled() != null)
                    remAppInfo.setClientPrintingEnabled(prefs.getPrinterEnabled());
                if (prefs.getSpecialFolderRedirectionEnabled() != null)
                    remAppInfo.setSpecialFolderRedirectionEnabled(prefs.getSpecialFolderRedirectionEnabled());
                if (prefs.getCOMPortEnabled() != null)
                    remAppInfo.setCOMPortMappingEnabled(prefs.getCOMPortEnabled());
                if (prefs.getVirtualCOMPortEnabled() != null)
                    remAppInfo.setVirtualCOMPortEnabled(prefs.getVirtualCOMPortEnabled().booleanValue());
                if (prefs.getKeyPassthroughOption() != null)
                    remAppInfo.setKeyPassthroughOption(prefs.getKeyPassthroughOption());
                if (prefs.getSmartCardAuth() != null)
                    remAppInfo.setUseSmartCardAuth(prefs.getSmartCardAuth().booleanValue());
                if (prefs.getPassthroughAuth() != null)
                    remAppInfo.setUsePassthroughAuth(prefs.getPassthroughAuth().booleanValue());
                if (prefs.getSSPIAuth() != null)
                    remAppInfo.setUseSSPIAuth(prefs.getSSPIAuth().booleanValue());
                if (prefs.getLocale() != null)
                    remAppInfo.setLocale(prefs.getLocale());
            }

            return info;
        }
    }
}
