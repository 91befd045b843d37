using com.obrotro.authentication.tokens;
using com.obrotro.wing;
using com.obrotro.wing.core;
using com.obrotro.wing.facadesupport;
using com.obrotro.wing.pnagent;
using com.obrotro.wing.webpn;
using java.util;

namespace com.obrotro.wing.pnagentimpl {
    /**
     * <p>Bundles up access to context parameters usually associated with an
     * XML request in a way that makes it easier for implementations
     * to implement methods that require that context.</p>
     *
     * @see PNAgentService
     */

    public class RequestContextImpl : RequestContext {
        /** FarmBindings from which to extract tokens */
        private Set activeFarms;

        /** Device representation */
        private DeviceInfo deviceInfo;

        /** Preferences governing UI */
        private AccessPrefs accessPrefs;

        public RequestContextImpl(AccessToken token,
                                  Source[] farms) {
            // A set, so farms whose bindings compare equal collapse to one entry; 10 is only an
            // initial capacity.
            activeFarms = new HashSet(10);
            deviceInfo = new DeviceInfoImpl();
            accessPrefs = new AccessPrefsImpl();

            // farms must be non-null here; null entries are skipped, so two of three non-null
            // sources give two bindings.
            for (int i = 0; i < farms.Length; ++i) {
                if (farms[i] != null) {
                    activeFarms.add(new FarmBinding(farms[i].getName(), token));
                }
            }
        }

        /// <summary>
        /// Returns the live set, which PNACoreContextImpl also receives by reference.
        /// </summary>
        public virtual Set getActiveFarms() {
            return activeFarms;
        }

        public virtual DeviceInfo getClientDevice() {
            return deviceInfo;
        }

        public virtual AccessPrefs getAccessPrefs() {
            return accessPrefs;
        }
    }
}
