using System;
using com.obrotro.wi.install;
using com.obrotro.wi.install.cli;

namespace com.obrotro.wi.install.config
{
	/// <summary>  <p>This class contains information regarding Authentication Point.
	/// Specifcally,  it provides information on whether Authentication Point is enabled.</p>
	/// 
	/// 
	/// </summary>
	public class AuthPoint
	{
		/// <summary>
		/// Authentication point type (WebInterface or AccessGateway)
		/// AuthenticationPoint is the site scope variable:
		///   AccessGateway - Authentication requests are made to Access Gateway\n
		///   WebInterface - Authentication requests are made to the local server running Web Interface
		/// </summary>

		private String authPointType;


		/// <summary>
		/// Password prompt for the Access Gateway
		/// AGEPromptPassword is the site-scope variable that indicates whether Web Interface should prompt
		/// the user for a password after the user logs into Access Gateway:
		///   ON - Prompt the user
		///   OFF - Do not prompt the user
		/// This variable is meaningful only when AuthenticationPoint is set to AccessGateway.
		/// </summary>

		private String agPromptPassword;
		
    
		/// <summary>
		/// Authentication method used when AuthenticationPoint is set to AccessGateway
		/// AGAuthenticationMethod is the site-scope variable specifying the authentication method
		/// to use when AuthenticationPoint is set to AccessGateway. Valid values are:
		///   Certificate - Certificate login using the user certificate
		/// This variable is meaningful only when AuthenticationPoint is set to AccessGateway.
		/// </summary>

		private String agAuthenticationMethod;
		
		
		/// <summary>
		/// Defaults are WebInterface, password prompt Off, and Explicit authentication.
		/// </summary>
		public AuthPoint() : base()
		{
			this.authPointType		= "WebInterface";
			this.agPromptPassword	= "Off";
			this.agAuthenticationMethod = "Explicit";
		}
		
		public AuthPoint(String authPointType) : base()
		{
			this.authPointType		= "WebInterface";
			this.agPromptPassword	= "Off";
			this.agAuthenticationMethod = "Explicit";
			// The type passed in overrides the default set above; the other two fields keep their
			// defaults.
			this.authPointType		= authPointType;
		}

		public virtual String getAuthPointType()
		{
			return authPointType;
		}

		public virtual void setAuthPointType(String authPointType)
		{
			this.authPointType = authPointType;
		}

		public virtual String getAGPromptPassword()
		{
			return agPromptPassword;
		}

		public virtual void setAGPromptPassword(String agPromptPassword)
		{
			this.agPromptPassword = agPromptPassword;
		}

		public virtual String getAGAuthenticationMethod()
		{
			return agAuthenticationMethod;
		}

		public virtual void setAGAuthenticationMethod(String agAuthenticationMethod)
		{
			this.agAuthenticationMethod = agAuthenticationMethod;
		}
		
        /// <summary>
        /// True only when the site definition holds an AuthPoint whose type is "ADFS", ignoring
        /// case. A null type throws rather than returning false.
        /// </summary>
        public static bool IsADFS(SiteDefinition siteDef)
        {
			bool isADFS = false;

			if( siteDef.get("AuthenticationPoint") != null )
			{
				AuthPoint authPoint = (AuthPoint)siteDef.get("AuthenticationPoint");
				if( authPoint.getAuthPointType().Equals("ADFS", StringComparison.OrdinalIgnoreCase) )
				{
					isADFS = true;
				}
			}

			return isADFS;
        }

		/// <summary>
		/// True only when the type is "AccessGateway", ignoring case. The map must hold an
		/// AuthPoint under "AuthenticationPoint", and a null type throws.
		/// </summary>
		public static bool IsAccessGateway(java.util.Map siteDef)
		{
			bool isAGateway = false;

			if (siteDef.get("AuthenticationPoint") != null)
			{
				AuthPoint authPoint = (AuthPoint)siteDef.get("AuthenticationPoint");
				String authPointType = authPoint.getAuthPointType();
			
				if( authPointType.Equals("AccessGateway", StringComparison.OrdinalIgnoreCase) )
				{
					isAGateway = true;
				}
			}

			return isAGateway;
		}
    }
}
