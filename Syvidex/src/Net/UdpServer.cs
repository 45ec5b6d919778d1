/*
 * Listens for UDP datagrams on a port using a background thread and hands each datagram and its
 * sender to the DataRecieved event, which runs on that thread. Close stops the loop by setting a
 * flag and closing the socket, which unblocks Receive, then waits for the thread to end.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Syvidex.Net
{
    public class UdpServer : IDisposable
    {
        public event DataRecievedHandler DataRecieved;

        private int port;
        private bool stoplisten;
        private Thread listenthread;
        private UdpClient socket;

        public UdpServer(int port)
        {
            this.port = port;
        }

        public void StartListen()
        {
            stoplisten = false;
            socket = new UdpClient(new IPEndPoint(IPAddress.Any, port));
            listenthread = new Thread(ThreadProcListen);
            listenthread.Name = "ListenThread";
            listenthread.IsBackground = true;
            listenthread.Start();
        }

        public void Close()
        {
            if (listenthread != null && listenthread.IsAlive)
            {
                // The flag is set before the socket closes, so the loop exits instead of calling
                // Receive again on the nulled socket.
                stoplisten = true;
                socket.Close();
                socket = null;
                listenthread.Join();
            }
        }

        public void Dispose()
        {
            this.Close();
        }

        /// <summary>
        /// Exceptions from Receive, including the one Close causes, and from event handlers are
        /// swallowed. The loop ends only when stoplisten is set.
        /// </summary>
        private void ThreadProcListen()
        {
            while (!stoplisten)
            {
                IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);

                try
                {
                    var data = socket.Receive(ref sender);
                    if (this.DataRecieved != null)
                        this.DataRecieved(this, data, sender);
                }
                catch
                {
                }
            }
        }
    }
}
