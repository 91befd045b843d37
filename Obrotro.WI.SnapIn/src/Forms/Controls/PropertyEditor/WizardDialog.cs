using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;
using UITests.Support;

namespace Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor
{
    /// <summary>
    /// The basic infrastructure of the wizard, without any components
    /// already in it.  Note that this class contains no keyboard or
    /// mouse input handlers.
    /// 
    /// Events of note are:
    /// 
    ///   NextPage():  Instructs thewizard to calculate what the next
    ///   page should be based on the current page and your page data.
    ///   If you need a special page order sequence, this is where
    ///   you put it.
    /// </summary>
    [UITestsIgnoreClass(IgnoreCategory.IgnoreCompletely)]
	public class WizardDialog : System.Windows.Forms.Form, IEditorBase
	{
        protected CollectionOfIEditorPage m_pages;
        protected IWizardPage m_currentPage;
        private System.Drawing.Size m_designTimeAutoScaleSize;
        private Font m_boldFont;
        private bool m_showStepNumbers = false;
        private Image m_customHeaderImage = null;
        private Image m_customIntroGraphic = null;
		private WizardGraphic m_headerImage = WizardGraphic.Default;
		private WizardGraphic m_introImage = WizardGraphic.Default;
        private string m_title = "";
        private bool m_showSteps = true;
        private bool m_showPageNumberInTitle = true;
        private bool m_activated = false;
        private EditorSize m_editorSize = EditorSize.Normal;
        private float m_xScale = 1;
        private float m_yScale = 1;
        private bool m_Closing = false; //This is used in the spl scenario where the X button closes the Modal dialog
        private bool m_finishClicked = false; //Flag to disable multiple invocations of Finish buttonClick
		private System.Windows.Forms.Label u_separatorLabel;
		private System.Windows.Forms.Panel u_buttonsPanel;
		private System.Windows.Forms.Button u_backButton;
		private System.Windows.Forms.Button u_finishButton;
		private System.Windows.Forms.Button u_nextButton;
		private System.Windows.Forms.Button u_cancelButton;
		private System.Windows.Forms.Panel u_helpPanel;
		private System.Windows.Forms.Button u_helpButton;
		private System.Windows.Forms.PictureBox u_headerIcon;
		private System.Windows.Forms.PictureBox u_stripePictureBox;
		private System.Windows.Forms.PictureBox u_logoPictureBox;
        private System.Windows.Forms.Panel u_pagePanel;
		private System.Windows.Forms.Panel u_stepsPanel;
		private System.Windows.Forms.Panel u_stepTextPanel;
        private System.Windows.Forms.Label u_stepLabel;
		private System.Windows.Forms.Label u_previousStepLabel;
        private System.Windows.Forms.Label u_currentStepLabel;
		private System.Windows.Forms.Label u_stepDividerLabel;
		private System.Windows.Forms.ImageList u_imageList;
		private System.Windows.Forms.Label u_dividerLabel;
        private System.Windows.Forms.Panel u_bottomPanel;
        private System.Windows.Forms.Panel u_headerPanel;
		private System.Windows.Forms.Panel u_descriptionPanel;
		private System.Windows.Forms.Panel u_midPanel;
		private System.Windows.Forms.PictureBox u_defaultIcon;
		private System.Windows.Forms.PictureBox u_introGraphic;
		private System.Windows.Forms.PictureBox u_defaultGraphic;
		private System.Windows.Forms.PictureBox u_defaultGraphicSmall;
		private System.Windows.Forms.PictureBox u_defaultGraphicLarge;
		private System.Windows.Forms.VScrollBar u_vScrollBar1;
        private System.Windows.Forms.Panel u_topPagePanel;
		private System.Windows.Forms.Panel u_bottomPagePanel;
        private System.Windows.Forms.Label u_stepsLabel;
		private TLabel u_titleLabel;
		private AssistiveText u_descriptionLabel;
		private AssistiveText u_pageDescriptionLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        #region Raisers and accessors

        /// <summary>
        /// Some controls that this class consumes may raise a HelpLinkClicked event. This class can relay it to any
        /// consumer that wishes to know about it.
        /// </summary>
        [field: NonSerialized()]
        public event System.EventHandler<AssistiveTextLinkClickedEventArgs> HelpLinkClicked;

        #endregion

        #region Constructors

        public WizardDialog() : base()
        {
            m_pages = new CollectionOfIEditorPage();
           
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// save the designer generated autoscale size as the base for scaling later
            m_designTimeAutoScaleSize = AutoScaleBaseSize;
			// The header and intro graphics are set after InitializeComponent, because the default
			// images come from picture boxes that the designer loads.
			if (HeaderImage == WizardGraphic.Default)
			{
				u_headerIcon.Image = u_defaultIcon.Image;
			}
			if (IntroImage == WizardGraphic.Default)
			{
				// Assigning the property to itself reruns its setter, which picks the default
				// graphic that fits EditorSize.
				this.IntroImage = this.IntroImage;
			}
		}

        #endregion
        #region MS-generated dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Calculate the scale factor to scale the children back
                SizeF f = this.AutoScaleBaseSize;
				// Inverse of the factors computed on Load, so every page not hosted in the panel
				// leaves at its design-time size for any later dialog that reuses it.
				this.m_xScale = (float)(this.m_designTimeAutoScaleSize.Width) / f.Width;
				this.m_yScale = (float)(this.m_designTimeAutoScaleSize.Height) / f.Height;
                // scale back all the pages that are not currently shown
                foreach (IEditorPage page in this.m_pages)
				{
					Control control = (Control)page;
                    if (!this.u_bottomPagePanel.Controls.Contains(control))
					{
						control.Scale(new SizeF(m_xScale, m_yScale));
                     }
                }
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion
        #region Public properties
        /// <summary>
        /// Standard sizes for the wizard.  It can be overridden via the Size property.
        /// </summary>
        [
        Description("Standard sizes for the wizard.  It can be overridden via the Size property."),
        Category("Wizard"),
        DefaultValue(EditorSize.Normal)
        ]
        public EditorSize EditorSize
        {
            get { return m_editorSize; }
            set
            {
                m_editorSize = value;
                SetSize(m_editorSize);
            }
        }
        /// <summary>
        /// Whether tp auto-number the steps.
        /// </summary>
        [
        Category("Wizard"),
        DefaultValue(false),
        Description("Whether to auto-number the steps.")
        ]
        public bool ShowStepNumbers
        {
            get { return m_showStepNumbers; }
            set
            {
                m_showStepNumbers = value;
            }
        }

        /// <summary>
        /// The title of the wizard
        /// </summary>
        [
        Localizable(true),
        Category("Wizard"),
        Description("The title of the wizard"),
        DefaultValue("not titled")
        ]
        public string Title
        {
            get { return m_title; }
            set
            {
                m_title = value;
                this.Text = m_title;
            }
        }
        /// <summary>
        /// Whether to show the Steps area
        /// </summary>
        [
        Category("Wizard"),
        Description("Whether to show the Steps area. It is recommended you keep this property True. If you have a serious need for more horizontal space, and the space is more valuable than the roadmap provided by the steps, consider making this property False."),
        DefaultValue(true)
        ]
        public bool ShowSteps
        {
            get { return m_showSteps; }
            set
            {
                // Stored here and applied to the panel, but ShowPage shows the panel on intro and
                // final pages whatever this value is.
                this.m_showSteps = this.u_stepsPanel.Visible = value;
            }
        }
        /// <summary>
        /// Custom image in the upper right corner of the header
        /// </summary>
        [
        Description("Custom image in the upper right corner of the header"),
        Category("Wizard"),
        Localizable(true),
        DefaultValue(null)
        ]

        public Image CustomHeaderImage
        {
            get { return m_customHeaderImage; }
            set
            {
                m_customHeaderImage = value;
                // A custom image is stored either way but shown only while HeaderImage is Custom.
                if (m_headerImage == WizardGraphic.Custom)
                {
                    u_headerIcon.Image = m_customHeaderImage;
                }
            }
        }
        /// <summary>
        /// Custom image on the left side on an Intro/Final page
        /// </summary>
        [
        Localizable(true),
        Category("Wizard"),
        Description("Custom image on the left side on an Intro/Final page"),
        DefaultValue(null)
        ]
        public Image CustomIntroImage
        {
            get { return m_customIntroGraphic; }
            set
            {
                m_customIntroGraphic = value;
                // Shown at once only while IntroImage is Custom; otherwise it is kept for when
                // that changes.
                if (m_introImage == WizardGraphic.Custom)
                {
                    u_introGraphic.Image = m_customIntroGraphic;
                }
            }
        }
        /// <summary>
        /// Whether to show the page number in the title
        /// </summary>
        [
        Category("Wizard"),
        Description("Whether to show the Steps area"),
        DefaultValue(true)
        ]
        public bool ShowPageNumberInTitle
        {
            get { return m_showPageNumberInTitle; }
            set
            {
                m_showPageNumberInTitle = value;
            }
        }

