/*
 * Page state for the application list. It records which parts of each entry are shown, which
 * buttons appear, whether apps are embedded, the folder content to display and the view style. By
 * default the page shows icons, names, details and the log off button, starts at the root folder
 * "\\", and uses the icon view. getShowButtonPanel combines the three button flags. The obsolete
 * folder members keep a backslash-separated path, from which getParentFolder derives the parent.
 */
using System;

namespace com.obrotro.wi.ui {
    public class ApplistPageControl : PageControl {

        /// <summary>
        /// This flag is stored separately from currentFolder, and setCurrentFolder does not update
        /// it, so callers must keep the two consistent.
        /// </summary>
        private System.Boolean atRoot;

        private System.Boolean showFolderNavigation;

        private System.Boolean showAppIcons;

        private System.Boolean showAppNames;

        private System.Boolean showAppDetails;

        private System.Boolean showReconnect;
        private System.Boolean showDisconnect;
        private System.Boolean showLogOff;
        private System.String currentFolder;

        private System.Boolean embedApps;

        /// <summary>
        /// Null until setFolderContent is called.
        /// </summary>
        private com.obrotro.wing.webpn.FolderContentInfo folderContent;
		
		private com.obrotro.wi.types.ApplicationView appListView;

		public ApplistPageControl()
		{
			atRoot = true;
			showFolderNavigation = false;
			showAppIcons = true;
			showAppNames = true;
			showAppDetails = true;
			showReconnect = false;
			showDisconnect = false;
			showLogOff = true;
			// A single backslash is the root path. getParentFolder turns it into an empty string
			// because its only backslash is at index 0.
			currentFolder = "\\";
			embedApps = false;
			folderContent = null;
			appListView = com.obrotro.wi.types.ApplicationView.ICONS;
		}

		public virtual bool getAtRoot()
		{
			return this.atRoot;
		}
		
		public virtual void setAtRoot(bool value)
		{
			this.atRoot = value;
		}
		
        [Obsolete]
        public virtual bool getShowFolderNavigation()
		{
			return this.showFolderNavigation;
		}
		
        [Obsolete]
        public virtual void setShowFolderNavigation(bool value)
		{
			this.showFolderNavigation = value;
		}
		
		public virtual bool getShowAppIcons()
		{
			return this.showAppIcons;
		}
		
		public virtual void setShowAppIcons(bool value)
		{
			this.showAppIcons = value;
		}
		
		public virtual bool getShowAppDetails()
		{
			return this.showAppDetails;
		}
		
		public virtual void setShowAppDetails(bool value)
		{
			this.showAppDetails = value;
		}

		public virtual bool getShowAppNames()
		{
			return this.showAppNames;
		}
		
		public virtual void setShowAppNames(bool value)
		{
			this.showAppNames = value;
		}

		public virtual bool getShowReconnect()
		{
			return this.showReconnect;
		}
		
		public virtual void setShowReconnect(bool value)
		{
			this.showReconnect = value;
		}
		
		public virtual bool getShowDisconnect()
		{
			return this.showDisconnect;
		}
		
		public virtual void setShowDisconnect(bool value)
		{
			this.showDisconnect = value;
		}
		
		public virtual bool getShowLogOff()
		{
			return this.showLogOff;
		}
		
		public virtual void setShowLogOff(bool value)
		{
			this.showLogOff = value;
		}
		
		/// <summary>
		/// True when any of the reconnect, disconnect or log off buttons is shown. With the
		/// constructor defaults only log off is on, so a fresh instance returns true.
		/// </summary>
		public virtual bool getShowButtonPanel()
		{
			return showReconnect || showDisconnect || showLogOff;
		}
		
        [Obsolete]
        public virtual System.String getCurrentFolder()
		{
			return this.currentFolder;
		}
		
        [Obsolete]
        public virtual void setCurrentFolder(System.String value)
		{
			this.currentFolder = value;
		} // setCurrentFolder

		public virtual bool getEmbedApps()
		{
			return this.embedApps;
		}
		
		public virtual void setEmbedApps(bool value)
		{
			this.embedApps = value;
		}

		public virtual com.obrotro.wing.webpn.FolderContentInfo getFolderContent()
		{
			return this.folderContent;
		}
		
		public virtual void setFolderContent(com.obrotro.wing.webpn.FolderContentInfo value)
		{
			this.folderContent = value;
		} // setFolderContent

		public virtual com.obrotro.wi.types.ApplicationView getAppListView()
		{
			return this.appListView;
		}
		
		  public virtual void  setAppListView(com.obrotro.wi.types.ApplicationView value)
		{
			this.appListView = value;
		} // setAppListView
		
        [Obsolete]
        public virtual System.String getParentFolder()
		{
			// A null or empty path has no parent and gives an empty string.
			if (currentFolder == null || currentFolder.Length < 1)
				return "";
			
			int last = currentFolder.LastIndexOf("\\");
			
			// Cuts at the last backslash and keeps what precedes it. For "\\Office\\Word" the last
			// backslash is at index 7, giving "\\Office". For "\\Office" it is at 0, and for a
			// path with no backslash it is -1; both give "" rather than the root.
			return (last > 0) ? currentFolder.Substring(0, (last) - (0)) : "";
		} // getParentFolder
    } // class ApplistPageControl
} // namespace com.obrotro.wi.ui
