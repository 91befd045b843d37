/*
 * Abstract factory for PNAgentService. getInstance loads a concrete builder class by name through
 * Platform.loadClass and instantiates it; callers can then set named properties and call
 * createService with a Configuration and a StaticEnvironmentAdaptor. Failures to load the class
 * are turned from checked reflection exceptions into unchecked RuntimeExceptions.
 */
namespace com.obrotro.wing.pnagent {
    public abstract class PNAgentBuilder {
        
        /// <summary>
        /// Public property-name keys; nothing in this class reads them.
        /// </summary>
        public const string PROP_AGGREGATOR_FACTORY_PARAMS = "Obrotro.AggregatorFactoryParams";
        
        public const string PROP_MPSSOURCE_FACTORY_PARAMS = "Obrotro.MPSSourceFactoryParams";
        
        public const string PROP_GLOBAL_FACTORY_PARAMS = "Obrotro.GlobalFactoryParams";
        
        /// <summary>
        /// Passed unchanged to Platform.loadClass. The loaded class must be a PNAgentBuilder
        /// subclass, or the cast in getInstance throws InvalidCastException.
        /// </summary>
        private const string IMPL_CLASS = "PNAgentImpl!com.obrotro.wing.pnagentimpl.PNAgentBuilderImpl";
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wing/config/ConfigurationException;")]
        public abstract PNAgentService createService(
                    com.obrotro.wing.config.Configuration config, 
                    StaticEnvironmentAdaptor adaptor);
        
        public abstract void setProperty(string name, object value);
        
        public abstract object getProperty(string name);
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public PNAgentBuilder() {
        }
        
        /// <summary>
        /// Nothing here caches the result: each call invokes loadClass and newInstance again and
        /// returns a new object.
        /// </summary>
        public static PNAgentBuilder getInstance() {
            try {
                return (PNAgentBuilder)com.obrotro.wing.platform.Platform.loadClass(IMPL_CLASS).newInstance();
            }
            catch (java.lang.ClassNotFoundException) {
                // Only this message names the class; the other two failures produce the same
                // generic text.
                throw new java.lang.RuntimeException(("PNAgentBuilder implementation class " 
                                + (IMPL_CLASS + " not found")));
            }
            catch (java.lang.InstantiationException) {
                throw new java.lang.RuntimeException("Unable to instantiate PNAgentBuilder implementation class");
            }
            catch (java.lang.IllegalAccessException) {
                throw new java.lang.RuntimeException("Unable to instantiate PNAgentBuilder implementation class");
            }
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
