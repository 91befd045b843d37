/*
 * Runs user operations against a farm of XML services: credential checks, account lookups,
 * password change, session reconnect, disconnect and logoff, launch address and ticket requests,
 * desktop power-off and resource enumeration. Most operations share one loop. A fresh
 * MPSServiceSelector over the shared servicePool hands out a service, a transaction is built and
 * run with the shared ioConfig, and a WireException or a CharlotteErrorUnspecified status marks
 * that service failed or tried before the loop goes round again. The loop ends when a service
 * succeeds, or when the selector returns null and SourceUnavailableException is thrown. Other
 * status codes either end the loop with a partial result or are logged and rethrown. getAddress
 * returns the service it used, while getLaunchRef and getTicket work only against a service passed
 * in by the caller.
 */
using System;
using com.obrotro.authentication.tokens;
using com.obrotro.wing;
using com.obrotro.wing.config;
using com.obrotro.wing.core.mpssource;
using com.obrotro.wing.core.xmlclient;
using com.obrotro.wing.core.xmlclient.transactions;
using com.obrotro.wing.core.xmlclient.transactions.machinecontrol;
using com.obrotro.wing.core.xmlclient.transactions.nfuse;
using com.obrotro.wi.util;
using com.obrotro.wing.core.xmlclient.transactions.admin;
using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.core.xmlclient.util;
using com.obrotro.wing.types;
using com.obrotro.wing.util;
using com.obrotro.wing.util.serviceselector;

namespace com.obrotro.wing.core.mpssourceimpl {
	/// <summary>
	/// Holds per-farm configuration and the shared I/O state used by every operation. No
	/// per-request state is kept in fields: each operation builds its own selector and transaction.
	/// </summary>
	public class MPSFarmFacade {
		/// <summary>
		/// Read here only for its name, which labels the all-services-failed log entry and keys the
		/// TicketCache lookups in disconnectSessions and logoffSessions.
		/// </summary>
		private com.obrotro.wing.config.MPSFarmConfig farmConfig;
		/// <summary>
		/// Supplies the no-load-bias flag and the client-address trust setting for getAddress, the
		/// trust setting for enumeration, and the high-colour icon sizes for detail lookups.
		/// </summary>
		private com.obrotro.wing.config.GlobalConfiguration globalConfig;
		/// <summary>
		/// Shared pool from which every operation's MPSServiceSelector draws services; see
		/// getServiceSelector.
		/// </summary>
		private com.obrotro.wing.util.serviceselector.ServicePool servicePool;
		/// <summary>
		/// Source of the resource bundles and the diagnostic logger for every event-log message
		/// written here.
		/// </summary>
		private com.obrotro.wing.StaticEnvironmentAdaptor env;
		/// <summary>
		/// Passed to every transaction and every capability discovery. dispose releases it and sets
		/// it to null, after which getIOConfig returns null.
		/// </summary>
		private com.obrotro.wing.core.xmlclient.IOConfig ioConfig;
		private Logger logger;
		/// <summary>
		/// Client types sent with every ApplistTransaction, both in enumeration and in the plain
		/// access check.
		/// </summary>
		private String[] clientTypeStrings;
		/// <summary>
		/// When false, getReconnectApps returns an empty FULL set, and disconnectSessions and
		/// logoffSessions return false, without contacting any service. powerOffDesktop does not
		/// consult it.
		/// </summary>
		private bool allowSessionTransactions;
		/// <summary>
		/// When true, enumeration also asks for the rade-offline-mode attribute.
		/// </summary>
		private bool streaming;

