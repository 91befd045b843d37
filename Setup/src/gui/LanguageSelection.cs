/*
 * A dialog lets the user pick a setup language from the environment's supported cultures, each
 * shown by its own localized description, and writes the choice back into the setup environment.
 * The constructor marks setup as cancelled from the start, so closing the form any way but OK
 * leaves that flag set; only the OK handler clears it and applies the selected culture.
 */
namespace com.obrotro.wi.install.gui {
	using System;
	using Button = System.Windows.Forms.Button;
	using ComboBox = System.Windows.Forms.ComboBox;
	using Form = System.Windows.Forms.Form;
	using IButtonControl = System.Windows.Forms.IButtonControl;
	using Label = System.Windows.Forms.Label;
	using WinFormControl = System.Windows.Forms.Control;
	using WinFormControlCollection = System.Windows.Forms.Control.ControlCollection;
	using DialogResult = System.Windows.Forms.DialogResult;
	using FormBorderStyle = System.Windows.Forms.FormBorderStyle;
	using SetupActionEnvironment = com.obrotro.wi.install.SetupActionEnvironment;
	using Encoding = System.Text.Encoding;
	using CultureInfo = System.Globalization.CultureInfo;
	using Container = System.ComponentModel.Container;
	
	public class LanguageSelection : Form {
                /// <summary>
                /// Uses the label's designer text as the combo box's accessible name; it runs
                /// before the label is relocalized in the constructor, so the name keeps the
                /// resource text.
                /// </summary>
                private void  MaintainAccessibility()
                {
                        comLanguage.AccessibleName = lblAssistiveText.Text;
                }
		
		/// <summary>This method is called from within the constructor to
		/// initialize the form.</summary>
		/// <exception cref="SiteLibException" />
		public LanguageSelection(SetupActionEnvironment setupActEnv) {
			// Required for designer support
			InitializeComponent();

			MaintainAccessibility();
			
			this.setupActEnv = setupActEnv;
			
			// These name the LanguageOption properties, so the list shows DisplayName and
			// SelectedValue returns the CultureInfo.
			comLanguage.DisplayMember = "DisplayName";
			comLanguage.ValueMember = "Culture";
			comLanguage.DataSource = getAvailableLanguageList();
			// Preselects the culture already in effect.
			comLanguage.SelectedValue = setupActEnv.getCurrentCulture();
			
			Text = setupActEnv.getLocalizedString("LanguageSelectionTitle");
			lblAssistiveText.Text = setupActEnv.getLocalizedString("LanguageSelectionLabel");
			OKButton.Text = setupActEnv.getLocalizedString("LanguageSelectionOK");
			CancelButton.Text = setupActEnv.getLocalizedString("LanguageSelectionCancel");
			
			// Assume cancel until OK is pressed, so closing from the title bar also counts as
			// cancelled.
			setupActEnv.setCancelledInGUI(true);
		}
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void  Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		
#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void  InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageSelection));
			this.lblAssistiveText = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.comLanguage = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// lblAssistiveText
			// 
			resources.ApplyResources(this.lblAssistiveText, "lblAssistiveText");
			this.lblAssistiveText.Name = "lblAssistiveText";
			// 
			// OKButton
			// 
			resources.ApplyResources(this.OKButton, "OKButton");
			this.OKButton.Name = "OKButton";
			this.OKButton.Click += new System.EventHandler(this.NextButton_Click);
			// 
			// CancelButton
			// 
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.CancelButton, "CancelButton");
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// comLanguage
			// 
			this.comLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comLanguage.FormattingEnabled = true;
			resources.ApplyResources(this.comLanguage, "comLanguage");
			this.comLanguage.Name = "comLanguage";
			// 
			// LanguageSelection
			// 
			this.AcceptButton = this.OKButton;
			resources.ApplyResources(this, "$this");
			((Form)this).CancelButton = this.CancelButton;
			this.Controls.Add(this.comLanguage);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.lblAssistiveText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LanguageSelection";
			this.ResumeLayout(false);
		}
#endregion
		

		private void  NextButton_Click(System.Object sender, System.EventArgs e) {
			setupActEnv.setCancelledInGUI(false);

            // SelectedValue is the Culture of the chosen LanguageOption, because of the
            // ValueMember set in the constructor.
            setupActEnv.setCurrentCulture((System.Globalization.CultureInfo)comLanguage.SelectedValue);
			this.Close();
		}
		
		
		private void  CancelButton_Click(System.Object sender, System.EventArgs e) {
			setupActEnv.setCancelledInGUI(true);
			this.Close();
        }

        /// <summary>
        /// Item bound to the combo box; it pairs a culture with its description as looked up for
        /// that same culture.
        /// </summary>
        private class LanguageOption
        {
            private CultureInfo culture;
            private string displayName;

            public LanguageOption(CultureInfo culture, string displayName)
            {
                this.culture = culture;
                this.displayName = displayName;
            }

            public virtual CultureInfo Culture
            {
                get { return culture; }
            }
            public virtual string DisplayName
            {
                get { return displayName; }
            }
        }

        /// <summary>
        /// Builds one LanguageOption per supported culture, in the order the environment's iterator
        /// gives them, each labelled with the LanguageDescription string looked up for that culture
        /// rather than the current one; an empty set gives an empty list.
        /// </summary>
        private System.Collections.IList getAvailableLanguageList()
        {
            System.Collections.IList list = new System.Collections.ArrayList();

			java.util.Iterator e = setupActEnv.getSupportedCultures().iterator();
            while(e.hasNext()) {
				
				CultureInfo culture = (CultureInfo)e.next();
                string displayName = setupActEnv.getLocalizedString(KEY_LANG_DESCRIPTION, culture);
                LanguageOption newOption = new LanguageOption(culture, displayName);
                list.Add(newOption);
            }

            return list;
        }
		
		private SetupActionEnvironment setupActEnv;
        private System.Windows.Forms.Label lblAssistiveText;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.ComboBox comLanguage;
		private System.ComponentModel.Container components = null;
        private const string KEY_LANG_DESCRIPTION = "LanguageDescription";
	}
}
