/*
 * Runs a small FTP server for tests that keeps its files in memory. The accept loop hands each
 * control connection to its own task, and every session reads and writes the one files dictionary
 * passed in, so a file stored in one session can be fetched or listed in another. A session
 * answers commands line by line. STOR, RETR and LIST must follow a PASV, which opens a data
 * listener that serves one transfer and is then stopped. The loop ends when accepting throws, for
 * instance once the caller stops the listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace BrinoRix.Tests.Common
{
    public static class LoopbackFtp
    {
        /// <summary>
        /// A loopback FTP server keeping files in memory: passive mode, STOR, RETR and LIST.
        /// </summary>
        public static async Task ServeAsync(TcpListener listener, Dictionary<string, byte[]> files)
        {
            while (true)
            {
                TcpClient client;
                // Stopping the listener makes the pending accept fail, and returning here is how
                // the server shuts down. Sessions already running carry on.
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                // Each session runs without being awaited, so the loop can accept the next client
                // at once. An exception inside a session ends only that session's task.
                _ = Task.Run(async () =>
                {
                    using (client)
                    using (var stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream);
                        // FTP replies end in CRLF, and AutoFlush sends each reply at once instead
                        // of leaving it buffered while the client waits for it.
                        var writer = new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true };
                        // PASV sets this, and the next STOR, RETR or LIST uses it. A transfer
                        // command that arrives before any PASV finds it null.
                        TcpListener data = null;
                        await writer.WriteLineAsync("220 ready");
                        string line;
                        while ((line = await reader.ReadLineAsync()) != null)
                        {
                            var verb = line.Split(' ')[0];
                            // Everything after the first space is the argument, so names with
                            // spaces stay whole: "RETR a b.txt" gives "a b.txt". A bare verb gets
                            // an empty argument.
                            var argument = line.Length > verb.Length ? line.Substring(verb.Length + 1) : "";
                            switch (verb)
                            {
                                case "USER": await writer.WriteLineAsync("331 password please"); break;
                                // Only one fixed password logs in, and any other gets 530. The
                                // session keeps answering later commands either way.
                                case "PASS": await writer.WriteLineAsync(argument == "secret" ? "230 logged in" : "530 wrong"); break;
                                case "PWD": await writer.WriteLineAsync("257 \"/\" is current"); break;
                                case "PASV":
                                    // Port 0 lets the system pick a free loopback port for the
                                    // data connection.
                                    data = new TcpListener(IPAddress.Loopback, 0);
                                    data.Start();
                                    var port = ((IPEndPoint)data.LocalEndpoint).Port;
                                    // The port is sent as a high byte and a low byte. Port 50000
                                    // gives 195 (50000/256) and 80 (50000%256), and the client
                                    // rebuilds it as 195*256+80.
                                    await writer.WriteLineAsync($"227 Entering Passive Mode (127,0,0,1,{port / 256},{port % 256})");
                                    break;
                                case "STOR":
                                case "RETR":
                                case "LIST":
                                    await writer.WriteLineAsync("150 opening");
                                    // Waits until the client connects to the passive port
                                    // announced by the last PASV.
                                    using (var transfer = await data.AcceptTcpClientAsync())
                                    using (var content = transfer.GetStream())
                                    {
                                        // A name that is not in files makes the indexer throw,
                                        // which ends the session.
                                        if (verb == "RETR")
                                            await content.WriteAsync(files[argument]);
                                        else if (verb == "LIST")
                                            foreach (var file in files)
                                            {
                                                // One entry at a time, as a slow server sends a listing.
                                                await Task.Delay(300);
                                                // Each listing line puts the byte count in the size
                                                // column and the dictionary key in the name column,
                                                // so a client that parses this format gets back
                                                // both.
                                                await content.WriteAsync(Encoding.ASCII.GetBytes($"-rw-r--r-- 1 ftp ftp {file.Value.Length} Jan 01 12:00 {file.Key}\r\n"));
                                            }
                                        else
                                        {
                                            var buffer = new MemoryStream();
                                            // Reads until the client closes its side of the data
                                            // connection, then stores the bytes and replaces any
                                            // file of that name.
                                            await content.CopyToAsync(buffer);
                                            files[argument] = buffer.ToArray();
                                        }
                                    }
                                    // The data listener serves a single transfer, so each later
                                    // transfer needs a new PASV.
                                    data.Stop();
                                    await writer.WriteLineAsync("226 transfer complete");
                                    break;
                                case "QUIT": await writer.WriteLineAsync("221 bye"); return;
                                // Commands not handled above, such as TYPE, just get a 200 reply.
                                default: await writer.WriteLineAsync("200 ok"); break;
                            }
                        }
                    }
                });
            }
        }
    }
}
