/*
 * Byte-stream connection with read and write timeouts, a data-available check and an Encoding. It
 * offers matching read and write members for raw buffers, strings, lines and primitive values, and
 * Read and Write take an offset and size within a caller's buffer.
 */
using System.Text;

namespace Syvidex.IO
{
	public interface IConnection
	{
		int ReadTimeout { get; set; }
		int WriteTimeout { get; set; }

		bool DataAvailable { get; }
		Encoding Encoding { get; set; }

		int Read(byte[] buffer, int offset, int size);
		void Write(byte[] buffer, int offset, int size);

		byte[] ReadBuffer(int size);
		string ReadString(int length);
		string ReadLine();

		byte ReadByte();
		bool ReadBoolean();
		char ReadChar();
		short ReadInt16();
		ushort ReadUInt16();
		int ReadInt32();
		uint ReadUInt32();

		void Write(byte[] buffer);
		void Write(string value);
		void Write(char value);
		void Write(byte value);
		void Write(bool value);
		void Write(short value);
		void Write(ushort value);
		void Write(int value);
		void Write(uint value);
		void WriteLine(string value);
	}
}
