using System;
using System.IO;
using System.Collections.Generic;

namespace Syvidex.Net
{
	/// <summary>
	/// A FTP replay wrapped and decoded from its ASCII format (the code/statement)
	/// </summary>
	public class FtpReply
	{
		private int code;
		private string message;

		/// <summary>
		/// Initializer.
		/// </summary>
		/// <param name="data"></param>
		public FtpReply(string data)
		{
			// The input must be at least four characters long; ReadReply only passes lines that
			// IsValidReply has accepted.
			code = int.Parse(data.Substring(0, 3)); // Three digits
			message = data.Substring(4); // Everything after the space
		}

		/// <summary>
		/// Resulting code and message from the server.
		/// </summary>
		/// <returns>A string that represents the reply.</returns>
		public override string ToString()
		{
			return code.ToString() + " " + message;
		}

		/// <summary>
		/// The return code associated with the reply.
		/// </summary>
		public int Code
		{
			get
			{
				return code;
			}
		}

		/// <summary>
		/// The descriptive reply from the server.
		/// </summary>
		public string Message
		{
			get
			{
				return message;
			}
		}
	}

	#region Eventhandler classes

	/// <summary>
	/// Holds a command sent to the server or a reply read from it.
	/// </summary>
	public class FtpCommandEventArgs
	{
		private FtpCommandEventType type;
		private string data;

		/// <summary>
		/// Initializer.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="data"></param>
		public FtpCommandEventArgs(FtpCommandEventType type, string data)
		{
			this.type = type;
			this.data = data;
		}

		/// <summary>
		/// Is it a request or a response.
		/// </summary>
		public FtpCommandEventType Type
		{
			get
			{
				return type;
			}
		}

		/// <summary>
		/// Is the details.
		/// </summary>
		public string Data
		{
			get
			{
				return data;
			}
		}
	}

	/// <summary>
	/// A simple class that takes the transfer size and position and calculates a progress in percent.
	/// Also, it will used for indicating the transfere direction.
	/// </summary>
	public class FtpTransferEventArgs
	{
		private FtpTransferDirection direction;
		private long position;
		private long size;
		private bool cancel;

		/// <summary>
		/// Initializer.
		/// </summary>
		/// <param name="direction"></param>
		/// <param name="position"></param>
		/// <param name="size"></param>
		public FtpTransferEventArgs(FtpTransferDirection direction, long position, long size)
		{
			this.direction = direction;
			this.position = position;
			this.size = size;
		}

		/// <summary>
		/// Indicates the direction.
		/// </summary>
		public FtpTransferDirection Direction
		{
			get
			{
				return direction;
			}
		}

		/// <summary>
		/// The number of bytes that have transfered between the client and server.
		/// </summary>
		public long Position
		{
			get
			{
				return position;
			}
		}

		/// <summary>
		/// The size of the file being transfered.
		/// </summary>
		public long Size
		{
			get
			{
				return size;
			}
		}

		/// <summary>
		/// Calculates the percentage of the total file size that have been transfered.
		/// </summary>
		public int Percent
		{
			get
			{
				// The multiplication is done in long before dividing, so large files do not
				// overflow. A size of 0 reports 100. For example, 100*16384/65536
				// = 25.
				return size == 0 ? 100 : (int)(100 * position / size);
			}
		}

		/// <summary>
		/// Set to true to cancel the operation.
		/// </summary>
		public bool Cancel
		{
			get
			{
				return cancel;
			}

			set
			{
				cancel = value;
			}
		}
	}

	/// <summary>
	/// Responsible for list, retrieving and informing a user of the files on FTP server.
	/// Decodes the LIST information rerived from the server.
	/// </summary>
	public class FtpFileInfo
	{
		/// <summary>
		/// The raw input from the server.
		/// </summary>
		private string data;

		/// <summary>
		/// The name of the file.
		/// </summary>
		private string name = "";

