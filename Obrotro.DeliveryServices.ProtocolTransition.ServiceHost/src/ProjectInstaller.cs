namespace Obrotro.DeliveryServices.ProtocolTransition.ServiceHost
{
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.ServiceProcess;
    using Resources;

    /// <summary>
    /// Class ProjectInstaller
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        private IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectInstaller" /> class.
        /// </summary>
        public ProjectInstaller()
        {
            this.InitializeComponent();

            // These values replace the ones set in InitializeComponent, so the resource name and
            // the fixed service name apply.
            this.serviceInstaller1.DisplayName = Resources.Install.ServiceDisplayName;
            // Must match the name the running ServiceBase registers with, or the installed service
            // and the host disagree.
            this.serviceInstaller1.ServiceName = "ObrotroProtocolTransition";
            this.serviceInstaller1.Description = Resources.Install.ServiceDescription;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new ServiceProcessInstaller();
            this.serviceInstaller1 = new ServiceInstaller();

            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;

            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.DisplayName = "Obrotro Delivery Services Protocol Transition Service";
            this.serviceInstaller1.ServiceName = "Obrotro Protocol Transition Service";
            this.serviceInstaller1.StartType = ServiceStartMode.Disabled;

            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(
                new Installer[]
                    {
                        this.serviceProcessInstaller1, this.serviceInstaller1
                    });
        }

        #endregion
    }
}
