using System.Collections.Generic;

namespace Syvidex.Net
{
	/// <summary>
	/// A byte replacement applied to the data during uploads and downloads.
	/// </summary>
	public class ByteConvertion
	{
		/// <summary>
		/// Conversions work byte for byte, so a byte can only be swapped for one other byte;
		/// nothing is inserted or removed.
		/// </summary>
		private byte from;
		private byte to;

		/// <summary>
		/// Initializer.
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		public ByteConvertion(byte from, byte to)
		{
			this.from = from;
			this.to = to;
		}

		#region Properties

		/// <summary>
		/// Converting a byte from the value
		/// </summary>
		public byte From
		{
			get
			{
				return from;
			}
		}

		/// <summary>
		/// Converting a byte to the value
		/// </summary>
		public byte To
		{
			get
			{
				return to;
			}
		}
		#endregion
	}

	/// <summary>
	/// A strongly typed collection of ByteConvertion objects for usage with FtpClient uploads and downloads.
	/// </summary>
	public class ByteConvertionCollection : List<ByteConvertion>
	{
		/// <summary>
		/// Initializer.
		/// </summary>
		public ByteConvertionCollection()
		{
		}
	}
}
