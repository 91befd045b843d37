namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.Wizard
{
    partial class AddressTranslations
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressTranslations));
            this.u_TranslationsLeaf = new Obrotro.WI.SnapIn.WIForms.SecureAccess.Translations.TranslationsLeaf();
            this.u_AssistiveText = new Obrotro.WI.SnapIn.Forms.Controls.AssistiveText();
            this.u_HelpExtender = new Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender(this.components);
            this.SuspendLayout();
            // 
            // u_TranslationsLeaf
            // 
            resources.ApplyResources(this.u_TranslationsLeaf, "u_TranslationsLeaf");
            this.u_TranslationsLeaf.Name = "u_TranslationsLeaf";
            this.u_TranslationsLeaf.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_AssistiveText
            // 
            resources.ApplyResources(this.u_AssistiveText, "u_AssistiveText");
            this.u_AssistiveText.Name = "u_AssistiveText";
            // 
            // AddressTranslations
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AssistiveText);
            this.Controls.Add(this.u_TranslationsLeaf);
            this.Name = "AddressTranslations";
            this.ParentSize = Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorSize.Normal;
            this.ResumeLayout(false);

        }

        #endregion

        private Translations.TranslationsLeaf u_TranslationsLeaf;
        private Obrotro.WI.SnapIn.Forms.Controls.AssistiveText u_AssistiveText;
        private Obrotro.WI.SnapIn.WIForms.Controls.WIHelpExtender u_HelpExtender;
    }
}
