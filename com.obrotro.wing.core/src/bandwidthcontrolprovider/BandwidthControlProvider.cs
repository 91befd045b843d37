namespace com.obrotro.wing.core.bandwidthcontrolprovider
{
    using System;
    using AccessTokenException = com.obrotro.wing.AccessTokenException;
    using Component = com.obrotro.wing.Component;
    using Context = com.obrotro.wing.Context;
    using Resource = com.obrotro.wing.Resource;
    using SourceIOException = com.obrotro.wing.SourceIOException;
    using MPSLaunch = com.obrotro.wing.core.mpssource.MPSLaunch;

    /// <summary> Wraps the findResources method of a provider to replace the launch behavior of each
    /// resource with a BCPLaunch.
    /// 
    /// The synopsis for this Transformer factory is below:
    /// <default-factory>com.obrotro.wing.core.bandwidthcontrolprovider.BandwidthControlProviderFactory
    /// with a syntax of nothing.
    /// </default-factory>
    /// </summary>
    public class BandwidthControlProvider : Transformer
    {
        private const System.String DESCRIPTION = "Bandwidth Control Transformer";
        private Provider provider;
        public BandwidthControlProvider(Provider p)
        {
            if (p == null)
            {
                throw (new java.lang.IllegalArgumentException("BandwidthControlProvider: Argument cannot be null"));
            }
            provider = p;
        }
        /// <summary>
        /// This method first calls the src provider's findResources method and then wraps each
        /// resulting Resource's launch behavior with a BCPLaunch to do the Bandwidth Control
        /// logic.
        /// </summary>
        /// <exception cref="com.obrotro.wing.AccessTokenException">
        /// </exception>
        /// <exception cref="com.obrotro.wing.SourceIOException">
        /// </exception>
        /// <seealso cref="Provider.findResources">
        /// </seealso>
        public virtual QueryResult findResources(Query query, Context env)
        {
            // The source provider runs first; its launch behaviors are then replaced in place.
            QueryResult result = provider.findResources(query, env);
            // Unlike the other wrapping transformers, a null result is passed back as is instead
            // of throwing.
            if (result != null)
            {
                for (int i = 0; i < result.getResources().Length; i++)
                {
                    Resource res = result.getResources()[i];
                    // The cast fails if a behavior under this name is not an MPSLaunch.
                    MPSLaunch mpsl = (MPSLaunch) res.getBehavior("Obrotro.MPS.Launch");
                    // Resources without a launch behavior are left as they are.
                    if (mpsl != null)
                    {
                        // Replaces the launch with a BCPLaunch that wraps the existing one.
                        res.setBehavior("Obrotro.MPS.Launch", new BCPLaunch(mpsl));
                    }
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
        /// <summary>
        /// description of component
        /// </summary>
        /// <returns> A description of the component.
        /// </returns>
        public virtual System.String getComponentDescription()
        {
            return DESCRIPTION;
        }
        /// <summary>
        /// component major revision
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
        /// <summary>
        /// component version minor revision
        /// </summary>
        /// <returns> A version number of he component.
        /// </returns>
        public virtual int getComponentVersionMinor()
        {
            return 3;
        }
        /// <summary>
        /// component version revision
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
        /// <summary>
        /// Component vendor
        /// </summary>
        /// <returns> The vendor of this component.
        /// </returns>
        /// <seealso cref="Component.getComponentVendor">
        /// </seealso>
        public virtual System.String getComponentVendor()
        {
            return "Obrotro Systems Inc.";
        }
        /// <returns>an array of child components.</returns>
        /// <seealso cref="Component.getChildComponents">
        /// </seealso>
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
