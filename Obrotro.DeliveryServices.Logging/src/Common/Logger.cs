/*
 * Static front door for logging that forwards calls to whichever ILogger was last assigned to
 * LogProvider. Public overloads take signed short ids, reject negatives, cast them to ushort and
 * call the matching private overload. Each private overload reads the provider once, fills in
 * default severity or a null exception, and passes everything to ILogger.Log. When no provider is
 * set, calls do nothing and raise no error.
 */
using System;
using System.Diagnostics;

namespace Obrotro.DeliveryServices.Logging.Common
{
    using Interfaces;
    
    public static class Logger
    {
        /// <summary>
        /// Checking for negatives before the cast keeps ids in 0..32767, so the cast preserves the
        /// value; without the check, -1 would silently become 65535.
        /// </summary>
        public static void Log(short eventId, short categoryId, MessageType severity, Exception ex, string messageKey, params object[] parameters)
        {
            if (eventId < 0)
            {
                throw new ArgumentOutOfRangeException("eventId");
            }
            if (categoryId < 0)
            {
                throw new ArgumentOutOfRangeException("categoryId");
            }

            Log((ushort)eventId, (ushort)categoryId, severity, ex, messageKey, parameters);
        }

        public static void Log(short eventId, short categoryId, MessageType severity, string messageKey, params object[] parameters)
        {
            if (eventId < 0)
            {
                throw new ArgumentOutOfRangeException("eventId");
            }
            if (categoryId < 0)
            {
                throw new ArgumentOutOfRangeException("categoryId");
            }

            Log((ushort)eventId, (ushort)categoryId, severity, messageKey, parameters);
        }

        /// <summary>
        /// No severity is given here, so the message is logged as ERROR with no exception attached.
        /// </summary>
        public static void Log(short eventId, short categoryId, string messageKey, params object[] parameters)
        {
            if (eventId < 0)
            {
                throw new ArgumentOutOfRangeException("eventId");
            }
            if (categoryId < 0)
            {
                throw new ArgumentOutOfRangeException("categoryId");
            }

            Log((ushort)eventId, (ushort)categoryId, messageKey, parameters);
        }

        public static void Log(short eventId, short categoryId, Exception ex, string messageKey, params object[] parameters)
        {
            if (eventId < 0)
            {
                throw new ArgumentOutOfRangeException("eventId");
            }
            if (categoryId < 0)
            {
                throw new ArgumentOutOfRangeException("categoryId");
            }

            Log((ushort)eventId, (ushort)categoryId, ex, messageKey, parameters);
        }
        
        // The source of log messages - this is the static ILogger object that was set previously
        private static readonly object loggerLock = new object();
        /// <summary>
        /// Shared by all callers; it stays null until LogProvider is assigned, and while it is null
        /// every Log call is dropped.
        /// </summary>
        private static ILogger logger = null;
        public static ILogger LogProvider
        {
            // A non-null provider is returned without locking; only when the field reads null is
            // it read again under the lock.
            get
            {
                ILogger loggerReference;
                if (logger == null)
                    lock (loggerLock)
                    {
                        loggerReference = logger;

                    }
                else
                {
                    return logger;
                }
                return loggerReference;
            }
            set
            {
                lock (loggerLock)
                {
                    // The trace line is written before the assignment, so the text it shows is the
                    // provider being replaced, not the new one.
                    Trace.WriteLine("SetLogProvider called to set new static logger: " + logger);
                    logger = value;
                }
            }
        }

        private static void Log(ushort eventId, ushort categoryId, MessageType severity, Exception ex, string messageKey, params object[] parameters)
        {
            // Copying the provider into a local makes the null check and the call use the same
            // reference, even if the setter runs on another thread in between.
            ILogger temp = LogProvider;
            if (temp != null)
                temp.Log(eventId, categoryId, severity, ex, messageKey, parameters);
        }

        /// <summary>
        /// Overloads with no exception argument pass null, which LoggerImpl turns into an empty
        /// exception text.
        /// </summary>
        private static void Log(ushort eventId, ushort categoryId, MessageType severity, string messageKey, params object[] parameters)
        {
            ILogger temp = LogProvider;
            if (temp != null)
                temp.Log(eventId, categoryId, severity, null, messageKey, parameters);
        }

        private static void Log(ushort eventId, ushort categoryId, string messageKey, params object[] parameters)
        {
            ILogger temp = LogProvider;
            if (temp != null)
                temp.Log(eventId, categoryId, MessageType.ERROR, null, messageKey, parameters);
        }

        private static void Log(ushort eventId, ushort categoryId, Exception ex, string messageKey, params object[] parameters)
        {
            ILogger temp = LogProvider;
            if (temp != null)
                temp.Log(eventId, categoryId, MessageType.ERROR, ex, messageKey, parameters);
        }
    }
}
