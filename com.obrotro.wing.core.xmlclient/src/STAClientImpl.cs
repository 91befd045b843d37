/*
 * Obtains STA tickets for a connection to an ICA server. getTicket checks its input, builds one
 * escaped XML connection-info document, and asks a ServiceSelector, taken from a ServicePool
 * cached per STAGroup in servicePools, for STA URLs to try. Each URL goes through
 * tryTATransaction; a failure marks that URL failed so the selector can offer another. The
 * sub-tickets gathered are joined by buildTicket into a single semicolon-separated string.
 * v4TicketCapable is shared by all calls on the instance, and dispose must come last because
 * getTicket refuses to run once ioconfig is cleared.
 */
using System;
using com.obrotro.authentication;
using com.obrotro.authentication.tokens;
using com.obrotro.wing.config;
using com.obrotro.wing.core.xmlclient.transactions;
using com.obrotro.wing.core.xmlclient.transactions.sta;
using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.core.xmlclient.util;
using com.obrotro.wing.types;
using com.obrotro.wing.types.arrangements;
using com.obrotro.wing.util;
using com.obrotro.wing.util.serviceselector;
using java.lang;
using java.util;
using ObjectInstance = com.ms.vjsharp.lang.ObjectImpl;

namespace com.obrotro.wing.core.xmlclient
{
    public class STAClientImpl : STAClient
    {
        // protocol constants
        private const String TICKET_SEPARATOR = ";";

        /// <summary>
        /// Ticket types requested from an STA; STA_VERSION1 is also the only authority ID type
        /// tryTATransaction accepts.
        /// </summary>
        private const String STA_VERSION1 = "STA-v1";
        private const String STA_VERSION4 = "STA-v4";

        private const String PROTOCOL = "ICA";
        private const String ANONYMOUS = "Anonymous";
        /// <summary>
        /// Keys of the values map sent with a v4 request in tryTATransaction.
        /// </summary>
        private const String VALUENAME_ICA_ADDRESS = "ICAAddress";
        private const String VALUENAME_CGP_ADDRESS = "CGPAddress";
        private const String VALUENAME_SSLRELAY_ADDRESS = "SSLRelayAddress";
        private const String VALUENAME_XDATA = "XData";
        private const String VALUENAME_REFRESHABLE = "Refreshable";

        private const String RESBUNDLE = "xmlclient_strings";

        /// <summary>
        /// Handed to every STATicketTransaction; dispose sets it to null, after which getTicket
        /// throws IllegalStateException.
        /// </summary>
        private IOConfig ioconfig = null;
        private StaticEnvironmentAdaptor envAdaptor;
        /// <summary>
        /// Starts true and is set false for good once an STA answers a v4 request with the
        /// bad-request error, so later calls on this instance ask for v1 tickets only.
        /// </summary>
        private bool v4TicketCapable;

        // map of STAGroups to the appropriate ServicePool
        private HashMap servicePools;

        // utility member variables
        LocalizableString STAFailMessage;

        public STAClientImpl(IOConfig ioconfig, StaticEnvironmentAdaptor envAdaptor)
        {
            this.ioconfig = ioconfig;
            this.envAdaptor = envAdaptor;
            v4TicketCapable = true;

            // Maps each STAGroup to its ServicePool; every access goes through getServiceSelector
            // under a lock on the map itself.
            servicePools = new HashMap(5);
            // Built once and passed as an argument into the other error messages and exception
            // logs.
            STAFailMessage = new LocalizableString(
                                envAdaptor.getResourceBundleFactory(RESBUNDLE),
                                "STAClientImpl.STAFailed");
        }

