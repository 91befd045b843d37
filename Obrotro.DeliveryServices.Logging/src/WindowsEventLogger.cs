#region Using Directives

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Obrotro.DeliveryServices.Logging.Common;
using Obrotro.DeliveryServices.Logging.Interfaces;
#endregion

namespace Obrotro.DeliveryServices.Logging
{
    /// <summary>
    /// Log listener implementation that writes to the Windows event log.
    /// </summary>
    public class WindowsEventLogger : ILogConsumer, IDisposable
    {
        /// <summary>
        /// Source name to write log entries of.
        /// </summary>
        readonly string sourceName;

        /// <summary>
        /// Name of the log the source is written to.
        /// </summary>
        readonly string logName;

        /// <summary>
        /// The event log we are writing to.
        /// </summary>
        private EventLog log;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsEventLogger"/> class, which is to send log
        /// messages to the Windows Event Log.
        /// </summary>
        /// <param name="srcName">Name of the source.</param>
        public WindowsEventLogger(string srcName)
        {
            // Null or empty source names are rejected before any event log lookup is attempted.
            if (string.IsNullOrEmpty(srcName))
            {
                throw new ArgumentOutOfRangeException("srcName");
            }
            
            sourceName = srcName;

            // make sure the source exists, otherwise we can't log to it.
            if (!EventLog.SourceExists(sourceName))
            {
                // The source is only checked, never created here, so it must be registered
                // beforehand; creating one needs administrative rights.
                throw new InvalidOperationException("The windows event source " + sourceName
                    + " cannot be opened as it does not exist.");
            }

            // Get log name for source
            logName = EventLog.LogNameFromSourceName(sourceName, System.Environment.MachineName);
            // The log is bound to the local machine and to the log that owns the source, so
            // entries go where the source is registered.
            log = new EventLog(logName, System.Environment.MachineName, sourceName);
        }

        /// <summary>
        /// Gets The name of the source.
        /// </summary>
        public string SourceName
        {
            get { return sourceName; }
        }

        /// <summary>
        /// Gets The name of the log.
        /// </summary>
        public string LogName
        {
            get { return logName; }
        }

        #region ILogListener Method

        /// <summary>
        /// Writes the log message to the eventlog.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="ev">The LogEvent.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Nothing will be written to the EventLog if either the log isn't active or there is an "
                + "error in logging in evengt to the result of this, just discard the exception.")]
        public void LogMessageReceived(object sender, LogEvent ev)
        {
            try
            {
                // After Dispose sets the log to null, events are silently ignored rather than
                // failing.
                if (log != null)
                {
                    // The casts truncate: ids and categories outside the int and short ranges wrap
                    // to other values, and an unknown type throws in ConvertMessageType and is
                    // discarded by the catch.
                    log.WriteEntry(ev.Message, ConvertMessageType(ev.Type), (int)ev.Id, (short)ev.Category);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
        
        /// <summary>
        /// Converts the LogEventType to EventLogEntryType enumeration.
        /// </summary>
        /// <param name="severity">The message severity.</param>
        /// <returns></returns>
        static EventLogEntryType ConvertMessageType(MessageType severity)
        {
            switch (severity)
            {
                case MessageType.SUCCESS:
                    // Success maps to SuccessAudit, an audit entry type, not to Information.
                    return EventLogEntryType.SuccessAudit;
                case MessageType.INFORMATION:
                    return EventLogEntryType.Information;
                case MessageType.WARNING:
                    return EventLogEntryType.Warning;
                case MessageType.ERROR:
                    return EventLogEntryType.Error;
                default:
                    // Any MessageType value added later must be mapped here, or entries of that
                    // type are dropped by the caller's catch.
                    throw new InvalidOperationException("Unknown MessageType enum value was passed to ConvertMessageType!");
            }
        }

        #region IDisposable members

        /// <summary>
        /// Shuts down the EventLog connection when appropriate
        /// </summary>
        public void Dispose()
        { 
            // Dispose may be called more than once; the null check makes repeated calls do
            // nothing.
            if(this.log != null) 
            {
                this.log.Dispose();
                this.log = null;
            }
        }

        #endregion IDisposable members
    }
}
