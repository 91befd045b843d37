/*--------------------------------------------------------------------------
 * Name:
 *   MPSServiceSelector.java
 *
 * Description:
 *   Takes a service pool and provides a selector for picking the best choice
 *   (i.e. non-excluded) service from the pool.
 */


namespace com.obrotro.wing.core.mpssourceimpl
{
   using FailoverHints = com.obrotro.wing.config.FailoverHints;
   using NameResolutionHints = com.obrotro.wing.config.NameResolutionHints;
   using ServicePool = com.obrotro.wing.util.serviceselector.ServicePool;
   using ServiceSelector = com.obrotro.wing.util.serviceselector.ServiceSelector;
   using IOException = java.io.IOException;
   using ArrayList = java.util.ArrayList;
   using Calendar = java.util.Calendar;
   using Date = java.util.Date;
   using List = java.util.List;
   using Capability = com.obrotro.wing.core.mpssource.Capability;
   using MPSServiceCapabilityType = com.obrotro.wing.core.mpssource.MPSServiceCapabilityType;
   using Iterator = java.util.Iterator;
   using Logger = com.obrotro.wing.Logger;

    ///<summary>
    /// Provides a wrapper around a service pool for pulling out directed
    /// MPSServices.  This saves us the trouble of having to configure
    /// a separate service selector for each task.
    /// </summary>
    public class MPSServiceSelector
    {

        private com.obrotro.wing.util.serviceselector.ServiceSelector serviceSelector;   /* The real service selector used for selecting
													  * services. 
													  */
        private com.obrotro.wing.Logger logger;


        ///<summary>
        /// Construct a new MPSServiceSelector on a given service pool.
        ///</summary>
        public MPSServiceSelector(com.obrotro.wing.util.serviceselector.ServicePool servicePool, com.obrotro.wing.Logger logger)
        {
            // The selector is taken from the pool once. All tried and failed marks are kept in
            // that one selector.
            serviceSelector = servicePool.getServiceSelector();
            this.logger = logger;
        }


        ///<summary>
        /// Return a <code>MPSService</code> which has not been excluded.
        /// Returns <code>null</code> if no service can be selected.
        ///</summary>
        public virtual com.obrotro.wing.core.mpssource.MPSService getService()
        {
            // The pool is expected to hold only MPSService objects. Any other entry fails this
            // cast.
            return (com.obrotro.wing.core.mpssource.MPSService) serviceSelector.getService();
        }


        ///<summary>
        /// Mark the given MPSService as failed.
        ///</summary>
        // com.obrotro.wing.util.ServiceSelector
        public virtual void markFailed(com.obrotro.wing.core.mpssource.MPSService service)
        {
            serviceSelector.markFailed(service);
        }


        /// <summary>
        /// This marks the service as tried for the current round, so the next getService call skips
        /// it until clearTriedServices is called.
        /// </summary>
        public virtual void markTried(com.obrotro.wing.core.mpssource.MPSService service)
        {
            serviceSelector.markTried(service);
        }


        ///<summary>
        /// Clear the tried services during name resolution.
        ///</summary>
        public virtual void clearTriedServices()
        {
            // This resets only the tried marks. Services marked as failed stay excluded.
            serviceSelector.clearTriedServices();
        }
    }
}
