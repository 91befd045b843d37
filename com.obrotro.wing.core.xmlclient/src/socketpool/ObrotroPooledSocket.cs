/*
 * A Socket subclass that passes address, port and option calls to a wrapped real socket. In place
 * of the real streams it returns stream wrappers that retry on errors. close() gives the socket
 * back to the pool through returnSocket, while kill() closes the wrapped socket. merge() swaps in
 * a new wrapped socket and points both wrappers at its streams, so code holding the wrappers keeps
 * using the same objects.
 */
using java.io;
using java.net;
using com.obrotro.wi.util;
using com.obrotro.sdk.security.ssl;
using System.Runtime.CompilerServices;

namespace com.obrotro.wing.core.xmlclient.socketpool
{
public class ObrotroPooledSocket : java.net.Socket 
{
  
  private ObrotroPooledSocket() {
    impl = null;
    @out = null;
    @in  = null;
    key = null;
  }
  
  public ObrotroPooledSocket(SocketPool socketPool, java.net.Socket sock, SocketKey key) {
    impl = null;
    @out = null;
    @in  = null;
    this.key = null;

    this.socketPool = socketPool;
    this.key = key;
    impl = sock;
	// The wrappers get this object rather than the raw socket, so their error handling can ask the
	// pool to replace this entry.
	@out = new ObrotroOutputStream(socketPool, this, impl.getOutputStream());
	@in  = new ObrotroInputStream(socketPool, this, impl.getInputStream());
    }

  public override InetAddress getInetAddress() {
    return impl.getInetAddress();
  }

  public override InetAddress getLocalAddress() {
    return impl.getLocalAddress();
  }

  public override int getPort() {
    return impl.getPort();
  }
  
  public override int getLocalPort() {
    return impl.getLocalPort();
  }
  
  public override void setTcpNoDelay(bool on) {
    impl.setTcpNoDelay(on);
  }
  
  public override bool getTcpNoDelay() {
     return impl.getTcpNoDelay();
  }
  
  public override void setSoLinger(bool on, int val) {
    impl.setSoLinger(on, val);
  }
  
  public override int getSoLinger() {
    return impl.getSoLinger();
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public override void setSoTimeout(int timeout) {
    impl.setSoTimeout(timeout);
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public override int getSoTimeout() {
    return impl.getSoTimeout();
  }

  public override string ToString() {
    return "ObrotroPooledSocket(" + 
      GetHashCode() + ":" + 
      ((key != null) ? key.ToString() : "?") + ")";
  }
  
  public override InputStream getInputStream() {
    return @in;
  }
  
  public override OutputStream getOutputStream() {
    return @out;
  }
  
  /// <summary>
  /// Closing returns the socket to the pool instead of closing the connection. Call kill() to close
  /// it.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public override void close() {
    socketPool.returnSocket(this); 
  }
  
  [MethodImpl(MethodImplOptions.Synchronized)]
  public virtual void kill() {
    impl.close();
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public virtual void merge(java.net.Socket socket) {
    impl = socket;
    @out.merge(impl.getOutputStream());
    @in.merge(impl.getInputStream());
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public virtual java.net.Socket strip() {
    return impl;
  }

  /// <summary>
  /// Validation goes through the input wrapper. It discards any unread bytes waiting on the socket
  /// and asks the pool for replacements if that fails.
  /// </summary>
  public virtual void validate() {
    @in.validate();
  }

  private java.net.Socket impl;
  private ObrotroOutputStream @out;
  private ObrotroInputStream @in;
  private SocketPool socketPool;
  private SocketKey key;
  
}
}
