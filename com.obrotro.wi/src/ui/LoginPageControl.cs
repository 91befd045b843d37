/*
 * Holds the state of a login page: flags for which sections and fields appear, the current choices
 * (logon mode, client type, bandwidth, reconnect option, language, domains, user name), and lists
 * to choose from. The string getters turn that state into HTML attribute words ("selected",
 * "disabled", "checked") or a `style="display:none"` fragment, ready to place inside option and
 * input elements. Callers fill the fields through the setters before reading those strings, since
 * each string getter reads the fields again on every call. The constructor supplies defaults:
 * Explicit logon mode, advanced options available but collapsed, password shown, and empty domain
 * and context arrays.
 */
using System;
using com.obrotro.wi.types;
using com.obrotro.wing.types;

namespace com.obrotro.wi.ui {

	/// <summary>
	/// Inherits the name-keyed attribute map from PageControl, so any extra value can sit beside
	/// the typed fields below.
	/// </summary>
	public class LoginPageControl:PageControl {
		public virtual bool getShowLoginTypeOptions() {
			return this.showLoginTypeOptions;
		}

		public virtual void setShowLoginTypeOptions(bool value) {
			this.showLoginTypeOptions = value;
		}

		public virtual bool getAdvancedOptionsOpened() {
			return this.advancedOptionsOpened;
		}

		public virtual void setAdvancedOptionsOpened(bool value) {
			this.advancedOptionsOpened = value;
		}

		public virtual bool getShowAdvancedOptionsPermanently() {
			return this.showAdvancedOptionsPermanently;
		}

		public virtual void setShowAdvancedOptionsPermanently(bool value) {
			this.showAdvancedOptionsPermanently = value;
		}

		public virtual bool getShowAdvancedOptions() {
			return this.showAdvancedOptions;
		}

		public virtual void setShowAdvancedOptions(bool value) {
			this.showAdvancedOptions = value;
		}

		/// <summary>
		/// Returns true only when all six section flags are false. showAdvancedOptions and
		/// showBandwidthCustom do not count. For example, if only showReconnectOptions is true, the
		/// result is false.
		/// </summary>
		public virtual bool isAdvancedOptionsEmpty() {
			return !(this.showLanguageOptions
					 || this.showBandwidthOptions
					 || this.showClientPreferences
					 || this.showAppAccessMethod
					 || this.showClientTypeOptions
					 || this.showReconnectOptions);
		}

		public virtual bool getShowClientTypeOptions() {
			return this.showClientTypeOptions;
		}

		public virtual void setShowClientTypeOptions(bool value) {
			this.showClientTypeOptions = value;
		}

		public virtual bool getShowPasscode() {
			return this.showPasscode;
		}

		public virtual void setShowPasscode(bool value) {
			this.showPasscode = value;
		}

		public virtual MPSClientType getSelectedClientType() {
			return this.selectedClientType;
		}

		public virtual void setSelectedClientType(MPSClientType value) {
			this.selectedClientType = value;
		}

		public virtual bool getShowClientTypeICALocal() {
			return this.showClientTypeICALocal;
		}

		public virtual void setShowClientTypeICALocal(bool value) {
			this.showClientTypeICALocal = value;
		}

		public virtual bool getShowClientTypeICAEmbedded() {
			return this.showClientTypeICAEmbedded;
		}

		public virtual void setShowClientTypeICAEmbedded(bool value) {
			this.showClientTypeICAEmbedded = value;
		}

		public virtual bool getShowClientTypeICAJava() {
			return this.showClientTypeICAJava;
		}

		public virtual void setShowClientTypeICAJava(bool value) {
			this.showClientTypeICAJava = value;
		}

		public virtual bool getShowClientTypeRDPEmbedded() {
			return this.showClientTypeRDPEmbedded;
		}

		public virtual void setShowClientTypeRDPEmbedded(bool value) {
			this.showClientTypeRDPEmbedded = value;
		}

		public virtual bool getShowBandwidthOptions() {
			return this.showBandwidthOptions;
		}

		public virtual void setShowBandwidthOptions(bool value) {
			this.showBandwidthOptions = value;
		}

		public virtual bool getShowReconnectOptions() {
			return this.showReconnectOptions;
		}

		public virtual void setShowReconnectOptions(bool value) {
			this.showReconnectOptions = value;
		}

		public virtual bool getReconnectOptionsDisabled() {
			return this.reconnectOptionsDisabled;
		}

