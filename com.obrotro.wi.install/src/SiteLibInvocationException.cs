namespace com.obrotro.wi.install
{
	/// <summary>
	/// The site management tool of another product version could not be loaded or called.
	/// </summary>
	public class SiteLibInvocationException : java.lang.Exception
	{
		private readonly com.obrotro.wi.util.VersionNumber version;
		private readonly System.String path;

		public SiteLibInvocationException(com.obrotro.wi.util.VersionNumber version, System.String path, System.Exception cause)
			: base("Cannot invoke the site tool " + path + " of version " + version, cause)
		{
			this.version = version;
			this.path = path;
		}

		public virtual com.obrotro.wi.util.VersionNumber getVersion()
		{
			return version;
		}

		public virtual System.String getPath()
		{
			return path;
		}
	}
}