        /// <summary>
        /// Returns a selector from the group's ServicePool, creating the pool on first use with a
        /// load-balancing or failover strategy according to the group's flag, along with its STA
        /// URLs and bypass duration.
        /// </summary>
        private ServiceSelector getServiceSelector(STAGroup stagroup)
        {
            ServiceSelector toReturn;
            ServicePool servicePool;
            lock( servicePools )
            {
                servicePool = (ServicePool)servicePools.get(stagroup);
                if (servicePool == null)
                {
                    servicePool = new ServicePool(
                        stagroup.getUseLoadBalancing()
                        ? ServiceSelectorType.LOAD_BALANCER
                        : ServiceSelectorType.FAILOVER,
                    stagroup.getSTAURLs(), stagroup.getBypassDuration());
                    // The pool is stored under a new STAGroup built from the argument rather than
                    // under the caller's object.
                    servicePools.put(new STAGroup(stagroup), servicePool);
                }
                // Creating and looking up the pool inside one lock means concurrent first calls
                // for the same group share a single pool.
                toReturn = servicePool.getServiceSelector();
            }
            return toReturn;
        }

        /**
         * This method contains all the code for interacting with one or more STAs
         * 
         * @throws SourceIOException
         */
        public virtual ServiceAddressTicket getTicket(
                STAGroup stagroup,
                ServiceAddress icaServerAddress,
                ServiceAddress cgpServerAddress,
                ServiceAddress cgpIcaServerAddress,
                ServiceAddress sslRelayAddress,
                AccessToken token, String applicationName,
                bool useSessionReliability,
                bool useTwoTickets)
        {
            // Only these three arguments are required; the CGP and SSL relay addresses may be null
            // and are left out of v4 requests in that case.
            if (icaServerAddress == null || token == null
                    || applicationName == null)
                throw new java.lang.IllegalArgumentException(
                        "STAClient cannot have null arguments for getTicket");

            if (stagroup == null)
                throw new java.lang.IllegalStateException(
                        "Need to set STAs before getting ticket");
            if (ioconfig == null)
                throw new java.lang.IllegalStateException(
                        "Need to set IOConfig before getting ticket");

            // get account name etc. from AccessToken
            String accountName = ANONYMOUS;
            String accountDomain = ANONYMOUS;
            // With no account identity on the token, both account name and domain stay
            // "Anonymous".
            AccountIdentity accountIdentity = token.getAccountIdentity();
            if (accountIdentity != null)
            {
                accountName = accountIdentity.getAccount("");
                accountDomain = accountIdentity.getAuthority("");
            }

            // Either session reliability or two tickets calls for a v4 request, but only while
            // v4TicketCapable is still true.
            bool includeV4Ticket = useSessionReliability || useTwoTickets;

            // Generate the CtxConnInfo Document once so we can reuse it.
            String ctxConnInfo = generateCtxConnInfoDoc(icaServerAddress,
                    accountName, accountDomain, applicationName, PROTOCOL);

            /*
             * Start the Protocol Transation at first STA in STAGroup, keep on
             * tring till one is found or we go through them all.
             */
            LinkedList toReturn = new LinkedList();
            // The same selector serves every attempt in this call, so URLs marked failed or tried
            // are skipped by later iterations.
            ServiceSelector serviceSelector = getServiceSelector(stagroup);

            // The loop stops once this many sub-tickets are collected, or earlier when URLs run
            // out after at least one success.
            int numToRequest = (useTwoTickets ? 2 : 1);
            try
            {
                while (toReturn.size() < numToRequest)
                {
                    // firstAttempt stays true only until the first sub-ticket is collected.
                    bool firstAttempt = toReturn.isEmpty();
                    String urlString = (String)serviceSelector.getService(
                            firstAttempt);
                    // A null URL means the selector has nothing left to offer; with one sub-ticket
                    // already in hand the call returns that alone, otherwise it logs and throws
                    // SourceIOException.
                    if (urlString == null)
                    {
                        if (!toReturn.isEmpty())
                            break;

                        LocalizableString msg;
                        msg = new LocalizableString(
                                            envAdaptor.getResourceBundleFactory(RESBUNDLE),
                                            "STAClientImpl.AllSTAsFailed");
                        envAdaptor.getDiagnosticLogger().log(
                                MessageType.ERROR, msg);
                        throw new SourceIOException(
                            "No functioning STAs could be found");
                    }

                    try
                    {
                        // The CtxConnInfo document built above is reused for every STA and for
                        // both tickets.
                        String[] subTicket = tryTATransaction(
                                urlString, icaServerAddress,
                                cgpServerAddress, cgpIcaServerAddress,
                                sslRelayAddress,
                                ctxConnInfo,
                                includeV4Ticket && v4TicketCapable);
                        // A null result means the reply had the wrong ticket or authority type,
                        // which counts as a failure of this STA.
                        if (subTicket == null)
                        {
                            serviceSelector.markFailed(urlString);
                        }
                        else
                        {
                            // A success marks the URL tried, so a second ticket is requested from
                            // another STA where the selector offers one.
                            serviceSelector.markTried(urlString);
                            toReturn.add(subTicket);
                        }
                    }
                    catch (java.net.MalformedURLException mue)
                    {
                        LocalizableString msg;
                        msg = new LocalizableString(
                                            envAdaptor.getResourceBundleFactory(RESBUNDLE),
                                            "STAClientImpl.InvalidSTAAddress",
                                            new object[] { urlString,
                                            STAFailMessage });
                        envAdaptor.getDiagnosticLogger().log(
                                MessageType.ERROR, msg);
                        serviceSelector.markFailed(urlString);
                    }
                    catch (WireException we)
                    {
                        // A bad-request error on a v4 request clears v4TicketCapable without
                        // marking the URL failed, so the next iteration can ask again with a v1
                        // request.
                        if (includeV4Ticket && v4TicketCapable
                                && com.ms.vjsharp.lang.StringImpl.equals(we.getErrorId(), "CharlotteErrorBadRequest"))
                        {
                            LocalizableString msg;
                            msg = new LocalizableString(
                                                envAdaptor.getResourceBundleFactory(RESBUNDLE),
                                                "STAClientImpl.V4TicketsNotSupported",
                                                urlString);
                            envAdaptor.getDiagnosticLogger().log(
                                    MessageType.INFORMATION, msg);
                            v4TicketCapable = false;
                        }
                        else
                        {
                            // Logs only the first failure of a URL, so retries of an already
                            // failed STA add no repeated entries.
                            if (!serviceSelector.isFailed(urlString))
                                we.logException(urlString, STAFailMessage,
                                            envAdaptor);
                            serviceSelector.markFailed(urlString);
                        }
                    }
                    catch (TransactionStatusException tse)
                    {
                        if (!serviceSelector.isFailed(urlString))
                            tse.logException(urlString, STAFailMessage,
                                        envAdaptor);
                        serviceSelector.markFailed(urlString);
                    }
                }
            }
            finally
            {
                // Runs on success and on exception, so tried marks never carry over into the next
                // getTicket call.
                serviceSelector.clearTriedServices();
            }

            // toReturn holds at least one sub-ticket here, because an empty list leads to an
            // exception above.
            return buildTicket(toReturn, useTwoTickets);
        }