		public virtual void setReconnectOptionsDisabled(bool value) {
			this.reconnectOptionsDisabled = value;
		}

		public virtual string getSelectedLogonMode() {
			return this.selectedLogonMode;
		}

		public virtual void setSelectedLogonMode(string value) {
			this.selectedLogonMode = value;
		}

		/// <summary>
		/// Returns the set created in the constructor itself, not a copy, and there is no setter.
		/// Callers fill and read the allowed modes through this reference.
		/// </summary>
		public virtual java.util.Set allowedLogonModes() {
			return this.al;
		}

		public virtual BandwidthProfile getSelectedBandwidth() {
			return this.selectedBandwidth;
		}

		public virtual void setSelectedBandwidth(BandwidthProfile value) {
			this.selectedBandwidth = value;
		}

		public virtual bool getShowBandwidthCustom() {
			return this.showBandwidthCustom;
		}

		public virtual void setShowBandwidthCustom(bool value) {
			this.showBandwidthCustom = value;
		}

		public virtual bool getExplicitDisabled() {
			return this.explicitDisabled;
		}

		public virtual void setExplicitDisabled(bool value) {
			this.explicitDisabled = value;
		}

		public virtual bool getDomainDisabled() {
			return this.domainDisabled;
		}

		public virtual void setDomainDisabled(bool value) {
			this.domainDisabled = value;
		}

		public virtual bool getRestrictDomains() {
			return this.restrictDomains;
		}

		public virtual void setRestrictDomains(bool value) {
			this.restrictDomains = value;
		}

		public virtual bool getShowDomain() {
			return this.showDomain;
		}

		public virtual void setShowDomain(bool value) {
			this.showDomain = value;
		}

		public virtual string[] getLoginDomainSelection() {
			return loginDomainSelection;
		}

		/// <summary>
		/// Reads Length directly. The constructor starts the array empty, so the count is 0 until a
		/// selection list is set.
		/// </summary>
		public virtual int getNumLoginDomainSelection() {
			return loginDomainSelection.Length;
		}

		public virtual string getLoginDomainPreference() {
			return loginDomainPreference;
		}

		public virtual void setLoginDomainPreference(string domainPref) {
			loginDomainPreference = domainPref;
		}

		/// <summary>
		/// Returns "selected" only when a preference is set and matches the argument under ordinal,
		/// case-sensitive equality. For example, preference "CORP" and argument "corp" gives "". A
		/// null preference never selects anything.
		/// </summary>
		public virtual string getDomainSelectedStr(string domainPreference) {
			bool selected = false;
			if ((null != loginDomainPreference)
				&& loginDomainPreference.Equals(domainPreference))
				selected = true;
			return selectedStr(selected);
		}

		/// <summary>
		/// Builds a new array the size of the vector and casts each element to string. A non-string
		/// element throws InvalidCastException partway through the copy, after the field already
		/// points to the new array.
		/// </summary>
		public virtual void setLoginDomainSelection(java.util.Vector value) {
			int i;
			int sz = value.size();
			loginDomainSelection = new String[sz];
			for (i = 0; i < value.size(); i++) {
				loginDomainSelection[i] = (string)(value.elementAt(i));
			}
		}

		/// <summary>
		/// Stores the caller's array reference as is. Later changes to that array show through
		/// here.
		/// </summary>
		public virtual void setLoginDomainSelection(string[] value) {
			this.loginDomainSelection = value;
		}

		public virtual string[] getLoginDomains() {
			return loginDomains;
		}

		public virtual int getNumLoginDomains() {
			return loginDomains.Length;
		}

		/// <summary>
		/// Copies the vector the same way as setLoginDomainSelection(Vector), replacing the
		/// previous array with a new one.
		/// </summary>
		public virtual void setLoginDomains(java.util.Vector value) {
			int i;
			int sz = value.size();
			loginDomains = new String[sz];
			for (i = 0; i < value.size(); i++) {
				loginDomains[i] = (string)(value.elementAt(i));
			}
		}

		public virtual void setLoginDomains(string[] value) {
			this.loginDomains = value;
		}

		public virtual string getUserName() {
			return userName;
		}

		public virtual void setUserName(string userName) {
			this.userName = userName;
		}

		public virtual ReconnectOption getReconnectAtLogin() {
			return this.reconnectAtLogin;
		}

		public virtual void setReconnectAtLogin(ReconnectOption value) {
			this.reconnectAtLogin = value;
		}

