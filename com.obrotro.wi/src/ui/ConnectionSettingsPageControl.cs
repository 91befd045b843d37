/*
 * Holds the state of a connection settings page and turns it into short strings for rendering.
 * Plain get/set pairs store which sections are shown and the chosen window size, key passthrough,
 * bandwidth, color, audio, printer and COM port values. The remaining getters derive from those
 * fields a "selected", "disabled" or "checked" word, or an empty string, for each choice. A
 * non-null bandwidth profile overrides the individual color, audio and printer values: those
 * getters then report the choice the profile implies, and the matching entries are reported
 * disabled while bandwidth options are shown. The constructor sets defaults and leaves nothing
 * chosen for key passthrough, bandwidth, color or audio.
 */
using System;
using com.obrotro.wing;
using com.obrotro.wing.types;

namespace com.obrotro.wi.ui
{
	using System;
	using com.obrotro.wing;
	using com.obrotro.wing.types;
	public class ConnectionSettingsPageControl:com.obrotro.wi.ui.PageControl
	{
		
		private bool showWindowSizeSettings;
		
		/// <summary>
		/// One of the WINDOWTYPE_ constants, deciding whether the standard size list, the custom
		/// width and height, or the screen percentage applies.
		/// </summary>
		private int selectedWindowType;
		
		/// <summary>
		/// One of the STDWINDOWSIZE_ constants, read only while the window type is
		/// WINDOWTYPE_STANDARD; it keeps its value but selects nothing while another type is
		/// chosen.
		/// </summary>
		private int selectedStandardWindowSize;
		
		/// <summary>
		/// Width and height are kept as text and are not parsed or checked here; the constructor
		/// starts both at "0".
		/// </summary>
		private System.String windowHRes;
		
		private System.String windowVRes;
		
		/// <summary>
		/// Screen percentage, also text, defaulting to "80".
		/// </summary>
		private System.String screenPercent;
		
		private bool showVirtualCOMPortSetting;
		
		private bool virtualCOMPortEnabled;
		
		private bool showKeyPassthroughSettings;
		
		/// <summary>
		/// Null until set, and a null value matches none of the three key passthrough strings.
		/// </summary>
		private com.obrotro.wing.types.KeyPassthroughOption keyPassthroughOption;
		
		private bool showBandwidthOptions;
		
		private bool showBandwidthCustom;
		
		/// <summary>
		/// Null means no profile, so the color, audio and printer strings follow colorDepth,
		/// audioQuality and printerMapping; any non-null profile takes precedence over those three
		/// fields.
		/// </summary>
		private com.obrotro.wing.types.BandwidthProfile bandwidth;
		
		private bool showPrinterMapping;
		
		private bool printerMapping;
		
		private bool showColorSettings;
		
		private com.obrotro.wing.types.ColorDepth colorDepth;
		
		private bool showAudioSettings;
		
		private com.obrotro.wing.types.AudioQuality audioQuality;

        /// <summary>
        /// Window type codes stored in selectedWindowType.
        /// </summary>
        public const int WINDOWTYPE_STANDARD = 0;
		
		public const int WINDOWTYPE_CUSTOM = 1;
		
		public const int WINDOWTYPE_PERCENT = 2;
		
		/// <summary>
		/// Standard size codes stored in selectedStandardWindowSize; SEAMLESS and FULLSCREEN share
		/// this list with the fixed resolutions.
		/// </summary>
		public const int STDWINDOWSIZE_DEFAULT = 0;
		
		public const int STDWINDOWSIZE_640X480 = 1;
		
		public const int STDWINDOWSIZE_800X600 = 2;
		
		public const int STDWINDOWSIZE_1024X768 = 3;
		
		public const int STDWINDOWSIZE_1280X1024 = 4;
		
		public const int STDWINDOWSIZE_1600X1200 = 5;
		
		public const int STDWINDOWSIZE_SEAMLESS = 6;
		
		public const int STDWINDOWSIZE_FULLSCREEN = 7;


        public virtual bool getShowWindowSizeSettings()
		{
			return showWindowSizeSettings;
		}
		
		public virtual void  setShowWindowSizeSettings(bool value)
		{
			showWindowSizeSettings = value;
		}
		public virtual bool getShowKeyPassthroughSettings()
		{
			return showKeyPassthroughSettings;
		}
		
		public virtual void  setShowKeyPassthroughSettings(bool value)
		{
			showKeyPassthroughSettings = value;
		}
		/// <summary>
		/// True when at least one of the color, audio, printer mapping or bandwidth sections is
		/// shown, so the enclosing group can be decided from one call.
		/// </summary>
		public virtual bool getShowPerformance()
		{
			return (showColorSettings || showAudioSettings || showPrinterMapping || showBandwidthOptions)?true:false;
		}
		
