using System;
using System.DirectoryServices;
using com.obrotro.wi.install.logging;

namespace com.obrotro.wi.install.iis
{
	/// <summary>
	/// One object of the IIS metabase, reached through its ADSI path ("IIS://localhost/W3SVC/1/ROOT/...").
	/// An object got with a class name is created on the first write when it does not exist yet,
	/// together with missing parents as IIsWebDirectory. Reading a property of an object that does not
	/// exist, or that the object does not hold, throws SiteLibException.
	/// </summary>
	public class IISObject
	{
		public const String IIS_MONIKER = "IIS://localhost";
		public const String WEB_SERVICE_MONIKER = IIS_MONIKER + "/W3SVC";
		private const String CLASS_WEB_DIRECTORY = "IIsWebDirectory";

		private readonly String adsPath;
		private readonly String className;

		public IISObject(String adsPath) : this(adsPath, null)
		{
		}

		public IISObject(String adsPath, String className)
		{
			this.adsPath = adsPath;
			this.className = className;
		}

		public static IISObject get(IISLocation loc)
		{
			return new IISObject(loc.getIADSPath());
		}

		public static IISObject get(String className, IISLocation loc)
		{
			return new IISObject(loc.getIADSPath(), className);
		}

		public static IISObject getWebServiceObj()
		{
			return new IISObject(WEB_SERVICE_MONIKER);
		}

		public static IISObject getAppPoolsObj()
		{
			return new IISObject(IISService.APP_POOLS_MONIKER);
		}

		public virtual String getADSPath()
		{
			return adsPath;
		}

		public virtual bool exists()
		{
			return DirectoryEntry.Exists(adsPath);
		}

		public virtual Object getPropertyValue(String name)
		{
			try
			{
				using (DirectoryEntry entry = new DirectoryEntry(adsPath))
				{
					return entry.InvokeGet(name);
				}
			}
			catch (Exception e)
			{
				throw failure(e, "getPropertyValue " + name);
			}
		}

		public virtual String getStringPropertyValue(String name)
		{
			Object value = getPropertyValue(name);
			return value == null ? null : value.ToString();
		}

		public virtual int getIntegerPropertyValue(String name)
		{
			return Convert.ToInt32(getPropertyValue(name));
		}

		/// <summary>
		/// A property with one value gives an array of that value.
		/// </summary>
		public virtual Object[] getArrayPropertyValue(String name)
		{
			Object value = getPropertyValue(name);
			if (value == null)
				return new Object[0];
			return value as Object[] ?? new Object[] { value };
		}

		public virtual void setPropertyValue(String name, Object value)
		{
			try
			{
				ensureExists();
				using (DirectoryEntry entry = new DirectoryEntry(adsPath))
				{
					entry.InvokeSet(name, value);
					entry.CommitChanges();
				}
			}
			catch (Exception e)
			{
				throw failure(e, "setPropertyValue " + name);
			}
		}

		public virtual void setArrayPropertyValue(String name, Object[] values)
		{
			setPropertyValue(name, values);
		}

		/// <summary>
		/// Adds values after the ones the object holds (none when it holds none).
		/// </summary>
		public virtual void appendArrayPropertyValue(String name, Object[] values)
		{
			Object[] current;
			try
			{
				current = getArrayPropertyValue(name);
			}
			catch (SiteLibException)
			{
				current = new Object[0];
			}
			Object[] all = new Object[current.Length + values.Length];
			current.CopyTo(all, 0);
			values.CopyTo(all, current.Length);
			setPropertyValue(name, all);
		}

		/// <summary>
		/// The ADSI paths of the children of the given class.
		/// </summary>
		public virtual java.util.List getChildPaths(String childClassName)
		{
			java.util.List paths = new java.util.ArrayList();
			try
			{
				using (DirectoryEntry entry = new DirectoryEntry(adsPath))
				{
					foreach (DirectoryEntry child in entry.Children)
					{
						if (childClassName.Equals(child.SchemaClassName, StringComparison.OrdinalIgnoreCase))
							paths.add(child.Path);
					}
				}
			}
			catch (Exception e)
			{
				throw failure(e, "getChildPaths " + childClassName);
			}
			return paths;
		}

		public virtual java.util.List getChildren(String childClassName)
		{
			java.util.List children = new java.util.ArrayList();
			java.util.Iterator paths = getChildPaths(childClassName).iterator();
			while (paths.hasNext())
			{
				children.add(new IISObject((String) paths.next()));
			}
			return children;
		}

		/// <summary>
		/// Deletes the object with everything below it.
		/// </summary>
		public virtual void delete()
		{
			try
			{
				using (DirectoryEntry entry = new DirectoryEntry(adsPath))
				{
					entry.DeleteTree();
				}
			}
			catch (Exception e)
			{
				throw failure(e, "delete");
			}
		}

		/// <summary>
		/// Creates this object (of its class) and its missing parents (as web directories).
		/// </summary>
		private void ensureExists()
		{
			if (className == null || DirectoryEntry.Exists(adsPath))
				return;
			int slash = adsPath.LastIndexOf('/');
			String parentPath = adsPath.Substring(0, slash);
			new IISObject(parentPath, CLASS_WEB_DIRECTORY).ensureExists();
			Logger.getLogger().log(this, "Creating " + className + " " + adsPath, MessageSeverity.INFO);
			using (DirectoryEntry parent = new DirectoryEntry(parentPath))
			{
				using (DirectoryEntry created = parent.Children.Add(adsPath.Substring(slash + 1), className))
				{
					created.CommitChanges();
				}
			}
		}

		private SiteLibException failure(Exception e, String method)
		{
			if (e is SiteLibException)
				return (SiteLibException) e;
			return new SiteLibException(SiteLibException.IIS_SETUP_FAILED, e.Message, method, adsPath);
		}

		public override String ToString()
		{
			return adsPath;
		}
	}
}
