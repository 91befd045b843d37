using System;

namespace com.obrotro.wing.core.xmlclient.io {
	/// <summary>
	///  * All Obrotro data input streams implement this interface.  This interface has the semantics
	///  * of DataInputStream.  All input streams optimize the Obrotro protocol data reading
	///  * by using one of two strategies: a contiguous memory buffer to push all the 
	///  * incoming data on to before reading individual strings or "piecewise" buffering
	///  * where at any time, just enough data to read the protocol header is buffered.
	/// </summary>
	public abstract partial class ObrotroDataInputStream {
		
		/// <summary>
		/// bufferReadPos and bufferWritePos are counters, not array indexes. Every array access
		/// masks them with bufferMask, and equal counters mean nothing is buffered.
		/// </summary>
		public int bufferSize; 
		public int bufferReadPos; 
		public int bufferWritePos; 
		public sbyte[] ringBuffer;
		/// <summary>
		/// Masking with bufferSize - 1 wraps a position only when bufferSize is a power of two.
		/// Every resize doubles the size, which keeps that true.
		/// </summary>
		public int bufferMask;

		private const int defaultInitialBufferSize = 4096;

		public ObrotroDataInputStream() {
			this.bufferSize = defaultInitialBufferSize;
			this.bufferMask = this.bufferSize - 1;
			this.ringBuffer = new sbyte[this.bufferSize];
			this.bufferReadPos = 0;
			this.bufferWritePos = 0;
		} // ctor

		/// <summary>
		/// initialBufferSize must be a positive power of two, because the mask depends on it and
		/// doubling a zero size never grows.
		/// </summary>
		public ObrotroDataInputStream(int initialBufferSize) {
			this.bufferSize = initialBufferSize;
			this.bufferMask = initialBufferSize - 1;
			this.ringBuffer = new sbyte[this.bufferSize];
			this.bufferReadPos = 0;
			this.bufferWritePos = 0;
		} // ctor
		