		public virtual bool getNDSEnabled() {
			return this.NDSEnabled;
		}

		public virtual void setNDSEnabled(bool value) {
			this.NDSEnabled = value;
		}

		public virtual string getNDSTree() {
			return this.NDSTree;
		}

		public virtual void setNDSTree(string value) {
			this.NDSTree = value;
		}

		public virtual string[] getNDSContexts() {
			return this.NDSContexts;
		}

		public virtual void setNDSContexts(string[] value) {
			this.NDSContexts = value;
		}

		/// <summary>
		/// NDSContexts starts as an empty array, so this returns 0 until contexts are set.
		/// </summary>
		public virtual int getNumNDSContexts() {
			return this.NDSContexts.Length;
		}

		public virtual bool getShowFindContext() {
			return this.showFindContext;
		}

		public virtual void setShowFindContext(bool showFindContext) {
			this.showFindContext = showFindContext;
		}

		public virtual bool getAllUIDisabled() {
			return allUIDisabled;
		}

		public virtual void setAllUIDisabled(bool value) {
			allUIDisabled = value;
		}

		public virtual bool getShowLanguageOptions() {
			return showLanguageOptions;
		}

		public virtual bool getShowPassword() {
			return showPassword;
		}

		public virtual void setShowPassword(bool showPassword) {
			this.showPassword = showPassword;
		}

		public virtual void setShowLanguageOptions(bool value) {
			showLanguageOptions = value;
		}

		public virtual util.LanguagePack[] getLanguages() {
			return languages;
		}

		public virtual void setLanguages(util.LanguagePack[] langs) {
			languages = langs;
		}

		/// <summary>
		/// The language list is null by default. This returns 0 in that case instead of failing on
		/// Length.
		/// </summary>
		public virtual int getNumLanguages() {
			if (languages == null)
				return 0;
			return languages.Length;
		}

		public virtual util.LanguagePack getSelectedLanguage() {
			return this.selectedLanguage;
		}

		public virtual void setSelectedLanguage(util.LanguagePack lang) {
			selectedLanguage = lang;
		}

		/// <summary>
		/// Compares with LanguagePack.Equals. While no language is selected (the default), every
		/// option gets "".
		/// </summary>
		public virtual string getLanguageSelectedStr(util.LanguagePack p) {
			bool selected = false;
			if ((null != selectedLanguage) && (selectedLanguage.Equals(p)))
				selected = true;
			return selectedStr(selected);
		}

		public virtual string getSelectedLogonModeStr() {
			return selectedLogonMode;
		}

		/// <summary>
		/// Logon modes are compared as exact, case-sensitive strings. A mode stored as "anonymous"
		/// would match none of these getters.
		/// </summary>
		public virtual string getAnonymousSelectedStr() {
			return selectedStr("Anonymous".Equals(selectedLogonMode));
		}

		public virtual string getExplicitSelectedStr() {
			return selectedStr("Explicit".Equals(selectedLogonMode));
		}

		public virtual string getCertificateSelectedStr() {
			return selectedStr("Certificate".Equals(selectedLogonMode));
		}

		public virtual string getCertificateSSONSelectedStr() {
			return selectedStr(
				"CertificateSingleSignOn".Equals(selectedLogonMode));
		}

		public virtual string getSSONSelectedStr() {
			return selectedStr("SingleSignOn".Equals(selectedLogonMode));
		}

		/// <summary>
		/// Returns "" only when the UI is not fully disabled, explicit login is not disabled, and
		/// the mode is "Explicit". For example, mode "Certificate" with both flags false still
		/// gives "disabled".
		/// </summary>
		public virtual string getExplicitDisabledStr() {
			return disabledStr(!(!allUIDisabled
							   && !explicitDisabled
							   && ("Explicit".Equals(selectedLogonMode))));
		}

		/// <summary>
		/// Returns "disabled" when either allUIDisabled or domainDisabled is set. Unlike the
		/// explicit case, the logon mode plays no part.
		/// </summary>
		public virtual string getDomainDisabledStr() {
			return disabledStr(!(!allUIDisabled && !domainDisabled));
		}

		/// <summary>
		/// Matches the enum-like MPSClientType by reference. selectedClientType starts null, so no
		/// client option is selected until one is set.
		/// </summary>
		public virtual string getClientICALocalSelectedStr() {
			return selectedStr(selectedClientType
							   == MPSClientType.LOCAL_ICA);
		}

