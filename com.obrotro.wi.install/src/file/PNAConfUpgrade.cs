namespace com.obrotro.wi.install.file
{
	using System;
	using java.io;
	using java.lang;
	using java.util;
	using com.obrotro.wi.install;
	using System.Xml;
	using com.obrotro.wi.install.logging;

	/// <summary>
	/// This class upgrades an old PNAgent configuration file to the current
	/// version.
	/// </summary>
	public class PNAConfUpgrade
	{
		/* Top-level element for ICA options. */
		private const System.String QRY_ICA_OPTIONS_ELEMENT = "ICA_Options";
		
		/* Query to figure out if an old Request element should be added to. */
		private const System.String QRY_REQUEST_NO_CHANGE_PASSWORD = "Request[not(Change_Password)]";
		/// <summary>
		/// These XPath queries are evaluated relative to the root and select the first Request
		/// element that lacks the given child.
		/// </summary>
		private const System.String QRY_REQUEST_NO_MACHINE_CONTROL = "Request[not(MachineControl)]";
		
		/* The name of the top-level location element. */
		private const System.String LOCATION = "Location";
		private const System.String SMARTCARD_LOCATION = "Smartcard_Location";
		private const System.String INTEGRATED_LOCATION = "Integrated_Location";
		
		/* Name of request elements for various sites. */
		private const System.String REQUEST_CHANGE_PASSWORD = "Change_Password";
		
		/* Change Password element name. */
		private const System.String CHANGE_PASSWORD = "ChangePassword";
		
		/* Special folder redirection element name. */
		private const System.String SPECIAL_FOLDER_REDIRECTION = "SpecialFolderRedirection";
		
		/* Machine control element name. */
		private const System.String MACHINE_CONTROL = "MachineControl";
		
		/* The name of the attribute that replaces the server location. */
		private const System.String REPLACE_SERVER_LOCATION = "replaceServerLocation";
		
		/* Various element attribute values. */
		private const System.String VAL_TRUE = "true";
		private const System.String VAL_FALSE = "false";
		
		/* Various protocol values. */
		private const System.String VAL_HTTP = "http://";
		private const System.String VAL_HTTPS = "https://";
		
		/* Replacement constants. */
		private const System.String VAL_SERVER_PATH = "[SERVER_AND_PATH]";
		private const System.String VAL_FILE_FORMAT = "[FILE_FORMAT]";
		
		/* Pages to locate at the site level. */
		private const System.String VAL_CHANGE_PASSWORD_PAGE = "change_password";
		private const System.String VAL_MACHINE_CONTROL_PAGE = "desktopControl";
		private const System.String VAL_SMC_MACHINE_CONTROL_PAGE = "smartcard_desktopControl";
		private const System.String VAL_INT_MACHINE_CONTROL_PAGE = "integrated_desktopControl";
		
		/* Default fragments to add. */
		private const System.String CHANGE_PASSWORD_FRAGMENT = "<ChangePassword>\n" + "    <Allow>Never</Allow>\n" + "    <Method>Direct-Only</Method>\n" + "</ChangePassword>";
		/// <summary>
		/// Inserted under ICA_Options only when it lacks this element, with redirection turned off.
		/// </summary>
		private const System.String SPECIAL_FOLDER_REDIRECTION_FRAGMENT = "<SpecialFolderRedirection modifiable=\"false\">\n" + "    <Enabled>false</Enabled>\n" + "</SpecialFolderRedirection>";

		private const int ID_LOCATION = 0;
		private const int ID_SMARTCARD_LOCATION = 1;
		private const int ID_INTEGRATED_LOCATION = 2;
        /// <summary>
        /// This is indexed by the ID_ constants, so the array order must stay in step with their
        /// values 0, 1 and 2.
        /// </summary>
        private static System.String[] elementNames = {LOCATION, SMARTCARD_LOCATION, INTEGRATED_LOCATION};
		
        /// <summary>
        /// This is also indexed by the ID_ constants, one entry per location type.
        /// </summary>
        private static System.String[] protocols = {VAL_HTTP, VAL_HTTPS, VAL_HTTP};

		private PNAConfUpgrade()
		{
		}

		/// <summary> 
		/// Upgrades PN-Agent configuration file by adding the settings that
		/// older versions of the file lack.
		/// </summary>
		/// <param name="oldConfPath">Path to old configuration file.</param>
		/// <param name="newConfPath">Path to destination configuration file.</param>
		/// <exception cref="SiteLibException">If upgrade fails.</exception>
		public static void  upgradePNAConf(System.String oldConfPath, System.String newConfPath)
		{
			XmlDocument doc = new XmlDocument();

			try 
			{
				// Normalization is off and no resolver is set, so external entities and DTD
				// references are not fetched.
				XmlTextReader xtr = new XmlTextReader(oldConfPath);
				// Disable certain features of the reader that would not be expected
				// in this very closed XML use case.
				xtr.Normalization = false;
				xtr.XmlResolver = null;

				doc.Load(xtr);
				xtr.Close();
                // The document is changed in memory, and the old file is only read. Output always
                // goes to newConfPath.
                updateSettings(doc);

				XmlTextWriter xtw = new XmlTextWriter(newConfPath, System.Text.Encoding.UTF8);
				// The result is re-indented with one tab per level, so the original whitespace is
				// not preserved.
				xtw.Formatting = Formatting.Indented;
				xtw.Indentation = 1;
				xtw.IndentChar = '\t';

                doc.Save(xtw);
                xtw.Close();
			}
            catch (System.Exception e) 
			{
				Logger.getLogger().log(Class.FromType(typeof(PNAConfUpgrade)), "Error occurred while upgrading old PNAgent configuration file: old path >> " + oldConfPath + " new path >> " + newConfPath + e.StackTrace, MessageSeverity.ERROR);
				// Any parse, update or write failure is reported as CONF_UPGRADE_FAILED.
				throw new SiteLibException(SiteLibException.CONF_UPGRADE_FAILED, e.Message);
			}
		}
		
		/// <summary> 
		/// Update configuration settings.
		/// </summary>
		/// <param name="doc">The Xml document in a parsed state.</param>
		/// <exception cref="System.Exception">If updating settings fails.</exception>
        private static void updateSettings(XmlDocument doc)
        {
			// The root element contains the current <Request> elements
			XmlNode root = doc.DocumentElement;
			// Only one Request element is upgraded per run, namely the first that matches.
			XmlNode requestNoCPwdNode = root.SelectSingleNode(QRY_REQUEST_NO_CHANGE_PASSWORD);
			if (requestNoCPwdNode != null)
			{
                XmlNode cPwdNode = doc.CreateElement(REQUEST_CHANGE_PASSWORD);
                addLocationElement(doc, cPwdNode, ID_LOCATION, VAL_CHANGE_PASSWORD_PAGE);
				requestNoCPwdNode.AppendChild(cPwdNode);
			}
			// A plain child name is used here, so only a ChangePassword directly under the root
			// counts.
			XmlNode existingCPNode = root.SelectSingleNode(CHANGE_PASSWORD);
			if (existingCPNode == null)
			{
				insertFragmentIntoNode(CHANGE_PASSWORD_FRAGMENT, root, doc);
			}

			// The ICA_Options node contains whether to perform special folder or
			// client drive->server mapping.
			XmlNode iNode = root.SelectSingleNode(QRY_ICA_OPTIONS_ELEMENT);
			// If there is no ICA_Options element, folder redirection is left unadded.
			if (iNode != null) 
			{
				XmlNode sfrNode = iNode.SelectSingleNode(SPECIAL_FOLDER_REDIRECTION);
				if (sfrNode == null)
				{
					insertFragmentIntoNode(SPECIAL_FOLDER_REDIRECTION_FRAGMENT, iNode, doc);
				}
			}

			// The variable is reused here for the first Request lacking MachineControl.
			// MachineControl gets all three location variants.
			requestNoCPwdNode = root.SelectSingleNode(QRY_REQUEST_NO_MACHINE_CONTROL);
			if (requestNoCPwdNode != null)
			{
                XmlElement mControlNode = doc.CreateElement(MACHINE_CONTROL);
                addLocationElement(doc, mControlNode, ID_LOCATION, VAL_MACHINE_CONTROL_PAGE);
                addLocationElement(doc, mControlNode, ID_SMARTCARD_LOCATION, VAL_SMC_MACHINE_CONTROL_PAGE);
                addLocationElement(doc, mControlNode, ID_INTEGRATED_LOCATION, VAL_INT_MACHINE_CONTROL_PAGE);
                requestNoCPwdNode.AppendChild(mControlNode);
			}
        }
        
        private static void addLocationElement(XmlDocument doc, XmlNode parent, int locationType, System.String pageName)
        {
			// An out-of-range locationType throws IndexOutOfRangeException.
			XmlElement loc = doc.CreateElement(elementNames[locationType]);

			loc.SetAttribute(REPLACE_SERVER_LOCATION, VAL_TRUE);
			// The server and file format placeholders are replaced by the client
			loc.InnerText = protocols[locationType] + VAL_SERVER_PATH + "/" + pageName + "." + VAL_FILE_FORMAT;
            parent.AppendChild(loc);
        }
        
        private static void insertFragmentIntoNode(System.String fragment, XmlNode node, XmlDocument doc)
        {
            XmlDocument frag = new XmlDocument() ;
            frag.LoadXml(fragment);
            XmlNode child = frag.DocumentElement;
            // The import is needed because the node belongs to another document. The deep copy
            // brings the whole fragment.
            node.AppendChild(doc.ImportNode(child,true));
        }
	}
}
