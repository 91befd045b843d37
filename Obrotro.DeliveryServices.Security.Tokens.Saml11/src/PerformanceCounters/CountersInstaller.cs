/*
 * Registers one single-instance performance counter category holding the serialization and
 * deserialization counters, using their creation data. RunInstaller lets installation tools
 * discover this installer.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Resources;

namespace Obrotro.DeliveryServices.Security.Tokens.Saml11.PerformanceCounters
{
    [RunInstaller(true)]
    public class CountersInstaller : Installer
    {

        public CountersInstaller()
            : base()
        {
            PerformanceCounterInstaller installer = new PerformanceCounterInstaller();
            installer.CategoryName = Constants.CATEGORY;
            // The category name doubles as its help text.
            installer.CategoryHelp = Constants.CATEGORY;
            installer.CategoryType = PerformanceCounterCategoryType.SingleInstance;

            installer.Counters.AddRange(DeserializePerformanceCounter.CreateCounterCreationData());
            installer.Counters.AddRange(SerializePerformanceCounter.CreateCounterCreationData());

            Installers.Add(installer);
        }

    }
}
