/*
 * Base for transactions that use the machine control XML protocol, plus that protocol's constants.
 * The constructor takes the transport, host, port, integrated-authentication flag and SSL relay
 * port from the service's connection config. It passes them to ParsedTransaction along with the
 * plain and integrated extension paths. Subclasses must send through the overload that takes an
 * access token, since the one-argument overload always throws. Error responses are extended with
 * the protocol's own ErrorValue type and value. MachineControlDtd holds the 1.0 protocol version
 * and the error id strings that subclasses compare with.
 */
using java.nio;
using java.lang;
using java.util;
using com.obrotro.wi.util;

using com.obrotro.wing.core.mpssource;
using com.obrotro.wing.core.APIPriv.MPSSource;
using com.obrotro.wing.core.APIPriv.Common;
using com.obrotro.wing.core.xmlclient.io;
using com.obrotro.wing.core.xmlclient.util;
using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.core.xmlclient.transactions;
using com.obrotro.wing.core.xmms;

using com.obrotro.xml.MachineControlProtocol;
using org.xmlpull.v1;

using com.obrotro.xml.rt;
using Microsoft.Win32;

namespace com.obrotro.wing.core.xmlclient.transactions.machinecontrol
{
    public abstract class MachineControlProtocolTransaction : ParsedTransaction
    {
        public const string EXTENSION_NAME = "ctxmcp.dll";
        /// <summary>
        /// Plain service path; the integrated path below adds the integrated URL segment in front
        /// of the same extension name.
        /// </summary>
        public static readonly string EXTENSION_PATH = "/" + EXTENSION_NAME;
        public static readonly string INTEGRATED_EXTENSION_PATH = "/" + IntegratedAuthConstants.INTEGRATED_URL_PATH_SEGMENT + "/" + EXTENSION_NAME;

        private MPSService mpsService = null;
        
        /// <summary>
        /// mpsService and its connection config must be non-null, because they are dereferenced
        /// before the base constructor runs; the host is passed twice, the second time just before
        /// the SSL relay port.
        /// </summary>
        public MachineControlProtocolTransaction(IOConfig ioConfig, MPSService mpsService) 
            : base(ioConfig, mpsService.getConnectionConfig().getTransport().ToString(), 
                   mpsService.getConnectionConfig().getAddress().getHost(), 
                   mpsService.getConnectionConfig().getAddress().getPort(), 
                   EXTENSION_PATH, 
                   INTEGRATED_EXTENSION_PATH,
                   mpsService.getConnectionConfig().getIntegratedAuthentication(),
                   mpsService.getConnectionConfig().getAddress().getHost(), 
                   mpsService.getConnectionConfig().getSSLRelayPort())
        {
            this.mpsService = mpsService;          
        }

        public override XmlMarshall getProtocolMarshaller()
        {
            // A new marshaller is made on each call, set to the version in MachineControlDtd, here
            // 1.0.
            return new MachineControlProtocolMarshaller(new Integer(MachineControlDtd.currentVersionMajor), new Integer(MachineControlDtd.currentVersionMinor));
        }

        public virtual MPSService getMPSService()
        {
            return mpsService;
        }

        /// <summary>
        /// Always throws, so a send without an access token cannot bypass integrated
        /// authentication.
        /// </summary>
        public override XmlMessage[] sendAndReceiveXmlMessage(XmlMessage request)
        {
            throw new UnsupportedOperationException("Machine Control Protocol transactions must use sendAndReceiveXmlMessage(XmlMessage, AccessToken) in order to support integrated authentication to the XML service.");
        }

        public override XmlServiceErrorInfo createErrorInfoFromResponse(XmlMessage response)
        {
            // The base error info is built first; it is extended only when the ErrorValue field
            // holds this protocol's ErrorValue type, and any other or missing value leaves it
            // unchanged.
            XmlServiceErrorInfo errorInfo = base.createErrorInfoFromResponse(response);
            object errorValue = response.getObjectField(ERROR_VALUE);
            if (errorValue is com.obrotro.xml.MachineControlProtocol.ErrorValue)
            {
                com.obrotro.xml.MachineControlProtocol.ErrorValue machineControlErrorValue = (com.obrotro.xml.MachineControlProtocol.ErrorValue) errorValue;
                errorInfo.setInternalErrorType(machineControlErrorValue.type);
                errorInfo.setInternalErrorValue(machineControlErrorValue.ErrorValue);
            }
            return errorInfo;
        }
        private const string ERROR_VALUE = "ErrorValue";
    }

    /// <summary>
    /// Protocol version numbers and the error id strings that responses carry in ErrorId.
    /// </summary>
    public class MachineControlDtd {
        public const int currentVersionMajor = 1;
        
        public const int currentVersionMinor = 0;
        
        public const string ErrorId_access_denied = "access-denied";
        
        public const string ErrorId_in_maintenance_mode = "in-maintenance-mode";
        
        public const string ErrorId_no_machine = "no-machine";
        
        public const string ErrorId_not_found = "not-found";
        
        public const string ErrorId_not_permitted = "not-permitted";
        
        public const string ErrorId_not_supported = "not-supported";
        
        public const string ErrorId_operation_in_progress = "operation-in-progress";
        
        public const string ErrorId_timed_out = "timed-out";
        
        public MachineControlDtd()
        {
        }
    }
}
