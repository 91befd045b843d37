namespace Obrotro.WI.SnapIn.Forms.Controls
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Obrotro.WI.SnapIn.Resources;
    using Obrotro.WI.SnapIn.Util;
    using UITests.Support;

  /// <summary>
  /// Control to display the header (Title with Search) on the left side panel.
  /// </summary>
    [UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public sealed partial class HeaderControl : UserControl
    {
        /// <summary> Header gradient color top </summary>
        private static readonly Color BackgroundColor1 = Color.FromArgb(255, 255, 255);

        /// <summary> Header gradient color bottom </summary>
        private static readonly Color BackgroundColor2 = Color.FromArgb(255, 214, 210, 202);

        /// <summary> Header Border Color </summary>
        private static readonly Color BorderColor = Color.FromArgb(211, 211, 211);

        /// <summary> Header Title text color </summary>
        private static readonly Color TitleForegroundColor = Color.Black;

        /// <summary>
        /// Member Image variable which holds the image for the header
        /// </summary>
        private Image _headerImage;

        /// <summary>
        /// Member string variable which holds the title for the header
        /// </summary>
        private string _headerTitle;

        /// <summary>
        /// Member bool variable which holds the visibility of the search textbox for the header
        /// True = Visible
        /// False = Not-Visible
        /// </summary>
        private bool _headerSearchVisible;

        /// <summary>
        /// Member string variable which holds the idle text of the search textbox for the header
        /// </summary>
        private string _headerSearchIdleText;

        /// <summary>
        /// Member bool variable which holds the visibility of the AdvancedSearchControl
        /// True = Visible
        /// False = Not-Visible
        /// </summary>
        private bool _headerAdvancedSearchVisible;

        /// <summary>
        /// Initializes a new instance of the HeaderControl class
        /// </summary>
        public HeaderControl()
        {
            // InitializeComponent must run first, since every property setter below writes
            // straight into the child controls it creates.
            InitializeComponent();
            // Each setter pushes its value into the child controls, so this resets the designer's
            // placeholder image, "Header" title and expanded advanced panel.
            this.HeaderImage = Images.Folder;
            this.HeaderTitle = string.Empty;
            this.IsHeaderSearchVisible = false;
            // Setting false also swaps the arrow to BulletArrowDown, matching the collapsed panel.
            this.IsHeaderAdvancedSearchVisible = false;
        }

        /// <summary>
        /// Gets or sets the Image to be displayed on the header
        /// </summary>
        public Image HeaderImage
        {
            get
            {
                return _headerImage;
            }

            set
            {
                _headerImage = value;
                _pictureBox.Image = value;
            }
        }

        /// <summary>
        /// Gets or sets the Text to be displayed on the header
        /// </summary>
        public string HeaderTitle
        {
            get
            {
                return _headerTitle;
            }

            set
            {
                _headerTitle = value;
                _titleLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Search textbox is to be displayed on the header 
        /// True = Visible
        /// False = Not-Visible
        /// </summary>
        public bool IsHeaderSearchVisible
        {
            get
            {
                return _headerSearchVisible;
            }

            set
            {
                _headerSearchVisible = value;
                _searchTextBox.Visible = value;
                _searchPictureBox.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets a Text to be displayed as the default value for the search textbox
        /// </summary>
        public string HeaderSearchIdleText
        {
            get
            {
                return _headerSearchIdleText;
            }

            set
            {
                _headerSearchIdleText = value;
                // Writes straight into the textbox, so setting this replaces anything the user has
                // typed.
                _searchTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets a Boolean indicating if the Advanced Search is visible
        /// True = Visible
        /// False = Not-Visible
        /// </summary>
        public bool IsHeaderAdvancedSearchVisible
        {
            get
            {
                return _headerAdvancedSearchVisible;
            }

            set
            {
                _headerAdvancedSearchVisible = value;
                _advancedSearchContentPanel.Visible = value;
                // The arrow points up while the panel is open and down while it is closed, so the
                // icon shows what a click will do.
                _searchPictureBox.Image = value ? Images.BulletArrowUp : Images.BulletArrowDown;
            }
        }

        /// <summary>
        /// Draws the header panel with the gradient color and borders
        /// Draw operation should be avoided when Accessibility settings us sent to High Contrast
        /// </summary>
        /// <param name="sender">Sender </param>
        /// <param name="e">Parameter for Graphic object and Rectangle</param>
        private void Self_Paint(object sender, PaintEventArgs e)
        {
            // In high contrast nothing is painted and the title keeps its designer color, so
            // system colors show through.
            if (!Accessibility.isHighContrastOn())
            {
                // Draw background and border here instead of creating a derived label. Makes the control more reusabale.
                _titleLabel.ForeColor = TitleForegroundColor;

                // The gradient spans only the title/search row, not the advanced search panel
                // below it.
                Rectangle headerRect = _searchLayoutPanel.ClientRectangle;
                using (LinearGradientBrush brush = new LinearGradientBrush(headerRect, BackgroundColor1, BackgroundColor2, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, headerRect);
                }

                // Draw a border around the control
                // Normal border
                Rectangle borderRect = _searchLayoutPanel.ClientRectangle;
                // DrawRectangle draws one pixel past Width and Height, so shrinking by one keeps
                // the right and bottom edges visible; a 310x30 row gives a 309x29 rectangle.
                borderRect.Width -= 1;
                borderRect.Height -= 1;
                using (Pen pen = new Pen(BorderColor))
                {
                    e.Graphics.DrawRectangle(pen, borderRect);
                }

                // Header border
                borderRect = this.ClientRectangle;
                // Same one-pixel shrink for the outline of the whole control, which includes the
                // advanced search panel when open.
                borderRect.Width -= 1;
                borderRect.Height -= 1;
                using (Pen pen = new Pen(BorderColor))
                {
                    e.Graphics.DrawRectangle(pen, borderRect);
                }
            }
        }

        /// <summary>
        /// Changes the staus of the Advanced Search User control between Visible and Not-Visible
        /// </summary>
        /// <param name="sender">Sender </param>
        /// <param name="e">Event Args for the Click event</param>
        private void SearchPictureBox_Click(object sender, EventArgs e)
        {
            // Goes through the property so the panel visibility and the arrow image change
            // together.
            this.IsHeaderAdvancedSearchVisible = !this.IsHeaderAdvancedSearchVisible;
        }
    }
}
