// Stand-in for Microsoft.ManagementConsole (MMC 3.0): the snap-in base class, its settings attribute,
// its image list and its installer base. The host program (../Host) creates the snap-in and shows it.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("mmc")]

namespace Microsoft.ManagementConsole
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SnapInSettingsAttribute : Attribute
    {
        public SnapInSettingsAttribute(string snapInId) { SnapInId = snapInId; }
        public string SnapInId { get; private set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Vendor { get; set; }
    }

    public abstract class SnapIn
    {
        private ScopeNode _rootNode;

        protected SnapIn()
        {
            SmallImages = new SnapInImageList();
            Console = new Advanced.Console();
        }

        public ScopeNode RootNode
        {
            get { return _rootNode; }
            set { _rootNode = value; value.OwnerSnapIn = this; }
        }

        public SnapInImageList SmallImages { get; private set; }

        public Advanced.Console Console { get; private set; }

        /// <summary>Set by the host: brings a scope node into the scope tree's selection.</summary>
        internal Action<ScopeNode> SelectScopeNode;
    }

    public class SnapInImageList : Collection<Image>
    {
    }

    /// <summary>Base of the snap-in's installer class (registration is the console's business).</summary>
    public class SnapInInstaller : System.Configuration.Install.Installer
    {
    }
}
