/*
 * Serves as a user environment adaptor that backs only a session cache: the constructor creates
 * one HashMap and getSessionCache hands it out. The session, client session, user and device state
 * getters and commitState throw UnsupportedOperationException, and getChildComponents throws a
 * RuntimeException. The remaining methods return fixed component metadata.
 */
using System;
using com.obrotro.wing;
using java.lang;
using java.util;

namespace com.obrotro.wing.pnagentimpl {
    /// <summary>
    ///  PNA Implementation of UserEnvironmentAdaptor
    /// </summary>
    public class PNAUserEnvironmentAdaptor : UserEnvironmentAdaptor {

        /// <summary>
        /// Session cache
        /// </summary>
        private Map sessionCache;

        /// <summary>
        /// Constructor
        /// </summary>
        public PNAUserEnvironmentAdaptor() {
            // The capacity of 5 is only an initial sizing hint, and the map grows as entries are
            // added.
            sessionCache = new HashMap(5);
        }

        public virtual Map getSessionCache() {
            // The same map is returned on every call, so callers share it and change it directly.
            return sessionCache;
        }

        public virtual Map getSessionState() {
            throw new UnsupportedOperationException("PNAUserEnvironmentAdaptor cache not supported");
        }

        public virtual Map getClientSessionState() {
            throw new UnsupportedOperationException("PNAUserEnvironmentAdaptor cache not supported");
        }

        public virtual Map getUserState() {
            throw new UnsupportedOperationException("PNAUserEnvironmentAdaptor cache not supported");
        }

        public virtual Map getDeviceState() {
            throw new UnsupportedOperationException("PNAUserEnvironmentAdaptor cache not supported");
        }

        public virtual void commitState() {
            throw new UnsupportedOperationException("PNAUserEnvironmentAdaptor commitState not supported");
        }

        public virtual bool isCommitted() {
            // This always returns false because commitState throws instead of committing.
            return false;
        }

        public virtual void destroy() {
            // Nothing is released here, and the session cache keeps whatever entries callers
            // stored.
            return;
        }

        private const string DESCRIPTION = "Program Neighborhood Agent User Environment Adaptor";
        public virtual string getComponentDescription() {
            return DESCRIPTION;
        }

        public virtual int getComponentVersionMajor() {
            return 3;
        }

        public virtual int getComponentVersionMinor() {
            return 3;
        }

        public virtual long getComponentRevision() {
            return 0;
        }

        public virtual string getComponentVendor() {
            return "Obrotro Systems Inc.";
        }

        public virtual Component[] getChildComponents() {
            throw new RuntimeException("PNAUserEnvironmentAdaptor not implemented");
        }
    }
}
