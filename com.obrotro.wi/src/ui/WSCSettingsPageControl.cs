/*
 * Carries the state of a settings page for reconnect and logoff behaviour. It holds a visibility
 * flag for each settings group, the chosen reconnect option at login, the chosen option for a
 * reconnect button, and whether logoff also ends applications. Besides plain getters and setters,
 * it offers one accessor per selectable option that returns "selected" or an empty string, ready
 * to be written into an option element so the stored choice shows as preselected. Each group of
 * option accessors reads a single field, so the page's selection always mirrors the stored value.
 */
using System;
using com.obrotro.wi.types;

namespace com.obrotro.wi.ui {
	public class WSCSettingsPageControl:PageControl {
		private bool          showWorkspaceControlSettings;
		private bool          showReconnectAtLoginSettings;
		private bool          showReconnectButtonSettings;
		private bool          showLogoffSettings;
		private ReconnectOption reconnectAtLogin;
		private ReconnectOption reconnectButton;
		private bool          logoffApps;
		
		public virtual bool getShowWorkspaceControlSettings() {
			return showWorkspaceControlSettings;
		}
		
		public virtual void  setShowWorkspaceControlSettings(bool value) {
			showWorkspaceControlSettings = value;
		}
		
		public virtual bool getShowReconnectAtLoginSettings() {
			return showReconnectAtLoginSettings;
		}
		
		public virtual void  setShowReconnectAtLoginSettings(bool value) {
			showReconnectAtLoginSettings = value;
		}
		
		public virtual bool getShowReconnectButtonSettings() {
			return showReconnectButtonSettings;
		}
		
		public virtual void  setShowReconnectButtonSettings(bool value) {
			showReconnectButtonSettings = value;
		}
		
		public virtual bool getShowLogoffSettings() {
			return showLogoffSettings;
		}
		
		public virtual void  setShowLogoffSettings(bool value) {
			showLogoffSettings = value;
		}
		
		public virtual ReconnectOption getReconnectAtLogin() {
			return reconnectAtLogin;
		}
		
		public virtual void  setReconnectAtLogin(ReconnectOption value) {
			reconnectAtLogin = value;
		}
		
		public virtual ReconnectOption getReconnectButton() {
			return reconnectButton;
		}
		
		public virtual void  setReconnectButton(ReconnectOption value) {
			reconnectButton = value;
		}
		
		public virtual bool getLogoffApps() {
			return logoffApps;
		}
		
		public virtual void  setLogoffApps(bool value) {
			logoffApps = value;
		}
		
		/// <summary>
		/// The three reconnect-at-login accessors compare the field against NONE, DISCONNECTED and
		/// DISCONNECTED_AND_ACTIVE in turn, so at most one of them returns "selected". The "All"
		/// accessor maps to DISCONNECTED_AND_ACTIVE. The reconnect-button accessors follow the same
		/// pattern.
		/// </summary>
		public virtual System.String getReconnectAtLoginNoneSelectedStr() {
			return selectedStr(reconnectAtLogin == ReconnectOption.NONE);
		}
		
		public virtual System.String getReconnectAtLoginDisconnectedSelectedStr() {
			return selectedStr(reconnectAtLogin == ReconnectOption.DISCONNECTED);
		}
		
		public virtual System.String getReconnectAtLoginAllSelectedStr() {
			return selectedStr(reconnectAtLogin == ReconnectOption.DISCONNECTED_AND_ACTIVE);
		}
		
		public virtual System.String getReconnectButtonNoneSelectedStr() {
			return selectedStr(reconnectButton == ReconnectOption.NONE);
		}
		
		public virtual System.String getReconnectButtonDisconnectedSelectedStr() {
			return selectedStr(reconnectButton == ReconnectOption.DISCONNECTED);
		}
		
		public virtual System.String getReconnectButtonAllSelectedStr() {
			return selectedStr(reconnectButton == ReconnectOption.DISCONNECTED_AND_ACTIVE);
		}
		
		/// <summary>
		/// This pair reads the same flag with opposite tests, so exactly one of them returns
		/// "selected". For example, with logoffApps false, the WI-only string is "selected" and
		/// this one is empty.
		/// </summary>
		public virtual System.String getLogoffAppsSelectedStr() {
			return selectedStr(logoffApps);
		}
		
		public virtual System.String getLogoffWIOnlySelectedStr() {
			return selectedStr(logoffApps == false);
		}
		
		/// <summary>
		/// Returns the bare attribute word or an empty string, so markup can insert the result
		/// without its own condition.
		/// </summary>
		private static System.String selectedStr(bool val) {
			return val?"selected":"";
		}
		private static System.String disabledStr(bool val) {
			return val?"disabled":"";
		}
		private static System.String checkedStr(bool val) {
			return val?"checked":"";
		}
		
		/// <summary>
		/// Every settings group starts hidden and both reconnect choices start at NONE. The "None"
		/// accessors and getLogoffWIOnlySelectedStr therefore return "selected" until a setter
		/// changes the fields.
		/// </summary>
		public WSCSettingsPageControl():base() {
			
			showWorkspaceControlSettings = false;
			showReconnectAtLoginSettings = false;
			showReconnectButtonSettings = false;
			showLogoffSettings = false;
			reconnectAtLogin = ReconnectOption.NONE;
			reconnectButton = ReconnectOption.NONE;
			logoffApps = false;
		}
	}
}