        /// <summary>
        /// Joins sub-tickets of the form {version, authorityID, ticket} into
        /// ";version;authority;ticket", then appends ";authority;ticket" for a second sub-ticket;
        /// subTickets must not be empty.
        /// </summary>
        private ServiceAddressTicket buildTicket(List subTickets,
                bool useTwoTickets)
        {
            int numTickets = subTickets.size();
            Iterator itr = subTickets.iterator();
            String[] firstTicket = (String[])itr.next();

            String toReturn = TICKET_SEPARATOR;
            // With two sub-tickets the version field is the literal "42", e.g. ";42;A1;T1;A2;T2";
            // with one, even if two were asked for, it is that sub-ticket's own version, e.g.
            // ";STA-v1;A1;T1".
            toReturn += ((useTwoTickets && numTickets == 2) ? "42"
                    : firstTicket[0]);
            toReturn += TICKET_SEPARATOR + firstTicket[1] + TICKET_SEPARATOR
                        + firstTicket[2];

            if (useTwoTickets && itr.hasNext()) {
                String[] secondTicket = (String[])itr.next();
                toReturn += TICKET_SEPARATOR + secondTicket[1]
                            + TICKET_SEPARATOR + secondTicket[2];
            }
            return new ServiceAddressTicket(toReturn);
        }

