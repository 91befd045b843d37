/*
 * Holds the state of a presentation settings page. For each app list display setting it keeps a
 * flag that offers it and its current value, plus the layout choice, silent authentication,
 * languages and an app column value. Two aggregate getters decide whether the app list and app
 * details groups appear at all. The string getters turn values into "checked" or "selected" for
 * HTML inputs and options. By default the constructor offers the folder, icon, name and details
 * options, the remember-folder option and the column setting, with all values off.
 */
using System;
using com.obrotro.wi.types;
using util = com.obrotro.wi.util;

namespace com.obrotro.wi.ui {

	public class PresentationSettingsPageControl : PageControl {
		/// <summary>
		/// True if any list-level option is offered or, through getShowAppDetailsSettings, any
		/// details option is. For example, with every flag false except showNameDisplayOption, both
		/// groups show.
		/// </summary>
		public virtual bool getShowAppListSettings() {
			return (showRememberFolderOption ||
					showFolderDisplayOption ||
					showAppColumns ||
					getShowAppDetailsSettings());
		}

		/// <summary>
		/// Counts only the icon, name and details flags that offer each option, not their current
		/// values.
		/// </summary>
		public virtual bool getShowAppDetailsSettings() {
			return (showIconDisplayOption ||
					showNameDisplayOption ||
					showDetailsDisplayOption);
		}


		public virtual bool getShowRememberFolderOption() {
			return showRememberFolderOption;
		}

		public virtual void setShowRememberFolderOption(bool value) {
			this.showRememberFolderOption = value;
		}

		public virtual bool getRememberFolder() {
			return rememberFolder;
		}

		public virtual void setRememberFolder(bool value) {
			this.rememberFolder = value;
		}

		public virtual bool getShowFolderDisplayOption() {
			return showFolderDisplayOption;
		}

		public virtual void setShowFolderDisplayOption(bool value) {
			this.showFolderDisplayOption = value;
		}

		public virtual bool getShowFolder() {
			return showFolder;
		}

		public virtual void setShowFolder(bool value) {
			this.showFolder = value;
		}

		public virtual bool getShowIconDisplayOption() {
			return showIconDisplayOption;
		}

		public virtual void setShowIconDisplayOption(bool value) {
			this.showIconDisplayOption = value;
		}

		public virtual bool getShowIcon() {
			return showIcon;
		}

		public virtual void setShowIcon(bool value) {
			this.showIcon = value;
		}

		public virtual bool getShowNameDisplayOption() {
			return showNameDisplayOption;
		}

		public virtual void setShowNameDisplayOption(bool value) {
			this.showNameDisplayOption = value;
		}

		public virtual bool getShowName() {
			return showName;
		}

		public virtual void setShowName(bool value) {
			this.showName = value;
		}

		public virtual bool getShowDetailsDisplayOption() {
			return showDetailsDisplayOption;
		}

		public virtual void setShowDetailsDisplayOption(bool value) {
			this.showDetailsDisplayOption = value;
		}

		public virtual bool getShowDetails() {
			return showDetails;
		}

		public virtual void setShowDetails(bool value) {
			this.showDetails = value;
		}

		public virtual bool getShowLayoutSelection() {
			return this.showLayoutSelection;
		}

		public virtual void setShowLayoutSelection(bool value) {
			this.showLayoutSelection = value;
		}

		public virtual LayoutType getLayoutType() {
			return layoutType;
		}

		public virtual void setLayoutType(LayoutType value) {
			this.layoutType = value;
		}

		public virtual bool getShowSilentAuthSettings() {
			return showSilentAuthSettings;
		}

		public virtual void setShowSilentAuthSettings(bool value) {
			showSilentAuthSettings = value;
		}

		public virtual bool getSilentAuth() {
			return silentAuth;
		}

		public virtual void setSilentAuth(bool value) {
			this.silentAuth = value;
		}

		public virtual bool getShowAppColumns() {
			return this.showAppColumns;
		}

