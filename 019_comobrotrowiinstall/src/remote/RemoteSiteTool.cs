using System;

namespace com.obrotro.wi.install.remote
{
	/// <summary>
	/// The site management tool of another installed version of the product.
	/// NOTE (issue 5): only the shape is here; running it belongs to issue 6.
	/// </summary>
	public class RemoteSiteTool
	{
		private com.obrotro.wi.util.VersionNumber version;

		public RemoteSiteTool(com.obrotro.wi.util.VersionNumber version)
		{
			this.version = version;
		}

		public virtual int runCommand(String commandLine)
		{
			throw new SiteLibException(SiteLibException.INTERNAL_ERROR, "RemoteSiteTool.runCommand", "not available yet");
		}
	}
}
