using System;

namespace Obrotro.DeliveryServices.Diagnostics
{
    /// <summary>
    /// Helper class that provides a <see cref="IDisposable"/> implementation to trace to a file.  
    /// This is better support for using the <c>using</c> statement rather than using <see cref="FileTracer"/>.
    /// </summary>
    /// <remarks>
    /// You should always use this class instead of <see cref="FileTracer"/> unless you absolutely must for some reason.
    /// </remarks>
    public class FileTracerWrapper : IDisposable
    {
        /// <summary>
        /// Local <see cref="FileTracer"/>
        /// </summary>
        protected FileTracer fileTracer;

        /// <summary>
        /// Constructs the FileTracerWrapper with the given path and category
        /// </summary>
        /// <param name="path">The file path to trace to</param>
        /// <param name="category">The category of the trace</param>
        public FileTracerWrapper(string path, string category)
        {
            // Tracing starts in the constructor, so a using block covers exactly the span to
            // trace.
            fileTracer = new FileTracer(path, category);
            fileTracer.StartTrace();
        }

        /// <summary>
        /// Constructs the FileTracerWrapper with the given <see cref="FileTracer"/>
        /// </summary>
        /// <param name="tracer">The <see cref="FileTracer"/> to use</param>
        public FileTracerWrapper(FileTracer tracer)
        {
            // A null tracer is allowed; the wrapper then does nothing on construction or Dispose.
            fileTracer = tracer;
            if (fileTracer != null) {
                // The given tracer must not already be started, or it would be started twice and
                // overwrite its own file.
                fileTracer.StartTrace();
            }
        }

        /// <summary>
        /// Ends the file tracing
        /// </summary>
        public void Dispose()
        {
            // Clearing the field afterwards makes a second Dispose a no-op, so EndTrace runs at
            // most once.
            if (fileTracer != null) {
                fileTracer.EndTrace();
            }
            fileTracer = null;
        }
    }
}
