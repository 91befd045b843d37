/*
 * Implements a Windows Forms IP address editor as a panel that hosts four nested TextBoxOctet
 * boxes with dot labels between them, sized and placed by AutoResize to fit the current font. Each
 * octet filters keystrokes and pastes, checks its value against its own OctetRange, and rewrites
 * its text through FormatText. Octets move focus among themselves through the
 * NextOctet/PreviousOctet links. Before some focus moves the panel's specialOnGetFocus field is
 * set, telling the octet that gains focus where to put the caret. Any octet edit raises the
 * panel's TextChanged, and focus leaving all four octets raises the panel's LostFocus.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;
using Obrotro.WI.SnapIn.Forms.Controls.Design;

namespace Obrotro.WI.SnapIn.Forms.Controls
{
    // For Visual InheritanceDesigner does not allow to inherit from a control that inherits from
    // another control if you don't provide a designer
    [Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
    [ToolboxBitmap(typeof(TextBoxIpAddress),"TextBoxIpAddress.bmp")]
    public class TextBoxIpAddress : System.Windows.Forms.Panel
    {
        // const
        private const int WM_KEYDOWN = 0x100;
        /// <summary>
        /// These message IDs, with WM_KEYDOWN, are matched against incoming messages in the nested
        /// octet's ProcessKeyMessage and WndProc.
        /// </summary>
        private const int WM_PASTE   = 0x302;
        private const int WM_KILLFOCUS = 0x0008;

        // vars
        private int specialOnGetFocus = 0;

        /// <summary>
        /// Kept as a field so the BackColor setter can pick SystemColors.Control while read-only
        /// without losing the color that was asked for.
        /// </summary>
        private bool readOnly = false;
        private bool allowWildCards = false;
        /// <summary>
        /// Holds the requested color, while base.BackColor may hold the read-only gray, so clearing
        /// ReadOnly can restore the requested color.
        /// </summary>
        private Color backColor = SystemColors.Window;
        /// <summary>
        /// Read by each octet in OnGotFocus at the moment it gains focus, so changing it has no
        /// effect until the next focus change.
        /// </summary>
        private bool autoSelect = true;
        /// <summary>
        /// The four octets from left to right; the nested class reaches into these private fields
        /// through its Parent property.
        /// </summary>
        private TextBoxOctet textBox0;
        private TextBoxOctet textBox1;
        private TextBoxOctet textBox2;
        private TextBoxOctet textBox3;
        private Label label1 = new Label();
        private Label label2 = new Label();
        private Label label3 = new Label();
        /// <summary>
        /// Placeholders are {0} the typed value, {1} the range minimum and {2} the maximum. An
        /// empty string turns off the message box: typing past Max is then refused in OnKeyPress,
        /// and out-of-range text is cleared when the octet loses focus.
        /// </summary>
        private string rangeValidationMessage = "{0} is not a valid entry. Please specify a value between {1} and {2}";
        private string rangeValidationCaption = "Error";
        /// <summary>
        /// Split on this gives four parts only when the input has exactly three dots, so "1.2.3"
        /// and "1.2.3.4.5" are both rejected.
        /// </summary>
        private static readonly char[] dot_separator = new char[] {'.'};
        /// <summary>
        /// Compared as exact text with the joined octets in IsSpecialAddress, so an entry only
        /// matches when it is written the way FormatText writes octets, without leading zeros.
        /// </summary>
        private string[] specialAddresses = new string[]{"0.0.0.0", "10.0.0.0", "14.0.0.0", "24.0.0.0", "39.0.0.0", "127.0.0.0",
                                                         "128.0.0.0", "169.254.0.0", "172.16.0.0", "191.255.0.0", "192.0.0.0",
                                                         "192.0.2.0", "192.88.99.0", "192.168.0.0", "198.18.0.0",
                                                         "223.255.255.0", "224.0.0.0", "240.0.0.0"};
        /// <summary>
        /// Wild cards are off unless the other constructor is used or AllowWildCards is set later.
        /// </summary>
        public TextBoxIpAddress() : this(false)
        {
        }

        public TextBoxIpAddress(bool allowWildCards)
        {
            this.allowWildCards = allowWildCards;

            // The first octet's default minimum is 1, so an address beginning with 0 is rejected
            // by FormatText, and by the range checks on typing, on paste and on lost focus.
            textBox0 = new TextBoxOctet(new OctetRange(1,255), allowWildCards);
            textBox1 = new TextBoxOctet(new OctetRange(0,255), allowWildCards);
            textBox2 = new TextBoxOctet(new OctetRange(0,255), allowWildCards);
            textBox3 = new TextBoxOctet(new OctetRange(0,255), allowWildCards);

            // textBox3 never gets a NextOctet, so it alone keeps isLastOctet true; dot, wild card
            // and third-digit navigation in OnKeyPress rely on these links.
            textBox0.NextOctet = textBox1;
            textBox1.PreviousOctet = textBox0;
            textBox1.NextOctet = textBox2;
            textBox2.PreviousOctet = textBox1;
            textBox2.NextOctet = textBox3;
            textBox3.PreviousOctet = textBox2;

            // Lets the panel itself take focus; OnGotFocus then hands that focus to textBox0.
            SetStyle(ControlStyles.Selectable,true);

            BorderStyle = BorderStyle.Fixed3D;
            // Sets the field and then runs the BackColor setter so the labels and octets get the
            // same color.
            BackColor = backColor = SystemColors.Window;
            Cursor = Cursors.IBeam;

            // Labels go in before the text boxes; AutoResize then brings each octet to the front
            // because each dot label is wider than the gap before the next octet and overlaps it.
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);

            Controls.Add(textBox3);
            Controls.Add(textBox2);
            Controls.Add(textBox1);
            Controls.Add(textBox0);

            label1.TabIndex = 0;
            label1.Text = ".";
            label1.TextAlign = ContentAlignment.TopCenter;

            label2.TabIndex = 0;
            label2.Text = ".";
            label2.TextAlign = ContentAlignment.TopCenter;

            label3.TabIndex = 0;
            label3.Text = ".";
            label3.TextAlign = ContentAlignment.TopCenter;

            // This order is what Parent.SelectNextControl walks for dot and arrow moves; those
            // calls pass tabStopOnly false because each octet has TabStop off.
            textBox0.TabIndex = 0;
            textBox1.TabIndex = 1;
            textBox2.TabIndex = 2;
            textBox3.TabIndex = 3;

            // AutoResize reads Handle, so the window handle is created during construction.
            AutoResize();
        }
        
        /// <summary>
        /// Backing delegate for the TextChanged event below, which hides Control.TextChanged.
        /// </summary>
        private EventHandler _onTextChangedEvent;
        [Category("Behavior")]
        [Browsable(true)]
        [Description("Fired when the IP address is edited")]
        public event EventHandler TextChanged
        {
            add { _onTextChangedEvent += value; }
            remove { _onTextChangedEvent -= value; }
        }

        /// <summary>
        /// Raises only the handlers added through this class's TextChanged and does not call base.
        /// Each octet's OnTextChanged calls this, so setting Text to a full address can raise it up
        /// to four times, once per octet whose text changes.
        /// </summary>
        protected override void OnTextChanged(EventArgs eventArgument)
        {
            if (_onTextChangedEvent != null)
                _onTextChangedEvent(this, eventArgument);
        }

        /// <summary>
        /// Clears each octet in turn; each clear that changes text raises TextChanged through the
        /// octet forwarding.
        /// </summary>
        public void Empty()
        {
            textBox0.Empty();
            textBox1.Empty();
            textBox2.Empty();
            textBox3.Empty();
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [Browsable(true)]
        [Description("Gets or sets a value indicating whether or not to allow wild cards to represent IP ranges for this control.")]
        public bool AllowWildCards
        {
            get
            {
                return allowWildCards;
            }
            set
            {
                // Only the flag changes here; an octet already showing "*" keeps that text.
                allowWildCards = value;
                textBox0.AllowWildCards = allowWildCards;
                textBox1.AllowWildCards = allowWildCards;
                textBox2.AllowWildCards = allowWildCards;
                textBox3.AllowWildCards = allowWildCards;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsValid
        {
            get
            {
                // A wild card "*" counts as non-empty, so "10.*.*.*" passes when wild cards are
                // allowed; an address listed in SpecialAddresses fails even though all four octets
                // are filled.
                return !textBox0.IsEmpty && !textBox1.IsEmpty && !textBox2.IsEmpty && !textBox3.IsEmpty && !IsSpecialAddress;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsEmpty 
        {
            get
            {
                // True when any single octet is empty, so a half-typed address is both IsEmpty and
                // not IsValid.
                return textBox0.IsEmpty || textBox1.IsEmpty || textBox2.IsEmpty || textBox3.IsEmpty;
            }
        }

        [Category("Behavior")]
        [Description("Controls whether the text in the edit control can be changed or not.")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool ReadOnly
        {
            get 
            {
                return readOnly;
            }
            set
            {
                textBox0.ReadOnly = value;
                textBox1.ReadOnly = value;
                textBox2.ReadOnly = value;
                textBox3.ReadOnly = value;
                // readOnly is stored before BackColor is re-applied so the setter sees the new
                // state and switches between the gray and the stored color.
                readOnly = value;
                BackColor = backColor;
            }
        }
        
        [Category("Behavior")]
        [Description("Auto select each field when it receives focus.")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool AutoSelect
        {
            get 
            {
                return autoSelect;
            }
            set
            {
                autoSelect = value;
            }
        }

        [Category("Behavior")]
        [Localizable(true)]
        [Browsable(true)]
        [Description("Message to be displayed if the user inputs an octet value out of range(1 - 255).")]
        public string RangeValidationMessage
        {
            set
            {
                rangeValidationMessage = value; 
            }
            get
            {
                return rangeValidationMessage;
            }
        }

        [Category("Behavior")]
        [Localizable(true)]
        [Browsable(true)]
        [Description("Caption of the message box to be displayed if the user inputs an octet value out of range(1 - 255).")]
        public string RangeValidationCaption
        {
            set
            {
                rangeValidationCaption = value; 
            }
            get
            {
                return rangeValidationCaption;
            }
        }

        [Browsable(false)]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("The text contained in the control.")]
        public string SafeText
        {
            get
            {
                if(IsValid)
                    return textBox0.Text+"."+textBox1.Text+"."+textBox2.Text+"."+textBox3.Text;
                return String.Empty;
            }
            set
            {
                // Null or empty input clears the control; this setter never throws.
                if(value == null || value.Length == 0)
                {
                    Empty();
                    return;
                }

                string[] octets = value.Split(dot_separator);
                if(octets.Length == 4)
                {
                    textBox0.Text = textBox0.FormatText(octets[0]);
                    textBox1.Text = textBox1.FormatText(octets[1]);
                    textBox2.Text = textBox2.FormatText(octets[2]);
                    textBox3.Text = textBox3.FormatText(octets[3]);
                    
                    // Octets are assigned one by one, so any octet that FormatText rejected, or a
                    // special address, leaves partial text that is then cleared here.
                    if(!IsValid)
                        Empty();
                }
                else
                    Empty();
            }
        }

        [Category("Appearance")]
        [Description("The text contained in the control.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                // Does not consult SpecialAddresses; it only needs all four octets filled.
                if(!textBox0.IsEmpty && !textBox1.IsEmpty && !textBox2.IsEmpty && !textBox3.IsEmpty)
                    return textBox0.Text+"."+textBox1.Text+"."+textBox2.Text+"."+textBox3.Text;

                return String.Empty;
            }
            set
            {
                // While sited on a design surface, text starting with that prefix clears the
                // control rather than going through the parsing below, which would throw on it.
                if(this.Site != null && this.Site.DesignMode && value != null && value.StartsWith("textBoxIpAddress"))
                {
                    Empty();
                    return;
                }

                if(value == null || value.Length == 0)
                {
                    Empty();
                    return;
                }

                // All four parts are checked before any octet is assigned, so a thrown
                // ArgumentException leaves the previous address in place.
                string[] octets = value.Split(dot_separator);
                string octet0, octet1, octet2, octet3;
                if(octets.Length == 4)
                {
                    // FormatText returns an empty string for unparsable or out-of-range text; for
                    // example "0" for the first octet with range 1..255 throws "First octet is
                    // invalid."
                    octet0 = textBox0.FormatText(octets[0]);
                    if (octet0.Length == 0)
                        throw new ArgumentException("First octet is invalid.", "value");

                    octet1 = textBox1.FormatText(octets[1]);
                    if (octet1.Length == 0)
                        throw new ArgumentException("Second octet is invalid.", "value");

                    octet2 = textBox2.FormatText(octets[2]);
                    if (octet2.Length == 0)
                        throw new ArgumentException("Third octet is invalid.", "value");

                    octet3 = textBox3.FormatText(octets[3]);
                    if (octet3.Length == 0)
                        throw new ArgumentException("Fourth octet is invalid.", "value");
                }
                else
                    throw new ArgumentException("IP Address contains the wrong number of octets.", "value");

                // Reached only after all four parts passed. Unlike SafeText, this assignment does
                // not check SpecialAddresses.
                textBox0.Text = octet0;
                textBox1.Text = octet1;
                textBox2.Text = octet2;
                textBox3.Text = octet3;
            }
        }

        [Category("Appearance")]
        [AmbientValue(null)]
        [Description("The font used to display text in the control.")]
        [Browsable(true)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                // Font metrics drive the octet and dot sizes, so the layout and the panel size are
                // redone.
                AutoResize();
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [TypeConverter(typeof(ColorConverter))]
        [DefaultValue(typeof(Color), "Window")]
        [Description("The background color used to display text in the control.")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                backColor = value;
                // The stored request is kept in backColor; what is shown is gray while read-only.
                value = (readOnly) ? SystemColors.Control : backColor;
                base.BackColor = value;
                label1.BackColor = value;
                label2.BackColor = value;
                label3.BackColor = value;
                textBox0.BackColor = value;
                textBox1.BackColor = value;
                textBox2.BackColor = value;
                textBox3.BackColor = value;
            }
        }
        
        [Browsable(true)]
        [DefaultValue(typeof(Cursor), "IBeam")]
        [Category("Appearance")]
        [TypeConverter(typeof(CursorConverter))]
        [AmbientValue(null)]
        [Description("The background color used to display text in the control.")]
        public override Cursor Cursor
        {
            get
            {
                return base.Cursor;
            }
            set
            {
                // The children cover the panel's client area, so the cursor is copied to each of
                // them as well.
                base.Cursor = value;
                label1.Cursor = value;
                label2.Cursor = value;
                label3.Cursor = value;
                textBox0.Cursor = value;
                textBox1.Cursor = value;
                textBox2.Cursor = value;
                textBox3.Cursor = value;
            }
        }

        [Category("Appearance")]
        [Description("Indicates the type of border the control should display.")]
        [DefaultValue(BorderStyle.Fixed3D)]
        [Browsable(true)]
        public BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(typeof(OctetRange), "1, 255")]
        [TypeConverter(typeof(OctetRangeConverter))]
        [Description("Determines the range of valid values for the octet.")]
        public OctetRange ValidRangeOctet0
        {
            get
            {
                // Returns the octet's public field; the same range governs FormatText, key
                // presses, pastes and lost-focus checks. Setting a new range does not re-check
                // text already in the octet.
                return textBox0.validRange;
            }
            set
            {
                textBox0.validRange = value;
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(typeof(OctetRange), "0, 255")]
        [TypeConverter(typeof(OctetRangeConverter))]
        [Description("Determines the range of valid values for the octet.")]
        public OctetRange ValidRangeOctet1
        {
            get
            {
                return textBox1.validRange;
            }
            set
            {
                textBox1.validRange = value;
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(typeof(OctetRange), "0, 255")]
        [TypeConverter(typeof(OctetRangeConverter))]
        [Description("Determines the range of valid values for the octet.")]
        public OctetRange ValidRangeOctet2
        {
            get
            {
                return textBox2.validRange;
            }
            set
            {
                textBox2.validRange = value;
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(typeof(OctetRange), "0, 255")]
        [TypeConverter(typeof(OctetRangeConverter))]
        [Description("Determines the range of valid values for the octet.")]
        public OctetRange ValidRangeOctet3
        {
            get
            {
                return textBox3.validRange;
            }
            set
            {
                textBox3.validRange = value;
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [TypeConverter(typeof(CollectionConverter))]
        [Editor(typeof(SpecialAddressesEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("List of special IP Addresses that are considered invalid input.")]
        public string[] SpecialAddresses
        {
            get
            {
                return specialAddresses;
            }
            set
            {
                // first remove invalid IPs
                //
                TextBoxIpAddress txt_temp = new TextBoxIpAddress(true);
                // The temporary control allows wild cards and the full 0..255 range in every
                // octet, so an entry passes or fails only on its shape and its numbers.
                OctetRange range = new OctetRange(0,255);
                txt_temp.ValidRangeOctet0 = range;
                txt_temp.ValidRangeOctet1 = range;
                txt_temp.ValidRangeOctet2 = range;
                txt_temp.ValidRangeOctet3 = range;
                // Clearing its list keeps an entry from being rejected just because it equals one
                // of the default special addresses.
                txt_temp.specialAddresses = new string[0];
                int valid_count = 0;
                for(int i = 0; i < value.Length; i++)
                {
                    // SafeText empties the temporary control on any rejected entry, so IsValid is
                    // false for it.
                    txt_temp.SafeText = value[i];
                    if(txt_temp.IsValid)
                        valid_count++;
                    else
                        value[i] = null;
                }
                // Copies the surviving entries in order into an array of exactly valid_count
                // slots.
                string[] valid_ip = new string[valid_count];
                int pos = 0;
                for(int i = 0; i < value.Length; i++)
                {
                    if(value[i] != null)
                        valid_ip[pos++] = value[i];
                }

                // Entries are stored as given, not as FormatText would write them.
                specialAddresses = valid_ip;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SpecialAddressesAsString
        {
            get
            {
                // An empty list gives "" instead of a leading separator.
                if(specialAddresses.Length == 0)
                    return String.Empty;

                // Allocate a big chunk of memory to avoid _frequent_ reallocations as the string grows
                StringBuilder sb = new StringBuilder(300);
                sb.Append(specialAddresses[0]);
                for(int i = 1; i < specialAddresses.Length; i++)
                {
                    sb.Append(", ");
                    sb.Append(specialAddresses[i]);
                }

                return sb.ToString();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSpecialAddress
        {
            get
            {
                // Built even when octets are empty, e.g. "10..0.0", which then matches no
                // well-formed entry.
                string typed_in_address = textBox0.Text+"."+textBox1.Text+"."+textBox2.Text+"."+textBox3.Text;
                foreach(string ipstring in specialAddresses)
                {
                    if(typed_in_address == ipstring)
                        return true;
                }
                return false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size Size
        {
            get 
            {
                // Hides the base Size with a getter only, so size can't be set through this class;
                // AutoResize sets base.Size from the font.
                return base.Size;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoScroll 
        {
            get 
            {
                // This getter reports false whatever value was assigned.
                return false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size AutoScrollMargin 
        {
            get 
            {
                return Size.Empty;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size AutoScrollMinSize 
        {
            get 
            {
                return Size.Empty;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage 
        {
            get 
            {
                // This getter reports null whatever image was assigned.
                return null;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // The panel never keeps focus for itself; typing always starts in the first octet.
            textBox0.Focus();
            base.OnGotFocus(e);
        }

        private void AutoResize()
        {
            // Lays the four octets and three dots out left to right on one row at y = 1 and sets
            // the panel size from the total width; runs at construction and whenever Font changes.
            Font font         = Font;
            Font bold_font    = new Font(font, FontStyle.Bold);
            // Reading Handle creates the window handle if it does not exist yet.
            Graphics graphics = Graphics.FromHwnd(Handle);
            // The width of "555" in the normal font is used as the width of every octet box,
            // enough for three digits.
            SizeF phsize      = graphics.MeasureString("555", font);
            SizeF dotsize     = graphics.MeasureString(".", bold_font);

            int phx = (int)Math.Ceiling(phsize.Width);
            int phy = (int)phsize.Height;
            int dotx = (int)Math.Ceiling(dotsize.Width);
            // The x step after each dot is half the bold dot width, rounded up and made odd.
            // Example: a dot 4.2 wide gives ceil(2.1) = 3, which stays; a dot 3.5 wide gives
            // ceil(1.75) = 2, which becomes 3.
            int doty_offset = (int)Math.Ceiling(dotsize.Width / 2);
            if(doty_offset % 2 == 0)
                ++doty_offset;

            Size ph_size  = new Size(phx, phy);
            Size dot_size = new Size(dotx, phy);

            // Example with phx = 22 and doty_offset = 3: the octets start at 0, 25, 50 and 75 and
            // the dots at 22, 47 and 72.
            int x = 0;

            // Textbox0
            textBox0.Font = font;
            textBox0.Location = new Point(x, 1);
            textBox0.Size = ph_size;
            textBox0.BringToFront();

            x += phx; // textBox0 width

            // Dot
            label1.Font = bold_font;
            label1.Location = new Point(x, 1);
            label1.Size = dot_size;

            x += doty_offset; // Dot width

            // Textbox1
            textBox1.Font = font;
            textBox1.Location = new Point(x, 1);
            textBox1.Size = ph_size;
            textBox1.BringToFront();

            x += phx; // textBox1 widtg

            // Dot
            label2.Font = bold_font;
            label2.Location = new Point(x, 1);
            label2.Size = dot_size;

            x += doty_offset; // Dot width

            // Textbox2
            textBox2.Font = font;
            textBox2.Location = new Point(x, 1);
            textBox2.Size = ph_size;
            textBox2.BringToFront();

            x += phx; // textBox2 width

            // Dot
            label3.Font = bold_font;
            label3.Location = new Point(x, 1);
            label3.Size = dot_size;

            x += doty_offset; // Dot width

            // Textbox3
            textBox3.Font = font;
            textBox3.Location = new Point(x, 1);
            textBox3.Size = ph_size;
            textBox3.BringToFront();

            // Continuing the example, 75 + 22 + 3 + 2 gives a total width of 102.
            x += phx + doty_offset + 2;

            // The panel is 8 pixels taller than a text line to leave room for the border and the
            // one-pixel top offset.
            base.Size = new Size(x, phy + 8);
        }

        class TextBoxOctet : TextBox
        {
            /// <summary>
            /// Typed or pasted as a whole octet's text to stand for any value when wild cards are
            /// allowed.
            /// </summary>
            public const char WildCardChar = '*';

            private readonly string WildCardString = WildCardChar.ToString(CultureInfo.InvariantCulture);
            private TextBoxOctet previousOctet = null;
            private TextBoxOctet nextOctet = null;
            private bool isLastOctet = false;
            private bool allowWildCards = false;
            public OctetRange validRange;
            /// <summary>
            /// Re-entry counter: OnGotFocus and the message box path in LateRangeValidation raise
            /// it, and OnLostFocus does nothing while it is above zero.
            /// </summary>
            private int inLostFocusDepth = 0;

            private TextBoxOctet()
            {
            }

            public TextBoxOctet(OctetRange validRange, bool allowWildCards) : base()
            {
                // nextOctet is still null here, so every octet starts as last; the NextOctet
                // setter corrects this once the parent links them.
                isLastOctet = (nextOctet == null);
                this.validRange = validRange;
                AllowWildCards = allowWildCards;
                // Octets are skipped by the form's tab order; ProcessKeyMessage handles Tab itself
                // and moves past the whole control.
                TabStop = false;
                AutoSize = false;
                BorderStyle = BorderStyle.None;
                // OnKeyPress treats the third digit as the last and uses MaxLength - 1 to detect
                // it.
                MaxLength = 3; // 3 digit numbers
                TextAlign = HorizontalAlignment.Center;
            }
            
            public TextBoxOctet NextOctet
            {
                set
                {
                    nextOctet = value;
                    isLastOctet = (nextOctet == null);
                }
                get
                {
                    return nextOctet;
                }
            }

            public TextBoxOctet PreviousOctet
            {
                set
                {
                    previousOctet = value;
                }
                get
                {
                    return previousOctet;
                }
            }

            /// <summary>
            /// Returns canonical text or an empty string. With range 0..255: "007" gives "7", "256"
            /// gives "", "x" gives "", and "*" with wild cards allowed stays "*".
            /// </summary>
            public string FormatText(string value)
            {
                if(allowWildCards && value == WildCardString)
                    return WildCardString;

                if(value == String.Empty)
                    return String.Empty;

                try
                {
                    // Parsed with the UI culture but written back with the invariant culture, so
                    // the result is plain digits.
                    int newIntValue = Convert.ToInt32(value, CultureInfo.CurrentUICulture);
                    if (newIntValue < validRange.Min ||
                        newIntValue > validRange.Max)
                    {
                        return String.Empty;
                    }
                    else
                    {
                        return newIntValue.ToString(CultureInfo.InvariantCulture);
                    }
                }
                catch(FormatException)
                {
                    return String.Empty;
                }
                catch(OverflowException)
                {
                    return String.Empty;
                }
           }
            

            public void Empty()
            {
                Text = String.Empty;
            }

            public bool IsEmpty 
            {
                get
                {
                    return Text.Length == 0;
                }
            }

            public bool IsWildCard
            {
                get
                {
                    return allowWildCards && Text == WildCardString;
                }
            }

            protected override void OnGotFocus(EventArgs e)
            {
                // Focus changes made during this method must not start lost-focus validation.
                ++inLostFocusDepth;

                // specialOnGetFocus 0 is an ordinary focus change; -1 puts the caret before the
                // first character, 1 puts it after the last, and 2 first drops the last character.
                // ProcessKeyMessage sets the value just before moving focus and resets it to 0
                // afterwards.
                if(Parent.specialOnGetFocus == 0)
                {
                    if(Parent.autoSelect)
                    {
                        // After a wild card octet, the caret goes to the start with nothing
                        // selected instead of selecting this octet's text.
                        if (allowWildCards && previousOctet != null && previousOctet.IsWildCard)
                        {
                            SelectionStart  = 0;
                            SelectionLength = 0;
                        }
                        else
                        {
                            SelectAll();
                        }
                        // base.OnGotFocus, and so the octet's own GotFocus event, is reached only
                        // on this auto-select path.
                        base.OnGotFocus(e);
                    }
                    else
                    {
                        // Without auto select, the caret goes after the last character.
                        SelectionStart = Text.Length;
                    }
                }
                else if(Parent.specialOnGetFocus == -1)
                {
                    SelectionStart = 0;
                }
                else if(Parent.specialOnGetFocus == 1)
                {
                    SelectionStart = Text.Length;
                }
                else if(Parent.specialOnGetFocus == 2)
                {
                    // remove the last charecter as it a is a dot we are deleting
                    //
                    if(Text.Length > 0)
                        Text = Text.Substring(0, Text.Length - 1);
                    SelectionStart = Text.Length;
                }

                --inLostFocusDepth;
            }

            protected override void OnLostFocus(EventArgs e)
            {
                // Only the outermost call validates; focus changes caused by the message box or by
                // Focus() inside LateRangeValidation come back here with the counter raised.
                if (inLostFocusDepth == 0)
                {
                    ++inLostFocusDepth;

                    // Unparsable text counts as 0 through ToInt32, so for an octet with minimum 1
                    // it is clamped to 1.
                    if (LateRangeValidation(ToInt32(Text)))
                    {
                        // Reached only when the value passed or validation is switched off;
                        // FormatText then drops leading zeros, e.g. "007" to "7", or clears text
                        // that is out of range.
                        Text = FormatText(Text);
                        base.OnLostFocus(e);
                    }

                    --inLostFocusDepth;
                }
            }

            protected override void OnTextChanged(EventArgs e)
            {
                // Every change to the octet's text is reported as a change of the whole control;
                // the octet's own TextChanged is not raised.
                Parent.OnTextChanged(e);
            }


            private bool LateRangeValidation(int newIntValue)
            {
                // With no message configured, validation always passes and out-of-range text is
                // left to FormatText to clear.
                string message = Parent.rangeValidationMessage;
                if (message.Length == 0)
                    return true;

                // Empty text and the wild card are accepted without a range check.
                if ((Text == WildCardString && AllowWildCards) || Text.Length == 0)
                    return true;

                // Example with range 0..255: 300 shows the message with 300, then the text becomes
                // "255" and false is returned; with range 1..255, 0 becomes "1".
                if ((newIntValue < validRange.Min || newIntValue > validRange.Max))
                {
                    // Raised for the whole block so that Focus() and the message box taking focus
                    // don't re-enter OnLostFocus.
                    ++inLostFocusDepth;

                    // The raw value is shown in the box while the message is up, so the user sees
                    // what was rejected before it is clamped.
                    Text = newIntValue.ToString(CultureInfo.CurrentUICulture);
                    Refresh();
                    Focus();
                    SelectAll();

                    MessageBox.Show(
                        String.Format(message, newIntValue, validRange.Min, validRange.Max),
                        Parent.rangeValidationCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);

                    // range enforcement: clamp inputted value to be within max and min
                    // (closer one)
                    if (newIntValue > validRange.Max)
                    {
                        Text = validRange.Max.ToString(CultureInfo.CurrentUICulture);
                    }
                    else
                    {
                        Text = validRange.Min.ToString(CultureInfo.CurrentUICulture);
                    }

                    Refresh();
                    Focus();
                    SelectAll();

                    --inLostFocusDepth;

                    return false;
                }

                return true;
            }

            private static int ToInt32(string text)
            {
                try
                {
                    // Returns 0 for text that doesn't parse or doesn't fit an int, including empty
                    // text.
                    return Convert.ToInt32(text, CultureInfo.CurrentUICulture);
                }
                catch(FormatException)
                {
                }
                catch(OverflowException)
                {
                }
                return 0;
            }

            protected override bool IsInputKey(Keys keyData)
            {
                // Makes Tab without Alt reach the text box as a key message instead of dialog
                // navigation, so ProcessKeyMessage can move focus past the whole control.
                if((keyData & Keys.Alt) != Keys.Alt && (keyData & Keys.KeyCode) == Keys.Tab)
                    return true;

                return base.IsInputKey(keyData);
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if(this.ReadOnly)
                    return;
                // Backspace in an empty octet moves to the previous octet; otherwise it falls
                // through unhandled and deletes normally.
                if(e.KeyChar == '\b')
                {
                    // Backspace
                    if (IsEmpty && previousOctet != null)
                    {
                        previousOctet.Focus();
                        e.Handled = true;
                        return;
                    }
                }
                else if(e.KeyChar == '.')
                {
                    // Dot
                    e.Handled = true;
                    // The dot itself is never inserted; it only advances from a non-empty octet
                    // that is not the last.
                    if (!IsEmpty && !isLastOctet)
                    {
                        Parent.SelectNextControl(this, true, false, false, false);
                        return;
                    }
                }
                else if(allowWildCards && e.KeyChar == WildCardChar)
                {
                    // Wild Card
                    e.Handled = true;
                    // A wild card is accepted only in the last octet or when the next octet
                    // already holds one, so wild cards fill octets from the right end.
                    if (nextOctet == null || nextOctet.IsWildCard)
                    {
                        Text = WildCardString;

                        SelectionStart = Text.Length;

                        if (!isLastOctet)
                        {
                            nextOctet.Focus();
                            return;
                        }
                    }
                }
                else if(e.KeyChar >= '0' && e.KeyChar <= '9')
                {
                    // number
                    //
                    string newTextValue = CalculateNewText(e.KeyChar);
                    // The value is computed from the text the key would produce, e.g. "25" with
                    // the caret at the end and '6' pressed gives 256.
                    int newIntValue = ToInt32(newTextValue);
                    // When validation messages are off, a digit that would push the value past Max
                    // is refused outright.
                    if(newIntValue > validRange.Max && Parent.rangeValidationMessage.Length == 0)
                    {
                        e.Handled = true;
                        return;
                    }

                    // Once an earlier octet is a wild card, this octet can only be a wild card
                    // too.
                    if (allowWildCards && previousOctet != null && previousOctet.IsWildCard)
                    {
                        e.Handled = true;
                        Text = WildCardString;
                        return;
                    }

                    // Only the key that makes the third digit goes through range validation here;
                    // shorter text is checked later, on lost focus.
                    if (Text.Length == (MaxLength - 1))
                    {
                        if (LateRangeValidation(newIntValue))
                        {
                            // With the caret at the end, the digit is applied here and focus moves
                            // on; e.g. "25" plus '5' becomes "255" and the next octet gets focus.
                            // Elsewhere in the text the key is left for the default insertion,
                            // without moving on.
                            if ((SelectionStart == (MaxLength - 1)) && (SelectionLength == 0))
                            {
                                e.Handled = true;

                                Text = FormatText(newTextValue);

                                SelectionStart = Text.Length;

                                if (!isLastOctet)
                                {
                                    nextOctet.Focus();
                                }
                            }
                        }
                        else
                        {
                            // Validation has already clamped the text and shown the message, so
                            // the key itself is dropped.
                            e.Handled = true;
                            return;
                        }
                    }
                }
                else
                {
                    // Any other character, including control characters, is swallowed.
                    e.Handled = true;
                }
            }


            protected override bool ProcessKeyMessage(ref Message m)
            {
                if(m.Msg == WM_KEYDOWN)
                {
                    if (ModifierKeys == Keys.None)
                    {
                        if (m.WParam == (IntPtr)0x09 /*Keys.Tab*/)
                        {
                            // search next contol in the form
                            //
                            TopLevelControl.SelectNextControl(Parent, true, true, true, true);
                        }
                        else if (m.WParam == (IntPtr)0x27 /*Keys.Right*/&& SelectionStart == Text.Length)
                        {
                            // Right Arrow at end
                            //
                            Parent.specialOnGetFocus = -1;  // starts new field on left most char
                            // Moves within the panel; wrap false means Right at the end of the
                            // last octet, or Left at the start of the first, goes nowhere.
                            Parent.SelectNextControl(this, true, false, false, false);
                            Parent.specialOnGetFocus = 0;
                        }
                        else if(m.WParam == (IntPtr)0x25 /*Keys.Left*/ && SelectionStart == 0)
                        {
                            // Left Arrow at beginning
                            //
                            Parent.specialOnGetFocus = 1;  // starts new field on right most char
                            Parent.SelectNextControl(this, false, false, false, false);
                            Parent.specialOnGetFocus = 0;
                        }
                        else if(m.WParam == (IntPtr)0x24 /*Keys.Home*/)
                        {
                            // Home
                            //
                            Parent.specialOnGetFocus = -1;  // starts new field on left most char
                            // Select() moves focus synchronously, so OnGotFocus reads the flag
                            // before it is reset on the next line.
                            Parent.textBox0.Select();
                            Parent.specialOnGetFocus = 0;
                        }
                        else if(m.WParam == (IntPtr)0x23 /*Keys.End*/)
                        {
                            // End
                            //
                            Parent.specialOnGetFocus = 1;  // starts new field on right most char
                            Parent.textBox3.Select();
                            Parent.specialOnGetFocus = 0;
                        }
                    }
                    else if(ModifierKeys == Keys.Shift)
                    {
                        if(m.WParam == (IntPtr)0x09)
                        {
                            TopLevelControl.SelectNextControl(Parent, false, true, true, true);
                        }
                    }
                }
                // The key message is always passed on, so the caret still moves after any focus
                // change above.
                return base.ProcessKeyMessage(ref m);
            }


            protected override void WndProc(ref Message m)
            {
                if(m.Msg == WM_PASTE)
                {
                    // Default paste runs first; if the result is not an integer within the range,
                    // the earlier text and caret are put back.
                    string oldText = Text;
                    int oldSelectionStart = SelectionStart;
                    base.WndProc(ref m);

                    int newIntValue = ToInt32(Text);
                    // Example with range 0..255: pasting "999" into an empty octet gives 999,
                    // above Max, so the paste is undone.
                    if(!TextBoxInteger.IsInteger(Text) ||
                       newIntValue < validRange.Min || 
                       newIntValue > validRange.Max)
                    {
                        Text = oldText;
                        SelectionStart = oldSelectionStart;
                        return;
                    }
                }
                else if(m.Msg == WM_KILLFOCUS)
                {
                    base.WndProc(ref m);
                    // For this message, WParam is the handle of the window receiving focus.
                    IntPtr hwndFocus = m.WParam;
                    if(   Parent.textBox0.Handle != hwndFocus
                       && Parent.textBox1.Handle != hwndFocus
                       && Parent.textBox2.Handle != hwndFocus
                       && Parent.textBox3.Handle != hwndFocus)
                    {
                        // we are losing focus to someone who is not one of ours
                        //
                        Parent.OnLostFocus(EventArgs.Empty);
                    }
                }
                else
                {
                    base.WndProc(ref m);
                }
            }

            private string CalculateNewText(char newCharTyped)
            {
                // Typing a digit over a wild card starts from empty text, which also moves the
                // caret and selection to 0.
                if(IsWildCard)
                    Text = String.Empty;

                string head;
                string tail;

                // The typed character replaces the selection. Example: "12" with the caret at 1
                // and nothing selected, plus '5', gives "152"; with both digits selected, '7'
                // gives "7".
                head = Text.Substring(0, SelectionStart);
                tail = Text.Substring(SelectionStart + SelectionLength);
                return head + newCharTyped + tail;
            }

            private TextBoxIpAddress Parent
            {
                get
                {
                    // Every use assumes the octet sits directly inside a TextBoxIpAddress; any
                    // other parent makes this cast throw.
                    return (TextBoxIpAddress)base.Parent;
                }
            }

            public bool AllowWildCards
            {
                set 
                {
                    // Only the flag changes; text already in the octet stays as it is.
                    allowWildCards = value;
                }
                get
                {
                    return allowWildCards;
                }
            }
        }
    }
}
