/*
 * Parses an IIS binding string of the form address:port:host into its three parts; only the host
 * can be replaced afterwards.
 */
namespace com.obrotro.wi.install.iis
{
    
/// <summary>
/// Class that represents an IIS Binding
/// </summary>
public class Binding
{
	private System.String address;
	private System.String port;
	private System.String host;
	
	/// <summary>
	/// Splits on the first and last colon, so ":80:" gives an empty address and host with port
	/// "80"; input needs at least two colons, otherwise Substring throws.
	/// </summary>
	public Binding(System.String bindingStr)
	{
		int firstColon = bindingStr.IndexOf(':');
		int lastColon = bindingStr.LastIndexOf(':');
		address = bindingStr.Substring(0, firstColon);
		port = bindingStr.Substring((firstColon + 1), lastColon - (firstColon + 1));
		host = bindingStr.Substring((lastColon + 1));
	}
	
	public virtual void setHost(System.String host)
	{
		this.host = host;
	}
	
	public virtual System.String getAddress()
	{
		return address;
	}
	
	public virtual System.String getPort()
	{
		return port;
	}
	
	public virtual System.String getHost()
	{
		return host;
	}
}
}
