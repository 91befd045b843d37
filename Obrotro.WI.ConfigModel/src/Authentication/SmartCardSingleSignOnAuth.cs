


/*
 * Smart-card single sign-on method. UpdateFromClientConfig copies the client's
 * SmartcardSingleSignOn flag into Enabled and reports whether the stored value changed.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public class SmartCardSingleSignOnAuth : IntegratedAuth
    {
        public SmartCardSingleSignOnAuth(AuthenticationConfiguration parent) : base(parent) {}

        public override bool UpdateFromClientConfig(PNAClientConfiguration clientConfig, PNAConfiguration owner)
        {
            bool oldValue = this.Enabled;

            this.Enabled = clientConfig.LogonConfig.SmartcardSingleSignOn.Enabled;

            return (this.Enabled != oldValue);
        }        
    }
}
