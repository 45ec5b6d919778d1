/*
 * Accepts TCP clients on any local address of one port and runs each connection on its own
 * background thread. A listen thread wraps every accepted socket in a context with a sequential ID
 * and hands it to a handler. The handler's thread raises ClientConnect and counts as finished once
 * that event returns. A reclaim thread polls the handler list once a second, drops finished
 * handlers and raises ClientDisconnect for each. Close does nothing unless StartListen ran;
 * otherwise it stops the listener, joins both threads and raises Stop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Syvidex.IO;

namespace Syvidex.Net
{
	/// <summary>
	/// Wrapps all information about the associated client connection.
	/// </summary>
	public class TcpConnectionContext
	{
		private int id;

		private Socket socket;

		private TcpConnection conn;

		public TcpConnectionContext (Socket socket, int id)
		{
			this.socket = socket;
			this.id = id;
			// The accepted socket is already connected, so the connection builds its network
			// stream right away.
			this.conn = new TcpConnection (socket);
		}

		public Socket Socket {
			get {
				return socket;
			}
		}

		public TcpConnection Connection {
			get {
				return conn;
			}
		}

		public int ConnectionID {
			get {
				return id;
			}
		}

		public IPEndPoint LocalEndPoint {
			get {
				return (IPEndPoint)socket.LocalEndPoint;
			}
		}

		public IPEndPoint RemoteEndPoint {
			get {
				return (IPEndPoint)socket.RemoteEndPoint;
			}
		}
	}

	public class TcpConnectionHandler
	{
		TcpServer server;
		Thread processthread;
		TcpConnectionContext context;
		bool isalive = true;
		public TcpConnectionHandler (TcpServer server, TcpConnectionContext context)
		{
			this.server = server;
			this.context = context;
			this.processthread = new Thread (new ThreadStart (this.ProcessClientConnect));
			this.processthread.Name = "Connection #" + context.ConnectionID;
			this.processthread.IsBackground = true;
			// The thread starts inside the constructor, so ClientConnect can run before this
			// handler is added to the server's list.
			this.processthread.Start ();
		}
		private void ProcessClientConnect ()
		{
			this.server.PerformClientConnect (this.context);
			// The reclaim thread removes this handler only once this flag is cleared, that is
			// after every ClientConnect subscriber has returned.
			isalive = false;
		}
		public bool IsAlive {
			get {
				return this.isalive;
			}
		}
	}

	public class TcpServer
	{
		/// <summary>
		/// Guards the listening flag shared by Close and IsListening.
		/// </summary>
		private readonly object syncroot = 0x00;

		private TcpListener listener;
		private List<TcpConnectionHandler> handlers;
		private Thread listenthread, reclaimthread;
		private bool listening, stopcleanup;

		public event System.EventHandler Listen;
		public event System.EventHandler Stop;
		public event ExceptionHandler Exception;
		
		public event ClientConnectHandler ClientConnect;
		public event System.EventHandler ClientDisconnect;

		public TcpServer (int port)
		{
			this.handlers = new List<TcpConnectionHandler> ();
			this.listener = new TcpListener (IPAddress.Any, port);
			this.listening = false;
			this.stopcleanup = true;
		}

		public void StartListen ()
		{
			this.listening = true;
			this.listenthread = new Thread (this.ThreadProcListen);
			this.listenthread.Name = "ListenThread";
			this.listenthread.IsBackground = true;
			this.listenthread.Start ();
			this.stopcleanup = false;
			this.reclaimthread = new Thread (this.ThreadProcCleanup);
			this.reclaimthread.Name = "ReclaimThread";
			this.reclaimthread.IsBackground = true;
			this.reclaimthread.Start ();
			if (this.Listen != null) {
				this.Listen (this, new System.EventArgs ());
			}
		}

		public void Close ()
		{
			lock (syncroot) {
				if (!this.listening)
					return;
				this.listening = false;
			}
			// Stopping the listener makes the blocked AcceptSocket throw, which ends the listen
			// loop through its catch block so the Join below can return.
			this.listener.Stop ();
			this.listenthread.Join ();
			this.listenthread = null;
			this.stopcleanup = true;
			// The reclaim thread checks stopcleanup only after its current one-second sleep, so
			// this Join can wait about that long.
			this.reclaimthread.Join ();
			this.reclaimthread = null;
			if (this.Stop != null) {
				this.Stop (this, new System.EventArgs ());
			}
		}

		internal void PerformClientConnect (TcpConnectionContext context)
		{
			if (ClientConnect!=null)
				ClientConnect(this,context);
		}

		#region Worker Threads
		private void ThreadProcListen ()
		{
			this.listener.Start ();
			// The counter is local to this thread, so IDs restart at 1 on each StartListen.
			int nextConnectionID = 0;
			while (this.listening) {
				try {
					TcpConnectionContext ctx = new TcpConnectionContext (listener.AcceptSocket (), ++nextConnectionID);
					lock (this.handlers) {
						this.handlers.Add (new TcpConnectionHandler (this, ctx));
					}
				} catch (System.Exception e) {
					if (this.Exception != null) {
						Exception (this, e);
					}
					// Any accept failure ends listening, so the Exception event also fires during
					// a normal Close.
					break;
				}
			}
		}
		
		private void ThreadProcCleanup ()
		{
			while (!this.stopcleanup) {
				lock (this.handlers) {
					// Walking backwards keeps the remaining indexes valid while RemoveAt shifts
					// later items down.
					for (int i = this.handlers.Count - 1; i >= 0; i--) {
						if (!handlers[i].IsAlive) {
							handlers.RemoveAt (i);
							// Raised while the handlers lock is held, with empty arguments that do
							// not say which connection ended.
							if (ClientDisconnect!=null)
								ClientDisconnect(this,new EventArgs());
						}
					}
				}
				System.Threading.Thread.Sleep (1000);
			}
		}
		#endregion
		
		public bool IsListening {
			get {
				lock (syncroot) {
					return this.listening;
				}
			}
		}
	}
}
