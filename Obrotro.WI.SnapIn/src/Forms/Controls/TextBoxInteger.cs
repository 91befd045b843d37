/*
 * Lets only integer text into a TextBox, in one of two modes chosen by MaxLength. In the default
 * mode, where MaxLength is 0, values are parsed as decimals and kept between MinNegativeValue and
 * MaxPositiveValue. With a non-zero MaxLength, only the digit pattern and the character count are
 * checked. Keystrokes are filtered in the KeyPress handler, and a paste is intercepted in WndProc
 * and undone if the result is invalid. Leading zeros are stripped when focus leaves. The Text
 * setter throws on bad input, while SafeText clears the box instead. The typed accessors parse the
 * text, and their Safe forms turn parse failures into 0.
 */
namespace Obrotro.WI.SnapIn.Forms.Controls
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Globalization;

    /// <summary>
    /// A text box that accepts only integer input within configurable limits.
    /// </summary>
    [ToolboxBitmap(typeof(TextBoxInteger), "TextBoxInteger.bmp")]
    public class TextBoxInteger : System.Windows.Forms.TextBox
    {

        /// <summary>
        /// Zero selects the range-checked mode, and any other MaxLength selects the length-checked
        /// mode.
        /// </summary>
        public const short DefaultMaxLength = 0;
        public const decimal DefaultMaxPositiveValue = decimal.MaxValue;
        public const decimal DefaultMinNegativeValue = decimal.MinValue;

        /// <summary>
        /// The Win32 paste message, caught in WndProc so the pasted result can be checked.
        /// </summary>
        private const int WM_PASTE = 0x0302;

        private bool autoSelect;
        /// <summary>
        /// The bounds for range mode. The property setters keep minNegativeValue at or below 0 and
        /// maxPositiveValue at or above 0.
        /// </summary>
        private decimal maxPositiveValue;
        private decimal minNegativeValue;

        public TextBoxInteger()
        {
            this.autoSelect = true;
            this.maxPositiveValue = TextBoxInteger.DefaultMaxPositiveValue;
            this.minNegativeValue = TextBoxInteger.DefaultMinNegativeValue;
            this.MaxLength = TextBoxInteger.DefaultMaxLength;
            // Goes through the Text override, where an empty value returns early and sets an empty
            // base text.
            this.Text = String.Empty;
            this.TextAlign= HorizontalAlignment.Right;
            this.KeyPress += new KeyPressEventHandler(textBoxPort_KeyPress);
            this.ImeMode = ImeMode.Disable;
        }

        /// <summary>
        /// True when every character is a digit, allowing only a leading '-'. "-5" passes and "5-"
        /// fails, and both "" and "-" pass.
        /// </summary>
        public static bool IsInteger(string text)
        {
            for (int index = 0; (index < text.Length); ++index)
            {
                char c = text[index];
                if ((c < '0') || (c > '9'))
                {
                    if ((index > 0) || (c != '-'))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// True when every character is '0', allowing only a leading '-'. "-00" passes, "0-" fails,
        /// and both "" and "-" pass.
        /// </summary>
        public static bool IsZero(string text)
        {
            for (int index = 0; (index < text.Length); ++index)
            {
                if (text[index] != '0')
                {
                    if ((index > 0) || (text[index] != '-'))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The handler sets Handled to true to reject a key. Backspace always passes. '-' toggles
        /// the sign instead of being inserted. A digit can be rejected, or can clear leading zeros
        /// before it goes through. Every other character is rejected.
        /// </summary>
        private void textBoxPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Back)
            {
                e.Handled = false;
                return;
            }
            if (e.KeyChar == '-')
            {
                // A minimum of 0 means negative values are not allowed, so the sign key does
                // nothing.
                if (this.minNegativeValue == 0)
                {
                    e.Handled = true;
                    return;
                }
                // The caret position is saved before the text is replaced and restored after. It
                // moves one place right when a sign is added and one place left when a sign is
                // removed. For example, "12" with the caret at 2 becomes "-12" with the caret at
                // 3. A lone "0" becomes "-" rather than "-0".
                int selectionStart = this.SelectionStart;
                if (this.Text.StartsWith("-"))
                {
                    base.Text = this.Text.Substring(1);
                }
                else if (this.Text != "0")
                {
                    base.Text = '-' + this.Text;
                }
                else
                {
                    base.Text = "-";
                }
                e.Handled = true;
                if (this.Text.StartsWith("-"))
                {
                    ++selectionStart;
                }
                else if (selectionStart > 0)
                {
                    --selectionStart;
                }
                this.SelectionStart = selectionStart;
                return;
            }
            if ((e.KeyChar >= '0') && (e.KeyChar <= '9'))
            {
                // Rejects a digit typed in front of the minus sign when nothing is selected.
                if (this.Text.StartsWith("-") && (this.SelectionStart == 0) && this.SelectionLength == 0)
                {
                    e.Handled = true;
                    return;
                }
                // Rejects '0' when everything before the caret is zeros, empty or just "-", unless
                // the whole text is selected from position 0. For example, "5" with the caret at 0
                // rejects '0', while "10" with the caret at 2 accepts it.
                if (e.KeyChar == '0' && (this.SelectionStart > 0 || this.SelectionLength < this.Text.Length) && TextBoxInteger.IsZero(this.Text.Substring(0, this.SelectionStart)) && this.Text.Length > 0)
                {
                    e.Handled = true; //Doesn't allow duplicate or leading 0s
                    return;
                }
                // When a digit follows a prefix of only zeros, the prefix and the selection are
                // dropped and any minus sign is kept, after which the key goes through. For
                // example, "0" with the caret at 1 becomes "" and typing '3' yields "3".
                if ((this.SelectionStart > 0 || this.SelectionLength < this.Text.Length) && TextBoxInteger.IsZero(this.Text.Substring(0, this.SelectionStart)))
                {
                    if (this.Text.StartsWith("-"))
                    {
                        base.Text = '-' + this.Text.Substring(this.SelectionStart + this.SelectionLength);
                    }
                    else
                    {
                        base.Text = this.Text.Substring(this.SelectionStart + this.SelectionLength);
                    }
                }
                // In length mode, the key is accepted here without a range check.
                if (MaxLength != TextBoxInteger.DefaultMaxLength)
                    return;
                try
                {
                    // Builds the text the key would produce and checks it against the bounds. Text
                    // that does not parse is allowed through, while a value beyond the decimal
                    // range is rejected.
                    decimal newValue = Convert.ToDecimal(CalculateNewText(e.KeyChar));
                    if (newValue > this.maxPositiveValue || newValue < this.minNegativeValue)
                    {
                        e.Handled = true;
                        return;
                    }
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Base OnGotFocus runs in both branches, so GotFocus subscribers are always raised.
        /// </summary>
        protected override void OnGotFocus(System.EventArgs e)
        {
            // AutoSelect selects all the text so the first keystroke replaces it; otherwise the
            // caret is placed at the end.
            if (this.autoSelect)
            {
                this.SelectAll();
                base.OnGotFocus(e);
                return;
            }
            this.SelectionStart = this.Text.Length;
            base.OnGotFocus(e);
            return;
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            // Assigning base.Text bypasses the override's checks. For example, "007" becomes "7",
            // and a lone "-" becomes "0".
            base.Text = CleanLeadingZeroes(this.Text);
            base.OnLostFocus(e);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE)
            {
                string text = this.Text;
                int selectionStart = this.SelectionStart;
                // The paste runs first, and the text and caret saved before it are restored if the
                // result fails IsValid.
                base.WndProc(ref m);
                if (!IsValid(this.Text))
                {
                    base.Text = text;
                    this.SelectionStart = selectionStart;
                    return;
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Returns the text with the current selection replaced by the typed character. For
        /// example, "123" with start 1 and length 1, typing '9', gives "193".
        /// </summary>
        private string CalculateNewText(char newCharTyped)
        {

            string temp1 = this.Text.Substring(0, this.SelectionStart);
            string temp2 = this.Text.Substring(this.SelectionStart + this.SelectionLength);
            string str = temp1 + newCharTyped + temp2;
            return str;
        }

        /// <summary>
        /// Rejects any '.' outright. Range mode parses the value with the current UI culture and
        /// checks it against the bounds. Length mode requires IsInteger and at most MaxLength
        /// characters, so an empty string passes in that mode.
        /// </summary>
        private bool IsValid(string value)
        {
            if (value.IndexOf('.') >= 0)
            {
                return false;
            }
            if (MaxLength == TextBoxInteger.DefaultMaxLength)
            {
                try
                {
                    decimal newValue = Convert.ToDecimal(value, CultureInfo.CurrentUICulture);
                    if ((newValue > this.maxPositiveValue) || (newValue < this.minNegativeValue))
                    {
                        return false;
                    }
                }
                catch (FormatException)
                {
                    return false;
                }
                catch (OverflowException)
                {
                    return false;
                }
                return true;
            }
            if (!IsInteger(value) || (value.Length > MaxLength))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps an optional leading '-' and drops the zeros after it, and all-zero text collapses
        /// to "0". For example, "-007" becomes "-7", "000" and "-0" become "0", and "" stays "".
        /// </summary>
        private static string CleanLeadingZeroes(string text)
        {
            int offset;
            if (text.Length == 0)
            {
                return text;
            }
            if (text[0] == '-')
            {
                offset = 1;
            }
            else
            {
                offset = 0;
            }
            for (int index = offset; (index < text.Length); ++index)
            {
                if (text[index] != '0')
                {

                    if (index > offset)
                    {
                        if (offset > 0)
                        {
                            return ('-' + text.Substring(index));
                        }
                        else
                        {
                            return text.Substring(index);
                        }
                    }
                    else
                    {
                        return text;
                    }
                }
            }
            return "0";
        }

        /// <summary>
        /// The non-throwing counterpart of Text. Null or empty input gives empty text, valid input
        /// is stored with leading zeros removed, and anything else clears the box.
        /// </summary>
        [Category("Appearance"), DefaultValue(""), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("The text contained in the control")]
        public string SafeText
        {
            get
            {
                return base.Text;
            }
            set
            {
                if ((value == null) || (value.Length == 0))
                {
                    base.Text = String.Empty;
                    return;
                }
                if (IsValid(value))
                {
                    base.Text = CleanLeadingZeroes(value);
                    return;
                }
                base.Text = String.Empty;
            }
        }

        [Category("Appearance"), Browsable(true), DefaultValue(""), Bindable(true), Description("The text contained in the control")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if ((value == null) || (value.Length == 0))
                {
                    base.Text = String.Empty;
                    return;
                }
                // At design time the designer's initial text is the control's name, such as
                // textBoxInteger1, and it is replaced by "0".
                if (Site != null && Site.DesignMode && value.StartsWith("textBoxInteger"))
                {
                    base.Text = "0";
                    return;
                }
                if(this.MaxLength != TextBoxInteger.DefaultMaxLength)
                {
                    // Length mode throws instead of storing text that is not an integer or is
                    // longer than MaxLength.
                    if (!IsInteger(value))
                    {
                        throw new FormatException("Not an integer number.");
                    }
                    if (value.Length > MaxLength)
                    {
                        throw new ArgumentOutOfRangeException("value", "Number is too big.");
                    }
                    base.Text = value;
                }
                else
                {
                    decimal val;
                    // Throws FormatException or OverflowException on non-numeric input; a
                    // fractional value throws FormatException.
                    val = Convert.ToDecimal(value, CultureInfo.CurrentUICulture);
                    if (val != decimal.Truncate(val))
                    {
                        throw new FormatException("Not an integer number.");
                    }
                    if (val > this.maxPositiveValue)
                    {
                        throw new ArgumentOutOfRangeException("value", "Number is too big.");
                    }
                    if (val < this.minNegativeValue)
                    {
                        throw new ArgumentOutOfRangeException("value", "Number is too small.");
                    }
                    // The stored text is normalized with the invariant culture. For example,
                    // "+007" is stored as "7" and "12.0" as "12".
                    base.Text = decimal.Truncate(val).ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Changing this switches between range mode (0) and length mode (any other value).
        /// </summary>
        [Category("Behavior"), Browsable(true), Description("The maximum number of characters that can be entered into this edit control"), DefaultValue(TextBoxInteger.DefaultMaxLength)]
        public override int MaxLength
        {
            get
            {
                return base.MaxLength;
            }
            set
            {
                base.MaxLength = value;
            }
        }

        /// <summary>
        /// The setter rejects negative values. Text already in the box is not checked again against
        /// the new bound.
        /// </summary>
        [Category("Behavior"), Browsable(true), Description("The maximum numeric value this field is allowed to input"), DefaultValue(typeof(decimal), "79228162514264337593543950335")]
        public decimal MaxPositiveValue
        {
            get
            {
                return this.maxPositiveValue;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("Maximum Negative value must be positive or 0.", "value");
                }
                this.maxPositiveValue = value;
            }
        }

        /// <summary>
        /// The setter rejects positive values. Setting 0 also makes the '-' key do nothing.
        /// </summary>
        [Category("Behavior"), Browsable(true), Description("The maximum numeric value this field is allowed to input"), DefaultValue(typeof(decimal), "-79228162514264337593543950335")]
        public decimal MinNegativeValue
        {
            get
            {
                return this.minNegativeValue;
            }
            set
            {
                if (value > 0)
                {
                    throw new ArgumentException("Minimum Negative value must be negative or 0.", "value");
                }
                this.minNegativeValue = value;
            }
        }

        [Category("Behavior"), Browsable(true), Description("Auto select each field when it receives focus."), DefaultValue(true)]
        public bool AutoSelect
        {
            get
            {
                return this.autoSelect;
            }
            set
            {
                this.autoSelect = value;
            }
        }

        [Category("Appearance"), Browsable(true), Description("Indicates how the text should be aligned."), DefaultValue(HorizontalAlignment.Right)]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return base.TextAlign;
            }
            set
            {
                base.TextAlign = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEmpty
        {
            get
            {
                return (Text.Length == 0);
            }
        }

        /// <summary>
        /// Empty text or a lone "-" reads as 0. Other text is parsed by Convert.ToInt32, which
        /// throws on overflow, for example "3000000000". The setter goes through Text, so a value
        /// outside the bounds throws.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Int32
        {
            get
            {
                if ((Text.Length == 0) || (Text == "-"))
                {
                    return 0;
                }
                return Convert.ToInt32(Text);
            }
            set
            {
                Text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Any FormatException or OverflowException gives 0, and empty text counts as a
        /// FormatException. The setter goes through SafeText, so a value outside the bounds clears
        /// the box.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SafeInt32
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Text);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
                return 0;
            }
            set
            {
                SafeText = value.ToString(CultureInfo.InvariantCulture);
            }
        }


        /// <summary>
        /// Same rules as Int32, parsed as a 64-bit value.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long Int64
        {
            get
            {
                if ((Text.Length == 0) || (Text == "-"))
                {
                    return 0;
                }
                return Convert.ToInt64(Text);
            }
            set
            {
                Text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Same rules as SafeInt32, parsed as a 64-bit value.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long SafeInt64
        {
            get
            {
                try
                {
                    return Convert.ToInt64(Text);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
                return 0;
            }
            set
            {
                SafeText = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Same empty and "-" handling as Int32. The setter goes through Text, so a fractional
        /// value throws.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Decimal
        {
            get
            {
                if ((Text.Length == 0) || (Text == "-"))
                {
                    return 0;
                }
                return Convert.ToDecimal(Text);
            }
            set
            {
                Text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Parse failures give 0. The setter goes through SafeText, so a fractional value clears
        /// the box.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal SafeDecimal
        {
            get
            {
                try
                {
                    return Convert.ToDecimal(Text);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
                return 0.0m;
            }
            set
            {
                SafeText = value.ToString(CultureInfo.InvariantCulture);
            }
        }


        /// <summary>
        /// Always false, and there is no setter, so the box stays single-line.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Multiline
        {
            get
            {
                return false;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool WordWrap
        {
            get
            {
                return false;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScrollBars ScrollBars
        {
            get
            {
                return ScrollBars.None;
            }
        }

    }
}
