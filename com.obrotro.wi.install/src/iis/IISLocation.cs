/*
 * Represents a node in IIS as a numeric site id plus a path inside that site. Instances are built
 * from a "site:path" string, from a parent and a relative descendant, or through the static
 * factories. Each of these goes through setSite and setPath, which check that the site's web
 * server exists and that the path uses only allowed ASCII characters. The copy constructor copies
 * without rechecking. The text form "site:/path" drives equality, hashing, parent navigation and
 * the ADSI path.
 */
using System;
using com.obrotro.wi.util.path;

namespace com.obrotro.wi.install.iis
{
	
	
	/// <summary>  Aggregate structure that holds the server and web site identifiers and the
	///           location of the node in question.
	/// 
	/// Instances of this class are immutable.
	/// 
	/// </summary>
	public partial class IISLocation
	{
		private const System.String STR_NULL = "null";
		private long site;
		private TokenizedPath path;
		private const System.String NON_ALPHANUMERIC_VALID_PATH_CHARS = "/-_ .";
		
		//--------------------------------------------------------------------
		// Constructor
		//--------------------------------------------------------------------
		
		public IISLocation(System.String str)
		{
			if (str == null)
				throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, STR_NULL);
			
			// Empty pieces are dropped, so "3:/a/b" and "3::/a/b" both give site "3" and path
			// "/a/b". "3" alone fails at the second MoveNext, and "3:/a:b" fails at the third.
			System.String[] strings = str.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
			System.Collections.IEnumerator tokens = strings.GetEnumerator();
			if (!tokens.MoveNext())
				throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, str);
			
			setSite((System.String) tokens.Current);
			
			if (!tokens.MoveNext())
				throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, str);
			
			setPath((System.String) tokens.Current);
			
			if (tokens.MoveNext())
				throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, str);
		}
		
		public IISLocation(IISLocation loc)
		{
			if (loc == null)
				throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, STR_NULL);
			
			// Copies the values as they stand, without going through setSite and setPath again.
			this.site = loc.getSite();
			path = new TokenizedPath(loc.getTokenizedPath());
		}
		
		public IISLocation(IISLocation parent, System.String descendant)
		{
			if (parent == null || descendant == null)
				throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, STR_NULL);
			
			setSite(parent.getSite());
			try
			{
				// A descendant the path type rejects is reported as an invalid location that names
				// the descendant text.
				setPath(new TokenizedPath(parent.getTokenizedPath(), descendant, true));
			}
			catch (InvalidPathException)
			{
				throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, descendant);
			}
		}
		
		private IISLocation(long site, TokenizedPath path)
		{
			setSite(site);
			setPath(path);
		}
		
		private IISLocation(long site, System.String path)
		{
			setSite(site);
			setPath(path);
		}
		
		private IISLocation(System.String site, System.String path)
		{
			setSite(site);
			setPath(path);
		}
		
		
		//--------------------------------------------------------------------
		// Static Methods
		//--------------------------------------------------------------------
		
		public static IISLocation getIISSiteRoot(long site)
		{
			// The site root is a path built from the separator alone; isIISSiteRoot relies on that
			// path being blank.
			return new IISLocation(site, new TokenizedPath('/'));
		}
		
		public static IISLocation getIISLocation(long site, System.String pathStr)
		{
			return new IISLocation(site, pathStr);
		}
		
		public static IISLocation getIISLocation(System.String site, System.String pathStr)
		{
			return new IISLocation(site, pathStr);
		}
		
		
		//--------------------------------------------------------------------
		// Private Members
		//--------------------------------------------------------------------
		
		private void setSite(long site)
		{
			// Throws unless a web server object for this id reports that it exists. Every
			// constructor that calls this repeats the check, including those used by getParent.
			IISWebServer server = IISWebServer.getWebServerObj(site);
			if (!server.exists())
				throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, "" + site);
			
			this.site = site;
		}
		
		private void setPath(System.String pathStr)
		{
			if (pathStr == null)
				throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, STR_NULL);
			
			try
			{
				// Path-parsing errors become SiteLibException, so callers only need to handle one
				// exception type.
				TokenizedPath tp = new TokenizedPath(pathStr, '/', true);
				setPath(tp);
			}
			catch (InvalidPathException)
			{
				throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, pathStr);
			}
		}
		
		private void setPath(TokenizedPath path)
		{
			System.String pathStr = path.ToString();
			for (int i = 0; i < pathStr.Length; i++)
			{
				char ch = pathStr[i];
				// Char.IsLetterOrDigit also accepts non-ASCII letters, so the separate check above
				// 127 is needed to limit the path to ASCII. For example, "my app/v-1.0" passes,
				// while "a:b" or "é" throws.
				bool nonAscii = ch > 127;
				bool invalidChar = !(System.Char.IsLetterOrDigit(ch) || NON_ALPHANUMERIC_VALID_PATH_CHARS.IndexOf(ch) != -1);
				if (nonAscii || invalidChar)
					throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, pathStr);
			}
			this.path = path;
		}
		
		
		//--------------------------------------------------------------------
		// Public Members
		//--------------------------------------------------------------------
		
		public virtual long getSite()
		{
			return this.site;
		}
		
		public virtual System.String getPath()
		{
			// The result always begins with "/", followed by the path's string form.
			return "/" + path;
		}
		public virtual TokenizedPath getTokenizedPath()
		{
			return path;
		}
		
		public virtual System.String getURLPath()
		{
			// Only spaces are encoded. For example, "/my app" becomes "/my%20app".
			return (getPath()).Replace(" ", "%20");
		}
		
		public virtual bool isIISSiteRoot()
		{
			return path.isBlank();
		}
		
		public  override bool Equals(System.Object obj)
		{
			bool wrongClass = !(obj is IISLocation);
			if (wrongClass)
				return false;
			
			IISLocation loc = (IISLocation) obj;
			// The comparison ignores case, so "3:/App" equals "3:/app".
			return loc.ToString().Equals(ToString(), StringComparison.OrdinalIgnoreCase);
		}
		
		public override int GetHashCode()
		{
			// Lowercasing keeps locations that are equal ignoring case on the same hash code,
			// which matches Equals.
			return ToString().ToLower().GetHashCode();
		}
		
		public virtual bool hasParent()
		{
			return !isIISSiteRoot();
			
		}
		
		public virtual IISLocation getParent()
		{
			// A site root has no parent. Calling this on one throws, so check hasParent first.
			if (!hasParent())
				throw new System.InvalidOperationException("No parent node");
			
			// A path with a single segment has the site root as its parent.
			if (!path.hasParent())
				return new IISLocation(site, new TokenizedPath('/'));
			else
				return new IISLocation(site, path.getParent());
		}
		
		public virtual System.String getLeafName()
		{
			// The site root reports "/" as its leaf name.
			if (path.isBlank())
				return "/";
			else
				return path.getLeafName();
		}
		public override System.String ToString()
		{
			return site + ":" + getPath();
		}
		
		public virtual System.String getIADSPath()
		{
			return "IIS://localhost/W3SVC" + "/" + getSite() + "/ROOT" + getPath();
		}
		
		public virtual bool infringesUpon(IISLocation other)
		{
			// True only on the same site when TokenizedPath.getAncestry finds an ancestry relation
			// between the two paths.
			return getSite() == other.getSite() && path.getAncestry(other.path) != null;
		}
		
		public new virtual System.Object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
	}
}
