/*
 * Anonymous logon as an authentication method, switched on or off from the client logon settings.
 * UpdateFromClientConfig reports whether that changed its state.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public class AnonymousAuth : AuthMethod
    {
        public AnonymousAuth(AuthenticationConfiguration parent) :  base(parent) {}


        public override bool UpdateFromClientConfig(PNAClientConfiguration clientConfig, PNAConfiguration owner)
        {
            bool oldValue = this.Enabled;
            // The Enabled setter can ignore this assignment, so the result is false when the
            // setting could not be applied.
            this.Enabled = clientConfig.LogonConfig.Anonymous.Enabled;
            return (this.Enabled != oldValue);
        }
        
    }    
}
