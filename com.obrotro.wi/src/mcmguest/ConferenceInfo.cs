/*
 * Holds what a guest needs to join a conference: internal and display names, horizontal and
 * vertical resolution, colour depth and an access token. GuestValidator.validateGuest creates one
 * and fills every field through the setters once an ECS accepts the guest. Before that, the names,
 * colour depth and token are null and both resolutions are -1.
 */
using System;
namespace com.obrotro.wi.mcmguest
{
	
	public class ConferenceInfo
	{
		/// <summary>
		/// This field is public as well as reachable through getColorDepth and setColorDepth, so
		/// callers can change it either way.
		/// </summary>
		public com.obrotro.wing.types.ColorDepth colorDepth;
		
		private System.String internalName;
		private System.String displayName;
		private int HRes;
		private int VRes;
		/// <summary>
		/// validateGuest stores a UserDomainPasswordCredentials here, built from the ECS client's
		/// user name, domain and password.
		/// </summary>
		private com.obrotro.authentication.tokens.AccessToken accessToken;

		public ConferenceInfo()
		{
			internalName = null;
			displayName = null;
			// -1 marks a resolution that has not been set yet. validateGuest overwrites it with
			// the value reported by the ECS client.
			HRes = - 1;
			VRes = - 1;
			colorDepth = null;
			accessToken = null;
		}

		public virtual System.String getInternalName()
		{
			return this.internalName;
		}

		public virtual void  setInternalName(System.String n)
		{
			this.internalName = n;
		}

		public virtual System.String getDisplayName()
		{
			return this.displayName;
		}

		public virtual void  setDisplayName(System.String n)
		{
			this.displayName = n;
		}

		public virtual int getHRes()
		{
			return HRes;
		}

		public virtual void  setHRes(int h)
		{
			this.HRes = h;
		}

		public virtual int getVRes()
		{
			return VRes;
		}

		public virtual void  setVRes(int v)
		{
			this.VRes = v;
		}

		public virtual com.obrotro.wing.types.ColorDepth getColorDepth()
		{
			return this.colorDepth;
		}

		public virtual void  setColorDepth(com.obrotro.wing.types.ColorDepth c)
		{
			this.colorDepth = c;
		}

		public virtual com.obrotro.authentication.tokens.AccessToken getAccessToken()
		{
			return this.accessToken;
		}

		public virtual void  setAccessToken(com.obrotro.authentication.tokens.AccessToken t)
		{
			this.accessToken = t;
		}
	} // class ConferenceInfo
} // namespace com.obrotro.wi.mcmguest
