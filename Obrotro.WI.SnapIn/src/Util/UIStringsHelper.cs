using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Obrotro.WI.SnapIn.Util
{
    public class UIStringsHelper
    {
        #region Constructor

        private UIStringsHelper()
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Converts the given <code>StringCollection</code> into a comma-separated string
        /// </summary>
        /// <param name="items">The items to be stringfied</param>
        /// <returns></returns>
        public static string CreateCommaSeparatedString(StringCollection items)
        {
            return CreateSeparatedString(items, ",");
        }

        /// <summary>
        /// Converts the given <code>StringCollection</code> into a string separated by the given
        /// string
        /// </summary>
        /// <param name="items">The items to be stringfied</param>
        /// <returns></returns>
        public static string CreateSeparatedString(StringCollection items, string separator)
        {
            StringBuilder strings = new StringBuilder();

            // Null or empty gives an empty string.
            if (items != null && items.Count > 0)
            {
                strings.Append(items[0]);
                for (int i = 1; i < items.Count; i++)
                {
                    // Append other items to comma separated string.
                    strings.Append(separator);
                    // A space always follows the separator. For example, items a, b, c with ","
                    // give "a, b, c".
                    strings.Append(" ");
                    strings.Append(items[i]);
                }
            }

            return strings.ToString();
        }


        /// <summary>
        /// Converts the given <code>ListView</code> into a string separated by the given
        /// string
        /// </summary>
        /// <param name="allItems">The <code>ListView</code> cotainning items to be stringfied</param>
        /// <returns></returns>
        public static string CreateSeparatedString(ListView allItems, string separator)
        {
            StringCollection allItemsStrings = ToStringCollection(allItems);
            return CreateSeparatedString(allItemsStrings, separator);
        }

        /// <summary>
        /// Creates a unique name in a format formatString based on the given existing names.
        /// The number part is built from the separator character followed by the number in parentheses.
        /// </summary>
        /// <param name="formatString">The format string used for building the string</param>
        /// <param name="existingNames">The structure containing existing names</param>
        /// <param name="baseName">The base for the new name</param>
        /// <param name="preceedingSepChar">The character to be placed before the number</param>
        /// <returns></returns>
        public static string CreateUniqueName(string formatString, System.Collections.IDictionary existingNames, string baseName, char preceedingSepChar)
        {
            // In the format string, {0} is the number part and {1} is the base name. The first try
            // has an empty number part.
            string newName = string.Format(formatString, "" , baseName);
            // Start with number 2
            int n = 2;

            // Example: with format "{1}{0}", base name "Site", separator ' ', and "Site" already
            // taken, the result is "Site (2)", then "Site (3)", and so on.
            while (existingNames.Contains(newName))
            {
                StringBuilder sep = new StringBuilder();
                sep.Append(preceedingSepChar);
                sep.Append('(');
                sep.Append(n);
                sep.Append(')');

                newName = string.Format(formatString, sep.ToString(), baseName);
                n++;
            }

            return newName;
        }

        /// <summary>
        /// Creates a unique file name in a format formatString. Extensions are stripped from the
        /// existing names and from the input file name before building the unique name, and the
        /// input file name's extension is appended again to the result.
        /// </summary>
        /// <param name="formatString">The format string used for building the string</param>
        /// <param name="existingNames">The structure containing existing names</param>
        /// <param name="fileName">The input file name to base the new name on</param>
        /// <param name="preceedingSepChar">The character to be placed before the number</param>
        /// <returns></returns>
        public static string CreateUniqueFileName(string formatString, System.Collections.IDictionary existingNames, string fileName, char preceedingSepChar)
        {
            Hashtable tempStore = new Hashtable();
            int pos;

            // Strip existing extensions (if any) from all filenames
            foreach (string currExistingFile in existingNames.Keys)
            {
                // Only the last extension is removed, so "a.b.txt" is compared as "a.b".
                pos = currExistingFile.LastIndexOf(".");
                if (pos > -1)
                {
                    tempStore[currExistingFile.Substring(0, pos)] = currExistingFile.Substring(0, pos);
                }
                else
                {
                    tempStore[currExistingFile] = currExistingFile;
                }
            }

            string def = "";
            string inFile = fileName;

            // Strip existing extensions (if any) from the input file name
            pos = fileName.LastIndexOf(".");
            if (pos > -1)
            {
                // def keeps the dot. For example, "a.txt" with "a.xml" already present gives "a
                // (2).txt" with format "{1}{0}".
                def = fileName.Substring(pos);
                inFile = fileName.Substring(0, pos);
            }

            string newName = UIStringsHelper.CreateUniqueName(formatString, tempStore, inFile,
                preceedingSepChar) + def;

            return newName;
        }

        /// <summary>
        /// Creates a Window Title using the given base title and the given objectName
        /// </summary>
        /// <param name="baseTitle">The base title (usually the UIConstants.GENERIC_WINDOW_TITLE)</param>
        /// <param name="objectName">The name of the object specific to this Title</param>
        /// <returns></returns>
        public static string CreateWindowTitle(string baseTitle, string objectName)
        {
            StringBuilder title = new StringBuilder(baseTitle);

            // A null or empty object name gives the base title alone.
            if (objectName != null && objectName.Length > 0)
            {
                title.Append(" - ");
                title.Append(objectName);
            }

            return title.ToString();
        }

        public static string SplitAddressPort(string addrPort, out int port)
        {
            // port stays -1 when no port is given or it is not a number. A number out of range is
            // still returned in port.
            port = -1;
            string address = null;

            char[] portSeparator = new char[] {':'};
            char[] invalidChars = new char[] { '/' };

            // Remove unnecessary characters at the end. 
            addrPort = addrPort.TrimEnd(invalidChars);

            // Example: "host:8080/" gives "host" and port 8080. More than one colon, as in an IPv6
            // address, returns null.
            string[] result = addrPort.Split(portSeparator);
            if (result.Length == 1 || result.Length == 2)
            {
                address = result[0];
                if (result.Length == 2)
                {
                    Validator.IsValidPortNumber(result[1], out port);
                }
            }
            return address;
        }

        public static StringCollection ToStringCollection(ListView allItems)
        {
            StringCollection strings = new StringCollection();
            foreach (ListViewItem item in allItems.Items)
            {
                strings.Add(item.Text);
            }

            return strings;
        }


        public static IList<string> ToStringList(ListView allItems)
        {
            IList<string> strings = new List<string>();
            foreach (ListViewItem item in allItems.Items)
            {
                strings.Add(item.Text);
            }

            return strings;
        }


        public static bool IsTrimmedEmpty(string s)
        {
            bool result = true;
            if (s != null)
            {
                result = s.Trim().Length == 0;
            }
            return result;
        }
        #endregion

        public static string TrimAccessibleName(string s)
        {
            // Removes a mnemonic in parentheses, as in "Open (&O)", which becomes "Open ".
            const string AccessibleKeyPostition = @"\(&.\s*?\)";
            string pattern = string.Empty;
            if (s.Contains("(&"))
            {
                pattern = AccessibleKeyPostition;
                s = Regex.Replace(s, pattern, string.Empty);
            }

            // '&' will not be output and accessible
            pattern = "&(?!&)";
            return Regex.Replace(s, pattern, string.Empty);
        }
    }
}
