/*
 * Wraps an assignable Stream with blocking helpers that read and write raw bytes, strings, lines
 * and integers, using the machine byte order that BitConverter uses. Typed reads go through
 * ReadBuffer, which demands that Read fill the whole request. Typed writes go through
 * Write(byte[], int, int). An IOException from the stream raises ConnectionLost if anyone has
 * subscribed, and is rethrown otherwise. Text conversion uses the assigned Encoding, which is
 * Encoding.Default unless one is given.
 */
using System;
using System.Text;
using System.IO;

namespace Syvidex.IO
{
    public class Connection : IConnection
    {
        /// <summary>
        /// When this event has subscribers, IOExceptions in Read and Write are reported through it
        /// instead of propagating.
        /// </summary>
        public event EventHandler ConnectionLost;

        public Connection(Stream stream, Encoding encoding)
        {
            this.stream = stream;
            this.encoding = encoding;
        }

        public Connection(Stream stream) : this(stream, Encoding.Default)
        {
        }

        /// <summary>
        /// Leaves the stream unset; Read, Write and ReadLine throw InvalidOperationException until
        /// Stream is assigned.
        /// </summary>
        public Connection() : this(null, Encoding.Default)
        {
        }

        #region Methods

        public virtual void Close()
        {
            if (this.stream != null)
                this.stream.Close();
        }

        #region IConnection Members

        public Stream Stream
        {
            get { return stream; }
            set { stream = value; }
        }

        public Encoding Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }

        /// <summary>
        /// Delegates to the stream, so Stream must be assigned first.
        /// </summary>
        public int ReadTimeout
        {
            get { return this.stream.ReadTimeout; }
            set { this.stream.ReadTimeout = value; }
        }

        public int WriteTimeout
        {
            get { return this.stream.WriteTimeout; }
            set { this.stream.WriteTimeout = value; }
        }

        public bool DataAvailable
        {
            get { return false; }
        }

        #region Read Methods

        /// <summary>
        /// Calls Stream.Read repeatedly until size bytes are copied or the stream reports its end
        /// by returning 0. For size 8, chunks of 5 then 3 return 8, while 5 then end of stream
        /// returns 5. After ConnectionLost is raised, the method returns 0 even if some bytes were
        /// already copied.
        /// </summary>
        public int Read(byte[] buffer, int offset, int size)
        {
            if (this.stream == null)
                throw new InvalidOperationException("No stream is assigned");

            if (!this.stream.CanRead)
                throw new InvalidOperationException("Can't read from the assigned stream.");

            if (size < 0)
                throw new ArgumentException("The Size parameter can't be less than zero.");

            if (size == 0)
                return 0;

            int count = 0;

            while (count < size)
            {
                try
                {
                    int read = stream.Read(buffer, offset + count, size - count);

                    if (read == 0)
                        break;

                    count += read;
                }
                catch (IOException)
                {
                    if (this.ConnectionLost != null)
                    {
                        ConnectionLost(this, new EventArgs());
                        return 0;
                    }
                    else
                        throw;
                }
            }

            return count;
        }

        [Obsolete("Use Connection.Read(Byte[],Int32,Int32)")]
        public int ReadBuffer(byte[] buffer, int len)
        {
            return this.Read(buffer, 0, len);
        }

        /// <summary>
        /// Requires exactly len bytes. A short read, including the 0 returned after ConnectionLost,
        /// ends in EndOfStreamException.
        /// </summary>
        public byte[] ReadBuffer(int len)
        {
            byte[] buffer = new byte[len];
            if (this.Read(buffer, 0, len) < len)
                throw new EndOfStreamException();
            return buffer;
        }