		/// <summary>
		/// Validates the token and, on services that can validate credentials separately, reports
		/// password expiry; other services get the plain applist check. The method name passed in
		/// only labels trace output.
		/// </summary>
		public virtual AccessTokenValidity checkAccessTokenWithExpiry(AccessToken accessToken) {
			MPSFarmFacade self = this;
			return self.checkAccessTokenImpl((MPSFarmFacade.MPSAccessTokenCheck)(new MPSFarmFacade.MPSAccessTokenCheckWithExpiry(this, "checkAccessTokenWithExpiry", accessToken)));
		}
		/// <summary>
		/// Validates the token and fills in its user and group SIDs in one request. A service
		/// lacking either needed capability raises a CapabilityNotSupported WireException, so
		/// checkAccessTokenImpl marks it failed and tries the next one.
		/// </summary>
		public virtual AccessTokenValidity checkAccessTokenWithAccountInfo(SIDBasedToken accessToken) {
			MPSFarmFacade self = this;
			return self.checkAccessTokenImpl((MPSFarmFacade.MPSAccessTokenCheck)(new MPSFarmFacade.MPSAccessTokenCheckWithAccountInfo(this, "checkAccessTokenWithAccountInfo", accessToken)));
		}
		/// <summary>
		/// Looks up the SIDs for a token without validating a password. Password tokens are
		/// rejected before any service is contacted, and the message points such callers to
		/// checkAccessTokenWithAccountInfo.
		/// </summary>
		public virtual AccessTokenValidity fillInUserIdentityInfo(SIDBasedToken token) {
			MPSFarmFacade self = this;
			if (token is PasswordBasedToken) {
				throw new java.lang.IllegalArgumentException("PasswordBasedToken cannot be used with this method. Use checkAccessTokenWithAccountInfo instead");
			}
			// With this checker, an unknown user comes back as FAILED rather than being thrown.
			return self.checkAccessTokenImpl((MPSFarmFacade.MPSAccessTokenCheck)(new MPSFarmFacade.FillInUserIdentityInfo(this, "FillInUserIdentityInfo", (SIDBasedToken)token)));
		}
		/// <summary>
		/// Resolves the given account entries to full account information through an
		/// AccountInfoTransaction. A 405 packet or a bad-request error marks the service tried; any
		/// other wire error marks it failed. Every TransactionStatusException marks the service
		/// tried. When the selector runs out, the failure is logged and SourceUnavailableException
		/// is thrown.
		/// </summary>
		public virtual java.util.Map getFullAccountInfo(java.util.Collection accountInfos) {
			MPSFarmFacade self = this;
			MPSServiceSelector mPSServiceSelector = self.getServiceSelector();
			MPSService mPSService = null;
			java.util.Map accountInfoMap = null;
			// The loop ends only when a service returns a map, or when the selector is exhausted
			// and the throw below leaves the method.
			while (accountInfoMap == null) {
				try {
					mPSService = mPSServiceSelector.getService();
					if (mPSService != null) {
						// No access token is sent; the account entries alone drive the lookup.
						AccountInfoTransaction accountInfoTransaction = new AccountInfoTransaction(self.getIOConfig(), mPSService, (AccessToken)null, accountInfos);
						accountInfoTransaction.Transact();
						com.obrotro.wing.types.ServiceAddress address = mPSService.getConnectionConfig().getAddress();
						// Per-entry lookup failures do not fail the call. They are written to the
						// event log before the map is read, so a map that lacks some entries can
						// still be returned.
						self.logAccountLookupErrors(accountInfoTransaction, address);
						accountInfoMap = accountInfoTransaction.getFullAccountInfoMap();
					} else {
						self.logAllXmlServicesFailed(farmConfig.getName());
						throw (SourceUnavailableException)new SourceUnavailableException("No XML services available.");
					}
				}
				catch (WireException wex) {
					wex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
					self.trace(new System.Text.StringBuilder().Append("getFullAccountInfo - WireException: ").Append(wex.getMessage()).ToString(), (object)wex);
					// Only these two request-rejection codes mark the service tried; every other
					// wire error marks it failed.
					if (((XmlClientException)wex).isEqual("HttpErrorPacket405") || wex.isEqual("CharlotteErrorBadRequest")) {
						mPSServiceSelector.markTried(mPSService);
					} else {
						mPSServiceSelector.markFailed(mPSService);
					}
				}
				catch (TransactionStatusException tex) {
					self.trace(new System.Text.StringBuilder().Append("getFullAccountInfo - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (object)tex);
					tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
					mPSServiceSelector.markTried(mPSService);
				}
			}
			return accountInfoMap;
		}
		/// <summary>
		/// Writes one event-log message listing each failed lookup, one per line, and logs nothing
		/// when the list is empty. Each failure is an Object[] whose elements 2 and 3 are written
		/// as "a (b)"; elements 0 and 1 are not used here. For two failures X/Y and P/Q the text
		/// is: newline, "X (Y)", newline, "P (Q)", newline, newline.
		/// </summary>
		private void logAccountLookupErrors(AccountInfoTransaction accountInfoTransaction, com.obrotro.wing.types.ServiceAddress serviceAddress) {
			java.util.List lookupFailures = accountInfoTransaction.getLookupFailures();
			if (lookupFailures.isEmpty()) {
				return;
			}
			String text = System.Environment.NewLine;
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(text);
			java.util.Iterator iterator = lookupFailures.iterator();
			while (iterator.hasNext()) {
				Object[] os = (Object[])iterator.next();
				stringBuilder.Append(os[2]);
				stringBuilder.Append(" (");
				stringBuilder.Append(os[3]);
				stringBuilder.Append(")");
				stringBuilder.Append(text);
			}
			stringBuilder.Append(text);
			// A null address is logged as an empty string.
			String address = serviceAddress != null ? serviceAddress.ToString() : "";
			String[] array = new String[] {address, stringBuilder.ToString()};
			// The address fills the message's first argument and the failure list its second.
			com.obrotro.wing.core.xmlclient.util.Utilities.logEventLogMessage(env, RESBUNDLE, MSGKEY_FAILED_RETRIEVING_ACCOUNT_INFO, (Object[])array);
		}

		/// <summary>
		/// Shared retry loop for every credential check; the checker's checkAccess runs on each
		/// service in turn. A WireException, including the CapabilityNotSupported one some checkers
		/// raise, marks the service failed. A CharlotteErrorUnspecified status marks it tried, and
		/// the loop moves on. Any other status ends the loop with the result of
		/// catchTransactionStatusException, which can itself throw. The last wire or status
		/// exception becomes the cause of the SourceUnavailableException raised when no service is
		/// left.
		/// </summary>
		private AccessTokenValidity checkAccessTokenImpl(MPSFarmFacade.MPSAccessTokenChecker checker) {
			MPSFarmFacade self = this;
			AccessTokenValidity accessTokenValidity = null;
			java.lang.Exception ex = null;
			MPSServiceSelector mPSServiceSelector = self.getServiceSelector();
			MPSService mPSService = null;
			while (accessTokenValidity == null) {
				try {
					mPSService = mPSServiceSelector.getService();
					if (mPSService != null) {
						accessTokenValidity = checker.checkAccess(mPSService);
					} else {
						self.logAllXmlServicesFailed(farmConfig.getName());
						// ex carries the last per-service failure, or null if the selector had no
						// service to offer at all.
						throw (SourceUnavailableException)new SourceUnavailableException("No XML services available", ex);
					}
				}
				catch (WireException wex) {
					// getMethodName labels which public method this trace belongs to.
					self.trace(new System.Text.StringBuilder().Append(checker.getMethodName()).Append(" - WireException: ").Append(wex.getMessage()).ToString(), (object)wex);
					ex = wex;
					mPSServiceSelector.markFailed(mPSService);
					self.logException(mPSService.getConnectionConfig(), wex, MSGKEY_XMLSERVICEFAILED, env);
				}
				catch (TransactionStatusException tex) {
					self.trace(new System.Text.StringBuilder().Append(checker.getMethodName()).Append(" - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (object)tex);
					if (tex.isEqual("CharlotteErrorUnspecified")) {
						ex = tex;
						mPSServiceSelector.markTried(mPSService);
						self.logException(mPSService.getConnectionConfig(), tex, MSGKEY_XMLSERVICETRIED, env);
					} else {
						// A definite answer from a service, such as a rejected or expired
						// credential, is not retried elsewhere; it becomes the result.
						accessTokenValidity = checker.catchTransactionStatusException(tex);
					}
				}
			}
			// Reached only once a result has been set; every thrown exception skips it.
			mPSServiceSelector.clearTriedServices();
			return accessTokenValidity;
		}
		/// <summary>
		/// Changes the password through a single service, with no failover. The token must be
		/// password-based and its stored password must equal oldPassword; otherwise
		/// USER_OR_OLD_INVALID is returned with no network call. Known ChangePassword status codes
		/// map to result values. Any other status gives UNKNOWN_FAILURE after logging, and a wire
		/// failure is wrapped in SourceIOException.
		/// </summary>
		public virtual ChangePasswordResult changePassword(AccessToken token, String oldPassword, String newPassword) {
			MPSFarmFacade self = this;
			ChangePasswordResult changePasswordResult = ChangePasswordResult.UNKNOWN_FAILURE;
			MPSServiceSelector mPSServiceSelector = self.getServiceSelector();
			MPSService mPSService = null;
			try {
				if (!(token is PasswordBasedToken)) {
					return ChangePasswordResult.USER_OR_OLD_INVALID;
				}
				// Comparing locally keeps a wrong old password from ever reaching the service.
				if (!((PasswordBasedToken)token).getPassword().Equals(oldPassword)) {
					return ChangePasswordResult.USER_OR_OLD_INVALID;
				}
				mPSService = mPSServiceSelector.getService();
				if (mPSService != null) {
					ChangePasswordTransaction changePasswordTransaction = new ChangePasswordTransaction(self.getIOConfig(), token, oldPassword, newPassword, mPSService.getConnectionConfig());
					changePasswordTransaction.Transact();
					changePasswordResult = ChangePasswordResult.SUCCESS;
					// Done only after the transaction succeeded, so the token now holds the new
					// password.
					if (token is ChangeableSecretToken) {
						((ChangeableSecretToken)token).setSecret(newPassword);
					}
				} else {
					throw (SourceUnavailableException)new SourceUnavailableException("No XML services available.");
				}
			}
			catch (WireException wex) {
				wex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
				self.trace(new System.Text.StringBuilder().Append("changePassword - WireException: ").Append(wex.getMessage()).ToString(), (object)wex);
				throw (SourceIOException)new SourceIOException((java.lang.Throwable)wex);
			}
			catch (TransactionStatusException tex) {
				self.trace(new System.Text.StringBuilder().Append("changePassword - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (object)tex);
				if (tex.isEqual("ChangePasswordOldInvalid")) {
					changePasswordResult = ChangePasswordResult.USER_OR_OLD_INVALID;
				} else if (tex.isEqual("ChangePasswordNewInvalid")) {
					changePasswordResult = ChangePasswordResult.NEW_INVALID;
				} else if (tex.isEqual("ChangePasswordConsistencyCheck")) {
					changePasswordResult = ChangePasswordResult.FAILED_CONSISTENCY_CHECK;
				} else {
					changePasswordResult = ChangePasswordResult.UNKNOWN_FAILURE;
					tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
				}
			}
			return changePasswordResult;
		}
		/// <summary>
		/// Lists the sessions the user can reconnect to, as an AppSet with a QueryStatus. A service
		/// that rejects the request, does not trust workspace control or does not license it ends
		/// the search with an empty PARTIAL_PERSISTENT set. A successful transaction that reports a
		/// workspace-control partial failure gives PARTIAL_TEMPORARY.
		/// </summary>
		public virtual AppSet getReconnectApps(Context ctxt, AccessToken accessToken, bool bWithActive, bool bUseClientName) {
			MPSFarmFacade self = this;
			// flag records a completed transaction, while finished ends the loop. finished can be
			// set without flag when a service gives a final refusal.
			bool flag = false;
			bool finished = false;
			java.lang.Exception ex = null;
			ReconnectTransaction reconnectTransaction = null;
			MPSServiceSelector mPSServiceSelector = self.getServiceSelector();
			QueryStatus queryStatus = QueryStatus.FULL;
			if (accessToken == null) {
				throw new java.lang.IllegalArgumentException("AccessToken must be non-null to reconnect apps");
			}
			if (accessToken is GuestToken) {
				// A guest token returns an empty, complete set without any request.
				return new AppSet(new java.util.Vector(), QueryStatus.FULL);
			}
			if (!allowSessionTransactions) {
				return new AppSet(new java.util.Vector(), QueryStatus.FULL);
			}
			while (true) {
				MPSService mPSService = null;
				try {
					mPSService = mPSServiceSelector.getService();
					if (mPSService != null) {
						String text = ctxt.getClientDeviceInfo().getClientName();
						// Capabilities are discovered first because the last constructor argument
						// depends on LAUNCH_REFERENCE.
						CapabilitiesDiscoverer.discoverCapabilities(mPSService, self.getIOConfig());
						// The last argument equals bUseClientName || !LAUNCH_REFERENCE, so it is
						// false only when the caller does not ask for the client name and the
						// service supports launch references. For example, bUseClientName=false
						// gives false on a service with the capability and true on one without it.
						reconnectTransaction = new ReconnectTransaction(self.getIOConfig(), mPSService, accessToken, text, "ica30", "all", bWithActive, !((!bUseClientName) && mPSService.hasCapability(MPSServiceCapabilityType.LAUNCH_REFERENCE)));
						((NFuseAccessConditionTransaction)reconnectTransaction).setAccessConditions(ctxt.getAccessConditions());
						reconnectTransaction.Transact();
					} else {
						self.logAllXmlServicesFailed(farmConfig.getName());
						throw (SourceUnavailableException)new SourceUnavailableException("No XML services available", ex);
					}
					// Reached only when the transaction completed, since the else branch throws.
					flag = true;
					finished = true;
				}
				catch (WireException wex) {
					self.trace(new System.Text.StringBuilder().Append("getReconnectApps - WireException: ").Append(wex.getMessage()).ToString(), (object)wex);
					// Here a request rejection stops the search instead of trying another service;
					// the result is an empty PARTIAL_PERSISTENT set.
					if (wex.isEqual("HttpErrorPacket405") || wex.isEqual("CharlotteErrorBadRequest")) {
						finished = true;
						queryStatus = QueryStatus.PARTIAL_PERSISTENT;
						wex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
					} else {
						ex = wex;
						mPSServiceSelector.markFailed(mPSService);
						self.logException(mPSService.getConnectionConfig(), wex, MSGKEY_XMLSERVICEFAILED, env);
					}
				}
				catch (TransactionStatusException tex) {
					self.trace(new System.Text.StringBuilder().Append("getReconnectApps - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (object)tex);
					// Untrusted or unlicensed workspace control is final for this call: no other
					// service is tried, and the empty set is marked PARTIAL_PERSISTENT.
					if (tex.isEqual("WorkspaceControlNotTrusted")) {
						finished = true;
						queryStatus = QueryStatus.PARTIAL_PERSISTENT;
						tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
					} else if (tex.isEqual("NotLicensed")) {
						finished = true;
						queryStatus = QueryStatus.PARTIAL_PERSISTENT;
						self.logWorkspaceControlNotLicensed(mPSService.getConnectionConfig(), tex.getRequestClass(), env);
					} else if (tex.isEqual("CharlotteErrorUnspecified")) {
						ex = tex;
						mPSServiceSelector.markTried(mPSService);
						self.logException(mPSService.getConnectionConfig(), tex, MSGKEY_XMLSERVICETRIED, env);
					} else {
						// The token's password is expired before rethrowing, so the caller's token
						// reflects the service's demand for a change.
						if (tex.isEqual("CharlotteErrorCredentialsMustChange")) {
							self.setPasswordExpired(accessToken);
							throw;
						}
						tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
						throw;
					}
				}
				if (finished) {
					break;
				}
			}
			mPSServiceSelector.clearTriedServices();
			// reconnectTransaction is only read when flag shows it completed.
			if (flag && reconnectTransaction.getWorkspaceControlPartialFailure()) {
				queryStatus = QueryStatus.PARTIAL_TEMPORARY;
			}
			if (flag) {
				return new AppSet(reconnectTransaction.getReconnectAppData(), queryStatus);
			}
			// Reached when the search ended on a refusal; the status set in the catch block goes
			// with the empty list.
			return new AppSet(new java.util.Vector(), queryStatus);
		}
		/// <summary>
		/// Asks the farm which server should host a launch of appName, and returns the address
		/// details together with the service that answered. Each attempt copies every request
		/// parameter onto a fresh AddressTransaction. Wire errors and CharlotteErrorUnspecified
		/// move on to the next service. Every other status is rethrown, after expiring the
		/// password, converting it to RetryRequiredException or logging a licence error as its code
		/// requires.
		/// </summary>
		public virtual AddressInfoAndMPSService getAddress(Context ctxt, AccessToken accessToken, String appName, String clientName, bool alternate, MPSAddressingType requestedAddressType, String friendlyName, String hostId, String hostIdType, String sessionId, NameValuePair[] cookies, String clientType, String retryKey) {
			MPSFarmFacade self = this;
			String ticketTag = (String)null;
			String cgpAddress = (String)null;
			com.obrotro.wing.core.xmlclient.types.AddressType cgpAddressType = null;
			String sslRelayAddress = (String)null;
			com.obrotro.wing.core.xmlclient.types.AddressType sslRelayAddressType = null;
			MPSServiceSelector mPSServiceSelector = self.getServiceSelector();
			String serverAddress = (String)null;
			com.obrotro.wing.core.xmlclient.types.AddressType serverAddressType = null;
			bool flag = false;
			java.lang.Exception ex = null;
			MPSService mPSService = null;
			if (accessToken == null) {
				throw new java.lang.IllegalArgumentException("Access token required to launch get application launch server");
			}
			while (!flag) {
				try {
					mPSService = mPSServiceSelector.getService();
					if (mPSService != null) {
						AddressTransaction addressTransaction = new AddressTransaction(self.getIOConfig(), mPSService, requestedAddressType.ToString());
						((NFuseAccessConditionTransaction)addressTransaction).setAccessConditions(ctxt.getAccessConditions());
						addressTransaction.setAccessToken(accessToken);
						addressTransaction.setAlternate(alternate);
						addressTransaction.setClientName(clientName);
						addressTransaction.setNameToResolve(appName);
						addressTransaction.setNoLoadBiasFlag(globalConfig.isNoLoadBias());
						addressTransaction.setResourceFriendlyName(friendlyName);
						bool trustClientSuppliedAddresses = globalConfig.getTrustClientSuppliedAddresses();
						Address address = ctxt.getClientDeviceInfo().getAddress(trustClientSuppliedAddresses);
						// The client's address is sent only when one is known and its type
						// converts to an XML-client AddressType; otherwise both fields stay unset.
						if (address != null) {
							com.obrotro.wing.core.xmlclient.types.AddressType clientAddressType = com.obrotro.wing.core.xmlclient.types.AddressType.convert(address.getType());
							if (clientAddressType != null) {
								addressTransaction.setClientAddress(address.ToString());
								addressTransaction.setClientAddressType(com.obrotro.wing.core.xmlclient.types.AddressType.convert(address.getType()).ToString());
							}
						}
						addressTransaction.setHostId(hostId);
						addressTransaction.setHostIdType(hostIdType);
						addressTransaction.setSessionId(sessionId);
						addressTransaction.setClientCookies(cookies);
						addressTransaction.setClientType(clientType);
						addressTransaction.setRetryKey(retryKey);
						addressTransaction.Transact();
						// Every result is read straight after Transact, so all of them come from
						// the same successful attempt.
						ticketTag = addressTransaction.getTicketTag();
						sslRelayAddress = addressTransaction.getSSLRelayAddress();
						sslRelayAddressType = addressTransaction.getSSLRelayAddressType();
						serverAddress = addressTransaction.getServerAddress();
						serverAddressType = addressTransaction.getServerAddressType();
						cgpAddress = addressTransaction.getCGPAddress();
						cgpAddressType = addressTransaction.getCGPAddressType();
						flag = true;
					} else {
						self.logAllXmlServicesFailed(farmConfig.getName());
						throw (SourceUnavailableException)new SourceUnavailableException("No XML services available", ex);
					}
				}
				catch (WireException wex) {
					self.trace(new System.Text.StringBuilder().Append("getAddress - WireException: ").Append(wex.getMessage()).ToString(), (object)wex);
					ex = wex;
					mPSServiceSelector.markFailed(mPSService);
					self.logException(mPSService.getConnectionConfig(), wex, MSGKEY_XMLSERVICEFAILED, env);
				}
				catch (TransactionStatusException tex) {
					self.trace(new System.Text.StringBuilder().Append("getAddress - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (object)tex);
					if (tex.isEqual("CharlotteErrorUnspecified")) {
						ex = tex;
						mPSServiceSelector.markTried(mPSService);
						self.logException(mPSService.getConnectionConfig(), tex, MSGKEY_XMLSERVICETRIED, env);
					} else {
						if (tex.isEqual("CharlotteErrorCredentialsMustChange")) {
							self.setPasswordExpired(accessToken);
							throw;
						}
						// Disallowed is rethrown without logging.
						if (tex.isEqual("Disallowed")) {
							throw;
						}
						// The service asks for a later retry. Its delay hint, reason and key are
						// copied onto a RetryRequiredException whose cause is the original status.
						// The key matches the retryKey parameter this method accepts, and a
						// missing delay hint leaves the exception's own default.
						if (tex.isEqual("RetryRequired")) {
							RetryRequiredException retryException = new RetryRequiredException((java.lang.Throwable)tex);
							java.lang.Integer retryDelayHint = (java.lang.Integer)tex.getProperty("RetryDelayHint");
							if (retryDelayHint != null) {
								retryException.setRetryDelayHint(retryDelayHint.intValue());
							}
							retryException.setRetryReason((String)tex.getProperty("RetryReason"));
							retryException.setRetryKey((String)tex.getProperty("RetryKey"));
							throw retryException;
						}
						// The licence failure is logged with the friendly name and the service
						// address before the rethrow.
						if (tex.isEqual("NotLicensed")) {
							self.logLaunchingNotLicensed(friendlyName, mPSService.getConnectionConfig(), tex.getRequestClass(), env);
							throw;
						}
						tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
						throw;
					}
				}
			}
			mPSServiceSelector.clearTriedServices();
			// mPSService is the service whose transaction succeeded, because the loop exits only
			// after flag is set on that attempt.
			AddressInfo addressInfo = (AddressInfo)new AddressInfo(serverAddress, serverAddressType, sslRelayAddress, sslRelayAddressType, ticketTag, cgpAddress, cgpAddressType, mPSService.getConnectionConfig());
			return (AddressInfoAndMPSService)new AddressInfoAndMPSService(addressInfo, mPSService);
		}
		/// <summary>
		/// Gets a launch reference from the given service only, with no failover. Returns null when
		/// the service lacks LAUNCH_REFERENCE, which is checked after discovering capabilities. A
		/// wire failure marks the service failed through a new selector over the same pool and is
		/// wrapped in SourceIOException. A status error expires the password when its code requires
		/// it, is otherwise logged, and is rethrown.
		/// </summary>
		public virtual String getLaunchRef(Context ctxt, String launchType, String ticketTag, Int32 timeToLive, String deviceIdentifier, AccessToken accessToken, MPSService mpsService) {
			MPSFarmFacade self = this;
			String text = null;
			try {
				if (mpsService != null) {
					CapabilitiesDiscoverer.discoverCapabilities(mpsService, self.getIOConfig());
					if (mpsService.hasCapability(MPSServiceCapabilityType.LAUNCH_REFERENCE)) {
						LaunchReferenceTransaction launchReferenceTransaction = new LaunchReferenceTransaction(self.getIOConfig(), mpsService);
						launchReferenceTransaction.setLaunchType(launchType);
						launchReferenceTransaction.setTicketTag(ticketTag);
						launchReferenceTransaction.setTimeToLive(timeToLive);
						launchReferenceTransaction.setDeviceIdentifier(deviceIdentifier);
						launchReferenceTransaction.setAccessToken(accessToken);
						((NFuseAccessConditionTransaction)launchReferenceTransaction).setAccessConditions(ctxt.getAccessConditions());
						launchReferenceTransaction.Transact();
						text = launchReferenceTransaction.getLaunchReference();
					}
				} else {
					throw (SourceUnavailableException)new SourceUnavailableException("No XML services available.");
				}
			}
			catch (WireException wex) {
				self.trace(new System.Text.StringBuilder().Append("getLaunchRef - WireException: ").Append(wex.getMessage()).ToString(), (object)wex);
				self.getServiceSelector().markFailed(mpsService);
				self.logException(mpsService.getConnectionConfig(), wex, MSGKEY_XMLSERVICEFAILED, env);
				throw (SourceIOException)new SourceIOException((java.lang.Throwable)wex);
			}
			catch (TransactionStatusException tex) {
				self.trace(new System.Text.StringBuilder().Append("getLaunchRef - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (object)tex);
				if (tex.isEqual("CharlotteErrorCredentialsMustChange")) {
					self.setPasswordExpired(accessToken);
				} else {
					tex.logException(mpsService.getConnectionConfig().getFormattedAddress(), env);
				}
				throw;
			}
			return text;
		}
		/// <summary>
		/// Requests an authentication ticket from the given service, with no failover. A null
		/// service is logged as all services failing, and SourceUnavailableException is thrown.
		/// Wire errors mark the service failed and are wrapped in SourceIOException. Every status
		/// error is rethrown, after expiring the password or logging as its code requires.
		/// </summary>
		public virtual MPSAuthTicket getTicket(Context ctxt, AccessToken accessToken, String ticketType, String ticketTag, Int32 timeToLive, String launchReference, MPSService mpsService) {
			MPSFarmFacade self = this;
			java.lang.Exception ex = null;
			MPSAuthTicket mPSAuthTicket = null;
			if (accessToken == null) {
				throw new java.lang.IllegalArgumentException("Access token required to get a ticket");
			}
			try {
				if (mpsService != null) {
					TicketTransaction ticketTransaction = new TicketTransaction(self.getIOConfig(), mpsService);
					ticketTransaction.setAccessToken(accessToken);
					ticketTransaction.setTicketTag(ticketTag);
					ticketTransaction.setTicketType(ticketType);
					ticketTransaction.setTimeToLive(timeToLive);
					ticketTransaction.setLaunchReference(launchReference);
					((NFuseAccessConditionTransaction)ticketTransaction).setAccessConditions(ctxt.getAccessConditions());
					ticketTransaction.Transact();
					mPSAuthTicket = ticketTransaction.getTicket();
				} else {
					self.logAllXmlServicesFailed(farmConfig.getName());
					throw (SourceUnavailableException)new SourceUnavailableException("No XML services available", ex);
				}
			}
			catch (WireException wex) {
				self.trace(new System.Text.StringBuilder().Append("getTicket - WireException: ").Append(wex.getMessage()).ToString(), (System.Object)wex);
				self.getServiceSelector().markFailed(mpsService);
				self.logException(mpsService.getConnectionConfig(), wex, MSGKEY_XMLSERVICEFAILED, env);
				throw (SourceIOException)new SourceIOException((java.lang.Throwable)wex);
			}
			catch (TransactionStatusException tex) {
				self.trace(new System.Text.StringBuilder().Append("getTicket - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (System.Object)tex);
				if (tex.isEqual("CharlotteErrorCredentialsMustChange")) {
					self.setPasswordExpired(accessToken);
				} else if (tex.isEqual("CharlotteErrorUnspecified")) {
					ex = tex;
					self.logException(mpsService.getConnectionConfig(), tex, MSGKEY_XMLSERVICETRIED, env);
				} else {
					tex.logException(mpsService.getConnectionConfig().getFormattedAddress(), env);
				}
				throw;
			}
			return mPSAuthTicket;
		}
		/// <summary>
		/// Disconnects the user's sessions through the first service that completes a
		/// DisconnectTransaction, and returns true. Returns false when session transactions are
		/// disabled or the search ends on a refusal. Request rejections, untrusted or unlicensed
		/// workspace control, and credentials that must change all end the search with false
		/// instead of throwing; only other status codes are rethrown.
		/// </summary>
		public virtual bool disconnectSessions(Context ctxt, AccessToken accessToken, bool bUseClientName) {
			MPSFarmFacade self = this;
			bool flag = false;
			bool finished = false;
			java.lang.Exception ex = null;
			MPSServiceSelector mPSServiceSelector = self.getServiceSelector();
			MPSService mPSService = null;
			if (accessToken == null) {
				throw new java.lang.IllegalArgumentException("Access token required to disconnect sessions");
			}
			if (!allowSessionTransactions) {
				return false;
			}
			while (true) {
				try {
					mPSService = mPSServiceSelector.getService();
					if (mPSService != null) {
						// An empty client name is sent unless the caller asks for it or the
						// service supports launch references.
						String text = "";
						CapabilitiesDiscoverer.discoverCapabilities(mPSService, self.getIOConfig());
						if (bUseClientName || mPSService.hasCapability(MPSServiceCapabilityType.LAUNCH_REFERENCE)) {
							text = ctxt.getClientDeviceInfo().getClientName();
						}
						DisconnectTransaction disconnectTransaction = new DisconnectTransaction(self.getIOConfig(), mPSService, accessToken, text, "ica30", "all", bUseClientName);
						((NFuseAccessConditionTransaction)disconnectTransaction).setAccessConditions(ctxt.getAccessConditions());
						// Tickets cached for this user environment, farm and token are sent for
						// invalidation; when there is no cache, none are sent.
						TicketCache ticketCache = TicketCache.getTicketCache(ctxt.getUserEnvironment(), farmConfig.getName(), accessToken);
						if (ticketCache != null) {
							disconnectTransaction.setTicketsAndTagsToInvalidate(ticketCache.getTicketsAndTags());
						}
						disconnectTransaction.Transact();
						flag = true;
						finished = true;
					} else {
						self.logAllXmlServicesFailed(farmConfig.getName());
						throw (SourceUnavailableException)new SourceUnavailableException("No XML services available", ex);
					}
				}
				catch (WireException wex) {
					self.trace(new System.Text.StringBuilder().Append("disconnectSessions - WireException: ").Append(wex.getMessage()).ToString(), (System.Object)wex);
					if (wex.isEqual("HttpErrorPacket405") || wex.isEqual("CharlotteErrorBadRequest")) {
						finished = true;
						wex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
					} else {
						ex = wex;
						mPSServiceSelector.markFailed(mPSService);
						self.logException(mPSService.getConnectionConfig(), wex, MSGKEY_XMLSERVICEFAILED, env);
					}
				}
				catch (TransactionStatusException tex) {
					self.trace(new System.Text.StringBuilder().Append("disconnectSessions - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (System.Object)tex);
					if (tex.isEqual("WorkspaceControlNotTrusted")) {
						finished = true;
						tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
					} else if (tex.isEqual("NotLicensed")) {
						finished = true;
						self.logWorkspaceControlNotLicensed(mPSService.getConnectionConfig(), tex.getRequestClass(), env);
					} else if (tex.isEqual("CharlotteErrorUnspecified")) {
						ex = tex;
						mPSServiceSelector.markTried(mPSService);
						self.logException(mPSService.getConnectionConfig(), tex, MSGKEY_XMLSERVICETRIED, env);
					} else if (tex.isEqual("CharlotteErrorCredentialsMustChange")) {
						self.setPasswordExpired(accessToken);
						finished = true;
					} else {
						tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
						throw;
					}
				}
				if (finished) {
					break;
				}
			}
			mPSServiceSelector.clearTriedServices();
			return flag;
		}
		/// <summary>
		/// Logs off the user's sessions. The retry and exit rules match disconnectSessions,
		/// including returning false on a final refusal. The client name is always sent, and the
		/// constructor flag is bUseClientName || !LAUNCH_REFERENCE, as in getReconnectApps.
		/// </summary>
		public virtual bool logoffSessions(Context ctxt, AccessToken accessToken, bool bUseClientName) {
			MPSFarmFacade self = this;
			bool flag = false;
			bool finished = false;
			java.lang.Exception ex = null;
			MPSServiceSelector mPSServiceSelector = self.getServiceSelector();
			// Read before the token check so that it appears in the trace.
			String text = ctxt.getClientDeviceInfo().getClientName();
			self.trace(new System.Text.StringBuilder().Append("logoffApplications: clientName=").Append(text).ToString());
			if (accessToken == null) {
				throw new java.lang.IllegalArgumentException("Access token required to logoff sessions");
			}
			if (!allowSessionTransactions) {
				return false;
			}
			while (true) {
				MPSService mPSService = null;
				try {
					mPSService = mPSServiceSelector.getService();
					// A null service is traced as an empty name before the else branch below
					// throws.
					self.trace(new System.Text.StringBuilder().Append("logoffApplications: server=").Append(mPSService).ToString());
					if (mPSService != null) {
						CapabilitiesDiscoverer.discoverCapabilities(mPSService, self.getIOConfig());
						LogoffTransaction logoffTransaction = new LogoffTransaction(self.getIOConfig(), mPSService, accessToken, text, "ica30", "all", !((!bUseClientName) && mPSService.hasCapability(MPSServiceCapabilityType.LAUNCH_REFERENCE)));
						((NFuseAccessConditionTransaction)logoffTransaction).setAccessConditions(ctxt.getAccessConditions());
						TicketCache ticketCache = TicketCache.getTicketCache(ctxt.getUserEnvironment(), farmConfig.getName(), accessToken);
						if (ticketCache != null) {
							logoffTransaction.setTicketsAndTagsToInvalidate(ticketCache.getTicketsAndTags());
						}
						logoffTransaction.Transact();
						flag = true;
						finished = true;
					} else {
						self.logAllXmlServicesFailed(farmConfig.getName());
						throw (SourceUnavailableException)new SourceUnavailableException("No XML services available", ex);
					}
				}
				catch (WireException wex) {
					self.trace(new System.Text.StringBuilder().Append("logoffSessions - WireException: ").Append(wex.getMessage()).ToString(), (System.Object)wex);
					if (wex.isEqual("HttpErrorPacket405") || wex.isEqual("CharlotteErrorBadRequest")) {
						finished = true;
						wex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
					} else {
						ex = wex;
						mPSServiceSelector.markFailed(mPSService);
						self.logException(mPSService.getConnectionConfig(), wex, MSGKEY_XMLSERVICEFAILED, env);
					}
				}
				catch (TransactionStatusException tex) {
					self.trace(new System.Text.StringBuilder().Append("logoffSessions - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (System.Object)tex);
					if (tex.isEqual("WorkspaceControlNotTrusted")) {
						finished = true;
						tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
					} else if (tex.isEqual("NotLicensed")) {
						finished = true;
						self.logWorkspaceControlNotLicensed(mPSService.getConnectionConfig(), tex.getRequestClass(), env);
					} else if (tex.isEqual("CharlotteErrorUnspecified")) {
						ex = tex;
						mPSServiceSelector.markTried(mPSService);
						self.logException(mPSService.getConnectionConfig(), tex, MSGKEY_XMLSERVICETRIED, env);
					} else if (tex.isEqual("CharlotteErrorCredentialsMustChange")) {
						self.setPasswordExpired(accessToken);
						finished = true;
					} else {
						tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
						throw;
					}
				}
				if (finished) {
					break;
				}
			}
			mPSServiceSelector.clearTriedServices();
			return flag;
		}
		/// <summary>
		/// Asks a service to power off the named machine. Wire errors and unspecified errors move
		/// on to other services; other statuses are logged and rethrown. allowSessionTransactions
		/// is not consulted here, and success is signalled only by returning normally.
		/// </summary>
		public virtual void powerOffDesktop(Context ctxt, AccessToken accessToken, String internalName, String displayName) {
			MPSFarmFacade self = this;
			bool flag = false;
			java.lang.Exception ex = null;
			MPSServiceSelector mPSServiceSelector = self.getServiceSelector();
			if (accessToken == null) {
				throw new java.lang.IllegalArgumentException("AccessToken is required to power off desktop");
			}
			while (true) {
				MPSService mPSService = null;
				try {
					mPSService = mPSServiceSelector.getService();
					if (mPSService != null) {
						MachinePowerOffTransaction machinePowerOffTransaction = new MachinePowerOffTransaction(self.getIOConfig(), accessToken, mPSService);
						machinePowerOffTransaction.setAccessConditions(ctxt.getAccessConditions());
						machinePowerOffTransaction.setMachineName(internalName);
						machinePowerOffTransaction.setDesktopDisplayName(displayName);
						machinePowerOffTransaction.Transact();
						flag = true;
					} else {
						self.logAllXmlServicesFailed(farmConfig.getName());
						throw (SourceUnavailableException)new SourceUnavailableException("No XML services available", ex);
					}
				}
				catch (WireException wex) {
					self.trace(new System.Text.StringBuilder().Append("powerOffDesktop - WireException: ").Append(wex.getMessage()).ToString(), (System.Object)wex);
					ex = wex;
					mPSServiceSelector.markFailed(mPSService);
					self.logException(mPSService.getConnectionConfig(), wex, MSGKEY_XMLSERVICEFAILED, env);
				}
				catch (TransactionStatusException tex) {
					self.trace(new System.Text.StringBuilder().Append("powerOffDesktop - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (System.Object)tex);
					if (tex.isEqual("CharlotteErrorUnspecified")) {
						ex = tex;
						mPSServiceSelector.markTried(mPSService);
						self.logException(mPSService.getConnectionConfig(), tex, MSGKEY_XMLSERVICETRIED, env);
					} else {
						tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
						throw;
					}
				}
				if (flag) {
					break;
				}
			}
			mPSServiceSelector.clearTriedServices();
		}
		/// <summary>
		/// Lists the resources published to the token, without icons or other details, through the
		/// first service that completes an ApplistTransaction. Permissions are always requested;
		/// the offline-mode attribute only when streaming is on. After success, a count of
		/// unreadable entries is logged as a partial-enumeration warning, and the readable entries
		/// are returned.
		/// </summary>
		public virtual java.util.Vector findPublishedItemsNoDetails(DeviceInfo devInfo, AccessToken accessToken, AccessConditions accessConditions) {
			MPSFarmFacade self = this;
			ApplistTransaction applistTransaction = null;
			bool flag = false;
			java.lang.Exception ex = null;
			java.util.Vector appData = null;
			MPSServiceSelector mPSServiceSelector = self.getServiceSelector();
			if (accessToken == null) {
				throw new java.lang.IllegalArgumentException("Access token required to find published resources");
			}
			MPSService mPSService = null;
			while (!flag) {
				try {
					mPSService = mPSServiceSelector.getService();
					if (mPSService != null) {
						applistTransaction = new ApplistTransaction(self.getIOConfig(), accessToken, mPSService);
						applistTransaction.setClientTypes(clientTypeStrings);
						applistTransaction.setServerType("all");
						if (streaming) {
							applistTransaction.addDesiredAttribute("rade-offline-mode");
						}
						applistTransaction.setAccessConditions(accessConditions);
						applistTransaction.addDesiredAttribute("permissions");
						bool trustClientSuppliedAddresses = globalConfig.getTrustClientSuppliedAddresses();
						Address address = devInfo.getAddress(trustClientSuppliedAddresses);
						// The client name is always sent; the address only when it is known and
						// its type converts.
						applistTransaction.setClientName(devInfo.getClientName());
						if (address != null) {
							com.obrotro.wing.core.xmlclient.types.AddressType addressType = com.obrotro.wing.core.xmlclient.types.AddressType.convert(address.getType());
							if (addressType != null) {
								applistTransaction.setClientAddress(address.ToString());
								applistTransaction.setClientAddressType(addressType.ToString());
							}
						}
						applistTransaction.Transact();
						flag = true;
					} else {
						self.logAllXmlServicesFailed(farmConfig.getName());
						throw (SourceUnavailableException)new SourceUnavailableException("No XML services available", ex);
					}
				}
				catch (WireException wex) {
					self.trace(new System.Text.StringBuilder().Append("findPublishedItemsNoDetails - WireException: ").Append(wex.getMessage()).ToString(), (System.Object)wex);
					ex = wex;
					mPSServiceSelector.markFailed(mPSService);
					self.logException(mPSService.getConnectionConfig(), wex, MSGKEY_XMLSERVICEFAILED, env);
				}
				catch (TransactionStatusException tex) {
					self.trace(new System.Text.StringBuilder().Append("findPublishedItemsNoDetails - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (System.Object)tex);
					if (tex.isEqual("CharlotteErrorUnspecified")) {
						ex = tex;
						mPSServiceSelector.markTried(mPSService);
						self.logException(mPSService.getConnectionConfig(), tex, MSGKEY_XMLSERVICETRIED, env);
					} else {
						// A must-change status expires the password before the rethrow, without
						// the address log the other statuses get.
						if (tex.isEqual("CharlotteErrorCredentialsMustChange")) {
							self.setPasswordExpired(accessToken);
							throw;
						}
						tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
						throw;
					}
				}
			}
			// Runs only after success. appData may be null, in which case no warning is logged and
			// null is returned.
			mPSServiceSelector.clearTriedServices();
			appData = applistTransaction.getAppData();
			Int32 numBadApps = applistTransaction.getNumBadApps();
			if (appData != null && numBadApps > 0) {
				self.logPartialEnumeration(appData.size(), numBadApps);
			}
			return appData;
		}
		/// <summary>
		/// Fetches details for the named resources in batches and merges every batch into one map
		/// keyed by resource name. A null list is rejected. Batches that are null, empty or start
		/// with null are skipped, so they cost no request.
		/// </summary>
		public virtual java.util.Map findPublishedItemDetails(String[] appNames) {
			MPSFarmFacade self = this;
			if (appNames == null) {
				throw new java.lang.IllegalArgumentException("application name list must be non-null");
			}
			java.util.Map details = new java.util.HashMap();
			// The list is split using MAX_APPNAMES_PER_REQUEST (10) as the batch size. Each batch
			// gets its own request and its own service search.
			System.String[][] array = CtxArrays.chunk(appNames, MAX_APPNAMES_PER_REQUEST);
			foreach (String[] ss in array) {
				if (ss != null && ss.Length > 0 && ss[0] != null) {
					self.findPublishedItemDetails(details, ss);
				}
			}
			return details;
		}
		/// <summary>
		/// Runs one detail request for a batch and puts each returned App into dest under its name.
		/// The retry rules match the enumeration loop, but a must-change status gets no special
		/// handling here.
		/// </summary>
		private void findPublishedItemDetails(java.util.Map dest, String[] appNames) {
			MPSFarmFacade self = this;
			ApplistTransaction applistTransaction = null;
			bool flag = false;
			java.lang.Exception ex = null;
			java.util.Vector appData = null;
			MPSServiceSelector mPSServiceSelector = self.getServiceSelector();
			MPSService mPSService = null;
			while (!flag) {
				try {
					mPSService = mPSServiceSelector.getService();
					if (mPSService != null) {
						// Capabilities decide the icon format: services with MULTI_IMAGE_ICONS get
						// explicit raw icon requests, others the single icon attribute.
						java.util.List capabilities = CapabilitiesDiscoverer.discoverCapabilities(mPSService, self.getIOConfig());
						bool val = capabilities.contains(MPSServiceCapabilityType.MULTI_IMAGE_ICONS);
						// An AllUserToken is used, since this method takes no caller token.
						applistTransaction = new ApplistTransaction(self.getIOConfig(), (AccessToken)new AllUserToken(), mPSService);
						applistTransaction.setClientTypes(clientTypeStrings);
						applistTransaction.setServerType("all");
						// Defaults and file types are always requested, whatever the icon format.
						applistTransaction.addDesiredAttribute("defaults");
						applistTransaction.addDesiredAttribute("file-type");
						if (val) {
							// This fixed entry is requested on every multi-image service, before
							// any configured sizes.
							applistTransaction.addDesiredIconData("32", "4", "raw");
							// The configured sizes form a bit set: bit 1 adds a 16 entry, bit 2 a
							// 32 entry and bit 4 a 48 entry, each with the same "32" and raw
							// arguments. For example, sizes = 5 adds the 16 and 48 entries after
							// the fixed one, and sizes = 0 adds none.
							HighColorIcons highColorIcons = globalConfig.getRequestedHighColorIconSizes();
							Int32 sizes = highColorIcons.getSizes();
							if ((sizes & 1) != 0) {
								applistTransaction.addDesiredIconData("16", "32", "raw");
							}
							if ((sizes & 2) != 0) {
								applistTransaction.addDesiredIconData("32", "32", "raw");
							}
							if ((sizes & 4) != 0) {
								applistTransaction.addDesiredIconData("48", "32", "raw");
							}
						} else {
							applistTransaction.addDesiredAttribute("icon");
						}
						applistTransaction.setAppNames(appNames);
						applistTransaction.Transact();
						flag = true;
					} else {
						self.logAllXmlServicesFailed(farmConfig.getName());
						throw (SourceUnavailableException)new SourceUnavailableException("No XML services available", ex);
					}
				}
				catch (WireException wex) {
					self.trace(new System.Text.StringBuilder().Append("findPublishedItemDetails - WireException: ").Append(wex.getMessage()).ToString(), (System.Object)wex);
					ex = wex;
					mPSServiceSelector.markFailed(mPSService);
					self.logException(mPSService.getConnectionConfig(), wex, MSGKEY_XMLSERVICEFAILED, env);
				}
				catch (TransactionStatusException tex) {
					self.trace(new System.Text.StringBuilder().Append("findPublishedItemDetails - TransactionStatusException: ").Append(tex.getMessage()).ToString(), (System.Object)tex);
					if (tex.isEqual("CharlotteErrorUnspecified")) {
						ex = tex;
						mPSServiceSelector.markTried(mPSService);
						self.logException(mPSService.getConnectionConfig(), tex, MSGKEY_XMLSERVICETRIED, env);
					} else {
						tex.logException(mPSService.getConnectionConfig().getFormattedAddress(), env);
						throw;
					}
				}
			}
			mPSServiceSelector.clearTriedServices();
			appData = applistTransaction.getAppData();
			Int32 numBadApps = applistTransaction.getNumBadApps();
			if (appData != null && numBadApps > 0) {
				self.logPartialEnumeration(appData.size(), numBadApps);
			}
			// HashMap.put replaces any earlier entry with the same name, including one from an
			// earlier batch.
			java.util.Enumeration enumeration = appData.elements();
			while (enumeration.hasMoreElements()) {
				App app = (App)enumeration.nextElement();
				dest.put((Object)app.getAppName(), (Object)app);
			}
		}
		/// <summary>
		/// Each call builds a new selector over the shared servicePool and logger, so an
		/// operation's clearTriedServices acts on its own selector. getLaunchRef and getTicket
		/// build one only to mark a failure.
		/// </summary>
		private MPSServiceSelector getServiceSelector() {
			return new MPSServiceSelector(servicePool, logger);
		}

		private com.obrotro.wing.core.xmlclient.IOConfig getIOConfig() {
			return ioConfig;
		}

		/// <summary>
		/// Releases the I/O configuration once; a second call finds it null and does nothing.
		/// Operations called afterwards pass a null IOConfig to their transactions.
		/// </summary>
		public virtual void dispose() {
			if (ioConfig != null) {
				ioConfig.dispose();
				ioConfig = (com.obrotro.wing.core.xmlclient.IOConfig)null;
			}
		}

		/// <summary>
		/// Picks the integrated-auth path when integrated authentication is on, otherwise the plain
		/// path, and appends it to the formatted address; a null path adds nothing. For example,
		/// address A with path /p gives A/p, and with no path just A.
		/// </summary>
		private String getFormattedAddressWithPath(MPSConnectionConfig config) {
			String text = !config.getIntegratedAuthentication() ? config.getPNPath() : config.getIntegratedPNPath();
			return new System.Text.StringBuilder().Append(config.getFormattedAddress()).Append((text == null) ? "" : text).ToString();
		}

		/// <summary>
		/// The message key records whether the service was marked failed or only tried; the address
		/// with its path goes with it.
		/// </summary>
		private void logException(MPSConnectionConfig config, WireException e, String xmlServiceStatusKey, StaticEnvironmentAdaptor envAdaptor) {
			MPSFarmFacade self = this;
			e.logException(self.getFormattedAddressWithPath(config), new LocalizableString(envAdaptor.getResourceBundleFactory(RESBUNDLE), xmlServiceStatusKey), envAdaptor);
		}

		/// <summary>
		/// Same as the wire overload, for status exceptions.
		/// </summary>
		private void logException(MPSConnectionConfig config, TransactionStatusException e, String xmlServiceStatusKey, StaticEnvironmentAdaptor envAdaptor) {
			MPSFarmFacade self = this;
			e.logException(self.getFormattedAddressWithPath(config), new LocalizableString(envAdaptor.getResourceBundleFactory(RESBUNDLE), xmlServiceStatusKey), envAdaptor);
		}

		/// <summary>
		/// Writes only when LAUNCH_TRACING_ENABLED is set, but callers build the message string
		/// either way.
		/// </summary>
		private void trace(String message) {
			Trace.traceIf(LAUNCH_TRACING_ENABLED, (System.Object)this, message);
		}

		private void trace(String message, System.Object extra) {
			Trace.traceIf(LAUNCH_TRACING_ENABLED, (System.Object)this, message, extra);
		}

		/// <summary>
		/// Logged as an error, naming the farm, just before most of the SourceUnavailableException
		/// throws.
		/// </summary>
		private void logAllXmlServicesFailed(String farmName) {
			LocalizableString localizableString = new LocalizableString(env.getResourceBundleFactory(RESBUNDLE), MSGKEY_ALLXMLSERVICESFAILED, (Object)farmName);
			env.getDiagnosticLogger().log(MessageType.ERROR, localizableString);
		}

		/// <summary>
		/// Called by the checkers when a service answers NotLicensed at login; the user identity
		/// fills the message.
		/// </summary>
		private void logLicenseFailedAtLogin(String userName) {
			LocalizableString localizableString = new LocalizableString(env.getResourceBundleFactory(RESBUNDLE), MSGKEY_LOGINLICENSEFAILED, (Object)userName);
			env.getDiagnosticLogger().log(MessageType.ERROR, localizableString);
		}

		/// <summary>
		/// The first argument is the bad count and the second the total of good and bad, both as
		/// strings: 8 good and 2 bad give "2" and "10".
		/// </summary>
		private void logPartialEnumeration(Int32 numGoodApps, Int32 numBadApps) {
			LocalizableString localizableString = new LocalizableString(env.getResourceBundleFactory(RESBUNDLE), MSGKEY_PARTIALENUMERATION, (Object)System.Convert.ToString(numBadApps), (Object)System.Convert.ToString(numBadApps + numGoodApps));
			env.getDiagnosticLogger().log(MessageType.WARNING, localizableString);
		}

		/// <summary>
		/// Formats the service as its address with path followed by the request class in brackets,
		/// e.g. A/p [C].
		/// </summary>
		private void logWorkspaceControlNotLicensed(MPSConnectionConfig config, String requestClass, StaticEnvironmentAdaptor env) {
			MPSFarmFacade self = this;
			LocalizableString localizableString = new LocalizableString(env.getResourceBundleFactory(RESBUNDLE), MSGKEY_WORKSPACECONTROLNOTLICENSED, (Object)new System.Text.StringBuilder().Append(self.getFormattedAddressWithPath(config)).Append(" [").Append(requestClass).Append("]").ToString());
			env.getDiagnosticLogger().log(MessageType.ERROR, localizableString);
		}

		/// <summary>
		/// Same format as the workspace-control message, with the resource's friendly name as the
		/// first argument.
		/// </summary>
		private void logLaunchingNotLicensed(String friendlyName, MPSConnectionConfig config, String requestClass, StaticEnvironmentAdaptor env) {
			MPSFarmFacade self = this;
			LocalizableString localizableString = new LocalizableString(env.getResourceBundleFactory(RESBUNDLE), MSGKEY_LAUNCHNOTLICENSED, (Object)friendlyName, (Object)new System.Text.StringBuilder().Append(self.getFormattedAddressWithPath(config)).Append(" [").Append(requestClass).Append("]").ToString());
			env.getDiagnosticLogger().log(MessageType.ERROR, localizableString);
		}

		/// <summary>
		/// Only password-based tokens can be expired; any other token, or null, is left alone, so
		/// callers need not check the type.
		/// </summary>
		private void setPasswordExpired(AccessToken ac) {
			if (ac != null && ac is PasswordBasedToken) {
				PasswordBasedToken passwordBasedToken = (PasswordBasedToken)ac;
				passwordBasedToken.expirePassword();
			}
		}

		/// <summary>
		/// Resource bundle that holds every message key below.
		/// </summary>
		public const String RESBUNDLE = "mpssourceimpl_strings";

		/// <summary>
		/// Key used when a service is marked failed after a wire error.
		/// </summary>
		public const String MSGKEY_XMLSERVICEFAILED = "MPSFarmFacade.XMLService.Log.XmlServiceFailed";

		/// <summary>
		/// Key used when a service is marked tried after an unspecified error.
		/// </summary>
		public const String MSGKEY_XMLSERVICETRIED = "MPSFarmFacade.XMLService.Log.XmlServiceTried";

		/// <summary>
		/// Key for the error logged when the selector has no service left.
		/// </summary>
		public const String MSGKEY_ALLXMLSERVICESFAILED = "MPSFarmFacade.XMLService.Log.AllXMLServicesFailed";

		public const String MSGKEY_PARTIALENUMERATION = "MPSFarmFacade.XMLService.Log.PartialEnumeration";

		public const String MSGKEY_INVALIDFARMCONFIG = "MPSFarmFacade.Config.Log.InvalidFarmConfig";

		/// <summary>
		/// Key for the error logged when a status cannot be converted to a validation result.
		/// </summary>
		public const String MSGKEY_CONVERSIONFAILED = "MPSFarmFacade.XMLService.Log.AccessStatusCodeConversionFailed";

		public const String MSGKEY_LOGINLICENSEFAILED = "MPSFarmFacade.XMLService.Log.LogInLicenseError";

		public const String MSGKEY_WORKSPACECONTROLNOTLICENSED = "MPSFarmFacade.XMLService.Log.WorkspaceControlNotLicensed";

		public const String MSGKEY_LAUNCHNOTLICENSED = "MPSFarmFacade.XMLService.Log.LaunchNotLicensed";

		public const String MSGKEY_FAILED_RETRIEVING_ACCOUNT_INFO = "MPSFarmFacade.XMLService.Log.ErrorRetrievingAccountInfo";

		/// <summary>
		/// Batch size for detail lookups in findPublishedItemDetails.
		/// </summary>
		public const Int32 MAX_APPNAMES_PER_REQUEST = 10;

		/// <summary>
		/// Gates both trace overloads.
		/// </summary>
		private static readonly bool LAUNCH_TRACING_ENABLED;

		/// <summary>
		/// Base for the credential checks run by checkAccessTokenImpl. checkAccess makes one
		/// attempt on a service. catchTransactionStatusException turns a status the loop will not
		/// retry into a result or an exception. The class also carries the token and the method
		/// name used in traces.
		/// </summary>
		private abstract class MPSAccessTokenChecker {
			private String methodName;

			private AccessToken token;

			private MPSFarmFacade main;

			/// <summary>
			/// Called once per service tried; a WireException or TransactionStatusException
			/// escaping it is handled by the loop.
			/// </summary>
			public abstract AccessTokenValidity checkAccess(MPSService service);

			/// <summary>
			/// Called only for statuses other than CharlotteErrorUnspecified.
			/// </summary>
			public abstract AccessTokenValidity catchTransactionStatusException(TransactionStatusException tse);

			public MPSAccessTokenChecker(MPSFarmFacade main, String methodName, AccessToken token) {
				this.main = main;
				this.methodName = methodName;
				this.token = token;
			}

			public virtual String getMethodName() {
				return methodName;
			}

			public virtual AccessToken getAccessToken() {
				return token;
			}
		}

		/// <summary>
		/// Plain check: a token counts as valid if the service accepts an applist request made with
		/// it. Its status handler converts the status to a validation code, and the other checkers
		/// inherit it unless they override it.
		/// </summary>
		private class MPSAccessTokenCheck : MPSFarmFacade.MPSAccessTokenChecker {
			/// <summary>
			/// The same facade the base holds; the base's copy is private, so this class keeps its
			/// own to reach the facade's members.
			/// </summary>
			private MPSFarmFacade main;

			public MPSAccessTokenCheck(MPSFarmFacade main, String methodName, AccessToken token):base(main, methodName, token) {
				this.main = main;
			}

			public override AccessTokenValidity checkAccess(MPSService service) {
				ApplistTransaction applistTransaction = new ApplistTransaction(main.getIOConfig(), getAccessToken(), service);
				applistTransaction.setClientTypes(main.clientTypeStrings);
				applistTransaction.setServerType("all");
				applistTransaction.Transact();
				// Getting here means no exception was thrown, which is taken as success; the
				// returned list itself is not examined.
				return new AccessTokenValidity(AccessTokenValidationResult.SUCCESS);
			}

			public override AccessTokenValidity catchTransactionStatusException(TransactionStatusException tse) {
				// An expired secret is still returned as a result, after the token is marked
				// expired. A status with no conversion is logged with its message and raised as
				// SourceIOException, which the loop does not catch.
				AccessTokenValidationResult accessTokenValidationResult = AccessStatusConverter.convertToCode(tse);
				if (accessTokenValidationResult == AccessTokenValidationResult.FAILED_SECRET_EXPIRED) {
					main.setPasswordExpired(getAccessToken());
				}
				if (accessTokenValidationResult == null) {
					LocalizableString localizableString = new LocalizableString(main.env.getResourceBundleFactory(RESBUNDLE), MSGKEY_CONVERSIONFAILED, (Object)tse.getMessage());
					main.env.getDiagnosticLogger().log(MessageType.ERROR, localizableString);
					throw (SourceIOException)new SourceIOException((java.lang.Throwable)tse);
				}
				return new AccessTokenValidity(accessTokenValidationResult);
			}
		}

		/// <summary>
		/// Check that also reports password expiry when the service can validate credentials
		/// separately; otherwise it falls back to the plain applist check and gives no expiry data.
		/// </summary>
		private class MPSAccessTokenCheckWithExpiry : MPSFarmFacade.MPSAccessTokenCheck {
			private MPSFarmFacade main;

			public MPSAccessTokenCheckWithExpiry(MPSFarmFacade main, String methodName, AccessToken token):base(main, methodName, token) {
				this.main = main;
			}

			/// <summary>
			/// A warning flag from the service turns SUCCESS into SUCCESS_IN_EXPIRY_PERIOD; the
			/// days until expiry are copied either way.
			/// </summary>
			public virtual AccessTokenValidity fetchTransactionOutput(ValidateCredentialsTransaction transaction) {
				AccessTokenValidity accessTokenValidity = (AccessTokenValidity)null;
				bool passwordWarningRequired = transaction.getShowPasswordExpiryWarning();
				accessTokenValidity = new AccessTokenValidity(!passwordWarningRequired ? AccessTokenValidationResult.SUCCESS : AccessTokenValidationResult.SUCCESS_IN_EXPIRY_PERIOD);
				accessTokenValidity.setPasswordWarningRequired(passwordWarningRequired);
				accessTokenValidity.setDaysUntilPasswordExpiry(transaction.getDaysUntilPasswordExpiry());
				return accessTokenValidity;
			}

			public override AccessTokenValidity checkAccess(MPSService service) {
				java.util.List capabilities = CapabilitiesDiscoverer.discoverCapabilities(service, main.getIOConfig());
				if (!capabilities.contains(MPSServiceCapabilityType.SEPARATE_CREDENTIALS_VALIDATION)) {
					return base.checkAccess(service);
				}
				ValidateCredentialsTransaction validateCredentialsTransaction = new ValidateCredentialsTransaction(main.getIOConfig(), getAccessToken(), service);
				AccessTokenValidity accessTokenValidity = (AccessTokenValidity)null;
				try {
					validateCredentialsTransaction.Transact();
					accessTokenValidity = fetchTransactionOutput(validateCredentialsTransaction);
				}
				catch (TransactionStatusException tse) {
					// A licence failure becomes a result, so the loop ends with
					// FAILED_NOT_LICENSED. Other statuses go back to the loop and, unless
					// unspecified, to the inherited converter.
					if (tse.isEqual("NotLicensed")) {
						main.logLicenseFailedAtLogin(getAccessToken().getUserIdentity());
						accessTokenValidity = new AccessTokenValidity(AccessTokenValidationResult.FAILED_NOT_LICENSED);
					} else {
						throw;
					}
				}
				return (AccessTokenValidity)accessTokenValidity;
			}
		}

		/// <summary>
		/// Check that validates the credentials and stores the user and group SIDs on the token. It
		/// needs both SEPARATE_CREDENTIALS_VALIDATION and USER_IDENTITY, and has no fallback.
		/// </summary>
		private class MPSAccessTokenCheckWithAccountInfo : MPSFarmFacade.MPSAccessTokenCheckWithExpiry {
			private MPSFarmFacade main;

			public MPSAccessTokenCheckWithAccountInfo(MPSFarmFacade main, String methodName, AccessToken token):base(main, methodName, token) {
				this.main = main;
			}

			public override AccessTokenValidity checkAccess(MPSService service) {
				java.util.List capabilities = CapabilitiesDiscoverer.discoverCapabilities(service, main.getIOConfig());
				if ((!capabilities.contains(MPSServiceCapabilityType.SEPARATE_CREDENTIALS_VALIDATION)) || !capabilities.contains(MPSServiceCapabilityType.USER_IDENTITY)) {
					// Raised as a WireException so that checkAccessTokenImpl marks this service
					// failed and tries the next. If no service qualifies, the caller gets
					// SourceUnavailableException.
					throw (WireException)new WireException("CapabilityNotSupported", (Object)MPSServiceCapabilityType.USER_IDENTITY.ToString());
				}
				ValidateCredentialsTransaction validateCredentialsTransaction = new ValidateCredentialsTransaction(main.getIOConfig(), getAccessToken(), service);
				AccessTokenValidity accessTokenValidity = (AccessTokenValidity)null;
				try {
					((UserGroupsTransaction)validateCredentialsTransaction).setDesiredInfo("user-identity");
					validateCredentialsTransaction.Transact();
					accessTokenValidity = fetchTransactionOutput(validateCredentialsTransaction);
					// The cast holds because the public entry point accepts only SIDBasedToken.
					// The SIDs are written only after a successful transaction, so a failed check
					// leaves them as they were.
					SIDBasedToken sIDBasedToken = (SIDBasedToken)getAccessToken();
					sIDBasedToken.setUserSid(((UserGroupsTransaction)validateCredentialsTransaction).getUserSID());
					sIDBasedToken.setGroupSids((System.String[])((UserGroupsTransaction)validateCredentialsTransaction).getUserGroupSIDs().toArray((System.Object[])new System.String[0]));
				}
				catch (TransactionStatusException tse) {
					if (tse.isEqual("NotLicensed")) {
						main.logLicenseFailedAtLogin(getAccessToken().getUserIdentity());
						accessTokenValidity = new AccessTokenValidity(AccessTokenValidationResult.FAILED_NOT_LICENSED);
					} else {
						// UserNotFound is logged with the service address here, then rethrown for
						// the inherited converter.
						if (tse.isEqual("UserNotFound")) {
							tse.logException(service.getConnectionConfig().getFormattedAddress(), main.env);
						}
						throw;
					}
				}
				return (AccessTokenValidity)accessTokenValidity;
			}
		}

		/// <summary>
		/// Identity lookup without credential validation. It needs only USER_IDENTITY, runs a
		/// UserIdentityTransaction and fills in the SIDs on the token. It reports UserNotFound as
		/// FAILED instead of converting it.
		/// </summary>
		private class FillInUserIdentityInfo : MPSFarmFacade.MPSAccessTokenCheck {
			/// <summary>
			/// The same token the base holds, kept with its SID type so no cast is needed.
			/// </summary>
			private SIDBasedToken SIDtoken;

			private MPSFarmFacade main;

			public FillInUserIdentityInfo(MPSFarmFacade main, String methodName, SIDBasedToken token):base(main, methodName, (AccessToken)token) {
				this.main = main;
				SIDtoken = null;
				SIDtoken = token;
			}

			/// <summary>
			/// Checked before the inherited conversion, so an unknown user ends the loop with
			/// FAILED.
			/// </summary>
			public override AccessTokenValidity catchTransactionStatusException(TransactionStatusException tse) {
				if (tse.isEqual("UserNotFound")) {
					return new AccessTokenValidity(AccessTokenValidationResult.FAILED);
				}
				return base.catchTransactionStatusException(tse);
			}

			public override AccessTokenValidity checkAccess(MPSService service) {
				java.util.List capabilities = CapabilitiesDiscoverer.discoverCapabilities(service, main.getIOConfig());
				if (!capabilities.contains(MPSServiceCapabilityType.USER_IDENTITY)) {
					throw (WireException)new WireException("CapabilityNotSupported", (Object)MPSServiceCapabilityType.USER_IDENTITY.ToString());
				}
				UserIdentityTransaction userIdentityTransaction = new UserIdentityTransaction(main.getIOConfig(), getAccessToken(), service);
				AccessTokenValidity accessTokenValidity = (AccessTokenValidity)null;
				try {
					((UserGroupsTransaction)userIdentityTransaction).setDesiredInfo("user-identity");
					userIdentityTransaction.Transact();
					this.SIDtoken.setUserSid(((UserGroupsTransaction)userIdentityTransaction).getUserSID());
					this.SIDtoken.setGroupSids((System.String[])((UserGroupsTransaction)userIdentityTransaction).getUserGroupSIDs().toArray((System.Object[])new System.String[0]));
					// Success here means the identity was found; no password was checked.
					accessTokenValidity = new AccessTokenValidity(AccessTokenValidationResult.SUCCESS);
				}
				catch (TransactionStatusException tse) {
					if (tse.isEqual("NotLicensed")) {
						main.logLicenseFailedAtLogin(getAccessToken().getUserIdentity());
						accessTokenValidity = new AccessTokenValidity(AccessTokenValidationResult.FAILED_NOT_LICENSED);
					} else {
						if (tse.isEqual("UserNotFound")) {
							tse.logException(service.getConnectionConfig().getFormattedAddress(), main.env);
						}
						throw;
					}
				}
				return (AccessTokenValidity)accessTokenValidity;
			}
		}
	}
}
