/*
 * Parses an HTTP response's status line and headers from an HttpDataInputStream. For a 200 status
 * it also switches the stream to chunked or fixed-length body reading. processHeaders() checks
 * every literal separator with verifyNext and throws WireException on any mismatch. It stores the
 * status, reason, content type, content length, transfer coding and whether the server asked to
 * close. The getters only return what it stored. Content length stays INVALID_CONTENT_LENGTH when
 * no header supplied one.
 */
using com.obrotro.wing.core.xmlclient.types;
using com.ms.vjsharp.lang;
using java.io;

namespace com.obrotro.wing.core.xmlclient.io
{
public class HttpResponsePacket : HttpPacket
{
  // Constructor.
  public HttpResponsePacket(HttpDataInputStream @in)
  {
    this.@in = @in;
    this.contentLength = INVALID_CONTENT_LENGTH;
    this.closeConnection = false;
  }

  public virtual int getStatus()
  {
    return this.status;
  }

  public virtual bool isStatusContinue()
  {
    return (getStatus() == 100);
  }

  public virtual bool isStatusOK()
  {
    return (getStatus() == 200);
  }

  public virtual string getReasonPhrase()
  {
    return this.reasonPhrase;
  }

  public virtual string getContentType()
  {
    return this.contentType;
  }

  public virtual int getContentLength()
  {
    return this.contentLength;
  }

  public virtual bool getCloseConnection()
  {
    return this.closeConnection;
  }


  // Read response header. Precondition is that the caller must check to see if
  // HTTP response of 100 (Continue) is coming, since if that happens, this
  // method will fail.
  public virtual void processHeaders()
  {

    // The status line must match exactly: version string, major, dot, minor, single space, code,
    // single space, reason, CRLF. An example is HTTP_VERSION_STRING followed by 1.1 200 OK. Any
    // extra space makes verifyNext throw.
    verifyNext(HttpPacket.HTTP_VERSION_STRING);
    versionMajor = @in.readAsciiInt();
    verifyNext('.');
    versionMinor = @in.readAsciiInt();
    verifyNext(' ');
    status = @in.readAsciiInt();
    verifyNext(' ');
    reasonPhrase = @in.readAsciiStringToNewlinePeek();
    verifyNext(HttpPacket.HTTP_CRLF);

    // Header lines are read until a line starts with a carriage return, which is the empty line
    // that ends the block. Names are compared ignoring case, and unknown headers are read and
    // discarded.
    while (@in.peekByte() != '\r')
      {
	string name = @in.readAsciiStringToColonPeek();
	verifyNext(':');
	// Spaces and tabs after the colon are skipped, so each value starts at its first visible byte.
	advanceWhiteSpace();
	if (name.Equals(HttpPacket.HTTP_HEADER_CONTENTTYPE, System.StringComparison.OrdinalIgnoreCase)) {
	  this.contentType = @in.readAsciiStringToNewlinePeek();
	} else if (name.Equals(HttpPacket.HTTP_HEADER_CONTENTLENGTH, System.StringComparison.OrdinalIgnoreCase)) {
	  this.contentLength = @in.readAsciiInt();
	} else if (name.Equals(HttpPacket.HTTP_HEADER_TRANSFERCODING, System.StringComparison.OrdinalIgnoreCase)
		   || name.Equals(HttpPacket.HTTP_HEADER_TRANSFERENCODING, System.StringComparison.OrdinalIgnoreCase)) {
	  this.transferCoding = @in.readAsciiStringToNewlinePeek();
	} else if (name.Equals(HttpPacket.HTTP_HEADER_CONNECTION, System.StringComparison.OrdinalIgnoreCase)) {
	  string value = @in.readAsciiStringToNewlinePeek();
	  // Only a value equal to HTTP_CLOSE, ignoring case, sets the flag. Any other Connection value
	  // clears it.
	  closeConnection = value.Equals(HttpPacket.HTTP_CLOSE, System.StringComparison.OrdinalIgnoreCase);
	} else {
	  @in.readAsciiStringToNewlinePeek();
	}     
	verifyNext(HttpPacket.HTTP_CRLF);
      }
    
    verifyNext(HttpPacket.HTTP_CRLF);
   
    // Only a 200 response configures body reading. Chunked coding takes precedence over
    // Content-Length, and a 200 with neither is rejected. Other statuses leave the stream as it
    // was.
    if (status == 200) {
	if ((transferCoding != null) &&
	    transferCoding.Equals(HttpPacket.HTTP_TRANSFERCODING_CHUNKED, System.StringComparison.OrdinalIgnoreCase)) {
	    @in.setChunking(true, 0);
	} else if (contentLength != INVALID_CONTENT_LENGTH) {
	    @in.setChunking(false, contentLength);
	} else {
	    throw new WireException("BadHTTPSyntax");
	}
    }
  }
  

  private void verifyNext(string str)
  {
    // Exactly as many bytes are read as the expected string has characters, and they are compared
    // ignoring case. A CRLF check therefore consumes two bytes.
    sbyte[] stringBytes = @in.readArray(str.Length);
    string readStr = null;
    try {
	readStr = StringImpl.createString(stringBytes, "ASCII");
    } catch (UnsupportedEncodingException) {
	readStr = StringImpl.createString(stringBytes);
    }
    if (!str.Equals(readStr, System.StringComparison.OrdinalIgnoreCase))
      {
	throw new WireException("BadHTTPSyntax");
      }
  }

  private void verifyNext(char c)
  {
    sbyte readByte = @in.readByte();
    if (readByte != (sbyte)c)
      {
	throw new WireException("BadHTTPSyntax");
      }
  }

  private void advanceWhiteSpace()
  {
    while(true) 
      {
	sbyte peekedByte = @in.peekByte();
	// Peeking before reading leaves the first non-blank byte in the stream.
	if (peekedByte == ' ' || peekedByte == '\t') 
	  {
	    @in.readByte();
	  } else {
	      return;
	  }
      }
  }

  /////////////////////////////////////////////////////////////////////////////
  
  public int status;
  public string reasonPhrase;
  public string transferCoding;
  public bool closeConnection;
  
  public const int INVALID_CONTENT_LENGTH = -1;

  private HttpDataInputStream @in;
}
}
