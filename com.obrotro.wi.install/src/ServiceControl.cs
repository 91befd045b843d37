using System;
using System.Management;
using System.ServiceProcess;
using com.obrotro.wi.install.logging;

namespace com.obrotro.wi.install
{
    /** <summary> Provides methods for manipulating (stopping, starting, changing configuration) an NT service. </summary> */
    public class ServiceControl : IDisposable
    {
        /** <summary> The amount of time to wait for the service to perform an operation </summary> */
        private static readonly TimeSpan SERVICE_TIMEOUT = TimeSpan.FromSeconds(30);

        /** <summary> The Management object to invoke methods on the service </summary> */
        private readonly ManagementObject wmiObject;

        /** <summary> The ServiceController to use to modify the state of the service. </summary> */
        private readonly ServiceController serviceController;

        /** <summary> Controls the service </summary> */
        public ServiceControl(string serviceName)
        {
            serviceController = new ServiceController(serviceName, Environment.MachineName);

            // The service is looked up by the name ServiceController resolved, so a display name
            // passed in still finds the right WMI object.
            string serviceQuery = string.Format("Win32_Service.Name='{0}'", serviceController.ServiceName);
            wmiObject = new ManagementObject(new ManagementPath(serviceQuery));
        }

        /** <summary> Blocking method to start the service. </summary> */
        public void Startup()
        {
            try
            {             
                serviceController.Start();
                // Waits at most 30 seconds; a service still starting after that causes a
                // TimeoutException, which is logged and rethrown.
                serviceController.WaitForStatus(ServiceControllerStatus.Running, SERVICE_TIMEOUT);
            }
            catch (Exception ex)
            {
                Logger.getLogger().log(typeof(ServiceControl), ex.Message, MessageSeverity.WARNING);
                // The plain throw keeps the original stack trace after logging.
                throw;
            }
        }

        /** <summary> Blocking method to shutdown the service. </summary> */
        public void Shutdown()
        {
            try
            {               
                serviceController.Stop();
                // Stop throws if the service is already stopped or cannot be stopped; the error is
                // logged and rethrown.
                serviceController.WaitForStatus(ServiceControllerStatus.Stopped, SERVICE_TIMEOUT);
            }
            catch (Exception ex)
            {
                Logger.getLogger().log(typeof(ServiceControl), ex.Message, MessageSeverity.WARNING);
                throw;
            }
        }

        /** <summary> Gets or sets the start mode of the service. </summary>
            <remarks> 
                This is not restricted to just the 'Start Mode' displayed in the MMC Snap-in as this can actually be set to 'Automatic (Delayed Start)'
                even though the MMC does not offer this option. To achieve this use:
                    WmiObject.StartMode = StartMode.Automatic;
                    WmiObject.InvokeMethod("ChangeStartMode", 
                                           new object[] { Enum.GetName(typeof(StartMode), StartMode.Automatic) + "-Delayed" });
            </remarks>
        */
        public ServiceStartMode StartMode
        {
            get
            {
                // The WMI object is read the first time a property is accessed and is not
                // refreshed, so a start mode changed after that is not seen here.
                string startMode = wmiObject.Properties["StartMode"].Value as string;
                if (startMode == null)
                {
                    throw new ManagementException("WMI returned null value for service start mode");
                }
                // WMI returns "Auto" for automatic start, which is mapped to
                // ServiceStartMode.Automatic; other values parse ignoring case.
                if (string.Equals(startMode, "Auto", StringComparison.OrdinalIgnoreCase))
                {
                    startMode = "Automatic";
                }
                ServiceStartMode result = (ServiceStartMode) Enum.Parse(typeof(ServiceStartMode), startMode, true);
                return result;

            }
            set
            {
                // The enum name is passed as is, e.g. Manual becomes "Manual"; WMI expects
                // "Automatic" for automatic start, matching the enum name.
                object[] methodParameters = new object[] { Enum.GetName(typeof(ServiceStartMode), value) };
                uint result = (uint)wmiObject.InvokeMethod("ChangeStartMode", methodParameters);
                // A non-zero WMI result is logged only; the setter does not throw, so callers see
                // no failure.
                if (result != 0)
                {
                    Logger.getLogger().log(this, 
                        string.Format("There was an error changing the start mode of the service.  The return value was {0}.", 
                                      result), 
                        MessageSeverity.ERROR);
                }
            }
        }

        /** <summary> Is the service running </summary> */
        public bool IsRunning
        {
            // Status is cached by ServiceController and is not refreshed here, so it may reflect
            // an earlier read.
            get { return serviceController.Status == ServiceControllerStatus.Running; }
        }

        /** <seealso cref="IDisposable"/> */
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /** <seealso cref="object.~Object()"/> */
        ~ServiceControl()
        {
            this.Dispose(false);
        }

        /** <seealso cref="IDisposable"/> */
        protected virtual void Dispose(bool disposing)
        {
            // Only managed objects are held, so the finalizer path has nothing to release.
            if (disposing)
            {
                // free managed resources
                this.wmiObject.Dispose();
                this.serviceController.Dispose();             
            }
        }
    }
}// namespace
