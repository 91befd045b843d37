/*
 * Entry point of the Windows service: configures logging, then runs the protocol transition
 * service under the Service Control Manager, tracing exceptions from creating or running it.
 */
namespace Obrotro.DeliveryServices.ProtocolTransition.ServiceHost
{
    using System;
    using System.Configuration.Install;
    using System.Diagnostics;
    using System.ServiceProcess;

    /// <summary>
    /// Program entry point
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Main the program entry
        /// </summary>
        private static void Main()
        {
            // Runs first because the host's constructor reads the log and source names set here.
            LoggingHelper.InitializeLogger();

            try
            {
                ServiceBase[] servicesToRun = { new ProtocolTransitionServiceHost() };
                ServiceBase.Run(servicesToRun);
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("The Protocol Transition Service threw the following exception: {0}", e));
            }
        }
    }
}
