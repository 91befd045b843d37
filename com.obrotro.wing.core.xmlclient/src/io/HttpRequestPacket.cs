/*
 * Builds the header block of an HTTP request and writes it to an HttpDataOutputStream. Callers set
 * fields through the setters and then call writeHeaders() before the body. Content type, host and
 * content length are written only when their setter has recorded a bit in setFields. Keep-alive
 * and Basic authorization depend on their own fields. The defaults are POST to HTTP_WEBPN_URI,
 * version 1.1, no keep-alive and no credentials.
 */
using com.obrotro.wi.util;
using com.obrotro.wing.core.xmlclient.types;
using com.obrotro.wing.util;
using com.ms.vjsharp.lang;
using java.io;

namespace com.obrotro.wing.core.xmlclient.io
{
public class HttpRequestPacket : HttpPacket
{
  // Setters.
  public virtual void setContentType(string str)
  {
    // A null type is ignored and leaves its flag clear, so no Content-Type header with an empty
    // value can be produced.
    if (str != null) {
      this.contentType = str;
      this.setFields |= HttpRequestPacket.HTTP_CONTENTTYPE_SET;
    }
  }
  
  public virtual void setContentLength(int len)
  {
    // Every value sets the flag, including zero and negatives, so the header carries whatever
    // number was given.
    this.contentLength = len;
    this.setFields |= HttpRequestPacket.HTTP_CONTENTLENGTH_SET;
  }

  public virtual void setVersionMajor(int ver)
  {
    this.versionMajor = ver;
  }

  public virtual void setVersionMinor(int ver)
  {
    this.versionMinor = ver;
  }

  public virtual void setHost(string host)
  {
    if (host != null) {
      this.host = host;
      this.setFields |= HttpRequestPacket.HTTP_HOST_SET;
    }
  }


  public virtual void setKeepAlive(bool isKeepAlive)
  {
    this.isKeepAlive = isKeepAlive;
  }

  public virtual void setRequestURI(string requestURI)
  {
    this.requestURI = requestURI;
  }

  public virtual void setUsername(string username)
  {
    this.username = username;
  }

  public virtual void setPassword(string password)
  {
    this.password = password;
  }

  //Constructor.
  public HttpRequestPacket(HttpDataOutputStream @out)
  {
    // The stream is only stored here; nothing is written until writeHeaders().
    this.@out = @out;

    this.versionMajor = 1;
    this.versionMinor = 1;
    this.requestURI = HTTP_WEBPN_URI;
    this.requestMethod = HTTP_REQUESTMETHOD_POST;
    this.setFields = 0;
    this.isKeepAlive = false;
    this.username = null;
    this.password = null;
  }

  
  // Write HTTP headers to output stream.
  public virtual void writeHeaders()
  {
    // The request line is built piece by piece: method, space, URI, space, HTTP_VERSION_STRING,
    // then the major number, a dot and the minor number (for the defaults, 1.1), then CRLF.
    // Nothing is written between the version constant and the major number.
    @out.writeAsciiString(requestMethod);
    @out.writeAsciiString(" ");
    @out.writeAsciiString(requestURI);
    @out.writeAsciiString(" ");
    @out.writeAsciiString(HttpRequestPacket.HTTP_VERSION_STRING);
    @out.writeAsciiString(java.lang.Integer.toString(versionMajor));
    @out.writeAsciiString(".");
    @out.writeAsciiString(java.lang.Integer.toString(versionMinor));
    @out.writeAsciiString(HttpRequestPacket.HTTP_CRLF);
    // Each optional header is written only if its bit is set in setFields, so setters that
    // received null leave no trace in the output.
    if ((setFields & HttpRequestPacket.HTTP_CONTENTTYPE_SET) != 0)
      {
	@out.writeAsciiString(HttpRequestPacket.HTTP_HEADER_CONTENTTYPE);
	@out.writeAsciiString(HttpRequestPacket.HTTP_HEADER_VAL_SEPERATOR);
	@out.writeAsciiString(contentType);
	@out.writeAsciiString(HttpRequestPacket.HTTP_CRLF);
      }
    if ((setFields & HttpRequestPacket.HTTP_HOST_SET) != 0)
      {
	@out.writeAsciiString(HttpRequestPacket.HTTP_HEADER_HOST);
	@out.writeAsciiString(HttpRequestPacket.HTTP_HEADER_VAL_SEPERATOR);
	@out.writeAsciiString(host);
	@out.writeAsciiString(HttpRequestPacket.HTTP_CRLF);
      }
    if ((setFields & HttpRequestPacket.HTTP_CONTENTLENGTH_SET) != 0)
      {
        @out.writeAsciiString(HttpRequestPacket.HTTP_HEADER_CONTENTLENGTH);
        @out.writeAsciiString(HttpRequestPacket.HTTP_HEADER_VAL_SEPERATOR);
        @out.writeAsciiString(java.lang.Integer.toString(contentLength));
        @out.writeAsciiString(HttpRequestPacket.HTTP_CRLF);
      }
    if (isKeepAlive == true)
      {
	@out.writeAsciiString(HttpRequestPacket.HTTP_HEADER_CONNECTION);
	@out.writeAsciiString(HttpRequestPacket.HTTP_HEADER_VAL_SEPERATOR);
	@out.writeAsciiString(HttpRequestPacket.HTTP_KEEPALIVE);
	@out.writeAsciiString(HttpRequestPacket.HTTP_CRLF);
      }

    // Basic credentials are username, a colon and the password, or username and a bare colon when
    // no password is set. The result is encoded as UTF-8 and then as Base64. For example, user a
    // with password b gives a:b, which encodes to YTpi.
    if (username != null) {
	string cred;
	if (password != null) {
	    cred = username + ":" + password;
	} else {
	    cred = username + ":";
	}
	try {
	    cred = Base64Codec.encode(StringImpl.getBytes(cred, "UTF8"));
	} catch (UnsupportedEncodingException e) {
	    if (Trace.enabled("Network")) {
		Trace.trace(this,
			    "writeHeaders: exception=", e);
	    }
	    // If UTF-8 is unavailable, the Authorization header is still written, with the scheme
	    // followed by an empty credential.
	    cred="";
	}
	@out.writeAsciiString(HttpRequestPacket.HTTP_HEADER_AUTHORIZATION);
	@out.writeAsciiString(HttpRequestPacket.HTTP_HEADER_VAL_SEPERATOR);
	
	// Space after method name must be present to conform to http spec.
	@out.writeAsciiString(HttpRequestPacket.HTTP_AUTH_BASIC + " ");
	@out.writeAsciiString(cred);
	@out.writeAsciiString(HttpRequestPacket.HTTP_CRLF);
    }
    
    // This bare CRLF ends the header block, and any body must follow it directly.
    @out.writeAsciiString(HttpRequestPacket.HTTP_CRLF);
  }

  /////////////////////////////////////////////////////////////////////////////

  public static readonly string LINE_SEPARATOR;
  /// <summary>
  /// Bits in setFields, one for each optional header that writeHeaders() checks.
  /// </summary>
  public const int    HTTP_CONTENTTYPE_SET  = 0x01;
  public const int    HTTP_CONTENTLENGTH_SET = 0x02;
  public const int    HTTP_HOST_SET = 0x04;
   
  private string          requestURI;
  private string          requestMethod;
  private int             setFields;
  private HttpDataOutputStream    @out;
  private string	  host;
  /// <summary>
  /// Because this field is public, it can be set without the setter. When it is true, a Connection
  /// header carrying HTTP_KEEPALIVE is written.
  /// </summary>
  public bool	isKeepAlive;
  private string	username;
  private string	password;
}
}
