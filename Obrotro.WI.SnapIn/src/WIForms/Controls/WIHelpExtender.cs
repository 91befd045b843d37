using System;
using System.Diagnostics;
using System.ComponentModel;

using WIC = Obrotro.WI.SnapIn.WIForms.Controls;
using WIFC = Obrotro.WI.SnapIn.Forms.Controls;
using System.Windows.Forms;


namespace Obrotro.WI.SnapIn.WIForms.Controls
{
    /// <summary>
    /// Help extender that maps a help topic to an online page and opens it.
    /// </summary>
    public class WIHelpExtender : WIFC.HelpExtender<HelpTopic>
    {
        private static readonly String s_HelpUrlBase;

        private IContainer components;

        #region Constructors

        /// <summary>
        /// Both constructors start at inherit, so a control with no topic of its own resolves to
        /// defaultPage through GetHelpFile.
        /// </summary>
        public WIHelpExtender() : base()
        {
            m_HelpTopic = HelpTopic.inherit;
        }

        public WIHelpExtender(IContainer container)
            : base(container)
        {
            m_HelpTopic = HelpTopic.inherit;
        }
        #endregion Constructors

        #region Implementation

        static WIHelpExtender()
        {
            // The topic string is appended directly to this base address.
            s_HelpUrlBase = "http://support.vendor.example/proddocs/topic/web-interface/";
        }

        /// <summary>
        /// Opens the online help page for the given topic.
        /// </summary>
        /// <param name="helpTopic"></param>
        public override void ShowHelp(String helpTopic)
        {
            // A null topic opens nothing. Process.Start hands the address to the shell, which
            // opens it in the default browser.
            if (helpTopic != null)
            {
                String url = s_HelpUrlBase + helpTopic;
                try
                {
                    Process.Start(url);
                }
                catch (Win32Exception)
                {
                    // No browser is registered (for example under Mono without one): nothing opens.
                }
            }
        }

        /// <summary>
        /// Gets the HelpTopic associated with a Control
        /// </summary>
        /// <param name="control">Control for which the HelpTopic is to get</param>
        /// <returns>HelpTopic assoicated with the control</returns>
        [DefaultValue(HelpTopic.inherit)]
        public override HelpTopic GetHelpTopic(Control control)
        {
            return base.GetHelpTopic(control);
        }

        /// <summary>
        /// inherit has no page of its own and is replaced by defaultPage before lookup.
        /// </summary>
        protected override String GetHelpFile(HelpTopic value)
        {
            if (value == HelpTopic.inherit)
            {
                value = HelpTopic.defaultPage;
            }
            return base.GetHelpFile(value);
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer Generated Code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #endregion Implementation
    }
}
