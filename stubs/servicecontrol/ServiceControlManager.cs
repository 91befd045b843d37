// Stand-in for the Windows Service Control Manager (a host part that Mono does not have), as
// System.ServiceProcess.ServiceController and WMI's Win32_Service object (System.Management) show it to
// the site manager. A service is the registry key HKLM\SYSTEM\CurrentControlSet\Services\<name>, as Windows
// keeps it, with its start mode in the value Start (2 automatic, 3 manual, 4 disabled); its state
// (1 stopped, 4 running) is the value State, which Start and Stop set: no process is started. A service
// that is not there, or one that is disabled and started, fails as the real manager fails.
using System;
using Microsoft.Win32;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus { Stopped = 1, StartPending = 2, StopPending = 3, Running = 4, ContinuePending = 5, PausePending = 6, Paused = 7 }

    public enum ServiceStartMode { Boot = 0, System = 1, Automatic = 2, Manual = 3, Disabled = 4 }

    public class ServiceController : IDisposable
    {
        internal const string ServicesKey = @"SYSTEM\CurrentControlSet\Services";
        private readonly string name;

        public ServiceController(string name, string machineName) { this.name = name; }

        public string ServiceName { get { return name; } }

        internal static RegistryKey Open(string name, bool writable)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + "\\" + name, writable);
            if (key == null) throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
            return key;
        }

        public ServiceControllerStatus Status
        {
            get { using (RegistryKey key = Open(name, false)) return (ServiceControllerStatus)Convert.ToInt32(key.GetValue("State", 1)); }
        }

        public void Start()
        {
            using (RegistryKey key = Open(name, true))
            {
                if (Convert.ToInt32(key.GetValue("Start", 3)) == (int)ServiceStartMode.Disabled)
                    throw new InvalidOperationException("Cannot start service " + name + ": the service is disabled.");
                if (Convert.ToInt32(key.GetValue("State", 1)) == (int)ServiceControllerStatus.Running)
                    throw new InvalidOperationException("An instance of the service " + name + " is already running.");
                key.SetValue("State", (int)ServiceControllerStatus.Running, RegistryValueKind.DWord);
            }
        }

        public void Stop()
        {
            using (RegistryKey key = Open(name, true))
            {
                if (Convert.ToInt32(key.GetValue("State", 1)) != (int)ServiceControllerStatus.Running)
                    throw new InvalidOperationException("Cannot stop service " + name + ": the service has not been started.");
                key.SetValue("State", (int)ServiceControllerStatus.Stopped, RegistryValueKind.DWord);
            }
        }

        /// <summary>Start and Stop take effect at once, so the status is already reached or never is.</summary>
        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            if (Status != desiredStatus) throw new TimeoutException("Time out has expired and the operation has not been completed.");
        }

        public void Dispose() { }
    }
}

namespace System.Management
{
    using System.ServiceProcess;

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    /// <summary>A WMI object path; only Win32_Service.Name='name' is known.</summary>
    public class ManagementPath
    {
        internal readonly string ServiceName;

        public ManagementPath(string path)
        {
            const string prefix = "Win32_Service.Name='";
            if (!path.StartsWith(prefix) || !path.EndsWith("'")) throw new ManagementException("Invalid object path " + path);
            ServiceName = path.Substring(prefix.Length, path.Length - prefix.Length - 1);
        }
    }

    public class PropertyData
    {
        internal PropertyData(object value) { Value = value; }
        public object Value { get; private set; }
    }

    public class PropertyDataCollection
    {
        private readonly ManagementObject owner;
        internal PropertyDataCollection(ManagementObject owner) { this.owner = owner; }
        public PropertyData this[string propertyName] { get { return new PropertyData(owner.Get(propertyName)); } }
    }

    /// <summary>A Win32_Service: its StartMode ("Auto", "Manual", "Disabled"), and ChangeStartMode.</summary>
    public class ManagementObject : IDisposable
    {
        private readonly string service;

        public ManagementObject(ManagementPath path) { service = path.ServiceName; }

        public PropertyDataCollection Properties { get { return new PropertyDataCollection(this); } }

        internal object Get(string propertyName)
        {
            if (propertyName != "StartMode") throw new ManagementException("Not found");
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServiceController.ServicesKey + "\\" + service))
            {
                if (key == null) return null;
                ServiceStartMode mode = (ServiceStartMode)Convert.ToInt32(key.GetValue("Start", 3));
                return mode == ServiceStartMode.Automatic ? "Auto" : mode.ToString();
            }
        }

        /// <summary>ChangeStartMode returns 0 when done, 21 for a mode it does not know, 5 for a service that is not there.</summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            if (methodName != "ChangeStartMode") throw new ManagementException("Method " + methodName + " not found");
            ServiceStartMode mode;
            if (!Enum.TryParse((string)args[0], out mode)) return 21u;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServiceController.ServicesKey + "\\" + service, true))
            {
                if (key == null) return 5u;
                key.SetValue("Start", (int)mode, RegistryValueKind.DWord);
            }
            return 0u;
        }

        public void Dispose() { }
    }
}
