/*
 * An exception for registry failures that carries an optional cause and the key path involved; its
 * message is always "Error accessing the registry".
 */
namespace com.obrotro.wi.install.registry {
    using System;
    
    
    public class RegistryAccessException : java.lang.Exception {
        
        private System.Exception rootCause;
        
        private string keyPath;
        
        public RegistryAccessException() : 
                base("Error accessing the registry") {
            this.rootCause = null;
            this.keyPath = null;
        }
        
        /// <summary>
        /// Chains to the no-argument constructor to get that message, then stores both values.
        /// After the no-argument form, both getters return null.
        /// </summary>
        public RegistryAccessException(System.Exception rootCause, string keyPath) : 
                this() {
            this.rootCause = rootCause;
            this.keyPath = keyPath;
        }
        
        public virtual System.Exception getRootCause() {
            return this.rootCause;
        }
        
        public virtual string getKeyPath() {
            return this.keyPath;
        }
        
        public override object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            object result = base.MemberwiseClone();
            return result;
        }
    }
}
