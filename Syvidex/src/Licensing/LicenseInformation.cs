/*
 * Reads and writes a fixed 100-byte license record. Save lays out the identifier, version,
 * creation date, serial number, license number, application name and version and two feature
 * bytes, then pads with zeros. It stores a checksum in the last byte and XORs every byte with a
 * constant before writing. Load reverses the XOR and checks identifier, version and checksum
 * before filling a new instance. Strings occupy 20-byte fields in the system default encoding.
 */
using System;
using System.IO;
using System.Text;

namespace Syvidex.Licensing
{
    public class LicenseInformation
    {
        private const byte FILE_IDENTIFIER = (byte)'L';
        private const int FILE_SIZE = 100;
        private const byte SUPPORTED_VERSION = 1;

        #region Static Methods

        /// <summary>
        /// Adds the bytes modulo 256 and returns 255 minus the sum. For example, bytes summing to
        /// 300 wrap to 44, giving 211.
        /// </summary>
        private static byte CalculateByteCheckSum(byte[] buffer, int startindex, int length)
        {
            byte sum = 0;

            for (int i = startindex; i < length; i++)
                sum += buffer[i];

            return (byte)(255 - sum);
        }

        /// <summary>
        /// XOR with the same constant is its own inverse, so this one method both encodes and
        /// decodes. It returns a new array and leaves the input unchanged.
        /// </summary>
        private static byte[] EncryptOrDecryptBuffer(byte[] buffer)
        {
            byte[] newbuffer = new byte[buffer.Length];

            for (int i = 0; i < buffer.Length; i++)
                newbuffer[i] = (byte)(buffer[i] ^ 129);

            return newbuffer;
        }

        /// <summary>
        /// Builds a fixed 20-byte field: longer text is cut at 20 bytes and shorter text is padded
        /// with zeros.
        /// </summary>
        private static byte[] GetBytesFromString(string value)
        {
            byte[] buffer = new byte[20];

            if (!string.IsNullOrEmpty(value))
            {
                byte[] temp = Encoding.Default.GetBytes(value);
                int count = temp.Length > 20 ? 20 : temp.Length;
                Array.Copy(temp, 0, buffer, 0, count);
            }

            return buffer;
        }

        /// <summary>
        /// Cuts at the first '\0', which removes the zero padding that GetBytesFromString added.
        /// </summary>
        private static string TrimNulls(string value)
        {
            int index = value.IndexOf('\0');

            if (index > -1)
                return value.Substring(0, index);
            else
                return value;
        }

        /// <summary>
        /// Decodes first, because identifier, version and checksum are all stored XORed. Any failed
        /// check throws a plain Exception.
        /// </summary>
        public static LicenseInformation Load(Stream stream)
        {
            byte[] buffer = new byte[FILE_SIZE];

            stream.Read(buffer, 0, buffer.Length);
            buffer = EncryptOrDecryptBuffer(buffer);

            if (buffer[0] != FILE_IDENTIFIER)
            {
                throw new Exception("Invalid file identifier.");
            }

            if (buffer[1] != SUPPORTED_VERSION)
            {
                throw new Exception("Unsupported file version.");
            }

            // The checksum covers bytes 0 to 98 and is compared with byte 99.
            if (buffer[buffer.Length - 1] != LicenseInformation.CalculateByteCheckSum(buffer, 0, buffer.Length - 1))
            {
                throw new Exception("Invalid file checksum.");
            }

            // Offsets mirror Save: 2-3 year as UInt16, 4 month, 5 day, 6-25 serial, 26-27 license
            // number, 28-47 name, 48-49 version, 50-51 feature flags. An impossible stored date
            // makes the DateTime constructor throw.
            return new LicenseInformation()
            {
                CreatedDate = new DateTime(BitConverter.ToUInt16(buffer, 2), buffer[4], buffer[5]),
                SerialNumber = TrimNulls(Encoding.Default.GetString(buffer, 6, 20)),
                LicenseNumber = BitConverter.ToUInt16(buffer, 26),
                ApplicationName = TrimNulls(Encoding.Default.GetString(buffer, 28, 20)),
                ApplicationMajorVersion = buffer[48],
                ApplicationMinorVersion = buffer[49],
                PrinterFunctionality = (PrinterFunctionalityFlag)buffer[50],
                MobileDeviceFunctionality = (MobileDeviceFunctionalityFlag)buffer[51],
            };
        }

        public static LicenseInformation Load(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                return Load(fs);
        }

        #endregion

        public LicenseInformation()
        {
            this.CreatedDate = DateTime.Now.Date;
            this.SerialNumber = string.Empty;
            this.ApplicationName = string.Empty;
        }

        public DateTime CreatedDate { get; set; }
        public string SerialNumber { get; set; }
        public ushort LicenseNumber { get; set; }
        public string ApplicationName { get; set; }
        public byte ApplicationMajorVersion { get; set; }
        public byte ApplicationMinorVersion { get; set; }
        public PrinterFunctionalityFlag PrinterFunctionality { get; set; }
        public MobileDeviceFunctionalityFlag MobileDeviceFunctionality { get; set; }

        /// <summary>
        /// Refuses to write unless the passphrase matches a fixed value.
        /// </summary>
        public void Save(Stream stream, string passphrase)
        {
            if (passphrase != "{168691A2-F46E-444d-8974-9EFAF503F990}")
            {
                throw new Exception("Invalid passphrase.");
            }

            MemoryStream ms = new MemoryStream();

            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // File Identifier
                bw.Write((byte)FILE_IDENTIFIER);
                // File Version
                bw.Write((byte)SUPPORTED_VERSION);
                // Created Date
                bw.Write(Convert.ToUInt16(this.CreatedDate.Year));
                bw.Write(Convert.ToByte(this.CreatedDate.Month));
                bw.Write(Convert.ToByte(this.CreatedDate.Day));
                // Serial Number
                bw.Write(GetBytesFromString(this.SerialNumber));
                // License Number
                bw.Write(Convert.ToUInt16(this.LicenseNumber));
                // Application Name
                bw.Write(GetBytesFromString(this.ApplicationName));
                // Application Version
                bw.Write(this.ApplicationMajorVersion);
                bw.Write(this.ApplicationMinorVersion);
                // Printer Functionality
                bw.Write((byte)this.PrinterFunctionality);
                // Mobile Device Funcitonality
                bw.Write((byte)this.MobileDeviceFunctionality);
                // Clear (48 bytes remaining)
                bw.Write(new byte[48], 0, 48);
            }

            // 2+2+1+1+20+2+20+1+1+1+1+48 = 100 bytes. The last padding byte is then replaced by
            // the checksum.
            byte[] fileImage = ms.ToArray();

            // If field sizes change and the total is no longer 100 bytes, this throws instead of
            // writing a record Load would reject.
            if (fileImage.Length != FILE_SIZE)
            {
                throw new InvalidOperationException();
            }

            // Calculate Checksum
            fileImage[fileImage.Length - 1] = CalculateByteCheckSum(fileImage, 0, fileImage.Length - 1);

            // Encrypt
            stream.Write(EncryptOrDecryptBuffer(fileImage), 0, fileImage.Length);
        }

        /// <summary>
        /// OpenOrCreate with write access writes the 100 bytes from the start of the file.
        /// </summary>
        public void Save(string path, string passphrase)
        {
            using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None))
                this.Save(fs, passphrase);
        }

        /// <summary>
        /// Example: name "tool" with version 2.1 gives "TOOL 2.1".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1}.{2}", this.ApplicationName.ToUpper(), this.ApplicationMajorVersion, this.ApplicationMinorVersion);
        }
    }
}
