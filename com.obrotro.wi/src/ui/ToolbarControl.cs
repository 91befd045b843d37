/*
 * Holds the display state of a toolbar: a title, a help location, a refresh URL, the current
 * folder path, and a set of flags that switch single toolbar items on or off. Callers fill it
 * through the setters and read it back through the getters. No setter checks its input, so null
 * strings can be stored. getParentFolder derives the parent path from the current folder by
 * splitting on backslashes.
 */
using System;

namespace com.obrotro.wi.ui {
	public class ToolbarControl {
		private string title;
		private string helpLocation;
		private bool showHelp;
		private bool showApplist;
		private bool showSettings;
		private bool showChangePassword;
		private bool showRefresh;
		private string refreshURL;
		private bool showAccountSelfService;
		private bool showCurrentFolder;
		private bool showFolderNavigation;
		private bool enableFolderNavigation;
		private string currentFolder;

		public virtual System.String getTitle() {
			return title;
		}

		public virtual void  setTitle(System.String value) {
			title = value;
		}

		public virtual System.String getHelpLocation() {
			return helpLocation;
		}

		public virtual void  setHelpLocation(System.String value) {
			helpLocation = value;
		}

		public virtual bool getShowHelp() {
			return showHelp;
		}

		public virtual void  setShowHelp(bool value) {
			showHelp = value;
		}

		public virtual bool getShowApplist() {
			return showApplist;
		}

		public virtual void  setShowApplist(bool value) {
			showApplist = value;
		}

		public virtual bool getShowSettings() {
			return showSettings;
		}

		public virtual void  setShowSettings(bool value) {
			showSettings = value;
		}

		public virtual bool getShowChangePassword() {
			return showChangePassword;
		}

		public virtual void  setShowChangePassword(bool value) {
			showChangePassword = value;
		}

		public virtual bool getShowRefresh() {
			return showRefresh;
		}

		public virtual void  setShowRefresh(bool value) {
			showRefresh = value;
		}

		public virtual System.String getRefreshURL() {
			return refreshURL;
		}

		public virtual void  setRefreshURL(System.String value) {
			refreshURL = value;
		}

		public virtual bool getShowAccountSelfService() {
			return showAccountSelfService;
		}

		public virtual void  setShowAccountSelfService(bool value) {
			showAccountSelfService = value;
		}

		public virtual bool getShowFolderNavigation() {
			return showFolderNavigation;
		}

		public virtual void  setShowFolderNavigation(bool value) {
			showFolderNavigation = value;
		}

		public virtual bool getFolderNavigationEnabled() {
			return enableFolderNavigation;
		}

		public virtual void  setFolderNavigationEnabled(bool value) {
			enableFolderNavigation = value;
		}

		public virtual bool getShowCurrentFolder() {
			return showCurrentFolder;
		}

		public virtual void  setShowCurrentFolder(bool value) {
			showCurrentFolder = value;
		}

		public virtual System.String getCurrentFolder() {
			return currentFolder;
		}

		public virtual void  setCurrentFolder(System.String value) {
			currentFolder = value;
		}

		/// <summary>
		/// Returns everything before the last backslash. For "\Docs\Reports" the last backslash is
		/// at index 5, giving "\Docs". For "\Docs" or the default "\" the backslash is at index 0,
		/// so the result is "" rather than "\". A path with no backslash also yields "", because
		/// LastIndexOf returns -1.
		/// </summary>
		public virtual System.String getParentFolder() {
			if (currentFolder == null || currentFolder.Length < 1)
				return "";

			int lastSlash = currentFolder.LastIndexOf((System.Char)'\\');
			if (lastSlash <= 0)
				return "";
			else
				return currentFolder.Substring(0, (lastSlash) - (0));
		}

		/// <summary>
		/// Only the help item starts visible. The folder starts at the root "\", so getParentFolder
		/// returns "" until a deeper folder is set.
		/// </summary>
		public ToolbarControl() {
			title = "";
			helpLocation = "";
			showHelp = true;
			showApplist = false;
			showSettings = false;
			showChangePassword = false;
			showRefresh = false;
			refreshURL = "";
			showAccountSelfService = false;
			showCurrentFolder = false;
			showFolderNavigation = false;
			enableFolderNavigation = false;
			currentFolder = "\\";
		}
	}
}
