/*
 * Adapts a core Source to the MPSFarm contract by forwarding each call to it. Apart from getName,
 * each method first casts the source to the capability interface the call needs: token validation,
 * identity lookup, password change or account format conversion. It then returns the source's
 * answer unchanged. The wrapped object must therefore implement those interfaces for the matching
 * calls to succeed.
 */
namespace com.obrotro.wing.webpnimpl {
    /// <summary>
    ///<para> Concrete implementation of MPSFarm, this class is a true
    /// wrapper of a Source.</para>
    ///</summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/webpn/MPSFarm;")]
    [com.ms.vjsharp.cor.JavaFlags(48)]
    public sealed class MPSFarmImpl : com.obrotro.wing.webpn.MPSFarm {
        /// <summary>
        /// The only state: it is set once in the constructor and never replaced.
        /// </summary>
        private com.obrotro.wing.core.Source source;
        
        /// <summary>
        /// Only the null case is checked here. Whether the source supports a given capability is
        /// found out only when a method casts it.
        /// </summary>
        public MPSFarmImpl(com.obrotro.wing.core.Source source) {
            if ((object)source == null) {
                throw new java.lang.IllegalArgumentException("source must be non-null");
            }
            this.source = source;
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wing/SourceIOException;")]
        public AccessTokenValidity checkAccessTokenWithExpiry(com.obrotro.authentication.tokens.AccessToken token) {
            // If the source lacks the interface, this cast throws InvalidCastException. Any
            // SourceIOException raised by the source passes straight through to the caller.
            return ((AccessTokenValidator)source).checkAccessTokenWithExpiry(token);
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wing/SourceIOException;")]
        public AccessTokenValidity checkAccessTokenWithAccountInfo(com.obrotro.authentication.tokens.SIDBasedToken token) {
            return ((AccessTokenValidator)source).checkAccessTokenWithAccountInfo(token);
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wing/SourceIOException;")]
        public void fillInUserIdentityInfo(com.obrotro.authentication.tokens.SIDBasedToken token) {
            ((IdentityInfoRequester)source).fillInUserIdentityInfo(token);
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wing/SourceIOException;")]
        public com.obrotro.wing.types.ChangePasswordResult changePassword(com.obrotro.authentication.tokens.AccessToken token, string oldPassword, string newPassword) {
            return ((PasswordChanger)source).changePassword(token, oldPassword, newPassword);
        }
        
        /// <summary>
        /// The one call that needs no capability cast, so it works for any Source.
        /// </summary>
        public string getName() {
            return source.getName();
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wing/SourceIOException;")]
        public java.util.Map getFullAccountInfo(java.util.Collection accountInfos) {
            return ((AccountFormatConverter)source).getFullAccountInfo(accountInfos);
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