		/// <summary>
		/// The file type (a file or a directory/folder).
		/// </summary>
		private FtpFileType type;

		/// <summary>
		/// The size of the file.
		/// </summary>
		private long size;

		/// <summary>
		/// If the entry is a link (Unix only), this will point to the file. Used in combination with "->".
		/// </summary>
		private string link = "";

		/// <summary>
		/// The last modification time of the remote file.
		/// </summary>
		private DateTime date = new DateTime(0);

		/// <summary>
		/// Used while parsing the Unix month format.
		/// </summary>
		private List<string> months;

		/// <summary>
		/// Initalizer.
		/// </summary>
		/// <param name="data"></param>
		public FtpFileInfo(string data)
		{
			if(String.IsNullOrEmpty(data))
				throw new Exception("Invalid file entry.");
			
			this.data = data;

			months = new List<string>();
			months.Add("Jan");
			months.Add("Feb");
			months.Add("Mar");
			months.Add("Apr");
			months.Add("May");
			months.Add("Jun");
			months.Add("Jul");
			months.Add("Aug");
			months.Add("Sep");
			months.Add("Oct");
			months.Add("Nov");
			months.Add("Dec");

			// Unix entries start with a type character and have a space after the ten permission
			// characters. Windows entries start with "MM-DD-YY ". The Unix test is tried first.
			if (data.Length > 11 && data[10] == ' ' && (data[0] == '-' || data[0] == 'd' || data[0] == 'l')) // Work out if the directory is a Unix or Windows format.
			{
				ParseUnixFileInfo(data); // Unix
			}
			else if (data.Length > 9 && data[8] == ' ' && data[2] == '-' && data[5] == '-')
			{
				ParseWindowsFileInfo(data); // Windows
			}
			else if (data.Contains("*FILE") || data.Contains("*MEM"))
			{
				ParseAs400FileInfo(data); //IBM AS400
			}
			else
			{
				throw new Exception("Invalid file entry (" + data + ").");
			}
		}

		/// <summary>
		/// Parses a Unix format list entry.
		/// </summary>
		/// <param name="data">The raw string from the server.</param>
		private void ParseUnixFileInfo(string data)
		{
			// The month search skips the variable-width owner, group and size columns. If no month
			// is found, -1 is returned and the substring below starts at index 0.
			int offset = FindMonth(data);

			// The 12 characters after the month's leading space hold "Mon DD HH:MM" or "Mon DD
			// YYYY". Collapsing the double space leaves exactly three tokens.
			StringTokenizer parser = new StringTokenizer(data.Substring(offset + 1, 12).Replace("  ", " "), " ");
			string month = parser.GetNext();
			int ordinalmonth = (months.IndexOf(month) + 1);

			int day = int.Parse(parser.GetNext());
			string yearOrTime = parser.GetNext();
			int hours = 0;
			int minutes = 0;
			// Entries that show a time instead of a year are assumed to be from the current year,
			// so recent files near new year get the wrong year.
			int year = DateTime.Now.Year;

			if (yearOrTime.IndexOf(':') >= 0)
			{
				string[] times = yearOrTime.Split(new char[] { ':' });

				hours = int.Parse(times[0]);
				minutes = int.Parse(times[1]);
			}
			else
			{
				year = int.Parse(yearOrTime);
			}

			date = new DateTime(year, ordinalmonth, day, hours, minutes, 0);

			// Extract the name
			int anchor = offset + 1 + 12 + 1;

			int end = data.IndexOf(" -> ", anchor);
			if (end >= 0)
			{
				// This is a link
				name = data.Substring(anchor, end - anchor);
				link = data.Substring(end + 4);
			}
			else
			{
				name = data.Substring(anchor);
			}

			// Extract the file size
			int start = -1;
			// The size is the token that ends right before the month's leading space, so the scan
			// runs backwards to the previous space.
			for (int i = offset - 1; i > -1; i--)
			{
				if (data[i] == ' ')
				{
					start = i;
					break;
				}
			}

			if (start >= 0)
			{
				size = long.Parse(data.Substring(start + 1, offset - start - 1));
			}

			switch (data[0])
			{
				case '-':
					type = FtpFileType.File;
					break;

				case 'd':
					type = FtpFileType.Directory;
					break;

				case 'l':
					type = FtpFileType.Link;
					break;
			}
		}