        /// <summary>
        /// Which of the three default images (if any) to use on the right corner of the header.
        /// </summary>
        [
		Category("Wizard"),
		Description("Which image (if any) to use on the right corner of the header."),
		DefaultValue(WizardGraphic.Default)
		]
        public WizardGraphic HeaderImage
		{
			get {return m_headerImage;}
			set
			{
				m_headerImage = value;
				switch (m_headerImage)
				{
					case WizardGraphic.Default:
						u_headerIcon.Image = u_defaultIcon.Image;
						u_headerIcon.Visible = true;
						break;
					case WizardGraphic.Custom:
						u_headerIcon.Image = m_customHeaderImage;
						u_headerIcon.Visible = true;
						break;
					// Any value other than Default or Custom hides the header icon, the same as
					// None.
					default:
					case WizardGraphic.None:
						u_headerIcon.Image = null;
						u_headerIcon.Visible = false;
						break;
				}
			}
		}
        /// <summary>
        /// Which of the three default images (if any) to use on the left side on an Intro/Final page.
        /// </summary>
        [
		Category("Wizard"),
		Description("Which image (if any) to use on the left side on an Intro/Final page"),
		DefaultValue(WizardGraphic.Default)
		]
		public WizardGraphic IntroImage
		{
			get {return m_introImage;}
			set
			{
				m_introImage = value;
				switch (m_introImage)
				{
					case WizardGraphic.Default:
						u_introGraphic.Image = u_defaultGraphic.Image;
                        // Small and Large have their own default graphics; every other size uses
                        // the normal one.
                        switch (EditorSize)
                        {
                            case EditorSize.Small:
								u_introGraphic.Image = u_defaultGraphicSmall.Image;
                                break;
                            case EditorSize.Large:
								u_introGraphic.Image = u_defaultGraphicLarge.Image;
                                break;
                            default:
                                break;
                        }
						break;
                        
					case WizardGraphic.Custom:
						u_introGraphic.Image = m_customIntroGraphic;
						break;
					default:
						u_introGraphic.Image = null;
						break;
				}
			}
        }
        #endregion
        #region Methods to manipulate the wizard page collection

        /// <summary>
        /// The manner by which the wizard page collection is managed.  This is called when the next button is hit.
        /// You may wish to override this for index-based traversals.  Override back-page navigation by overriding
        /// wizardPageBack () method().
        /// </summary>
        /// <param name="thisPage">
        /// Specific page in collection
        /// </param>
        /// <returns>
        /// Returns the target page after the given one in the collectio
        /// </returns>
        public virtual IWizardPage NextPage(IWizardPage thisPage, bool allPages)
        {
            // This index is never used; both branches find the position by walking the list.
            int indexThis = m_pages.IndexOf(thisPage);
            IWizardPage nextPage = null;

            // With allPages true, the next page in the list is returned even if it is disabled or
            // a sub-section header; the steps list and the page counting use this to visit every
            // entry.
            if (allPages)
            {
                bool gotSpecifiedPage = false;
                foreach (IEditorPage page in m_pages)
                {
                    IWizardPage wizPage = (IWizardPage)page;
                    if (gotSpecifiedPage)
                    {
                        nextPage = wizPage;
                        break;
                    }
                    else if (wizPage == thisPage)
                    {
                        gotSpecifiedPage = true;
                    }
                }
                
            }
            else
            {
                bool gotSpecifiedPage = false;
                foreach (IEditorPage page in m_pages)
                {
                    IWizardPage wizPage = (IWizardPage)page;
                    if (gotSpecifiedPage)
                    {
                        // When only pages that can be shown are wanted, disabled pages and
                        // sub-section headers are stepped over.
                        if (wizPage.Disabled == true || wizPage.SubSectionHeader == true)
                            continue;
                        else
                        {
                            nextPage = wizPage;
                            break;
                        }
                    }
                    else if (wizPage == thisPage)
                    {
                        gotSpecifiedPage = true;
                    }
                }            
            }

            // Null when thisPage is last, when no page that can be shown follows it, or when
            // thisPage is not in the list.
            return nextPage;
        }
        /// <summary>
        /// The first page in the page collection.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public IWizardPage FirstPage
        {
            get
            {
                IWizardPage firstPage = null;
                foreach (IEditorPage page in m_pages)
                {
                    IWizardPage wizPage = (IWizardPage)page;
                    // Sub-section headers and disabled pages can never be the first page; null if
                    // there is no other kind.
                    if (wizPage.SubSectionHeader == false && wizPage.Disabled == false)
                    {
                        firstPage = wizPage;
                        break;
                    }
                }
                return firstPage;
            }
        }

        /// <summary>
        /// The last page in the collection.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public IWizardPage LastPage
        {
            get
            {
                IWizardPage lastPage = null;
                foreach (IEditorPage page in m_pages)
                {
                    IWizardPage wizPage = (IWizardPage)page;
                    // Keeps overwriting so the result is the last page that can be shown; null if
                    // none.
                    if (wizPage.SubSectionHeader == false && wizPage.Disabled == false)
                    {
                        lastPage = wizPage;
                    }
                }
                return lastPage;
            }
        }
        /// <summary>
        /// The currently displayed page.  Note that if a back operation is executed, the forward page is lost.
        /// If you stored information in that forward page you should remove it from your page collection.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
		public virtual IEditorPage CurrentPage
		{
            get { return m_currentPage; }
        }

        /// <summary>
        /// Allows removal of a wizard page from the collection.
        /// </summary>
        /// <param name="wizardPage">
        /// Page to remove.
        /// </param>
        public virtual void RemovePage(IWizardPage wizardPage)
		{
			// The control is detached from the panel before the page is dropped from the list, so
			// a page that was showing does not stay on screen.
			if (u_bottomPagePanel.Contains ((Control)wizardPage.PageControl))
			{
			    u_bottomPagePanel.Controls.Remove((Control)wizardPage.PageControl);
			}
            m_pages.Remove(wizardPage);
			wizardPage.PageControl.Visible = false;
			wizardPage.SetParent(null);
            // scale the removed page back, unless the dialog has not been loaded yet
            if (this.IsLoaded)
            {
                SizeF f = this.AutoScaleBaseSize;
                // Inverse of the Load scaling, so a removed page returns to its design-time size.
                wizardPage.PageControl.Scale(new SizeF(
                    (float)(this.m_designTimeAutoScaleSize.Width) / f.Width,
                    (float)(this.m_designTimeAutoScaleSize.Height) / f.Height));
            }
            // The control is disposed only when the page asks for it; otherwise the caller keeps
            // ownership of a control that is now hidden and unparented.
            if (wizardPage.DisposeOnClose)
            {
                wizardPage.PageControl.Dispose();
            }
            // The steps list and title counter are rebuilt so the removed page no longer appears
            // in them.
            this.BuildSteps();
        }

        /// <summary>
        /// Allows inserting a new page in the collection before a known page.
        /// </summary>
        /// <param name="insertBeforePage">
        /// The page in the collection BEFORE WHICH to insert the new page.
        /// If null, this is equivalent to Add.
        /// </param>
        /// <param name="newPage">
        /// The page to insert.
        /// </param>
        public virtual void InsertPage(IWizardPage insertBeforePage, IWizardPage newPage)
        {
            this.InsertThePage(insertBeforePage, newPage);
        }

