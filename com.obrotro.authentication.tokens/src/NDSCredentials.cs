using System;
using com.obrotro.authentication;
using com.ms.vjsharp.lang;

namespace com.obrotro.authentication.tokens
{
	/// <summary>
	/// This class represents a user object in NDS. A full NDS user name looks like:
	/// .username.context.context2.id
	/// </summary>
	public class NDSCredentials : ChangeablePasswordBasedAccessToken
	{

		/// <summary>
		/// the context of the user to be authenticated
		/// </summary>
		private String name;
		/// <summary>
		/// the tree in which the user is located.
		/// </summary>
		private String tree;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="user">the name of the user to be authenticated.</param>
		/// <param name="context">the context of the user to be authenticated.</param>
		/// <param name="tree">the tree in which the user is located in.</param>
		/// <param name="password">the password of the user to be authenticated.</param>
		public NDSCredentials(String user,
			String context,
			String tree,
			String password)
		{
			// The user must be a single name part because it is joined to the context with '.'.
			if (user == null || user.Length == 0)
			{
				throw new java.lang.IllegalArgumentException("user must be non-null and non-empty");
			}
			if (StringImpl.indexOf(user, ".") >= 0)
			{
				throw new java.lang.IllegalArgumentException("user must not contain '.' characters");
			}
			if (context == null)
			{
				throw new java.lang.IllegalArgumentException("context must be non-null");
			}
			if (tree == null || tree.Length == 0)
			{
				throw new java.lang.IllegalArgumentException("tree must be non-null and non-empty");
			}
			if (password == null)
			{
				throw new java.lang.IllegalArgumentException("password must be non-null");
			}

			// With user "john": context ".city.org" gives ".john.city.org", "city.org" gives
			// "john.city.org", and "" gives "john".
			if (StringImpl.startsWith(context, "."))
			{
				name = "." + user + context;
			}
			else if (context.Length > 0)
			{
				name = user + "." + context;
			}
			else
			{
				name = user;
			}
			this.tree = tree;
			this.password = StringImpl.toCharArray(password);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">fully qualified name of the user to be authenticated e.g.
		/// .john.city.state.company
		/// </param>
		/// <param name="tree">the tree in which the user is located.
		/// </param>
		/// <param name="password">the password of the user to be authenticated.
		/// </param>
		public NDSCredentials(String name,
			String tree,
			String password)
		{
			if (name == null || name.Length == 0)
			{
				throw new java.lang.IllegalArgumentException("name must be non-null and non-empty");
			}
			if (tree == null || tree.Length == 0)
			{
				throw new java.lang.IllegalArgumentException("tree must be non-null and non-empty");
			}
			if (password == null)
			{
				throw new java.lang.IllegalArgumentException("password must be non-null");
			}
			this.name = name;
			this.tree = tree;
			this.password = StringImpl.toCharArray(password);
		}

		/// <summary>
		/// Get the userIdentity associated with the access token.
		/// </summary>
		/// <returns>the user name followed by the tree in parentheses.
		/// </returns>
		public override String getUserIdentity()
		{
			checkState();
			//add the tree info in the result.
			return name + "(" + tree + ")";
		}

		/// <summary>
		/// Get the ShortUserName associated with the access token.
		/// </summary>
		/// <returns>the user name without its context.
		/// </returns>
		public override String getShortUserName()
		{
			checkState();
			//find the first "." excluding the first one. 
			//Hence skipping the first char which can be ".".
			int startFrom = 0;
			if (StringImpl.startsWith(name, "."))
			{
				startFrom = 1;
			}

			//get the first occurence of "." starting from 0 or 1.	
			int foundFirstDot = StringImpl.indexOf(name, '.', startFrom);

			//ok no more "." means the whole string is the username.
			if (foundFirstDot < 0)
			{
				return StringImpl.substring(name, startFrom);
			}
			else
			{
				return StringImpl.substring(name, startFrom, foundFirstDot);
			}
		}

		/// <summary>
		/// Get the account identity for the access token.
		/// </summary>
		/// <returns>the NDS account identity of the user.
		/// </returns>
		public override AccountIdentity getAccountIdentity()
		{
			// Does not call checkState. After destroy() this still returns the name and tree.
			return new AccountIdentity(name, tree, AccountIdentity.TYPE_NDS);
		}

		/// <summary>
		/// Get the name of the access token.
		/// </summary>
		/// <returns>name of the access token.
		/// </returns>
		public virtual String getName()
		{
			checkState();
			return name;
		}

		/// <summary>
		/// Get context information of the user associated with the access token.
		/// </summary>
		public virtual String getContext()
		{
			String context = "";
			checkState();
			//find the first "." excluding the first one. Hence skipping the first char which can be ".".
			int startFrom = 0;
			if (StringImpl.startsWith(name, "."))
			{
				startFrom = 1;
			}

			//get the first occurence of "." starting from 0 or 1.	
			int foundFirstDot = StringImpl.indexOf(name, '.', startFrom);

			//ok no more "." means the whole string is the username.
			if (foundFirstDot < 0)
			{
				context = "";
			}
			else
			{
				context = StringImpl.substring(name, foundFirstDot + 1);
			}

			// Puts back a leading dot if the name had one, so ".john.city.org" gives ".city.org"
			// and "john" gives "".
			return ((StringImpl.startsWith(name, ".")) ? "." : ("")) + context;
		}

		/// <summary>
		/// Get the tree.
		/// </summary>
		/// <returns>the NDS tree.</returns>
		public virtual String getTree()
		{
			checkState();
			return tree;
		}
	}
}
