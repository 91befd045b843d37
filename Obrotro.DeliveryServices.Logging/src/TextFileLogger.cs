#region Using Directives

using System;
using System.Diagnostics;
using System.IO;
using System.Text;

using Obrotro.DeliveryServices.Logging.Interfaces;

#endregion

namespace Obrotro.DeliveryServices.Logging
{
     /// <summary>
    /// Simple text file implementation of ILogConsumer.
    /// </summary>
    public class TextFileLogger : ILogConsumer
    {
        /// <summary>
        /// Output string which will be written to the file each time an event triggers.
        /// </summary>
        const string FORMATTER = "{0} {1} {2} {3} {4}";

        /// <summary>
        /// Name of the file that our messages will be logged to.
        /// </summary>
        readonly string fileName;

        /// <summary>
        /// Used to preventing multi-threading issues when writing log messages to the file.
        /// </summary>
        readonly object lockObject = new object();
                
        /// <summary>
        /// Initializes a new instance of the <see cref="TextFileLogger"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file that the log is to be written to.</param>
        public TextFileLogger(string fileName)
        {
            // Both null and empty names are rejected here, so the file name field is never empty
            // once the constructor returns.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentOutOfRangeException("fileName");
            }
            
            this.fileName = fileName;
            
            // The path is checked only when this first line is written; an unwritable path is
            // reported to Trace rather than thrown, and the logger is still constructed.
            WriteLogMessage("Initialised " + System.DateTime.Now);
        }

        /// <summary>
        /// Finalizes an instance of the TextFileLogger class. 
        /// Writes a closing message to the log file.
        /// </summary>
        ~TextFileLogger()
        {
            // The finalizer runs on the finalizer thread at an unpredictable time and may be
            // skipped at process exit, so this closing line may never appear in the file.
            WriteLogMessage("Closed " + System.DateTime.Now);
        }

        /// <summary>
        /// Logs the specified message to the log file.
        /// </summary>
        /// <param name="message">The message to log.</param>
        void WriteLogMessage(string message)
        {
            // Every line opens, appends and closes the file under one lock, so concurrent events
            // from this instance never interleave within a line.
            lock (lockObject)
            {
                try 
                {
                    // FileShare.Read lets other processes read the log while it is being written
                    // but blocks a second writer, which then fails into the catch below.
                    using (FileStream fileStream = 
                        new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.Read, 2048))
                    using (TextWriter writer = new StreamWriter(fileStream, Encoding.UTF8))
                    {
                        writer.WriteLine(message);
                    }
                }
                catch (Exception e)
                {
                    // Write failures are swallowed after tracing so a logging problem never
                    // propagates into the caller raising the event.
                    Trace.WriteLine(e.ToString());
                }
            }
        }


        #region ILogListener Method

        /// <summary>
        /// Write the logged event (message and params collection) to the log, simply and quickly as possible.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="ev">The LogEvent.</param>
        public void LogMessageReceived(object sender, Obrotro.DeliveryServices.Logging.Common.LogEvent ev)
        {
            // Fields are separated by single spaces, so a message containing spaces cannot be
            // split back into fields unambiguously; only the message is last.
            this.WriteLogMessage(string.Format(
                FORMATTER, DateTime.Now, ev.Id, ev.Category, ev.Type, ev.Message));
        }
        
        #endregion
    }

}
