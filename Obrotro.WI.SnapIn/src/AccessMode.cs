using Obrotro.WI.ConfigManagement;
using Microsoft.ManagementConsole;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.WIForms;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms;

namespace Obrotro.WI.SnapIn
{
    /// <summary>
    /// Access mode.
    /// </summary>
    public enum AccessMode
    {
        /// <summary>
        ///  Not applicable
        ///</summary>
        NotApplicable,

        /// <summary>
        ///  Access Gateway Enterprise Edition.
        ///</summary>
        AGE,

        /// <summary>
        /// Direct.
        ///</summary>
        Direct,

        /// <summary>
        /// ADFS.
        ///</summary>
        ADFS
    }
}