		public virtual string getClientICAEmbeddedSelectedStr() {
			return selectedStr(selectedClientType
							   == MPSClientType.EMBEDDED_ICA);
		}

		public virtual string getClientICAJavaSelectedStr() {
			return selectedStr(selectedClientType
							   == MPSClientType.JAVA);
		}

		public virtual string getClientRDPEmbeddedSelectedStr() {
			return selectedStr(selectedClientType
							   == MPSClientType.EMBEDDED_RDP);
		}

		/// <summary>
		/// A null bandwidth (the constructor default) selects the "none" option, so exactly one
		/// bandwidth option is selected whenever the value is null or one of the four profiles.
		/// </summary>
		public virtual string getNoneBandwidthSelectedStr() {
			return selectedStr(null == selectedBandwidth);
		}

		public virtual string getHighBandwidthSelectedStr() {
			return selectedStr(selectedBandwidth
							   == BandwidthProfile.HIGH);
		}

		public virtual string getMediumHighBandwidthSelectedStr() {
			return selectedStr(selectedBandwidth
							   == BandwidthProfile.MED_HIGH);
		}

		public virtual string getMediumBandwidthSelectedStr() {
			return selectedStr(selectedBandwidth
							   == BandwidthProfile.MEDIUM);
		}

		public virtual string getLowBandwidthSelectedStr() {
			return selectedStr(selectedBandwidth
							   == BandwidthProfile.LOW);
		}

		/// <summary>
		/// Returns "disabled" when reconnect options are disabled or the logon mode is "Anonymous".
		/// Both must be off for the controls to be enabled.
		/// </summary>
		public virtual string getReconnectDisabledStr() {
			return disabledStr(!(!reconnectOptionsDisabled &&
							   !"Anonymous".Equals(selectedLogonMode)));
		}

		/// <summary>
		/// reconnectAtLogin starts as NONE, so this option is the one selected on a fresh control.
		/// </summary>
		public virtual string getNoneSelectedStr() {
			return selectedStr(reconnectAtLogin
							   == ReconnectOption.NONE);
		}

		public virtual string getAllSelectedStr() {
			return selectedStr(reconnectAtLogin
							   == ReconnectOption.DISCONNECTED_AND_ACTIVE);
		}

		public virtual string getDisconnectedSelectedStr() {
			return selectedStr(reconnectAtLogin
							   == ReconnectOption.DISCONNECTED);
		}

		public virtual string getAllUIDisabledStr() {
			return disabledStr(allUIDisabled);
		}

		/// <summary>
		/// Together with the two link getters below, these cover three states. Collapsed: panel
		/// hidden, open link shown, close link hidden. Opened: panel shown, open link hidden, close
		/// link shown. Permanent: panel shown, both links hidden.
		/// </summary>
		public virtual string getAdvancedOptionsDisplayStr() {
			return (!showAdvancedOptionsPermanently
					&& !advancedOptionsOpened)
			? "style=\"display:none\""
			: "";
		}

		public virtual string getAdvancedOptionsOpenLinkDisplayStr() {
			return (!showAdvancedOptionsPermanently
					&& advancedOptionsOpened)
				? "style=\"display:none\""
				: "";
		}

		public virtual string getAdvancedOptionsCloseLinkDisplayStr() {
			return (showAdvancedOptionsPermanently
					|| !advancedOptionsOpened)
				? "style=\"display:none\""
				: "";
		}

		public virtual void setShowClientPreferences(bool val) {
			showClientPreferences = val;
		}

		public virtual bool getShowClientPreferences() {
			return showClientPreferences;
		}

		public virtual void setShowAppAccessMethod(bool val) {
			showAppAccessMethod = val;
		}

		public virtual bool getShowAppAccessMethod() {
			return showAppAccessMethod;
		}

		/// <summary>
		/// There is no matching getter. The value is read only through the two checked-string
		/// getters below.
		/// </summary>
		public virtual void setSelectedAppAccessMethod(AppAccessMethod val) {
			selectedAppAccessMethod = val;
		}

		/// <summary>
		/// Uses "checked", the attribute for radio and checkbox inputs, rather than "selected".
		/// With the default null method, neither access option is checked.
		/// </summary>
		public virtual string getAccessMethodStreamingSelectedStr() {
			return checkedStr(selectedAppAccessMethod
							  == AppAccessMethod.STREAMING);
		}

		public virtual string getAccessMethodRemoteSelectedStr() {
			return checkedStr(selectedAppAccessMethod
							  == AppAccessMethod.REMOTE);
		}