        /// <summary>
        /// len counts characters. Single-byte encodings read exactly len bytes; all other encodings
        /// are decoded byte by byte in ReadChars.
        /// </summary>
        public string ReadString(int len)
        {
            if (encoding == null)
                throw new InvalidOperationException("No encoding is assigned.");

            if (len > 0)
            {
                if (!encoding.IsSingleByte)
                    return ReadChars(len);

                return encoding.GetString(ReadBuffer(len), 0, len);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Feeds one byte at a time to a stateful Decoder, so a multi-byte character appears only
        /// when its last byte arrives. For "é" in UTF-8 (C3 A9), the first call yields 0 chars and
        /// the second yields 1. The loop stops once at least len chars exist, so a byte that
        /// completes a surrogate pair can make the result one char longer than len.
        /// </summary>
        private string ReadChars(int len)
        {
            Decoder decoder = encoding.GetDecoder();
            StringBuilder sb = new StringBuilder(len);
            // GetMaxCharCount(1) sizes the buffer for the most chars that a single byte can flush
            // from the decoder.
            char[] chars = new char[encoding.GetMaxCharCount(1)];
            while (sb.Length < len)
            {
                int n = decoder.GetChars(ReadBuffer(1), 0, 1, chars, 0);
                sb.Append(chars, 0, n);
            }
            return sb.ToString();
        }

        public byte ReadByte()
        {
            return ReadBuffer(1)[0];
        }
	    
        [Obsolete("Use Connection.ReadBoolean()")]
        public bool ReadBool()
        {
            return ReadBoolean();
        }

        public bool ReadBoolean()
        {
            return ReadBuffer(1)[0] > 0;
        }

        /// <summary>
        /// Goes through ReadString, so one character may consume several bytes under a multi-byte
        /// encoding.
        /// </summary>
        public char ReadChar()
        {
            return ReadString(1)[0];
        }

        /// <summary>
        /// Two bytes interpreted in machine byte order by BitConverter, which matches Write(short).
        /// </summary>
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
        /// Reads byte by byte so that nothing past the newline is consumed. "ab\r\n" returns "ab",
        /// and a final line without '\n' is returned as it is. Only a '\r' directly before the '\n'
        /// is removed. Null is returned only when the stream was already at its end.
        /// </summary>
        public string ReadLine()
        {
            if (stream == null)
                throw new InvalidOperationException("No stream is assigned.");

            if (encoding == null)
                throw new InvalidOperationException("No encoding is assigned.");

            if (!stream.CanRead)
                throw new InvalidOperationException("Can't read from the stream.");

            Decoder decoder = this.encoding.GetDecoder();
            StringBuilder sb = new StringBuilder();
            char[] chars = new char[this.encoding.GetMaxCharCount(1)];
            byte[] one = new byte[1];
            bool any = false;
            // Read returns 0 at the end of the stream or after ConnectionLost, and either ends the
            // loop.
            while (this.Read(one, 0, 1) == 1)
            {
                any = true;
                int n = decoder.GetChars(one, 0, 1, chars, 0);
                for (int i = 0; i < n; i++)
                {
                    if (chars[i] == '\n')
                    {
                        if (sb.Length > 0 && sb[sb.Length - 1] == '\r')
                            sb.Length--;
                        return sb.ToString();
                    }
                    sb.Append(chars[i]);
                }
            }
            return any ? sb.ToString() : null;
        }

        #endregion

        #region Write Methods

        /// <summary>
        /// A single call with no loop, since Stream.Write either writes the whole range or throws.
        /// </summary>
        public void Write(byte[] buffer, int offset, int size)
        {
            if (this.stream == null)
                throw new InvalidOperationException("No stream is assigned.");

            if (!this.stream.CanWrite)
                throw new InvalidOperationException("Can't read from the assigned stream.");

            if (size < 0)
                throw new ArgumentException("The Size parameter can't be less than zero.");

            if (size == 0)
                return;

            try
            {
                this.stream.Write(buffer, offset, size);
            }
            catch (IOException)
            {
                // With a subscriber, the failure is reported through the event and this write
                // returns normally.
                if (ConnectionLost != null)
                    ConnectionLost(this, new EventArgs());
                else
                    throw;
            }
        }

        [Obsolete("Use Connection.Write(Byte[],Int32,Int32)")]
        public void WriteBuffer(byte[] buffer, int offset, int size)
        {
            Write(buffer, offset, size);
        }

        [Obsolete("Use Connection.Write(Byte[])")]
        public void WriteBuffer(byte[] buffer)
        {
            Write(buffer, 0, buffer.Length);
        }

        public void Write(byte[] buffer)
        {
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Writes the encoded bytes with no length prefix, so the reader must know the byte count
        /// or rely on a line terminator.
        /// </summary>
        public void Write(string value)
        {
            if (this.encoding == null)
                throw new InvalidOperationException("No encoding is assigned.");

            Write(this.encoding.GetBytes(value));
        }

        public void Write(char value)
        {
            Write(value.ToString());
        }

        public void Write(byte value)
        {
            Write(new byte[] { value });
        }

        /// <summary>
        /// BitConverter writes one byte for a bool. ReadBoolean reads it back and treats any
        /// nonzero byte as true.
        /// </summary>
        public void Write(bool value)
        {
            Write(BitConverter.GetBytes(value));
        }

        public void Write(short value)
        {
            Write(BitConverter.GetBytes(value));
        }

        public void Write(ushort value)
        {
            Write(BitConverter.GetBytes(value));
        }

        public void Write(int value)
        {
            Write(BitConverter.GetBytes(value));
        }

        public void Write(uint value)
        {
            Write(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Appends CR LF; ReadLine accepts this and drops the '\r'.
        /// </summary>
        public void WriteLine(string value)
        {
            this.Write(value + "\r\n");
        }

        #endregion

        #endregion
        #endregion

        #region Variables

        private Stream stream;
        private Encoding encoding;

        #endregion
    }
}
