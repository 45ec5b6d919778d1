using System;
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Net;
using System.Threading;

using Syvidex.Net;

namespace Syvidex.Net
{
	/// <summary>
	/// A simple FTP client implementing the FTP specification according to RFC 959.
	/// </summary>
	public class FtpClient : IDisposable
	{
		/// <summary>
		/// Using a fixed buffer size. Should be large than the TCP package size.
		/// </summary>
		private const int BUFFERSIZE = 32 * 1024; // = 32 kb

		/// <summary>
		/// The underlying TCP client (for the control connection).
		/// </summary>
		private TcpClient client;

		/// <summary>
		/// Network reader/writer.
		/// </summary>
		private TcpConnection conn;

		/// <summary>
		/// Defines when to the server name.
		/// </summary>
		private string server = "localhost";

		/// <summary>
		/// Defines the user name as specified in the RFC.
		/// </summary>
		private string user = "anonymous";

		/// <summary>
		/// Defines the password as specified in the RFC.
		/// </summary>
		private string password = "anonymous@anonymous.net";

		/// <summary>
		/// For internal use.
		/// </summary>
		private string currentdirectory = "/";

		/// <summary>
		/// For internal use.
		/// </summary>
		private string systemdescription = "";

		/// <summary>
		/// The FTP server port number.
		/// </summary>
		private int port = 21;

		/// <summary>
		/// Holds the current file transfere encoding.
		/// </summary>
		private FtpTransferEncoding transferencoding = FtpTransferEncoding.Binary;

		/// <summary>
		/// Holds all the ByteConvertions in a collection.
		/// </summary>
		private ByteConvertionCollection byteconvertions;

		/// <summary>
		/// Occurs when sending commands to the server and when reading replies from the server.
		/// </summary>
		public event FtpCommandEventHandler Command;

		/// <summary>
		/// Occurs evert iteration during an upload or a download.
		/// </summary>
		public event FtpTransferEventHandler Transfer;

		/// <summary>
		/// Initializer.
		/// </summary>
		public FtpClient(string server, string user, string password)
		{
			// The collection is created once here and is never replaced, so callers may add
			// conversions before or after connecting.
			byteconvertions = new ByteConvertionCollection();
			// Empty values keep the "localhost"/"anonymous" defaults.
			if (!string.IsNullOrEmpty(server)) this.server = server;
			if (!string.IsNullOrEmpty(user)) this.user = user;
			if (!string.IsNullOrEmpty(password)) this.password = password;
		}

