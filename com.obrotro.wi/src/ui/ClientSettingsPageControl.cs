/*
 * Page state for the client settings form: which client choices, Java client packages and access
 * methods are shown, which are enabled, and which are selected. Three private helpers turn boolean
 * state into the strings "selected", "checked" and "disabled", or an empty string, so a page can
 * write the getter results directly into its output. Every flag starts false and both selections
 * start null. On a fresh instance every disabled string is therefore "disabled", and the Java
 * package checked strings are empty.
 */
using System;
namespace com.obrotro.wi.ui {
	public class ClientSettingsPageControl : PageControl {

        private System.Boolean showClientType;

        private System.Boolean showICALocal;

        private System.Boolean showICAEmbedded;

        private System.Boolean showICAJava;

        private System.Boolean showRDPEmbedded;

		/// <summary>
		/// This flag has a setter but no getter. It is read only through getClientTypeDisabledStr.
		/// </summary>
		private bool clientTypeEnabled;

	    /// <summary>
	    /// Each getClient...SelectedStr compares this value with == against one MPSClientType
	    /// constant. It returns "selected" on a match and an empty string otherwise.
	    /// </summary>
	    private com.obrotro.wi.types.MPSClientType selectedClient;

		/// <summary>
		/// Show flag, enable flag and per-package selections for the Java client packages. The
		/// selections feed the checked strings, and the enable flag feeds every Java disabled
		/// string.
		/// </summary>
		private bool showJicaPackages;
		private bool jicaPackageEnabled;
		private bool jicaAudioSelected;
		private bool jicaCDMSelected;
		private bool jicaClipboardSelected;
		private bool jicaConfigUISelected;
		private bool jicaPrinterSelected;
		private bool jicaZeroSelected;

		/// <summary>
		/// Whether to show the access method choice, and the method currently chosen. The chosen
		/// method is compared with the REMOTE and STREAMING constants.
		/// </summary>
		private bool showAppAccessMethod;
        private com.obrotro.wing.types.AppAccessMethod selectedAppAccessMethod;

		private bool showRemote;
		
		private bool showStreaming;

		public ClientSettingsPageControl()
		{
			showClientType = false;
			clientTypeEnabled = false;
			showICALocal = false;
			showICAEmbedded = false;
			showICAJava = false;
			showRDPEmbedded = false;
			selectedClient = null;
			
			showJicaPackages = false;
			jicaPackageEnabled = false;
			jicaAudioSelected = false;
			jicaCDMSelected = false;
			jicaClipboardSelected = false;
			jicaConfigUISelected = false;
			jicaPrinterSelected = false;
			jicaZeroSelected = false;

			showAppAccessMethod = false;
			selectedAppAccessMethod = null;
            showStreaming = false;
            showRemote = false;
		}

        /// <summary>
        /// True when the access method, client type or Java package section is shown. The ICA, RDP,
        /// remote and streaming flags do not take part, so turning those on alone leaves this
        /// false.
        /// </summary>
        public virtual bool getShowClientSettings()
        {
            return showAppAccessMethod ||
                   showClientType ||
                   showJicaPackages;
        }
		
		public virtual bool getShowClientType()
		{
			return this.showClientType;
		}
		
		public virtual void setShowClientType(bool value)
		{
			this.showClientType = value;
		}
		
		public virtual void  setClientTypeEnabled(bool value)
		{
			clientTypeEnabled = value;
		}
		
		public virtual System.String getClientTypeDisabledStr()
		{
			// XOR with true negates the flag. With clientTypeEnabled false the argument is true,
			// giving "disabled"; with it true the result is an empty string.
			return disabledStr((clientTypeEnabled ^ true));
		}
		
		public virtual bool getShowICALocal()
		{
			return this.showICALocal;
		}
		
		public virtual void setShowICALocal(bool value)
		{
			this.showICALocal = value;
		}

		public virtual bool getShowICAEmbedded()
		{
			return this.showICAEmbedded;
		}
		
