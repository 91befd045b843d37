using System;
using System.Collections;
using System.DirectoryServices;
using System.Security; 
using System.Security.Principal;

namespace com.obrotro.wi.install
{
	/**
	 * <summary>
     *   Class representing information about a local group (using the WinNT provider).
     * </summary>
	 */ 
	public class LocalGroupInfo
	{
		#region Private fields
		/**
		 * <summary>
		 *   Class of group objects.
		 * </summary> 
		 */ 
		private const string GROUP_CLASS = "group";

		/**
		 * <summary>
		 *   Group name.
		 * </summary> 
		 */ 
		private string groupName;
		
		/**
		 * <summary>
		 *   WinNt path to the computer.
		 * </summary> 
		 */ 
		private static readonly string COMPUTER_PATH = string.Format("WinNT://{0},computer", System.Environment.MachineName);
		#endregion
		
		#region Constructors
		/**
		 * <summary>
		 *   Initializes a new instance of the <see cref="com.obrotro.wi.install.LocalGroupInfo"/> class.
		 * </summary> 
         * <param name="groupName">
		 *   Local group name.
         *  </param>
		 */ 
		public LocalGroupInfo(string groupName)
		{
			// An empty name is rejected the same way as null, with ArgumentNullException, so
			// callers cannot tell the two apart.
			if (String.IsNullOrEmpty(groupName))
			{
				throw new ArgumentNullException("groupName");
			}
			
			this.groupName = groupName;
		}
		
		/**
		 * <summary>
		 *   Initializes a new instance of the <see cref="com.obrotro.wi.install.LocalGroupInfo"/> class.
		 * </summary> 
		 *  <param name="groupSid">
		 *    Local group SID.
		 *  </param>
		 */ 
		public LocalGroupInfo(SecurityIdentifier groupSid)
		{
			if (groupSid == null)
			{
				throw new ArgumentNullException("groupSid");
			}
			
			// Translate throws if the SID cannot be mapped to an account, so the null check below
			// only covers a translation that yields nothing.
			IdentityReference identity = groupSid.Translate(typeof(NTAccount));
			if (identity == null)
			{
				throw new ArgumentException();
			} 
			
			// Only the account part is kept; the domain or machine prefix of the translated name
			// is dropped, so the group is always looked up on the local machine.
			UsernameDomainPair userAndDomain = GetUserAndDomain(identity);
			this.groupName = userAndDomain.Username;
		}
		#endregion
		
		#region Public methods
		/**
		 * <summary>  
		 *   Checks whether the user group exists.
		 * </summary>
		 *
		 * <returns>
		 *   True if the group exists, false otherwise.
		 * </returns> 
         */ 
		public bool Exists() 
		{
			// GetGroupObject returns null both when the group is absent and when the lookup itself
			// fails, so any directory error also reads as "does not exist".
			using (DirectoryEntry group = GetGroupObject()) 
			{
				if (group != null)
				{
					return true;
				}
			}
			
			return false;
		}