        public virtual void dispose()
        {
            // Safe to call twice; the second call finds ioconfig null and does nothing.
            if (ioconfig != null)
            {
                ioconfig.dispose();
                ioconfig = null;
            }
        }

        /**
         * Tries a single STA ticket transaction.
         * 
         * @param urlString
         *            the STA URL.
         * @param tryV4Tickets
         *            should we try the STA-v4 protocol?
         * 
         * @return {"version", "authorityID", "ticket"}, or null if the reply
         *         did not carry the requested ticket and authority types.
         * 
         * @throws MalformedURLException
         * @throws WireException
         * @throws TransactionStatusException
         */
        private String[] tryTATransaction(String urlString,
                    ServiceAddress icaServerAddress,
                    ServiceAddress cgpServerAddress,
                    ServiceAddress cgpIcaServerAddress,
                    ServiceAddress sslRelayAddress,
                    String xData,
                    bool tryV4Tickets)
        {
            // Parses the URL first, so a malformed address throws MalformedURLException before any
            // transaction is built.
            URL url = new URL(urlString);
            String ticketType;
            String mode = STA_VERSION1;

            // The parsed path is given a leading "/" before being handed to the transaction.
            STATicketTransaction ticketTransaction = new STATicketTransaction(
                    ioconfig, url.getTransport(), url.getHost(), url.getPort(),
                    "/" + url.getPath());
            if (tryV4Tickets)
            {
                ticketType = STA_VERSION4;
                java.util.Map dataStructure = new java.util.HashMap();
                dataStructure.put(VALUENAME_ICA_ADDRESS, icaServerAddress
                                .getAddress());
                // The CGP entry needs both addresses and is sent as "cgpAddress:cgpIcaAddress";
                // with either one null it is omitted.
                if (cgpServerAddress != null && cgpIcaServerAddress != null)
                {
                    dataStructure.put(
                            VALUENAME_CGP_ADDRESS,
                            (cgpServerAddress.getAddress() + ":"
                            + cgpIcaServerAddress.getAddress()));
                }
                if (sslRelayAddress != null)
                {
                    dataStructure.put(VALUENAME_SSLRELAY_ADDRESS, sslRelayAddress
                            .getAddress());
                }
                // The connection-info document travels as XData, and the ticket is requested as
                // not refreshable both in the map and through setRefreshable.
                dataStructure.put(VALUENAME_XDATA, xData);
                dataStructure.put(VALUENAME_REFRESHABLE, "false");
                ticketTransaction.setValues(dataStructure);
                ((STATicketTransaction)ticketTransaction).setRefreshable(java.lang
                        .Boolean.FALSE);
            }
            else
            {
                // A v1 request carries only the ICA server address as data plus the same XData
                // document.
                ticketType = STA_VERSION1;
                ticketTransaction.setData(icaServerAddress.getAddress());
                ((STATicketTransaction)ticketTransaction).setXData(xData);
            }
            // The STA is told which ticket type and authority ID type are allowed; the reply is
            // checked against both below.
            ticketTransaction.setAllowedTicketType(ticketType);
            ticketTransaction.setAllowedAuthorityIDType(mode);
            ticketTransaction.Transact();

            // Only a reply whose ticket type and authority type both match the request is
            // accepted; any mismatch is logged with expected and actual values, and null is
            // returned.
            if (ticketType.Equals(ticketTransaction.getTicketType())
                    && mode.Equals(ticketTransaction.getAuthorityType()))
            {
                String[] toReturn = { ticketTransaction.getTicketVersion(),
                            ticketTransaction.getAuthorityID(),
                            ticketTransaction.getTicket() };
                return toReturn;
            }
            LocalizableString msg;
            msg = new LocalizableString(
                                envAdaptor.getResourceBundleFactory(RESBUNDLE),
                                "STAClientImpl.BadTicket",
                                new object[] { urlString, STAFailMessage,
                                ticketType,
                                ticketTransaction.getTicketType(),
                                mode,
                                ticketTransaction.getAuthorityType() });
            envAdaptor.getDiagnosticLogger().log(MessageType.ERROR, msg);
            return null;
        }