		public virtual void setShowICAEmbedded(bool value)
		{
			this.showICAEmbedded = value;
		}
		
		public virtual bool getShowICAJava()
		{
			return this.showICAJava;
		}
		
		public virtual void setShowICAJava(bool value)
		{
			this.showICAJava = value;
		}

		public virtual bool getShowRDPEmbedded()
		{
			return this.showRDPEmbedded;
		}
		
		public virtual void  setShowRDPEmbedded(bool value)
		{
			this.showRDPEmbedded = value;
		}

		public virtual com.obrotro.wi.types.MPSClientType getSelectedClient()
		{
			return this.selectedClient;
		}
		
		  public virtual void  setSelectedClient(com.obrotro.wi.types.MPSClientType value)
		{
			this.selectedClient = value;
		}

		
		public virtual bool getShowJICAPackages()
		{
			return this.showJicaPackages;
		}
		
		public virtual void setShowJICAPackages(bool value)
		{
			this.showJicaPackages = value;
		}
		
		public virtual bool getJICAPackageEnabled()
		{
			return this.jicaPackageEnabled;
		}
		
		public virtual void setJICAPackageEnabled(bool value)
		{
			this.jicaPackageEnabled = value;
		}
		
		public virtual bool getJICAAudioSelected()
		{
			return this.jicaAudioSelected;
		}
		
		public virtual void setJICAAudioSelected(bool value)
		{
			this.jicaAudioSelected = value;
		}
		
		public virtual bool getJICACDMSelected()
		{
			return this.jicaCDMSelected;
		}
		
		public virtual void setJICACDMSelected(bool value)
		{
			this.jicaCDMSelected = value;
		}
		
		public virtual bool getJICAClipboardSelected()
		{
			return this.jicaClipboardSelected;
		}
		
		public virtual void setJICAClipboardSelected(bool value)
		{
			this.jicaClipboardSelected = value;
		}
		
		public virtual bool getJICAConfigUISelected()
		{
			return this.jicaConfigUISelected;
		}
		
		public virtual void setJICAConfigUISelected(bool value)
		{
			this.jicaConfigUISelected = value;
		}
		
		public virtual bool getJICAPrinterSelected()
		{
			return this.jicaPrinterSelected;
		}
		
		public virtual void setJICAPrinterSelected(bool value)
		{
			this.jicaPrinterSelected = value;
		}
		
		public virtual bool getJICAZeroSelected()
		{
			return this.jicaZeroSelected;
		}
		
		public virtual void setJICAZeroSelected(bool value)
		{
			this.jicaZeroSelected = value;
		}

	    /// <summary>
	    /// If selectedClient is LOCAL_ICA this returns "selected", while the embedded ICA, Java and
	    /// embedded RDP strings each compare against their own constant.
	    /// </summary>
	    public virtual System.String getClientICALocalSelectedStr()
		{
			return selectedStr(selectedClient == com.obrotro.wi.types.MPSClientType.LOCAL_ICA);
		}
		
		public virtual System.String getClientICAEmbeddedSelectedStr()
		{
			return selectedStr(selectedClient == com.obrotro.wi.types.MPSClientType.EMBEDDED_ICA);
		}
		public virtual System.String getClientICAJavaSelectedStr()
		{
			return selectedStr(selectedClient == com.obrotro.wi.types.MPSClientType.JAVA);
		}
		
		public virtual System.String getClientRDPEmbeddedSelectedStr()
		{
			return selectedStr(selectedClient == com.obrotro.wi.types.MPSClientType.EMBEDDED_RDP);
		}

	    /// <summary>
	    /// Each checked string mirrors its own selection flag: true gives "checked" and false gives
	    /// an empty string. Unlike the disabled strings, they ignore jicaPackageEnabled, so a
	    /// package can read as checked while disabled.
	    /// </summary>
	    public virtual System.String getJICAAudioCheckedStr()
	    {
	        return checkedStr(jicaAudioSelected);
	    }
		
