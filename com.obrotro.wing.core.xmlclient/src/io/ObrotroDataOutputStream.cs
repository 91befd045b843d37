using System;
namespace com.obrotro.wing.core.xmlclient.io {
    
    /// <summary>
    ///  * All Obrotro data output streams implement this interface. Input is taken from bytes
    ///  * or strings marshalls their data into an optimized buffer then writes it onto a socket.
    ///  * <p>
    ///  * The size of the socket buffer is determined by the open or openWithHopOff method.
    ///  * <p>
    ///  * Any function that increases the size of the buffer doubles the current size of the buffer.
    ///  * This Obrotro protocol transaction buffered data output stream is used because most
    ///  * protocol data is ASCII and can be onverted and copied very quickly.
    ///  * <p>
    ///  * Use a ObrotroDataOutputStream over this stream for UnicodeTransactions.
    /// </summary>
    public abstract class ObrotroDataOutputStream {
		public sbyte[] buffer;
		public int bufferSize;
		public int bufferPos;
		
		private const int defaultInitialBufferSize = 1024;

		public abstract void flush();

		public ObrotroDataOutputStream() {
			this.bufferSize = defaultInitialBufferSize;
			this.buffer = new sbyte[this.bufferSize];
			this.bufferPos = 0;
		} // ctor
		/// <summary>
		/// initialBufferSize must be positive, since checkBuffer grows by doubling and doubling
		/// zero never grows.
		/// </summary>
		public ObrotroDataOutputStream(int initialBufferSize) {
			this.bufferSize = initialBufferSize;
			this.buffer = new sbyte[this.bufferSize];
			this.bufferPos = 0;
		} // ctor
		
		/// <summary>
		/// This is the live array. Only the first getBytesWritten() bytes are valid, and a later
		/// write that grows the buffer replaces it, so a reference kept across writes goes stale.
		/// </summary>
		virtual public sbyte[] getBuffer() {
			return this.buffer;
		} // getBuffer
		
		virtual public int getBytesWritten() {
			return this.bufferPos;
		} // getBytesWritten
		
		/// <summary>
		/// Writes the low byte of value into the buffer.
		/// </summary>
		/// <param name="value">
		/// The value to write as a byte
		/// </param>
		virtual public void writeByte(int value)  {
			this.checkBuffer(1);
			// The cast keeps only the low 8 bits, so 0x1FF is stored as 0xFF (-1).
			this.buffer[this.bufferPos++] = (sbyte) value; 
		}  // writeChar
		
		virtual public void writeArray(sbyte[] b)  {
			this.checkBuffer(b.Length);

			for(int i=0; i< b.Length; i++) this.buffer[this.bufferPos + i] = b[i];

			this.bufferPos += b.Length;

		}  // writeByteArray
		
		virtual public void writeArray(sbyte[] b, int off, int len)  {
			this.checkBuffer(len);

			for(int i=0; i<len; i++) this.buffer[this.bufferPos + i] = b[off + i];

			this.bufferPos += len;
		}  // writeByteArray
		
		virtual public void writeTerminatedAsciiString(string s) {
			this.writeTerminatedAsciiString(s, (sbyte) 0);
		} // writeTerminatedAsciiString overloaded to have 0 terminate
		
		virtual public void writeTerminatedAsciiString(string s, sbyte term)  {
			this.writeAsciiString(s);

			// The terminator goes after the string bytes. The one-argument overload uses 0.
			this.checkBuffer(1);
			this.buffer[this.bufferPos] = term;
			this.bufferPos ++;
		  }  // writeTerminatedAsciiString
		
		//**** convert the string to ASCII encoding
		virtual public void writeAsciiString(string s) {
			sbyte[] b;
			try {
				// ASCIIEncoding emits one byte per char and replaces chars above 127 with '?'.
				b = (sbyte[])((Array)System.Text.ASCIIEncoding.ASCII.GetBytes(s));
			} catch (System.Exception ignored) {
				b = (sbyte[])((Array)System.Text.Encoding.Default.GetBytes(s));
			}
			this.writeArray(b);
		} // writeAsciiString

						
		/// <summary>
		/// Checks that the buffer has room for len more bytes; if not, doubles
		/// the buffer size until it has, and copies the buffered data over.
		/// </summary>
		/// <param name="len">
		/// checks to see that the buffer has len bytes to be written
		/// </param>
		virtual public void checkBuffer(int len)  {
            if ((this.bufferSize - this.bufferPos) < len) 
			{
				// The size always at least doubles. For size 1024, pos 1000 and len 5000, it goes
				// 2048, 4096, 8192, leaving 7192 free.
				int colorSize = this.bufferSize*2;

				// incase you get a really large string after you get a small one
				// its doubles while you cant put len in the buffer
				while ((colorSize - this.bufferPos) < len) {
					colorSize *= 2;
				}

				sbyte[] colorfulBuffer;
				colorfulBuffer = new sbyte[colorSize];
				// Only the bufferPos bytes written so far are carried over.
				Array.Copy((Array)this.buffer, 0, (Array)colorfulBuffer, 0, this.bufferPos); 
				this.bufferSize = colorSize;
				this.buffer = colorfulBuffer;
			}
		} // checkBuffer
	} // ObrotroDataOutputStream
} // namespace com.obrotro.wing.core.xmlclient.io
