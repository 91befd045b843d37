using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// Base of the property pages and the wizard pages: a user control that a PropertyDialog shows
    /// in its tree and a WizardDialog shows as a step.
    /// </summary>
    public class PageBase : UserControl, IPropertyPage2, IWizardPage
    {
        private bool m_isDirty;
        private bool m_inHelp;

        public PageBase()
        {
        }

        public PageBase(string pageID)
        {
            PageID = pageID;
        }

        public PageBase(string parentPageID, string pageID)
            : this(pageID)
        {
            ParentPageID = parentPageID;
        }

        public event EventHandler Dirty;

        /// <summary>
        /// The dialog that shows this page, set by SetParent.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEditorBase HostDialog { get; private set; }

        /// <summary>
        /// Set when the user changed something on the page; setting it tells the dialog.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            get { return m_isDirty; }
            set
            {
                m_isDirty = value;
                if (value && Dirty != null)
                {
                    Dirty(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The standard size of the dialog that the page is laid out for.
        /// </summary>
        public EditorSize ParentSize { get; set; }

        #region IEditorPage

        public virtual void PageActivate(EditorNavigation navigation)
        {
        }

        public virtual bool PageValidate(EditorNavigation navigation)
        {
            return true;
        }

        [Browsable(false)]
        public UserControl PageControl
        {
            get { return this; }
        }

        /// <summary>
        /// Raises HelpRequested with this page as sender. The dialog that asks for help also hears
        /// it when it bubbles up, so a second request while the first runs is ignored.
        /// </summary>
        public virtual void OnHelp(HelpEventArgs helpEvent)
        {
            if (!m_inHelp)
            {
                m_inHelp = true;
                try
                {
                    OnHelpRequested(helpEvent);
                }
                finally
                {
                    m_inHelp = false;
                }
            }
        }

        public void SetParent(IEditorBase editor)
        {
            HostDialog = editor;
        }

        #endregion

        #region IPropertyPage2

        public int PagePriority { get; set; }

        [Localizable(true)]
        public string PropertyPageTitle { get; set; }

        [Localizable(true)]
        public string PropertyPageDescription { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPropertyPage ParentPage { get; set; }

        [Browsable(false)]
        public string PageID { get; private set; }

        [Browsable(false)]
        public string ParentPageID { get; private set; }

        #endregion

        #region IWizardPage

        [Localizable(true)]
        public string WizardStepCaption { get; set; }

        [Localizable(true)]
        public string WizardPageTitle { get; set; }

        [Localizable(true)]
        public string WizardHeaderDescription { get; set; }

        [Localizable(true)]
        public string WizardPageDescription { get; set; }

        public bool DisposeOnClose { get; set; } = true;

        public int PageStepIndent { get; set; }

        public bool SubSectionHeader { get; set; }

        public bool Disabled { get; set; }

        public bool IntroFinal { get; set; }

        /// <summary>
        /// Puts the focus on the first control of the page that takes it.
        /// </summary>
        public virtual void SetPageFocus()
        {
            SelectNextControl(null, true, true, true, false);
        }

        #endregion
    }
}