        /// <summary>
        /// Builds the CtxConnInfo document with every value passed through escape, so characters
        /// such as "&lt;" or "&amp;" in a user or application name cannot break the XML.
        /// </summary>
        private static String generateCtxConnInfoDoc(
                ServiceAddress serverAddress,
                String userName, String userDomain, String applicationName,
                String protocol)
        {
            String toReturn = "<?xml version=\"1.0\"?>";
            // The DOCTYPE is written inside an XML comment, so the document carries no live DTD
            // declaration.
            toReturn += "<!--DOCTYPE CtxConnInfoProtocol SYSTEM \"CtxConnInfo.dtd\"-->";
            toReturn += "<CtxConnInfo version=\"1.0\">";
            toReturn += "<ServerAddress>" + escape(serverAddress.getAddress())
                        + "</ServerAddress>";
            toReturn += "<UserName>" + escape(userName) + "</UserName>";
            toReturn += "<UserDomain>" + escape(userDomain) + "</UserDomain>";
            toReturn += "<ApplicationName>" + escape(applicationName)
                        + "</ApplicationName>";
            toReturn += "<Protocol>" + escape(protocol) + "</Protocol>";
            toReturn += "</CtxConnInfo>";
            return toReturn;
        }

        /**
         * Encode a string so that it can be appended to an XML element which itself
         * will contained within appropriate XML element tags. The encoding follows
         * the "XML Recommendation" for plain text.
         * 
         * @see http://www.w3.org/TR/19980210-REC-xml#sec-rmd
         * @param Value
         *            string value to encode for insertion in XML element body.
         */
        private static String escape(String Value)
        {
            // Replaces the five XML special characters with their entities and copies every other
            // character unchanged, e.g. "a<b & 'c'" becomes "a&lt;b &amp; &apos;c&apos;"; an empty
            // string comes back empty.
            char c;
            java.lang.StringBuffer escaped = new java.lang.StringBuffer();
            for (int i = 0; i < com.ms.vjsharp.lang.StringImpl.length(Value); i++) {
                c = com.ms.vjsharp.lang.StringImpl.charAt(Value, i);
                switch (c) {
                    case '&':
                        escaped.append('&');
                        escaped.append('a');
                        escaped.append('m');
                        escaped.append('p');
                        escaped.append(';');
                        break;
                    case '<':
                        escaped.append('&');
                        escaped.append('l');
                        escaped.append('t');
                        escaped.append(';');
                        break;
                    case '>':
                        escaped.append('&');
                        escaped.append('g');
                        escaped.append('t');
                        escaped.append(';');
                        break;
                    case '\'':
                        escaped.append('&');
                        escaped.append('a');
                        escaped.append('p');
                        escaped.append('o');
                        escaped.append('s');
                        escaped.append(';');
                        break;
                    case '\"':
                        escaped.append('&');
                        escaped.append('q');
                        escaped.append('u');
                        escaped.append('o');
                        escaped.append('t');
                        escaped.append(';');
                        break;
                    default:
                        escaped.append(c);
                        break;
                }
            }
            return escaped.ToString();
        }
    }
}