		public virtual bool getShowColorSettings()
		{
			return showColorSettings;
		}
		
		public virtual void  setShowColorSettings(bool value)
		{
			showColorSettings = value;
		}
		
		public virtual bool getShowAudioSettings()
		{
			return showAudioSettings;
		}
		
		public virtual void  setShowAudioSettings(bool value)
		{
			showAudioSettings = value;
		}
		
		public virtual bool getShowBandwidthOptions()
		{
			return showBandwidthOptions;
		}
		
		public virtual void  setShowBandwidthOptions(bool value)
		{
			showBandwidthOptions = value;
		}
		
		/// <summary>
		/// True when any of the color, audio or printer mapping sections is shown; the bandwidth
		/// options flag plays no part in the result.
		/// </summary>
		public virtual bool getShowBandwidthCustom()
		{
			return (showColorSettings || showAudioSettings || showPrinterMapping)?true:false;
		}
		
		public virtual void  setShowBandwidthCustom(bool value)
		{
			showBandwidthCustom = value;
		}
		
		public virtual com.obrotro.wing.types.BandwidthProfile getBandwidth()
		{
			return bandwidth;
		}
		
		public virtual void  setBandwidth(com.obrotro.wing.types.BandwidthProfile value)
		{
			bandwidth = value;
		}
		
		public virtual bool getShowPrinterMapping()
		{
			return showPrinterMapping;
		}
		
		public virtual void  setShowPrinterMapping(bool value)
		{
			showPrinterMapping = value;
		}
		
		public virtual bool getPrinterMapping()
		{
			return printerMapping;
		}
		
		public virtual void  setPrinterMapping(bool value)
		{
			printerMapping = value;
		}

        public virtual bool getShowVirtualCOMPortSetting()
        {
            return showVirtualCOMPortSetting;
        }

        public virtual void setShowVirtualCOMPortSetting(bool value)
        {
            showVirtualCOMPortSetting = value;
        }

        public virtual bool getVirtualCOMPortEnabled()
        {
            return virtualCOMPortEnabled;
        }

        public virtual void setVirtualCOMPortEnabled(bool value)
        {
            virtualCOMPortEnabled = value;
        }

        public virtual int getSelectedWindowType()
		{
			return selectedWindowType;
		}
		
		public virtual void  setSelectedWindowType(int value)
		{
			selectedWindowType = value;
		}
		
		public virtual int getSelectedStandardWindowSize()
		{
			return selectedStandardWindowSize;
		}
		
		public virtual void  setSelectedStandardWindowSize(int value)
		{
			selectedStandardWindowSize = value;
		}
		
		public virtual System.String getWindowHRes()
		{
			return windowHRes;
		}
		
		public virtual void  setWindowHRes(System.String value)
		{
			windowHRes = value;
		}
		
		public virtual System.String getWindowVRes()
		{
			return windowVRes;
		}
		
		public virtual void  setWindowVRes(System.String value)
		{
			windowVRes = value;
		}
		
		public virtual System.String getScreenPercent()
		{
			return screenPercent;
		}
		
		public virtual void  setScreenPercent(System.String value)
		{
			screenPercent = value;
		}
		
		public virtual com.obrotro.wing.types.KeyPassthroughOption getKeyPassthroughOption()
		{
			return keyPassthroughOption;
		}
		
		public virtual void  setKeyPassthroughOption(com.obrotro.wing.types.KeyPassthroughOption value)
		{
			keyPassthroughOption = value;
		}
		
		public virtual com.obrotro.wing.types.ColorDepth getColorDepth()
		{
			return colorDepth;
		}
		
		public virtual void  setColorDepth(com.obrotro.wing.types.ColorDepth value)
		{
			colorDepth = value;
		}
		
		public virtual com.obrotro.wing.types.AudioQuality getAudioQuality()
		{
			return audioQuality;
		}
		
		public virtual void  setAudioQuality(com.obrotro.wing.types.AudioQuality value)
		{
			audioQuality = value;
		}
		
		/// <summary>
		/// Each standard size getter reports selected only if the window type is standard and the
		/// stored size matches its constant; for example, type WINDOWTYPE_CUSTOM with size 3 yields
		/// an empty string from all eight.
		/// </summary>
		public virtual System.String getSizeDefaultSelectedStr()
		{
			return selectedStr((selectedWindowType == WINDOWTYPE_STANDARD && selectedStandardWindowSize == STDWINDOWSIZE_DEFAULT)?true:false);
		}
		
		public virtual System.String getSize640x480SelectedStr()
		{
			return selectedStr((selectedWindowType == WINDOWTYPE_STANDARD && selectedStandardWindowSize == STDWINDOWSIZE_640X480)?true:false);
		}
		