		// ***** framing
		/// <summary>
		////* fill the memory buffer with enough room for byte pointers:  pos, pos + 1, pos+2, ... pos + (len - 1)
		//****
		/// </summary>
		/// <param name="len"></param>
		/// <exception cref="com.obrotro.wing.core.xmlclient.types.WireException">Thrown when there are comms errors on the socket</exception>
		private void fillBuffer(int len) {
			int numBytesToRead, bufferedRest;
			sbyte[] bigBuffer;

			// Makes sure at least len unread bytes are buffered from the read position, reading
			// only the shortfall from the connection.
			int actualReadPos = (int) (this.bufferReadPos & this.bufferMask);
			int actualWritePos = (int) (this.bufferWritePos & this.bufferMask);

			// Either the data wraps past the array end, or the buffer is full (physical positions
			// equal, counters differ). The buffered count is (bufferSize - actualReadPos) +
			// actualWritePos. With size 8, read 6 and write 2, that is 4 buffered and 4 free.
			if ((actualWritePos <= actualReadPos) && (this.bufferReadPos != this.bufferWritePos)) {
				numBytesToRead = len-((this.bufferSize - actualReadPos) + actualWritePos);
				if (0 < numBytesToRead) {
					if (numBytesToRead > (actualReadPos - actualWritePos)) {
						// only possible to store len bytes with an increase in buffer size

						int colorSize = this.bufferSize;

						// make sure its at least large enough to hold 'len' bytes.
						while (numBytesToRead > colorSize) {
							colorSize *= 2;
						}
						// Doubles once more past the shortfall so the already buffered bytes fit
						// beside it. For size 8, read 6, write 2 and len 20, the shortfall is 16
						// and the size goes 8, 16, 32.
						colorSize *= 2;
						bigBuffer = new sbyte[colorSize];

						// Unwraps the data: first the tail from actualReadPos, then the head up to
						// actualWritePos, so it starts at index 0. In the example the write
						// position becomes 4.
						Array.Copy((Array)this.ringBuffer, actualReadPos, (Array)bigBuffer, 0, this.bufferSize - actualReadPos); 
						Array.Copy((Array)this.ringBuffer, 0, (Array)bigBuffer, this.bufferSize - actualReadPos, actualWritePos);

						this.bufferWritePos = this.bufferSize - actualReadPos + actualWritePos;
						this.bufferSize = colorSize;
						this.bufferMask = this.bufferSize - 1;
						this.ringBuffer = bigBuffer;
						this.bufferReadPos = 0;
						actualWritePos = (int) (this.bufferWritePos & this.bufferMask);

						doRead(this.ringBuffer, this.bufferWritePos, numBytesToRead, this.bufferSize - this.bufferWritePos); 
					} else {
						// can store len bytes without an increase in buffer size
						doRead(this.ringBuffer, actualWritePos, numBytesToRead, actualReadPos - actualWritePos);
					}

				}

				// The linear code below assumes actualWritePos >= actualReadPos, so wrapped data
				// must not fall through to it.
				return;
			} // if wrap around

			// The data is linear or the buffer is empty, so the buffered count is actualWritePos -
			// actualReadPos.
			numBytesToRead = len - (actualWritePos - actualReadPos);
            
			if (0 < numBytesToRead) 
			{
				//** read into the buffer
				if (numBytesToRead <= (this.bufferSize - actualWritePos)) 
				{
					// wont wrap around
					doRead(this.ringBuffer, actualWritePos, numBytesToRead, this.bufferSize - actualWritePos);
				} 
				else if (numBytesToRead <= ((this.bufferSize - actualWritePos) + actualReadPos))
				{
					// need 2 reads to piece together the buffer
					doRead(this.ringBuffer,
						actualWritePos,
						this.bufferSize - actualWritePos,
						this.bufferSize - actualWritePos);
					
					// The second read wraps to index 0 and may fill up to actualReadPos, which
					// leaves the buffer exactly full.
					doRead(this.ringBuffer, 0, numBytesToRead - (this.bufferSize - actualWritePos), actualReadPos);

				}
				else 
				{
					while (numBytesToRead > (this.bufferSize - actualWritePos)) this.bufferSize *= 2;

					bigBuffer = new sbyte[this.bufferSize];

					// The data is contiguous here, so one copy moves it to the start of the larger
					// array. The counters then reset to 0 and to the buffered count.
					Array.Copy((Array)this.ringBuffer, actualReadPos, (Array)bigBuffer, 0, actualWritePos - actualReadPos); 

					this.ringBuffer = bigBuffer;
					this.bufferMask = this.bufferSize - 1;
					this.bufferWritePos = actualWritePos - actualReadPos;
					this.bufferReadPos = 0;
					actualWritePos = (int) (this.bufferWritePos & this.bufferMask);

					doRead(this.ringBuffer, actualWritePos, numBytesToRead, this.bufferSize - actualWritePos);
				}
			}
		} // fillBuffer


		/// <summary>
		/// Reads at least min and at most max bytes into buf, starting at start.
		/// </summary>
		public abstract void doRead(sbyte[] buf, int start, int min, int max);

		public abstract sbyte[] readNextChunk();

		public abstract sbyte[] readRestOfPacket();

		// ***** framing

		// ***** basic readers
		virtual public sbyte readByte() {
			this.fillBuffer(1);
			sbyte val = this.ringBuffer[this.bufferReadPos&this.bufferMask];
			this.bufferReadPos ++;
			
			return val;
		} // readByte

		virtual public sbyte peekByte() {
			this.fillBuffer(1);
			sbyte val = this.ringBuffer[this.bufferReadPos&this.bufferMask];

			// don't increment the read position here
			
			return val;
		} // peekByte

		// *** high-level protocol data readers. Implemented in terms of fillBuffer
		virtual public string readAsciiString() {
			return readAsciiString((sbyte) 0);
		} // readAsciiString

