/*
 * Wraps a pooled socket's output stream so that writes and flushes recover from I/O errors. On an
 * error it asks the SocketPool to replace the socket and tries again. On IOException a call is
 * retried up to NEW_SOCKET_RETRIES times, with the socket replaced before each retry, and after
 * that the exception is rethrown. ObrotroPooledSocket.merge() calls merge() here to point this
 * wrapper at a new socket's stream.
 */
using com.obrotro.wi.util;
using java.io;

namespace com.obrotro.wing.core.xmlclient.socketpool
{
public class ObrotroOutputStream : OutputStream {
  // constructor
  public ObrotroOutputStream(SocketPool socketPool, 
			    ObrotroPooledSocket socket,
			    OutputStream @out) {
    this.socket    = socket;
    this.@out       = @out;
    this.socketPool = socketPool;
    }

  // simply passes calls to underlying output stream.
  public override void write(int b) {
    bool success = false;
    int retryCount = 0;
    // Validation runs once per call, before the first attempt, and not again before retries.
    socket.validate();
    while(!success) {
      try {
      @out.write(b);
      success = true;
      }
      catch(IOException ex) {
	com.obrotro.wi.util.Trace.traceIf(SOCKET_POOL_TRACING_ENABLED, this, "write: IOException=", ex);
	// With the limit at 2, a call makes at most three attempts. If attempts one and two fail, they
	// trigger two replacements, and a third failure is rethrown.
	if(retryCount >= NEW_SOCKET_RETRIES) {
	  throw;
	}
	else {
	  retryCount++;
	  socketPool.replaceSocket(socket);
	}
      }
    }
  }

  // simply passes calls to underlying output stream.
  public override void write(sbyte[] b) {
    bool success = false;
    int retryCount =0;
    socket.validate();
    while(!success) {
      try {
	@out.write(b);
	success = true;
      }
      catch(IOException ex) {
	com.obrotro.wi.util.Trace.traceIf(SOCKET_POOL_TRACING_ENABLED, this, "write: IOException=", ex);
	if(retryCount >= NEW_SOCKET_RETRIES) {
	  throw;
	}
	else {
	  retryCount++;
	  socketPool.replaceSocket(socket);
	}
      }
    }
  }

  // simply passes calls to underlying output stream.
  public override void write(sbyte[] b, int off, int len) {
    bool success = false;
    int retryCount = 0;
    socket.validate();
    while(!success) {
      try {
	@out.write(b, off, len);
	success=true;
      }
      catch(IOException ex) {
	com.obrotro.wi.util.Trace.traceIf(SOCKET_POOL_TRACING_ENABLED, this, "write: IOException=", ex);
	if(retryCount >= NEW_SOCKET_RETRIES) {
	  throw;
	}
	else {
	  retryCount++;
	  socketPool.replaceSocket(socket);
	}
      }
    }
  }

  // simply passes calls to underlying output stream.
  public override void flush() {
    // Unlike the write methods, flush does not validate the socket first.
    bool success = false;
    int retryCount = 0;
    while(!success) {
      try{
	@out.flush();
	success = true;
      }
      catch(IOException ex) {
	com.obrotro.wi.util.Trace.traceIf(SOCKET_POOL_TRACING_ENABLED, this, "flush: IOException=", ex);
	if(retryCount >= NEW_SOCKET_RETRIES) {
	  throw;
	}
	else {
	  retryCount++;
	  socketPool.replaceSocket(socket);
	}
      }
    }
  }

  // simply passes calls to underlying output stream.
  public override void close() {
    // Closing is not retried, and it does not go through the pool.
    @out.close();
  }

  public virtual void merge(OutputStream @out) {
    this.@out = @out;
  }

  private ObrotroPooledSocket socket    = null;
  private OutputStream @out       = null;
  private SocketPool socketPool;
  private const int NEW_SOCKET_RETRIES = 2;
  private static readonly bool SOCKET_POOL_TRACING_ENABLED;
}
}