		public virtual bool getShowRemote() {
			return showRemote;
		}

		public virtual void setShowRemote(bool value) {
			showRemote = value;
		}

		public virtual bool getShowStreaming() {
			return showStreaming;
		}

		public virtual void setShowStreaming(bool value) {
			showStreaming = value;
		}

		public virtual void setClientTypeEnabled(bool value) {
			clientTypeEnabled = value;
		}

		/// <summary>
		/// clientTypeEnabled is false by default, so the client type control renders "disabled"
		/// until it is set to true.
		/// </summary>
		public virtual string getClientTypeDisabledStr() {
			return disabledStr(!clientTypeEnabled);
		}

		bool showLoginTypeOptions;
		bool showAdvancedOptions;
		bool advancedOptionsOpened;
		bool showAdvancedOptionsPermanently;
		bool showClientTypeOptions;
		bool showBandwidthOptions;
		bool showReconnectOptions;
		bool showLanguageOptions;
		bool reconnectOptionsDisabled;
		string selectedLogonMode;
		java.util.Set al;
		BandwidthProfile selectedBandwidth;
		bool showBandwidthCustom;
		ReconnectOption reconnectAtLogin;
		bool showClientPreferences;
		bool showAppAccessMethod;
		AppAccessMethod selectedAppAccessMethod;
		bool showRemote;
		bool showStreaming;

		MPSClientType selectedClientType;
		bool clientTypeEnabled;
		bool showClientTypeICALocal;
		bool showClientTypeICAEmbedded;
		bool showClientTypeICAJava;
		bool showClientTypeRDPEmbedded;
		bool showPasscode;
		bool showPassword;
		bool explicitDisabled;
		bool domainDisabled;
		bool restrictDomains;
		bool showDomain;
		string[] loginDomainSelection;
		string[] loginDomains;
		string loginDomainPreference;
		string userName;
		bool NDSEnabled;
		string NDSTree;
		string[] NDSContexts;
		bool showFindContext;
		bool allUIDisabled;
		util.LanguagePack selectedLanguage;
		util.LanguagePack[] languages;

		/// <summary>
		/// Each helper turns a condition into one attribute word, or "" when the condition is
		/// false, so a page can insert the result unconditionally.
		/// </summary>
		private static string selectedStr(bool val) {
			return val ? "selected" : "";
		}

		private static string disabledStr(bool val) {
			return val ? "disabled" : "";
		}

		private static string checkedStr(bool val) {
			return val ? "checked" : "";
		}

		/// <summary>
		/// Sets every field explicitly. Only showAdvancedOptions and showPassword start as true
		/// among the flags.
		/// </summary>
		public LoginPageControl():base() {
			showLoginTypeOptions = false;
			showAdvancedOptions = true;
			advancedOptionsOpened = false;
			showAdvancedOptionsPermanently = false;
			showClientTypeOptions = false;
			showBandwidthOptions = false;
			showReconnectOptions = false;
			showLanguageOptions = false;
			reconnectOptionsDisabled = false;
			// The default mode matches getExplicitSelectedStr, so the explicit option is selected
			// and, with no disabling flags set, enabled on a fresh control.
			selectedLogonMode = "Explicit";
			// The allowed-mode set starts empty and is reached only through allowedLogonModes().
			al = new java.util.HashSet();
			selectedBandwidth = null;
			showBandwidthCustom = false;
			reconnectAtLogin = ReconnectOption.NONE;
			showClientPreferences = false;
			showAppAccessMethod = false;
			selectedAppAccessMethod = null;
			showRemote = false;
			showStreaming = false;

			selectedClientType = null;
			clientTypeEnabled = false;
			showClientTypeICALocal = false;
			showClientTypeICAEmbedded = false;
			showClientTypeICAJava = false;
			showClientTypeRDPEmbedded = false;
			showPasscode = false;
			showPassword = true;
			explicitDisabled = false;
			domainDisabled = false;
			restrictDomains = false;
			showDomain = false;
			// Empty arrays rather than null, so the count getters and any iteration work before
			// domains are supplied.
			loginDomainSelection = new String[0];
			loginDomains = new String[0];
			loginDomainPreference = null;
			userName = null;
			NDSEnabled = false;
			NDSTree = "";
			NDSContexts = new String[0];
			showFindContext = false;
			allUIDisabled = false;
			selectedLanguage = null;
			languages = null;
		}
	}
}
