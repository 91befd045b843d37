/*
 * Edits the text of one ListViewItem as an STA URL in a dialog. The caller passes the item and a
 * collection of the URLs already in its list. The constructor copies the item's text into the URL
 * box. When the dialog closes with OK, the entered URL is trimmed and checked as a base URL and
 * against the other entries, and only then written back into the item. If a check fails, the close
 * is cancelled and the user can correct the entry.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;

using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.SGSettings
{
	public class AddSTAForm : BasicForm
	{
		#region Private members

		private IContainer components = null;
		/// <summary>
		/// URLs already in the owning list, used only for the duplicate check; when editing, this
		/// may include the item's own current text.
		/// </summary>
		private StringCollection m_OtherSTAs;
		/// <summary>
		/// The item being added or edited; its Text is both the starting value and the place the
		/// accepted URL is written.
		/// </summary>
		private ListViewItem m_Item;

		#endregion

		public AddSTAForm()
		{
			InitializeComponent();

			MaintainAccessibility();
		}

        /// <summary>
        /// The parameterless constructor runs first, so the controls exist before PopulateFromData
        /// writes into them.
        /// </summary>
        public AddSTAForm(StringCollection otherSTAs, ListViewItem lvi)
            : this()
		{
			m_Item = lvi;
            m_OtherSTAs = otherSTAs;

			PopulateFromData();
		}

		/// <summary>
		/// This method maintains the accessibility settings
		/// </summary>
		private void MaintainAccessibility()
		{
            u_STA.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(FormDescription);
		}

		/// <summary>
		/// Populate the controls from data
		/// </summary>
		private void PopulateFromData()
		{
            string sta = m_Item.Text;

            // A blank or whitespace-only text, as for a brand-new item, leaves the URL box at its
            // designer default.
            if (!UIStringsHelper.IsTrimmedEmpty(sta))
            {
                u_STA.FullURL = sta;
            }
		}

		/// <summary>
		/// Checks if the mapping exists
		/// </summary>
        /// <returns> Returns tru if the input is valid </returns>
		private bool ValidateInput()
		{
            bool valid = true;
            string sta = u_STA.FullURL.Trim();

            if (!Validator.IsValidBaseURL(sta))
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_SecureAccess_InvalidSTAURL_Message);
                valid = false;
            }
            else if (m_OtherSTAs.Contains(sta) && !sta.Equals(m_Item.Text))
            {
                MessageBoxHelper.WarningBox(Strings.MessageBox_SecureAccess_STAURLAlreadyExists_Message);
                valid = false;
            }

			return valid;
		}
        
        /// <summary>
		/// Validate Input and update the data
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
                if (ValidateInput())
                {
                    // The item changes only after validation passes, so an invalid or cancelled
                    // dialog leaves it untouched.
                    m_Item.Text = u_STA.FullURL.Trim();
                }
                else
                {
                    // Cancelling the close keeps the dialog open with the user's text still in the
                    // box.
                    e.Cancel = true;
                }
			}

			base.OnClosing(e);
		}

		#region Windows Forms Designer generated code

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

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSTAForm));
            this.u_STA = new Obrotro.WI.SnapIn.Forms.Controls.URLTextBox();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_STA
            // 
            this.u_STA.CtxAccessibilityName = null;
            this.u_STA.FullURL = "";
            resources.ApplyResources(this.u_STA, "u_STA");
            this.u_STA.Name = "u_STA";
            this.u_STA.Prefix = "";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_STA);
            u_helpExtender.SetHelpTopic(this, HelpTopic.gatewaySettings);
            this.Name = "AddSTAForm";
            this.Controls.SetChildIndex(this.u_STA, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.ResumeLayout(false);

		}
		#endregion

        #region Windows Forms controls

        private URLTextBox u_STA;

        #endregion

    }
}
