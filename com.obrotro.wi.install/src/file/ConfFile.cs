namespace com.obrotro.wi.install.file 
{
	using System;
	using java.io;
	using java.util;
	using com.obrotro.wi.install;
	using com.obrotro.wi.install.logging;
	using com.obrotro.wi.util;

	/// <summary> This class represents a configuration file with (key=value) pairs
	/// of settings.
	/// 
	/// </summary>
	public class ConfFile
	{		    
		/* Values used in common properties. */
		public const String PROPVAL_ON = "On";
		/// <summary>
		/// "On" and "Off" are the textual forms of boolean settings. Callers compare against them
		/// ignoring case.
		/// </summary>
		public const String PROPVAL_OFF = "Off";
		
		/* Default encoding to use while reading configuration file. */
		public const String DEFAULT_ENCODING = "UTF8";

		/* The configuration settings. */
		protected internal Map properties;
		
		/// <summary> Default constructor.</summary>
		public ConfFile()
		{
			properties = new HashMap();
		}
		
		/// <summary> Constructor.</summary>
		/// <param name="confFilePath">        File to read configuration from.
		/// </param>
		/// <throws>  SiteLibException </throws>
		/// <summary>            if errors occur while working with the file
		/// </summary>
		public ConfFile(String confFilePath)
		{
			properties = new HashMap();

			// The file is read in the constructor, so a missing or unreadable file surfaces as a
			// SiteLibException at construction time.
			readInConfiguration(confFilePath, DEFAULT_ENCODING);
		}

		/// <summary> Read configuration from the specified file.</summary>
		/// <param name="confPath">        File path to the configuration.
		/// </param>
		/// <throws>  SiteLibException </throws>
		/// <summary>            If the file does not exist or errors occur while reading
		/// </summary>
        protected internal virtual void readInConfiguration(String confPath, String encoding)
        {
			Logger logger = Logger.getLogger();
			logger.log(this, "Reading in conf file " + confPath + " with encoding " + encoding, MessageSeverity.INFO);
			
			BufferedReader reader = null;
			try
			{
				FileInputStream fileStream = new FileInputStream(confPath);
				InputStreamReader streamReader = StreamRWFactory.getInputStreamReader(fileStream, encoding);
                reader = new BufferedReader(streamReader);
				System.String line;
				while (reader.ready())
				{
					line = reader.readLine();
					// Only the first '=' splits the line. For example, "a=b=c" gives the name "a"
					// and the value "b=c".
					int equalsPos = line.IndexOf('=');
					// Lines starting with '#' and lines with no '=' are skipped. Leading
					// whitespace is not trimmed before the '#' test.
					if (line.StartsWith("#", StringComparison.Ordinal) || equalsPos == - 1)
					// ignore comments & empty lines
						continue;
					
					System.String name = line.Substring(0, equalsPos).Trim();
					System.String value = line.Substring(equalsPos + 1).Trim();
					// If a key appears more than once, the last one wins. Names and values are
					// trimmed of surrounding whitespace.
					properties.put(name, value);
				}
			}
			catch (IOException e)
			{
				// Only IOException is wrapped here. Other exceptions propagate unchanged.
				throw new SiteLibException(SiteLibException.IO_ERROR, e.Message);
			}
			finally
			{
				if (reader != null)
				{
					try
					{
						// An error while closing is ignored so that it does not hide the outcome
						// of the read.
						reader.close();
					}
					catch (IOException e)
					{
					}
				}
			}
		}
		
		/// <summary> Get an iterator of property names.
		/// 
		/// </summary>
		/// <returns> The property names iterator.
		/// </returns>
		public virtual Iterator getPropertyNames()
		{
			// The properties are held in a HashMap, so iteration order, and therefore write order,
			// is not the order of the file.
			return properties.keySet().iterator();
		}
		
		/// <summary> Get a specified configuration value.
		/// 
		/// </summary>
		/// <param name="name">        The property name.
		/// </param>
		/// <returns> The value associated with that setting.
		/// </returns>
		public virtual System.String getPropertyValue(System.String name)
		{
			// This returns null for an absent key. Callers test for null to tell "missing" apart
			// from "empty".
			return (System.String) properties.get(name);
		}

		/// <summary> Set a specified configuration value.
		/// 
		/// </summary>
		/// <param name="name">        The property name.
		/// </param>
		/// <param name="value">        The property value.
		/// </param>
        protected internal virtual void setPropertyValue(System.String name, System.String value)
        {
			// This replaces any existing value for the name.
			properties.put(name, value);
		}

		/// <summary> Write out the configuration via the specified PrintWriter.
		/// 
		/// </summary>
		/// <param name="writer">        The writer to use.
		/// </param>
		/// <throws>  IOException If errors occur while writing </throws>
        protected internal virtual void writeConfiguration(PrintWriter writer)
        {
			Iterator iter = getPropertyNames();
			while (iter.hasNext())
			{
				System.String prop = (System.String) iter.next();
				System.String value = (System.String) properties.get(prop);
				// Comments and skipped lines from the source file are not reproduced. Only the
				// key=value pairs are written.
				writer.println(prop + "=" + value);
			}
		}

	}
}
