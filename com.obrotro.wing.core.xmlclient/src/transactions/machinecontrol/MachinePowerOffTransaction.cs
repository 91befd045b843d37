/*
 * Asks the service to power off one named machine on behalf of an access token. Callers set the
 * machine name and, if they have them, access conditions and a display name, then run the
 * transaction. TransactImpl builds a RequestPowerOffMachine, sends it with the token and checks
 * only the first response. Errors go to handleResponseError. For timed-out and in-maintenance-mode
 * errors the user identity and a display name are added as message parameters.
 */
using System;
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
using com.obrotro.wing.types;

using com.obrotro.xml.MachineControlProtocol;
using org.xmlpull.v1;

using com.obrotro.xml.rt;
using Microsoft.Win32;
using com.obrotro.wi.serviceprotocols;
using com.obrotro.authentication.tokens;
namespace com.obrotro.wing.core.xmlclient.transactions.machinecontrol
{
    public class MachinePowerOffTransaction: MachineControlProtocolTransaction,AccessConditionTransaction
    {
        /// <summary>
        /// A null token is rejected, because the request credentials and the error messages both
        /// depend on it.
        /// </summary>
        public MachinePowerOffTransaction(IOConfig ioConfig, AccessToken accessToken,MPSService mpsService): base(ioConfig, mpsService)
        {
            if(accessToken != null)
            {
                this.accessToken = accessToken;
            }
            else
            {
                throw new InternalException("InternalError");
            }
        }
        /// <summary>
        /// Used only for error message text; when unset, the machine name is used in its place.
        /// </summary>
        public virtual void setDesktopDisplayName(System.String displayName)
        {
            this.desktopDisplayName = displayName;
        }
        
        public override void TransactImpl()
        {
            RequestPowerOffMachine requestMessage = getRequestMessage();
            // The token is passed so integrated authentication can apply; only the first response
            // is examined.
            XmlMessage[] responses = sendAndReceiveXmlMessage(requestMessage, accessToken);
            processResponseMessage(responses[0]);
        }
        
        private RequestPowerOffMachine getRequestMessage()
        {
            RequestPowerOffMachine message = new RequestPowerOffMachine();
            bool integratedAuth = getMPSService().getConnectionConfig().getIntegratedAuthentication();
            // Credentials come from the token, converted according to the connection's
            // integrated-authentication flag.
            message.Credentials = AccessTokenConverter.accessTokenToMachineControlCredentials(accessToken, integratedAuth, true);
            // accessConditions is passed as set, and is null if setAccessConditions was never
            // called.
            message.SessionContext = AccessConditionsConverter.accessConditionsToMachineControlSessionContext(this.accessConditions);
            message.MachineName = this.machineName;
            return message;
        }
        
        private void  processResponseMessage(XmlMessage xmlResponse)
        {
            if (xmlResponse is ResponsePowerOffMachine)
            {
                ResponsePowerOffMachine response = (ResponsePowerOffMachine) xmlResponse;
                // ErrorId is checked before ErrorValue; a response with neither counts as success,
                // and the method returns without doing anything.
                if (response.ErrorId != null)
                {
                    System.String[] replacementParameters = null;
                    // Example: ErrorId "timed-out", no display name, machine "M1" gives parameters
                    // {user identity, "M1"}; other error ids pass null parameters.
                    if (response.ErrorId.Equals(MachineControlDtd.ErrorId_timed_out) || response.ErrorId.Equals(MachineControlDtd.ErrorId_in_maintenance_mode))
                    {
                        System.String displayName = (this.desktopDisplayName == null)?this.machineName:this.desktopDisplayName;
                        replacementParameters = new System.String[]
                                                    {
                                                    this.accessToken.getUserIdentity(),
                                                    displayName
                                                    };
                    }
                    handleResponseError(xmlResponse, replacementParameters);
                }
                else if(response.ErrorValue != null)
                {
                    handleResponseError(xmlResponse);
                }
            }
            else if (xmlResponse is ResponseError)
            {
                // A generic error reply is handed on for the same error handling.
                handleResponseError(xmlResponse);
            }
            else
            {
                // Any other response type breaks the protocol and is reported as a syntax error.
                throw new WireException("BadCharlotteSyntax");
            }
        }
        public virtual void  setAccessConditions(AccessConditions accessConditions)
        {
            this.accessConditions = accessConditions;
        }
        
        public virtual void  setMachineName(System.String machineName)
        {
            this.machineName = machineName;
        }
        private AccessConditions accessConditions = null;
        private AccessToken accessToken = null;
        private string machineName;
        private string desktopDisplayName; 
    }
}
