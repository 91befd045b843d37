namespace com.obrotro.wing.core.clientproxyprovider
{
    using System;
    using AccessTokenException = com.obrotro.wing.AccessTokenException;
    using ClientProxyPolicy = com.obrotro.wing.config.ClientProxyPolicy;
    using GlobalConfiguration = com.obrotro.wing.config.GlobalConfiguration;
    using Component = com.obrotro.wing.Component;
    using Context = com.obrotro.wing.Context;
    using Resource = com.obrotro.wing.Resource;
    using SourceIOException = com.obrotro.wing.SourceIOException;
    using Address = com.obrotro.wing.types.Address;
    using ProxySpecification = com.obrotro.wing.types.ProxySpecification;
    using MPSLaunch = com.obrotro.wing.core.mpssource.MPSLaunch;

    /// <summary> Wraps the findResources method of a provider to replace the launch behavior of each
    /// resource with a CPPLaunch.
    /// The synopsis for this Transformer factory is below:
    /// <default-factory>com.obrotro.wing.core.clientproxyprovider.ClientProxyProviderFactory
    ///     <ClientProxyPolicy>The Proxy Policy file; currently one directory high//config/cpp.xml
    /// </ClientProxyPolicy>
    /// </default-factory>
    /// </summary>
    public class ClientProxyProvider : Transformer
    {
        private const System.String DESCRIPTION = "Client-side Proxy Transformer";
        private Provider provider;
        /// <summary>
        /// Decides the proxy for each launch from the client address.
        /// </summary>
        private ClientProxyPolicy policy;
        private GlobalConfiguration globalConf;

        public ClientProxyProvider(Provider p, ClientProxyPolicy cpp, GlobalConfiguration gc)
        {
            // All three are required, since every CPPLaunch created here is given the policy and
            // configuration.
            if (p == null || cpp == null || gc == null)
            {
                throw (new java.lang.IllegalArgumentException("ClientProxyProvider: Argument cannot be null"));
            }
            provider = p;
            policy = cpp;
            globalConf = gc;
        }
        /// <summary>  This method first calls the src provider's findResources method and then
        /// wraps each resources launch behavior with a CPPLaunch to do the CPP logic.  
        /// 
        /// </summary>
		/// <exception cref="com.obrotro.wing.SourceIOException">
		/// </exception>
		/// <exception cref="com.obrotro.wing.AccessTokenException">
        /// </exception>
        /// <seealso cref="Provider.findResources">
        /// </seealso>
        /// <throws>  AccessTokenException  </throws>
        /// <throws>  SourceIOException  </throws>
        public virtual QueryResult findResources(Query query, Context env)
        {
            // The result is used without a null check, so a source returning null throws here.
            QueryResult result = provider.findResources(query, env);
            for (int i = 0; i < result.getResources().Length; i++)
            {
                Resource res = result.getResources()[i];
                // The cast fails if a behavior under this name is not an MPSLaunch.
                MPSLaunch mpsl = (MPSLaunch) res.getBehavior("Obrotro.MPS.Launch");
                if (mpsl != null)
                {
                    // Replaces the launch with a CPPLaunch that shares this transformer's policy
                    // and configuration.
                    res.setBehavior("Obrotro.MPS.Launch", new CPPLaunch(mpsl, policy, globalConf));
                }
            }
            return result;
        }

        /// <returns> The source provider for this Transformer
        /// 
        /// </returns>
        /// <seealso cref="Transformer.getSource">
        /// </seealso>
        public virtual Provider getSource()
        {
            return provider;
        }
        /// <seealso cref="Transformer.setSource">
        /// </seealso>
        public virtual void setSource(Provider value)
        {
            if (value == null)
                throw new java.lang.IllegalArgumentException("Source provider must be non-null");
            else
                provider = value;
        }

        /// <returns> A description of the component.
        /// </returns>
        public virtual System.String getComponentDescription()
        {
            return DESCRIPTION;
        }

        /// <summary> Component version
        /// 
        /// </summary>
        /// <returns> A version number of he component.
        /// 
        /// </returns>
        /// <seealso cref="Component.getComponentVersionMajor">
        /// </seealso>
        public virtual int getComponentVersionMajor()
        {
            return 3;
        }

        /// <returns> A version number of he component.
        /// </returns>
        public virtual int getComponentVersionMinor()
        {
            return 3;
        }

        /// <summary> Component version
        /// 
        /// </summary>
        /// <returns> A version number of he component.
        /// 
        /// </returns>
        /// <seealso cref="Component.getComponentRevision">
        /// </seealso>
        public virtual long getComponentRevision()
        {
            return 0;
        }

        /// <returns> The vendor of this component.
        /// </returns>
        /// <seealso cref="Component.getComponentVendor">
        /// </seealso>
        public virtual System.String getComponentVendor()
        {
            return "Obrotro Systems Inc.";
        }

        /// <returns> An array of child components.
        /// </returns>
        public virtual Component[] getChildComponents()
        {
            // The source provider is the only child.
            Component[] comp = new Component[1];
            comp[0] = provider;
            return comp;
        }
        public virtual void  dispose()
        {
        }
    }
}
