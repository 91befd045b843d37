using System;
using System.ComponentModel;
using Obrotro.WI.ConfigModel.UI;
using System.Windows.Forms;


namespace Obrotro.WI.SnapIn.WIForms.CustomiseAppearance.Controls
{
    public partial class FullMinimalLayoutControl : UserControl
    {
        public FullMinimalLayoutControl()
        {
            InitializeComponent();        
        }

        /// <summary>
        /// Represents the layout that is currently selected
        /// </summary>
        [Description("The option selected in the control (Minimal/Full)"),
        Category("Appearance")]
        public LayoutMode SelectedOption
        {
            get
            {
                // Anything other than Full reads back as Simple, including when neither button is
                // checked.
                return u_FullLayout.Checked ? LayoutMode.Advanced : LayoutMode.Simple;
            }
            set
            {
                // Values other than Advanced and Simple are ignored and leave both buttons as they
                // are.
                if (value == LayoutMode.Advanced)
                {
                    this.u_FullLayout.Checked = true;
                    this.u_MinimalLayout.Checked = false;
                }
                else if (value == LayoutMode.Simple)
                {
                    this.u_FullLayout.Checked = false;
                    this.u_MinimalLayout.Checked = true;
                }
            }
        }

        /// <summary>
        /// Only the description text under the chosen option is a tab stop, so tabbing skips text
        /// for the option not chosen.
        /// </summary>
        private void UpdateControlStates()
        {
            u_MinimalLayoutDescription.TabStop = u_MinimalLayout.Checked;
            u_MinimalLayoutNote.TabStop = u_MinimalLayout.Checked;
            u_FullLayoutDesc.TabStop = u_FullLayout.Checked; 
        }


        #region Event handling

        /// <summary>
        /// Event fired when the selected option is changed
        /// </summary>
        [Description("Fires when the selected option is changed."),
        Category("Property Changed")]
        public event EventHandler SelectedOptionChanged;

        /// <summary>
        /// Wired to both radio buttons, so one switch raises SelectedOptionChanged twice, once as a
        /// button unchecks and once as the other checks.
        /// </summary>
        private void u_FullLayout_CheckedChanged(object sender, EventArgs e)
        {
            if (SelectedOptionChanged != null)
            {
                SelectedOptionChanged(this, e);
            }            
            UpdateControlStates();
        }

        #endregion

    }
}
