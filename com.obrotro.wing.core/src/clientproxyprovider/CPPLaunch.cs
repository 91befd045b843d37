namespace com.obrotro.wing.core.clientproxyprovider
{
    using CommonAppLaunchInfo = com.obrotro.wing.CommonAppLaunchInfo;
    using AccessTokenException = com.obrotro.wing.AccessTokenException;
    using AppLaunchInfo = com.obrotro.wing.AppLaunchInfo;
    using ClientProxyPolicy = com.obrotro.wing.config.ClientProxyPolicy;
    using GlobalConfiguration = com.obrotro.wing.config.GlobalConfiguration;
    using Context = com.obrotro.wing.Context;
    using Resource = com.obrotro.wing.Resource;
    using SourceIOException = com.obrotro.wing.SourceIOException;
    using Address = com.obrotro.wing.types.Address;
    using ProxySpecification = com.obrotro.wing.types.ProxySpecification;
    using MPSLaunch = com.obrotro.wing.core.mpssource.MPSLaunch;
    using HashMap = java.util.HashMap;

    /// <summary>  Wraps the MPSLaunch object and simply does the proxy-policy based stuff after it
    /// launches the application thru the MPS.
    /// 
    /// </summary>
    /// <seealso cref="Resource">
    /// </seealso>
    /// <seealso cref="MPSLaunch">
    /// </seealso>
    public class CPPLaunch : MPSLaunch
    {
        /// <summary>
        /// The launch that does the real work; none of the three fields is ever null.
        /// </summary>
        private MPSLaunch mpslaunch;
        private ClientProxyPolicy policy;
        private GlobalConfiguration globalConf;

        public CPPLaunch(MPSLaunch m, ClientProxyPolicy p, GlobalConfiguration g)
        {
            if (m == null || p == null || g == null)
            {
                throw (new java.lang.IllegalArgumentException("CPPLaunch: constructor cannot have null argument"));
            }
            mpslaunch = m;
            this.policy = p;
            this.globalConf = g;
        }
        /// <summary>  This method first wraps the launch in the MPSLaunch object.  It then
		/// gets the client IP address and evaluates the proxy-policy according to
		/// that IP address to find the right proxy and then attaches that proxy to the
		/// launchInfo so that the client will connect
		/// to the appropriate proxy.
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
                throw (new java.lang.IllegalArgumentException("CPPLaunch: attempting to launch with null user context"));
            }
            // The wrapped launch runs first, so the proxy set below overwrites any it chose.
            CommonAppLaunchInfo info = mpslaunch.launch(@params, env, appLaunchParams);
            // evaluate client-proxy-policy based on the client IP address
            Address ip = env.getClientDeviceInfo().getAddress(globalConf.getTrustClientSuppliedAddresses());
            // A missing address is passed to the policy as null rather than skipped, so the policy
            // decides the proxy for unknown clients.
            ProxySpecification proxy = policy.evaluate((ip == null)?null:ip.ToString());
            // The policy is evaluated for every launch, but the result is only attached to remote
            // launches.
            if (appLaunchParams.getLaunchClientType().getAppAccessMethod() == com.obrotro.wing.types.AppAccessMethod.REMOTE)
            {
                AppLaunchInfo remAppInfo = (AppLaunchInfo) info;
                // Set even when the policy returns null, which overwrites any proxy the wrapped
                // launch set.
                remAppInfo.setNetworkProxy(proxy);
            }
            return info;
        }
    }
}