        /// <summary>
        /// Allows insertion of a page into the collection between 2 pages. (Kind of a dumb interface, but here
        /// to deal with Steel Dragon issues for now.
        /// </summary>
        /// <param name="PageNumber">
        /// The page number AFTER which to insert the page.  If it exceeds the # of pages, the new page is appended.
        /// If the page number is zero, it will insted be inserted at the BEGINNING of the list.
        /// </param>
        /// <param name="newPage">
        /// The new page to insert in the collection after the given page number.
        /// </param>
        /// <returns></returns>
        public virtual bool InsertPage(int PageNumber, IWizardPage newPage)
        {
            // find how many pages we have
            int nPageNum = 0;
            // Walks all pages, including headers and disabled ones, counting from 1. Example: with
            // 3 pages, PageNumber 0 or 1 inserts before page 1, 2 before page 2, 3 before page 3,
            // 4 appends and 5 returns false.
            for (IWizardPage testPage = this.FirstPage; testPage != null; testPage = this.NextPage(testPage, true))
            {
                nPageNum++;
                if (nPageNum >= PageNumber)
                {
                    InsertThePage(testPage, newPage);
                    return true;
                }
            }
            // Once the walk runs past the last page, the count stands one past the end, so a
            // PageNumber equal to that count appends the page.
            nPageNum++;
            if (nPageNum >= PageNumber)
            {
                AddPage(newPage);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Allows insertion of a page into the end of the collection.
        /// </summary>
        /// <param name="newPage"></param>
        public virtual void AddPage(IWizardPage newPage)
        {
            this.InsertPage(null, newPage);
        }
        /// <summary>
        /// Returns true if the collection contains the given page.
        /// </summary>
		public virtual bool ContainsPage(IWizardPage page)
		{
			return m_pages.Contains(page);
		}
        #endregion
        #region Private and protected properties
        /// <summary>
        /// True if the loaded event has been reached.  This allows us to avoind resizing children
        /// prematurely.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public bool IsLoaded
        {
            // Tied to the bold font because that font is created only in the Load handler, after
            // the pages have been scaled once; before that, inserted or removed pages must not be
            // scaled.
            get { return (this.m_boldFont != null); }
        }
        /// <summary>
        /// Returns the amount that the wizard has been scaled in the X direction;
        /// this is useful for deriving classes that need to know how much to resize their
        /// controls is not done for them automatically (e.g., any absolute size scaling/placement code.);
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public float ScaleXFactor
        {
            get { return m_xScale; }
        }

        /// <summary>
        /// Returns the amount that the wizard has been scaled in the Y direction;
        /// this is useful for deriving classes that need to know how much to resize their
        /// controls is not done for them automatically (e.g., any absolute size scaling/placement code.);
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public float ScaleYFactor
        {
            get { return m_yScale; }
        }
        #endregion

        /// <summary>
        /// Don't ask.  This is the most obscure property in the product but we need it to resize the Error editor on one page.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public int DescriptionPanelHeight
        {
            // The page area grows or shrinks by the same amount, because the description panel and
            // the middle panel are docked together.
            get {return this.u_descriptionPanel.Height;
            }
            set { this.u_descriptionPanel.Height = value; }
        }

        /// <summary>
        /// Moves to the next page as if the Next button had been clicked.
        /// </summary>
        public virtual void GoToNextPage()
		{
			this.u_nextButton_Click(this, new EventArgs());
		}
        /// <summary>
        /// Moves to the previous page as if the Back button had been clicked.
        /// </summary>
		public virtual void GoToPreviousPage()
		{
			this.u_backButton_Click(this, new EventArgs());
		}

        /// <summary>
        /// Clicks the Finish button if it is enabled.
        /// </summary>
        public virtual void Finish()
		{
			if (this.u_finishButton.Enabled)
			{  //to better avoid exceptions because this is a form's public method exposed to the external world.
				this.u_finishButton_Click(this, new EventArgs());
			}
		}

        /// <summary>
        /// Clicks the Cancel button if it is enabled.
        /// </summary>
        public virtual void Cancel()
        {
            if (this.u_cancelButton.Enabled)
            {//to better avoid exceptions because this is a form's public method exposed to the external world.
                this.u_cancelButton_Click(this, new EventArgs());
            }
        }

        /// <summary>
        /// Enables/disables the indicated button.  Note that you can hide the cancel button but not disable it;
        /// the button will be show but simply won't function (and control/box title-bars will not be disabled).
		/// The Back button is visibility controlled by IWizardPage.ClickableBackAllowed.
		///   Setting the flag optimistically does not assure availability of the back button, when not enough pages exist.
		///   This function removes the cut part of that equation!
        /// </summary>
        /// <param name="button">
        /// The button to disable
        /// </param>
        /// <param name="enable">
        /// True if the button should be enabled
        /// </param>
		public virtual void EnableButton (EditorButton button, bool enable)
		{
			EditorButton lButton = button;
			switch (lButton)
			{
				case EditorButton.Next:
					// A hidden button is left alone, so a later SetButtons decides its state.
					if (this.u_nextButton.Visible)
					{
						this.u_nextButton.Enabled = enable;
					}
					break;
				case EditorButton.Back:
					if (this.u_backButton.Visible)
					{
						this.u_backButton.Enabled = enable;
					}
					break;
				case EditorButton.Finish:
					if (this.u_finishButton.Visible)
					{
						this.u_finishButton.Enabled = enable;
						// Enter is tied to Finish only while Finish is enabled; disabling it
						// leaves no accept button.
						this.AcceptButton = (IButtonControl)(enable ? this.u_finishButton : null);
					}
					break;
				case EditorButton.Cancel:
					//info: if a spl dialog has close button, if the buttons are disabled, the screen reader can focus on button alone accessibility
					ControlBox = enable;
					this.u_cancelButton.Enabled = enable;
					this.CancelButton = (IButtonControl)(enable ? u_cancelButton : null);
					break;
			}
		}


        public void UpdateButtonsAndSteps()
        {
            SetButtons();
            BuildSteps();
        }

        public void SetFinishText(string t)
        {
            this.u_finishButton.Text = t;
        }



        #region Private helper methods

        /// <summary>
        /// Executes the data logic involved with inserting a page into the collection
        /// </summary>
        /// <param name="insertBeforePage"></param>
        /// <param name="newPage"></param>
        protected virtual void InsertThePage(IWizardPage insertBeforePage, IWizardPage newPage)
        {
            newPage.PageControl.Visible = false;

            // Every new page takes the tab index of the first page, so all pages share one tab
            // position within the page panel.
            if (m_pages.Count > 0)
                newPage.PageControl.TabIndex = m_pages[0].PageControl.TabIndex;

            if (insertBeforePage == null)
            {
                this.m_pages.Add(newPage);
            }
            else
            {
                // The caller must pass a page already in the list; otherwise IndexOf returns -1
                // and Insert throws.
                int index = this.m_pages.IndexOf(insertBeforePage);
                this.m_pages.Insert(index, newPage);
            }
            newPage.SetParent(this);
            // resize the new page to match the dialog
            newPage.PageControl.Dock = DockStyle.Fill;
            if (this.IsLoaded)
            {
                SizeF designTimeSize = this.AutoScaleBaseSize;
                // Same direction as the Load scaling, so a page added after Load matches the pages
                // scaled then.
                newPage.PageControl.Scale(new SizeF(
                    (float)(designTimeSize.Width) / (float) (this.m_designTimeAutoScaleSize.Width),
                    (float) (designTimeSize.Height) / (float) (this.m_designTimeAutoScaleSize.Height)));
            }
        }



        /// <summary>
        /// Sets the wizard to the standard size for the given editing environment
        /// and refreshes the intro image to match.
        /// </summary>
        /// <param name="size">
        /// The editor size (Large, Medium, Small)
        /// </param>
        private void SetSize(EditorSize size)
        {

            // when we change our size, then images may need to resize appropriately
            this.Size = WizardDialog.DialogSize(size);
            // Reruns the intro image setter so the default graphic matches the new size.
            this.IntroImage = this.IntroImage;
        }
        /// <summary>
        /// Configures the next, finish, etc. buttons.
        /// </summary>
        protected void SetButtons()
        {
            // Next and Cancel are enabled again on every page change, undoing any EnableButton
            // calls the previous page made.
            u_nextButton.Enabled = true;

            // Restore cancel #180485
            u_cancelButton.Enabled = true;
            CancelButton = this.u_cancelButton;

            // Checked before the last-page branch, so a one-page wizard shows Finish and no Back
            // or Next.
            if (m_currentPage == FirstPage)
            {
                u_backButton.Visible = false;

		        //#195217: Back button else condition does disable the back button which should remain disabled
		        u_backButton.Enabled = false;

                // If the first page is also the last, Finish replaces Next.
                u_nextButton.Visible = (m_currentPage != LastPage);
                u_finishButton.Visible = (m_currentPage == LastPage);
                // AcceptButton stays on Next even when Next is hidden on a single-page wizard;
                // EnableButton(Finish) can change it.
                AcceptButton = u_nextButton;
            }
            else if (m_currentPage == LastPage)
            {
                u_backButton.Visible = true;
                u_backButton.Enabled = true;
                u_nextButton.Visible = false;
                u_finishButton.Visible = true;
                AcceptButton = u_finishButton;
            }
            else
            {
                
                u_backButton.Visible = true;
                u_backButton.Enabled = true; 
                u_nextButton.Visible = true;
                u_finishButton.Visible = false;
                AcceptButton = u_nextButton;
            }
        }
        #endregion

        #region Event handling methods
        /// <summary>
        /// The Help button asks for help as F1 does: the wizard's help handlers show the topic.
        /// </summary>
        private void u_helpButton_Click(object sender, EventArgs e)
        {
            OnHelpRequested(new HelpEventArgs(MousePosition));
        }

        private void WizardBase_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs helpEvent)
		{
            OnHelp(helpEvent);
        }

        protected virtual bool ConfirmCancel()
        {
            CtxButtons result = MessageBoxHelper.YesNoBox(
                Strings.MessageBox_WizardDialog_ConfirmCancel_Message, 
                CtxButtons.No, 
                MessageBoxIcon.Question);

            return result == CtxButtons.Yes;
        }

        /// <summary>
        /// When the user clicks the cancel button, the default behavior is
        /// to close the form.  You can also hook into OnCancel if you don't
        /// need to perform actions before the close.  Use this carefully;
        /// if you perform prolonged actions, users can get confused when they
        /// it takes time for the form to close.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void u_cancelButton_Click(object sender, System.EventArgs e)
		{
            // If the user declines, the dialog result is reset to None so that the cancel button's
            // own DialogResult does not close the form.
            if (!ConfirmCancel())
            {
                m_Closing = false;
                this.DialogResult = DialogResult.None;
                return;
            }

			// Set before the dialog result so the Closing handler lets this close go through
			// instead of calling Cancel again.
			m_Closing = true;
			// Ask all the pages to release resources if their data prodders are holding onto
			// a transaction object. We pass Cancel because of speed concerns (we could just
			// as easily pass backward).
			foreach (IEditorPage page in m_pages)
			{
				IWizardPage wizPage = (IWizardPage)page;
				// Every page gets a Cancel validation, including pages never shown, and the
				// results are ignored.
				wizPage.PageValidate(EditorNavigation.Cancel);
			}

            this.RemoveNonDisposablePages();

            // giving the derived class the first shot.
            this.OnCancel(e);
            // cause the dialog to close with the cancel (Ok always from Finish).
			this.DialogResult = DialogResult.Cancel;
		}

        /// <summary>
        /// Override this to deal with cancel events in a derived class.
        /// </summary>
        /// <param name="e">Arguments.</param>
		protected virtual void OnCancel(System.EventArgs e)
		{
			
		}
		
        /// <summary>
        /// When the user clicks the finish button, the default behavior is
        /// to close the form.  You can also hook into OnFinish if you don't
        /// need to perform actions before the close.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Arguments.</param>
        protected virtual void u_finishButton_Click(object sender, System.EventArgs e)
		{
            // The flag and the disabled button stop a second click or a repeated call while
            // validation and OnFinish are running; both are restored if either refuses.
            if (!m_finishClicked)
            {
                m_finishClicked = true;
                u_finishButton.Enabled = false;
                // Validation runs first; OnFinish is called only if the page accepts, and only
                // when both return true is the dialog closed with OK.
                if (this.m_currentPage.PageValidate(EditorNavigation.Finish)
                    && this.OnFinish(e))
                {
                    // Set before the dialog result so the Closing handler does not treat the close
                    // as a cancel and ask for confirmation.
                    m_Closing = true;

                    // Tell Steel Dragon the dialog was closed with Finish.
                    this.DialogResult = DialogResult.OK;

                    //Always remove the Nonclosing pages
                    RemoveNonDisposablePages();
                }
                else
                {
                    u_finishButton.Enabled = true;
                    m_finishClicked = false;
                }
            }
		
		}

        /// <summary>
        /// Detaches every page whose DisposeOnClose is false, so the caller gets those pages back
        /// unscaled and without a parent, while the remaining pages stay with the dialog and its
        /// container.
        /// </summary>
        private void RemoveNonDisposablePages()
        {
            //Iterating the page collection within foreach is throwing an exception because we modify the list (collection!!)
            ArrayList removedPages = new ArrayList();

            // Pages to remove are collected first because RemovePage changes m_pages, which cannot
            // be changed while it is being enumerated.
            foreach (IWizardPage page in m_pages)
            {
                if (!page.DisposeOnClose)
                    removedPages.Add(page);
            }
            foreach (IWizardPage page in removedPages)
            {
                this.RemovePage(page);
            }
        }

        /// <summary>
        /// Override this to deal with finish events in a derived class.  Return true to
        /// dispose of the form; false to cancel this.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual bool OnFinish(System.EventArgs e)
        {
            return true;
        }


        /// <summary>
        /// Call the current page's help which puts the help in context.
        /// </summary>
        /// <param name="helpEvent">Event arguments.</param>
		protected virtual void OnHelp(System.Windows.Forms.HelpEventArgs helpEvent)
		{
			// give the help request over to the current page
			m_currentPage.OnHelp(helpEvent);
		}

		/// <summary>
		/// When the user clicks the Previous button, the default behavior is to transition
		/// to the previous page. The page validate function is called with a backward argument.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event arguments.</param>
        protected virtual void u_backButton_Click(object sender, System.EventArgs e)
        {
            // A page can veto leaving it by returning false from validation; nothing changes in
            // that case.
            if (m_currentPage.PageValidate(EditorNavigation.Backward))
			{
                IWizardPage newPage = m_currentPage;
                do
                {
                    // Steps back over headers and disabled pages. If the start of the list is
                    // reached first, this returns without moving, and the current page has already
                    // passed its Backward validation.
                    int index = m_pages.IndexOf(newPage);
                    // Bail out, if, for some reason, no default was provided.
                    if (index <= 0)
                        return;
                    newPage = m_pages[index - 1] as IWizardPage;
                }
                while (newPage.SubSectionHeader || newPage.Disabled);
                m_currentPage.PageControl.Visible = false;
                m_currentPage = newPage;
                
				// Let the page set the buttons since many pages may be unsuitable.
				SetButtons();
				// arrange the newly-loaded dialog
				ShowPage();
				// This calls SetButtons again and builds the steps list after the new page is in
				// the panel; the title counter depends on CurrentPage already being updated.
				UpdateButtonsAndSteps();
                // page has actived
				m_currentPage.PageActivate(EditorNavigation.Backward);
			}
        }

        /// <summary>
        /// When the user clicks the Forward button, the default behavior is to transition
        /// to the next page. The page validate function is called with a forward argument.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        protected virtual void u_nextButton_Click(object sender, System.EventArgs e)
        {
            if (m_currentPage.PageValidate(EditorNavigation.Forward))
			{
						
				// scan forward in the list for a suitable (not just the next in line) page.
				IWizardPage newPage = m_currentPage;
				do
				{
					int index = m_pages.IndexOf(newPage);
					// Bail out, if, for some reason, there was no default set.
					if (index + 1 >= m_pages.Count)
						return;
					newPage = m_pages[index + 1] as IWizardPage;
				}
				while (newPage.SubSectionHeader || newPage.Disabled);
                // The outgoing page is hidden before ShowPage runs, because ShowPage returns early
                // while the incoming page is still in the panel.
                m_currentPage.PageControl.Visible = false;
                m_currentPage = newPage;

				// Let the page set the buttons since many pages may be unsuitable.
				SetButtons();
				// arrange the newly-loaded dialog
				ShowPage();
				UpdateButtonsAndSteps();
                // page has actived
				m_currentPage.PageActivate(EditorNavigation.Forward);
			}
		}
        #endregion
        #region Auxiliary workers
		/// <summary>
		/// Activates the current page.
		/// </summary>
		protected void ShowPage()
		{
			if (m_currentPage == null)
			{
				return;
			}
			
			// One of the methods called here may cause this page to become active, making it 
			// the current page. So don't reshow.
			if (u_bottomPagePanel.Controls.Contains(m_currentPage.PageControl))
			{
				return;
			}

			u_bottomPagePanel.SuspendLayout();
			// Only one page is hosted at a time; the previous control is removed here and stays
			// hidden.
			u_bottomPagePanel.Controls.Clear();

            // With a screen reader the title gets focus so the new page is announced; otherwise
            // Finish, checked second, wins over Next.
            if (!Accessibility.IsScreenReaderOn)
            {
                if (this.u_nextButton.Visible)
                {
                    u_nextButton.Focus();
                }
                if (this.u_finishButton.Visible)
                {
                    u_finishButton.Focus();
                }
            }
            else
            {
                u_titleLabel.Focus();
            }
            u_bottomPagePanel.Controls.Add((Control)m_currentPage.PageControl);
			u_pageDescriptionLabel.XmlText = m_currentPage.WizardPageDescription;
			m_currentPage.PageControl.Visible=true;
			m_currentPage.PageControl.BringToFront();
            m_currentPage.SetPageFocus();
			u_titleLabel.UText = m_currentPage.WizardPageTitle;
            u_descriptionLabel.XmlText = m_currentPage.WizardHeaderDescription;
            // invisible labels should not be tab-stop or could achieve tab from button to focus an empty label
            if (u_descriptionLabel.XmlText == null ||
                u_descriptionLabel.XmlText == "")
            {
                u_descriptionLabel.TabStop = false;
            }
            else if (Accessibility.IsScreenReaderOn ||
                u_descriptionLabel.HelpLinkPresent)
            {
                u_descriptionLabel.TabStop = true;
            }
            else
            {
                u_descriptionLabel.TabStop = false;
            }
            if (u_pageDescriptionLabel.XmlText == null ||
                u_pageDescriptionLabel.XmlText == "")
            {
                u_pageDescriptionLabel.TabStop = false;
            }
            else if (Accessibility.IsScreenReaderOn ||
                u_pageDescriptionLabel.HelpLinkPresent)
            {
                u_pageDescriptionLabel.TabStop = true;
            }
            else
            {
                u_pageDescriptionLabel.TabStop = false;
            }
            ResizeLabel();
			u_descriptionPanel.Visible = !m_currentPage.IntroFinal;
			u_introGraphic.Visible = m_currentPage.IntroFinal;
			u_introGraphic.Dock = System.Windows.Forms.DockStyle.Fill;
			//Always make visible at intro and final page, these should not be messed up and turned off
			if (m_currentPage.IntroFinal)
			{
				u_stepsPanel.Visible = true;
			}
			else
			{
				u_stepsPanel.Visible = m_showSteps;
			}
			
			u_bottomPagePanel.ResumeLayout(true);
		}

		/// <summary>
		/// Activates the currently selected page when the dialog becomes active.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event arguments</param>
		private void WizardDialog_Activated(object sender, System.EventArgs e)
		{
			// Only the first activation sets page focus; later activations, such as returning from
			// a message box, leave focus where it was.
			if (m_activated == false)
			{
				m_currentPage.SetPageFocus();
				m_activated = true;
			}
		}

		/// <summary>
		/// Provide halfway decent resizing capability when the IDE/compiler size doesn't match
		/// the user machine parameters.
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void WizardBase_Load(object sender, System.EventArgs e)
		{
            // Calculate the scale factor to resize the children. Note that we recalculate because the Size
            // may have changed in the case of a user-supplied wizard size.
            SizeF f = this.AutoScaleBaseSize;
			// Load scales pages up by runtime/design-time base size; Dispose and RemovePage apply
			// the inverse so a page reused in another dialog returns to design size. Example:
			// design 5x13 and runtime 6x15 give 1.2 and about 1.154 here, and 5/6 and 13/15 on the
			// way back.
			this.m_xScale = (float)(f.Width) / (float) (m_designTimeAutoScaleSize.Width);
			this.m_yScale = (float)(f.Height) / (float) (m_designTimeAutoScaleSize.Height);
            // resize all the pages
            foreach (IEditorPage page in this.m_pages)
			{
				Control control = (Control)page;
				// The page already hosted in the bottom panel is left alone because the form's own
				// autoscaling has already scaled it with the panel; scaling it again would apply
				// the factor twice.
				if (!this.u_bottomPagePanel.Controls.Contains(control))
				{
					control.Scale(new SizeF(m_xScale, m_yScale));
				}
            }
            

			// get bold font that we need to display the steps
            m_boldFont = new Font(this.Font, this.Font.Style | FontStyle.Bold);

            // With no pages the dialog loads empty: no current page, no buttons set and no steps
            // built, so later handlers that use the current page must not run.
            if (m_pages.Count > 0)
            {
                // get the first page in the collection
                m_currentPage = m_pages[0] as IWizardPage;
                // Skips sub-section headers and disabled pages to find the first page that can be
                // shown; if every page is of that kind this throws rather than show nothing.
                while (m_currentPage.SubSectionHeader || m_currentPage.Disabled)
                {
                    if (m_pages.IndexOf(m_currentPage) + 1 == m_pages.Count)
                        throw new Exception("Can't find a valid first page");
                    m_currentPage = m_pages[m_pages.IndexOf(m_currentPage) + 1] as IWizardPage;
                }

                // based on the first page, show and hide the if required
                SetButtons();
                ShowPage();
                // The bold font is created on Load, and IsLoaded tests it, so the page scaling in
                // InsertThePage and RemovePage is skipped until this handler has run.
                u_titleLabel.Font = m_boldFont;
                u_stepsLabel.Font = m_boldFont;
                BuildSteps();
                m_currentPage.PageActivate(EditorNavigation.Forward);
            }
		}

		/// <summary>
		/// THis retrieves the correct step number for a given step and indent. The function keeps
		/// a list which represents the current nesting levels for each indent. It calculates the
		/// correct step by incrementing the indent level, adding it to the parent level, and returning.
		/// </summary>
		/// <param name="indent">The indent level of the step.</param>
		/// <param name="stepIndexes">The current step counters for each nesting level.</param>
		/// <returns>The number in sequence to show beside the step in the display</returns>
		private string GetStepNumber(int indent, ArrayList stepIndexes)
		{
			int Diffs, NewIndex;

			// Grows the counter list so the given indent has a slot. The loop adds one more slot
			// than needed, and the range removal below drops it.
			if ((indent + 1) > stepIndexes.Count)
			{
				Diffs = indent + 1 - stepIndexes.Count;
				for (NewIndex = 0; NewIndex <= Diffs; NewIndex++)
				{
					stepIndexes.Add(0);
				}
			}

			// Example: counters [1,2] then indent 1 gives [1,3] and "1.3."; then indent 0 gives
			// [2] and "2.", dropping the deeper counter so the next sub-step starts again at 1.
			stepIndexes[indent] = ((int)stepIndexes[indent]) + 1;
			string StepNumber = "";
			for (NewIndex = 0; NewIndex < stepIndexes.Count && NewIndex <= indent; NewIndex++)
			{
				StepNumber += stepIndexes[NewIndex] + ".";
			}

            // Deeper levels are dropped once a shallower step is numbered, so each new sub-section
            // restarts its count.
            if (NewIndex < stepIndexes.Count)
                stepIndexes.RemoveRange(NewIndex, (stepIndexes.Count - NewIndex));

			return StepNumber;
		}

		/// <summary>
		/// This calculates whether a subsection of this page has been completed yet. If it has not, then
		/// we will not show the colour emphasis check mark.
		/// </summary>
		/// <param name="page">The section heading page</param>
		/// <returns>Boolean value indicating whether the given page has been completed.</returns>
		private bool SubSectionCompleted(IWizardPage page)
		{
			// A header with no deeper steps after it is never reported complete.
			if (page.SubSectionHeader == true && NextPage(page,true) != null && NextPage(page,true).PageStepIndent > page.PageStepIndent)
			{
				IWizardPage lookahead = NextPage(page, true);
				// Finds the first page after the header's deeper steps; the section counts as done
				// once the current page has reached that page.
				while (lookahead != null && lookahead.PageStepIndent > page.PageStepIndent)
				{
					lookahead = NextPage(lookahead, true);
				}

				// When the sub-section runs to the end of the list it is reported complete.
				if (lookahead == null)
					return true;

				return (this.m_pages.IndexOf(lookahead) <= this.m_pages.IndexOf(this.CurrentPage));
			}

			return false;
		}

		/// <summary>
		/// This perform layout on the steps panel (left side of the wizard). The operation considers
		/// the position of the scroll bar and divides the total space between the labels. The panel
		/// scrolls to the current task if there is not enough room to show all steps in the wizard.
		/// To do this, it considers the position using m_pages.IndexOf.
		/// </summary>
		private void BuildSteps()
		{
			if (ShowSteps)
			{
				this.u_stepTextPanel.SuspendLayout();
				this.u_stepTextPanel.Controls.Clear();

				// The 17-pixel left offset keeps text clear of the 16-pixel state image at x 0,
				// and each indent level adds 16 pixels. Example: indent 2 starts at 17 + 32 = 49
				// plus the scroll offset.
				int standardIndent = 17;
				int imageLeft = 0;
				int curTop = 0;
				int curLeft = standardIndent;
				int scrollLeft = 0;
				int scrollPos = 0;

				bool currentPageFound = false;
				ArrayList stepIndexes = new ArrayList();
				stepIndexes.Add (0);

				//Create the labels manually because we can't do databinding or anything fancy like that in the studio
				scrollLeft = this.u_stepTextPanel.AutoScrollPosition.X;
				scrollPos = this.u_stepTextPanel.AutoScrollPosition.Y;
				curTop = scrollPos;
				// The scroll position is negative once the panel has scrolled, so this starts from
				// the current offset; the current page's top is added only when it would be cut
				// off.
				int interval = -scrollPos;

				for (IWizardPage page = this.FirstPage; page != null; page = this.NextPage(page, true))
				{
                    Label stepNumberLabel = new Label();
					stepNumberLabel.AutoSize = true;
					Label stepTextLabel = new Label();
					PictureBox stepStateImage = new PictureBox();

					curLeft = standardIndent + (page.PageStepIndent * 16) + scrollLeft;
					stepStateImage.Width = stepStateImage.Height = 16;
					stepNumberLabel.Text = this.GetStepNumber(page.PageStepIndent, stepIndexes);

					//Set formatting
					stepNumberLabel.Font = this.Font;
					stepTextLabel.Font = this.Font;
					stepTextLabel.Text = page.WizardStepCaption;

					stepNumberLabel.ForeColor = stepTextLabel.ForeColor = SystemColors.WindowText;
					stepStateImage.Image = u_imageList.Images[0];
					//accessibility properties
					stepStateImage.AccessibleName = this.u_stepLabel.AccessibleName;

					if (page == this.m_currentPage)
					{
						stepTextLabel.Font = this.m_boldFont;
						stepStateImage.Image = u_imageList.Images[1];
						stepStateImage.AccessibleName = this.u_currentStepLabel.AccessibleName;
						// Steps after the current page get the default image and colour; only
						// disabled ones are greyed.
						currentPageFound = true; //the rest will be unmarked
					}
					//After the current page, steps are not done yet; only disabled ones are greyed
					else if (currentPageFound == true)
					{
						if (page.Disabled == true)
						{
							stepNumberLabel.ForeColor = stepTextLabel.ForeColor = SystemColors.GrayText;
						}
					}
					//Before the current page, disabled steps are greyed
					else if (page.Disabled == true)
					{
						stepNumberLabel.ForeColor = stepTextLabel.ForeColor = SystemColors.GrayText;
					}
					else if (page.SubSectionHeader == true)
					{
						//If this subsection hasn't been completed, then it will show up
						if (SubSectionCompleted(page))
						{
							stepNumberLabel.ForeColor = stepTextLabel.ForeColor = SystemColors.GrayText;
							stepStateImage.Image = u_imageList.Images[2];
							stepStateImage.AccessibleName = this.u_previousStepLabel.AccessibleName;
						}
						else
						{
							stepTextLabel.Font = this.m_boldFont;
						}
					}
					else //this is a sub-item and everything has been previously completed
					{
						stepNumberLabel.ForeColor = stepTextLabel.ForeColor = SystemColors.GrayText;
						stepStateImage.Image = u_imageList.Images[2];
						stepStateImage.AccessibleName = this.u_previousStepLabel.AccessibleName;
					}

					// Wrap width leaves room for the scroll bar, so long captions wrap instead of
					// going under it.
					int lengthAvailable = u_stepTextPanel.Width - curLeft - this.u_vScrollBar1.Width;

					stepNumberLabel.Location = new Point(curLeft, curTop);

					using (Graphics g = stepTextLabel.CreateGraphics())
					{
						SizeF stepNumberAreaSize = g.MeasureString(stepNumberLabel.Text, stepNumberLabel.Font, lengthAvailable);
						stepNumberLabel.Width = (int)stepNumberAreaSize.Width;
					}
					// Step numbers are always measured, but they take space and are added to the
					// panel only when ShowStepNumbers is true.
					if (this.m_showStepNumbers)
					{
						curLeft = stepNumberLabel.Location.X + stepNumberLabel.Width + 4;
					}
					using (Graphics g = stepTextLabel.CreateGraphics())
					{
						SizeF stepTextareaSize = g.MeasureString(stepTextLabel.Text, stepTextLabel.Font, lengthAvailable);
						stepTextLabel.SetBounds(curLeft, curTop, lengthAvailable, (int)stepTextareaSize.Height);
						stepStateImage.SetBounds(imageLeft, curTop, 16, 16);
					}
					
					this.u_stepTextPanel.Controls.Add(stepStateImage);
					if (m_showStepNumbers)
					{
                        u_stepTextPanel.Controls.Add(stepNumberLabel);
                    }
					u_stepTextPanel.Controls.Add(stepTextLabel);

					// If this is the current page and we won't see the bottom line, go back to the start
					if (page == CurrentPage && ((curTop + stepTextLabel.Height) > u_stepTextPanel.Height || curTop < 0))
						interval += curTop;
					// 10 pixels of spacing between steps.
					curTop += (stepTextLabel.Height + 10);
				}

                u_stepTextPanel.AutoScrollPosition = new Point (u_stepTextPanel.AutoScrollPosition.X, interval);
				u_stepTextPanel.ResumeLayout(true);
			}

			// The counter counts only pages that can be shown, so headers and disabled pages are
			// not numbered. Example: 5 entries, one of them a header, gives "(k/4)".
			int numberOfPages = 0;
			for (IWizardPage resultPage = FirstPage; resultPage != null; resultPage = NextPage(resultPage, false))
			{
				numberOfPages++;
			}
			int currentIndex = 0;
			for (IWizardPage resultPage = FirstPage; resultPage != null; resultPage = NextPage(resultPage, false))
			{
				if (resultPage == CurrentPage)
					break;
				currentIndex++;
			}
			// Turns the zero-based position into one-based. If the current page is not among the
			// pages that can be shown, the result is the page count plus one.
			currentIndex ++;
            if (ShowPageNumberInTitle)
            {
                this.Text = (this.Title + " (" + currentIndex.ToString()
                    + "/" + numberOfPages + ")");
            }
            else
            {
                this.Text = this.Title;
            }

            if (Accessibility.IsScreenReaderOn)
            {
                  // Uses m_currentPage without a null check, so this runs only once a current page
                  // is set.
                  u_titleLabel.UText = m_currentPage.WizardPageTitle +
                    " (" + currentIndex.ToString() + "/" + numberOfPages + ")";
            }

        }

        /// <summary>
        /// Hook the closing event to preclude alt-f4 as an exit route.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void WizardDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing by the title-bar X or Alt+F4 goes through the Cancel path and its
            // confirmation. Cancel does nothing while the cancel button is disabled.
            if (!m_Closing)
            {
                // Mono closes as soon as the cancel button sets its DialogResult, before its Click
                // event: that close is left to the Click handler, which asks once.
                if (DialogResult == DialogResult.Cancel && u_cancelButton.Enabled)
                {
                    e.Cancel = true;
                    return;
                }
                Cancel();
            }
        }

