/*
 * Base exception for XML client errors that carries an error id, its own copy of the argument
 * array and an optional request class name, while subclasses supply the logging. When no message
 * is given, the message is built from the id and the arguments.
 */
using com.obrotro.wing.util;

namespace com.obrotro.wing.core.xmlclient.types
{
	public abstract class XmlClientException : java.lang.Exception
	{
		public XmlClientException(string errorId, object[] args)
			: this(errorId, buildMessage(errorId, args), args)
		{
		}

		public XmlClientException(string errorId, string message, object[] args)
			: base(message)
		{
			this.errorId = errorId;
			// Null args become an empty array, so getErrorArguments never returns null; Clone
			// copies the array itself, not the objects in it.
			this.errorArgs = ((args == null) ? new object[0] : (object[])args.Clone());
		}

		public virtual object[] getErrorArguments()
		{
			return this.errorArgs;
		}

		public virtual bool isEqual(string errorId)
		{
			return this.errorId.Equals(errorId);
		}

		public virtual string getErrorId()
		{
			return this.errorId;
		}

		public virtual void setRequestClass(string requestClass)
		{
			this.requestClass = requestClass;
		}

		public virtual string getRequestClass()
		{
			return this.requestClass;
		}

		public virtual void logException(object serviceAddress, StaticEnvironmentAdaptor envAdaptor)
		{
			this.logException(serviceAddress, null, envAdaptor);
		}

		public abstract void logException(object serviceAddress, LocalizableString xmlServiceStatus, StaticEnvironmentAdaptor envAdaptor);

		/// <summary>
		/// Appends the comma-joined arguments in parentheses after the id: id "X" with args {5,
		/// "a"} gives "X(5,a)", and null or empty args give just "X".
		/// </summary>
		private static string buildMessage(string errorId, object[] args)
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer();
			buf.append(errorId);
			if (args != null && args.Length > 0)
			{
				buf.append("(");
				for (int i = 0; i < args.Length; ++i)
				{
					if (i > 0)
					{
						buf.append(",");
					}
					buf.append(args[i]);
				}
				buf.append(")");
			}
			return buf.ToString();
		}

		private string errorId;
		private object[] errorArgs;
		private string requestClass;
	}
}
