/*
 * Defines a request with a target resource and a response string, plus the RequestContext it
 * inherits from Request.
 */
namespace com.obrotro.wing.pnagent {
    
    
    [com.ms.vjsharp.cor.JavaInterface()]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/pnagent/Request;")]
    public interface DesktopControlRequest : Request {
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUnavailableException;com/obrotro/wing/NoSuchResourceException;")]
        com.obrotro.wing.webpn.ResourceInfo getTarget();
        
        /// <summary>
        /// getResponse declares ResourceUseException where getTarget declares
        /// ResourceUnavailableException, so the two calls can fail in different ways.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUseException;com/obrotro/wing/NoSuchResourceException;")]
        string getResponse();
    }
}
