/*
 * Describes the client behind a request: browser family, operating system flags and version, the
 * ICA client and object types, screen size, and a counter for naming ICA files. Every flag starts
 * false, the codes start as unsupported client, native object and unknown browser, and the numbers
 * start at 0. The members here only read these fields, except getUniqueICAFileName, which advances
 * its counter. osVista is computed from the Windows flags and version instead of being read from
 * the vista field.
 */
using System;

namespace com.obrotro.wi.ui {
	public class ClientInfo
	{
		
		/// <summary>
		/// Platform codes returned by getICAClientCode.
		/// </summary>
		public const int ICA_CLIENT_TYPE_WIN32 = 1;
		public const int ICA_CLIENT_TYPE_WIN16 = 2;
		public const int ICA_CLIENT_TYPE_WIN16_PLUGIN = 3;
		public const int ICA_CLIENT_TYPE_MAC = 4;
		public const int ICA_CLIENT_TYPE_SOLARIS_SPARC = 5;
		public const int ICA_CLIENT_TYPE_SOLARIS_X86 = 6;
		public const int ICA_CLIENT_TYPE_SUNOS = 7;
		public const int ICA_CLIENT_TYPE_SGI = 8;
		public const int ICA_CLIENT_TYPE_HPUX = 9;
		public const int ICA_CLIENT_TYPE_AIX = 10;
		public const int ICA_CLIENT_TYPE_SCO = 11;
		public const int ICA_CLIENT_TYPE_TRUE64 = 12;
		public const int ICA_CLIENT_TYPE_LINUX = 13;
		public const int ICA_CLIENT_TYPE_JAVA = 14;
		/// <summary>
		/// The codes jump from 14 to 16, and no constant here uses 15.
		/// </summary>
		public const int ICA_CLIENT_TYPE_WINCE = 16;
		public const int ICA_CLIENT_TYPE_VISTA = 17;
		public const int ICA_CLIENT_TYPE_SYMBIAN = 18;
		/// <summary>
		/// -1 marks a client type with no code, and the constructor starts icaClientCode at this
		/// value.
		/// </summary>
		public const int ICA_CLIENT_TYPE_UNSUPPORTED = - 1;
		
		// The ICA Cient's object type (native c++ code, activex or plugin)
		public const int ICA_CLIENT_OBJECT_NATIVE = 0;
		/// <summary>
		/// Object kinds returned by getICAObjectCode. They follow ICA_CLIENT_OBJECT_NATIVE = 0,
		/// which is the constructor's default.
		/// </summary>
		public const int ICA_CLIENT_OBJECT_ACTIVEX = 1;
		public const int ICA_CLIENT_OBJECT_PLUGIN32 = 2;
		public const int ICA_CLIENT_OBJECT_PLUGIN16 = 3;
		
		/// <summary>
		/// Codes returned by getBrowserCode, starting at BROWSER_TYPE_UNKNOWN.
		/// </summary>
		public const int BROWSER_TYPE_UNKNOWN = 0;
		public const int BROWSER_TYPE_IE = 1;
		public const int BROWSER_TYPE_NETSCAPE = 2;
		public const int BROWSER_TYPE_SAFARI = 3;
		
		private bool ie;
		private bool isMozilla;
        private bool netscape;
		private bool firefox;
		private bool safari;
		private bool safariOne;
		private bool x64Browser;
		
		private bool winCE;
		private bool pocketPC;
		private bool win64;
		private bool win32;
		private bool win16;
		private bool os2;
		private bool mac;
		private bool sun;
		private bool sgi;
		private bool hpux;
		private bool aix;
		private bool linux;
		private bool sco;
		private bool tru64;
		private bool unix;
		private bool symbian;
		private bool vista;
		
		/// <summary>
		/// osVista reads these together with the Windows flags.
		/// </summary>
		private int osVerMajor;
        private int osVerMinor;
		private int icaClientCode;
		private int icaObjectCode;
		private int browserCode;
		private int screenWidth;

		private int screenHeight;

		/// <summary>
		/// Next number to put in a generated ICA file name. It starts at 0 and only
		/// getUniqueICAFileName advances it.
		/// </summary>
		private int icaFileSequenceNumber;