		public virtual System.String getSize800x600SelectedStr()
		{
			return selectedStr((selectedWindowType == WINDOWTYPE_STANDARD && selectedStandardWindowSize == STDWINDOWSIZE_800X600)?true:false);
		}
		
		public virtual System.String getSize1024x768SelectedStr()
		{
			return selectedStr((selectedWindowType == WINDOWTYPE_STANDARD && selectedStandardWindowSize == STDWINDOWSIZE_1024X768)?true:false);
		}
		
		public virtual System.String getSize1280x1024SelectedStr()
		{
			return selectedStr((selectedWindowType == WINDOWTYPE_STANDARD && selectedStandardWindowSize == STDWINDOWSIZE_1280X1024)?true:false);
		}
		
		public virtual System.String getSize1600x1200SelectedStr()
		{
			return selectedStr((selectedWindowType == WINDOWTYPE_STANDARD && selectedStandardWindowSize == STDWINDOWSIZE_1600X1200)?true:false);
		}
		
		public virtual System.String getSeamlessSelectedStr()
		{
			return selectedStr((selectedWindowType == WINDOWTYPE_STANDARD && selectedStandardWindowSize == STDWINDOWSIZE_SEAMLESS)?true:false);
		}
		
		public virtual System.String getFullscreenSelectedStr()
		{
			return selectedStr((selectedWindowType == WINDOWTYPE_STANDARD && selectedStandardWindowSize == STDWINDOWSIZE_FULLSCREEN)?true:false);
		}
		
		/// <summary>
		/// Custom and percent each have a selected string and a disabled string; the disabled word
		/// is returned whenever that type is not the current one, so exactly one of the pair is
		/// non-empty.
		/// </summary>
		public virtual System.String getCustomSelectedStr()
		{
			return selectedStr((selectedWindowType == WINDOWTYPE_CUSTOM)?true:false);
		}
		
		public virtual System.String getCustomDisabledStr()
		{
			return disabledStr((selectedWindowType == WINDOWTYPE_CUSTOM)?false:true);
		}
		
		public virtual System.String getScreenPercentSelectedStr()
		{
			return selectedStr((selectedWindowType == WINDOWTYPE_PERCENT)?true:false);
		}
		
		public virtual System.String getScreenPercentDisabledStr()
		{
			return disabledStr((selectedWindowType == WINDOWTYPE_PERCENT)?false:true);
		}
		
		/// <summary>
		/// A null option matches none of these three, so all of them return an empty string.
		/// </summary>
		public virtual System.String getKeyPassthroughLocalSelectedStr()
		{
			return selectedStr((keyPassthroughOption == KeyPassthroughOption.LOCAL)?true:false);
		}
		
		public virtual System.String getKeyPassthroughRemoteSelectedStr()
		{
			return selectedStr((keyPassthroughOption == KeyPassthroughOption.REMOTE)?true:false);
		}
		
		public virtual System.String getKeyPassthroughFullscreenOnlySelectedStr()
		{
			return selectedStr((keyPassthroughOption == KeyPassthroughOption.FULL_SCREEN_ONLY)?true:false);
		}
		
		/// <summary>
		/// Compares the stored profile with each BandwidthProfile value; a null profile selects
		/// none of the four.
		/// </summary>
		public virtual System.String getHighBandwidthSelectedStr()
		{
			return selectedStr((bandwidth == BandwidthProfile.HIGH)?true:false);
		}
		
		public virtual System.String getMediumHighBandwidthSelectedStr()
		{
			return selectedStr((bandwidth == BandwidthProfile.MED_HIGH)?true:false);
		}
		
		public virtual System.String getMediumBandwidthSelectedStr()
		{
			return selectedStr((bandwidth == BandwidthProfile.MEDIUM)?true:false);
		}
		
		public virtual System.String getLowBandwidthSelectedStr()
		{
			return selectedStr((bandwidth == BandwidthProfile.LOW)?true:false);
		}
		
		/// <summary>
		/// Disabled only while bandwidth options are shown and a profile is chosen; if a profile is
		/// set but the bandwidth section is hidden, the color entries stay enabled, yet the
		/// selected strings below still follow the profile.
		/// </summary>
		public virtual System.String getColorDisabledStr()
		{
			return disabledStr((showBandwidthOptions && bandwidth != null)?true:false);
		}
		
		/// <summary>
		/// 16 and 256 colors can be selected only without a profile, because no profile maps to
		/// them.
		/// </summary>
		public virtual System.String getColor16SelectedStr()
		{
			return selectedStr((bandwidth == null && colorDepth == ColorDepth.COLOR_16)?true:false);
		}
		
		public virtual System.String getColor256SelectedStr()
		{
			return selectedStr((bandwidth == null && colorDepth == ColorDepth.COLOR_256)?true:false);
		}
		
