using System;
using System.IO;

namespace Syvidex.Data.Directory
{
	/// <summary>
	/// A file read and written in fixed-size pages. Length and Seek count in pages; Read and Write
	/// move to the next page.
	/// </summary>
	public class PageStream : IDisposable
	{
		private readonly FileStream stream;
		private readonly int pageSize;

		public PageStream(string path, int pageSize, bool create, bool readOnly)
		{
			this.pageSize = pageSize;
			this.stream = new FileStream(path, create ? FileMode.OpenOrCreate : FileMode.Open,
				readOnly ? FileAccess.Read : FileAccess.ReadWrite, readOnly ? FileShare.Read : FileShare.None);
		}

		/// <summary>
		/// Gets the number of pages in the file.
		/// </summary>
		public long Length
		{
			get { return (stream.Length + pageSize - 1) / pageSize; }
		}

		public void Seek(long page)
		{
			stream.Position = page * pageSize;
		}

		/// <summary>
		/// Reads the current page; past the end of the file the rest of the page is zeros.
		/// </summary>
		public byte[] Read()
		{
			byte[] buffer = new byte[pageSize];
			int read = 0, n;
			while (read < pageSize && (n = stream.Read(buffer, read, pageSize - read)) > 0)
				read += n;
			return buffer;
		}

		/// <summary>
		/// Writes one page at the current page; a shorter buffer is padded with zeros.
		/// </summary>
		public void Write(byte[] buffer)
		{
			byte[] page = new byte[pageSize];
			Array.Copy(buffer, page, Math.Min(buffer.Length, pageSize));
			stream.Write(page, 0, pageSize);
		}

		public void Dispose()
		{
			stream.Dispose();
		}
	}
}