        /**
         * <summary>
         *   Creates the group.
         * </summary>
         *
         * <param name="groupDescription">
         * </param>
         */
        public void Create(string groupDescription)
        {
            // Creating an existing group is a no-op, so Create can be called again on reinstall
            // without failing.
            if (Exists())
            {
                return;
            }

            try
            {
                using (DirectoryEntry localMachine = new DirectoryEntry(COMPUTER_PATH))
                {
                    using (DirectoryEntry newGroup = localMachine.Children.Add(this.groupName, GROUP_CLASS))
                    {
                        if (!String.IsNullOrEmpty(groupDescription))
                        {
                            // The description is set through the ADSI Put method because a WinNT
                            // entry exposes it only that way; an empty description leaves the
                            // attribute unset.
                            newGroup.Invoke("Put", new object[] { "Description", groupDescription });
                        }

                        // Nothing is written to the machine until CommitChanges succeeds; any
                        // failure is wrapped in GroupException with the original as inner
                        // exception.
                        newGroup.CommitChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new GroupException(this.groupName, "Unable to create local group " + this.groupName, ex);
            }
        }

		/**
		 * <summary>  
		 *   Deletes the user group.
		 * </summary>
         */ 
		public void Delete()
		{		 
			using (DirectoryEntry group = GetGroupObject())
			{
				if (group == null)
				{
					// Unlike Create, Delete is not idempotent: deleting a missing group throws.
					throw new GroupException(this.groupName, "The group cannot be deleted because it does not exist");
				}

				try
				{								 
					using (DirectoryEntry localMachine = new DirectoryEntry(COMPUTER_PATH))
					{
						localMachine.Children.Remove(group);
					}
				}
				catch (Exception ex)
				{
					throw new GroupException(this.groupName, "Unable to delete local group " + this.groupName, ex);
				}
			}
		}
		
		/**
		 * <summary>  
		 *   Adds a user to the user group.
		 * </summary>
		 *
		 * <param name="userIdentity">
		 *   NT account of the user.
		 * </param> 
		 */		
		public void AddUser(IdentityReference userIdentity)
		{
			if (userIdentity == null)
		    {
				throw new ArgumentNullException("userIdentity");
			}
			
			using (DirectoryEntry group = GetGroupObject())
			{
				if (group == null)
				{
					// This message constructor sets GroupName to the message text, not to the
					// group name.
					throw new GroupException("Cannot add user because the local group does not exist");
				}
				
				UsernameDomainPair userAndDomain = GetUserAndDomain(userIdentity);
				
				try 
				{
					string userPath = GetUserPath(userAndDomain);
					
					// Adding an existing member would raise a COM error, so membership is checked
					// first and a repeat call does nothing.
					if (!HasMember(userPath))
				    {
				        group.Invoke("Add", new object[] {userPath});  
						group.CommitChanges();
				    }
				}
				catch (Exception ex)
				{
					throw new GroupException(groupName,
					                         string.Format("Unable to add user {0} to group {1}.", userAndDomain, groupName),
                                             ex);
				}
			}
		}
		
		/**
		 * <summary>  
		 *   Removes a user from the user group.
		 * </summary>
		 *
		 * <param name="userIdentity">
		 *   Identity of the user.
		 * </param> 
		 */  
		public void RemoveUser(IdentityReference userIdentity)
		{
			if (userIdentity == null)
		    {
				throw new ArgumentNullException("userIdentity");
			}
			
			using (DirectoryEntry group = GetGroupObject()) 
			{
				if (group == null) 
			    {
					throw new GroupException("Cannot remove user because the local group does not exist");
				}
				
				UsernameDomainPair userAndDomain = GetUserAndDomain(userIdentity);
				
				try
				{
					string userPath = GetUserPath(userAndDomain);
					
					// Removing a user who is not a member does nothing rather than failing.
					if (HasMember(userPath))
				    {
			            group.Invoke("Remove", new object[] {userPath});  
				
						group.CommitChanges();
				    } 
				}
				catch (Exception ex) 
				{
					throw new GroupException(this.groupName,
					                         string.Format("Unable to remove user {0} from group {1}.", 
					                         userAndDomain, 
					                         groupName),
										     ex);
				}
			}
		}
		
		/**
		 * <summary>
		 *   Returns true if group has a member with the given identity.
		 * </summary>
		 *
		 * <param name="userIdentity">
		 *   Identity of the user.
		 * </param>
		 *
		 * <returns>
		 *    True if member with that name exists, false otherwise.
		 * </returns> 
		 */
		public bool HasMember(IdentityReference userIdentity)
		{
			if (userIdentity == null)
			{
				throw new ArgumentNullException("userIdentity");
			}
			
			UsernameDomainPair userAndDomain = GetUserAndDomain(userIdentity);
			return HasMember(GetUserPath(userAndDomain));
		}
		
		private bool HasMember(string userPath)
		{
	        using(DirectoryEntry group = this.GetGroupObject())  
	        {  
	            if (group == null) 
	            {
	                throw new GroupException("Cannot check group membership because the local group does not exist");
	            }
	            
	            try 
	            {
	                object members = group.Invoke("Members", null);  
	    
	                foreach(object objMember in (IEnumerable) members)  
	                { 
	                    DirectoryEntry usr = new DirectoryEntry(objMember);  
	                    if (usr.Path.ToUpper() == userPath.ToUpper())  
	                    {
	                        return true; 
	                    }
	                }  
	    
	                return false;
	            }
	            catch (Exception) 
	            {
	                // Any failure while enumerating members is treated as "not a member", so
	                // AddUser may then try the add and report the real error.
	                return false;
	            }  
	        }  
		}
		
		/**
		 * <summary> 
		 *   Returns the identity of this group.
		 * </summary> 
		 *
		 * <returns>
		 *   Identity of this group.
		 * </returns>
		 */
		public IdentityReference GetIdentity()
		{
			// The identity is always qualified with the local machine name, matching where the
			// group is created.
			return new NTAccount(Environment.MachineName, groupName);
		}
		#endregion
		
		#region Private methods
		/// <summary>
		/// Non-NTAccount identities such as a SecurityIdentifier are translated first; identities
		/// that cannot become an NTAccount are rejected.
		/// </summary>
		private UsernameDomainPair GetUserAndDomain(IdentityReference userIdentity)
		{
			NTAccount ntaccount = userIdentity as NTAccount;
			if (ntaccount == null)
			{
				if (userIdentity.IsValidTargetType(typeof(NTAccount)))
				{
					ntaccount = (NTAccount) userIdentity.Translate(typeof(NTAccount));
				}
				else {
					throw new ArgumentException("Invalid type of user identity");
				}
			}
			
			// The account text is expected as "DOMAIN\name"; a name without a backslash leaves
			// only one part and parts[1] throws IndexOutOfRangeException.
			string userAndDomain = ntaccount.ToString();
			string[] parts = userAndDomain.Split(new char[] { '\\' });
			
			return new UsernameDomainPair()
			{
				Domain= parts[0],
				Username = parts[1]
			};
		}
		
		private string GetUserPath(UsernameDomainPair usernameDomainPair)
		{
			string domain = usernameDomainPair.Domain;
			string username = usernameDomainPair.Username;
			return string.Format("WinNT://{0}/{1}", domain, username);
		}
		
		private DirectoryEntry GetGroupObject()
		{
			try 
			{
				using (DirectoryEntry localMachine = new DirectoryEntry(COMPUTER_PATH))
				{
					// Find throws when no such child exists; the catch turns that into a null
					// result. The returned entry is owned and disposed by the caller.
					DirectoryEntry group = localMachine.Children.Find(this.groupName, GROUP_CLASS);
					return group;
				}
			} 
			catch (Exception)
			{
				return null;
			}
		}
		#endregion
	}
	
	/**
	 * <summary>
	 *   Structure for holding username and domain.
	 * </summary> 
	 */ 
	internal struct UsernameDomainPair
	{
		private string username;
		private string domain;
		
		/**
		 * <summary>
		 *   Property getter and setter for <code>username</code>
		 * </summary>
		 */
		internal string Username {
			get { return username; }
			set { username = value; }
		}

		/**
		 * <summary>
		 *   Property getter and setter for <code>domain</code>
		 * </summary>
		 */
		internal string Domain {
			get { return domain; }
			set { domain = value; }
		}

		/**
		 * Returns nice string representation of this object
		 */
		public override string ToString()
		{
			return string.Format("{0}\\{1}", domain, username);
		}
	}
}
