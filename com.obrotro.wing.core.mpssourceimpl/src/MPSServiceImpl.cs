/*--------------------------------------------------------------------------
 * Name:
 *   MPSServiceImpl.java
 *
 * Description:
 *   MPSConfig service implementation object
 */


namespace com.obrotro.wing.core.mpssourceimpl
{
    using NetConnection = com.obrotro.wing.config.MPSConnectionConfig;
    using ArrayList = java.util.ArrayList;
    using List = java.util.List;
    using Capability = com.obrotro.wing.core.mpssource.Capability;
    using MPSServiceCapabilityType = com.obrotro.wing.core.mpssource.MPSServiceCapabilityType;
    using Iterator = java.util.Iterator;

    ///<summary>
    /// Class representing data for an MPSConfig service, including the service
    /// config and runtime data about the service.  MPSServiceImpls
    /// are immutable.
    ///</summary>
    public class MPSServiceImpl : com.obrotro.wing.core.mpssource.MPSService
    {


        /// <summary>
        /// This is set once in the constructor. No setter exists, so it never changes afterwards.
        /// </summary>
        private com.obrotro.wing.config.MPSConnectionConfig connectionConfig;

        /// <summary>
        /// A null value means capabilities have not been discovered yet. Readers throw until
        /// setCapabilities is called.
        /// </summary>
        private java.util.List capabilityList;


        ///<summary>
        /// Create a new MPSServiceImpl.
        /// capabilityList must be set through setCapabilities before use.
        /// @param connectionConfig the configuration for the service
        ///</summary>
        public MPSServiceImpl(com.obrotro.wing.config.MPSConnectionConfig connectionConfig)
        {
            // connectionConfig must be set in constructor, since no other
            // setter function is provided.				
            this.connectionConfig = null;
            
            this.capabilityList = null;
            
            // The null check happens before assignment, so a rejected call leaves no partly built
            // service.
            if (connectionConfig == null)
            {
                throw new java.lang.IllegalArgumentException("Connection config must be non-null");
            }
            
            this.connectionConfig = connectionConfig;
        }


        ///<summary>
        /// Return the MPSConfig connection config for this service.
        ///</summary>
        public virtual com.obrotro.wing.config.MPSConnectionConfig getConnectionConfig()
        {
            return connectionConfig;
        }


        ///<summary>
        /// Return whether this service has had its capabilities discovered.
        ///</summary>
        // mpsService
        public virtual bool capabilitiesDiscovered()
        {
            return (capabilityList != null);
        }


        ///<summary>
        /// Return the list of MPSConfig service capabilities available on this
        /// service.  
        ///</summary>
        public virtual java.util.List getCapabilities()
        {
            // Callers should check capabilitiesDiscovered first, because this throws rather than
            // returning null.
            if (capabilityList == null)
            {
                throw new java.lang.IllegalStateException("Capability list not initialized");
            }
            return capabilityList;
        }


        ///<summary>
        /// Set the list of capabilities for this service.
        ///</summary>
        public virtual void setCapabilities(java.util.List capabilityList)
        {
            // Null is refused, since null is the marker for "not discovered". An empty list is
            // accepted and means no capabilities.
            if (capabilityList == null)
            {
                throw new java.lang.IllegalArgumentException("Capability list must be non-null");
            }
            
            this.capabilityList = capabilityList;
        }


        ///<summary>
        /// Convenience function provided for testing whether or not this service
        /// has a given MPSConfig capability.
        /// Wraps and hides the call to getCapabilities().contains(capability).
        ///</summary>
        public virtual bool hasCapability(com.obrotro.wing.core.mpssource.MPSServiceCapabilityType capability)
        {
            if (capability == null)
            {
                throw new java.lang.IllegalArgumentException("Capability must be non-null");
            }
            // Asking before discovery is an error rather than a false answer.
            if (capabilityList == null)
            {
                throw new java.lang.IllegalStateException("Capability list not initialized");
            }
            return capabilityList.contains(capability);
        }
    }
}