		public virtual void setShowAppColumns(bool value) {
			this.showAppColumns = value;
		}

		/// <summary>
		/// The column setting is kept as a raw string, null by default. It is never parsed or
		/// checked here.
		/// </summary>
		public virtual string getAppColumns() {
			return this.nAppColumns;
		}

		public virtual void setAppColumns(string value) {
			this.nAppColumns = value;
		}

		public virtual string getRememberFolderCheckedStr() {
			return checkedStr(rememberFolder);
		}

		public virtual string getShowFolderCheckedStr() {
			return checkedStr(showFolder);
		}

		public virtual string getShowIconCheckedStr() {
			return checkedStr(showIcon);
		}

		public virtual string getShowNameCheckedStr() {
			return checkedStr(showName);
		}

		public virtual string getShowDetailsCheckedStr() {
			return checkedStr(showDetails);
		}

		public virtual string getSilentAuthCheckedStr() {
			return checkedStr(silentAuth);
		}

		/// <summary>
		/// A null layout also counts as Auto, so an unset layout still leaves one layout option
		/// selected.
		/// </summary>
		public virtual string getLayoutAutoSelectedStr() {
			return selectedStr(layoutType
							   == LayoutType.AUTO ||
							   layoutType == null);
		}

		public virtual string getLayoutNormalSelectedStr() {
			return selectedStr(layoutType
							   == LayoutType.NORMAL);
		}

		public virtual string getLayoutCompactSelectedStr() {
			return selectedStr(layoutType
							   == LayoutType.COMPACT);
		}

		public virtual bool getShowLanguageOptions() {
			return showLanguageOptions;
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
		/// Returns 0 while the language list is null, its default, instead of failing on Length.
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
		/// Uses LanguagePack.Equals. No option is selected while selectedLanguage is null.
		/// </summary>
		public virtual string getLanguageSelectedStr(util.LanguagePack p) {
			bool selected = false;
			if ((null != selectedLanguage) && (selectedLanguage.Equals(p)))
				selected = true;
			return selectedStr(selected);
		}

		private static string selectedStr(bool val) {
			return val ? "selected" : "";
		}

		private static string disabledStr(bool val) {
			return val ? "disabled" : "";
		}

		/// <summary>
		/// Returns the word used for checkbox and radio inputs, or "" so it can be inserted
		/// unconditionally.
		/// </summary>
		private static string checkedStr(bool val) {
			return val ? "checked" : "";
		}

		bool showRememberFolderOption;
		bool rememberFolder;
		bool showFolderDisplayOption;
		bool showFolder;
		bool showIconDisplayOption;
		bool showIcon;
		bool showNameDisplayOption;
		bool showName;
		bool showDetailsDisplayOption;
		bool showDetails;
		bool showLayoutSelection;
		LayoutType layoutType;
		bool showSilentAuthSettings;
		bool silentAuth;
		bool showLanguageOptions;
		util.LanguagePack selectedLanguage;
		util.LanguagePack[] languages;
		bool showAppColumns;
		string nAppColumns;

		/// <summary>
		/// All five option flags start true and every matching value false, so the app list section
		/// appears with every box unchecked. Layout starts as AUTO, and the column setting is shown
		/// with a null value.
		/// </summary>
		public PresentationSettingsPageControl():base() {
			showRememberFolderOption = true;
			rememberFolder = false;
			showFolderDisplayOption = true;
			showFolder = false;
			showIconDisplayOption = true;
			showIcon = false;
			showNameDisplayOption = true;
			showName = false;
			showDetailsDisplayOption = true;
			showDetails = false;
			showLayoutSelection = false;
			layoutType = LayoutType.AUTO;
			showSilentAuthSettings = false;
			silentAuth = false;
			showLanguageOptions = false;
			selectedLanguage = null;
			languages = null;
			showAppColumns = true;
			nAppColumns = null;
		}
	}
}
