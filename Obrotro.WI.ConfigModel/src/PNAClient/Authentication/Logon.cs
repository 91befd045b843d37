using System;

namespace Obrotro.WI.ConfigModel.PNAClient.Authentication
{
    /// <summary>
    /// Base class for all Logon Methods.
    /// </summary>
    public abstract class LogonMethod
    {
        /// <summary>
        /// Stays false for every method until Enabled is set true or the method becomes the
        /// default.
        /// </summary>
        private bool enabled;
        private Logon parent;

        /// <summary>
        /// Sets the related configuration parameters into WI config model
        /// </summary>
        protected abstract void UpdateWI();

        /// <summary>
        /// Protected constructor (abstract class). A method can enabled or disabled but
        /// it can never be the default one if it is disabled. W.I contract: prompt logon
        /// cannot be disabled. It's the only method that is enabled and default at construction.
        /// </summary>
        /// <param name="parent">Logon parent</param>
        protected LogonMethod(Logon parent)
        {
            this.parent = parent;
            enabled = false;
        }

        protected Logon Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// Indicates whether this logon method is activated. Prompt logon is always enabled.
        /// Each call to configure this method call an UpdateWI command.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                // Holds the value from before the change, so UpdateWI runs only when the stored
                // flag really flips.
                bool changeDetected = enabled;

                // This is a workaround to prevent signaling a Change when setting enabled to false on the Default Method
                enabled = value || DefaultMethod;

