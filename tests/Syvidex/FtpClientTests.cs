/*
 * Tests the FTP client against loopback servers. One test drives a scripted single-connection
 * server that records every command line, then compares the client's command sequence and the
 * values it parsed from the replies. The other test uses the shared in-memory server to check that
 * a listing sent in slow parts is still read whole. In both tests the port is written into a
 * private field by reflection, so the client reaches the listener's ephemeral port. A last check
 * closes a raw TCP connection wrapper and expects it to report that it is closed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using Syvidex.Net;
using Xunit;

namespace BrinoRix.Tests.Syvidex
{
    public class FtpClientTests
    {
        /// <summary>
        /// Serves one control connection on loopback with canned replies and records the commands.
        /// </summary>
        private static async Task<List<string>> ServeAsync(TcpListener listener)
        {
            // Every line received is recorded before the reply is sent, including commands that
            // get 502.
            var commands = new List<string>();
            using (var client = await listener.AcceptTcpClientAsync())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream);
                var writer = new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true };
                await writer.WriteLineAsync("220 ready");
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    commands.Add(line);
                    var verb = line.Split(' ')[0];
                    switch (verb)
                    {
                        case "USER": await writer.WriteLineAsync("331 password please"); break;
                        case "PASS": await writer.WriteLineAsync("230 logged in"); break;
                        case "SYST": await writer.WriteLineAsync("215 UNIX Type: L8"); break;
                        case "PWD": await writer.WriteLineAsync("257 \"/home\" is current"); break;
                        // A multi-line reply: the 250- line is a continuation and the 250 line
                        // ends it, so the client must read past the first line to get the new
                        // directory.
                        case "CWD": await writer.WriteLineAsync("250-changing\r\n250 \"/home/in\" ok"); break;
                        // The same size is returned whatever file is named.
                        case "SIZE": await writer.WriteLineAsync("213 1234"); break;
                        // QUIT returns the recorded lines at once. If the client just drops the
                        // connection instead, the loop ends and the method reaches the return
                        // below.
                        case "QUIT": await writer.WriteLineAsync("221 bye"); return commands;
                        default: await writer.WriteLineAsync("502 not implemented"); break;
                    }
                }
            }
            return commands;
        }

        [Fact]
        public async Task Connect_LogsInAndFollowsDirectory()
        {
            // Port 0 picks a free port, and the client is pointed at it below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // Started before the client connects, so the accept is already pending. The task
                // is awaited only after the client has quit.
                var server = ServeAsync(listener);
                var ftp = new FtpClient("127.0.0.1");
                // The client has no port setting; point it at the listener's port.
                typeof(FtpClient).GetField("port", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ftp, ((IPEndPoint)listener.LocalEndpoint).Port);

                // The client calls are synchronous, so they run on a pool thread while the server
                // task keeps answering.
                await Task.Run(() =>
                {
                    ftp.Connect();
                    Assert.Equal("UNIX Type: L8", ftp.SystemDescription);
                    Assert.Equal("/home", ftp.CurrentDirectory);
                    ftp.ChangeDirectory("in");
                    Assert.Equal("/home/in", ftp.CurrentDirectory);
                    Assert.Equal(1234L, ftp.GetFileSize("a.txt"));
                    // This server answers DELE with 502, and the client is expected to turn that
                    // into an exception.
                    Assert.Throws<System.Exception>(() => ftp.RemoveFile("a.txt"));
                    ftp.Close();
                });

                var commands = await server;
                // With no credentials given, the client logs in as anonymous.
                Assert.Equal(new[] { "USER anonymous", "PASS anonymous@anonymous.net", "SYST", "PWD", "CWD in", "SIZE a.txt", "DELE a.txt", "QUIT" }, commands);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public async Task GetFileList_ReadsAListingSentInParts_AndCloseEndsADataConnection()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // The server runs in the background with two files. Listing entries arrive 300 ms
                // apart, so the listing comes in parts, and both entries must still be returned.
                _ = LoopbackFtp.ServeAsync(listener, new Dictionary<string, byte[]> { ["a.txt"] = new byte[3], ["b.txt"] = new byte[5] });
                var ftp = new FtpClient("127.0.0.1", "user", "secret");
                typeof(FtpClient).GetField("port", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ftp, ((IPEndPoint)listener.LocalEndpoint).Port);
                var files = await Task.Run(() => { ftp.Connect(); var list = ftp.GetFileList(); ftp.Close(); return list; });
                // Names and sizes are expected to be parsed from the size and name columns of each
                // listing line.
                Assert.Equal(new[] { ("a.txt", 3L), ("b.txt", 5L) }, files.Select(x => (x.Name, x.Size)));
            }
            finally
            {
                listener.Stop();
            }

            var peer = new TcpListener(IPAddress.Loopback, 0);
            peer.Start();
            // The accept is started before the client connects, and the accepted socket is wrapped
            // as the connection under test.
            var accepted = peer.AcceptSocketAsync();
            using (new TcpClient("127.0.0.1", ((IPEndPoint)peer.LocalEndpoint).Port))
            {
                var connection = new TcpConnection(await accepted);
                connection.Close();
                // After Close, the connection must no longer report that it is open.
                Assert.False(connection.IsOpen);
            }
            peer.Stop();
        }
    }
}