		virtual public string readAsciiString(sbyte term) {
			// setup a loop, waiting for len bytes.
			int len = 1;
			while (true) {
				this.fillBuffer(len);
				// fillBuffer(len) makes the byte at offset len-1 readable, so this scan blocks
				// until the terminator arrives.
				if (this.ringBuffer[(this.bufferReadPos + (len - 1))&this.bufferMask] == term) {
					break;
				}

				len ++;
			}

			sbyte[] bytes;
			bytes = new sbyte[len - 1];

			// Only len-1 bytes are consumed, so the terminator stays as the next unread byte. A
			// terminator in first place gives len 1 and an empty string.
			this.readArray(bytes, 0, len-1);

			try {
				// ASCIIEncoding turns bytes above 127 into '?'. The Array cast lets the CLR treat
				// the sbyte[] as a byte[].
				return System.Text.ASCIIEncoding.ASCII.GetString((byte[])((Array)bytes), 0, len-1 );

			} catch (System.IO.IOException ignored) {
				return System.Text.Encoding.Default.GetString((byte[])((Array)bytes), 0, len-1 );
			}

		} // readAsciiString


		virtual public string readUnicodeString() {
			return this.readUnicodeString((short) 0);
		} // readUnicodeString


		virtual public void readArray(sbyte[] destArray, int offset, int len) {
			this.fillBuffer(len);
			
			// Copies in two parts when the unread block wraps. For size 8, start 6 and len 4, it
			// copies 2 bytes from index 6 and then 2 from index 0.
			int startPos = this.bufferReadPos&this.bufferMask;

			// system will probably blow up instead of code in this comparison
			if (startPos + len > this.bufferSize) {
				Array.Copy((Array)this.ringBuffer, startPos, (Array)destArray, 0, this.bufferSize - startPos);  
				Array.Copy((Array)this.ringBuffer, 0, (Array)destArray, this.bufferSize - startPos, len - (this.bufferSize - startPos));
			} else {
				Array.Copy((Array)this.ringBuffer, startPos, (Array)destArray, 0, len);  
			}

			this.bufferReadPos += len;
		} // readByteArray


		virtual public sbyte[] readArray(int len) {
			sbyte[] tmp;
			tmp = new sbyte[len];
			this.readArray(tmp, 0, len);
			return tmp;
		} // readArray


		virtual public int readAsciiInt() {
			// setup a loop, counting the buffered bytes that are ASCII digits
			int len = 0;
			while (true) {
				// Asks for one byte past the digits counted so far, so this blocks until a
				// non-digit arrives. That byte is left unread.
				this.fillBuffer(len + 1);
				if (this.ringBuffer[(this.bufferReadPos + len)&this.bufferMask] >= '0' && this.ringBuffer[(this.bufferReadPos + len)&this.bufferMask] <= '9') {
					len ++;
				} else {
					break;
				}
			}

			// When there is no leading digit, this returns 0 and consumes nothing.
			if (len == 0) {
				return 0;
			}

			sbyte[] bytes;
			bytes = new sbyte[len];

			this.readArray(bytes, 0, len);
			string str;

			try {
				str = System.Text.ASCIIEncoding.ASCII.GetString((byte[])((Array)bytes), 0, len );
			} catch (System.IO.IOException ignored) {
				str = System.Text.Encoding.Default.GetString((byte[])((Array)bytes), 0, len );
			}
			
			// Only digits reach this point, so there is never a sign. A value above 2147483647
			// throws OverflowException.
			return System.Convert.ToInt32(str);
		} // readAsciiInt

		// ***** buffer manipulating read functions
		virtual public void flush() {
			// quickly jam the rest of the bytes onto the ring buffer so
			// you can quickly read junk off the port quickly.
			this.bufferReadPos = this.bufferWritePos;
		}

	} // ObrotroDataInputStream
} // namespace com.obrotro.wing.core.xmlclient.io
