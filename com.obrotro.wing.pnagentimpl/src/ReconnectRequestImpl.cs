using System;
using com.obrotro.authentication.tokens;
using com.obrotro.wi.util;
using com.obrotro.wing;
using com.obrotro.wing.core;
using com.obrotro.wing.core.xmlclient.util;
using com.obrotro.wing.facadesupport;
using com.obrotro.wing.pnagent;
using com.obrotro.wing.webpn;
using com.obrotro.xml.NFuseProtocol;
using java.lang;
using java.util;

namespace com.obrotro.wing.pnagentimpl {
    /**
     * <p>Bundles up access to context parameters usually associated with an
     * XML request in a way that makes it easier for implementations
     * to implement methods that require that context.</p>
     *
     * @see PNAgentService
     */
    public class ReconnectRequestImpl : ReconnectRequest {

        /** AccessToken with which AGI was constructed */
        private AccessToken token;

        /** General context in which to fill out parameters */
        private RequestContext requestContext;

        /** Do we wish to reconnect to active sessions? */
        private bool includeActive = false;  // NO - do not re-connect

        /** Engine */
        private Provider engine;
        private Context coreContext;

        /**
         * @param overrideToken optional token that takes precedence over the
         *                      credentials carried by the request
         * @exception AccessTokenInvalidException if the token fails verification
         */
        public ReconnectRequestImpl(/* NotNull */ PNAgentServiceImpl service,
                                    /* Nullable */ AccessToken overrideToken,
                                    /*NotNull*/ RequestReconnectSessionData rrsd,
                                    /* NotNull */ Provider engine,
                                    /* NotNull */ Source[] farms,
                                    /* NotNull */ Map properties)
                 {
            // properties is never read and service may be null, so only these three are checked.
            if (rrsd == null || engine == null || farms == null) {
                throw new IllegalArgumentException("ReconnectRequestImpl cannot take null params");
            }

            this.engine = engine;

            // A supplied override token wins over the request credentials; with neither,
            // construction fails.
            if (overrideToken != null) {
                token = overrideToken;
            } else if (rrsd.Credentials != null) {
                token = AccessTokenConverter.credentialsToAccessToken(rrsd.Credentials);
            } else {
                throw new IllegalArgumentException("AccessToken must not be null");
            }

            // This is optional, as theoretically a client might not have logged in first
            // and just be calling a resource on a farm
            if (service != null) {
                // Skipped when service is null, so the token is then used without verification.
                service.verifyAccessToken(token);
            }

            // The same token is bound to every non-null farm, so all farm queries run under one
            // identity.
            requestContext = new RequestContextImpl(token, farms);

            string clientName = rrsd.ClientName;
            // Sets the name on the device object the core context shares below, so the query sees
            // it.
            requestContext.getClientDevice().setClientName(clientName);

            // Always fresh default preferences, distinct from those held by requestContext.
            AccessPrefs accessPrefs = new AccessPrefsImpl();

            // Fixed from the request's session type at construction; setIncludeActiveSessions can
            // change it later.
            includeActive = Support.nfuseSessionTypeToIncludeActive(rrsd.SessionType);

            coreContext = new PNACoreContextImpl(requestContext.getActiveFarms(),
                                                 requestContext.getClientDevice(),
                                                 accessPrefs);
        }

        public virtual AccessToken getAccessToken() {
            return token;
        }

        /// <summary>
        /// includeActive is read when the query is built, so changes via setIncludeActiveSessions
        /// apply to later calls.
        /// </summary>
        public virtual SessionInfo[] getReconnectableSessions() {
            // Build an application query against the core engine
            Query query = Support.buildReconnectableSessionsQuery(includeActive);
            Resource[] coreResources;

            QueryResult result;

            try {
                result = engine.findResources(query, coreContext);
                coreResources = result.getResources();
            }
            catch (SourceIOException sie) {
                // Traced only when the Launch channel is on; the failure is still rethrown either
                // way.
                if (Trace.enabled("Launch")) {
                    Trace.trace(this, "getReconnectableSessions - failed to find resources", sie);
                }

                // Wraps the IO failure with the original as cause, so callers deal with a single
                // exception type.
                throw new ResourceUnavailableException(
                        "Failure looking for resources",
                        null,
                        sie);
            }

            // Transform into WebPN-level objects we can externalize.
            SessionInfo[] resources = new SessionInfo[coreResources.Length];

            // Output keeps the engine's order and length; each converted object is cast to
            // SessionInfo, so a non-session resource throws an InvalidCastException.
            for (int i = 0; i < coreResources.Length; ++i) {
                resources[i] = ((SessionInfo)(Support.makeInfoObject(coreResources[i])));
            }

            return resources;
        }

        public virtual bool getIncludeActiveSessions() {
            return includeActive;
        }

        public virtual void setIncludeActiveSessions(bool value) {
            includeActive = value;
        }

        public virtual RequestContext getContext() {
            return requestContext;
        }
    }
}