		// The maximum size of an individual window.
		private const int MAX_WINDOW_SIZE = 32768;
		private const System.String USER_AGENT_WINDOWS_NT = "windows nt";
		private const int MIN_SAFARI_2_VERSION = 412;

		public ClientInfo()
		{
			ie = false;
			isMozilla = false;
			netscape = false;
			safari = false;
			safariOne = false;
			firefox = false;
			x64Browser = false;
			winCE = false;
			pocketPC = false;
			win64 = false;
			win32 = false;
			win16 = false;
			os2 = false;
			mac = false;
			sun = false;
			sgi = false;
			hpux = false;
			aix = false;
			linux = false;
			sco = false;
			tru64 = false;
			unix = false;
			vista = false;
			symbian = false;
			
			osVerMajor = 0;
            osVerMinor = 0;
			icaClientCode = ICA_CLIENT_TYPE_UNSUPPORTED;
			icaObjectCode = ICA_CLIENT_OBJECT_NATIVE;
			browserCode = BROWSER_TYPE_UNKNOWN;
			screenWidth = 0;
			screenHeight = 0;
			
			icaFileSequenceNumber = 0;
		} // ctor

		public virtual int getBrowserCode()
		{
			return browserCode;
		}
		
		public virtual int getICAClientCode()
		{
			return icaClientCode;
		}
		
		public virtual int getICAObjectCode()
		{
			return icaObjectCode;
		}
		
		public virtual bool isIE()
		{
			return ie;
		}
		
		public virtual bool isFirefox()
		{
			return firefox;
		}
		
		/// <summary>
		/// Backed by the isMozilla field rather than the netscape field.
		/// </summary>
		public virtual bool isNetscape()
		{
			return isMozilla;
		}
		
		public virtual bool isSafari()
		{
			return safari;
		}
		
		public virtual bool isSafariOne()
		{
			return safariOne;
		}

        public virtual bool isX64Browser()
        {
            return x64Browser;
        }

        /// <summary>
        /// The post-increment uses the current value and then advances it. The first call on an
        /// instance gives "launch0.ica" and the next gives "launch1.ica", so names are unique only
        /// within one instance.
        /// </summary>
        public virtual System.String getUniqueICAFileName()
		{
			int number = icaFileSequenceNumber++;
			
			return (new System.Text.StringBuilder("launch")).Append(number).Append(".ica").ToString();
		}
		
		public virtual bool osSymbian()
		{
		    return symbian;
		}
		
		public virtual bool osWinCE()
		{
			return winCE;
		}
		
		public virtual bool osPocketPC()
		{
			return pocketPC;
		}
		
		public virtual bool osWin64()
		{
			return win64;
		}
		
		public virtual bool osWin32()
		{
			return win32;
		}
		
		public virtual bool osWin16()
		{
			return win16;
		}
		
		public virtual bool osOs2()
		{
			return os2;
		}
		
		public virtual bool osMac()
		{
			return mac;
		}
		
		public virtual bool osSun()
		{
			return sun;
		}
		
		public virtual bool osSgi()
		{
			return sgi;
		}
		
		public virtual bool osHpux()
		{
			return hpux;
		}
		
		public virtual bool osAix()
		{
			return aix;
		}
		
		public virtual bool osLinux()
		{
			return linux;
		}
		
		public virtual bool osSco()
		{
			return sco;
		}
		
		public virtual bool osTru64()
		{
			return tru64;
		}
		
		public virtual bool osUnix()
		{
			return unix;
		}
		
		public virtual bool osVista()
		{
            // True only when the 32- or 64-bit Windows flag is set and the version is exactly 6.0.
            // For example, win32 with major 6 and minor 0 gives true, but 6.1 gives false.
            return (osWin32() || osWin64()) && osVersionMajor() == 6 && osVersionMinor() == 0;
		}
		
		public virtual int getScreenWidth()
		{
			return screenWidth;
		}
		
		public virtual int getScreenHeight()
		{
			return screenHeight;
		}
		
		public virtual int osVersionMajor()
		{
			return osVerMajor;
		}
		
		public virtual int osVersionMinor()
		{
            return osVerMinor;
        }
	} // class ClientInfo
} // namespace com.obrotro.wi.ui
