/*
 * Writes diagnostic messages to the Windows Application event log for an ASP.NET application and
 * builds the logger that does it. The adaptor reads its event source, site path and event-ID file
 * name from appSettings, then builds a logger whose messages come from a chain of two cached
 * resource bundle factories. A formatted message takes the site path prefix, the text, a unique-ID
 * suffix and any stack trace. Event IDs are looked up by key in a separate property bundle. The
 * adaptor recreates the logger on reload, and keeps the logger's locale in step with the system
 * locale.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web;
namespace com.obrotro.wi.aspnetenvironment
{
    public partial class ASPNetDiagnosticLogger : com.obrotro.wi.logging.DiagnosticLogger
    {
        private string eventSource;
        private string siteFilesystemPath;
        private wi.util.UTF8PropertyResourceBundle eventIdSource;
        public const string DEFAULT_EVT_SRC = "Application";
        public const string DEFAULT_EVT_LOG = "Application";
        private const string MSGKEY_UNIQUE_LOG_EVENT_ID_TEXT = "UniqueLogEventIDText";
        private const string MSGKEY_INVALID_EVENT_LOG_ID = "InvalidEventLogId";
        private const string MSGKEY_NO_EVENT_LOG_IDS = "NoEventLogIds";
        private const string MSGKEY_LOG_SITE_PATH_TEXT = "LogSiteFilesystemPathText";
        private string ls;
        private const int EVENT_ID_MAX = 65535;
        private const int EVENT_NO_EVENT_LOG_IDS = 12003;
        public ASPNetDiagnosticLogger(string evtSrc, string path, wing.util.ResourceBundleFactory factory)
            : base(factory)
        {
            this.eventIdSource = null;
            // A null or empty source falls back to "Application", so an event source name is
            // always set.
            this.eventSource = evtSrc != null && evtSrc.Length != 0 ? evtSrc : "Application";
            // An empty path is stored as null, which tells formatMessage to leave out the site
            // path heading.
            this.siteFilesystemPath = path != null && path.Length != 0 ? path : null;
            // The separator comes from the Java runtime property, and every line break that
            // formatMessage adds uses it.
            this.ls = java.lang.System.getProperty("line.separator");
        }
        public virtual void setEventIDSource(wi.util.UTF8PropertyResourceBundle eventIdSource)
        {
            this.eventIdSource = eventIdSource;
        }
        public override string formatMessage(wing.Component cmpnt, wing.MessageType severity, string msg, string uniqueId, java.lang.Throwable t)
        {
            // The label for the unique ID is resolved on every call, so a later locale change
            // applies to it at once.
            string eventIdText = new wing.util.LocalizableString(getResourceBundleFactory(), MSGKEY_UNIQUE_LOG_EVENT_ID_TEXT).toString(getLocale());
            string pathText;
            if (siteFilesystemPath != null)
            {
                pathText = new StringBuilder().Append(new wing.util.LocalizableString(getResourceBundleFactory(), MSGKEY_LOG_SITE_PATH_TEXT, (object)siteFilesystemPath).toString(getLocale())).Append(ls).Append(ls).ToString();
            }
            else
            {
                pathText = "";
            }
            // For message "Disk full", label "Ref" and ID "42" with no path, this gives "Disk full
            // [Ref 42]".
            string result = new StringBuilder().Append(pathText).Append(msg).Append(" [").Append(eventIdText).Append(" ").Append(uniqueId).Append("]").ToString();
            if (t != null)
            {
                // Three separators put two blank lines between the message and the stack trace.
                result = new StringBuilder().Append(result).Append(ls).Append(ls).Append(ls).Append(wing.util.Throwables.getStackTrace(t)).ToString();
            }
            return result;
        }
        private static EventLogEntryType asEventLogEntryType(wing.MessageType severity)
        {
            if (wing.MessageType.INFORMATION.Equals(severity))
            {
                return EventLogEntryType.Information;
            }
            if (wing.MessageType.WARNING.Equals(severity))
            {
                return EventLogEntryType.Warning;
            }
            // Any severity other than information or warning, ERROR included, is written as an
            // error entry.
            return EventLogEntryType.Error;
        }
        /// <summary>
        /// Synchronized locks on this instance, so only one entry is formatted and written at a
        /// time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void writeLog(wing.Component cmpnt, wing.MessageType severity, string message, string eventIdKey, string uniqueId, java.lang.Throwable t)
        {
            string text = "";
            int eventId;
            EventLog eventLog;
            try
            {
                text = formatMessage(cmpnt, severity, message, uniqueId, t);
            }
            catch (java.util.MissingResourceException e)
            {
                // A missing key during formatting still yields an entry: it is raised to ERROR,
                // and the text names the missing key and the unique ID.
                severity = wing.MessageType.ERROR;
                text = new StringBuilder().Append("Cannot find key in resource bundle: ").Append(e.getKey()).Append(" [").Append(uniqueId).Append("]").ToString();
            }
            // Zero is the ID used when there is no key or the lookup fails.
            eventId = 0;
            if (eventIdKey != null)
            {
                eventId = getEventId(eventIdKey);
                // Keys are strings here, so == compares their text. If the key for the "no event
                // IDs" message has no number of its own, it falls back to 12003. That way the
                // entry saying the ID file is missing still carries an ID.
                if (eventIdKey == MSGKEY_NO_EVENT_LOG_IDS && eventId == 0)
                {
                    eventId = EVENT_NO_EVENT_LOG_IDS;
                }
            }
            // The log name is fixed to "Application", and the machine "." is the local computer.
            // Only the source comes from configuration.
            eventLog = new EventLog("Application", ".", eventSource);
            eventLog.WriteEntry(text, asEventLogEntryType(severity), eventId);
            if (wi.util.Trace.enabled("Logging"))
            {
                // The event ID is added to the trace line only when one was found.
                if (eventId == 0)
                {
                    wi.util.Trace.trace(this, new StringBuilder().Append("log: ").Append(severity).Append(" : ").Append(text).ToString());
                }
                else
                {
                    wi.util.Trace.trace(this, new StringBuilder().Append("log: ").Append(severity).Append(" : ").Append(" EventId: ").Append(eventId).Append(" : ").Append(text).ToString());
                }
            }
        }
        private int getEventId(string eventIdKey)
        {
            int eventId = 0;
            // With no ID bundle loaded, the method returns 0 and logs no warning.
            if (eventIdSource != null)
            {
                wing.util.LocalizableString invalidIdText;
                // A null or empty key skips the lookup but still falls through to the warning
                // below.
                if (eventIdKey != null && !eventIdKey.Equals(""))
                {
                    try
                    {
                        // A key absent from the bundle is swallowed, which leaves eventId at 0 so
                        // the warning below reports it.
                        eventId = parseEventId(eventIdSource.getString(eventIdKey));
                    }
                    catch (java.util.MissingResourceException)
                    {
                    }
                }
                if (eventId == 0)
                {
                    // When the failing key is the warning's own key, its text is resolved first
                    // and logged as a plain string. Otherwise the factory and key are passed along
                    // for later resolution.
                    if (eventIdKey == MSGKEY_INVALID_EVENT_LOG_ID)
                    {
                        invalidIdText = new wing.util.LocalizableString(getResourceBundleFactory(), MSGKEY_INVALID_EVENT_LOG_ID, (object)eventIdKey);
                        log(wing.MessageType.WARNING, new wing.util.LocalizableString(invalidIdText.ToString()));
                    }
                    else
                    {
                        log(wing.MessageType.WARNING, new wing.util.LocalizableString(getResourceBundleFactory(), MSGKEY_INVALID_EVENT_LOG_ID, (object)eventIdKey));
                    }
                }
            }
            return eventId;
        }
    }
    public class WIASPNetStaticAdaptor : wing.aspnetadaptor.ASPNetStaticAdaptor
    {
        public const string EVENT_SOURCE_KEY = "LOG:EVENT_SOURCE";
        public const string SITE_FILESYSTEM_PATH_KEY = "LOG:SITE_FILESYSTEM_PATH";
        public const string EVENT_ID_SOURCE_FILE_KEY = "LOG:EVENT_ID_FILE_SOURCE";
        private const string RESBUNDLE_EVENT_LOG = "eventlog_strings";
        private const string RESBUNDLE_COMMON_STRINGS = "common_strings";
        private const string MSGKEY_NO_EVENT_LOG_IDS = "NoEventLogIds";
        private ASPNetDiagnosticLogger diagLogger;
        private const string COMMON_LANGUAGES_KEY = "COMMON_LANGUAGES_PATH";
        private java.util.HashMap factoryCache;
        public WIASPNetStaticAdaptor(HttpApplication app)
            : base(app)
        {
            this.diagLogger = null;
            // The cache must exist before loadDiagnosticLogger runs, because that method requests
            // bundle factories through it.
            this.factoryCache = new java.util.HashMap();
            loadDiagnosticLogger();
        }
        public virtual void reloadDiagnosticLogger()
        {
            loadDiagnosticLogger();
        }
        /// <summary>
        /// The logger is assigned before the event-ID bundle is loaded. That matters because a
        /// failed load reports its warning through diagLogger.
        /// </summary>
        private void loadDiagnosticLogger()
        {
            string eventSourceName = System.Configuration.ConfigurationSettings.AppSettings[EVENT_SOURCE_KEY];
            string sitePath = System.Configuration.ConfigurationSettings.AppSettings[SITE_FILESYSTEM_PATH_KEY];
            wing.util.ResourceBundleFactory[] factories;
            // The event-log bundle comes first in the chain and the common strings second.
            factories = new wi.util.WIResourceBundleFactory[2];
            factories[0] = getResourceBundleFactory(RESBUNDLE_EVENT_LOG);
            factories[1] = getResourceBundleFactory(RESBUNDLE_COMMON_STRINGS);
            diagLogger = new ASPNetDiagnosticLogger(eventSourceName, sitePath, new wing.util.CachedChainedResourceBundleFactory(factories));
            diagLogger.setLocale(getSystemLocale());
            diagLogger.setEventIDSource(getEventIdResourceBundle());
        }
        private wi.util.UTF8PropertyResourceBundle getEventIdResourceBundle()
        {
            // The file name comes from appSettings and is looked up under the "Config" resource
            // location.
            string fileName = System.Configuration.ConfigurationSettings.AppSettings[EVENT_ID_SOURCE_FILE_KEY];
            wi.util.UTF8PropertyResourceBundle bundle = null;
            java.io.InputStream stream = null;
            try
            {
                stream = getResourceStream("Config", fileName);
                if (stream != null)
                {
                    // The second argument to the bundle constructor is true.
                    bundle = new wi.util.UTF8PropertyResourceBundle(stream, true);
                }
                else
                {
                    // A missing stream is reported with a null exception, and the method returns
                    // null, so event IDs fall back to 0.
                    logEventIdBundleError(null);
                }
            }
            catch (java.io.IOException e)
            {
                logEventIdBundleError(e);
            }
            return bundle;
        }
        public override wing.Logger getDiagnosticLogger()
        {
            return this.diagLogger;
        }
        public override wing.util.ResourceBundleFactory getResourceBundleFactory(string bundleName)
        {
            // A null name would make an unusable cache key, so it is rejected up front.
            if (bundleName == null)
            {
                throw new java.lang.IllegalArgumentException("Bundle name cannot be null");
            }
            wi.util.WIResourceBundleFactory factory = null;
            // The lock covers only the map reads and writes. Building the factory and reading its
            // backup location happen outside it.
            lock (factoryCache)
            {
                factory = (wi.util.WIResourceBundleFactory)factoryCache.get(bundleName);
            }
            if (factory == null)
            {
                factory = new wi.util.WIResourceBundleFactory(bundleName, this);
                // The backup location is the configured common-languages path, read through
                // getConfigurationValue.
                factory.setBackupLocation(getConfigurationValue(COMMON_LANGUAGES_KEY));
                lock (factoryCache)
                {
                    factoryCache.put(bundleName, factory);
                }
            }
            return factory;
        }
        public virtual void setDiagnosticLoggerConfiguration(wi.config.DiagnosticLoggerConfiguration conf)
        {
            // This passes straight to the current logger. After reloadDiagnosticLogger, the new
            // logger needs this call again.
            diagLogger.setDiagnosticLoggerConfiguration(conf);
        }
        public override void overrideSystemLocale(java.util.Locale locale)
        {
            base.overrideSystemLocale(locale);
            // The logger's locale is updated after the base class has taken the new locale.
            diagLogger.setLocale(locale);
        }
        public virtual void clearBundleFactoryCache()
        {
            // A new map replaces the old one. The current logger's chained factory still holds the
            // factories it was built with until reloadDiagnosticLogger runs.
            factoryCache = new java.util.HashMap();
        }
        private void logEventIdBundleError(java.io.IOException ioe)
        {
            // The warning names "web.config" as its argument and attaches the I/O exception when
            // there is one.
            diagLogger.log(wing.MessageType.WARNING, new wing.util.LocalizableString(diagLogger.getResourceBundleFactory(), MSGKEY_NO_EVENT_LOG_IDS, (object)"web.config"), ioe);
        }
    }
}
