/*
 * Builds a SimpleAggregator over the given provider array. It wraps the array as a list and copies
 * the multi-farm authentication mode and the duplicate-suppression flag from the global
 * configuration. The aggregator is returned already configured, before any query runs.
 */
using System;
namespace com.obrotro.wing.core.simpleaggregator
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/core/AggregatorFactory;")]
    public class SimpleAggregatorFactory : com.obrotro.wing.core.AggregatorFactory
    {
        public SimpleAggregatorFactory()
		{
		}
		
		////
        // @see com.obrotro.wing.core.AggregatorFactory#createAggregator(com.obrotro.wing.StaticEnvironmentAdaptor, com.obrotro.wing.core.Provider[], com.obrotro.wing.config.GlobalConfiguration)
        // 
		
		public virtual com.obrotro.wing.core.Aggregator createAggregator(com.obrotro.wing.StaticEnvironmentAdaptor staticEnv, com.obrotro.wing.core.Provider[] sources, com.obrotro.wing.config.GlobalConfiguration globalConfig, java.util.Map @params)
		{
		    // Arrays.asList gives a list backed by the sources array, so the aggregator queries
		    // providers in the array's order.
		    SimpleAggregator aggregator = new SimpleAggregator(java.util.Arrays.asList(sources));
		    aggregator.setMultiFarmAuthenticationMode(globalConfig.getMultiFarmAuthenticationMode());
		    aggregator.setSuppressDuplicateResources(globalConfig.getSuppressDuplicateResources());
		    return aggregator;
		}

        /// <summary>
        /// Shallow copy; the factory holds no fields of its own.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227077), com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public new virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        override public System.String ToString()
        {
            return GetType().FullName + '@' + GetHashCode().ToString("x");

        }
    }
}
