/*
 * Checked exception declared by every parse method of PNAgentService; it carries only a message.
 */
namespace com.obrotro.wing.pnagent {
    
    
    public class InvalidProtocolException : java.lang.Exception {
        
        public InvalidProtocolException(string msg) : 
                base(msg) {
        }
        
        /// <summary>
        /// ObjectImpl.clone is called before the shallow copy is made, and
        /// CloneNotSupportedException is declared as possibly thrown.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public override object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
