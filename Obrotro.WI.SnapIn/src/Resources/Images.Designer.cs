namespace Obrotro.WI.SnapIn.Resources
{
    using Obrotro.WI.ConfigManagement;

    #region Images
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Images()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.WI.SnapIn.Resources.Images", typeof(Images).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap Alternate
        {
            get
            {
                object obj = ResourceManager.GetObject("Alternate", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap AlternateDis
        {
            get
            {
                object obj = ResourceManager.GetObject("AlternateDis", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ArrowEast
        {
             get
             {
                object obj = ResourceManager.GetObject("ArrowEast", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }
        internal static global::System.Drawing.Bitmap ArrowSouthWest
        {
             get
             {
                object obj = ResourceManager.GetObject("ArrowSouthWest", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }

        internal static global::System.Drawing.Bitmap AuthAGServer
        {
            get
            {
                object obj = ResourceManager.GetObject("AuthAGServer", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap AuthPoint
        {
            get
            {
                object obj = ResourceManager.GetObject("AuthPoint", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap AuthServer
        {
            get
            {
                object obj = ResourceManager.GetObject("AuthServer", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BulletArrowDown
        {
            get
            {
                object obj = ResourceManager.GetObject("BulletArrowDown", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BulletArrowUp
        {
            get
            {
                object obj = ResourceManager.GetObject("BulletArrowUp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap CPSGroup
        {
            get
            {
                object obj = ResourceManager.GetObject("CPSGroup", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap CPSSite
        {
            get
            {
                object obj = ResourceManager.GetObject("CPSSite", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DACGroup
        {
            get
            {
                object obj = ResourceManager.GetObject("DACGroup", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DACSite
        {
            get
            {
                object obj = ResourceManager.GetObject("DACSite", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap DefaultCheckmark
        {
            get
            {
                object obj = ResourceManager.GetObject("DefaultCheckmark", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Direct
        {
             get
             {
                object obj = ResourceManager.GetObject("Direct", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }

        internal static global::System.Drawing.Bitmap DirectDis
        {
             get
             {
                object obj = ResourceManager.GetObject("DirectDis", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }

         internal static global::System.Drawing.Bitmap Error
         {
             get
             {
                 object obj = ResourceManager.GetObject("Error", resourceCulture);
                 return ((global::System.Drawing.Bitmap)(obj));
             }
         }
        internal static global::System.Drawing.Bitmap Folder
        {
             get
             {
                object obj = ResourceManager.GetObject("Folder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }

        internal static global::System.Drawing.Bitmap FullAdvancedLoginSmall
        {
            get
            {
                object obj = ResourceManager.GetObject("FullAdvancedLoginSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap FullApp
        {
             get
             {
                object obj = ResourceManager.GetObject("FullApp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }

        internal static global::System.Drawing.Bitmap FullLayout
        {
             get
             {
                object obj = ResourceManager.GetObject("FullLayout", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }
        internal static global::System.Drawing.Bitmap FullLogin
        {
             get
             {
                object obj = ResourceManager.GetObject("FullLogin", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }

        internal static global::System.Drawing.Bitmap FullMessages
        {
             get
             {
                object obj = ResourceManager.GetObject("FullMessages", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }

        internal static global::System.Drawing.Bitmap FullPreLogin
        {
             get
             {
                object obj = ResourceManager.GetObject("FullPreLogin", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }
        internal static global::System.Drawing.Bitmap FullSimpleLogin
        {
            get
            {
                object obj = ResourceManager.GetObject("FullSimpleLogin", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap FullSimpleLoginSmall
        {
            get
            {
                object obj = ResourceManager.GetObject("FullSimpleLoginSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Info
        {
            get
            {
                object obj = ResourceManager.GetObject("Info", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LowApp
        {
            get
            {
                object obj = ResourceManager.GetObject("LowApp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LowLogin
        {
            get
            {
                object obj = ResourceManager.GetObject("LowLogin", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LowMessages
        {
            get
            {
                object obj = ResourceManager.GetObject("LowMessages", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap LowPreLogin
        {
             get
            {
                object obj = ResourceManager.GetObject("LowPreLogin", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }

        internal static global::System.Drawing.Bitmap MinimalLayout
        {
            get
            {
                object obj = ResourceManager.GetObject("MinimalLayout", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap PNAGroup
        {
            get
            {
                object obj = ResourceManager.GetObject("PNAGroup", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PNASite
        {
            get
            {
                object obj = ResourceManager.GetObject("PNASite", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap SecurityShield
        {
             get
             {
                object obj = ResourceManager.GetObject("SecurityShield", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }

        internal static global::System.Drawing.Bitmap Server
        {
            get
            {
                object obj = ResourceManager.GetObject("Server", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SGAlternate
        {
            get
            {
                object obj = ResourceManager.GetObject("SGAlternate", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SGAlternateDis
        {
            get
            {
                object obj = ResourceManager.GetObject("SGAlternateDis", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SGDirect
        {
            get
            {
                object obj = ResourceManager.GetObject("SGDirect", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SGDirectDis
        {
            get
            {
                object obj = ResourceManager.GetObject("SGDirectDis", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SGTranslated
        {
            get
            {
                object obj = ResourceManager.GetObject("SGTranslated", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SGTranslatedDis
        {
            get
            {
                object obj = ResourceManager.GetObject("SGTranslatedDis", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap StartLogo
        {
            get
            {
                object obj = ResourceManager.GetObject("StartLogo", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Translated
        {
             get
             {
                object obj = ResourceManager.GetObject("Translated", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }

        internal static global::System.Drawing.Bitmap TranslatedDis
        {
            get
            {
                object obj = ResourceManager.GetObject("TranslatedDis", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Warning
        {
             get
             {
                object obj = ResourceManager.GetObject("Warning", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
             }
        }

        internal static global::System.Drawing.Bitmap WebServer
        {
            get
            {
                object obj = ResourceManager.GetObject("WebServer", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap WI
        {
            get
            {
                object obj = ResourceManager.GetObject("WI", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
    #endregion
    #region Localizer

    public static class  Localizer
    {
        /// <summary>
        /// Localizes the given Local Site Manager Error
        /// </summary>
        /// <param name="error">Error to be localized</param>
        /// <returns>Localized string for the error</returns>
        public static string Localize(Obrotro.WI.ConfigManagement.LocalSiteManagerError error)
        {
            string errorMessage = error.ErrorString;
            if(error.ErrorCategory == Obrotro.WI.ConfigManagement.LocalSiteManagerError.Category.RETURNED_ERROR)
            {

                errorMessage = LocalizeLocalSiteMgrWarnings(error.ErrorString);
            }
            else
            {
                switch(error.ErrorCategory.Id)
                {
                case SiteManagerErrorCode.NoIISSites:
                    {
                        errorMessage = Resources.Strings.WIForms_LSM_NoIISSites;
                        break;
                    }

                case SiteManagerErrorCode.ConfigurationBad:
                    {
                        errorMessage = Resources.Strings.WIForms_LSM_SiteConfigurationBad;
                        break;
                    }

                case SiteManagerErrorCode.ConfigurationWriteFailure:
                    {
                        errorMessage = Resources.Strings.WIForms_LSM_SiteConfigurationWriteFailure;
                        break;
                    }
                             default:
                    {
                        errorMessage = Resources.Strings.WIForms_LSM_General;
                        break;
                    }
                }
            }
            return errorMessage;
        }
        /// <summary>
        /// Takes a error message, gets sub codes (if any), and returns localized string
        /// </summary>
        /// <param name="warnings">errors to be interpreted and localized</param>
        /// <returns>localized string for given warnings</returns>
        internal static string LocalizeLocalSiteMgrWarnings(string warnings)
        {
            if (warnings == null)
            {
                return null;
            }

            string localizedString = "";
            // In the case of LSM warnings, this contains a codes portion that must be extracted
            string[] errors = warnings.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach(string error in errors)
            {
                if(error.StartsWith("SiteAlreadyExists"))
                {
                    localizedString += Resources.Strings.MessageBox_LocalSiteAlreadyExists_Message+ System.Environment.NewLine;
                }
                else if(error.StartsWith("SiteWithinSiteError:"))
                {
                    string siteName = error.Substring(error.IndexOf(':') + 1);
                    localizedString += Resources.Strings.MessageBox_LocalSiteWithinSiteError_Message;
                    if (siteName != null)
                    {
                        localizedString = string.Format(localizedString, siteName);
                    }
                    localizedString += System.Environment.NewLine;
                }
                else
                {
                    localizedString += error + System.Environment.NewLine;
                }
            }
            return localizedString.Trim();
        } //end method LocalizeLocalSiteMgrWarnings
    }
    #endregion
}
