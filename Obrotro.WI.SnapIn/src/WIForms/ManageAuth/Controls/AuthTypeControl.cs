/*
 * Base user control for authentication type panels. Each virtual member has a neutral default: NDS
 * is false, load and save do nothing, and validation passes, so derived panels override only what
 * they need.
 */
namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.Controls
{
    using System.Windows.Forms;

    using Obrotro.WI.ConfigModel;

    /// <summary>
    /// Summary description for AuthTypes.
    /// </summary>
    public class AuthTypeControl : System.Windows.Forms.UserControl
    {
        public virtual bool NDS { get { return false; } }

        public virtual void PopulateFromData(ITransaction configTransaction)
        { }

        public virtual void UpdateConfiguration(ITransaction configTransaction)
        { }

        public virtual bool ValidateInput()
        { return true; }
    }
}
