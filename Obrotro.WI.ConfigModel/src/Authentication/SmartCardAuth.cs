
/*
 * Smart-card logon method. UpdateFromClientConfig copies the client's SmartcardPrompt flag into
 * Enabled and reports whether the stored value changed.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public class SmartCardAuth : AuthMethod
    {
        public SmartCardAuth(AuthenticationConfiguration parent) : base(parent) {}


        public override bool UpdateFromClientConfig(PNAClientConfiguration clientConfig, PNAConfiguration owner)
        {
            bool oldValue = this.Enabled;

            this.Enabled = clientConfig.LogonConfig.SmartcardPrompt.Enabled;
                      
            return (this.Enabled != oldValue);
        }
    }
}
