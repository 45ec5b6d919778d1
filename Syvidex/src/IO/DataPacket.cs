/*
 * Serializes a typed message, with optional text parameters and an optional binary payload, to and
 * from a compact byte layout. WriteToStream writes a type byte and a flags byte, then a UInt32
 * length with UTF-16 parameter text, then a UInt32 length with the data. Each block is present
 * only when its flag is set. Flags is computed from the contents rather than stored, and
 * ReadFromStream uses the flags byte it reads to decide which blocks follow.
 */
using System;
using System.Text;
using System.IO;

namespace Syvidex.IO
{
    public class DataPacket
    {
        #region Variables

        /// <summary>
        /// Separator between parameter items on the wire. ReadFromStream turns each '|' back into
        /// '\r' before calling VariableCollection.Parse.
        /// </summary>
        protected const string ITEMSEP = "|";

        #endregion

        public DataPacket()
        {
            this.Type = DataPacketType.None;
            this.Parameters = new VariableCollection();
            this.Data = new byte[0];
        }

        public DataPacket(DataPacketType type) : this()
        {
            this.Type = type;
        }

        #region Overrided Methods

        public override string ToString()
        {
            return this.Type.ToString() + " (" + this.Flags + ")";
        }

        #endregion

        public byte[] ToArray()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                this.WriteToStream(ms);
                return ms.ToArray();
            }
        }

        public static DataPacket FromArray(byte[] array)
        {
            using (MemoryStream ms = new MemoryStream(array))
                return ReadFromStream(ms);
        }

        /// <summary>
        /// Reads little-endian lengths through BinaryReader, which is not disposed here.
        /// </summary>
        public static DataPacket ReadFromStream(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            DataPacket result = new DataPacket();

            result.Type = (DataPacketType)reader.ReadByte();

            DataPacketFlags flags = (DataPacketFlags)reader.ReadByte();

            if ((flags & DataPacketFlags.HasParameters) != 0)
            {
                UInt32 length = reader.ReadUInt32();
                // ReadBytes returns fewer than length bytes if the stream ends early.
                byte[] buffer = reader.ReadBytes((int)length);
                result.Parameters = VariableCollection.Parse(Encoding.Unicode.GetString(buffer, 0, buffer.Length).Replace('|', '\r'));
            }

            if ((flags & DataPacketFlags.HasData) != 0)
            {
                UInt32 length = reader.ReadUInt32();
                result.Data = reader.ReadBytes((int)length);
            }

            return result;
        }

        /// <summary>
        /// Example: no parameters and 3 data bytes produce 1 + 1 + 4 + 3 = 9 bytes.
        /// </summary>
        public void WriteToStream(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            writer.Write((byte)this.Type);
            writer.Write((byte)this.Flags);

            if ((this.Flags & DataPacketFlags.HasParameters) != 0)
            {
                // The text is encoded as UTF-16, so the length prefix counts bytes, which is twice
                // the number of chars.
                byte[] temp = Encoding.Unicode.GetBytes(this.Parameters.ToString(ITEMSEP));
                writer.Write((UInt32)temp.Length);
                writer.Write(temp);
            }

            if ((this.Flags & DataPacketFlags.HasData) != 0)
            {
                writer.Write((UInt32)this.Data.Length);
                writer.Write(this.Data);
            }

            // Flushes the writer without disposing it, so the caller's stream remains open.
            writer.Flush();
        }

        #region Properties
        
        /// <summary>
        /// Recomputed on every call: HasParameters when Parameters is non-empty, HasData when Data
        /// is non-null and non-empty. An empty packet therefore writes just two bytes.
        /// </summary>
        public DataPacketFlags Flags
        {
            get
            {
                DataPacketFlags result = DataPacketFlags.None;

                if (this.Parameters.Count > 0)
                    result |= DataPacketFlags.HasParameters;

                if ((this.Data != null) && (this.Data.Length > 0))
                    result |= DataPacketFlags.HasData;

                return result;
            }
        }

        public DataPacketType Type { get; set; }

        public VariableCollection Parameters { get; private set; }

        public byte[] Data { get; set; }
        #endregion
    }
}
