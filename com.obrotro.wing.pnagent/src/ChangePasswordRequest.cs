/*
 * Declares a change-password request that performs the change, returns response text and reports
 * on its access token. Unlike the other request types, it does not extend Request, so it has no
 * RequestContext.
 */
namespace com.obrotro.wing.pnagent {
    
    
    [com.ms.vjsharp.cor.JavaInterface()]
    public interface ChangePasswordRequest {
        
        /// <summary>
        /// Three of its members declare that they may throw SourceIOException;
        /// getChangePasswordResponse declares none.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wing/SourceIOException;")]
        com.obrotro.wing.types.ChangePasswordResult changePassword();
        
        string getChangePasswordResponse();
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wing/SourceIOException;")]
        com.obrotro.authentication.tokens.AccessToken getAccessToken();
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wing/SourceIOException;")]
        bool isAccessTokenExpired();
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wing/SourceIOException;")]
        bool isAccessTokenValid();
    }
}
