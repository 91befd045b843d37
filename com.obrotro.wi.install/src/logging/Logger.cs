using System;

namespace com.obrotro.wi.install.logging
{
	/// <summary>
	/// The process-wide log of the site manager and setup. Messages up to the maximum severity
	/// (WARNING unless raised to INFO) are kept from the start; setLogFile writes them and every
	/// later message to a file. When a write to the file fails, the kept log is dumped to the error
	/// stream, unless that was turned off.
	/// </summary>
	public class Logger
	{
		private static readonly Logger logger = new Logger();

		private readonly System.Text.StringBuilder kept = new System.Text.StringBuilder();
		private java.io.PrintWriter logWriter;
		private MessageSeverity maxSeverity = MessageSeverity.WARNING;
		private bool dumpLogOnWriteFail = true;

		private Logger()
		{
		}

		public static Logger getLogger()
		{
			return logger;
		}

		public virtual void setMaxSeverity(MessageSeverity severity)
		{
			maxSeverity = severity;
		}

		public virtual MessageSeverity getMaxSeverity()
		{
			return maxSeverity;
		}

		public virtual void setDumpLogOnWriteFail(bool dump)
		{
			dumpLogOnWriteFail = dump;
		}

		public virtual bool loggingEnabled()
		{
			return logWriter != null;
		}

		/// <summary>
		/// Opens the log file (appending or replacing it) and writes what was logged so far.
		/// </summary>
		public virtual void setLogFile(String logFile, bool append)
		{
			lock (this)
			{
				close();
				java.io.PrintWriter writer = new java.io.PrintWriter(new java.io.OutputStreamWriter(new java.io.FileOutputStream(logFile, append), "UTF8"), true);
				writer.print(kept.ToString());
				if (writer.checkError())
				{
					writer.close();
					throw new java.io.IOException("Cannot write to " + logFile);
				}
				logWriter = writer;
			}
		}

		/// <summary>
		/// Logs a message from a source: an object, a Type or a java.lang.Class.
		/// </summary>
		public virtual void log(Object source, String message, MessageSeverity severity)
		{
			if (severity > maxSeverity)
				return;
			String line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + severity + " " + sourceName(source) + ": " + message;
			lock (this)
			{
				kept.AppendLine(line);
				if (logWriter != null)
				{
					logWriter.println(line);
					if (logWriter.checkError())
					{
						logWriter = null;
						if (dumpLogOnWriteFail)
							Console.Error.Write(kept.ToString());
					}
				}
			}
		}

		public virtual void logStackTrace(Object source, Exception e, MessageSeverity severity)
		{
			log(source, e.ToString(), severity);
		}

		public virtual void includeLogFile(Object source, String logFilePath)
		{
			includeLogFile(source, logFilePath, "UTF8");
		}

		/// <summary>
		/// Copies another program's log file into this log, line by line, at INFO severity.
		/// </summary>
		public virtual void includeLogFile(Object source, String logFilePath, String encoding)
		{
			java.io.BufferedReader reader = null;
			try
			{
				reader = new java.io.BufferedReader(new java.io.InputStreamReader(new java.io.FileInputStream(logFilePath), encoding));
				String line;
				while ((line = reader.readLine()) != null)
					log(source, line, MessageSeverity.INFO);
			}
			catch (java.io.IOException e)
			{
				log(source, "Cannot include log file " + logFilePath + ": " + e.getMessage(), MessageSeverity.WARNING);
			}
			finally
			{
				if (reader != null)
					reader.close();
			}
		}

		/// <summary>
		/// Closes the log file; later messages are kept until a log file is set again.
		/// </summary>
		public virtual void close()
		{
			lock (this)
			{
				if (logWriter != null)
					logWriter.close();
				logWriter = null;
			}
		}

		private static String sourceName(Object source)
		{
			if (source is java.lang.Class)
				return ((java.lang.Class) source).getName();
			if (source is Type)
				return ((Type) source).FullName;
			return source == null ? "" : source.GetType().FullName;
		}
	}
}
