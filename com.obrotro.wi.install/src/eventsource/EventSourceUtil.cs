namespace com.obrotro.wi.install.eventsource 
{
	using System;
	using java.lang;
	using java.io;
	using java.util;
	using EventLog = System.Diagnostics.EventLog;
	using com.obrotro.wi.install;
	using com.obrotro.wi.install.logging;

	/// <summary> <P> This class assists in performing operations related to Windows
	/// event source handling.</P>
	/// 
	/// </summary>
	public class EventSourceUtil
	{
		private const System.String EVENT_LOG = "Application";

		/// <summary> <P>Create event sources for the "Application" log.</P>
		/// </summary>
		/// <throws>  SiteLibException If errors occur while setting things up </throws>
        public static void  createEventSources()
		{
			// Both sources are registered against the "Application" log. If either one fails, a
			// SiteLibException is thrown and the second source is not attempted.
			createEventSource("Obrotro Web Interface");
			createEventSource("XenApp Services");
		}

		/// <summary> <P>Delete the event sources for the "Application" log.</P>
		/// </summary>
        public static void deleteEventSources()
        {
			// Each delete only logs a warning on failure, so the second source is always attempted
			// even if the first one could not be removed.
			deleteEventSource("Obrotro Web Interface");
            deleteEventSource("XenApp Services");
		}

		/// <summary> <P>Create a specified event source.</P>
		/// </summary>
		/// <param name="eventSourceName">Source to create.
		/// </param>
		/// <throws>  SiteLibException </throws>
		/// <summary>            If errors occur while setting things up
		/// </summary>
		private static void  createEventSource(System.String eventSourceName)
		{
			Logger logger = Logger.getLogger();
			logger.log(Class.FromType(typeof(EventSourceUtil)), "Creating event source: " + eventSourceName, MessageSeverity.INFO);
			
			try
			{
				try
				{
					// An ArgumentException here is treated as the source already existing. Any
					// other exception skips the retry and goes straight to the outer handler.
					EventLog.CreateEventSource(eventSourceName, EVENT_LOG);
				}
				catch (System.ArgumentException e)
				{
					// Most likely the event source already existed
					logger.log(Class.FromType(typeof(EventSourceUtil)), "Event source creation failed with: " + e.Message + " ; deleting and retrying", MessageSeverity.WARNING);
					
					// Because `CreateEventSource` is flaky we first try to delete
					// existing event source, but do not fail if this fails
					try
					{
	                    // A failure to delete is swallowed on purpose. The create call that
	                    // follows is the one whose failure counts.
	                    EventLog.DeleteEventSource(eventSourceName);
					}
	                catch (System.Exception ex) 
					{
	                }
					
					// Try to create event source again
					EventLog.CreateEventSource(eventSourceName, EVENT_LOG);
				}
			}
			catch (System.Exception ex)
			{
				// This wraps a failure from either the first create or the retry, keeping only the
				// message text.
				throw new SiteLibException(SiteLibException.EVENT_SOURCE_CREATE_FAILED, ex.Message);
			}
		}

		/// <summary> <P>Delete the a specified event source.</P>
		/// </summary>
		/// <param name="eventSourceName">Source to delete.
		/// </param>
		private static void  deleteEventSource(System.String eventSourceName)
		{
			Logger logger = Logger.getLogger();
			logger.log(Class.FromType(typeof(EventSourceUtil)), "Deleting event source: " + eventSourceName, MessageSeverity.INFO);
			
			try
			{
                // Deleting a source that does not exist throws. The exception is logged and
                // ignored, so uninstall can be run repeatedly.
                EventLog.DeleteEventSource(eventSourceName);
			}
			catch (System.Exception ex)
			{
				logger.log(Class.FromType(typeof(EventSourceUtil)), "Warning: error deleting event source: " + ex.Message + " ; continuing", MessageSeverity.WARNING);
			}
		}
	}
}
