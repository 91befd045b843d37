/*
 * Sends one request over a UDP datagram socket and waits for a reply that passes validation,
 * resending with a timeout that grows on each attempt. Each endpoint numbers its requests with
 * identifiers 0 to 255 from a private counter. Once all 256 are used, sendRequest throws and
 * isExhausted returns true. The constructor opens the socket and close releases it, so close
 * should be the last call made on an endpoint.
 */
namespace com.obrotro.radius.impl
{
using ArrayStore = System.Array;

using System;

using SystemIOStream = System.IO.Stream;

using vmsPacketImpl = com.obrotro.radius.impl.PacketImpl;

using vmsServer = com.obrotro.radius.impl.Server;

using StringImpl = com.ms.vjsharp.lang.StringImpl;

using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;

using Utilities = com.ms.vjsharp.util.Utilities;

using vmsDatagramPacket = java.net.DatagramPacket;
using vmsDatagramSocket = java.net.DatagramSocket;

using vmsInterruptedIOException = java.io.InterruptedIOException;

using javajlIllegalStateException = java.lang.IllegalStateException;

using vmsRandom = java.util.Random;
[com.ms.vjsharp.cor.JavaFlags(32)]
	public class ClientEndpoint
	{
		public  virtual void close()
		{
			if (m_socket != null)
				m_socket.close();
			m_socket = null;
		}
		public  virtual bool isExhausted()
		{
			return (m_nextIdentifier >= MAX_REQUESTS?true:false);
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("2;java/io/IOException;java/lang/IllegalStateException;")]
		public  virtual vmsPacketImpl sendRequest(vmsPacketImpl request, vmsServer dest)
		{
			// The identifier is used up before anything is sent, so a request that never gets a
			// reply still spends one of the 256.
			int identifier = nextIdentifier();
			if (identifier == - 1)
				throw new javajlIllegalStateException("Endpoint exhausted");
			sbyte[] reqData = request.getWireData((sbyte) identifier, dest.getSecret());
			vmsDatagramPacket outp = new vmsDatagramPacket(reqData, reqData.Length, dest.getAddress(), dest.getPort());
			sbyte[] buff = new sbyte[4097];
			vmsDatagramPacket inp = new vmsDatagramPacket(buff, 4097);
			
			int timeLeft = (int) m_retryDelay;
			int numRetries = 0;
			vmsPacketImpl response = null;
			// At most m_retryMax + 1 sends: with m_retryMax 5 the request goes out up to 6 times,
			// stopping at the first valid reply.
			while (numRetries <= m_retryMax && response == null)
			{
				m_socket.send(outp);
				bool timedOut = false;
				try
				{
					// A socket timeout of 0 would wait forever, so a delay that has shrunk to 0 is
					// raised to 1 ms.
					m_socket.setSoTimeout(timeLeft != 0?timeLeft:1);
					m_socket.receive(inp);
				}
				catch (vmsInterruptedIOException)
				{
					// A timed-out receive only marks this attempt as failed, and the loop goes on
					// to resend.
					timedOut = true;
				}
				
				// A reply that fails the check against the request bytes and the server secret is
				// dropped, and it still counts as an attempt.
				if (!timedOut && vmsPacketImpl.validateResponseData(inp.getData(), inp.getLength(), reqData, dest.getSecret()))
					response = new vmsPacketImpl(inp.getData());
				numRetries++;
				// The timeout grows geometrically: delay 2000 with multiplier 1.4 gives 2000, 2800
				// and 3920 ms, truncated to whole milliseconds.
				timeLeft = Utilities.floatToInt(timeLeft * m_retryMult);
			}
			// Null when every attempt timed out or received only invalid replies.
			return response;
		}
		private  int nextIdentifier()
		{
			if (m_nextIdentifier >= MAX_REQUESTS)
				return - 1;
			int result;
			// Returns the old value and then advances, so identifiers run 0, 1, … 255 and then
			// stop.
			m_nextIdentifier = (result = m_nextIdentifier) + 1;
			return result;
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone((object) this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string ToString()
		{
			return ObjectImpl.jloToString((object) this);
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public  ClientEndpoint(long retryDelay, float retryMult, int maxRetries)
		{
			this.m_nextIdentifier = 0;
			this.m_socket = null;
			this.m_retryDelay = 0;
			this.m_retryMult = 0;
			this.m_retryMax = 0;
			m_socket = new vmsDatagramSocket();
			m_retryDelay = retryDelay;
			m_retryMult = retryMult;
			m_retryMax = maxRetries;
		}
		private int m_nextIdentifier;
		private vmsDatagramSocket m_socket;
		private long m_retryDelay;
		private float m_retryMult;
		private int m_retryMax;
		private const int MAX_REQUESTS = 256;
	
	}

}
