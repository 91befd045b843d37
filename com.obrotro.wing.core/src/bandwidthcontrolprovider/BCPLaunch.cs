/*
 * Decorates an MPSLaunch so that a remote launch first goes through the wrapped launch and then
 * has its audio quality, colour depth and client printing overwritten from the bandwidth profile
 * in the user's access preferences. BandwidthControlProvider installs one around each resource's
 * launch behavior, and a launch whose access method is not remote gets the wrapped result back
 * untouched.
 */
namespace com.obrotro.wing.core.bandwidthcontrolprovider
{
    using System;
    using CommonAppLaunchInfo = com.obrotro.wing.CommonAppLaunchInfo;
    using AccessTokenException = com.obrotro.wing.AccessTokenException;
    using AppLaunchInfo = com.obrotro.wing.AppLaunchInfo;
    using Context = com.obrotro.wing.Context;
    using Resource = com.obrotro.wing.Resource;
    using SourceIOException = com.obrotro.wing.SourceIOException;
    using MPSLaunch = com.obrotro.wing.core.mpssource.MPSLaunch;
    using HashMap = java.util.HashMap;
    using BandwidthProfile = com.obrotro.wing.types.BandwidthProfile;

    /// <summary>  Wraps the MPSLaunch object and simply does the bandwidth-profile-based SP processing
    /// after it launches the application thru the MPS.
    /// 
    /// </summary>
    /// <seealso cref="Resource">
    /// </seealso>
    /// <seealso cref="MPSLaunch">
    /// </seealso>
    public class BCPLaunch : MPSLaunch
    {
        
        /// <summary>
        /// Wrapped launch that does the actual launch; the constructor refuses null for it.
        /// </summary>
        public MPSLaunch mpslaunch;
        
        public BCPLaunch(MPSLaunch m)
        {
            if (m == null)
            {
                throw new java.lang.IllegalArgumentException("BCPLaunch: constructor cannot have null argument");
            }
            mpslaunch = m;
        }
        /// <summary>  This method wraps the launch in the MPSLaunch object.
		/// 
		/// </summary>
		/// <exception cref="com.obrotro.wing.SourceIOException">
		/// </exception>
		/// <exception cref="com.obrotro.wing.AccessTokenException">
		/// </exception>
		/// <seealso cref="MPSLaunch.launch">
        /// </seealso>
        /// <throws>  AccessTokenException  </throws>
        /// <throws>  SourceIOException  </throws>
        /// <throws>  ResourceUseException  </throws>
        public virtual com.obrotro.wing.CommonAppLaunchInfo launch(HashMap @params, Context env, com.obrotro.wing.AppLaunchParams appLaunchParams)
        {
            if (env == null)
            {
                throw (new java.lang.IllegalArgumentException("BCPLaunch: cannot launch with null context"));
            }
            // The wrapped launch runs first so that the settings below override whatever it put
            // into the launch info.
            CommonAppLaunchInfo info = mpslaunch.launch(@params, env, appLaunchParams);
            BandwidthProfile profile = env.getAccessPrefs().getBandwidthProfile();
            if (appLaunchParams.getLaunchClientType().getAppAccessMethod() == com.obrotro.wing.types.AppAccessMethod.REMOTE)
            {
                // A remote launch must yield an AppLaunchInfo for this cast to succeed.
                AppLaunchInfo remoteAppInfo = (AppLaunchInfo) info;
                // The profile is stored even when null; only the derived settings below are
                // skipped in that case.
                remoteAppInfo.setBandwidthProfile(profile);
                if (profile != null)
                {
                    // Only HIGH gets high audio and true colour; every other profile, MED_HIGH
                    // included, gets audio OFF and COLOR_HIGH.
                    if (profile == BandwidthProfile.HIGH)
                    {
                        remoteAppInfo.setAudioQuality(com.obrotro.wing.types.AudioQuality.HIGH);
                        remoteAppInfo.setColorDepth(com.obrotro.wing.types.ColorDepth.COLOR_TRUE);
                    }
                    else
                    {
                        remoteAppInfo.setAudioQuality(com.obrotro.wing.types.AudioQuality.OFF);
                        remoteAppInfo.setColorDepth(com.obrotro.wing.types.ColorDepth.COLOR_HIGH);
                    }
                    // Printing stays on only for HIGH and MED_HIGH. For example, MED_HIGH gives
                    // audio OFF and COLOR_HIGH but printing TRUE, and any other non-null profile
                    // gives FALSE.
                    java.lang.Boolean printingEnabled = (profile != BandwidthProfile.HIGH && profile != BandwidthProfile.MED_HIGH)?java.lang.Boolean.FALSE:java.lang.Boolean.TRUE;
                    remoteAppInfo.setClientPrintingEnabled(printingEnabled);
                }
            }
            return info;
        }
    }
}
