using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Security.Principal;

namespace Syvidex.Net
{
	/// <summary>
	/// A simple, threaded, HTTP listener.
	/// </summary>
	public class HttpServer : IDisposable
	{
		private HttpListener listener;
		private Thread requestHandler;
		private Thread [] requestProcessors;
		private ManualResetEvent stopEvent;
		private ManualResetEvent readyEvent;
		private Queue<HttpListenerContext> requests;

		/// <summary>
		/// Prepresents a delegate for event handling.
		/// </summary>
		/// <param name="context">RequestRecieved context.</param>
		public delegate void RequestRecievedEventHander (Context context);

		/// <summary>
		/// Notifies when a request is recieved.
		/// </summary>
		public event RequestRecievedEventHander RequestRecieved;

		/// <summary>
		/// Initializes an instance of the server with a specific port address.
		/// </summary>
		/// <param name="uriPrefixes">Prefixes.</param>
		public HttpServer (params string [] uriPrefixes)
		{
			listener = new HttpListener ();
			// URI prefixes are required,
			// for example "http://localhost:8080/index/".
			if (uriPrefixes == null || uriPrefixes.Length == 0) {
				// With no prefixes, the listener binds to every host on port 80.
				listener.Prefixes.Add ("http://+:80/");
			} else {
				foreach (string s in uriPrefixes) {
					listener.Prefixes.Add (s);
				}
			}
		
			this.requests = new Queue<HttpListenerContext> ();
			// The handler thread is created once per instance, and a Thread cannot be started
			// twice, so a stopped server cannot be started again.
			this.requestHandler = new Thread (this.HandleRequests);
			this.stopEvent = new ManualResetEvent (false);
			this.readyEvent = new ManualResetEvent (false);
		}

		/// <summary>
		/// Initializes an instance of the server with a specific port address.
		/// </summary>
		/// <param name="port">The port the server will listen to.</param>
		public HttpServer (int port) : this (string.Format ("http://+:{0}/", port))
		{
		}
		
		/// <summary>
		/// Closes the listener and frees resources.
		/// </summary>
		public void Dispose ()
		{
			this.Stop ();
		}
		
		/// <summary>
		/// Will start listening for requests.
		/// </summary>
		public void Start (int maxConcurrentThreads)
		{
			if (this.listener.IsListening) {
				throw new InvalidOperationException ("The HTTP Service is already started.");
			}
			this.listener.Start ();
			this.requestHandler.Start ();
			// The workers are created only here; Stop returns early while the array is null.
			this.requestProcessors = new Thread [maxConcurrentThreads];
			for (int i = 0; i < maxConcurrentThreads; i++) {
				this.requestProcessors [i] = new Thread (this.ProcessRequest);
				this.requestProcessors [i].Name = "RequestProcessor" + i;
				this.requestProcessors [i].Start ();
			}
		}
		public void Start ()
		{
			Start (5);
		}

		/// <summary>
		/// Stops the HTTP Server if currently running.
		/// </summary>
		public void Stop ()
		{
			if (this.requestProcessors == null) {
				return;
			}
			// Setting the stop event first lets the handler and every worker leave their waits
			// before the listener is closed.
			this.stopEvent.Set ();
			this.requestHandler.Join ();
			foreach (Thread t in this.requestProcessors) {
				t.Join ();
			}
			this.listener.Stop ();
		}

		/// <summary>
		/// Raises the <see cref="RequestRecieved"/> event.
		/// </summary>
		/// <param name="context">Recieved event contenxt.</param>
		protected virtual void OnRequestRecieved (Context context)
		{
			if (RequestRecieved != null) {
				RequestRecieved (context);
			}
		}

		private void HandleRequests ()
		{
			while (this.listener.IsListening) {
				// A new BeginGetContext is posted only after the previous one completes or stop is
				// signalled, so at most one accept is pending at a time.
				IAsyncResult asyncResult = listener.BeginGetContext (new AsyncCallback (this.GetRequest), null);
				
				if (0 == WaitHandle.WaitAny (new WaitHandle [] { this.stopEvent, asyncResult.AsyncWaitHandle })) {
					return;
				}
			}
		}

		/// <summary>
		/// Takes a request from the listener.
		/// </summary>
		/// <param name="ar"></param>
		private void GetRequest (IAsyncResult ar)
		{
			try {
				lock (this.requests) {
					// EndGetContext throws once the listener has been stopped; the catch swallows
					// that during shutdown.
					requests.Enqueue (listener.EndGetContext (ar));
				}
				this.readyEvent.Set ();
			} catch {
			}
		}

		/// <summary>
		/// Processes recieved requests.
		/// </summary>
		private void ProcessRequest ()
		{
			ManualResetEvent [] events = new ManualResetEvent [] { readyEvent, stopEvent };
			// Index 0 is readyEvent, so a worker keeps running while requests are ready. When stop
			// is signalled it is only picked once readyEvent is clear, since WaitAny returns the
			// lowest signalled index.
			while (0 == WaitHandle.WaitAny (events)) {
				HttpListenerContext request;
				lock (this.requests) {
					if (this.requests.Count > 0) {
						request = this.requests.Dequeue ();
					} else {
						// The event is reset only while the lock is held and the queue is empty,
						// so a request added between the check and the reset cannot be lost.
						this.readyEvent.Reset ();
						continue;
					}
				}
				try {
					// Handler exceptions are logged so that a single bad request does not end the
					// worker thread.
					this.OnRequestRecieved (new Context (request));
				} catch (Exception e) {
					Console.Error.WriteLine (e);
					request.Response.Abort ();
				}
			}
		}
		
		/// <summary>
		/// Contains information about the current context..
		/// </summary>
		public class Context
		{
			private HttpListenerContext context;
			internal Context (HttpListenerContext listenerContext)
			{
				context = listenerContext;
			}
			public HttpListenerRequest Request {
				get {
					return context.Request;
				}
			}
			public HttpListenerResponse Response {
				get {
					return context.Response;
				}
			}
			public IPrincipal User {
				get {
					return context.User;
				}
			}
		}
	}
}
