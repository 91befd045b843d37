/*
 * A user control that shows an image beside a multi-line message label. A static map, built once
 * for the type, holds one Icon per IconType, made from resource bitmaps. Setting InfoIcon copies
 * the mapped icon into a new Bitmap and passes it to the Icon property. The Icon setter swaps the
 * picture box image and disposes the one it replaces, so the control owns every image it shows,
 * including one a caller passes in. Disabling the control also hides it.
 */
namespace Obrotro.WI.SnapIn.Forms.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;

    public class IconMessage : UserControl
    {
        public enum IconType
        {
            Error,
            Information,
            Warning,
        }

        /// <summary>
        /// Shared by every instance and filled once in the static constructor with all three enum
        /// values; looking up a value outside the enum throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<IconType, Icon> m_IconMap;

        static IconMessage()
        {
            IconMessage.m_IconMap = new Dictionary<IconType, Icon>();
            m_IconMap.Add(IconType.Error,
                GetIcon(Resources.Images.Error));
            m_IconMap.Add(IconType.Information,
                GetIcon(Resources.Images.Info));
            m_IconMap.Add(IconType.Warning,
                GetIcon(Resources.Images.Warning));
        }

        private static Icon GetIcon(Bitmap bitmap)
        {
            // Wraps the icon handle that GetHicon creates from the resource bitmap; the result
            // stays in the static map for the life of the type.
            Icon i = System.Drawing.Icon.FromHandle(bitmap.GetHicon());
            return i;
        }

        private IconType m_IconType;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox u_Icon;
        private TLabel u_InfoLabel;

        /// <summary>
        /// Creates an IconMessage Control that has information icon.
        /// This constructor is required under Designer Support.
        /// </summary>
        public IconMessage()
            : base()
        {
            // Must run before InfoIcon is set, because it creates u_Icon and u_InfoLabel, which
            // the Icon setter and the Message property use.
            InitializeComponent();

            // Init this control with information icon;
            InfoIcon = IconType.Information;
        }

        /// <summary>
        /// Creates an IconMessage Control that has a customized icon,
        /// which is one of the three predefined icons.
        /// </summary>
        public IconMessage(IconType icon, string message)
            : this(m_IconMap[icon].ToBitmap(), message)
        {
        }

        /// <summary>
        /// Creates an IconMessage Control that has a user-specified icon.
        /// </summary>
        public IconMessage(Image icon, string message)
            : this()
        {
            // Set image;
            Icon = icon;

            // Set message;
            u_InfoLabel.UText = message;
        }

        /// <summary>
        /// Gets or sets the Message string that is shown to the right of the icon
        /// </summary>
        [DefaultValue("Message")]
        [Description("Message text")]
        [Category("Appearance")]
        [Localizable(true)]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Message
        {
            get
            {
                return u_InfoLabel.UText;
            }
            set
            {
                u_InfoLabel.UText = value;
            }
        }

        /// <summary>
        /// Matches what the parameterless constructor sets, so the designer writes this property
        /// only when it differs from Information.
        /// </summary>
        [DefaultValue(IconType.Information)]
        [Description("Icon to display")]
        [Category("Appearance")]
        public IconType InfoIcon
        {
            get
            {
                return m_IconType;
            }
            set
            {
                m_IconType = value;
                // ToBitmap produces a new Bitmap on every set, so when the Icon setter later
                // disposes it, the shared Icon in the map is not touched.
                Icon = m_IconMap[m_IconType].ToBitmap();
            }
        }

        /// <summary>
        /// Kept out of the property grid and the designer code; at design time the image is chosen
        /// through InfoIcon.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public Image Icon
        {
            get { return u_Icon.Image; }
            set 
            {
                // The old image is kept until the picture box points at the new one, so the box
                // never holds a disposed image; it is null on the first set or after Icon = null.
                Image image = u_Icon.Image;
                u_Icon.Image = value;
                if (image != null)
                {
                    image.Dispose();
                }
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Visibility follows Enabled, so setting Enabled to false hides the message and
            // setting it to true shows it again.
            this.Visible = this.Enabled;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Going through the setter disposes the image currently shown.
                Icon = null;
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IconMessage));
            this.u_Icon = new System.Windows.Forms.PictureBox();
            this.u_InfoLabel = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.u_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // u_Icon
            // 
            resources.ApplyResources(this.u_Icon, "u_Icon");
            this.u_Icon.Name = "u_Icon";
            this.u_Icon.TabStop = false;
            // 
            // u_InfoLabel
            // 
            this.u_InfoLabel.AccessibleName = null;
            resources.ApplyResources(this.u_InfoLabel, "u_InfoLabel");
            this.u_InfoLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_InfoLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_InfoLabel.Multiline = true;
            this.u_InfoLabel.Name = "u_InfoLabel";
            this.u_InfoLabel.TruncatedToolTipText = null;
            this.u_InfoLabel.UntruncatedToolTipText = null;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_InfoLabel);
            this.Controls.Add(this.u_Icon);
            this.Name = "IconMessage";
            ((System.ComponentModel.ISupportInitialize)(this.u_Icon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
