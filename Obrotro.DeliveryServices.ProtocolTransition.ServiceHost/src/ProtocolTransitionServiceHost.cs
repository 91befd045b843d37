namespace Obrotro.DeliveryServices.ProtocolTransition.ServiceHost
{
    using System.Diagnostics;
    using System.ServiceProcess;
    using BL;
    using Resources;
    using WCFServices;

    /// <summary>
    /// Class ProtocolTransitionServiceHost
    /// </summary>
    public class ProtocolTransitionServiceHost : ServiceBase
    {
        private static readonly string TraceCategory = "Protocol Transition Service Host";

        private ProtocolTransitionServiceController controller;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolTransitionServiceHost" /> class.
        /// </summary>
        public ProtocolTransitionServiceHost()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// When implemented in a derived class, executes when a Start command is sent to the service by the Service Control Manager (SCM) or when the operating system starts (for a service that starts automatically). Specifies actions to take when the service starts.
        /// </summary>
        /// <param name="args">Data passed by the start command.</param>
        protected override void OnStart(string[] args)
        {
            Trace.WriteLine("Starting Protocol Transition Service...", TraceCategory);
            // A new controller is built on every start, so a restart does not reuse a terminated
            // one.
            this.controller = new ProtocolTransitionServiceController();
            this.controller.InitializeService();
        }

        /// <summary>
        /// When implemented in a derived class, executes when a Stop command is sent to the service by the Service Control Manager (SCM). Specifies actions to take when a service stops running.
        /// </summary>
        protected override void OnStop()
        {
            // Assumes OnStart ran and set the controller; a stop without a successful start would
            // hit null.
            this.controller.TerminateService();
            Trace.WriteLine("Service Stopped...", TraceCategory);
        }

        /// <summary>
        /// Relies on LoggingHelper.InitializeLogger having run first; otherwise Log and Source are
        /// unset.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = Install.ServiceDisplayName;
            this.AutoLog = false;

            // bind the Default logging to event viewer
            if (this.EventLog != null)
            {
                this.EventLog.Log = LoggingHelper.LogName;
                this.EventLog.Source = LoggingHelper.SourceName;

                Trace.WriteLine(string.Format("Set ServiceBase Log: '{0}' Source: '{1}'", this.EventLog.Log, this.EventLog.Source), TraceCategory);
            }
        }
    } 
}
