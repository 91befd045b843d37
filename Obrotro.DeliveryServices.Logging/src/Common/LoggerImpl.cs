/*
 * ILogger implementation that turns a message key into localised text, adds a text form of any
 * exception, wraps the result in a LogEvent and hands it to each registered consumer. Consumers
 * are added after construction and called in the order they were added.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obrotro.DeliveryServices.Logging.Interfaces;
using Obrotro.DeliveryServices.Localisation.Common;

namespace Obrotro.DeliveryServices.Logging.Common
{
    public class LoggerImpl : ILogger
    {
        private readonly Localiser localiser;
        /// <summary>
        /// Order of insertion is order of notification; duplicates are kept and would receive each
        /// event twice.
        /// </summary>
        private readonly List<ILogConsumer> consumers = new List<ILogConsumer>();

        public LoggerImpl(Localiser localiser)
        {
            if (localiser == null)
            {
                throw new ArgumentNullException("localiser");
            }

            this.localiser = localiser;
        }

        public void AddConsumer(ILogConsumer consumer)
        {
            if (consumer == null)
            {
                throw new ArgumentNullException("consumer");
            }

            consumers.Add(consumer);
        }

        public ILogConsumer[] Consumers
        {
            get
            {
                // Returns a copy, so callers cannot add or remove consumers through it.
                return consumers.ToArray();
            }
        }

        private const string NEW_LINE_DIVIDER = "\r\n";

        /// <summary>
        /// A consumer's exception is caught and ignored, so one failing consumer neither stops
        /// later consumers nor reaches the caller of Log.
        /// </summary>
        protected void OnLogEvent(LogEvent ev)
        {
            foreach (ILogConsumer consumer in consumers)
            {
                try
                {
                    consumer.LogMessageReceived(this, ev);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// For a null exception it returns an empty string. Otherwise it builds a block that starts
        /// with a line break, then writes the type name, the message, each Data entry and the stack
        /// trace, and then recurses into inner exceptions. For example, Data {"Order": 42} gives
        /// the line "Order: 42" between the message and the stack trace.
        /// </summary>
        protected static string CreateExceptionMessage(Exception ex)
        {
            if (ex == null)
            {
                return String.Empty;
            }

            StringBuilder builder = new StringBuilder();
            builder.Append(NEW_LINE_DIVIDER);
            builder.Append(ex.GetType().AssemblyQualifiedName);
            builder.Append(NEW_LINE_DIVIDER);
            builder.Append(ex.Message);
            builder.Append(NEW_LINE_DIVIDER);

            if ((ex.Data != null) && (ex.Data.Keys.Count > 0))
            {
                foreach (object key in ex.Data.Keys)
                {
                    // Entries with a null key or null value are skipped rather than printed.
                    if (key != null)
                    {
                        object value = ex.Data[key];
                        if (value != null)
                        {
                            builder.Append(key.ToString());
                            builder.Append(": ");
                            builder.Append(value.ToString());
                            builder.Append(NEW_LINE_DIVIDER);
                        }
                    }
                }
            }

            builder.Append(ex.StackTrace);
            builder.Append(NEW_LINE_DIVIDER);

            // Inner exceptions are appended after the outer one, so the chain reads from outermost
            // to innermost.
            if (ex.InnerException != null)
            {
                builder.Append(CreateExceptionMessage(ex.InnerException));
            }

            return builder.ToString();
        }

        #region ILogger Members

        public void Log(ushort eventId, ushort categoryId, MessageType severity, Exception ex, string messageKey, params object[] parameters)
        {
            // The exception text is appended directly to the localised message; with no exception
            // the message alone is sent.
            LogEvent ev = new LogEvent(this.localiser.GetString(messageKey, parameters) + LoggerImpl.CreateExceptionMessage(ex), severity, categoryId, eventId);
            OnLogEvent(ev);
        }
        #endregion
    }
}