        // While not thread safe, removing of this Method and its invocation causes the Label to stretch off the TopPage;
        // a dip from 31 to 12; which cannot be explained.
        private void ResizeLabel()
        {
            // We need to resize the label (if needed) ourselves. The docking algorithm in .NET 1.1
            // doesn't consider the anchor, only the fill dock property, to determine the size of the label.
            // If whe set the fill dock property to false, then WinForms scales the page control
            // wrong. .NET 2.x will end up doing the right thing.
            using (Graphics g = u_topPagePanel.CreateGraphics())
            {
                // The top panel collapses to zero height when there is no page description, so the
                // page gets the full height.
                if (u_pageDescriptionLabel.XmlText == null || u_pageDescriptionLabel.XmlText.Length == 0)
                {
                    u_topPagePanel.Height = 0;
                }
                else
                {
                    u_pageDescriptionLabel.PerformLayout();
                    // When this.u_titleLabel.Dock == DockStyle.Fill, it causes the u_titleLabel Height to be 31.
                    // Due to this the TopPanel's Height becomes 62.
                    // This was corrupting the Page when we attempt to remove a Page we get "Form Outdated".
                    // Setting u_titleLabel.Dock == DockStyle.None, and explicitly setting the
                    // location after InitializeComponent(), the u_titleLabel.Height is 20 as expected.
                    //This Height is inconsistent as we did change any of the properties after InitializeComponent()
                    //It appears that RosePlastic's method of sizing the Labels (TArea, TLabel) based on the String get them all messed up.

                    u_topPagePanel.Height = (u_topPagePanel.DockPadding.Top + u_topPagePanel.DockPadding.Bottom + u_pageDescriptionLabel.Height);
                }
            }
        }
        private void u_pageDescriptionLabel_TextChanged(object sender, System.EventArgs e)
        {
            ResizeLabel();
        }