		/// <summary>
		/// Parses a Windows format file info entry.
		/// </summary>
		/// <param name="data">The raw string from the server.</param>
		private void ParseWindowsFileInfo(string data)
		{
			int month = System.Convert.ToInt32(data.Substring(0, 2));
			int day = System.Convert.ToInt32(data.Substring(3, 2));
			int year = System.Convert.ToInt32(data.Substring(6, 2));
			int hours = System.Convert.ToInt32(data.Substring(10, 2));
			int minutes = System.Convert.ToInt32(data.Substring(13, 2));

			// Two-digit years below 80 map to 20xx; 80 and above map to 19xx.
			if (year < 80)
			{
				year += 2000;
			}
			else
			{
				year += 1900;
			}

			// This is a 12-hour clock: 12 AM becomes 0 and 1-11 PM become 13-23.
			if (data.Substring(15, 2) == "PM")
			{
				if (hours < 12)
				{
					hours += 12;
				}
			}
			else if (hours == 12)
			{
				hours = 0;
			}

			date = new DateTime(year, month, day, hours, minutes, 0);

			// Columns 18-37 hold either "<DIR>" or a right-aligned size; the name starts at column
			// 39.
			string info = data.Substring(18, 20).Trim();

			if (info == "<DIR>")
			{
				type = FtpFileType.Directory;
			}
			else
			{
				type = FtpFileType.File;
				// Sizes go through Convert.ToInt64, so large Windows entries fit.
				size = System.Convert.ToInt64(info);
			}

			name = data.Substring(39);
		}

		/// <summary>
		/// Parses a AS 400 (IBM Application Server) format file info entry.
		/// </summary>
		/// <param name="data">The raw string from the server.</param>
		private void ParseAs400FileInfo(string data)
		{
			if (data.Contains("*FILE"))
			{
				string[] dataArray = data.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				string[] date=dataArray[2].Split(new char[]{'.'});
				string[] time=dataArray[3].Split(new char[]{'.'});
				type = FtpFileType.File;
				// This assumes whitespace-separated fields: 1 is the size and 5 is the name. The
				// date and time fields are split but not used, so Date stays at its default.
				size = Convert.ToInt32(dataArray[1]);
				name = dataArray[5];
			}
			else
			{
				type = FtpFileType.None; // Not found anything in the as400 manual
			}
		}

		/// <summary>
		/// Because not all Unix FTP servers give a time stamp in the listing, searches for the index of a month name.
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private int FindMonth(string data)
		{
			int i = -1;

			for (int n = 0; n < months.Count; n++)
			{
				int j = data.IndexOf(" " + months[n] + " "); // Find the index of the month
				if (j >= 0 && (i < 0 || j < i))
					i = j;
			}

			return i;
		}

		/// <summary>
		/// Returns the contents of Data.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return data;
		}

		#region Properties

		/// <summary>
		/// The name of the file.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// The file type (a file or a directory/folder).
		/// </summary>
		public FtpFileType Type
		{
			get
			{
				return type;
			}
		}

		/// <summary>
		/// The last modification time of the remote file.
		/// </summary>
		public DateTime Date
		{
			get
			{
				return date;
			}
		}

		/// <summary>
		/// The size of the file.
		/// </summary>
		public long Size
		{
			get
			{
				return size;
			}
		}

		/// <summary>
		/// If the entry is a link (Unix only), this will point to the file. Used in combination with "->".
		/// </summary>
		public string Link
		{
			get
			{
				return link;
			}
		}
		#endregion
	}
	#endregion
}
