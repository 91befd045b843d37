using com.obrotro.wi.util;
using java.io;
using System.Runtime.CompilerServices;

namespace com.obrotro.wing.core.xmlclient.socketpool
{
/// <summary>
/// Buffered input over a pooled socket. A read that fails asks the pool to replace the socket, then
/// throws the error again, so the caller still sees the failure.
/// </summary>
public class ObrotroInputStream : InputStream {
  // constructor
  public ObrotroInputStream(SocketPool socketPool, 
			   ObrotroPooledSocket socket,
			   InputStream @in) {
    this.socket    = socket;
    this.@in        = new BufferedInputStream(@in);
    this.socketPool = socketPool;
  }

  // simply passes calls to underlying input stream.
  public override int read() {
    int ret = 0;
    try {
      ret = @in.read();
    } catch (IOException ex) {
      trace("read: IOException=", ex);
      socketPool.replaceSocket(socket);
      throw;
    }
    return ret;
  }

  // simply passes calls to underlying input stream.
  public override int read(sbyte[] b) {
    int ret = 0;
    try {
      ret = @in.read(b);
    } catch (IOException ex) {
      trace("read: IOException=", ex);
      socketPool.replaceSocket(socket);
      throw;
    }
    return ret;
  }

  // simply passes calls to underlying input stream.
  public override int read(sbyte[] b, int off, int len) {
    int ret = 0;
    try {
      ret=@in.read(b, off, len);
    } catch (IOException ex) {
      trace("read: IOException=", ex);
      socketPool.replaceSocket(socket);
      throw;
    }
    return ret;
  }

  // simply passes calls to underlying input stream.
  public override long skip(long n) {
    return @in.skip(n);
  }
  
  // simply passes calls to underlying input stream.
  public override int available() {
    return @in.available();
  }

  // simply passes calls to underlying input stream.
  public override void close() {
    @in.close();
  }
  
  // ignored since mark() and reset() are unsupported
  [MethodImpl(MethodImplOptions.Synchronized)]
  public override void mark(int readlimit) {
  }
  
  // will always throw an IOException since this class does not
  // support mark() and reset()
  [MethodImpl(MethodImplOptions.Synchronized)]
  public override void reset() {
    throw new IOException();
  }
  
  // since we don't implement mark/reset, we'll always say we don't
  // support it.
  public override bool markSupported() {
    return false;
  }

  /// <summary>
  /// Called when the pool swaps in a new connection. It wraps the new stream in a fresh buffer, so
  /// any bytes buffered from the old connection are dropped.
  /// </summary>
  public virtual void merge(InputStream @in) {
    this.@in = new BufferedInputStream(@in);
  }

  /// <summary>
  /// Discards any bytes left over, such as a stale earlier response, before a new request goes out.
  /// On an I/O error it replaces the socket and tries again. Because retryCount starts at 0 and the
  /// check is &lt;=, there are up to 3 replacements before the error is thrown again.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public virtual void validate() {
    trace("Validating socket.");
    bool worked = false;
    int retryCount=0;
    do {
      try {
	int available = @in.available();
	if(available != 0) {
	  @in.skip(available);
	}
	worked = true;
	trace("Socket valid.");
      } catch(IOException) {
	trace("Socket invalid.");
	worked = false;
	if(retryCount <= N_NEW_SOCKET_RETRIES) {
	  retryCount++;
	  socketPool.replaceSocket(socket);
	}
	else {
	  throw;
	}
      }
    } while(!worked);
  }

  private void trace(string message) {
    Trace.traceIf(SOCKET_POOL_TRACING_ENABLED, this, message);
  }

  private void trace(string message, object extra) {
    Trace.traceIf(SOCKET_POOL_TRACING_ENABLED, this, message, extra);
  }

  private ObrotroPooledSocket socket    = null;
  private BufferedInputStream @in        = null;

  private const int N_NEW_SOCKET_RETRIES = 2;
  private SocketPool socketPool;
  private static readonly bool SOCKET_POOL_TRACING_ENABLED;
}
}