		/// <summary>
		/// Initializer.
		/// </summary>
		public FtpClient(string server) : this(server, string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// Initializer.
		/// </summary>
		public FtpClient() : this(string.Empty, string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// Open the connection.
		/// </summary>
		public void Connect()
		{
			// Each call opens a fresh control connection; calling Connect while already connected
			// leaves the previous TcpClient unclosed.
			client = new TcpClient(server, port);
			conn = new TcpConnection(client);

			FtpReply reply;
			if ((reply = ReadReply()).Code != 220)
			{
				Close();
				throw new Exception("Invalid server reply.");
			}

			// Only 331 is accepted, so a server that logs in straight after USER with 230 is
			// treated as a failure.
			if ((reply = SendCommand("USER " + user)).Code != 331)
			{
				Close();
				throw new Exception(reply.ToString());
			}

			if ((reply = SendCommand("PASS " + password)).Code != 230)
			{
				Close();
				throw new Exception(reply.ToString());
			}

			// SYST is optional for the session; any reply other than 215 just records "(Unknown)"
			// instead of failing.
			if ((reply = SendCommand("SYST")).Code == 215)
			{
				systemdescription = reply.Message;
			}
			else
			{
				systemdescription = "(Unknown)";
			}

			// The cached directory is what SendCommand restores after an implicit reconnect.
			currentdirectory = GetCurrentDirectory();
		}

		/// <summary>
		/// Close the connection.
		/// </summary>
		public void Close()
		{
			if (client != null)
			{
				try
				{
					// QUIT is best effort; a dead connection must not stop the socket from being
					// closed below.
					SendCommand("QUIT");
				}
				catch
				{
				}

				client.Close();
				client = null;

				conn = null;
				systemdescription = "";
			}
		}

		/// <summary>
		/// Close the connection.
		/// </summary>
		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Will not do anything as such, but it will keep the connection alive.
		/// </summary>
		public void NoOp()
		{
			FtpReply reply;
			if ((reply = SendCommand("NOOP")).Code != 200)
			{
				throw new Exception(reply.ToString());
			}
		}

		/// <summary>
		/// Upload of a local file to the server.
		/// </summary>
		/// <param name="localfilename">Must be a full path to the file to be uploaded.</param>
		/// <param name="remotefilename">Name of the remote file that will created/overwritten.</param>
		/// <remarks>Overwrites the remote file if it already exists.</remarks>
		public void UploadFile(string localfilename, string remotefilename)
		{
			// The local file is opened before any command is sent, so a missing file fails without
			// touching the server.
			FileStream fs = new FileStream(localfilename, FileMode.Open, FileAccess.Read, FileShare.Read);
			try
			{
				// Send the file type command.
				SendTransferEncodingCommand();

				// Prepare the data connection.
				TcpConnection dataconn = CreateDataConnection();

				// Send the STOR command.
				FtpReply reply;
				// 125 means the data connection was already open and 150 means it is about to
				// open; both allow the transfer to start.
				if ((reply = SendCommand("STOR " + remotefilename)).Code == 150 || reply.Code == 125)
				{
					// Setup for transfer 
					byte[] buffer = new byte[BUFFERSIZE];
					int read;
					long size = fs.Length;
					long pos = 0;

					// Start reading.
					do
					{
						// The conversions run on the buffer before it is sent, so the remote file
						// holds the converted bytes.
						read = fs.Read(buffer, 0, BUFFERSIZE);
						ConvertBytes(buffer, read); // converting

						dataconn.Write(buffer, 0, read);
						pos += read;

						if (Transfer != null)
						{
							Transfer(this, new FtpTransferEventArgs(FtpTransferDirection.Upload, pos, size));
						}
					} while (read == BUFFERSIZE);

					// The server only sends its final 226 or 250 once the data connection is
					// closed, so it must be closed before ReadReply.
					dataconn.Close();

					if ((reply = ReadReply()).Code != 226 && reply.Code != 250)
					{
						throw new Exception(reply.ToString());
					}
				}
				else
				{
					throw new Exception(reply.ToString());
				}
			}
			finally
			{
				fs.Close();
			}
		}

		/// <summary>
		/// Download of a file on the server to a local file.
		/// </summary>
		/// <param name="remotefilename">Must be full path to the file to be downloaded.</param>
		/// <param name="localfilename">Name of the local file that will be created/overwritten.</param>
		/// <remarks>Overwrites the local file if it already exists.</remarks>
		public void DownloadFile(string remotefilename, string localfilename)
		{
			// Send the file type command.
			SendTransferEncodingCommand();

			// Determine the size of the file.
			long size = GetFileSize(remotefilename);

			// Open the local file for write access.
			FileStream fs = new FileStream(localfilename, FileMode.Create, System.IO.FileAccess.Write, FileShare.None);

			try
			{
				// Prepare the data connection.
				TcpConnection dataconn = CreateDataConnection();

				// Send the RETR command.
				FtpReply reply;
				if ((reply = SendCommand("RETR " + remotefilename)).Code == 150 || reply.Code == 125)
				{
					// Setup transfer.
					byte[] buffer = new byte[BUFFERSIZE];
					long pos = 0;

					// Start download.
					while (pos < size)
					{
						long s = size - pos;
						// Each read asks for at most the remaining bytes, capped at the buffer
						// size. For a 70000-byte file that is 32768, 32768 and then 4464.
						// TcpConnection.Read blocks until the full count has arrived.
						int read = dataconn.Read(buffer, 0, (int)(s < BUFFERSIZE ? s : BUFFERSIZE));
						ConvertBytes(buffer, read); // converting

						fs.Write(buffer, 0, read);
						pos += read;

						if (Transfer != null)
						{
							Transfer(this, new FtpTransferEventArgs(FtpTransferDirection.Download, pos, size));
						}
					}

					// The data connection is closed only after exactly size bytes; if the server
					// sends more, the surplus is never read.
					dataconn.Close();

					// Check that the file was read correctly.
					if ((reply = ReadReply()).Code != 226)
					{
						throw new Exception(reply.ToString());
					}
				}
				else
				{
					throw new Exception(reply.ToString());
				}
			}
			finally
			{
				fs.Close();
			}
		}

		/// <summary>
		/// Removes a file from the current working directory on the server.
		/// </summary>
		/// <param name="filename">The name of the file to remove.</param>
		public void RemoveFile(string filename)
		{
			FtpReply reply;
			if ((reply = SendCommand("DELE " + filename)).Code != 250)
			{
				throw new Exception(reply.ToString());
			}
		}

		/// <summary>
		/// Renames a file on the server.
		/// </summary>
		/// <param name="currentfilename">The file name of the file to rename (may be an entire path).</param>
		/// <param name="newfilename">The new name of the file (should not be an entire path).</param>
		public void RenameFile(string currentfilename, string newfilename)
		{
			FtpReply reply;
			if ((reply = SendCommand("RNFR " + currentfilename)).Code == 350)
			{
				if ((reply = SendCommand("RNTO " + newfilename)).Code != 250)
				{
					throw new Exception(reply.ToString());
				}
			}
			else
			{
				throw new Exception(reply.ToString());
			}
		}

		/// <summary>
		/// Return the size of a file.
		/// </summary>
		/// <param name="filename">Full path required.</param>
		/// <returns>The file size of the file.</returns>
		public long GetFileSize(string filename)
		{
			FtpReply reply;
			if ((reply = SendCommand("SIZE " + filename)).Code == 213)
			{
				// The text after the code must be a bare integer, otherwise long.Parse throws.
				return long.Parse(reply.Message);
			}
			else
			{
				throw new Exception(reply.ToString());
			}
		}

		/// <summary>
		/// Return a list of the files in the current working directory on the server.
		/// </summary>
		/// <param name="mask"></param>
		/// <returns></returns>
		public FtpFileInfo[] GetFileList(string mask)
		{
			// Force transfer encoding to ASCII for directory listings.
			SendCommand("TYPE A");

			// Prepare the data connection.
			TcpConnection dataconn = CreateDataConnection();

			// Send the LIST command.
			FtpReply reply;
			// An empty mask sends a bare LIST, with no trailing space.
			if ((reply = SendCommand("LIST" + (mask != "" ? " " + mask : ""))).Code == 150 || reply.Code == 125)
			{
				// List the files and directories.
				List<FtpFileInfo> files = new List<FtpFileInfo>();
				// Wait till some data is available
				for(int i=0; !dataconn.DataAvailable && i<20; i++)
					Thread.Sleep(100);
				// Read until the server closes the data connection, which ends the listing.
				StreamReader reader = new StreamReader(dataconn.Stream, dataconn.Encoding);
				string s;
				while ((s = reader.ReadLine()) != null)
				{
					if(!String.IsNullOrEmpty(s))
						files.Add(new FtpFileInfo(s));
				}
				dataconn.Close();
				// Read the final reply.
				if ((reply = ReadReply()).Code != 226)
				{
					throw new Exception(reply.ToString());
				}
				else
					return files.ToArray();
			}
			else
			{
				dataconn.Close();
				throw new Exception(reply.ToString());
			}
		}

		/// <summary>
		/// Return a list of the files in the current working directory on the server.
		/// </summary>
		/// <returns></returns>
		public FtpFileInfo[] GetFileList()
		{
			return GetFileList("");
		}

		/// <summary>
		/// Changes the current working directory on the server.
		/// </summary>
		/// <param name="path">A valid path on the server that will become the new current working directory.</param>
		/// <remarks>Will work both with relative and full paths.</remarks>
		public void ChangeDirectory(string path)
		{
			FtpReply reply;
			if ((reply = SendCommand("CWD " + path)).Code == 250)
			{
				try
				{
					// If the CWD reply text carries no quoted or slash path, a PWD round trip
					// finds the new directory instead.
					currentdirectory = ExtractDirectory(reply.Message);
				}
				catch
				{
					currentdirectory = GetCurrentDirectory();
				}
			}
			else
			{
				throw new Exception(reply.ToString());
			}
		}

		/// <summary>
		/// Changes to the directory place 1 level up from the current working directory.
		/// </summary>
		public void ChangeDirectoryUp()
		{
			FtpReply reply;
			// CDUP is accepted with either 200 or 250, since both codes mean success for this
			// command.
			if ((reply = SendCommand("CDUP")).Code == 250 || reply.Code == 200)
			{
				try
				{
					currentdirectory = ExtractDirectory(reply.Message);
				}
				catch
				{
					currentdirectory = GetCurrentDirectory();
				}
			}
			else
			{
				throw new Exception(reply.ToString());
			}
		}

		/// <summary>
		/// Create a new directory in the current working directory on the server.
		/// </summary>
		/// <param name="path">Name of the directory (not a path).</param>
		public void CreateDirectory(string path)
		{
			FtpReply reply;
			if ((reply = SendCommand("MKD " + path)).Code != 257)
			{
				throw new Exception(reply.ToString());
			}
		}

		/// <summary>
		/// Remove a directory in the current working directory on the server.
		/// </summary>
		/// <param name="path">Name of the directory (not a path).</param>
		public void RemoveDirectory(string path)
		{
			FtpReply reply;
			if ((reply = SendCommand("RMD " + path)).Code != 250)
			{
				throw new Exception(reply.ToString());
			}
		}

		/// <summary>
		/// Send a command and return a response.
		/// Will reconnect if lost and retry.
		/// </summary>
		/// <param name="command">The combined sub-commands or command.</param>
		/// <returns>The response from the server.</returns>
		private FtpReply SendCommand(string command)
		{
			try
			{
				conn.WriteLine(command);
			}
			catch
			{
				// A failed write is retried only when the socket reports it is disconnected;
				// otherwise the failure is ignored and a reply is still awaited.
				if (!client.Connected)
				{
					// might have lost connection - now implicit reconnect
					string olddir = currentdirectory;
					// Connect itself sends commands through here, and ChangeDirectory then
					// restores the directory that was current before the reconnect.
					Connect();
					ChangeDirectory(olddir);
					// and retry
					conn.WriteLine(command);
				}
			}

			if (Command != null)
			{
				// hide password
				Command(this, new FtpCommandEventArgs(FtpCommandEventType.Request, command.StartsWith("PASS ") ? "PASS [HIDDEN]" : command));
			}

			return ReadReply();
		}

		/// <summary>
		/// Read a reply from the server.
		/// </summary>
		/// <returns></returns>
		private FtpReply ReadReply()
		{
			// Collect all the lines. 
			List<string> lines = new List<string>();
			string line;
			do
			{
				line = conn.ReadLine();

				lines.Add(line);

				if (Command != null)
				{
					Command(this, new FtpCommandEventArgs(FtpCommandEventType.Reply, line));
				}
			}
			while (!IsValidReply(line));

			// return the last line since it should contain the return code.
			if (lines.Count > 0)
			{
				// Only the final line is parsed into the reply; the earlier lines are passed to
				// the Command event only.
				return new FtpReply(lines[lines.Count - 1]);
			}
			else
			{
				throw new Exception("No data.");
			}
		}

		/// <summary>
		/// A valid reply is a three digit number followed by a space.
		/// </summary>
		/// <param name="line"></param>
		/// <returns></returns>
		private bool IsValidReply(string line)
		{
			// Lines of three characters or fewer fail the length check before any index or
			// substring is taken.
			return line.Length > 3 && line[3] == ' ' && Function.IsNumeric(line.Substring(0, 3));
		}

		/// <summary>
		/// Create the data connection.
		/// </summary>
		/// <returns></returns>
		private TcpConnection CreateDataConnection()
		{
			FtpReply reply;
			if ((reply = SendCommand("PASV")).Code == 227)
			{
				// Find the opening and closing braces in the message.
				int start = reply.Message.IndexOf('(');
				int end = reply.Message.IndexOf(')');

				if (start >= 0 && end > start)
				{
					// Extract the IP address and port information.
					string[] octets = reply.Message.Substring(start + 1, end - start - 1).Split(',');
					byte[] data = new byte[6];
					for (int i = 0; i < 6; i++)
					{
						data[i] = byte.Parse(octets[i]);
					}
					// BitConverter reads the first four bytes in machine byte order, and
					// IPAddress(long) takes them in that same order, so h1..h4 map to the address
					// in order on little-endian hosts.
					IPAddress ip = new IPAddress(BitConverter.ToUInt32(data, 0)); 
					// The port is high byte times 256 plus low byte. For example, 19,137 gives
					// 19*256+137 = 4999.
					int dataPort = (data[4] << 8) + data[5];

					// Return the connection to the server on the specified IP address and port.
					return new TcpConnection(new TcpClient(ip.ToString(), dataPort));
				}
				else
				{
					throw new Exception("Invalid reply from server.");
				}
			}
			else
			{
				throw new Exception(reply.ToString());
			}
		}

		/// <summary>
		/// Extracts a directory info from a 'quoted' string.
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private static string ExtractDirectory(string data)
		{
			// First try to find the entity between two " using IndexOf
			int first = data.IndexOf('"');
			if(first>=0)
			{
				// The string is passed starting at the first quote, so UnQuote sees the opening
				// quote first.
				string substring = data.Substring(first);
					return Function.UnQuote(ref substring, '"');
			}
			else
			{
				// Else, some servers respond with an unquoted path
				first = data.IndexOf('/');
				if(first>=0)
				{
					// An unquoted reply is taken to hold the path from the first slash to the end
					// of the text.
					return data.Substring(first);
				}
			}
			throw new Exception("Invalid directory description: " + data);
		}

		/// <summary>
		/// Send a file transfere type command.
		/// </summary>
		private void SendTransferEncodingCommand()
		{
			// Any other encoding value sends no TYPE command, and the server's current type stays
			// in effect.
			switch(transferencoding)
			{
				case FtpTransferEncoding.Binary:
					SendCommand("TYPE I");
					break;

				case FtpTransferEncoding.Ascii:
					SendCommand("TYPE A");
					break;
			}
		}

		/// <summary>
		/// Convert the bytes that has to be converted (ex. 0x0A on non-Unix server)
		/// </summary>
		/// <param name="buffer"></param>
		/// <param name="length"></param>
		private void ConvertBytes(byte[] buffer, int length)
		{
			if(byteconvertions.Count>0)
			{
				// Every conversion is checked against the byte in turn, so chained rules such as
				// A->B followed by B->C turn A into C.
				for(int i = 0; i < length; i++)
					foreach(ByteConvertion convertion in byteconvertions)
						if(buffer[i]==convertion.From)
							buffer[i]=convertion.To;
			}
		}

		/// <summary>
		/// Return the current working directory on the server.
		/// </summary>
		/// <returns></returns>
		private string GetCurrentDirectory()
		{
			FtpReply reply;
			if ((reply = SendCommand("PWD")).Code == 257)
			{
				return ExtractDirectory(reply.Message);
			}
			else
			{
				throw new Exception(reply.ToString());
			}
		}

		#region Properties

		/// <summary>
		/// Sets the name of the FTP server (ex. server.domain.com or 127.0.0.1). 
		/// </summary>
		public string Server
		{
			get
			{
				return server;
			}

			set
			{
				server = value;
			}
		}

		/// <summary>
		/// The user name to login with.
		/// </summary>
		public string User
		{
			get
			{
				return user;
			}

			set
			{
				user = value;
			}
		}

		/// <summary>
		/// The password to login with.
		/// </summary>
		public string Password
		{
			get
			{
				return password;
			}

			set
			{
				password = value;
			}
		}

		/// <summary>
		/// Read-only property for the opening message from the server.
		/// </summary>
		public string SystemDescription
		{
			get
			{
				return systemdescription;
			}
		}

		/// <summary>
		/// Read-only property to figure out where the current working directory is located at.
		/// </summary>
		public string CurrentDirectory
		{
			get
			{
				return currentdirectory;
			}
		}

		/// <summary>
		/// The transfere types (ASCII/Text or Binary) that the files will be trasfered in.
		/// </summary>
		public FtpTransferEncoding TransferEncoding
		{
			get
			{
				return transferencoding;
			}

			set
			{
				transferencoding = value;
			}
		}

		/// <summary>
		/// Holds a collection of ByteConvertions that will convert bytes during download/uploads (such as converting the 0x0A byte on some servers).
		/// </summary>
		public ByteConvertionCollection ByteConvertions
		{
			get
			{
				return byteconvertions;
			}
		}
		#endregion
	}
}
