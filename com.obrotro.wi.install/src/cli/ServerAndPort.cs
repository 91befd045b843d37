using System;

namespace com.obrotro.wi.install.cli
{
	/// <summary>A ServerAndPort instance encapsulates a server name and optionally a port.
	/// If the port is not specified in a ServerAndPort instance, then by definition it is -1. </summary>
	public partial class ServerAndPort
	{
		string server;
		int    port;
		
		public const System.Int32 PORT_UNSPECIFIED = -1;
		
		public ServerAndPort(System.String str)
		{
			port = PORT_UNSPECIFIED;
			// Empty parts are dropped, so "host:" becomes just "host" and "::80" becomes "80" as
			// the server name. An empty string or ":" has no parts and is rejected.
			System.String[] sPport = str.Split(new char[]{':'}, StringSplitOptions.RemoveEmptyEntries);
			if (sPport.Length <= 0)
				throw new SiteLibException(SiteLibException.INVALID_SERVER_AND_PORT, str);
			server = sPport[0];
			if (sPport.Length > 1)
			{
				// The port is checked before the part count, so with "a:b:c" a bad port is
				// reported before the extra part.
				port = validatePort(sPport[1]);
				if (sPport.Length > 2)
					throw new SiteLibException(SiteLibException.INVALID_SERVER_AND_PORT, str);
			}
		}
		
		public virtual System.String getServer()
		{
			return server;
		}
		
		public virtual bool hasPort()
		{
			// Any value other than -1 counts as a port, including values later given through
			// setPort.
			return (port == PORT_UNSPECIFIED)?false:true;
		}
		
		public virtual int getPort()
		{
			return port;
		}
		
		public virtual void setPort(int port)
		{
			this.port = port;
		}
		
		public override System.String ToString()
		{
			return (hasPort())?(server + ":" + port):server;
		}
	}
}
