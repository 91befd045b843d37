using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace com.obrotro.wi.install
{

/// <summary>
/// Provides some general utility functions.
/// </summary>
public class Util {
    /// <summary>
    /// Checks if the operating system is Windows 2008, Vista, or later.
    /// </summary>
    /// <returns> true if the operating system is Windows 2008/Vista or later, 
    /// false otherwise. </returns>
    public static bool isW2K8OrVistaOrLater() {
        // Major version 6 or higher counts as Vista/2008 or later.
        return System.Environment.OSVersion.Version.Major < 6 ? false : true;
    }

    /// <summary>
    /// Returns the name of the local machine.
    /// </summary>
    /// <returns> The name of the local machine. </returns>
    public static System.String getHostname() {
        // Returns null when the local host name cannot be resolved.
        System.String hostname = null;
        try {
            hostname = java.net.InetAddress.getLocalHost().getHostName();
        } catch (java.net.UnknownHostException ex) {}
        return hostname;
    }

	/// <summary>
    /// Finds a unique file name.
    /// </summary>
    /// <remarks>
    /// <para> This method iteratively tries to find a unique name using the naming
    /// schema "fileName.0" + extension, then "fileName.1" + extension, etc. </para>
    /// </remarks>
    /// <param name="fileName"> The target file name. </param>
    /// <param name="extension"> The extension of the file. </param>
    /// <returns> A unique file name. </returns>
    public static System.String generateUniqueFilename(System.String
            fileName, System.String extension) {
        System.String uniqueFilename = null;

        // The loop has no upper bound and only ends once a free name is found. For example, with
        // "log.0.txt" taken, "log" and ".txt" give "log.1.txt".
        for (int i = 0; ; i++) {
            java.io.File file = new
                java.io.File(fileName + "." + i + extension);

            if (!file.exists()) {
                try {
                    uniqueFilename = file.getCanonicalPath();
                } catch (java.io.IOException ioe) {
                    // Falls back to the absolute path when canonicalisation fails, so a name is
                    // still returned.
                    uniqueFilename = file.getAbsolutePath();
                }
                break;
            }
        }

        return uniqueFilename;
    }

    /// <summary>
    /// Checks if the URL string is a valid HTTP URL.
    /// </summary>
    /// <remarks>
    /// <para> This function is not a robust HTTP URL verifier. It only checks if the
    /// format of the URL string is right without checking whether the URL actually
    /// refers to a real resource. </para>
    /// 
    /// <para>If <code>urlStr</code> starts with <code>"https://"</code>, it is treated
    /// as starting with <code>"http://"</code>. </para>
    /// </remarks>
    /// <returns> true if the string is a valid HTTP URL, false otherwise. </returns>
    public static bool isValidHttpURL(System.String urlStr) {
        System.String urlStrToCheck = null;

        // convert urlStr to lower case for case insensitive comparison
        if ((urlStr.ToLower()).StartsWith(SCHEME_HTTP)) {
            urlStrToCheck = urlStr;
        } else if ((urlStr.ToLower()).StartsWith(SCHEME_HTTPS)) {
            // treat https URL as http URL in this method
            urlStrToCheck = SCHEME_HTTP + urlStr.Substring(SCHEME_HTTPS.Length);
        } else {
            return false;
        }

        // try to convert it to a URL object
        try {
            // The object is built only to see whether parsing throws.
            java.net.URL url = new java.net.URL(urlStrToCheck);
        } catch (java.net.MalformedURLException mue) {
           return false;
        }

        return true;
    }

    /// <summary>
    /// Checks if the string looks like a valid file path.
    /// </summary>
    /// <remarks>
    /// <para> Since different OS's have different rules for file paths, this
    /// function only checks if the string looks like a valid path for Windows.
    /// As it stands, this method actually checks for the presence of invalid
    /// characters and not wether the string is truly a valid file path. </para>
    /// </remarks>
    /// <param name="pathStr"> The file path string. </param>
    /// <returns> true if the string can possibly be a valid file path, false
    /// otherwise. </returns>
    public static bool isValidFilePath(System.String pathStr) {
        // Only the characters in INVALID_FILE_PATH_CHARS are rejected. ':' and '\' pass, so drive
        // letters and backslashes are allowed.
        // Where paths are separated by '/' (Mono on Unix), '/' belongs in a path.
        System.String invalidChars = System.IO.Path.DirectorySeparatorChar == '/' ? INVALID_FILE_PATH_CHARS.Replace("/", "") : INVALID_FILE_PATH_CHARS;
        return pathStr.IndexOfAny(invalidChars.ToCharArray()) == -1 ? true : false;
    }

    /// <summary>
    /// Runs an EXE.
    /// </summary>
    /// <remarks>
    /// <para> It runs an EXE with the given arguments and waits until it returns or
    /// the timeout (in milliseconds) occurs. Upon any kind of failure, an exception
    /// is thrown. </para>
    /// </remarks>
    /// <param name="cmd"> The EXE to run. </param>
    /// <param name="args"> The arguments. </param>
    /// <param name="timeout"> Timeout in milliseconds. </param>
    /// <exception cref="com.obrotro.wi.install.SiteLibException"> An error occurred. </exception>
    public static void run(System.String cmd, System.String args, int timeout) 
		{    
			try 
			{
				ProcessStartInfo exeInfo = new ProcessStartInfo(cmd, args);
				exeInfo.WindowStyle = ProcessWindowStyle.Normal;
				exeInfo.CreateNoWindow = true;
				// Starts through the shell.
				exeInfo.UseShellExecute = true;
				Process exe = Process.Start(exeInfo);
				
                // WaitForExit returns when the timeout runs out even if the process is still
                // running, so HasExited is checked next.
                exe.WaitForExit(timeout);
                if (!exe.HasExited) 
				{
					exe.Kill();
					// handleError always throws, so the exit code is not read after a kill.
					handleError(cmd, args, "The process hung");
                }
					
				// Any non-zero exit code is an error; it is reported in hex. For example, 5
				// becomes "0x5".
				if (exe.ExitCode != 0)
					handleError(cmd, args, "ErrorCode: 0x" + exe.ExitCode.ToString("X"));
			}
			catch (System.ObjectDisposedException exp)
			{
				handleError(cmd, args, exp.Message);
			}
			catch (System.InvalidOperationException exp1)
			{
				handleError(cmd, args, exp1.Message);
			}
			catch (System.ComponentModel.Win32Exception exp2)
			{
				handleError(cmd, args, exp2.Message);
			}
		}

    /// <summary>
    /// Copies a file.
    /// </summary>
    /// <param name="sourcePath"> The source file path. </param>
    /// <param name="destPath"> The destination file path. </param>
    /// <exception cref="java.io.IOException"> An I/O error occurred when copying the
    /// file. </exception>
    public static void copyFile(System.String sourcePath, System.String destPath) {
        copyFile(new java.io.File(sourcePath), new java.io.File(destPath));
    }

    /// <summary>
    /// Copies a file.
    /// </summary>
    /// <param name="source"> The source file. </param>
    /// <param name="dest"> The destination file. </param>
    /// <exception cref="java.io.IOException"> An I/O error occurred when copying the
    /// file. </exception>
    public static void copyFile(java.io.File source, java.io.File dest) {
        try {
            System.String sourcePath = source.getCanonicalPath();
            System.String destPath = dest.getCanonicalPath();

            // Compares canonical paths, so a copy onto itself is skipped. File.Copy would fail on
            // that.
            if (!sourcePath.Equals(destPath)) {
                // Overwrites an existing destination.
                System.IO.File.Copy(sourcePath, destPath, true);
            }
        } catch (System.Exception e) {
            System.String exceptionString = "Failed to copy " +
                source.getAbsolutePath() + " to " + dest.getAbsolutePath() + "; " +
                e.Message;

            // Every failure, including path resolution, is wrapped as an IOException with both
            // paths in the message.
            throw new java.io.IOException(exceptionString, e);
        }
    }

    /// <summary>
    /// Returns the FileFilter to get XML files.
    /// </summary>
    /// <returns> The FileFilter to get XML files. </returns>
    public static java.io.FileFilter getXmlFileFilter() {
        return XML_FILE_FILTER;
    }

    /// <summary>
    /// Handles an exception by throwing a SiteLibException.
    /// </summary>
    /// <param name="cmd"> The command that caused the exception. </param>
    /// <param name="args"> The arguments of the command. </param>
    /// <param name="message"> The exception message. </param>
    /// <exception cref="com.obrotro.wi.install.SiteLibException"> Always thrown by the
    /// method. </exception>
    private static void handleError(System.String cmd, System.String args,
            System.String message) {
        // Puts the message in quotes and adds the full command line for diagnosis.
        System.String exceptionString = "\"" + message + "\"" +
            "\nCommand: " + cmd + " " + args;
        throw new SiteLibException(SiteLibException.EXEC_FAILED, exceptionString);
    }

    /// <summary>
    /// Gets a string of the tool's resources in the current UI culture.
    /// </summary>
    public static System.String getString(System.String key) {
        return Resources.Strings.ResourceManager.GetString(key);
    }

    /// <summary>
    /// Checks if the operating system is 64-bit.
    /// </summary>
    public static bool isX64Platform() {
        return System.Environment.Is64BitOperatingSystem;
    }

    /// <summary>
    /// The folder of a .NET Framework version (e.g. "v2.0.50727") under the Windows folder.
    /// </summary>
    public static System.String getDotNetFrameworkDir(System.String version) {
        return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows), "Microsoft.NET\\Framework\\" + version);
    }

    /// <summary>
    /// The folder of the 64-bit .NET Framework version under the Windows folder.
    /// </summary>
    public static System.String getX64DotNetFrameworkDir(System.String version) {
        return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows), "Microsoft.NET\\Framework64\\" + version);
    }

    private const System.String INVALID_FILE_PATH_CHARS = "?*<>\"/|";

    private const System.String SCHEME_HTTP = "http://";
    private const System.String SCHEME_HTTPS = "https://";

    private static readonly java.io.FileFilter XML_FILE_FILTER = 
        new XmlFileFilterImpl();    
    
    [DllImport("KERNEL32.DLL")]
    public static extern uint GetSystemWow64Directory(
        System.Text.StringBuilder s, uint uSize);
    
    /// <summary>
    /// Implements the file filter to get XML files.
    /// </summary>
    public class XmlFileFilterImpl : java.io.FileFilter {
        public virtual bool accept(java.io.File pathname) {
            return pathname.getName().ToLower().EndsWith(".xml");
        }
    } // end of class XmlFileFilterImpl
} // end of class Util
} // end of namespace com.obrotro.wi.install