		public virtual System.String getJICACDMCheckedStr()
		{
			return checkedStr(jicaCDMSelected);
		}

		public virtual System.String getJICAClipboardCheckedStr()
		{
			return checkedStr(jicaClipboardSelected);
		}
		
		public virtual System.String getJICAConfigUICheckedStr()
		{
			return checkedStr(jicaConfigUISelected);
		}
		
		public virtual System.String getJICAPrinterCheckedStr()
		{
			return checkedStr(jicaPrinterSelected);
		}
		
		public virtual System.String getJICAZeroCheckedStr()
		{
			return checkedStr(jicaZeroSelected);
		}
		
		public virtual System.String getJICAAudioDisabledStr()
		{
			// jicaPackageEnabled ? false : true is a negation. All seven Java disabled strings,
			// including the package one, pass this same flag, so they are always enabled or
			// disabled together.
			return disabledStr(jicaPackageEnabled ? false : true);
		}
		
		public virtual System.String getJICACDMDisabledStr()
		{
			return disabledStr(jicaPackageEnabled ? false : true);
		}
		
		
		public virtual System.String getJICAClipboardDisabledStr()
		{
			return disabledStr(jicaPackageEnabled ? false : true);
		}
		
		
		public virtual System.String getJICAConfigUIDisabledStr()
		{
			return disabledStr(jicaPackageEnabled ? false : true);
		}
		
		
		public virtual System.String getJICAPrinterDisabledStr()
		{
			return disabledStr(jicaPackageEnabled ? false : true);
		}
		
		
		public virtual System.String getJICAZeroDisabledStr()
		{
			return disabledStr(jicaPackageEnabled ? false : true);
		}
		
		
		public virtual System.String getJICAPackageDisabledStr()
		{
			return disabledStr(jicaPackageEnabled ? false : true);
		}

		public virtual void  setShowAppAccessMethod(bool val)
		{
			showAppAccessMethod = val;
		}
		public virtual bool getShowAppAccessMethod()
		{
			return showAppAccessMethod;
		}
		
		/// <summary>
		/// There is no getter for the chosen access method. It is read only through the two access
		/// method strings below.
		/// </summary>
		public virtual void  setSelectedAppAccessMethod(com.obrotro.wing.types.AppAccessMethod val)
		{
			selectedAppAccessMethod = val;
		}
	    /// <summary>
	    /// A matching access method returns "checked", not "selected" as the client type strings
	    /// do. Any other value gives an empty string.
	    /// </summary>
	    public virtual System.String getAccessMethodStreamingSelectedStr()
	    {
	        return checkedStr(selectedAppAccessMethod == com.obrotro.wing.types.AppAccessMethod.STREAMING);
	    }
		
		public virtual System.String getAccessMethodRemoteSelectedStr()
		{
			return checkedStr(selectedAppAccessMethod == com.obrotro.wing.types.AppAccessMethod.REMOTE);
		}

		/// <summary>
		/// The remote and streaming show flags are independent of selectedAppAccessMethod. Hiding
		/// an option does not clear its checked string.
		/// </summary>
		public virtual void setShowRemote(bool value)
	    {
	        showRemote = value;
	    }
		
		public virtual bool getShowRemote()
		{
			return showRemote;
		}
		
		public virtual bool getShowStreaming()
		{
			return showStreaming;
		}

	    public virtual void  setShowStreaming(bool value)
	    {
	        showStreaming = value;
	    }
        
		/// <summary>
		/// Each helper returns its word for true and an empty string for false, never null.
		/// </summary>
		private static System.String selectedStr(bool val)
		{
			return val ? "selected" : "";
		}

		private static System.String disabledStr(bool val)
		{
			return val ? "disabled" : "";
		}
		
		private static System.String checkedStr(bool val)
		{
			return val ? "checked" : "";
		}
	} // class ClientSettingsPageControl
} // namespace com.obrotro.wi.ui
