using System;
using System.Diagnostics;
using System.IO;

namespace Obrotro.DeliveryServices.Diagnostics
{
    /// <summary>
    /// Represents the core mechanism to trace to a file.
    /// </summary>
    /// <remarks>
    /// Do NOT use StartTrace/EndTrace with FileTracerWrapper. FileTracerWrapper does that in its constructor/destructor.
    /// To use with FileTracerWrapper, just instantiate FileTracerWrapper - no need to use this class directly.
    /// Use StartTrace/EndTrace only in cases where you absolutely cannot use FileTracerWrapper.
    /// </remarks>
    public class FileTracer
    {
        /// <summary>
        /// Keep track of <see cref="TextWriterTraceListener"/> object
        /// </summary>
        protected TextWriterTraceListener _traceToFile;
        
        /// <summary>
        /// Keep track of path being traced
        /// </summary>
        protected string filePath;
        
        /// <summary>
        /// The category of the trace
        /// </summary>
        /// <remarks>
        /// If not specified, it will default to a value of "&lt;Unknown&gt;"
        /// </remarks>
        protected string Category = "<Unknown>";
        
        /// <summary>
        /// Constructs the FileTracer with the given path and category
        /// </summary>
        /// <param name="path">The file path to trace to</param>
        /// <param name="category">The category of the trace</param>
        public FileTracer(string path, string category)
        {
            // A null or empty category keeps the "<Unknown>" default, so every line this tracer
            // writes carries some category.
            Category = !String.IsNullOrEmpty(category) ? category : Category;
            // The path is not checked here; a null path makes StartTrace do nothing, and other bad
            // paths only fail when StartTrace creates the file.
            filePath = path;
        }

        /// <summary>
        /// Attaches to the "logFile" <see cref="TraceListener"/>
        /// </summary>
        /// <remarks>
        /// Do NOT use in conjunction with <see cref="FileTracerWrapper"/>.  <see cref="FileTracerWrapper"/> takes care of
        /// starting and ending the trace to the file.  Use <see cref="FileTracer.StartTrace"/> and
        /// <see cref="FileTracer.EndTrace"/> only in circumstances where you absolutely cannot use <see cref="FileTracerWrapper"/>.
        /// </remarks>
        public void StartTrace()
        {
            try
            {
                // With no path no listener is created, so _traceToFile stays null and EndTrace
                // skips the cleanup.
                if (filePath != null)
                {
                    // File.Create truncates an existing file, so each StartTrace on the same path
                    // starts the log over.
                    Stream stream = File.Create(filePath);
                    _traceToFile = new TextWriterTraceListener(stream);
                    // The listener goes both to the global Trace listeners and to every registered
                    // Tracer, so plain Trace output and TraceSource output both reach the file.
                    Trace.Listeners.Add(_traceToFile);
                    // Only tracers registered at this moment get the listener; a Tracer created
                    // later through GetTracer does not write to this file.
                    TracerManager.AttachTraceListener(_traceToFile);

                    // Output the date and time the file opened so Dev has a timestamp
                    DateTime now = DateTime.Now;
                    // Written after the listener is attached so the opening timestamp is the first
                    // line in the file.
                    Trace.WriteLine(now.ToLongDateString() + " " + now.ToLongTimeString(), Category);
                }
            }
            catch (Exception e)
            {
                // Failures are written to the remaining listeners rather than thrown, so a bad
                // path never stops the caller; the trace is simply not started.
                Trace.WriteLine(String.Format("StartTrace failed: {0}", e.Message));
                Trace.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Dettaches the "logFile" <see cref="TraceListener"/>
        /// </summary>
        /// <remarks>
        /// <para>
        /// Do NOT use in conjunction with <see cref="FileTracerWrapper"/>.  <see cref="FileTracerWrapper"/> takes care of
        /// starting and ending the trace to the file.  Use <see cref="StartTrace"/> and <see cref="EndTrace"/> 
        /// only in circumstances where you absolutely cannot use <see cref="FileTracerWrapper"/>.
        /// </para>
        /// <para>You must call this method anytime StartTrace was called to ensure the data is flushed to the file.</para>
        /// </remarks>
        public void EndTrace()
        {
            try
            {
                DateTime now = DateTime.Now;
                // Written before the listener is removed so the closing timestamp still reaches
                // the file.
                Trace.WriteLine("Ended at " + now.ToLongDateString() + " " + now.ToLongTimeString(), Category);

                // Before closing the file, the trace must output to the file...
                Trace.Flush();

                // Clean up the trace
                if (_traceToFile != null)
                {
                    // Detaching from the tracers comes before Close so no Tracer writes to a
                    // closed listener. The listener added to Trace.Listeners in StartTrace is
                    // removed here as well.
                    TracerManager.DetachTraceListener(_traceToFile);
                    Trace.Listeners.Remove(_traceToFile);
                    // Flush before Close so buffered output is written before the stream is
                    // released.
                    _traceToFile.Flush();
                    _traceToFile.Close();
                }
            }
            catch (Exception e)
            {
                // As in StartTrace, errors are traced rather than thrown, so Dispose in a using
                // block never raises from here.
                Trace.WriteLine(String.Format("EndTrace error: {0}", e.Message));
                Trace.WriteLine(e.StackTrace);
            }
        }
    }
}
