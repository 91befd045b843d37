using System;
using System.Diagnostics;
using System.Configuration;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Obrotro.DeliveryServices.Diagnostics
{
    /// <summary>
    /// A helper class that manage <see cref="Tracer"/> instances
    /// </summary>
    public static class TracerManager
    {
        #region Constants

        /// <summary>
        /// The configuration section containing tracer configuration
        /// </summary>
        private const String SYSTEM_DIAGNOSTICS_SECTION = "system.diagnostics";

        /// <summary>
        /// The configuration section within the tracer configuration containing dynamically added sources
        /// </summary>
        private const String SOURCES_COLLECTION = "sources";

        /// <summary>
        /// The "name" attribute identifier
        /// </summary>
        private const String NAME_ATTRIBUTE = "name";

        #endregion

        #region Member Variables

        /// <summary>
        /// The conglomerate of <see cref="Tracer"/> instances contained by the <see cref="TracerManager"/>
        /// </summary>
        static private readonly Dictionary<String, Tracer> tracers;

        /// <summary>
        /// The prefix used on all Dynamic Sources, so they are easily sortable and identifiable
        /// </summary>
        static public readonly string OBROTRO_PREFIX;

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Constructs the <see cref="TracerManager"/>
        /// </summary>
        static TracerManager()
        {
            // Set before the config is read, since AddTraceSourceFromConfig keeps only sources
            // whose names start with this prefix.
            OBROTRO_PREFIX = "ObrotroDeliveryServices:";
            // create a case-insensitive dictionary, since this is what Trace Sources use
            TracerManager.tracers = new Dictionary<String, Tracer>(StringComparer.OrdinalIgnoreCase);

            // By default, .Net expects the TraceSources to be a named part of the System.Diagnostics configuration.
            // Therefore, we have to read that information manually, if we are to maintain a completely dynamic
            // set of <see cref="Tracer"/>s and not bootstrap the setting of TraceSources.
            AddTraceSourcesFromConfig();
        }
        #endregion

        #region Methods/Properties

        /// <summary>
        /// Gets a <see cref="Tracer"/> for the specified tracer name, and if not already registered in the <see cref="TracerManager"/>, 
        /// creates and registers a <see cref="Tracer"/> instance for the given name.
        /// </summary>
        /// <param name="tracerName">The tracer name.</param>
        /// <returns>A <see cref="Tracer"/> instance that provides tracing services.</returns>
        static public Tracer GetTracer(String tracerName)
        {
            // An empty name is rejected too, though the exception reports it as null.
            if (String.IsNullOrEmpty(tracerName))
            {
                throw new ArgumentNullException("tracerName");
            }

            Tracer requestedTracer;
            lock(TracerManager.tracers)
            {
                // The dictionary ignores case, so "a" and "A" give the same Tracer; the first name
                // used keeps its casing.
                if (TracerManager.tracers.ContainsKey(tracerName))
                {
                    requestedTracer = TracerManager.tracers[tracerName];
                }
                else
                {
                    // A new Tracer has only the listeners TraceSource sets up for its name; file
                    // listeners attached earlier are not added.
                    requestedTracer = new Tracer(tracerName);
                    TracerManager.tracers.Add(tracerName, requestedTracer);
                }
            }

            return requestedTracer;
        }

        /// <summary>
        /// Gets a read-only collection of <see cref="Tracer"/>s that belong to the <see cref="TracerManager"/>
        /// </summary>
        /// <value>A collection of <see cref="Tracer"/> instances.</value>
        static public IEnumerable<Tracer> Tracers
        {
            get
            {
                // The values are copied into a list, so later registrations do not change the
                // returned collection. The copy is taken without the tracers lock.
                IList<Tracer> tracerList = new List<Tracer>(TracerManager.tracers.Values);
                return new ReadOnlyCollection<Tracer>(tracerList);
            }
        }

        /// <summary>
        /// Registers a <see cref="TraceListener"/> with every <see cref="Tracers"/> 
        /// </summary>
        /// <param name="listener">The <see cref="TraceListener"/></param>
        static public void AttachTraceListener(TraceListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException("listener");
            }

            if (TracerManager.tracers != null)
            {
                // Walks the dictionary without its lock, so a concurrent GetTracer that adds a
                // Tracer can make this enumeration throw.
                foreach (Tracer tracer in TracerManager.tracers.Values)
                {
                    // The Contains check keeps one listener from being added twice to the same
                    // Tracer, so repeated attaches do not duplicate output.
                    if (tracer != null &&
                        tracer.Listeners != null &&
                        !tracer.Listeners.Contains(listener))
                    {
                        lock (tracer.Listeners)
                        {
                            tracer.Listeners.Add(listener);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes a <see cref="TraceListener"/> from every <see cref="Tracers"/> 
        /// </summary>
        /// <param name="listener">The <see cref="TraceListener"/></param>
        static public void DetachTraceListener(TraceListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException("listener");
            }

            if (TracerManager.tracers != null)
            {
                foreach (Tracer tracer in TracerManager.tracers.Values)
                {
                    // Tracers that never had the listener are skipped, so detaching an unknown
                    // listener does nothing.
                    if (tracer != null &&
                        tracer.Listeners != null &&
                        tracer.Listeners.Contains(listener))
                    {
                        lock (tracer.Listeners)
                        {
                            tracer.Listeners.Remove(listener);
                        }
                    }
                }
            }
        }

        private static void AddTraceSourcesFromConfig()
        {
            // Reads the standard system.diagnostics section; if it is missing or not a
            // ConfigurationSection, no tracers are preloaded.
            ConfigurationSection configSection = ConfigurationManager.GetSection(SYSTEM_DIAGNOSTICS_SECTION) as ConfigurationSection;
            if (configSection != null)
            {
                // The "sources" collection is reached through ElementInformation, as the section's
                // own type is not referenced here.
                PropertyInformation propInfo = configSection.ElementInformation.Properties[SOURCES_COLLECTION];
                if (propInfo != null)
                {
                    ConfigurationElementCollection sources = propInfo.Value as ConfigurationElementCollection;
                    if (sources != null)
                    {
                        // The lock keeps GetTracer from adding entries while the configured
                        // sources are registered.
                        lock (tracers)
                        {
                            foreach (object source in sources)
                            {
                                AddTraceSourceFromConfig(source as ConfigurationElement);
                            }
                        }
                    }
                }
            }
        }

        private static void AddTraceSourceFromConfig(ConfigurationElement sourceElement)
        {
            if (sourceElement != null)
            {
                PropertyInformation propInfo = sourceElement.ElementInformation.Properties[NAME_ATTRIBUTE];
                if (propInfo != null)
                {
                    string tracerName = propInfo.Value as string;
                    // Sources without the prefix are ignored, so only this product's sources get
                    // preloaded. The prefix test is case-sensitive, while dictionary lookup is
                    // not.
                    if (!String.IsNullOrEmpty(tracerName) && 
                        tracerName.StartsWith(OBROTRO_PREFIX, StringComparison.Ordinal))
                    {
                        Tracer tracer = new Tracer(tracerName);
                        // If two configured names differ only in case, only the first is kept; the
                        // duplicate Tracer built just above is discarded.
                        if (!tracers.ContainsKey(tracerName))
                        {
                            tracers.Add(tracerName, tracer);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
