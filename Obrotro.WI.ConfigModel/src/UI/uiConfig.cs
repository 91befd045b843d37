/*
 * Holds the web UI settings model as plain classes whose constructors load internal default
 * constants, next to the enums those settings use. BrandingConfiguration owns a CustomText
 * instance that is created up front and can never be set back to null, while CustomText itself
 * starts with two empty lists and leaves the rest null. WIUIConfiguration extends UIConfiguration,
 * so its constructor runs after the base defaults for layout, customization and error callback are
 * in place. WorkspaceControlConfiguration stands alone, and InstallCaption is a caption and link
 * pair that is fixed at construction and compared by value.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Obrotro.WI.ConfigModel.UI
{
    #region Site Layout

    /// <summary>
    /// AUTO is the first member, so it is both the zero value of the enum and the layout
    /// UIConfiguration starts with.
    /// </summary>
    public enum LayoutType
    {
        AUTO,
        NORMAL,
        COMPACT
    }

    #endregion

    #region Tab container

    /// <summary>
    /// GROUPS is in neither default list WIUIConfiguration builds, so it is offered only if a
    /// caller adds it.
    /// </summary>
    public enum ViewStyleType
    {
        ICONS,
        DETAILS,
        LIST,
        TREE,
        GROUPS
    }

    #endregion

    #region Server customization

    public enum BrandingType
    {
        Applications = 0,
        Desktops = 1
    }

    /// <summary>
    /// Colours are held as hex strings and images as URLs; a new instance starts from the internal
    /// constants below, and nothing in this class checks values assigned later.
    /// </summary>
    public class BrandingConfiguration
    {
        internal const bool defaultDisplayHeader                 = true;
        internal const bool defaultDisplayBrandingImage          = true;
        internal const bool defaultDisplayContentBgImage         = true;
        internal const bool defaultDisplayNavCurrentLinkBgImage  = true;
        internal const bool defaultDisplayNavLinkBgImage         = true;

        /// <summary>
        /// Image defaults are relative URLs, so they resolve against the page that uses them, one
        /// level up into a media folder.
        /// </summary>
        internal const string defaultBrandingImageURL            = "../media/HeaderBlack.gif";
        internal const string defaultContentBgImage              = "../media/CenterBlueBkg.jpg";
        /// <summary>
        /// Colour defaults are six-digit hex strings with a leading #.
        /// </summary>
        internal const string defaultContentBgColor              = "#003C96";
        internal const string defaultContentFontColor            = "#FFFFFF";
        internal const string defaultNavCurrentLinkBgColor       = "#52ACEE";
        internal const string defaultNavCurrentLinkFontColor     = "#FFFFFF";
        internal const string defaultNavCurrentLinkBgImage       = "../media/NavCurrentBarLink.gif";
        internal const string defaultNavLinkBgColor              = "#3D3D3D";
        internal const string defaultNavLinkFontColor            = "#FFFFFF";
        internal const string defaultNavLinkBgImage              = "../media/NavBarLink.gif";
        internal const string defaultBrandingColor               = "#000000";
        internal const string defaultHeadingImageURL             = "../media/ObrotroLogoHeader.gif";
        internal const string defaultCompactHeaderImageURL       = "../media/ObrotroLogo.gif";

        /// <summary>
        /// Every property ends with a default except HeadingHomePageURL, which stays null, so code
        /// reading it must handle null.
        /// </summary>
        public BrandingConfiguration()
        {
            //--Display headers--
            DisplayHeader           = defaultDisplayHeader;
            // Overwritten a few lines below by defaultHeadingImageURL, so a new instance never
            // starts with a null heading image.
            HeadingImageURL         = null;
            BrandingColor           = defaultBrandingColor;

            //--Customizable Headings--
            BrandingColor           = defaultBrandingColor;                 // hex value for color of the whole header bar
            HeadingImageURL         = defaultHeadingImageURL;               // the checkbox to display Obrotro logo or not is display_header
            CompactHeaderImageURL   = defaultCompactHeaderImageURL;         // the location for compact mode logo
            HeadingHomePageURL      = null;                                 // log out to this page

            //--Content area---
            DisplayBrandingImage     = defaultDisplayBrandingImage;         // show branding image or not
            BrandingImageURL         = defaultBrandingImageURL;             // location of branding image

            DisplayContentBgImage    = defaultDisplayContentBgImage;        // show background image or not
            ContentBgImage           = defaultContentBgImage;               // location of background content area image
            ContentBgColor           = defaultContentBgColor;               // hex value for color of the content area background
            ContentFontColor         = defaultContentFontColor;             // hex value for color of the content area font

            // navigator - current page area
            NavCurrentLinkFontColor  = defaultNavCurrentLinkFontColor;      // hex value for color of the current link font
            NavCurrentLinkBgColor    = defaultNavCurrentLinkBgColor;        // hex value for color of the current link background bar

            DisplayNavCurrentLinkBgImage = defaultDisplayNavCurrentLinkBgImage; // show current link background image or not
            NavCurrentLinkBgImageURL = defaultNavCurrentLinkBgImage;        // location of navigator current link background image

            // navigator - link area
            NavLinkFontColor         = defaultNavLinkFontColor;             // hex value for color of the link font
            NavLinkBgColor           = defaultNavLinkBgColor;               // hex value for color of the link area

            DisplayNavLinkBgImage    = defaultDisplayNavLinkBgImage;        // show link background image or not
            NavLinkBgImageURL        = defaultNavLinkBgImage;               // location of navigator link background image

            //--Customized Text---
            customisedText           = new CustomText();                    // custom text for welcome, footer text
        }

        public bool DisplayHeader { get; set;}

        /// <summary>
        /// BrandingColor is the only virtual property in this class, so it is the only one a
        /// subclass can override.
        /// </summary>
        public virtual string BrandingColor { get; set;}

        public string CompactHeaderImageURL { get; set; }

        public string HeadingHomePageURL { get; set;}

        public bool DisplayBrandingImage { get; set;}

        public string BrandingImageURL { get; set; }

        public bool DisplayContentBgImage { get; set;}

        public string ContentBgImage { get; set;}

        public string ContentBgColor { get; set;}

        public string ContentFontColor { get; set;}

        public string NavCurrentLinkFontColor { get; set;}

        public string NavCurrentLinkBgColor { get; set;}

        public bool DisplayNavCurrentLinkBgImage { get; set; }

        public string NavCurrentLinkBgImageURL { get; set;}

        public string NavLinkFontColor { get; set;}

        public string NavLinkBgColor { get; set;}

        public bool DisplayNavLinkBgImage { get; set;}

        public string NavLinkBgImageURL { get; set;}

        public string HeadingImageURL { get; set; }

        /// <summary>
        /// The setter rejects null with ArgumentException and the constructor fills the backing
        /// field directly, so this getter never returns null on any instance.
        /// </summary>
        public CustomText CustomisedText {
            get {
                return customisedText;
            }
            set {
                if (value == null) {
                    throw new System.ArgumentException();
                }
                customisedText = value;
            }
        }
        private CustomText customisedText;               // custom text for welcome, footer text
    }
    #endregion

    #region Recon

    /// <summary>
    /// DISCONNECTED_AND_ACTIVE is value 0, which is also what WorkspaceControlConfiguration uses
    /// for both of its reconnect defaults.
    /// </summary>
    public enum ReconnectOption
    {
        DISCONNECTED_AND_ACTIVE,
        DISCONNECTED,
        NONE
    }

    #endregion

    /// <summary>
    /// Simple is value 0, and WIUIConfiguration never assigns SiteLayoutMode, so a new instance
    /// reports Simple.
    /// </summary>
    public enum LayoutMode {
        Simple,
        Advanced,
    }

    #region Customized text

    /// <summary>
    /// Each list maps a string key to text and stays sorted by key under the default string
    /// comparer of SortedList; Add with a key already present throws ArgumentException, while the
    /// indexer setter replaces the value.
    /// </summary>
    public class CustomText
    {
        /// <summary>
        /// Only WelcomeMsgList and FooterTextList start as empty lists; the default locale and
        /// every other list start null, so readers must check for null before use.
        /// </summary>
        public CustomText()
        {
             WelcomeMsgList                 = new SortedList<string, string>();
             FooterTextList                 = new SortedList<string, string>();
             CustomTextDefaultLocale        = null;
             PreLoginTitleList              = null;
             PreLoginMessageList            = null;
             PreLoginButtonList             = null;
             LoginTitleList                 = null;
             LoginSysMsgList                = null;
             AccessPointTitleList           = null;
             AccessPointSysMsgList          = null;
             AccessPointWelcomeMsgList      = null;
             MessagesTitleList              = null;
             MessagesWelcomeMsgList         = null;
        }

        public SortedList<string, string> WelcomeMsgList { get; set; }

        public SortedList<string, string> FooterTextList { get; set; }

        public string CustomTextDefaultLocale { get; set; }

        public SortedList<string, string> PreLoginTitleList { get; set; }

        public SortedList<string, string> PreLoginMessageList { get; set; }

        public SortedList<string, string> PreLoginButtonList { get; set; }

        public SortedList<string, string> LoginTitleList { get; set; }

        public SortedList<string, string> LoginSysMsgList { get; set; }

        public SortedList<string, string> AccessPointTitleList { get; set; }

        public SortedList<string, string> AccessPointSysMsgList { get; set; }

        public SortedList<string, string> AccessPointWelcomeMsgList { get; set; }

        public SortedList<string, string> MessagesTitleList  { get; set; }

        public SortedList<string, string> MessagesWelcomeMsgList { get; set; }
    }

    #endregion

    /// <summary>
    /// Base for WIUIConfiguration; all three properties are virtual so a subclass can change how
    /// they are read or stored, and ErrorCallbackURL starts null.
    /// </summary>
    public class UIConfiguration
    {
        internal const bool defaultAllowCustomizeLayout = false;
        internal const LayoutType defaultSiteLayout = LayoutType.AUTO;

        public UIConfiguration()
        {
            AllowCustomizeLayout            = defaultAllowCustomizeLayout;
            ErrorCallbackURL                = null;
            SiteLayout                      = defaultSiteLayout;
        }

        public virtual bool AllowCustomizeLayout { get; set; }

        public virtual string ErrorCallbackURL { get; set; }

        public virtual LayoutType SiteLayout { get; set; }
    }

    #region WI UI Configuration

    /// <summary>
    /// Every member carries the Deprecated attribute with the same justification text; Invalid is
    /// value 4, after the four tab names numbered 0 to 3.
    /// </summary>
    public enum StandardTab
    {
        [Deprecated(Justification = ConfigurationStrings.Deprecation.StandardTabAccessor)]
        AllResources,

        [Deprecated(Justification = ConfigurationStrings.Deprecation.StandardTabAccessor)]
        Applications,

        [Deprecated(Justification = ConfigurationStrings.Deprecation.StandardTabAccessor)]
        Desktops,

        [Deprecated(Justification = ConfigurationStrings.Deprecation.StandardTabAccessor)]
        Content,

        [Deprecated(Justification = ConfigurationStrings.Deprecation.StandardTabAccessor)]
        Invalid
    }

    /// <summary>
    /// Tab layout for the XenApp WI user interface.
    /// </summary>
    public enum TabLayout
    {
        /// <summary>
        /// Display a tab for each distinct XenApp data type (Applications, Desktops, Content) 
        /// available and in addition display an All Resources tab that shows all resources.
        /// </summary>
        StandardMulti,

        /// <summary>
        /// Do not display a tab for each distinct XenApp data type - show all 
        /// resources on a single tab.
        /// </summary>
        StandardSingle,
    }

    /// <summary>
    /// Its constructor runs after that of UIConfiguration, so AllowCustomizeLayout,
    /// ErrorCallbackURL and SiteLayout already hold their defaults when the settings below are set.
    /// </summary>
    public class WIUIConfiguration : UIConfiguration
    {
        internal const int defaultNumAppColumns                             = 3;
        internal const ViewStyleType defaultViewStyle                       = ViewStyleType.LIST;
        internal const ViewStyleType defaultCompactViewStyle                = ViewStyleType.ICONS;
        internal const bool defaultAllowCustomizeShowHints                  = true;
        internal const bool defaultAllowCustomizeShowSearch                 = false;
        internal const bool defaultShowHints                                = true;
        internal const bool defaultShowSearch                               = true;
        internal const bool defaultPersistFolderLocation                    = false;
        internal const bool defaultAllowCustomizePersistFolderLocation      = false;
        internal const bool defaultShowRefresh                              = false;
        
        /// <summary>
        /// The constructor never assigns TabLayout, yet a new instance still reports StandardMulti
        /// because that member is the zero value of the enum.
        /// </summary>
        internal const TabLayout defaultTabLayout                           = TabLayout.StandardMulti;
        
        /// <summary>
        /// One static, mutable list for the whole type; anything that assigns it directly to
        /// TabOrder shares that single instance, so a change made through one holder is seen by
        /// all.
        /// </summary>
        internal static readonly IList<StandardTab> defaultTabOrder =
            new List<StandardTab>(new[] { StandardTab.Applications,
                                          StandardTab.Desktops,
                                          StandardTab.Content });

        /// <summary>
        /// Each instance gets its own two ArrayLists of boxed ViewStyleType values, so items must
        /// be cast back when read; each default style is in its list, LIST among the four full
        /// styles and ICONS among the two compact ones.
        /// </summary>
        public WIUIConfiguration()
        {
            AllowCustomizeShowHints                 = defaultAllowCustomizeShowHints;
            AllowCustomizeShowSearch                = defaultAllowCustomizeShowSearch;
            AllowCustomizePersistFolderLocation     = defaultAllowCustomizePersistFolderLocation;
            ShowHints                               = defaultShowHints;
            ShowSearch                              = defaultShowSearch;
            PersistFolderLocation                   = defaultPersistFolderLocation;
            ShowRefresh                             = defaultShowRefresh;
            DefaultViewStyle                        = defaultViewStyle;
            DefaultCompactViewStyle                 = defaultCompactViewStyle;
            ViewStyles                              = new System.Collections.ArrayList(new ViewStyleType[] {
                                                                                                           ViewStyleType.ICONS,
                                                                                                           ViewStyleType.DETAILS,
                                                                                                           ViewStyleType.LIST,
                                                                                                           ViewStyleType.TREE}); 
            CompactViewStyles                       = new System.Collections.ArrayList(new ViewStyleType[] {ViewStyleType.ICONS,
                                                                                                            ViewStyleType.LIST});
        }
        
        public bool ShowSearch { get; set; }

        public bool AllowCustomizeShowSearch { get; set; }

        public bool ShowHints { get; set; }

        public bool AllowCustomizeShowHints { get; set; }

        public bool PersistFolderLocation { get; set; }

        public bool AllowCustomizePersistFolderLocation { get; set; }

        public bool ShowRefresh { get; set; }

        public ViewStyleType DefaultViewStyle { get; set; }
        /// <summary>
        /// A non-generic IList accepts items of any type, and keeping DefaultViewStyle inside
        /// ViewStyles is left to whoever edits either one.
        /// </summary>
        public IList ViewStyles { get; set; }

        public ViewStyleType DefaultCompactViewStyle { get; set; }
        public IList CompactViewStyles { get; set; }

        public TabLayout TabLayout { get; set; }
        /// <summary>
        /// The constructor leaves this null, unlike the static defaultTabOrder, so callers must
        /// assign a list or check for null before iterating.
        /// </summary>
        public IList<StandardTab> TabOrder { get; set; }

        public LayoutMode SiteLayoutMode { get; set; }
    }

    #endregion

    #region Workspace Control Configuration

    /// <summary>
    /// Starts fully on: the feature, application log-off and all three customization switches are
    /// true, and both reconnect options start at DISCONNECTED_AND_ACTIVE; every property is
    /// virtual.
    /// </summary>
    public class WorkspaceControlConfiguration
    {
        internal const bool defaultEnabled                  = true;
        internal const bool defaultLogOffAppsEnabled        = true;
        internal const bool defaultAllowCustomizeLogOff     = true;
        internal const bool defaultAllowCustomizeReconnectAtLogin = true;
        internal const bool defaultAllowCustomizeReconnectButton  = true;
        internal const ReconnectOption defaultReconnectAtLogin = ReconnectOption.DISCONNECTED_AND_ACTIVE;
        internal const ReconnectOption defaultReconnectButton = ReconnectOption.DISCONNECTED_AND_ACTIVE;

        public WorkspaceControlConfiguration()
        {
            Enabled                     = defaultEnabled;
            LogOffAppsEnabled           = defaultLogOffAppsEnabled;
            AllowCustomizeLogOff        = defaultAllowCustomizeLogOff;
            AllowCustomizeReconnectAtLogin = defaultAllowCustomizeReconnectAtLogin;
            AllowCustomizeReconnectButton       = defaultAllowCustomizeReconnectButton;
            ReconnectAtLogin                = defaultReconnectAtLogin;
            ReconnectButton                 = defaultReconnectButton;
        }

        public virtual bool Enabled { get; set; }

        public virtual bool LogOffAppsEnabled { get; set; }

        public virtual bool AllowCustomizeLogOff { get; set; }

        public virtual bool AllowCustomizeReconnectAtLogin { get; set; }

        public virtual bool AllowCustomizeReconnectButton { get; set; }

        public virtual ReconnectOption ReconnectAtLogin { get; set; }

        public virtual ReconnectOption ReconnectButton { get; set; }
    }

    #endregion

    /// <summary>
    /// Both values come only from the constructor, either may be null, and equality, hashing and
    /// ToString all treat null as a value.
    /// </summary>
    public class InstallCaption
    {
        public InstallCaption(string c, string l)
        {
            Caption = c;
            Link    = l;
        }
        /// <summary>
        /// Virtual with private setters; a subclass that overrides them changes what ToString,
        /// GetHashCode and Equals see, since all three read through these properties.
        /// </summary>
        public virtual string Caption { get; private set; }
        public virtual string Link { get; private set; }

        /// <summary>
        /// String concatenation turns a null part into empty text, so new InstallCaption("Get",
        /// null) prints "Get:".
        /// </summary>
        public override string ToString()
        {
            return Caption + ":" + Link;
        }

        /// <summary>
        /// XORs the two string hashes with null mapped to 0, so swapping Caption and Link gives the
        /// same hash and identical caption and link strings give 0; Equals still tells such pairs
        /// apart.
        /// </summary>
        public override int GetHashCode()
        {
            int capTemp = (Caption == null) ? 0 : Caption.GetHashCode();
            int linkTemp = (Link == null) ? 0 : Link.GetHashCode();
            return (capTemp ^ linkTemp);
        }

        /// <summary>
        /// Compares each field with the ordinal, case-sensitive string.Equals, so "Help" and "help"
        /// differ, two nulls match and null never matches text; equal fields give equal hashes,
        /// keeping this consistent with GetHashCode, and the is test also accepts subclass
        /// instances.
        /// </summary>
        public override bool Equals(object o)
        {
            if ((o == null) || !(o is InstallCaption))
            {
                return false;
            }
            InstallCaption other = (InstallCaption) o;
            bool captionEqual = false, linkEqual = false;
            if (Caption == null)
            {
                captionEqual = other.Caption == null;
            }
            else
            {
                captionEqual = this.Caption.Equals(other.Caption);
            }
            if (Link == null)
            {
                linkEqual = other.Link == null;
            }
            else
            {
                linkEqual = this.Link.Equals(other.Link);
            }
            return (captionEqual && linkEqual);
        }

    }

}
