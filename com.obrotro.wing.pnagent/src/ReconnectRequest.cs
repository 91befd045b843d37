/*
 * Defines a request for reconnectable sessions. Its SessionInfo array is the parameter type of
 * PNAgentService.generateReconnectResponse.
 */
namespace com.obrotro.wing.pnagent {
    
    
    [com.ms.vjsharp.cor.JavaInterface()]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/pnagent/Request;")]
    public interface ReconnectRequest : Request {
        
        /// <summary>
        /// The only request property with a setter, so it can be changed after parsing.
        /// </summary>
        bool getIncludeActiveSessions();
        
        void setIncludeActiveSessions(bool value);
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUnavailableException;")]
        com.obrotro.wing.webpn.SessionInfo[] getReconnectableSessions();
        
        com.obrotro.authentication.tokens.AccessToken getAccessToken();
    }
}
