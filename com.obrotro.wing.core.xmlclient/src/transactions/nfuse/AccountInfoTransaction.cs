/*
 * Looks up full account details, namely SID, SAM and UPN, for a collection of accounts in one
 * request. TransactImpl sends one ID per account in iteration order, checks the reply as a whole
 * and then pairs reply entries with accounts by position. Entries that report an error are added
 * to lookupFailures and map to null. Callers then read the results with getFullAccountInfoMap and
 * getLookupFailures. Each run clears the failure list, and a successful run replaces the map.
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

using com.obrotro.xml.NFuseProtocol;
using org.xmlpull.v1;

using com.obrotro.xml.rt;
using Microsoft.Win32;
using com.obrotro.authentication.tokens;

namespace com.obrotro.wing.core.xmlclient.transactions.nfuse
{
    public class AccountInfoTransaction: NFuseProtocolTransaction
    {
        public AccountInfoTransaction(IOConfig ioConfig, MPSService mpsService, AccessToken accessToken, Collection accountInfos)
            : base(ioConfig, mpsService)
        {
            // A null collection is rejected here; the token is stored as given, even if null.
            if (accountInfos == null)
            {
                throw new IllegalArgumentException("account information collection cannot be null!");
            }
            this.accessToken = accessToken;
            this.accountInfos = accountInfos;
        }
        
        /// <summary>
        /// Returns the map itself; it is empty until a run succeeds.
        /// </summary>
        public virtual Map getFullAccountInfoMap()
        {
            return accountInfoMap;
        }
        
        private void  verifyResponseCorrect(ResponseAccountInfo response)
        {
            // An error id on the whole reply, or a missing AccountInfo array, goes to
            // handleResponseError before any per-account entries are read.
            if (response.ErrorId != null || response.AccountInfo == null)
            {
                handleResponseError(response);
            }
        }
        
        public override void TransactImpl()
        {
            // Cleared so that each run reports only its own failures; the map is not cleared, but
            // a successful run replaces it.
            this.lookupFailures.clear();
            RequestAccountInfo requestAccInfo = new RequestAccountInfo();
            // Slot i holds the i-th account in iterator order; fetchAccountInfosFromResponse
            // iterates the same collection again and relies on that same order.
            requestAccInfo.ID = new ID[this.accountInfos.size()];
            Iterator it = this.accountInfos.iterator();
            for (int i = 0; it.hasNext(); i++)
            {
                ID id = new ID();
                AccountInformation accInfo = (AccountInformation) it.next();
                // The type is sent as its ToString text, and reply IDs are compared against the
                // same text.
                id.type = accInfo.getType().ToString();
                id.ID = accInfo.getName();
                requestAccInfo.ID[i] = id;
            }
            XmlMessage[] xmlResponses = sendAndReceiveXmlMessage(requestAccInfo, this.accessToken);
            XmlMessage xmlResponse = xmlResponses[0];
            if (xmlResponse is ResponseAccountInfo)
            {
                ResponseAccountInfo accountInfoResponse = (ResponseAccountInfo) xmlResponse;
                verifyResponseCorrect(accountInfoResponse);
                // Passes the same collection, so the positional pairing matches the request.
                this.accountInfoMap = fetchAccountInfosFromResponse(this.accountInfos, accountInfoResponse);
            }
            else if (xmlResponse is ResponseError)
            {
                handleResponseError(xmlResponse);
            }
            else
            {
                throw new WireException("BadCharlotteSyntax");
            }
        }
        
        public virtual List getLookupFailures()
        {
            return this.lookupFailures;
        }
        
        private void  storeLookupError(AccountInfo responseAccInfo, AccountInformation accInfo)
        {
            // Five-element record: MPS error type or "", MPS error value or "", account name,
            // account type text, null. Example: an entry with ErrorId but no MPSError gives ["",
            // "", name, type, null].
            object[] error = new object[]{((responseAccInfo.MPSError != null)?responseAccInfo.MPSError.type:""), ((responseAccInfo.MPSError != null)?responseAccInfo.MPSError.MPSError:""), accInfo.getName(), accInfo.getType().ToString(), null};
                        
            this.lookupFailures.add(error);
        }
        
        private Map fetchAccountInfosFromResponse(Collection accountInfos, ResponseAccountInfo response)
        {
            Map resultMap = new HashMap();
            // Entries are paired with accounts by index, so a count mismatch is treated as a
            // malformed reply.
            if (accountInfos.size() != response.AccountInfo.Length)
            {
                throw new WireException("BadCharlotteSyntax");
            }
            Iterator it = accountInfos.iterator();
            for (int i = 0; it.hasNext(); i++)
            {
                AccountInformation accInfo = (AccountInformation) it.next();
                FullAccountInfo fullAccInfo = null;
                // Either ErrorId or MPSError marks the entry as failed; the account is still put
                // in the map, with a null value.
                if (response.AccountInfo[i].ErrorId != null || response.AccountInfo[i].MPSError != null)
                {
                    storeLookupError(response.AccountInfo[i], accInfo);
                }
                else
                {
                    System.String SID = null;
                    System.String SAM = null;
                    System.String UPN = null;
                    // IDs of unknown type are ignored, a repeated type keeps the last value, and
                    // types absent from the reply stay null.
                    for (int j = 0; j < response.AccountInfo[i].ID.Length; j++)
                    {
                        ID id = response.AccountInfo[i].ID[j];
                        if (id.type.Equals(AccountInfoType.SID.ToString()))
                        {
                            SID = id.ID;
                        }
                        else if (id.type.Equals(AccountInfoType.SAM.ToString()))
                        {
                            SAM = id.ID;
                        }
                        else if (id.type.Equals(AccountInfoType.UPN.ToString()))
                        {
                            UPN = id.ID;
                        }
                    }
                    fullAccInfo = new FullAccountInfo(SID, SAM, UPN);
                }
                // Keyed by the caller's AccountInformation object, so callers look results up with
                // the same objects they passed in.
                resultMap.put(accInfo, fullAccInfo);
            }
            return resultMap;
        }
        private Map accountInfoMap = new HashMap();
        private AccessToken accessToken = null;
        /// <summary>
        /// Holds the object[] records built by storeLookupError, in collection order.
        /// </summary>
        private List lookupFailures = new LinkedList();
        private Collection accountInfos = null;
    }
}