                // Setting false on the default method leaves enabled true, so no change is seen
                // and nothing is pushed.
                if (enabled != changeDetected)
                {
                    UpdateWI();
                }
            }
        }

        /// <summary>
        /// Indicates whether this login method is the default one. This method will set
        /// as the default method for the logon when this property is set. Unsetting this property
        /// on the default method will set the prompt logon as the default logon method.
        /// </summary>
        public bool DefaultMethod
        {
            get
            {
                // Throws if DefaultMethod is still null; the Logon constructor sets Prompt as
                // default before anything else reads it.
                return parent.DefaultMethod.Equals(this);
            }
            set
            {
                if (value)
                {
                    // The default is assigned before Enabled is set, so the Enabled setter already
                    // sees this method as default.
                    parent.DefaultMethod = this;
                    Enabled = true;
                }
                else
                {
                    // Only the current default can give up the role, and Prompt never gives it up,
                    // so a default always exists.
                    if (this.Equals(parent.DefaultMethod) && !this.Equals(parent.Prompt))
                    {
                        // Setting Prompt as default leaves this method enabled; it has to be
                        // disabled in a separate step.
                        parent.Prompt.DefaultMethod = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Manages the status and parameters of anonymous logon. This logon
    /// can be enabled or disabled and set as the default login method. It is always available and
    /// disabled from the beginning.
    /// </summary>
    public class AnonymousLogon : LogonMethod
    {
        public AnonymousLogon(Logon parent) : base(parent)
        {
        }

        /// <summary>
        /// Sets the related configuration parameters into WI config model
        /// </summary>
        protected override void UpdateWI()
        {
            // Set WI settings
            Parent.PNAConfig.UpdateFromClientConfig(Parent.PNAConfig.AuthenticationConfiguration.Anonymous);
        }
    }

    /// <summary>
    /// Abstract class for that supports NDS logon
    /// </summary>
    public abstract class BasicLogon : LogonMethod
    {
        public BasicLogon(Logon parent) : base(parent)
        {
        }

        /// <summary>
        /// Determines whether WI users can logon with an NDS tree
        /// </summary>
        public bool SupportNDS
        {
            get
            {
                // NDS support lives on the shared Logon, so every BasicLogon subclass sees the
                // same value.
                return Parent.SupportNDS;
            }
            set
            {
                Parent.SupportNDS = value;
            }
        }

        /// <summary>
        /// Sets the default NDS tree. It can be set to null.
        /// </summary>
        public string NDSDefaultTree
        {
            get
            {
                return Parent.NDSDefaultTree;
            }
            set
            {
                Parent.NDSDefaultTree = value;
            }
        }
    }

    /// <summary>
    /// Manages configuration parameters specific to Change Password option
    /// </summary>
    public class ChangePassword
    {
        private PNAConfiguration parent;

        public ChangePassword(PNAConfiguration parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Gets or sets the Password Management Option.
        /// </summary>
        public WI.ConfigModel.Authentication.AllowChangePassword AllowChangePassword
        {
            get
            {
                // UDP is checked before NDS, so when both are enabled the UDP policy is returned.
                if(parent.AuthenticationConfiguration.ExplicitUDP.Enabled)
                {
                    return parent.AuthenticationConfiguration.ExplicitUDP.PasswordChangePolicy;
                }
                if (parent.AuthenticationConfiguration.ExplicitNDS.Enabled)
                {
                    return parent.AuthenticationConfiguration.ExplicitNDS.PasswordChangePolicy;
                }
                // With neither explicit method enabled, the stored policies are ignored and NEVER
                // is reported.
                return WI.ConfigModel.Authentication.AllowChangePassword.NEVER;
            }
            set
            {
                // Set both to the same for consistency between NDS & UDP
                parent.AuthenticationConfiguration.ExplicitUDP.PasswordChangePolicy = value;
                // Both policies are written even if one method is disabled, so enabling it later
                // keeps the same policy.
                parent.AuthenticationConfiguration.ExplicitNDS.PasswordChangePolicy = value;
            }
        }

        /// <summary>
        /// Gets or sets the Change Password Security.
        /// </summary>
        public ChangePasswordMethod ChangePasswordMethod
        {
            get
            {
                return parent.ChangePasswordMethod;
            }
            set
            {
                parent.ChangePasswordMethod = value;
            }
        }

    }

    /// <summary>
    /// Handles the relation between WI experiensive logon modes. These modes are bought
    /// separately and therefore Obrotro WI must enforce their usage when configured. Additionally
    /// all logon methods that don't require specific UI element are added here.
    /// </summary>
    public class Logon 
    {
        public Logon(PNAConfiguration parentAuthentication)
        {
            PNAConfig = parentAuthentication;
            // The logon mode starts out user settable, which makes UserInterface.ServerSettings
            // true by default.
            Modifiable = true;

            // All methods must exist before Prompt is made default, because DefaultMethod reads
            // Parent.Prompt.
            Anonymous    = new AnonymousLogon(this);
            Prompt       = new PromptLogon(this);
            SingleSignOn = new SingleSignOnLogon(this);
            SmartcardPrompt = new SmartcardPromptLogon(this);
            SmartcardSingleSignOn = new SmartcardSingleSignOnLogon(this);

            // Initialize the authentication methods
            this.Prompt.DefaultMethod = true;
            // Setting false on methods that are already false changes nothing and so calls no
            // UpdateWI.
            this.Anonymous.Enabled = false;
            this.SingleSignOn.Enabled = false;
            this.SmartcardPrompt.Enabled = false;
            this.SmartcardSingleSignOn.Enabled = false;
        }

        internal PNAConfiguration PNAConfig
        {
            get;
            private set;
        }

        /// <summary>
        /// Determines whether promt logon and explicit options are user settable.
        /// </summary>
        public bool Modifiable
        {
            get;
            set;
        }

        /// <summary>
        /// Manages anonymous logon settings
        /// </summary>
        public AnonymousLogon Anonymous
        {
            get;
            private set;
        }

        /// <summary>
        /// Manages prompt logon settings
        /// </summary>
        public PromptLogon Prompt
        {
            get;
            private set;
        }

        /// <summary>
        /// Manages single sign logon settings
        /// </summary>
        public SingleSignOnLogon SingleSignOn
        {
            get;
            private set;
        }

        /// <summary>
        /// Manages smartcard prompt logon settings
        /// </summary>
        public SmartcardPromptLogon SmartcardPrompt
        {
            get;
            private set;
        }

        /// <summary>
        /// Manages smartcard single sign on logon settings
        /// </summary>
        public SmartcardSingleSignOnLogon SmartcardSingleSignOn
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the default login method. 
        /// </summary>
        public LogonMethod DefaultMethod
        {
            // Assigning this directly skips the Enabled update made by LogonMethod.DefaultMethod;
            // null makes the getter there throw.
            get;
            set;
        }

        /// <summary>
        /// Determines whether WI uses Kerberos instead of NTLM for single sign on authentication
        /// </summary>
        internal bool EnableKerberos
        {
            get
            {
                return PNAConfig.AuthenticationConfiguration.SingleSignOn.UseKerberos;
            }
            set
            {
                PNAConfig.AuthenticationConfiguration.SingleSignOn.UseKerberos = value;
                // Turning Kerberos on also forces DNS_PORT address resolution; turning it off
                // leaves the resolution type as it was.
                if (value)
                {
                    PNAConfig.GlobalConfig.MPSAddressResolutionType = MPSAddressingType.DNS_PORT;
                }
            }
        }

        /// <summary>
        /// Determines whether WI users can logon with an NDS tree
        /// </summary>
        internal bool SupportNDS
        {
            get
            {
                return PNAConfig.AuthenticationConfiguration.ExplicitNDS.Enabled;
            }
            set
            {
                PNAConfig.AuthenticationConfiguration.ExplicitNDS.Enabled = value;
            }
        }

        /// <summary>
        /// Sets the default NDS tree. It can be set to null.
        /// </summary>
        internal string NDSDefaultTree
        {
            get
            {
                return PNAConfig.AuthenticationConfiguration.ExplicitNDS.TreeName;
            }
            set
            {
                PNAConfig.AuthenticationConfiguration.ExplicitNDS.TreeName = value;
            }
        }
    }

    /// <summary>
    /// Handle user prompt authentication methods.
    /// </summary>
    public class PromptLogon : BasicLogon
    {
        private bool enableSavePassword;

        public PromptLogon(Logon parent) : base(parent)
        {
            enableSavePassword = false;
        }

        /// <summary>
        /// Sets the configuration parameters into WI configmodel
        /// </summary>
        protected override void UpdateWI()
        {
            // Set WI
            if (SupportNDS)
            {
                Parent.PNAConfig.UpdateFromClientConfig(Parent.PNAConfig.AuthenticationConfiguration.ExplicitNDS);
            }
            else
            {
                Parent.PNAConfig.UpdateFromClientConfig(Parent.PNAConfig.AuthenticationConfiguration.ExplicitUDP);
            }
        }

        /// <summary>
        /// Prompt user to store password
        /// </summary>
        public bool EnableSavePassword
        {
            get
            {
                return enableSavePassword;
            }
            set
            {
                enableSavePassword = value;
            }
        }
    }

    /// <summary>
    /// Handles the single sign on login method
    /// </summary>
    public class SingleSignOnLogon : BasicLogon
    {
        private SSOnCredentialType credentialType;

        public SingleSignOnLogon(Logon parent) : base(parent)
        {
            credentialType = SSOnCredentialType.DEFAULT;
        }

        /// <summary>
        /// Determines whether WI uses kerberos or NTLMv2 single sign.
        /// </summary>
        public bool EnforceKerberos
        {
            get
            {
                // Kerberos is one shared setting, so this and
                // SmartcardSingleSignOnLogon.EnforceKerberos always read and write the same value.
                return Parent.EnableKerberos;
            }
            set
            {
                Parent.EnableKerberos = value;
            }
        }

        /// <summary>
        /// Defines the single sign on credential type
        /// </summary>
        public SSOnCredentialType CredentialType
        {
            get
            {
                return credentialType;
            }
            set
            {
                credentialType = value;
            }
        }

        /// <summary>
        /// Updates WI configmodel with singlesignon parameters
        /// </summary>
        protected override void UpdateWI()
        {
            // Set WI Setting
            Parent.PNAConfig.UpdateFromClientConfig(Parent.PNAConfig.AuthenticationConfiguration.SingleSignOn);
        }
    }

    public class SmartcardPromptLogon : LogonMethod
    {
        public SmartcardPromptLogon(Logon parent) : base(parent)
        {
            // initialize with default values
            CaptureSmartcardPin = false;
            EnableAutoLogon = false;
            // Smartcard removal logs off by default.
            OnRemove = SmartcardRemovalOptions.LOGOFF;
        }

        protected override void UpdateWI()
        {
            // Set WI Setting
            Parent.PNAConfig.UpdateFromClientConfig(Parent.PNAConfig.AuthenticationConfiguration.SmartCard);
        }

        public bool CaptureSmartcardPin
        {
            get;
            set;
        }

        public bool EnableAutoLogon
        {
            get;
            set;
        }

        public SmartcardRemovalOptions OnRemove
        {
            get;
            set;
        }
    }

    public class SmartcardSingleSignOnLogon : LogonMethod
    {
        public SmartcardSingleSignOnLogon(Logon parent) : base(parent)
        {
        }

        /// <summary>
        /// Determines whether WI uses kerberos or NTLMv2 single sign.
        /// </summary>
        public bool EnforceKerberos
        {
            get
            {
                return Parent.EnableKerberos;
            }
            set
            {
                Parent.EnableKerberos = value;
            }
        }

        protected override void UpdateWI()
        {
            // Set WI Setting
            Parent.PNAConfig.UpdateFromClientConfig(Parent.PNAConfig.AuthenticationConfiguration.SmartCardSingleSignOn);
        }
    }
}
