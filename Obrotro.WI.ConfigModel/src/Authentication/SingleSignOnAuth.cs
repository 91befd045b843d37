
/*
 * Single sign-on logon method with a UseKerberos option that starts false. Its Enabled value
 * follows the client's SingleSignOn setting whenever the AuthMethod guard allows the change.
 */
namespace Obrotro.WI.ConfigModel.Authentication
{
    public class SingleSignOnAuth : IntegratedAuth
    {
        public SingleSignOnAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
            this.UseKerberos = false;
        }

        public bool UseKerberos { get; set; }

        public override bool UpdateFromClientConfig(PNAClientConfiguration clientConfig, PNAConfiguration owner)
        {
            bool oldValue = this.Enabled;
            this.Enabled = clientConfig.LogonConfig.SingleSignOn.Enabled;
            return (this.Enabled != oldValue);
        }
    }
}
