/*
 * Lets InstallUtil register the snap-in with MMC through the SnapInInstaller base class.
 */
using System.ComponentModel;
using Microsoft.ManagementConsole;

namespace Obrotro.WI.SnapIn
{
    [RunInstaller(true)]
    public class InstallUtilSupport : SnapInInstaller
    {
        public InstallUtilSupport()
        {
        }
    }
}
