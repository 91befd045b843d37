/*
 * A UserControl for entering a time span as a whole number plus a unit picked from a combo box,
 * exposed through Duration as a count of seconds. Each Unit value is its length in seconds, so
 * converting is a single multiply or divide, and units compare by size through their integer
 * values. SetUnit is the single place that switches unit: it selects the matching UnitOption in
 * the combo and rescales the spinner's bounds from Minimum and Maximum, which are held in seconds.
 * The combo is filled on Load, limited to SmallestUnit through GreatestUnit, and DataChanged fires
 * only after that first fill.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.Forms.Controls
{
    public class DurationPicker : UserControl
    {
        private int m_Minimum = 0;
        /// <summary>
        /// Maps each Unit to its shared UnitOption. SortedList keeps keys ascending, so
        /// PopulateUnits adds options from Seconds up to Years.
        /// </summary>
        private System.Collections.SortedList m_UnitsList = new System.Collections.SortedList();
        private System.Windows.Forms.ComboBox u_Units;
        private Obrotro.WI.SnapIn.Forms.Controls.IntegerUpDown u_Duration;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The unit the spinner's number is counted in; Duration multiplies by it.
        /// </summary>
        private DurationPicker.Unit m_currentUnit = DurationPicker.Unit.Seconds;
        /// <summary>
        /// False until Load has filled the combo, so selection changes made while filling do not
        /// raise DataChanged.
        /// </summary>
        private bool m_isInitialized = false;
        private DurationPicker.Unit m_smallestUnit = DurationPicker.Unit.Seconds;
        private DurationPicker.Unit m_greatestUnit = DurationPicker.Unit.Years;
        /// <summary>
        /// Minimum and Maximum are in seconds; SetUnit converts them to spinner bounds for the
        /// current unit.
        /// </summary>
        private int m_Maximum = Int32.MaxValue;

        public DurationPicker()
        {
            InitializeComponent();
            InitMappingTables();
        }

        private void InitMappingTables()
        {
            m_UnitsList.Add(Unit.Seconds, UnitOption.FromUnit(Unit.Seconds));
            m_UnitsList.Add(Unit.Minutes, UnitOption.FromUnit(Unit.Minutes));
            m_UnitsList.Add(Unit.Hours, UnitOption.FromUnit(Unit.Hours));
            m_UnitsList.Add(Unit.Days, UnitOption.FromUnit(Unit.Days));
            m_UnitsList.Add(Unit.Weeks, UnitOption.FromUnit(Unit.Weeks));
            m_UnitsList.Add(Unit.Years, UnitOption.FromUnit(Unit.Years));
        }

        /// <summary>
        ///  In seconds
        /// </summary>
        public int Duration
        {
            // Seconds are the spinner value times the unit length, e.g. 3 in Hours gives 10800.
            get
            { return (int) u_Duration.Value * (int) m_currentUnit; }
            set
            {
                // 1) what is the biggest unit that will fit
                Unit unitToShow = m_smallestUnit;
                int remainder = 0;
                if (value != 0)
                {
                    // Scans from Years down to SmallestUnit and stops at the first unit that
                    // divides the value exactly and is not above GreatestUnit. E.g. 7200 fails
                    // Years, Weeks and Days, then Hours leaves remainder 0, giving 2 Hours. With
                    // GreatestUnit Days, 604800 skips Weeks and shows 7 Days.
                    for (int i = m_UnitsInOrder.Length - 1; (int) m_UnitsInOrder[i] >= (int) m_smallestUnit; i--)
                    {
                        unitToShow = m_UnitsInOrder[i];
                        remainder = (value%(int) unitToShow);
                        if (remainder == 0 && (int) unitToShow <= (int) m_greatestUnit)
                        {
                            break;
                        }
                    }
                }
                // If the scan reaches SmallestUnit without a match, that unit is used and the
                // remainder dropped: with SmallestUnit Minutes, 90 leaves remainder 30 and shows 1
                // minute. A value of 0 skips the scan and shows 0 in SmallestUnit.
                int durationInUnits = (value - remainder)/(int) unitToShow;
                // SetUnit runs first so the clamp below uses bounds computed for the chosen unit.
                SetUnit(unitToShow);
                durationInUnits = Math.Min(Math.Max(durationInUnits, (int) u_Duration.Minimum),
                                           (int) u_Duration.Maximum);
                u_Duration.Value = durationInUnits;
            }
        }

        public int Minimum
        {
            get { return m_Minimum; }
            set
            {
                m_Minimum = value;
                // Reapplying the current unit recomputes the spinner bounds from the new limit.
                SetUnit(m_currentUnit);
            }
        }

        public int Maximum
        {
            get { return m_Maximum; }
            set
            {
                m_Maximum = value;
                SetUnit(m_currentUnit);
            }
        }

        public string CtxAccessibilityName
        {
            get { return u_Duration.AccessibleName; }
            set { u_Duration.AccessibleName = value; }
        }

        private void SetUnit(Unit u)
        {
            m_currentUnit = u;
            // Setting SelectedItem can raise the combo's change events, which come back through
            // u_Units_SelectedValueChanged and CurrentUnit to SetUnit with the same unit.
            u_Units.SelectedItem = m_UnitsList[u];
            // The minimum rounds up and the maximum rounds down, so for non-negative limits every
            // spinner value times the unit stays within Minimum..Maximum seconds. E.g. Minimum 90
            // in Minutes gives (90+59)/60 = 2, and the default Int32.MaxValue in Years gives 68.
            u_Duration.Minimum = (m_Minimum + ((int) u - 1))/(int) u;
            u_Duration.Maximum = m_Maximum/(int) u;
        }

        /// <summary>
        /// Each value is the unit's length in seconds; Years is 52 weeks (52 × 604800 = 31449600),
        /// which is 364 days.
        /// </summary>
        public enum Unit : int
        {
            Seconds = 1,
            Minutes = 60,
            Hours = 3600,
            Days = 86400,
            Weeks = 604800,
            Years = 31449600
        }

        /// <summary>
        /// The unit currently displayed
        /// </summary>
        public Unit CurrentUnit
        {
            get { return m_currentUnit; }
            set
            {
                Unit unitToSet = value;
                // Clamps into SmallestUnit..GreatestUnit, e.g. Years with GreatestUnit Days
                // becomes Days.
                if (unitToSet < m_smallestUnit)
                {
                    unitToSet = m_smallestUnit;
                }
                if (m_greatestUnit < unitToSet)
                {
                    unitToSet = m_greatestUnit;
                }
                SetUnit(unitToSet);
            }
        }

        /// <summary>
        /// Ascending by length; the Duration setter walks it from the end.
        /// </summary>
        private static Unit[] m_UnitsInOrder = new Unit[]
                                                         {
                                                             Unit.Seconds, Unit.Minutes, Unit.Hours, Unit.Days, Unit.Weeks
                                                             , Unit.Years
                                                         };

        #region Allowed enum value to string mappings

        /// <summary>
        /// Combo box item for one unit. ToString supplies the localized label the combo displays.
        /// Each unit has one shared instance and the constructor is private, so ToUnit can compare
        /// by reference and m_UnitsList lookups match the selected item.
        /// </summary>
        internal class UnitOption
        {
            internal static UnitOption Seconds = new UnitOption(Strings.DurationPicker_Seconds);
            internal static UnitOption Minutes = new UnitOption(Strings.DurationPicker_Minutes);
            internal static UnitOption Hours = new UnitOption(Strings.DurationPicker_Hours);
            internal static UnitOption Days = new UnitOption(Strings.DurationPicker_Days);
            internal static UnitOption Weeks = new UnitOption(Strings.DurationPicker_Weeks);
            internal static UnitOption Years = new UnitOption(Strings.DurationPicker_Years);

            string m_Unit = string.Empty;

            UnitOption(string unit)
            {
                m_Unit = unit;
            }

            internal static UnitOption FromUnit(Unit unit)
            {
                switch (unit)
                {
                    case Unit.Seconds:
                        return Seconds;
                    case Unit.Minutes:
                        return Minutes;
                    case Unit.Hours:
                        return Hours;
                    case Unit.Days:
                        return Days;
                    case Unit.Weeks:
                        return Weeks;
                    case Unit.Years:
                        return Years;
                }
                // Any value not listed above falls back to Seconds.
                return Seconds;
            }

            internal static Unit ToUnit(UnitOption option)
            {
                // Comparisons are by reference; the Seconds instance and any other object fall
                // through to Seconds.
                if (option == Minutes)
                {
                    return Unit.Minutes;
                }
                if (option == Hours)
                {
                    return Unit.Hours;
                }
                if (option == Days)
                {
                    return Unit.Days;
                }
                if (option == Weeks)
                {
                    return Unit.Weeks;
                }
                if (option == Years)
                {
                    return Unit.Years;
                }
                return Unit.Seconds;
            }

            public override string ToString()
            {
                return m_Unit;
            }
        }

        #endregion Allowed enum value to string mappings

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (DurationPicker));
            this.u_Units = new System.Windows.Forms.ComboBox();
            this.u_Duration = new Obrotro.WI.SnapIn.Forms.Controls.IntegerUpDown();
            ((System.ComponentModel.ISupportInitialize) (this.u_Duration)).BeginInit();
            this.SuspendLayout();
            // 
            // u_Units
            // 
            resources.ApplyResources(this.u_Units, "u_Units");
            this.u_Units.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_Units.Name = "u_Units";
            this.u_Units.SelectedIndexChanged += new System.EventHandler(this.PageDataChanged);
            this.u_Units.SelectedValueChanged += new System.EventHandler(this.u_Units_SelectedValueChanged);
            // 
            // u_Duration
            // 
            resources.ApplyResources(this.u_Duration, "u_Duration");
            this.u_Duration.GalretiaAccessibilityName = "";
            this.u_Duration.Name = "u_Duration";
            this.u_Duration.ValueChanged += new System.EventHandler(this.u_Units_SelectedValueChanged);
            // 
            // DurationPicker
            // 
            this.Controls.Add(this.u_Duration);
            this.Controls.Add(this.u_Units);
            this.Name = "DurationPicker";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.DurationPicker_Load);
            ((System.ComponentModel.ISupportInitialize) (this.u_Duration)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region public events

        [Category("Action"),
         Description("Occurs when the UI control value is changed by the user"),
         Localizable(true)]
        public event EventHandler DataChanged = null;

        #endregion

        #region Event handlers

        private void u_Units_SelectedValueChanged(object sender, EventArgs e)
        {
            UnitOption option = (UnitOption) u_Units.SelectedItem;
            // A null selection keeps the current unit. The spinner's number is not rescaled here,
            // so 2 Hours switched to Minutes reads back as 120 seconds.
            CurrentUnit = option == null ? m_currentUnit : UnitOption.ToUnit(option);
            // This handler is also wired to the spinner's ValueChanged, so number edits reach
            // DataChanged through it too.
            PageDataChanged(sender, e);
        }

        #endregion

        private void DurationPicker_Load(object sender, EventArgs e)
        {
            // Clearing the flag while filling keeps the selection events raised by PopulateUnits
            // from reaching DataChanged.
            m_isInitialized = false;
            PopulateUnits();
            m_isInitialized = true;
        }

        private void PageDataChanged(object sender, EventArgs e)
        {
            if (m_isInitialized && DataChanged != null)
            {
                DataChanged(sender, e);
            }
        }

        private void PopulateUnits()
        {
            // Skipped at design time, so the combo is only filled in a running program.
            if (!DesignMode)
            {
                u_Units.Items.Clear();
                foreach (Object o in m_UnitsList.Values)
                {
                    UnitOption opt = (UnitOption) o;
                    if ((int) UnitOption.ToUnit(opt) >= (int) m_smallestUnit
                        && (int) UnitOption.ToUnit(opt) <= (int) m_greatestUnit)
                    {
                        u_Units.Items.Add(opt);
                    }
                }
                // Reselects the current unit; if it is outside the new range its option is not in
                // the list, and the SmallestUnit and GreatestUnit setters then move CurrentUnit
                // back into range.
                u_Units.SelectedItem = m_UnitsList[m_currentUnit];
            }
        }

        /// <summary>
        /// The smallest unit to be displayed
        /// </summary>
        /// <value>The smallest unit to be displayed</value>
        public Unit SmallestUnit
        {
            get { return m_smallestUnit; }
            set
            {
                m_smallestUnit = value;
                PopulateUnits();
                // Runs after repopulating so the unit is moved up to the new smallest one shown.
                if (CurrentUnit < m_smallestUnit)
                {
                    CurrentUnit = m_smallestUnit;
                }
            }
        }

        public Unit GreatestUnit
        {
            get { return m_greatestUnit; }
            set
            {
                m_greatestUnit = value;
                PopulateUnits();
                // Runs after repopulating so the unit is moved down to the new greatest one shown.
                if (m_greatestUnit < CurrentUnit)
                {
                    CurrentUnit = m_greatestUnit;
                }
            }
        }
    }
}
