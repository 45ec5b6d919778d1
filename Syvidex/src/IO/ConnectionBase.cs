/*
 * Abstract connection in which subclasses supply only Read and Write over byte ranges, and every
 * typed read and write here is built on those two. Text is limited to single-byte encodings or
 * UTF-16 little endian (Encoding.Unicode), which lets ReadString compute a fixed byte count per
 * character. Timeouts and DataAvailable are inert defaults for subclasses to override.
 */
using System;
using System.Text;

namespace Syvidex.IO
{
	/// <summary>
	/// Provides a base implementation of the <see cref="IConnection"/> interface.
	/// </summary>
	/// <seealso cref="IConnection"/>
	public abstract class ConnectionBase : IConnection
	{
		#region Read
        public abstract int Read(byte[] buffer,int offset,int size);

		/// <summary>
		/// Allocates size bytes and fills them with a single Read call.
		/// </summary>
		public byte[] ReadBuffer(int size)
		{
			byte[] buffer = new byte[size];
			Read(buffer, 0, size);
			return buffer;
		}

		public byte ReadByte()
		{
			return ReadBuffer(1)[0];
		}

		public bool ReadBoolean()
		{
			return ReadBuffer(1)[0] > 0;
		}

		public char ReadChar()
		{
			return ReadString(1)[0];
		}

		public Int16 ReadInt16()
		{
			return BitConverter.ToInt16(ReadBuffer(2), 0);
		}

		public UInt16 ReadUInt16()
		{
			return BitConverter.ToUInt16(ReadBuffer(2), 0);
		}

		public Int32 ReadInt32()
		{
			return BitConverter.ToInt32(ReadBuffer(4), 0);
		}

		public UInt32 ReadUInt32()
		{
			return BitConverter.ToUInt32(ReadBuffer(4), 0);
		}

		/// <summary>
		/// length is in characters. Single-byte encodings read length bytes and UTF-16 reads two
		/// per char, so ReadString(3) reads 6 bytes. Any other encoding throws.
		/// </summary>
		public string ReadString(int length)
		{
            int size;

            if (this.Encoding.IsSingleByte)
                size = length;
            else if (this.Encoding == Encoding.Unicode)
                size = length * 2;
            else
                throw new InvalidOperationException("The specified encoding can't be used for string read operations.");

			return Encoding.GetString(ReadBuffer(size));
		}

		/// <summary>
		/// Reads one character at a time until '\n'. Every '\r' is dropped wherever it appears, and
		/// the terminator is not included in the result.
		/// </summary>
		public virtual string ReadLine()
		{
			StringBuilder sb = new StringBuilder(1024);

			while (true)
			{
				char c = ReadString(1)[0];

				if (c == '\n')
					break;
				else if (c != '\r')
					sb.Append(c);
			}

			return sb.ToString();
		}
		#endregion

		#region Write
        public abstract void Write(byte[] buffer, int offset, int size);

		public void Write(byte[] buffer)
		{
			Write(buffer, 0, buffer.Length);
		}

		public void Write(char value)
		{
			Write(value.ToString());
		}

		public void Write(byte value)
		{
			Write(new byte[] { value });
		}

		public void Write(bool value)
		{
			Write(BitConverter.GetBytes(value));
		}

		public void Write(Int16 value)
		{
			Write(BitConverter.GetBytes(value));
		}

		public void Write(UInt16 value)
		{
			Write(BitConverter.GetBytes(value));
		}

		public void Write(Int32 value)
		{
			Write(BitConverter.GetBytes(value));
		}

		public void Write(UInt32 value)
		{
			Write(BitConverter.GetBytes(value));
		}

		public void Write(string value)
		{
			Write(Encoding.GetBytes(value));
		}

		public void WriteLine(string value)
		{
			Write(value + __newline);
		}
		#endregion

        #region Properties
        /// <summary>
        /// Uses Latin1 when the system default encoding is multi-byte, so the single-byte-or-UTF-16
        /// rule holds from the first use.
        /// </summary>
        private Encoding __encoding = Encoding.Default.IsSingleByte ? Encoding.Default : Encoding.Latin1;
        public virtual Encoding Encoding
        {
            get { return __encoding; }
            // Accepts only single-byte encodings or Encoding.Unicode; anything else throws
            // InvalidOperationException.
            set
            {
                if (value.IsSingleByte || value == Encoding.Unicode)
                    __encoding = value;
                else
                    throw new InvalidOperationException("The encoding " + value + " is not supported in this context.");
            }
        }

        /// <summary>
        /// Terminator that WriteLine appends; defaults to CR LF.
        /// </summary>
        private string __newline = "\r\n";
        public string NewLine
        {
            get { return __newline; }
            set { __newline = value; }
        }

        public virtual int ReadTimeout
        {
            get { return 0; }
            set { }
        }

        public virtual int WriteTimeout
        {
            get { return 0; }
            set { }
        }

        public virtual bool DataAvailable
        {
            get { return false; }
        }
        #endregion
    }
}
