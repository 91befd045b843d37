/*
 * Asks for one backup server URL and checks it against the paths already listed. The two-argument
 * constructor takes the current path list and a starting path, which is empty when adding and the
 * existing entry when editing, and shows that path in the URL box. On an OK close the URL is
 * validated. Only if it passes is it stored so the Path property returns it; otherwise the dialog
 * stays open.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Util;

namespace Obrotro.WI.SnapIn.WIForms.PNAServerSettings
{
	public class AddBackupPathForm : Obrotro.WI.SnapIn.WIForms.BasicForm
	{
		private System.Windows.Forms.Panel u_BodyPanel;
		private System.Windows.Forms.Label u_Pathabel;
        /// <summary>
        /// Paths already in the owning list, used only by the duplicate check.
        /// </summary>
        private StringCollection m_AllPaths;
		private Obrotro.WI.SnapIn.Forms.Controls.URLTextBox u_PathBox;

        private string m_Path;
		private System.ComponentModel.IContainer components = null;

		public AddBackupPathForm()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

        public AddBackupPathForm(StringCollection allPaths, string path) : this()
        {
            m_AllPaths = allPaths;
            m_Path = path;
            PopulateFromData();
        }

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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddBackupPathForm));
            this.u_BodyPanel = new System.Windows.Forms.Panel();
            this.u_PathBox = new Obrotro.WI.SnapIn.Forms.Controls.URLTextBox();
            this.u_Pathabel = new System.Windows.Forms.Label();
            this.u_BodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_BodyPanel
            // 
            this.u_BodyPanel.Controls.Add(this.u_PathBox);
            this.u_BodyPanel.Controls.Add(this.u_Pathabel);
            resources.ApplyResources(this.u_BodyPanel, "u_BodyPanel");
            this.u_BodyPanel.Name = "u_BodyPanel";
            // 
            // u_PathBox
            // 
            resources.ApplyResources(this.u_PathBox, "u_PathBox");
            this.u_PathBox.CtxAccessibilityName = null;
            this.u_PathBox.FullURL = "";
            this.u_PathBox.Name = "u_PathBox";
            this.u_PathBox.Prefix = "";
            // 
            // u_Pathabel
            // 
            resources.ApplyResources(this.u_Pathabel, "u_Pathabel");
            this.u_Pathabel.Name = "u_Pathabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_BodyPanel);
            u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AddBackupPathForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0); this.Controls.SetChildIndex(this.u_BodyPanel, 0);
            this.u_BodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        internal string Path
        {
            get
            {
                return m_Path;
            }
        }

        private void MaintainAccessibility()
        {
            u_PathBox.CtxAccessibilityName = UIStringsHelper.TrimAccessibleName(u_Pathabel.Text);
        }

        private void PopulateFromData()
        {
            u_PathBox.FullURL = m_Path;
        }

        private void UpdateConfiguration()
        {
            m_Path = u_PathBox.FullURL;
        }

        private bool ValidateInput()
        {
            bool ret = true;
            // Lowercased for the checks only; UpdateConfiguration stores the URL as typed.
            string backupPath = u_PathBox.FullURL.ToLower();

            // check http/https prefix
            ret = (backupPath.StartsWith("http://") || backupPath.StartsWith("https://")) && !backupPath.EndsWith("config.xml");
            if (!ret)
            {
                MessageBoxHelper.WarningBox(Resources.Strings.MessageBox_PNAServer_InvalidBackupPath_Message);
                return ret;
            }

            // URL format validation
            ret = Validator.IsValidBaseURL(backupPath);
            if (!ret)
            {
                MessageBoxHelper.WarningBox(Resources.Strings.MessageBox_PNAServer_InvalidBackupPath_Message);
                return ret;
            }

            // duplicate check
            ret = !m_AllPaths.Contains(backupPath) || backupPath.Equals(m_Path);
            if (!ret)
            {
                MessageBoxHelper.WarningBox(Resources.Strings.MessageBox_PNAServer_BackupPathAlreadyExists_Message);
                return ret;
            }
            return ret;
        }

		protected override void OnClosing(CancelEventArgs e)
		{
			// The base handler runs before validation here, and e.Cancel is set from the result so
			// an invalid URL keeps the dialog open.
			base.OnClosing (e);
			if (DialogResult == DialogResult.OK)
			{
				bool valid = ValidateInput();
				e.Cancel = !valid;
				if (valid)
				{
					UpdateConfiguration();
				}
			}
		}
	}
}