		/// <summary>
		/// Any profile other than HIGH implies high color; for example, MEDIUM or LOW selects this
		/// entry whatever colorDepth holds. Without a profile, colorDepth decides.
		/// </summary>
		public virtual System.String getColorHighSelectedStr()
		{
			return selectedStr(((bandwidth != null && bandwidth != BandwidthProfile.HIGH) || (bandwidth == null && colorDepth == ColorDepth.COLOR_HIGH))?true:false);
		}
		
		/// <summary>
		/// The HIGH profile implies true color; without a profile, colorDepth decides.
		/// </summary>
		public virtual System.String getColorTrueSelectedStr()
		{
			return selectedStr((bandwidth == BandwidthProfile.HIGH || (bandwidth == null && colorDepth == ColorDepth.COLOR_TRUE))?true:false);
		}
		
		/// <summary>
		/// Same disabling rule as the color entries.
		/// </summary>
		public virtual System.String getAudioDisabledStr()
		{
			return disabledStr((showBandwidthOptions && bandwidth != null)?true:false);
		}
		
		/// <summary>
		/// Every profile other than HIGH turns audio off; for example, MED_HIGH yields "selected"
		/// here and an empty string for low, medium and high.
		/// </summary>
		public virtual System.String getAudioOffSelectedStr()
		{
			return selectedStr(((bandwidth != null && bandwidth != BandwidthProfile.HIGH) || (bandwidth == null && audioQuality == AudioQuality.OFF))?true:false);
		}
		
		/// <summary>
		/// Low and medium audio can be selected only without a profile.
		/// </summary>
		public virtual System.String getAudioLowSelectedStr()
		{
			return selectedStr((bandwidth == null && audioQuality == AudioQuality.LOW)?true:false);
		}
		
		public virtual System.String getAudioMediumSelectedStr()
		{
			return selectedStr((bandwidth == null && audioQuality == AudioQuality.MEDIUM)?true:false);
		}
		
		/// <summary>
		/// The HIGH profile implies high audio; without a profile, audioQuality decides.
		/// </summary>
		public virtual System.String getAudioHighSelectedStr()
		{
			return selectedStr((bandwidth == BandwidthProfile.HIGH || (bandwidth == null && audioQuality == AudioQuality.HIGH))?true:false);
		}
		
		/// <summary>
		/// Same disabling rule as the color and audio entries.
		/// </summary>
		public virtual System.String getPrinterMappingDisabledStr()
		{
			return disabledStr((showBandwidthOptions && bandwidth != null)?true:false);
		}
		
		/// <summary>
		/// Checked for the HIGH and MED_HIGH profiles and unchecked for MEDIUM and LOW; with no
		/// profile it follows printerMapping, which defaults to true.
		/// </summary>
		public virtual System.String getPrinterMappingCheckedStr()
		{
			return checkedStr((bandwidth == BandwidthProfile.HIGH || bandwidth == BandwidthProfile.MED_HIGH || (bandwidth == null && printerMapping))?true:false);
		}

        /// <summary>
        /// Depends only on virtualCOMPortEnabled; the bandwidth profile has no effect on it.
        /// </summary>
        public virtual System.String getVirtualCOMPortCheckedStr()
        {
            return checkedStr(virtualCOMPortEnabled);
        }
        /// <summary>
        /// The three helpers map true to a fixed word and false to an empty string, so the result
        /// can be written out as-is and nothing appears when the condition fails.
        /// </summary>
        private static System.String selectedStr(bool val)
		{
			return (val)?"selected":"";
		}
		
		private static System.String disabledStr(bool val)
		{
			return (val)?"disabled":"";
		}
		
		private static System.String checkedStr(bool val)
		{
			return (val)?"checked":"";
		}
		
		/// <summary>
		/// Defaults are the standard window type at the default size, an 80 percent screen, the COM
		/// port and printer mapping on, and every section hidden. Key passthrough, bandwidth, color
		/// and audio start null, so no option in those lists reports selected until one is set.
		/// </summary>
		public ConnectionSettingsPageControl()
		{
			showWindowSizeSettings = false;
			selectedWindowType = WINDOWTYPE_STANDARD;
			selectedStandardWindowSize = STDWINDOWSIZE_DEFAULT;
			windowHRes = "0";
			windowVRes = "0";
			screenPercent = "80";
			showVirtualCOMPortSetting = false;
			virtualCOMPortEnabled = true;
			showKeyPassthroughSettings = false;
			keyPassthroughOption = null;
			showBandwidthOptions = false;
			showBandwidthCustom = false;
			bandwidth = null;
			showPrinterMapping = false;
			printerMapping = true;
			showColorSettings = false;
			colorDepth = null;
			showAudioSettings = false;
			audioQuality = null;
		}
    }
}
