/*
 * Defines a launch request that resolves a target resource, launches it from the given parameters
 * and converts launch information into ICA or RAD file objects. It also exposes a template file
 * name, client types and a resource id.
 */
namespace com.obrotro.wing.pnagent {
    
    
    [com.ms.vjsharp.cor.JavaInterface()]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/pnagent/Request;")]
    public interface LaunchRequest : Request {
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUnavailableException;com/obrotro/wing/NoSuchResourceException;")]
        com.obrotro.wing.webpn.ResourceInfo getTarget();
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/AccessTokenException;com/obrotro/wing/ResourceUseException;com/obrotro/wing/NoSuchResourceException;")]
        CommonAppLaunchInfo launchApp(AppLaunchParams appLaunchParams);
        
        /// <summary>
        /// Takes a defaults ICAFile and an overrides ICAFile along with the launch info; how they
        /// are combined is left to the implementation.
        /// </summary>
        ICAFile convertToICAFile(
                    AppLaunchInfo launchInfo, 
                    ICAFile defaults, 
                    ICAFile overrides);
        
        RADFile convertToRADFile(StreamedAppLaunchInfo launchInfo);
        
        string getICATemplateFileName();
        
        java.util.Set getClientTypes();
        
        string getResourceId();
    }
}