        private void u_pageDescriptionLabel_SizeChanged(object sender, System.EventArgs e)
        {
            ResizeLabel();
        }
        #endregion

        #region Designer-generated code for class
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container ();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardDialog));
            this.u_bottomPanel = new System.Windows.Forms.Panel();
            this.u_separatorLabel = new System.Windows.Forms.Label();
            this.u_headerPanel = new System.Windows.Forms.Panel();
            this.u_buttonsPanel = new System.Windows.Forms.Panel();
            this.u_finishButton = new System.Windows.Forms.Button();
            this.u_backButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_nextButton = new System.Windows.Forms.Button();
            this.u_helpPanel = new System.Windows.Forms.Panel();
            this.u_helpButton = new System.Windows.Forms.Button();
            this.u_descriptionPanel = new System.Windows.Forms.Panel();
			this.u_descriptionLabel = new AssistiveText();
			this.u_titleLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            this.u_headerIcon = new System.Windows.Forms.PictureBox();
            this.u_stripePictureBox = new System.Windows.Forms.PictureBox();
            this.u_logoPictureBox = new System.Windows.Forms.PictureBox();
            this.u_dividerLabel = new System.Windows.Forms.Label();
            this.u_defaultIcon = new System.Windows.Forms.PictureBox();
            this.u_midPanel = new System.Windows.Forms.Panel();
            this.u_pagePanel = new System.Windows.Forms.Panel();
            this.u_bottomPagePanel = new System.Windows.Forms.Panel();
            this.u_topPagePanel = new System.Windows.Forms.Panel();
			this.u_pageDescriptionLabel = new AssistiveText();
            this.u_stepsPanel = new System.Windows.Forms.Panel();
            this.u_stepsLabel = new System.Windows.Forms.Label();
            this.u_introGraphic = new System.Windows.Forms.PictureBox();
            this.u_stepTextPanel = new System.Windows.Forms.Panel();
            this.u_stepLabel = new System.Windows.Forms.Label();
            this.u_previousStepLabel = new System.Windows.Forms.Label();
            this.u_currentStepLabel = new System.Windows.Forms.Label();
            this.u_defaultGraphic = new System.Windows.Forms.PictureBox();
            this.u_defaultGraphicLarge = new System.Windows.Forms.PictureBox();
			this.u_defaultGraphicSmall = new System.Windows.Forms.PictureBox();
            this.u_vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.u_stepDividerLabel = new System.Windows.Forms.Label();
            this.u_imageList = new System.Windows.Forms.ImageList(this.components);
            this.u_bottomPanel.SuspendLayout();
            this.u_headerPanel.SuspendLayout();
            this.u_buttonsPanel.SuspendLayout();
            this.u_helpPanel.SuspendLayout();
            this.u_descriptionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_headerIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_stripePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_logoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_defaultIcon)).BeginInit();
            this.u_midPanel.SuspendLayout();
            this.u_pagePanel.SuspendLayout();
            this.u_topPagePanel.SuspendLayout();
            this.u_stepsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_introGraphic)).BeginInit();
            this.u_stepTextPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphicLarge)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphicSmall)).BeginInit();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            this.u_bottomPanel.CausesValidation = false;
            this.u_bottomPanel.Controls.Add(this.u_separatorLabel);
            this.u_bottomPanel.Controls.Add(this.u_headerPanel);
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            this.u_bottomPanel.Name = "u_bottomPanel";
            // 
            // u_separatorLabel
            // 
            this.u_separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.u_separatorLabel, "u_separatorLabel");
            this.u_separatorLabel.Name = "u_separatorLabel";
            // 
            // u_headerPanel
            // 
            this.u_headerPanel.CausesValidation = false;
            this.u_headerPanel.Controls.Add(this.u_buttonsPanel);
            this.u_headerPanel.Controls.Add(this.u_helpPanel);
            resources.ApplyResources(this.u_headerPanel, "u_headerPanel");
            this.u_headerPanel.Name = "u_headerPanel";
            // 
            // u_buttonsPanel
            // 
            this.u_buttonsPanel.CausesValidation = false;
            this.u_buttonsPanel.Controls.Add(this.u_finishButton);
            this.u_buttonsPanel.Controls.Add(this.u_backButton);
            this.u_buttonsPanel.Controls.Add(this.u_cancelButton);
            this.u_buttonsPanel.Controls.Add(this.u_nextButton);
            resources.ApplyResources(this.u_buttonsPanel, "u_buttonsPanel");
            this.u_buttonsPanel.Name = "u_buttonsPanel";
            // 
            // u_finishButton
            // 
            resources.ApplyResources(this.u_finishButton, "u_finishButton");
            this.u_finishButton.Name = "u_finishButton";
            this.u_finishButton.Click += new System.EventHandler(this.u_finishButton_Click);
            // 
            // u_backButton
            // 
            resources.ApplyResources(this.u_backButton, "u_backButton");
            this.u_backButton.Name = "u_backButton";
            this.u_backButton.Click += new System.EventHandler(this.u_backButton_Click);
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.Click += new System.EventHandler(this.u_cancelButton_Click);
            // 
            // u_nextButton
            // 
            resources.ApplyResources(this.u_nextButton, "u_nextButton");
            this.u_nextButton.Name = "u_nextButton";
            this.u_nextButton.Click += new System.EventHandler(this.u_nextButton_Click);
            // 
            // u_helpPanel
            // 
            this.u_helpPanel.CausesValidation = false;
            this.u_helpPanel.Controls.Add(this.u_helpButton);
            resources.ApplyResources(this.u_helpPanel, "u_helpPanel");
            this.u_helpPanel.Name = "u_helpPanel";
            // 
            // u_helpButton
            // 
            resources.ApplyResources(this.u_helpButton, "u_helpButton");
            this.u_helpButton.Name = "u_helpButton";
            this.u_helpButton.Click += new System.EventHandler(this.u_helpButton_Click);
            // 
            // u_descriptionPanel
            // 
            this.u_descriptionPanel.BackColor = System.Drawing.SystemColors.Window;
            this.u_descriptionPanel.Controls.Add(this.u_descriptionLabel);
            this.u_descriptionPanel.Controls.Add(this.u_titleLabel);
            this.u_descriptionPanel.Controls.Add(this.u_headerIcon);
            this.u_descriptionPanel.Controls.Add(this.u_stripePictureBox);
            this.u_descriptionPanel.Controls.Add(this.u_logoPictureBox);
            this.u_descriptionPanel.Controls.Add(this.u_dividerLabel);
            this.u_descriptionPanel.Controls.Add(this.u_defaultIcon);
            resources.ApplyResources(this.u_descriptionPanel, "u_descriptionPanel");
            this.u_descriptionPanel.Name = "u_descriptionPanel";
            // 
			// u_descriptionLabel
			//
			resources.ApplyResources(this.u_descriptionLabel, "u_descriptionLabel");
			this.u_descriptionLabel.BackColor = System.Drawing.SystemColors.Window;
			this.u_descriptionLabel.Name = "u_descriptionLabel";
			this.u_descriptionLabel.XmlText = null;
			this.u_descriptionLabel.HelpLinkClicked += new System.EventHandler<AssistiveTextLinkClickedEventArgs>(u_descriptionLabel_HelpLinkClicked);
			// 
            // u_titleLabel
            // 
			this.u_titleLabel.AccessibleName = null;
			resources.ApplyResources(this.u_titleLabel, "u_titleLabel");
			this.u_titleLabel.BackColor = System.Drawing.SystemColors.Window;
			this.u_titleLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_titleLabel.Name = "u_titleLabel";
			this.u_titleLabel.TruncatedToolTipText = null;
			this.u_titleLabel.UntruncatedToolTipText = null;
            // 
            // u_headerIcon
            // 
            resources.ApplyResources(this.u_headerIcon, "u_headerIcon");
            this.u_headerIcon.Name = "u_headerIcon";
            this.u_headerIcon.TabStop = false;
            // 
            // u_stripePictureBox
            // 
            resources.ApplyResources(this.u_stripePictureBox, "u_stripePictureBox");
            this.u_stripePictureBox.Name = "u_stripePictureBox";
            this.u_stripePictureBox.TabStop = false;
            // 
            // u_logoPictureBox
            // 
            resources.ApplyResources(this.u_logoPictureBox, "u_logoPictureBox");
            this.u_logoPictureBox.Name = "u_logoPictureBox";
            this.u_logoPictureBox.TabStop = false;
            // 
            // u_dividerLabel
            // 
            this.u_dividerLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.u_dividerLabel, "u_dividerLabel");
            this.u_dividerLabel.Name = "u_dividerLabel";
            // 
            // u_defaultIcon
            // 
            resources.ApplyResources(this.u_defaultIcon, "u_defaultIcon");
            this.u_defaultIcon.Name = "u_defaultIcon";
            this.u_defaultIcon.TabStop = false;
            // 
            // u_midPanel
            // 
            this.u_midPanel.Controls.Add(this.u_pagePanel);
            this.u_midPanel.Controls.Add(this.u_stepsPanel);
            resources.ApplyResources(this.u_midPanel, "u_midPanel");
            this.u_midPanel.Name = "u_midPanel";
            // 
            // u_pagePanel
            // 
            this.u_pagePanel.BackColor = System.Drawing.SystemColors.Control;
            this.u_pagePanel.Controls.Add(this.u_bottomPagePanel);
            this.u_pagePanel.Controls.Add(this.u_topPagePanel);
            resources.ApplyResources(this.u_pagePanel, "u_pagePanel");
            this.u_pagePanel.Name = "u_pagePanel";
            // 
            // u_bottomPagePanel
            // 
            this.u_bottomPagePanel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_bottomPagePanel, "u_bottomPagePanel");
            this.u_bottomPagePanel.Name = "u_bottomPagePanel";
            // 
            // u_topPagePanel
            // 
            this.u_topPagePanel.BackColor = System.Drawing.SystemColors.Control;
            this.u_topPagePanel.Controls.Add(this.u_pageDescriptionLabel);
            resources.ApplyResources(this.u_topPagePanel, "u_topPagePanel");
            this.u_topPagePanel.Name = "u_topPagePanel";
            // 
			// u_pageDescriptionLabel
			//
			this.u_pageDescriptionLabel.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.u_pageDescriptionLabel, "u_pageDescriptionLabel");
            this.u_pageDescriptionLabel.Name = "u_pageDescriptionLabel";
			this.u_pageDescriptionLabel.XmlText = null;
			this.u_pageDescriptionLabel.HelpLinkClicked += new System.EventHandler<AssistiveTextLinkClickedEventArgs>(u_pageDescriptionLabel_HelpLinkClicked);
			// 
            // u_stepsPanel
            // 
            this.u_stepsPanel.BackColor = System.Drawing.SystemColors.Window;
            this.u_stepsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_stepsPanel.Controls.Add(this.u_stepsLabel);
            this.u_stepsPanel.Controls.Add(this.u_introGraphic);
            this.u_stepsPanel.Controls.Add(this.u_stepTextPanel);
            this.u_stepsPanel.Controls.Add(this.u_stepDividerLabel);
            resources.ApplyResources(this.u_stepsPanel, "u_stepsPanel");
            this.u_stepsPanel.Name = "u_stepsPanel";
            // 
            // u_stepsLabel
            // 
            resources.ApplyResources(this.u_stepsLabel, "u_stepsLabel");
            this.u_stepsLabel.Name = "u_stepsLabel";
            // 
            // u_introGraphic
            // 
            resources.ApplyResources(this.u_introGraphic, "u_introGraphic");
            this.u_introGraphic.Name = "u_introGraphic";
            this.u_introGraphic.TabStop = false;
            // 
            // u_stepTextPanel
            // 
            resources.ApplyResources(this.u_stepTextPanel, "u_stepTextPanel");
            this.u_stepTextPanel.Controls.Add(this.u_stepLabel);
            this.u_stepTextPanel.Controls.Add(this.u_previousStepLabel);
            this.u_stepTextPanel.Controls.Add(this.u_currentStepLabel);
            this.u_stepTextPanel.Controls.Add(this.u_defaultGraphic);
            this.u_stepTextPanel.Controls.Add(this.u_defaultGraphicLarge);
			this.u_stepTextPanel.Controls.Add(this.u_defaultGraphicSmall);
			this.u_stepTextPanel.Controls.Add(this.u_vScrollBar1);
            this.u_stepTextPanel.Name = "u_stepTextPanel";
            // 
            // u_stepLabel
            // 
            resources.ApplyResources(this.u_stepLabel, "u_stepLabel");
            this.u_stepLabel.Name = "u_stepLabel";
            // 
            // u_previousStepLabel
            // 
            resources.ApplyResources(this.u_previousStepLabel, "u_previousStepLabel");
            this.u_previousStepLabel.Name = "u_previousStepLabel";
            // 
            // u_currentStepLabel
            // 
            resources.ApplyResources(this.u_currentStepLabel, "u_currentStepLabel");
            this.u_currentStepLabel.Name = "u_currentStepLabel";
            // 
            // u_defaultGraphic
            // 
            resources.ApplyResources(this.u_defaultGraphic, "u_defaultGraphic");
            this.u_defaultGraphic.Name = "u_defaultGraphic";
            this.u_defaultGraphic.TabStop = false;
            // 
            // u_defaultGraphicLarge
            // 
            resources.ApplyResources(this.u_defaultGraphicLarge, "u_defaultGraphicLarge");
            this.u_defaultGraphicLarge.Name = "u_defaultGraphicLarge";
            this.u_defaultGraphicLarge.TabStop = false;
            // 
			// u_defaultGraphicSmall
			//
			resources.ApplyResources(this.u_defaultGraphicSmall, "u_defaultGraphicSmall");
			this.u_defaultGraphicSmall.Name = "u_defaultGraphicSmall";
			this.u_defaultGraphicSmall.TabStop = false;
			// 
            // u_vScrollBar1
            // 
            resources.ApplyResources(this.u_vScrollBar1, "u_vScrollBar1");
            this.u_vScrollBar1.Name = "u_vScrollBar1";
            // 
            // u_stepDividerLabel
            //
			resources.ApplyResources(this.u_stepDividerLabel, "u_stepDividerLabel");
			this.u_stepDividerLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.u_stepDividerLabel.Name = "u_stepDividerLabel";
            // 
            // u_imageList
            // 
            this.u_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_imageList.ImageStream")));
            this.u_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.u_imageList.Images.SetKeyName(0, "");
            this.u_imageList.Images.SetKeyName(1, "");
            this.u_imageList.Images.SetKeyName(2, "");
            // 
            // WizardDialog
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_midPanel);
            this.Controls.Add(this.u_descriptionPanel);
            this.Controls.Add(this.u_bottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.WizardBase_Load);
            this.Activated += new System.EventHandler(this.WizardDialog_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.WizardDialog_Closing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.WizardBase_HelpRequested);
            this.u_bottomPanel.ResumeLayout(false);
            this.u_headerPanel.ResumeLayout(false);
            this.u_buttonsPanel.ResumeLayout(false);
            this.u_helpPanel.ResumeLayout(false);
            this.u_descriptionPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_headerIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_stripePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_logoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_defaultIcon)).EndInit();
            this.u_midPanel.ResumeLayout(false);
            this.u_pagePanel.ResumeLayout(false);
            this.u_topPagePanel.ResumeLayout(false);
            this.u_stepsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_introGraphic)).EndInit();
            this.u_stepTextPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphicLarge)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_defaultGraphicSmall)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
        #region  Static methods to get standard sizes for your pages
        /// <summary>
        /// Returns the size of the viewable wizard page area for the given
        /// editing environment.
        /// </summary>
        /// <param name="editorSize">
        /// The editor size (Large, Medium, Small)
        /// </param>
        /// <returns>
        /// The page area's dimensions.
        /// </returns>
        static public System.Drawing.Size PageSize(EditorSize editorSize)
        {
            EditorSize lSize = editorSize;
            switch (lSize)
            {
                case EditorSize.Small:
                    return new System.Drawing.Size(296, 229);
                case EditorSize.Normal:
                    return new System.Drawing.Size(456, 309);
                case EditorSize.Large:
                    return new System.Drawing.Size(496, 429);
                // Sizes other than Small, Normal and Large fall back to 100 by 100.
                default:
                    return new System.Drawing.Size(100, 100);
            }
        }
        /// <summary>
        /// Return the page size, correcting if the page has a steps panel or is an intro page.
        /// </summary>
        /// <param name="editorSize">The size of editor we want</param>
        /// <param name="introFinal">True if we have an intro/final page</param>
        /// <param name="visibleSteps">True if the Steps pane is visible</param>
        /// <returns>A size</returns>
        static public System.Drawing.Size WizardPageSize(EditorSize editorSize, bool introFinal, bool visibleSteps)
        {
            System.Drawing.Size result = PageSize(editorSize);
            // Without the steps panel, a normal page gains the 163-pixel width it would take;
            // intro and final pages never do, because the steps panel always shows on them.
            if (!visibleSteps && !introFinal)
                result.Width += 163;
            
            // Intro and final pages have no description header, so their page area is 93 pixels
            // taller. Example: Normal intro gives 456 by 402.
            if  (introFinal)
                result.Height += 93;
            return result;
        }
        /// <summary>
        /// Internal utility method, but it can really be used by anyone:  Returns a wizard
        /// size given an editing environment.
        /// </summary>
        /// <param name="editorSize">
        /// The editor size (Large, Medium, Small)
        /// </param>
        /// <returns>
        /// The dialog's dimensions.
        /// </returns>
        static public System.Drawing.Size DialogSize(EditorSize editorSize)
        {
            EditorSize lSize = editorSize;
            switch (lSize)
            {
                case EditorSize.Small:
                    return new System.Drawing.Size(480, 400);
                case EditorSize.Normal:
                    return new System.Drawing.Size(640, 480);
                case EditorSize.Large:
                    return new System.Drawing.Size(680, 600);
                default:
                    return new System.Drawing.Size(100, 100);
            }
        }
        #endregion


        /// <summary>
        /// rethow the event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void u_descriptionLabel_HelpLinkClicked(object sender, AssistiveTextLinkClickedEventArgs e)
		{
            this.OnHelpLinkClicked(e);
		}

        /// <summary>
        /// Forward the edit box help link raise by rethorowing the event from this class.
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnHelpLinkClicked(AssistiveTextLinkClickedEventArgs args)
        {
            // The handler is checked for null because nobody may be subscribed.
            if (HelpLinkClicked != null)
                HelpLinkClicked(this, args);
        }

        /// <summary>
        /// rethow the event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_pageDescriptionLabel_HelpLinkClicked(object sender, AssistiveTextLinkClickedEventArgs e)
        {
            this.OnHelpLinkClicked(e);
        }


    }

}
