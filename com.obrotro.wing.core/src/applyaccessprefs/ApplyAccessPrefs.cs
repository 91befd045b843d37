namespace com.obrotro.wing.core.applyaccessprefs
{
    using System;
    using AccessTokenException = com.obrotro.wing.AccessTokenException;
    using Component = com.obrotro.wing.Component;
    using Context = com.obrotro.wing.Context;
    using Resource = com.obrotro.wing.Resource;
    using SourceIOException = com.obrotro.wing.SourceIOException;
    using MPSLaunch = com.obrotro.wing.core.mpssource.MPSLaunch;

    /// <summary>  
    /// This Transformer is useful for applying access preferences based on user location.
    /// Instead of extending the MPSLaunch object/creating a new one, this pulls the
    /// launchInfo already available via the MPSLaunch method.  This also demonstrates
    /// a right way to do Transformers by allowing extra information to flow from the
    /// File Provider to the Transformer.
    /// 
    /// Created on May 1, 2002, 2:41 PM
    /// 
    /// </summary>
    public class ApplyAccessPrefs : Transformer
    {
        /// <summary>
        /// Set only through the constructor or setSource, both of which reject null.
        /// </summary>
        public Provider provider;

        public ApplyAccessPrefs(Provider provider)
        {
            if (provider == null)
            {
                throw (new java.lang.IllegalArgumentException("ApplyAccessPrefs: Argument cannot be null"));
            }
            this.provider = provider;
        }
        /// <summary>  
        /// This method calls the src provider's findResources method and stuffs a AAPLaunch
        /// into each resource's launch behavior.
        /// 
        /// </summary>
		/// <exception cref="com.obrotro.wing.AccessTokenException">
		/// </exception>
		/// <exception cref="com.obrotro.wing.SourceIOException">
        /// </exception>
        /// <seealso cref="Provider.findResources">
        /// </seealso>
		/// <throws>  AccessTokenException </throws>
        /// <throws>  SourceIOException </throws>
        public virtual QueryResult findResources(Query query, Context env)
        {
            // Each resource in the result is changed in place, so the same objects come back with
            // new behaviors.
            QueryResult result = provider.findResources(query, env);
            // The result is used without a null check, so a source returning null throws here.
            for (int i = 0; i < result.getResources().Length; i++)
            {
                Resource res = result.getResources()[i];
                // The cast fails if a behavior under this name is not an MPSLaunch.
                MPSLaunch mpsl = (MPSLaunch) res.getBehavior("Obrotro.MPS.Launch");
                // Resources without a launch behavior are left as they are.
                if (mpsl != null)
                {
                    // Replaces the launch with a wrapper around it; if two transformers run in a
                    // chain, each wraps the other's wrapper.
                    res.setBehavior("Obrotro.MPS.Launch", new AAPLaunch(mpsl));
                }
            }
            return result;
        }

        /// <summary>  satisfies Component interface.
        /// 
        /// </summary>
        /// <returns> The source provider for this Transformer
        /// 
        /// </returns>
        /// <seealso cref="Transformer.getSource">
        /// </seealso>
        public virtual Provider getSource()
        {
            return provider;
        }
        /// <summary>  satisfies Transformer interface.
        /// 
        /// </summary>
        /// <param name="value">value to set as the source provider for this Transfomer
        /// 
        /// </param>
        /// <seealso cref="Transformer.setSource">
        /// </seealso>
        public virtual void setSource(Provider value)
        {
            if (value == null)
                throw new java.lang.IllegalArgumentException("Source provider must be non-null");
            else
                provider = value;
        }
        /// <summary>  satisfies <code>Component</code> interface
        /// 
        /// </summary>
        /// <returns> description of given instance of tranformer.
        /// </returns>
        public virtual System.String getComponentDescription()
        {
            return "Obrotro Access Preferences Transformer";
        }
        /// <summary>  satisfies Component interface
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
        /// <summary>  satisfies <code>Component</code> interface
        /// 
        /// </summary>
        /// <returns> A version number of he component.
        /// </returns>
        public virtual int getComponentVersionMinor()
        {
            return 3;
        }
        /// <summary>  satisfies component interface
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
        /// <summary>  satisfies <code>component</code> interface
        /// 
        /// </summary>
        /// <returns> The vendor of this component.
        /// </returns>
        /// <seealso cref="Component.getComponentVendor">
        /// </seealso>
        public virtual System.String getComponentVendor()
        {
            return "Obrotro Systems Inc.";
        }
        /// <summary>  satisfies <code>Component</code> interface
        /// 
        /// </summary>
        /// <returns> An array of child components.
        /// 
        /// </returns>
        /// <seealso cref="Component.getChildComponents">
        /// </seealso>
        public virtual Component[] getChildComponents()
        {
            // The source provider is the only child, so the chain can be walked from this
            // transformer.
            Component[] comp = new Component[1];
            comp[0] = provider;
            return comp;
        }
        public virtual void  dispose()
        {
        }
    }
}
