using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Forms.Property;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;

namespace Obrotro.WI.SnapIn.WIForms
{
    /// <summary>
    /// BasicPropertyPage.
    /// </summary> 
    public class BasicPropertyPage : PageBase
    {
        #region Private members
        /// <summary>
        /// Null when built with the single-id or parameterless constructor.
        /// </summary>
        private CategoryPage m_CategoryPage = null;

        /// <summary>
        /// IContainer.
        /// </summary> 
        private IContainer components;
        #endregion

        #region Constructors
        /// <summary> 
        /// Constructs a new property page object.
        /// </summary> 
        public BasicPropertyPage()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Constructs a new property page object.
        /// </summary>
        /// <param name="pageId"></param>
        public BasicPropertyPage(string pageId) :
            base(pageId)
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Constructs a new property page object.
        /// </summary>
        /// <param name="categoryPage"></param>
        /// <param name="pageId"></param>
        public BasicPropertyPage(CategoryPage categoryPage, string pageId) :
            base(categoryPage.PageID, pageId)
        {
            InitializeComponent();
            m_CategoryPage = categoryPage;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Handles notification holding that all changes within all pages within the property sheet have now been made.
        /// </summary>
        /// <returns></returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            // Any navigation other than Ok, Apply or Undefined fails validation by default.
            bool returnValue = false;

            switch (navigation)
            {
                case EditorNavigation.Ok:
                case EditorNavigation.Apply:
                    // Writes to the configuration only after validation succeeds, so invalid input
                    // never reaches the model.
                    if (ValidateInput())
                    {
                        UpdateConfiguration();
                        returnValue = true;
                    }
                    break;

                case EditorNavigation.Undefined:
                    // Undefined navigation validates without writing anything.
                    returnValue = ValidateInput();
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Validate the user input.
        /// </summary>
        protected virtual bool ValidateInput()
        {
            return true;
        }

        /// <summary>
        /// Update the object.
        /// </summary>
        protected virtual void UpdateConfiguration()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the category page.
        /// </summary>
        public CategoryPage Category
        {
            get { return this.m_CategoryPage; }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Eventhandler for UserControl.
        /// </summary>
        protected virtual void PageDataChanged(object sender, EventArgs e)
        {
            // Subclasses wire control change events here so the sheet knows there are unsaved
            // edits.
            this.IsDirty = true;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Whether or not to dispose managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BasicPropertyPage
            // 
            this.Name = "BasicPropertyPage";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
