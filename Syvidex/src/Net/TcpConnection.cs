using System;
using System.Net;
using System.IO;
using System.Net.Sockets;

using Syvidex.IO;

namespace Syvidex.Net
{
	/// <summary>
	/// Handles and wraps a TcpClient object. Can be used to send and recieve requests.
	/// </summary>
	public class TcpConnection : ConnectionBase, IConnection, IConnectionController, IDisposable
	{
		private Socket socket;
		private TcpClient client;
		private string hostname;
		private int port;
		protected NetworkStream stream;

		public event EventHandler Connected;
		
		public event EventHandler Disconnected;
		
		public event EventHandler ConnectFailed;
		
		private int readtimeout = 30 * 1000; // milliseconds

		/// <summary>
		/// Public constructor.
		/// </summary>
		public TcpConnection () : this (new TcpClient ())
		{
		}

		/// <summary>
		/// Public constructor accepting a Socket object.
		/// </summary>
		/// <param name="socket"></param>
		public TcpConnection (Socket socket)
		{
			this.socket = socket;
			if (socket.Connected) {
				// A socket that is not yet connected gets no stream; Open creates it later.
				this.InitializeStream (new NetworkStream (socket));
			}
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
		/// <param name="client"></param>
		public TcpConnection (TcpClient client)
		{
			this.client = client;
			if (client.Connected) {
				this.InitializeStream (this.client.GetStream ());
			}
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
		/// <param name="hostname"></param>
		/// <param name="port"></param>
		/// <param name="delayedConnect"></param>
		public TcpConnection (string hostname, int port, bool delayedConnect)
		{
			this.hostname = hostname;
			this.port = port;
			if (delayedConnect) {
				this.client = new TcpClient ();
			} else {
				this.client = new TcpClient (hostname, port);
				this.InitializeStream (client.GetStream ());
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="hostname"></param>
		/// <param name="port"></param>
		public TcpConnection (string hostname, int port) : this (hostname, port, false)
		{
		}

		private void InitializeStream (NetworkStream newStream)
		{
			if (newStream != null) {
				this.stream = newStream;
				// Writes give up after 5 s, while reads block with no time limit.
				this.stream.WriteTimeout = 5000;
				this.stream.ReadTimeout = System.Threading.Timeout.Infinite;
			}
		}

		/// <summary>
		/// Raises the <see cref="Connected"/> event.
		/// </summary>
		protected virtual void OnConnected ()
		{
			if (Connected != null) {
				Connected (this, new EventArgs ());
			}
		}

		/// <summary>
		/// Raises the <see cref="Disconnected"/> event.
		/// </summary>
		protected virtual void OnDisconnected ()
		{
			if (Disconnected != null) {
				Disconnected (this, new EventArgs ());
			}
		}

		/// <summary>
		/// Raises the <see cref="ConnectFailed"/> event.
		/// </summary>
		protected virtual void OnConnectFailed ()
		{
			if (ConnectFailed != null) {
				ConnectFailed (this, new EventArgs ());
			}
		}

		/// <summary>
		/// The standard blocking read from the stream.
		/// </summary>
		/// <param name="buffer"></param>
		/// <param name="offset"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		private int InternalRead (byte [] buffer, int offset, int size)
		{
			return stream.Read (buffer, offset, size);
		}

		/// <summary>
		/// Reading from the stream in a event driven manner to avoid blocking issues.
		/// </summary>
		/// <param name="buffer"></param>
		/// <param name="offset"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		private int ReadAsync (byte [] buffer, int offset, int size)
		{
			IAsyncResult ar = stream.BeginRead (buffer, offset, size, null, stream);
			// readtimeout only applies to this path; Read uses the blocking InternalRead instead.
			if (ar.AsyncWaitHandle.WaitOne (readtimeout, false)) {
				int read = this.stream.EndRead (ar);
				if (read == 0 && size > 0) {
					throw new IOException ("An asynchronous read operation returned null.");
				}
				return read;
			} else {
				throw new TimeoutException ();
			}
		}
		
		/// <summary>
		/// Writes data from a stream ot the underlying network stream.
		/// </summary>
		/// <param name="data">Data to write from.</param>
		public void Write (Stream data)
		{
			int blockSize = 8 * 1024;
			int read;
			byte [] buffer = new byte [blockSize];
			do {
				read = data.Read (buffer, 0, blockSize);
				this.Write (buffer, 0, read);
			} while (read > 0);
		}

		/// <summary>
		/// Specifies the timeout in milliseconds before the underlying network stream should time out on failed
		/// read and write attempts.
		/// </summary>
		public override int ReadTimeout {
			get {
				if (stream != null) {
					return this.stream.ReadTimeout;
				} else {
					throw new InvalidOperationException ("Stream is not assigned.");
				}
			}
			set {
				if (stream != null) {
					this.stream.ReadTimeout = value;
				}
			}
		}

		public override int WriteTimeout {
			get {
				if (stream != null) {
					return this.stream.WriteTimeout;
				} else {
					throw new InvalidOperationException ("Stream is not assigned.");
				}
			}
			set {
				if (stream != null) {
					this.stream.WriteTimeout = value;
				}
			}
		}

		/// <summary>
		/// The endpoint this connection is connected to.
		/// </summary>
		public IPEndPoint RemoteEndPoint {
			get {
				// Only socket-based connections report an endpoint; TcpClient-based ones always
				// return null.
				if (socket != null) {
					return (IPEndPoint)socket.RemoteEndPoint;
				} else {
					return null;
				}
			}
		}

		/// <summary>
		/// Returns true if data is available on the network stream.
		/// </summary>
		public override bool DataAvailable {
			get {
				return stream.DataAvailable;
			}
		}

		/// <summary>
		/// Returns the number of bytes that have been read by this connection.
		/// </summary>
		public long BytesRead { get; private set; }

		/// <summary>
		/// Returns the number of bytes written by this connection.
		/// </summary>
		public long BytesWritten { get; private set; }

		/// <summary>
		/// Returns the underlying stream.
		/// </summary>
		public Stream Stream {
			get {
				return stream;
			}
		}

		/// <summary>
		/// Reads from the underlying network stream.
		/// </summary>
		/// <param name="buffer">Buffer to host read data.</param>
		/// <param name="offset">The offset in the buffer at wich to begin storing.</param>
		/// <param name="size">The number of byte to read.</param>
		/// <returns>The number of bytes that have been stored in the buffer.</returns>
		public override int Read (byte [] buffer, int offset, int size)
		{
			if (this.stream == null) {
				throw new InvalidOperationException ("No stream is assigned");
			}
			if (!this.stream.CanRead) {
				throw new InvalidOperationException ("Can't read from the assigned stream.");
			}
			if (size < 0) {
				throw new ArgumentException ("The Size parameter can't be less than zero.");
			}
			if (size == 0) {
				return 0;
			}
			int read = 0;		// No bytes read so far
			// Read does not return until exactly size bytes have arrived. A peer that closes early
			// raises IOException rather than returning a short count.
			while (read < size) {
				int bytesReceived = InternalRead (buffer, offset + read, size - read);
				if (bytesReceived > 0) {
					read += bytesReceived;
				} else {
					throw new IOException ("Connection lost.");
				}
			}
			this.BytesRead += read;
			return read;
		}

		/// <summary>
		/// Writes the specified buffer.
		/// </summary>
		/// <param name="buffer">Contains the buffer data to write.</param>
		/// <param name="offset">The starting point in the buffer to copy to the stream.</param>
		/// <param name="size">The number of bytes to write to the stream.</param>
		public override void Write (byte [] buffer, int offset, int size)
		{
			if (this.stream == null) {
				throw new InvalidOperationException ("No network stream assigned.");
			}
			stream.Write (buffer, offset, size);
			this.BytesWritten += size;
		}


		/// <summary>
		/// Connects to the remote host on the currently agreed IP and port.
		/// </summary>
		public void Open ()
		{
			if (client != null) {
				this.client.Connect (this.hostname, this.port);
				this.InitializeStream (client.GetStream ());
			} else if (this.socket != null) {
				this.socket.Connect (this.hostname, this.port);
				this.InitializeStream (new NetworkStream (this.socket));
			} else {
				throw new Exception ("The connection cannot be opened because no TcpClient or Socket objects are assigned.");
			}
		}

		/// <summary>
		/// Closes the connection.
		/// </summary>
		public void Close ()
		{
			if (client != null) {
				client.Close ();
				client = null;
			}
			if (this.socket != null) {
				this.socket.Close ();
				socket = null;
			}
			if (stream != null) {
				stream.Dispose ();
				stream = null;
			}
		}

		/// <summary>
		/// Returns the network stream.
		/// </summary>
		public Stream GetStream ()
		{
			return stream;
		}

		/// <summary>
		/// Gets a bool indicating whether a stream has been opened and is ready to
		/// send/recieve data.
		/// </summary>
		public bool IsOpen {
			get {
				return stream != null && stream.CanRead;
			}
		}

		/// <summary>
		/// Gets a bool indicating whether a stream has been opened and is ready to
		/// send/receive data.
		/// </summary>
		[Obsolete("Use TcpConnection.IsOpen")]
		public bool IsConnected {
			get {
				return IsOpen;
			}
		}

		/// <summary>
		/// Closes the connection.
		/// </summary>
		public void Dispose ()
		{
			Dispose (true);
			System.GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (disposing) {
				this.Close ();
			}
		}
	}
}
