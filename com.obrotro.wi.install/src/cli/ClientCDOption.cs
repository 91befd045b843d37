/*
 * Command-line option that checks a client CD source path when it is constructed and stores that
 * path in the action environment when acted on.
 */
using System;
using com.obrotro.wi.install.cli;
namespace com.obrotro.wi.install.cli
{
	public class ClientCDOption:Option
	{
		public System.String clientCDSrcPath;
		
		/// <summary>
		/// Throws INVALID_CLIENT_CD with the path when Util.isValidFilePath rejects the path or
		/// when it does not name an existing directory.
		/// </summary>
		public ClientCDOption(System.String clientCDSrcPath)
		{
			
			if (!Util.isValidFilePath(clientCDSrcPath))
				throw new SiteLibException(SiteLibException.INVALID_CLIENT_CD, clientCDSrcPath);
			
			java.io.File clientCD = new java.io.File(clientCDSrcPath);
			
			if (!clientCD.isDirectory())
				throw new SiteLibException(SiteLibException.INVALID_CLIENT_CD, clientCDSrcPath);
			
			this.clientCDSrcPath = clientCDSrcPath;
		}
		
		public  override void  actOn(ActionEnvironment actEnv)
		{
			
			actEnv.setClientCDSrcPath(clientCDSrcPath);
		}
		
		public override System.String ToString()
		{
			return "Client CD: " + clientCDSrcPath;
		}
	}
}
