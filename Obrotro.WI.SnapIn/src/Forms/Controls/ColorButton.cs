/*
 * A UserControl that shows a color swatch on a button and lets the user pick a new color. Clicking
 * the inner button opens a ColorDialog seeded with the current color. On OK the color is stored in
 * m_ButtonColor, the button is repainted and ColorChanged is raised. The Paint handler draws the
 * stored color as an inset rectangle, and HtmlName reads and writes the same field as HTML color
 * text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Forms.Controls
{
    public class ColorButton : UserControl
    {
        /// <summary>
        /// Backing store read and written by ButtonColor, HtmlName, the click handler and the Paint
        /// handler.
        /// </summary>
        private Color m_ButtonColor = new System.Drawing.Color();
        private Button u_colorButton;
        private ColorDialog u_colorDialog;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Prefix for the inner button's accessible name. HtmlName appends the color text to it, so
        /// CtxAccessibleName must be set before HtmlName or the prefix is missing.
        /// </summary>
        string m_AccessibleName;

        public ColorButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Color associated with the ColorButton
        /// </summary>
        public Color ButtonColor
        {
            get { return m_ButtonColor; }
            set { m_ButtonColor = value; }
        }

        /// <summary>
        /// Rgb hex value of the color assosiated with the button
        /// </summary>
        public string HtmlName
        {
            get { return ColorTranslator.ToHtml(m_ButtonColor); }
            set
            {
                // If FromHtml cannot parse the text it throws here, before the accessible name is
                // touched.
                m_ButtonColor = ColorTranslator.FromHtml(value);
                // The accessible name becomes prefix plus the text exactly as passed, e.g. prefix
                // "Fill" and value "#FF0000" give "Fill#FF0000"; neither ButtonColor's setter nor
                // the dialog updates it.
                u_colorButton.AccessibleName = m_AccessibleName + value;
            }
        }

        /// <summary>
        /// Propety defining the accessible name of the apply
        /// button that assigns this a corresponding WindowsControl and ultimately
        /// identifying a control for automated testing.
        /// </summary>
        public string CtxAccessibleName
        {
            get
            {
                return m_AccessibleName;
            }
            set
            {
                m_AccessibleName = value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.u_colorButton = new System.Windows.Forms.Button();
            this.u_colorDialog = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // u_colorButton
            // 
            this.u_colorButton.Location = new System.Drawing.Point(0, 0);
            this.u_colorButton.Name = "u_colorButton";
            this.u_colorButton.TabIndex = 0;
            this.u_colorButton.Click += new System.EventHandler(this.u_colorButton_Click);
            this.u_colorButton.Paint += new System.Windows.Forms.PaintEventHandler(this.u_colorButton_Paint);
            // 
            // ColorButton
            // 
            this.Controls.Add(this.u_colorButton);
            this.Name = "ColorButton";
            this.Size = new System.Drawing.Size(73, 23);
            this.ResumeLayout(false);

        }
        #endregion

        #region public events

        public event EventHandler ColorChanged;

        #endregion

        #region Form event handlers

        private void u_colorButton_Click(object sender, System.EventArgs e)
        {
            // Seeding the dialog makes it open on the current color; on Cancel nothing is stored
            // and no event fires.
            u_colorDialog.Color = m_ButtonColor;
            DialogResult r = u_colorDialog.ShowDialog();
            if (r == System.Windows.Forms.DialogResult.OK)
            {
                m_ButtonColor = u_colorDialog.Color;
                // Repaint so the Paint handler draws the newly chosen color.
                u_colorButton.Invalidate(u_colorButton.ClientRectangle);
                if (ColorChanged != null)
                {
                    // Raised with the inner button as sender and the click's EventArgs, not with
                    // this control.
                    ColorChanged(sender, e);
                }
            }
        }

        private void u_colorButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Rectangle is a struct, so adjusting this copy leaves the button itself unchanged.
            Rectangle clientRectange = u_colorButton.ClientRectangle;
            const int margin = 6;
            // Total inset per axis, 6 pixels on each side; an axis of 12 pixels or less keeps its
            // full size. E.g. a 75x23 client area becomes a 63x11 swatch at (6,6).
            const int halfMargin = margin * 2;
            if (clientRectange.Width > halfMargin)
            {
                clientRectange.Width = clientRectange.Width - halfMargin;
                clientRectange.X = clientRectange.X + margin;
            }
            if (clientRectange.Height > halfMargin)
            {
                clientRectange.Height = clientRectange.Height - halfMargin;
                clientRectange.Y = clientRectange.Y + margin;
            }

            // A disabled control draws no swatch, only the plain button face.
            if (this.Enabled && (clientRectange.Height > 0) && (clientRectange.Width > 0))
            {
                Graphics graphics = e.Graphics;
                Brush fillColor = new SolidBrush(m_ButtonColor);
                graphics.FillRectangle(fillColor, clientRectange);
                Pen borderColor = new Pen(Color.Black);
                // DrawRectangle covers width+1 by height+1 pixels, so shrinking by one keeps the
                // black border on top of the filled area.
                clientRectange.Height = (clientRectange.Height - 1);
                clientRectange.Width = (clientRectange.Width - 1);
                graphics.DrawRectangle(borderColor, clientRectange);
            }
        }
        #endregion
    }
}
