/*
 * Defines a request whose getAllResources yields a ResourceInfo array, which is the parameter type
 * of PNAgentService.generateEnumerationResponse, so one call's result can feed the other.
 */
namespace com.obrotro.wing.pnagent {
    
    
    [com.ms.vjsharp.cor.JavaInterface()]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/pnagent/Request;")]
    public interface EnumerationRequest : Request {
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUnavailableException;")]
        com.obrotro.wing.webpn.ResourceInfo[] getAllResources();
        
        com.obrotro.authentication.tokens.AccessToken getAccessToken();
    }
}
