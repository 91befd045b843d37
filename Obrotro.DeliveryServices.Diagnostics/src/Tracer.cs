using System.Diagnostics;

namespace Obrotro.DeliveryServices.Diagnostics
{
    /// <summary>
    /// Represents a tracer (for diagnostics) that adheres to .Net standards
    /// </summary>
    public class Tracer : TraceSource
    {
        /// <summary>
        /// Constructs the <see cref="Tracer"/> with the given name
        /// </summary>
        /// <param name="name">The name of the <see cref="Tracer"/></param>
        public Tracer(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Determines if the <see cref="Tracer"/> is to trace errors.
        /// </summary>
        /// <value><c>true</c> if tracing errors; otherwise, <c>false</c></value>
        public bool TraceError
        {
            // Each level check asks the source's Switch, so it follows the configured level;
            // callers can test it before building costly messages.
            get { return Switch.ShouldTrace(TraceEventType.Error); }
        }

        /// <summary>
        /// Determines if the <see cref="Tracer"/> is to trace warnings.
        /// </summary>
        /// <value><c>true</c> if tracing warnings; otherwise, <c>false</c></value>
        public bool TraceWarning
        {
            get { return Switch.ShouldTrace(TraceEventType.Warning); }
        }

        /// <summary>
        /// Determines if the <see cref="Tracer"/> is to trace informational messages.
        /// </summary>
        /// <value><c>true</c> if tracing informational messages; otherwise, <c>false</c></value>
        public bool TraceInfo
        {
            get { return Switch.ShouldTrace(TraceEventType.Information); }
        }

        /// <summary>
        /// Determines if the <see cref="Tracer"/> is to trace verbose messages.
        /// </summary>
        /// <value><c>true</c> if tracing verbose messages; otherwise, <c>false</c></value>
        public bool TraceVerbose
        {
            get { return Switch.ShouldTrace(TraceEventType.Verbose); }
        }

        /// <summary>
        /// Traces an information message using the currently configured <see cref="Tracer"/>
        /// </summary>
        /// <param name="message">The text of the information message.</param>
        /// <param name="args">An array of objects to write using message. If you do not
        /// specify a value for args, the parameters are copied into the debug
        /// message (unformatted).</param>
        public void WriteInformation(string message, params object[] args)
        {
            // Overloads without an id use event id 0.
            WriteInformation(0, message, args);
        }

        /// <summary>
        /// Traces an information message using the currently configured <see cref="Tracer"/>
        /// </summary>
        /// <param name="id">A numeric identifier for this event.</param>
        /// <param name="message">The text of the information message.</param>
        /// <param name="args">An array of objects to write using message. If you do not
        /// specify a value for args, the parameters are copied into the debug
        /// message (unformatted).</param>
		public void WriteInformation(int id, string message, params object[] args)
        {
            // TraceEvent formats the message with args and sends it to Listeners; the Switch
            // decides whether it is written.
            TraceMessage(TraceEventType.Information, id, message, args);
		}

        /// <summary>
        /// Traces a warning message using the currently configured <see cref="Tracer"/>
        /// </summary>
        /// <param name="message">The text of the information message.</param>
        /// <param name="args">An array of objects to write using message. If you do not
        /// specify a value for args, the parameters are copied into the debug
        /// message (unformatted).</param>
		public void WriteWarning(string message, params object[] args)
        {
            // Overloads without an id use event id 0.
            WriteWarning(0, message, args);
		}

        /// <summary>
        /// Traces a warning message using the currently configured <see cref="Tracer"/>
        /// </summary>
        /// <param name="id">A numeric identifier for this event.</param>
        /// <param name="message">The text of the information message.</param>
        /// <param name="args">An array of objects to write using message. If you do not
        /// specify a value for args, the parameters are copied into the debug
        /// message (unformatted).</param>
		public void WriteWarning(int id, string message, params object[] args)
        {
            TraceMessage(TraceEventType.Warning, id, message, args);
		}

        /// <summary>
        /// Traces an error message using the currently configured <see cref="Tracer"/>
        /// </summary>
        /// <param name="message">The text of the information message.</param>
        /// <param name="args">An array of objects to write using message. If you do not
        /// specify a value for args, the parameters are copied into the debug
        /// message (unformatted).</param>
		public void WriteError(string message, params object[] args)
        {
            // Overloads without an id use event id 0.
            WriteError(0, message, args);
		}

        /// <summary>
        /// Traces an error message using the currently configured <see cref="Tracer"/>
        /// </summary>
        /// <param name="id">A numeric identifier for this event.</param>
        /// <param name="message">The text of the information message.</param>
        /// <param name="args">An array of objects to write using message. If you do not
        /// specify a value for args, the parameters are copied into the debug
        /// message (unformatted).</param>
		public void WriteError(int id, string message, params object[] args)
        {
            // Error events pass a Switch set to Error or any more detailed level.
            TraceMessage(TraceEventType.Error, id, message, args);
        }
        /// <summary>
        /// Traces a verbose message using the currently configured <see cref="Tracer"/>
        /// </summary>
        /// <param name="message">The text of the information message.</param>
        /// <param name="args">An array of objects to write using message. If you do not
        /// specify a value for args, the parameters are copied into the debug
        /// message (unformatted).</param>
        public void WriteVerbose(string message, params object[] args)
        {
            // Overloads without an id use event id 0.
            WriteVerbose(0, message, args);
        }

        /// <summary>
        /// Traces a verbose message using the currently configured <see cref="Tracer"/>
        /// </summary>
        /// <param name="id">A numeric identifier for this event.</param>
        /// <param name="message">The text of the information message.</param>
        /// <param name="args">An array of objects to write using message. If you do not
        /// specify a value for args, the parameters are copied into the debug
        /// message (unformatted).</param>
        public void WriteVerbose(int id, string message, params object[] args)
        {
            // Verbose is the most detailed level here, so it is written only when the Switch
            // allows everything at or above Verbose.
            TraceMessage(TraceEventType.Verbose, id, message, args);
        }

        /// <summary>
        /// Without args the message is written as it is; only given args make it a format string.
        /// </summary>
        private void TraceMessage(TraceEventType eventType, int id, string message, object[] args)
        {
            if (args == null || args.Length == 0)
            {
                TraceEvent(eventType, id, message);
            }
            else
            {
                TraceEvent(eventType, id, message, args);
            }
        }
    }
}
