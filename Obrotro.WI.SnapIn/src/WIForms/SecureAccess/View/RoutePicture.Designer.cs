namespace Obrotro.WI.SnapIn.WIForms.SecureAccess.View
{
    partial class RoutePicture
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutePicture));
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.u_DefaultKeyText = new System.Windows.Forms.Label();
            this.u_FixedDivider = new System.Windows.Forms.Panel();
            this.u_DefaultKeyImage = new System.Windows.Forms.PictureBox();
            this.u_EditClientAddressesLink = new Obrotro.WI.SnapIn.Forms.Controls.TLinkLabel();
            this.u_SGTranslatedRoute = new Obrotro.WI.SnapIn.WIForms.SecureAccess.View.SingleRouteCtrl();
            this.u_SGAltRoute = new Obrotro.WI.SnapIn.WIForms.SecureAccess.View.SingleRouteCtrl();
            this.u_SGDirect = new Obrotro.WI.SnapIn.WIForms.SecureAccess.View.SingleRouteCtrl();
            this.u_TranslatedRoute = new Obrotro.WI.SnapIn.WIForms.SecureAccess.View.SingleRouteCtrl();
            this.u_AlternateRoute = new Obrotro.WI.SnapIn.WIForms.SecureAccess.View.SingleRouteCtrl();
            this.u_DirectRoute = new Obrotro.WI.SnapIn.WIForms.SecureAccess.View.SingleRouteCtrl();
            this.u_Desc = new Obrotro.WI.SnapIn.Forms.Controls.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.u_DefaultKeyImage)).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // u_DefaultKeyText
            // 
            resources.ApplyResources(this.u_DefaultKeyText, "u_DefaultKeyText");
            this.u_DefaultKeyText.Name = "u_DefaultKeyText";
            // 
            // u_FixedDivider
            // 
            resources.ApplyResources(this.u_FixedDivider, "u_FixedDivider");
            this.u_FixedDivider.BackColor = System.Drawing.Color.Black;
            this.u_FixedDivider.Name = "u_FixedDivider";
            // 
            // u_DefaultKeyImage
            // 
            this.u_DefaultKeyImage.Image = global::Obrotro.WI.SnapIn.Resources.Images.DefaultCheckmark;
            resources.ApplyResources(this.u_DefaultKeyImage, "u_DefaultKeyImage");
            this.u_DefaultKeyImage.Name = "u_DefaultKeyImage";
            this.u_DefaultKeyImage.TabStop = false;
            // 
            // u_EditClientAddressesLink
            // 
            this.u_EditClientAddressesLink.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.u_EditClientAddressesLink, "u_EditClientAddressesLink");
            this.u_EditClientAddressesLink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_EditClientAddressesLink.Name = "u_EditClientAddressesLink";
            this.u_EditClientAddressesLink.ShowTruncatedTextToolTip = true;
            this.u_EditClientAddressesLink.ToolTip = null;
            this.u_EditClientAddressesLink.TruncatedToolTipText = null;
            this.u_EditClientAddressesLink.UntruncatedToolTipText = null;
            this.u_EditClientAddressesLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.u_EditClientAddressesLink_LinkClicked);
            // 
            // u_SGTranslatedRoute
            // 
            resources.ApplyResources(this.u_SGTranslatedRoute, "u_SGTranslatedRoute");
            this.u_SGTranslatedRoute.Default = false;
            this.u_SGTranslatedRoute.DisabledImage = global::Obrotro.WI.SnapIn.Resources.Images.DirectDis;
            this.u_SGTranslatedRoute.Image = global::Obrotro.WI.SnapIn.Resources.Images.Direct;
            this.u_SGTranslatedRoute.Name = "u_SGTranslatedRoute";
            this.u_SGTranslatedRoute.RouteEnabled = false;
            this.u_SGTranslatedRoute.TabStop = false;
            // 
            // u_SGAltRoute
            // 
            resources.ApplyResources(this.u_SGAltRoute, "u_SGAltRoute");
            this.u_SGAltRoute.Default = false;
            this.u_SGAltRoute.DisabledImage = global::Obrotro.WI.SnapIn.Resources.Images.DirectDis;
            this.u_SGAltRoute.Image = global::Obrotro.WI.SnapIn.Resources.Images.Direct;
            this.u_SGAltRoute.Name = "u_SGAltRoute";
            this.u_SGAltRoute.RouteEnabled = false;
            this.u_SGAltRoute.TabStop = false;
            // 
            // u_SGDirect
            // 
            resources.ApplyResources(this.u_SGDirect, "u_SGDirect");
            this.u_SGDirect.Default = false;
            this.u_SGDirect.DisabledImage = global::Obrotro.WI.SnapIn.Resources.Images.DirectDis;
            this.u_SGDirect.Image = global::Obrotro.WI.SnapIn.Resources.Images.Direct;
            this.u_SGDirect.Name = "u_SGDirect";
            this.u_SGDirect.RouteEnabled = false;
            this.u_SGDirect.TabStop = false;
            // 
            // u_TranslatedRoute
            // 
            resources.ApplyResources(this.u_TranslatedRoute, "u_TranslatedRoute");
            this.u_TranslatedRoute.Default = false;
            this.u_TranslatedRoute.DisabledImage = global::Obrotro.WI.SnapIn.Resources.Images.DirectDis;
            this.u_TranslatedRoute.Image = global::Obrotro.WI.SnapIn.Resources.Images.Direct;
            this.u_TranslatedRoute.Name = "u_TranslatedRoute";
            this.u_TranslatedRoute.RouteEnabled = false;
            this.u_TranslatedRoute.TabStop = false;
            // 
            // u_AlternateRoute
            // 
            resources.ApplyResources(this.u_AlternateRoute, "u_AlternateRoute");
            this.u_AlternateRoute.Default = false;
            this.u_AlternateRoute.DisabledImage = global::Obrotro.WI.SnapIn.Resources.Images.DirectDis;
            this.u_AlternateRoute.Image = global::Obrotro.WI.SnapIn.Resources.Images.Direct;
            this.u_AlternateRoute.Name = "u_AlternateRoute";
            this.u_AlternateRoute.RouteEnabled = false;
            this.u_AlternateRoute.TabStop = false;
            // 
            // u_DirectRoute
            // 
            resources.ApplyResources(this.u_DirectRoute, "u_DirectRoute");
            this.u_DirectRoute.Default = false;
            this.u_DirectRoute.DisabledImage = global::Obrotro.WI.SnapIn.Resources.Images.DirectDis;
            this.u_DirectRoute.Image = global::Obrotro.WI.SnapIn.Resources.Images.Direct;
            this.u_DirectRoute.Name = "u_DirectRoute";
            this.u_DirectRoute.RouteEnabled = false;
            this.u_DirectRoute.TabStop = false;
            // 
            // u_Desc
            // 
            this.u_Desc.AccessibleName = null;
            this.u_Desc.BackColor = System.Drawing.SystemColors.Window;
            this.u_Desc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_Desc, "u_Desc");
            this.u_Desc.Multiline = true;
            this.u_Desc.Name = "u_Desc";
            this.u_Desc.TabStop = false;
            this.u_Desc.TruncatedToolTipText = null;
            this.u_Desc.UntruncatedToolTipText = null;
            // 
            // RoutePicture
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.u_FixedDivider);
            this.Controls.Add(this.u_EditClientAddressesLink);
            this.Controls.Add(this.u_DefaultKeyImage);
            this.Controls.Add(this.u_DefaultKeyText);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.u_SGTranslatedRoute);
            this.Controls.Add(this.u_SGAltRoute);
            this.Controls.Add(this.u_SGDirect);
            this.Controls.Add(this.u_TranslatedRoute);
            this.Controls.Add(this.u_AlternateRoute);
            this.Controls.Add(this.u_DirectRoute);
            this.Controls.Add(this.u_Desc);
            this.Name = "RoutePicture";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.u_DefaultKeyImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Obrotro.WI.SnapIn.Forms.Controls.TLabel u_Desc;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private SingleRouteCtrl u_DirectRoute;
        private SingleRouteCtrl u_AlternateRoute;
        private SingleRouteCtrl u_TranslatedRoute;
        private SingleRouteCtrl u_SGDirect;
        private SingleRouteCtrl u_SGAltRoute;
        private SingleRouteCtrl u_SGTranslatedRoute;
        private Forms.Controls.TLinkLabel u_EditClientAddressesLink;
        private System.Windows.Forms.PictureBox u_DefaultKeyImage;
        private System.Windows.Forms.Label u_DefaultKeyText;
        private System.Windows.Forms.Panel u_FixedDivider;
    }
}
