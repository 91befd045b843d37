/*
 * Keeps one shared OutputWriter in a static field and, by default, sends text to
 * java.lang.System.out. Subclasses can override the virtual write methods and be installed with
 * setOutputWriter, so code that fetches the writer through getOutputWriter writes wherever that
 * subclass sends it.
 */
namespace com.obrotro.wi.install {
    public class OutputWriter {
        
        /// <summary>
        /// Stays null until setOutputWriter is called, and getOutputWriter returns it as it is.
        /// </summary>
        private static OutputWriter outputWriter;
        
        public static void setOutputWriter(com.obrotro.wi.install.OutputWriter newOutputWriter) {
            outputWriter = newOutputWriter;
        }
        
        public static com.obrotro.wi.install.OutputWriter getOutputWriter() {
            return outputWriter;
        }
        
        public OutputWriter() {
        }
        
        public virtual void write(string output) {
            java.lang.System.@out.print(output);
        }
        
        public virtual void writeLine() {
            java.lang.System.@out.println();
        }
        
        public virtual void writeLine(string output) {
            java.lang.System.@out.println(output);
        }
        
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            object result = base.MemberwiseClone();
            return result;
        }
        
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
