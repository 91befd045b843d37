/*
 * Holds the XML client's network settings and owns one SocketFactory built from them. Every getter
 * calls alive() first, so once dispose() has released and cleared the factory, any getter throws
 * IllegalStateException.
 */
using com.obrotro.wi.util;
using com.obrotro.wing.core.xmlclient.socketpool;

using com.obrotro.sdk.security.ssl;

namespace com.obrotro.wing.core.xmlclient
{
public class IOConfig
{
  public IOConfig(long networkTimeoutMillis, 
		  int requestLimitCount, 
		  bool socketPooling, 
		  int numPooledSockets,
		  StaticEnvironmentAdaptor env)
  {
    this.networkTimeoutMillis = networkTimeoutMillis;
    this.requestLimitCount = requestLimitCount;
    this.env = env;

    // The timeout goes to the socket configuration as well, together with the pooling flag and the
    // pool size.
    SocketIoConfig ioconfig = new SocketIoConfig(socketPooling,
                                                 numPooledSockets,
                                                 networkTimeoutMillis);

    this.socketFactory = new SocketFactory(ioconfig, env);
  }
  
  public virtual int getRequestLimitCount()
  {
    alive();
    return requestLimitCount;
  }
  
  public virtual long getNetworkTimeoutMillis()
  {
    alive();
    return networkTimeoutMillis;
  }

  public virtual SocketFactory getSocketFactory()
  {
      alive();
      return socketFactory;
  }

  public virtual StaticEnvironmentAdaptor getStaticEnvironmentAdaptor()
  {
    alive();
    return env;
  }

  public virtual void dispose()
  {
    // The null check makes a second dispose() do nothing. Clearing the field is what alive() reads
    // as the disposed state.
    if (socketFactory != null)
      {
	socketFactory.dispose();
	socketFactory = null;
      }
  }

  private bool isAlive()
  {
    return (socketFactory != null);
  }
  
  private void alive()
  {
    if (!isAlive()) 
    {
      throw new java.lang.IllegalStateException("IOConfig used after disposal");
    }
  }

  /////////////////////////////////////////////////////////////////////////////
  
  private SocketFactory socketFactory;
  private long networkTimeoutMillis;
  private int requestLimitCount;
  private StaticEnvironmentAdaptor env;
}
}
