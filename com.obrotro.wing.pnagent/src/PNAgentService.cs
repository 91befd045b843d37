/*
 * Service contract that turns request XML into typed request objects and turns results back into
 * response strings. A caller parses with one parse method, queries the returned request, and
 * passes its output to the matching generate method. getAllResources feeds
 * generateEnumerationResponse, and getReconnectableSessions feeds generateReconnectResponse. The
 * service is also an access token validator, an account format converter and an identity info
 * requester. It exposes accessors for a separate validator and a multi-farm auth mode.
 */
namespace com.obrotro.wing.pnagent {
    
    
    [com.ms.vjsharp.cor.JavaInterface()]
    [com.ms.vjsharp.cor.JavaInterfaces("3;com/obrotro/wing/AccessTokenValidator;com/obrotro/wing/AccountFormatConverter;com/obrotro/wing/IdentityInfoRequester;")]
    public interface PNAgentService : AccessTokenValidator, AccountFormatConverter, IdentityInfoRequester {
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/pnagent/InvalidProtocolException;")]
        EnumerationRequest parseEnumerationRequest(
                    string xml, 
                    com.obrotro.authentication.tokens.AccessToken token);
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/pnagent/InvalidProtocolException;")]
        ReconnectRequest parseReconnectRequest(
                    string xml, 
                    com.obrotro.authentication.tokens.AccessToken token);
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/pnagent/InvalidProtocolException;")]
        LaunchRequest parseLaunchRequest(
                    string xml, 
                    com.obrotro.authentication.tokens.AccessToken token);
        
        /// <summary>
        /// The only parse method without a token parameter, yet it still declares
        /// AccessTokenException.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/pnagent/InvalidProtocolException;")]
        ChangePasswordRequest parseChangePasswordRequest(string xml);
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/pnagent/InvalidProtocolException;")]
        DesktopControlRequest parseDesktopControlRequest(string xml, com.obrotro.authentication.tokens.AccessToken token);
        
        string generateEnumerationResponse(com.obrotro.wing.webpn.ResourceInfo[] resources);
        
        string generateReconnectResponse(com.obrotro.wing.webpn.SessionInfo[] sessions);
        
        string generateChangePasswordResponse(string error);
        
        /// <summary>
        /// The service itself extends AccessTokenValidator, but a separate validator can still be
        /// supplied here.
        /// </summary>
        void setAccessTokenValidator(AccessTokenValidator validator);
        
        Component getEngine();
        
        void setMultiFarmAuthMode(com.obrotro.wing.types.MultiFarmAuthMode authMode);
        
        com.obrotro.wing.types.MultiFarmAuthMode getMultiFarmAuthMode();
    }
}
