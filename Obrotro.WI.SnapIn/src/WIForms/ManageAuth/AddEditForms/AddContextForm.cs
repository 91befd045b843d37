/*
 * A dialog that edits a single context string. The two-argument constructor records every existing
 * context and the value being edited, then shows that value in the text box. When the user closes
 * with OK, OnClosing runs ValidateInput on the trimmed text and cancels the close if the value is
 * invalid or already used by another entry. Only when it passes is the text copied into the field
 * that Context returns.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;

using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.ManageAuth.AddEditForms
{
	public class AddContextForm : BasicForm
	{
		private StringCollection m_allContexts;
		private string m_context;
		private Panel u_bodyPanel;
		private TextBox u_contextValue;
		private Label u_contextLabel;
		private System.ComponentModel.IContainer components;

		public AddContextForm()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

		/// <summary>
		/// allContexts must not be null, because ValidateInput calls Contains on it; the
		/// parameterless constructor alone leaves both fields null.
		/// </summary>
		public AddContextForm( StringCollection allContexts, string context ) : this()
		{
			m_allContexts = allContexts;
			m_context = context;
			PopulateFromData();
		}

		internal string Context
		{
			get
			{
				return m_context;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddContextForm));
			this.u_bodyPanel = new System.Windows.Forms.Panel();
			this.u_contextValue = new System.Windows.Forms.TextBox();
			this.u_contextLabel = new System.Windows.Forms.Label();
			this.u_bodyPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_bottomPanel
			// 
			resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
			// 
			// u_bodyPanel
			// 
			this.u_bodyPanel.Controls.Add(this.u_contextValue);
			this.u_bodyPanel.Controls.Add(this.u_contextLabel);
			resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
			this.u_bodyPanel.Name = "u_bodyPanel";
			// 
			// u_contextValue
			// 
			resources.ApplyResources(this.u_contextValue, "u_contextValue");
			this.u_contextValue.Name = "u_contextValue";
			// 
			// u_contextLabel
			// 
			resources.ApplyResources(this.u_contextLabel, "u_contextLabel");
			this.u_contextLabel.Name = "u_contextLabel";
			// 
			// AddContextForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_bodyPanel);
			this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
			this.Name = "AddContextForm";
			this.Controls.SetChildIndex(this.u_bottomPanel, 0);
			this.Controls.SetChildIndex(this.u_bodyPanel, 0);
			this.u_bodyPanel.ResumeLayout(false);
			this.u_bodyPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void MaintainAccessibility()
		{
			this.u_contextValue.AccessibleName = UIStringsHelper.TrimAccessibleName(this.u_contextLabel.Text);
		}

		private void PopulateFromData()
		{
			u_contextValue.Text = Context;
		}

		private bool ValidateInput()
		{
			bool inputIsValid = true;

			string context = u_contextValue.Text.Trim();

			if( !Validator.IsValidContext(context) )
			{
				MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_InvalidContext_Message);
				inputIsValid = false;
			}
			else if( m_allContexts.Contains(context) && !context.Equals(m_context) )
			{
				// Contains is an exact, case-sensitive match, and the entry being edited is
				// exempt: editing "a" in {"a","b"} to "b" is rejected, while keeping it "a" is
				// accepted.
				MessageBoxHelper.WarningBox(Strings.MessageBox_ManageAuth_ContextAlreadyExists_Message);
				inputIsValid = false;
			}

			return inputIsValid;
		}

		private void UpdateConfiguration()
		{
			// Stores the text as typed, without the trim applied during validation.
			m_context = u_contextValue.Text;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);

			if( DialogResult == DialogResult.OK )
			{
				bool inputIsValid = ValidateInput();
				// Cancel keeps the dialog open so the value can be corrected.
				e.Cancel = !inputIsValid;

				if( inputIsValid )
				{
					UpdateConfiguration();
				}
			}
		}
	}
}
