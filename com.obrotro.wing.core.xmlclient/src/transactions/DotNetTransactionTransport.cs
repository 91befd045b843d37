/*
 * Sends one XML request over HTTP or HTTPS with HttpWebRequest and reads the XML reply back from
 * that same request. initializeTransport checks the scheme and resolves the server name before
 * anything is sent. sendRequestPacket marshals the message to UTF-8 and picks network credentials
 * from the access token, impersonating a Windows identity while it sends if needed. It then builds
 * the URL, writes the body and keeps the request in a field. receiveResponsePacketImpl must follow
 * on the same instance, because it takes the response from that stored request. Network failures
 * become WireException, and HTTP error statuses go to handleHttpErrorPacket.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Principal;
using com.ms.vjsharp.lang;
using com.obrotro.wing.core.mpssource;
using com.obrotro.wing.core.xmlclient.io;
using com.obrotro.wing.core.APIPriv.Common;
using com.obrotro.wing.core.APIPriv.MPSSource;
using com.obrotro.wing.core.xmlclient.util;
using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.core.xmlclient.transactions;
using com.obrotro.wing.types;
using com.obrotro.wi.serviceprotocols;
using com.obrotro.authentication.tokens;
using com.obrotro.wi.util;
using com.obrotro.xml.rt;


namespace com.obrotro.wing.core.xmlclient.transactions
{
    public class DotNetTransactionTransport : TransactionTransport
    {
        
        
        /// <summary>
        /// Set once by the static constructor from the "Network" trace setting, and checked before
        /// every trace call, including those that query WindowsIdentity.GetCurrent.
        /// </summary>
        private static readonly bool NETWORK_TRACING_ENABLED;
        
        /// <summary>
        /// Created by sendRequestPacket and consumed by receiveResponsePacketImpl; it is null until
        /// the first send, and each send replaces it, so an instance carries one exchange at a
        /// time.
        /// </summary>
        private HttpWebRequest request;
        
        
        /// <summary>
        /// When false, access tokens are ignored: no credentials are attached and the plain
        /// servicePath is always used.
        /// </summary>
        private bool useIntegratedUrl = true;
        
        public DotNetTransactionTransport(bool useIntegratedUrl)
        {
            this.useIntegratedUrl = useIntegratedUrl;
        }
        
        public override void initializeTransport()
        {
            // Only "http" or "https", in any letter case, is accepted; any other transport fails
            // with InternalException before a lookup is tried.
            if ((StringImpl.equalsIgnoreCase(this.transport, "http") || StringImpl.equalsIgnoreCase(this.transport, "https")))
            {
                try
                {
                    // The name is resolved only so that an unknown host is reported early; the
                    // address returned is discarded.
                    java.net.InetAddress.getByName(this.obrotroServer);
                }
                catch (java.net.UnknownHostException ex)
                {
                    Trace.traceIf(DotNetTransactionTransport.NETWORK_TRACING_ENABLED, this, "initializeTransport: exception=", ex);
                    throw new WireException("UnknownHost", this.obrotroServer);
                }
            }
            else
            {
                throw new InternalException("InternalError");
            }
        }
        
        public override void sendRequestPacket(XmlMarshall marshaller, XmlMessage xmlRequest, AccessToken accessToken)
        {
            // The message is marshalled to a string first and then encoded, so ContentLength can
            // be set from the real byte count.
            string reqXML = marshaller.MarshallMessageUTF8(xmlRequest);
            sbyte[] reqData = null;
            try
            {
                reqData = StringImpl.getBytes(reqXML, "UTF8");
            }
            catch (java.io.UnsupportedEncodingException)
            {
                // A missing UTF-8 encoder is turned into an unchecked exception, so callers do not
                // have to declare the checked one.
                throw new java.lang.RuntimeException("Unsupported UTF8 encoding");
            }
            Trace.traceIf(DotNetTransactionTransport.NETWORK_TRACING_ENABLED, this, ("sendRequestPacket: accessToken=" + accessToken));
            Trace.traceIf(DotNetTransactionTransport.NETWORK_TRACING_ENABLED, this, ("sendRequestPacket: xmlArray length=" + reqData.Length));
            try
            {
                ICredentials credentials = null;
                WindowsImpersonationContext impersonationContext = null;
                try
                {
                    // Credentials are chosen only when the integrated URL is enabled and a token
                    // is given; a token of any other type leaves credentials null, and the plain
                    // path is used.
                    if ((this.useIntegratedUrl && (accessToken != null)))
                    {
                        if (accessToken is UPNCredentials)
                        {
                            Trace.traceIf(DotNetTransactionTransport.NETWORK_TRACING_ENABLED, this, "sendRequestPacket: UPNCredentials");
                            UPNCredentials upnCredentials = ((UPNCredentials)accessToken);
                            // The UPN serves as the user name, and no domain is given.
                            NetworkCredential networkCred = new NetworkCredential(upnCredentials.getUPN(), ((ChangeablePasswordBasedAccessToken)upnCredentials).getPassword());
                            credentials = networkCred;
                        }
                        else if (accessToken is UserDomainPasswordCredentials)
                        {
                            Trace.traceIf(DotNetTransactionTransport.NETWORK_TRACING_ENABLED, this, "sendRequestPacket: UserDomainPasswordCredentials");
                            UserDomainPasswordCredentials userPassCredentials = ((UserDomainPasswordCredentials)accessToken);
                            NetworkCredential networkCred = new NetworkCredential(userPassCredentials.getUser(), ((ChangeablePasswordBasedAccessToken)userPassCredentials).getPassword(), userPassCredentials.getDomain());
                            credentials = networkCred;
                        }
                        else if (accessToken is WindowsToken)
                        {
                            WindowsToken windowsToken = ((WindowsToken)accessToken);
                            if (DotNetTransactionTransport.NETWORK_TRACING_ENABLED)
                            {
                                Trace.trace(this, ("sendRequestPacket: identity before impersonation: " + WindowsIdentity.GetCurrent().Name));
                            }
                            // Impersonation lasts until the finally block, so the request is
                            // created and the body written as the token's identity;
                            // DefaultCredentials then stands for that identity.
                            impersonationContext = windowsToken.getWindowsIdentity().Impersonate();
                            credentials = CredentialCache.DefaultCredentials;
                        }
                    }
                    if (DotNetTransactionTransport.NETWORK_TRACING_ENABLED)
                    {
                        Trace.trace(this, ("sendRequestPacket: identity before web request: " + WindowsIdentity.GetCurrent().Name));
                    }
                    string URI = this.transport + "://" + this.obrotroServer;
                    if ((this.obrotroServerTcpPort != 80))
                    {
                        URI = (URI + ":" + this.obrotroServerTcpPort);
                    }
                    // Any non-null credentials, including those from a WindowsToken, select
                    // integratedServicePath; otherwise servicePath is appended.
                    URI = (URI + ((credentials != null) ? this.integratedServicePath : this.servicePath));
                    Trace.traceIf(DotNetTransactionTransport.NETWORK_TRACING_ENABLED, this, ("sendRequestPacket: creating HttpWebRequest for: " + URI));
                    this.request = ((HttpWebRequest)(WebRequest.Create(URI)));
                    this.request.Method = "POST";
                    this.request.ContentType = "text/xml";
                    this.request.KeepAlive = true;
                    // This is the length of the UTF-8 bytes, not of the string, so text with
                    // multi-byte characters still gets the right length.
                    this.request.ContentLength = reqData.Length;
                    if ((credentials != null))
                    {
                        this.request.Credentials = credentials;
                    }
                    // Opening the request stream connects to the server, so connection failures
                    // show up here as WebException. The response is not read here.
                    Stream requestStream = this.request.GetRequestStream();
                    // The sbyte array is passed as byte[] through an object cast, which the CLR
                    // allows between these same-size element types.
                    requestStream.Write(((byte[])(object)reqData), 0, reqData.Length);
                    requestStream.Close();
                }
                finally
                {
                    // Undo puts the thread back on its previous identity even when the send
                    // throws; without it, later code on this thread would go on running as the
                    // impersonated user.
                    if ((impersonationContext != null))
                    {
                        impersonationContext.Undo();
                        impersonationContext.Dispose();
                    }
                }
            }
            catch (WebException ex)
            {
                Trace.traceIf(DotNetTransactionTransport.NETWORK_TRACING_ENABLED, this, "sendRequestPacket: exception=", ex);
                // Every WebException during the send, whatever its status, is reported as
                // WireException "ConnectionRefused" with the server and port.
                throw new WireException("ConnectionRefused", this.obrotroServer, new java.lang.Integer(this.obrotroServerTcpPort));
            }
            if (DotNetTransactionTransport.NETWORK_TRACING_ENABLED)
            {
                Trace.trace(this, ("sendRequestPacket: identity after web request: " + WindowsIdentity.GetCurrent().Name));
            }
        }
        
        public override XmlMessage receiveResponsePacketImpl(XmlMarshall marshaller)
        {
            XmlMessage respMessage = null;
            WebResponse response = null;
            java.io.InputStream respStream = null;
            try
            {
                // Uses the request stored by the last sendRequestPacket, which must have run first
                // on this instance.
                response = this.request.GetResponse();
                respStream = new DotNetXmlInputStream(response.GetResponseStream());
                string respHeaderStr = response.Headers.Get("Transfer-Encoding");
                string headerStr = response.Headers.Get("Transfer-Coding");
                // When chunking is named only under "Transfer-Coding" and not under
                // "Transfer-Encoding", the stream is wrapped so that chunk framing is decoded here
                // before parsing. Otherwise the stream is parsed as it is.
                if ((StringImpl.equalsIgnoreCase("chunked", headerStr) && !StringImpl.equalsIgnoreCase("chunked", respHeaderStr)))
                {
                    HttpDataInputStream httpDataInput = new HttpDataInputStream(respStream, false);
                    httpDataInput.setChunking(true, -1);
                    respStream = new CharlotteXmlInputStream(httpDataInput);
                }
                // The marshaller reads and parses the whole reply from the stream.
                respMessage = marshaller.MessageDataReceived(respStream);
            }
            catch (WebException ex)
            {
                // WebExceptions other than protocol errors are reported as ConnectionRefused,
                // as when sending.
                if (ex.Status.Equals(WebExceptionStatus.ProtocolError))
                {
                    // For an HTTP error status, the numeric code and the description go to
                    // handleHttpErrorPacket. If that returns normally, respMessage stays null and
                    // null is returned.
                    if (ex.Response is HttpWebResponse)
                    {
                        HttpWebResponse webResponse = ((HttpWebResponse)(ex.Response));
                        Trace.traceIf(DotNetTransactionTransport.NETWORK_TRACING_ENABLED, this, ("receiveResponsePacketImpl: status code=" + webResponse.StatusCode + ", description=" + webResponse.StatusDescription));
                        try
                        {
                            handleHttpErrorPacket(((int)webResponse.StatusCode), webResponse.StatusDescription);
                        }
                        finally
                        {
                            // The error response is closed whatever handleHttpErrorPacket does.
                            webResponse.Close();
                        }
                    }
                    else
                    {
                        // A protocol error without an HttpWebResponse cannot be analysed, so it is
                        // reported as InternalException.
                        throw new InternalException("InternalError");
                    }
                }
                else
                {
                    throw new WireException("ConnectionRefused", this.obrotroServer, new java.lang.Integer(this.obrotroServerTcpPort));
                }
            }
            finally
            {
                // Close failures are swallowed so they neither replace an exception already in
                // flight nor discard a message already parsed.
                try
                {
                    if ((respStream != null))
                    {
                        respStream.close();
                    }
                }
                catch (java.io.IOException)
                {
                }
                if ((response != null))
                {
                    response.Close();
                }
            }
            return respMessage;
        }
        
        /// <summary>
        /// Nothing is held open between calls: the response is closed in receiveResponsePacketImpl
        /// and each send creates a new request.
        /// </summary>
        public override void closeStream(bool bDestroyConnection)
        {
        }
        
        static DotNetTransactionTransport()
        {
            DotNetTransactionTransport.NETWORK_TRACING_ENABLED = Trace.enabled("Network");
        }
    }
}
