/*
 * Reads fields from a received datagram in order, keeping a cursor. A read that would run past the
 * end returns 0 or an empty value and moves the cursor to the end. Every later read then also
 * returns a default instead of throwing.
 */
using System;
using System.Text;

namespace Fenrevel.Networking.Tftp.Packets
{
    class PacketReader
    {
        byte[] Data { get; set; }

        int Index { get; set; }

        public PacketReader(byte[] data) => Data = data;

        bool HasData(int size)
        {
            bool hasData = Index + size <= Data.Length;
            if (!hasData)
            {
                Index = Data.Length;
            }
            return hasData;
        }

        char ReadChar()
        {
            char c = '\x0';
            if (HasData(sizeof(byte)))
            {
                c = (char)Data[Index];
                Index += sizeof(byte);
            }

            return c;
        }

        public ushort ReadUInt16()
        {
            ushort value = 0;
            if (HasData(sizeof(ushort)))
            {
                // Big-endian: bytes 0x00, 0x03 give 3.
                value = (ushort)((Data[Index] << 8) | Data[Index + 1]);
                Index += sizeof(ushort);
            }

            return value;
        }

        public string ReadString()
        {
            var result = new StringBuilder();
            // Stops at a zero byte, which is consumed, or at the end of data, where ReadChar also
            // returns zero; each byte maps to one char.
            for (char c = ReadChar(); c != '\x0'; c = ReadChar())
            {
                result.Append(c);
            }
            return result.ToString();
        }

        public byte[] ReadData()
        {
            // Takes every remaining byte without moving the cursor.
            var length = Data.Length - Index;
            var result = new byte[length];
            Array.Copy(Data, Index, result, 0, length);

            return result;
        }
    }
}
