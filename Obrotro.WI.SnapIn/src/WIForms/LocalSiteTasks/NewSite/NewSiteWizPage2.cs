using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WI.ConfigManagement;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Util;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Resources;

namespace Obrotro.WI.SnapIn.WIForms.LocalSiteTasks.NewSite
{
	/// <summary>
	/// Summary description for NewSiteWizPage2. This page is designed to handle
	/// gathering basic site information, particularly the Site Name and Type.
	/// </summary>
	public class NewSiteWizPage2 : Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.PageBase
	{
		/// <summary>
		/// Only declared here; no member of this page reads it.
		/// </summary>
		private const string APPLY_PAGE_NAME = "reloadConfiguration.aspx";
		private const string DEFAULT_PAGE_NAME = "";
		private const int MAX_RENAME_LOOPS = 50;
		private const int MAX_PATH_LENGTH = 60;
		/// <summary>
		/// Cleared only after the web site list loads, so a failed load is retried the next time
		/// the page is shown.
		/// </summary>
		private bool m_FirstShow = true;
		/// <summary>
		/// Starts true so the first activation generates a path; SiteTypeChanged sets it again when
		/// the type changes on another page.
		/// </summary>
		private bool m_SiteTypeChanged = true;
		private NewSiteWizardInfo m_WizInfo;
		/// <summary>
		/// True once the path box changes after generation; while true, choosing another web site
		/// keeps the typed path.
		/// </summary>
		private bool m_iisPathFieldEdited;
		private bool m_siteNameFieldEdited;
		/// <summary>
		/// Set around programmatic writes to the site name box so they are not taken as user edits.
		/// </summary>
		private bool m_internallyUpdatingSiteName;
		private NewSiteWizard m_WizBase;
		private System.Windows.Forms.CheckBox u_defaultPageCheckBox;
		private System.Windows.Forms.TextBox u_iisPathTextBox;
		private System.Windows.Forms.Label u_iisPathLabel;
		private System.Windows.Forms.ComboBox u_iisSiteComboBox;
		private System.Windows.Forms.Label u_iisSiteLabel;
		private System.Windows.Forms.TextBox u_siteNameTextBox;
		private System.Windows.Forms.Label u_siteNameLabel;
		private Obrotro.WI.SnapIn.Forms.Controls.IconMessage u_msgPathLengthWarning;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSiteWizPage2));
			this.u_defaultPageCheckBox = new System.Windows.Forms.CheckBox();
			this.u_iisPathTextBox = new System.Windows.Forms.TextBox();
			this.u_iisPathLabel = new System.Windows.Forms.Label();
			this.u_iisSiteComboBox = new System.Windows.Forms.ComboBox();
			this.u_iisSiteLabel = new System.Windows.Forms.Label();
			this.u_msgPathLengthWarning = new Obrotro.WI.SnapIn.Forms.Controls.IconMessage();
			this.u_siteNameTextBox = new System.Windows.Forms.TextBox();
			this.u_siteNameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_defaultPageCheckBox
			// 
			resources.ApplyResources(this.u_defaultPageCheckBox, "u_defaultPageCheckBox");
			this.u_defaultPageCheckBox.Name = "u_defaultPageCheckBox";
			// 
			// u_iisPathTextBox
			// 
			resources.ApplyResources(this.u_iisPathTextBox, "u_iisPathTextBox");
			this.u_iisPathTextBox.Name = "u_iisPathTextBox";
			this.u_iisPathTextBox.TextChanged += new System.EventHandler(this.u_iisPathTextBox_TextChanged);
			// 
			// u_iisPathLabel
			// 
			resources.ApplyResources(this.u_iisPathLabel, "u_iisPathLabel");
			this.u_iisPathLabel.Name = "u_iisPathLabel";
			// 
			// u_iisSiteComboBox
			// 
			resources.ApplyResources(this.u_iisSiteComboBox, "u_iisSiteComboBox");
			this.u_iisSiteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.u_iisSiteComboBox.Name = "u_iisSiteComboBox";
			this.u_iisSiteComboBox.SelectedIndexChanged += new System.EventHandler(this.u_iisSiteComboBox_SelectedIndexChanged);
			// 
			// u_iisSiteLabel
			// 
			resources.ApplyResources(this.u_iisSiteLabel, "u_iisSiteLabel");
			this.u_iisSiteLabel.Name = "u_iisSiteLabel";
			// 
			// u_msgPathLengthWarning
			// 
			resources.ApplyResources(this.u_msgPathLengthWarning, "u_msgPathLengthWarning");
			this.u_msgPathLengthWarning.InfoIcon = Obrotro.WI.SnapIn.Forms.Controls.IconMessage.IconType.Warning;
			this.u_msgPathLengthWarning.Name = "u_msgPathLengthWarning";
			// 
			// u_siteNameTextBox
			// 
			resources.ApplyResources(this.u_siteNameTextBox, "u_siteNameTextBox");
			this.u_siteNameTextBox.Name = "u_siteNameTextBox";
			this.u_siteNameTextBox.TextChanged += new System.EventHandler(this.u_siteNameTextBox_TextChanged);
			// 
			// u_siteNameLabel
			// 
			resources.ApplyResources(this.u_siteNameLabel, "u_siteNameLabel");
			this.u_siteNameLabel.Name = "u_siteNameLabel";
			// 
			// NewSiteWizPage2
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_siteNameTextBox);
			this.Controls.Add(this.u_siteNameLabel);
			this.Controls.Add(this.u_msgPathLengthWarning);
			this.Controls.Add(this.u_defaultPageCheckBox);
			this.Controls.Add(this.u_iisPathTextBox);
			this.Controls.Add(this.u_iisPathLabel);
			this.Controls.Add(this.u_iisSiteComboBox);
			this.Controls.Add(this.u_iisSiteLabel);
			this.Name = "NewSiteWizPage2";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private NewSiteWizPage2() : base()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

		/// <summary>
		/// Subscribes to type changes at construction so a later PageActivate sees the change and
		/// regenerates the path.
		/// </summary>
		public NewSiteWizPage2(NewSiteWizard parent) : base()
		{
			InitializeComponent();
			MaintainAccessibility();
			m_WizInfo = parent.NewSiteWizardInfo;
			m_WizBase = parent;
			m_WizInfo.TypeChanged += new InfoChangedArgs(SiteTypeChanged);
		}

		public override void PageActivate(Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorNavigation activationMode)
		{
			if (m_FirstShow)
			{
				// The wizard stays disabled with a wait cursor while the web site list is read; on
				// the error return it is not re-enabled here.
				m_WizBase.Enabled = false;
				System.Windows.Forms.Cursor originalCursor = m_WizBase.Cursor;
				m_WizBase.Cursor = Cursors.WaitCursor;
				m_WizBase.Update();

				try
				{
					ArrayList sites = new ArrayList();
					foreach (IISSite wIISSite in WIManagement.GetInstance().WebSites)
						sites.Add(wIISSite);
						
					// Copied to an array so combo box indexes map one to one onto IISSites
					// entries.
					m_WizInfo.IISSites = (IISSite[])sites.ToArray(typeof(IISSite));
				}
				catch (LocalSiteManagerException exSm)
				{
					// If there are network error we would not be able to launch the 
					// next wizard page, hence we handle it here. 
					m_WizBase.ErrorHappened(exSm.Error);
					return;
				}

				// Populate the combo box with IIS Sites. Also, set the first item as
				// the chosen web site.
				ComboBox.ObjectCollection wCombo = u_iisSiteComboBox.Items;

				wCombo.Clear();
				foreach (IISSite wIisSite in m_WizInfo.IISSites)
					wCombo.Add(wIisSite.Description);

				// Assumes at least one web site; with an empty list this index throws.
				m_WizInfo.WebSite = m_WizInfo.IISSites[0];
				// Setting the index raises SelectedIndexChanged, which stores the site and can
				// regenerate the path.
				u_iisSiteComboBox.SelectedIndex = 0;

				// Reset site type changes
				m_SiteTypeChanged = false;

				// All done with the web site stuff.
				m_FirstShow = false;
				m_WizBase.Enabled = true;
				m_WizBase.Cursor = originalCursor;
				this.Cursor = originalCursor;

			} // if (m_FirstShow)

			// Update the site path if the site type has changed
			if (m_SiteTypeChanged)
			{
				GenerateSitePath();
				m_SiteTypeChanged = false;
			}

			// If we are a regular site or an auth site then we need to add the "make default" option to the page
			u_defaultPageCheckBox.Visible = (m_WizInfo.Type == SiteType.WI || m_WizInfo.Type == SiteType.DAC) ? true : false;

			// Runs on every activation so the Next button and stored site name match the boxes.
			UpdateControlStates();
		}

		/// <summary>
		/// Gets the IIS path, where possible to differentiate an existing site from a new 
		/// site at the same location
		/// like: /Obrotro/XenApp/Web gets incremented to /Obrotro/XenApp1/Web then to /Obrotro/XenApp2/Web, etc.
		/// will handle up to ^10 etc.
		/// </summary>
		private void GenerateSitePath()
		{
			//get paths of neighbouring sites (sites off the same base path)
			StringCollection nearbysitepaths = GetNearbySitePathArray();

			// Just to be nasty, we will not allow people to have the same path as each other, even
			// if they are part of different authentication sites, so we will have to make sure
			// we don't have this situation occurring. We will continue to increment according
			// to discovered plausibility.

			string defaultsitepath = null;
			
			// Any other site type leaves the default path null, and Substring on it would then
			// throw.
			if (m_WizInfo.Type == SiteType.WI)
				defaultsitepath = Obrotro.WI.SnapIn.Util.Validator.NormaliseSitePath("/Obrotro/XenApp/");
			else if (m_WizInfo.Type == SiteType.DAC)
				defaultsitepath = Obrotro.WI.SnapIn.Util.Validator.NormaliseSitePath("/Obrotro/XenDesktop/");
			else if (m_WizInfo.Type == SiteType.PNA)			
				defaultsitepath = Obrotro.WI.SnapIn.Util.Validator.NormaliseSitePath("/Obrotro/PNAgent/");

			string sitepath = defaultsitepath;

			// last change we renamed at
			int lastChange = -1;

			// figure out renaming number to use (ignoring initial 1)
			int renumberingval = -1;
			int rcounter;

			// set when a clash is found at the root directory level
			bool rootClash = false;

			// First pass: while an existing path is a prefix of ours, insert a number at the end
			// of the clashing directory name. For example, with existing "/Obrotro/XenApp/", the
			// proposal "/Obrotro/XenApp/" becomes "/Obrotro/XenApp1/", then "/Obrotro/XenApp2/"
			// and so on.
			for (rcounter = 0; rcounter < MAX_RENAME_LOOPS; rcounter++)
			{
				int enderrorindex;
				if (FirstContainingPath(sitepath, nearbysitepaths, out enderrorindex) == null)
					break;

				// Index 0 means the clashing path has no characters before its trailing slash once
				// digits are trimmed, so no name is left to number and the path is dropped.
				if (enderrorindex == 0)
				{
					// we have a directory already called this at the root dir level so give up on the path
					sitepath = "";
					rootClash = true;
					break;
				}
				else if (enderrorindex != lastChange)
				{
					// we want to reset the renumbering because we are at a difference place in the directory structure
					renumberingval = 1;
					// Numbering restarts from the current path when the clash moves to another
					// directory level.
					defaultsitepath = sitepath;
				}
				lastChange = enderrorindex;

				//insert the renumbering.
				sitepath = defaultsitepath.Substring(0, lastChange) + renumberingval + defaultsitepath.Substring(lastChange);
				renumberingval++; // increment renumber
			} // for rcounter

			// Still nothing unique, try the next one (e.g. XenApp1 --> XenApp11 etc)
			int nextlastChange = LoseDigits(sitepath).Length - 1;

			// Second pass: numbering moves to the end of the last directory name, counting from 1
			// again.
			if (nextlastChange != lastChange)
			{
				lastChange = nextlastChange;
				renumberingval = 1; // go back to finding plausibility
				defaultsitepath = sitepath;
			}

			// Otherwise, we are within our range. We are not allowed to have a path that is exactly the same as any other.
			while (!rootClash && ContainedPath(sitepath, nearbysitepaths) != null && rcounter < MAX_RENAME_LOOPS)
			{
				// insert the renumbering
				sitepath = defaultsitepath.Substring(0, lastChange) + renumberingval + defaultsitepath.Substring(lastChange);
				renumberingval++; // increment renumber
				rcounter++;
			}

			// If the shared budget runs out, the path is left empty, which keeps Next disabled.
			if (rcounter < MAX_RENAME_LOOPS)
			{
				// Finally we have managed to find a plausible path!!
				m_WizInfo.Path = sitepath;
			}
			else
			{
				m_WizInfo.Path = "";
			}

			//Update the iis path textbox sitepath
			u_iisPathTextBox.Text = m_WizInfo.Path;

			// Have users enter their own sitename if they bother doing it

			if (!m_siteNameFieldEdited)
				u_siteNameTextBox.Text = AbbreviatedSiteName(m_WizInfo.Path);
				
			// The text assignment above set this flag through TextChanged, so it is cleared to
			// mark the path as generated.
			m_iisPathFieldEdited = false;  //we are unedited now
		}
        
        /// <summary>
        /// Returns the last segment of a path. For example, "/Obrotro/XenApp1/" gives "XenApp1";
        /// "/" gives "".
        /// </summary>
        private string AbbreviatedSiteName(string siteName)
        {
			// trim off the last / to make it easier to parse
			siteName = siteName.TrimEnd(new char[] {'/'});
			
			// check if there is a directive left in the site path
			int lastPathChar = siteName.LastIndexOf("/");

			// if there is no path change then our boundary marker
			// will be -1 so add one to get to zero ie the beginning
			siteName = (lastPathChar == -1) ? siteName : siteName.Substring(lastPathChar + 1);
			
			return siteName;        	
        }

		/// <summary>
		/// Get all IIS giver paths (e.g. /Obrotro/XenApp/Web) of discovered sites with the same parent
		/// path as us, i.e. give us all the paths beginning /Obrotro/XenApp/
		/// </summary>
		/// <returns>Array of appropriate IIS give site paths.</returns>
		private StringCollection GetNearbySitePathArray()
		{
			// Only sites on the currently chosen web server site are compared.
			StringCollection additionalpaths = new StringCollection();

			//iterate across discovered sites using the same IIS site
			foreach (LocalSite localsite in WIManagement.GetInstance().Sites)
			{
				IISSite iissite = localsite.IISSite;

				if (iissite.ID == m_WizInfo.WebSite.ID)
				{	
					// Lets get this now just to save hitting localsite get accessor repeatedly.
					string localsitepath = localsite.SitePath;

					string normalisedLocalSitePath = Obrotro.WI.SnapIn.Util.Validator.NormaliseSitePath(localsitepath);
					additionalpaths.Add(normalisedLocalSitePath);
				}
			}
			
			return additionalpaths;
		}

		/// <summary>
		/// Strips a sitepath of any numbers up to the last / character such that:
		/// "/Obrotro/XenApp12" --> "/Obrotro/XenApp/"
		/// and returns this
		/// </summary>
		/// <param name="path">The path to lose digits from.</param>
		/// <returns>The path with the digits lost.</returns>
		private string LoseDigits(string path)
		{
			// remove potential trailing forward slashes
			string temppath = path.TrimEnd(new char[] {'/'});

			// lose the digits!!
			return temppath.TrimEnd(new char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'}) + "/";
		} 

		/// <summary>
		/// Checks if any of the paths in paths is a potential source of ambiguity if our proposed path is implemented as ourpath.
		/// </summary>
		/// <param name="ourpath">The path to check for directory change ambiguity.</param>
		/// <param name="paths">The paths to check for ambiguity with ourpath.</param>
		/// <param name="index">Returns the place in ourpath up to which it duplicates the other path.</param>
		/// <returns>The last potentially ambiguous path found.</returns>
		private string FirstContainingPath(string ourpath, StringCollection paths, out int index)
		{
             // set default initial index (we return -1, if not changed)
			index = -1;

			// add starting false -- element to return (if applicable)
			string ret = null;

			// Case-insensitive prefix test: ours lies inside or at an existing path. The smallest
			// digit-stripped clash index is kept, but the path returned is the last match found,
			// not necessarily the one behind that index.
			foreach (string path in paths)
			{
				if (ourpath.ToLower().StartsWith(path.ToLower()))
				{
					ret = path;
					
					// get back how far we go in the string
					int cdex = LoseDigits(path).Length - 1;

					// keep the smallest index found
					if (index == -1 || (cdex < index))
					{
						index = cdex;
					} // if
				} // if
			} // foreach

			// return the path
			return ret;
		} // FirstContainingPath
    
		/// <summary>
		/// Checks if any of the other paths are directories of the proposed path (indicating that the changing
		/// directory method would work).
		/// </summary>
		/// <param name="ourpath">The path to check for containment of path on the list.</param>
		/// <param name="paths">The paths to check for inclusion of as a start of ourpath.</param>
		/// <returns>The path that provides the reason that our path is not suitable.</returns>
		private string ContainedPath(string ourpath, StringCollection paths)
		{
            // set default return value
			string ret = null;
			// Reverse test: an existing path lies inside or at our proposal, compared without
			// regard to case.
			foreach (string path in paths)
			{
				if (path.ToLower().StartsWith(ourpath.ToLower()))
				{
					ret = path;
				}
			}

			return ret;
		} // ContainedPath

		private string GetSiteURL()
		{
			string url = null;
			Cursor orgCursor = this.Cursor;
			
			// Set cursor to waiting and reset the old one once the info
			// has been gathered. Note that we do not update the values 
			// directly in order to keep the values in sync with whatever is
			// displayed.
			this.Cursor = Cursors.WaitCursor;
			// If the lookup fails, url stays null and the returned URL is only the encoded path.
			try
			{
				IISSite intendedSite = m_WizInfo.WebSite;
				string basePath  = "/";
				url = WIManagement.GetInstance().SuggestFullURL(intendedSite, basePath);
				url = url.TrimEnd(new char[] {'/'});
			}
			catch (LocalSiteManagerException sme)
			{
				// If there are network error we would not be able to launch the 
				// next wizard page, hence we handle it here. 
				m_WizBase.ErrorHappened(sme.Error);
			}
			
			// Restored after the try and catch, so a handled error still resets the cursor; other
			// exceptions skip this.
			this.Cursor = orgCursor;

			string path = Validator.NormaliseAndEncodeSiteURL(u_iisPathTextBox.Text);

			return url + path;
		}
		
		public override bool PageValidate(Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorNavigation navigation)
		{
			bool valid = true;

			if (navigation == Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorNavigation.Forward)
			{			
				valid = ValidateInput();
				if (valid)
				{
					// The default flag counts only when the box is both checked and enabled.
					m_WizInfo.MakeDefault = (u_defaultPageCheckBox.Checked && u_defaultPageCheckBox.Enabled);
					m_WizInfo.Path = u_iisPathTextBox.Text;
					// Built from the path box after ValidateInput has normalised it.
					m_WizInfo.LoginURL = GetSiteURL();
				}
			}

			// always re-enable the Next button when leaving the page
			m_WizBase.EnableButton(Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorButton.Next,true);

			return valid;
		}

		private void MaintainAccessibility()
		{
			u_iisSiteComboBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_iisSiteLabel.Text);// get rid of ampersands for accessibility
			u_iisPathTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_iisPathLabel.Text);// get rid of ampersands for accessibility
			u_siteNameTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_siteNameLabel.Text);// get rid of ampersands for accessibility
		}
		
		private bool ValidateInput()
		{
			bool valid = true;

			StringCollection nearbysitepaths = GetNearbySitePathArray();

			string iispath = Obrotro.WI.SnapIn.Util.Validator.NormaliseSitePath(u_iisPathTextBox.Text);
			// The box is written back so that later reads see the normalised path.
			u_iisPathTextBox.Text = iispath;

			//validate the site path
			valid = Validator.IsValidSitePath(iispath);
			
			if (!valid)
				MessageBoxHelper.WarningBox(Strings.MessageBox_LocalSiteTask_InvalidSitePathName_Message);
				
			// check its not the exact as an existing path
			if (valid)
			{
				foreach (string checkpath in nearbysitepaths)
				{
					if (iispath.ToLower().Equals(checkpath.ToLower()))
					{
						MessageBoxHelper.WarningBox(Strings.MessageBox_LocalSiteAlreadyExists_Message);
						valid = false;
						break;
					}
				}
			}

			// a site may not be nested inside another site, nor contain one
			if (valid)
			{
				// now check against the IIS path
				int errorindex;
				// Nesting is checked both ways: inside an existing site, then containing one.
				string checkpath = FirstContainingPath(iispath, nearbysitepaths, out errorindex); 

				// need to check the other way around also
				if (checkpath == null)
					checkpath = ContainedPath(iispath, nearbysitepaths);

				if (checkpath != null)
				{
					MessageBoxHelper.WarningBox(Strings.MessageBox_LocalSiteWithinSiteError_Message, checkpath);
					valid = false;
				}
			} // if

			// a site at the IIS site root is not allowed
			if (valid && iispath.Equals("/"))
			{
				MessageBoxHelper.WarningBox(Strings.MessageBox_SiteInIISSiteRoot_Message);
				valid = false;
			}
            
			return valid;
		} // ValidateInput
		
		private void UpdateControlStates()
		{
			bool validInput = ( !UIStringsHelper.IsTrimmedEmpty(u_iisPathTextBox.Text) &&
								!UIStringsHelper.IsTrimmedEmpty(u_siteNameTextBox.Text)
								);
			m_WizBase.EnableButton(Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.EditorButton.Next, validInput);

			m_WizInfo.SiteName = u_siteNameTextBox.Text;
			// The warning is enabled, not shown, once the path reaches MAX_PATH_LENGTH characters
			// (60 or more).
			u_msgPathLengthWarning.Enabled = (u_iisPathTextBox.Text.Length >= MAX_PATH_LENGTH); 
		}
		
		private void u_iisPathTextBox_TextChanged(object sender, System.EventArgs e)
		{
			m_iisPathFieldEdited = true;

			// make site name name same as path if it has not been edited to something different
			if (!m_siteNameFieldEdited)
			{
				m_internallyUpdatingSiteName = true;
				u_siteNameTextBox.Text = AbbreviatedSiteName(u_iisPathTextBox.Text);
				m_internallyUpdatingSiteName = false;
			}

			UpdateControlStates();
		}

		private void u_siteNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// changes made while the path is being edited do not count as user edits
			if (!m_internallyUpdatingSiteName)
				m_siteNameFieldEdited = true;
				
			UpdateControlStates();
		}

		private void u_iisSiteComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// store selection
			m_WizInfo.WebSite = m_WizInfo.IISSites[u_iisSiteComboBox.SelectedIndex];
			if (!m_iisPathFieldEdited)
				GenerateSitePath();
		}

		private void SiteTypeChanged()
		{
			m_SiteTypeChanged = true;
			// A type change lets the site name follow the generated path again.
			m_siteNameFieldEdited = false;
		}
	}
}
