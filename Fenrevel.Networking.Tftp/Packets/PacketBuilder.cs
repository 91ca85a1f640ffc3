/*
 * Writes big-endian integers, zero-terminated strings and raw bytes into a fixed buffer of 516
 * bytes, the largest TFTP packet. Each write either fits whole or writes nothing and returns
 * false.
 */
using System;

namespace Fenrevel.Networking.Tftp.Packets
{
    class PacketBuilder
    {
        byte[] Data { get; set; } = new byte[Common.PacketMaxLength];

        int Length { get; set; }

        bool CanWrite(int length) => Length + length <= Common.PacketMaxLength;

        public bool WriteUInt16(ushort value)
        {
            bool canWrite = CanWrite(sizeof(ushort));
            if (canWrite)
            {
                // High byte first: 0x0104 becomes 0x01, 0x04.
                Data[Length++] = (byte)(value >> 8);
                Data[Length++] = (byte)(value & 0xFF);
            }
            return canWrite;
        }

        public bool WriteString(string value)
        {
            // One byte per char plus the terminator, so "octet" needs 6 bytes.
            bool canWrite = CanWrite(value.Length + 1);
            if (canWrite)
            {
                foreach (var item in value)
                {
                    // Only the low 8 bits of each char are kept.
                    Data[Length++] = (byte)item;
                }
                Data[Length++] = 0;
            }
            return canWrite;
        }

        public bool WriteData(byte[] value)
        {
            bool canWrite = CanWrite(value.Length);
            if (canWrite)
            {
                Array.Copy(value, 0, Data, Length, value.Length);
                Length += value.Length;
            }
            return canWrite;
        }

        public byte[] ToArray()
        {
            // Returns just the bytes written, not the whole buffer.
            byte[] buffer = new byte[Length];
            Array.Copy(Data, buffer, Length);

            return buffer;
        }
    }
}
