/*
 * Identifies a pooled connection by target host and port plus proxy host, proxy port and
 * connection model. Two keys are equal only when all five values match.
 */
using com.obrotro.sdk.security.ssl;

namespace com.obrotro.wing.core.xmlclient.socketpool
{
public class MultiplexedSslSocketKey : SocketKey
{
    private bool doneHash = false;
    private int hash;
    public string proxy;
    public int proxyPort;
    public ConnectionModel model;
    public MultiplexedSslSocketKey(string proxy, int proxyPort, string host, int port, 
        ConnectionModel model)
        : base(host, port)
    {
        this.proxy = proxy;
        this.proxyPort = proxyPort;
        this.model = model;
    }
    public override bool Equals(object key)
    {
        if(key is MultiplexedSslSocketKey)
        {
            MultiplexedSslSocketKey msskey = (MultiplexedSslSocketKey)key;
            // The proxy and the model must be non-null, because Equals is called on them directly.
            if(host.Equals(msskey.host) && port == msskey.port && 
                proxy.Equals(msskey.proxy) && proxyPort == msskey.proxyPort && 
                model.Equals(msskey.model))
                return true;
        }
        return false;
    }
  
  /// <summary>
  /// The hash is computed on first use and cached. It excludes the model, so keys that differ only
  /// in model share a hash but are still unequal.
  /// </summary>
  public override int GetHashCode() {
    if(doneHash == false) 
      {
	doneHash = true;
	hash = host.GetHashCode() ^ port ^ proxy.GetHashCode() ^ proxyPort;
      }
    return hash;
  }

  public override string ToString()
  {
    return "Key(" + host + ":" + port + " via " + proxy + ":" + proxyPort + ", model=" + model + ")";
    }
}
}
