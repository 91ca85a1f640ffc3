/*
 * Converts outgoing packets to wire bytes and incoming bytes to InboundPacket. Serialize writes
 * the opcode first, then fields chosen by the packet's runtime type. For example, AckPacket(3)
 * gives 00 04 00 03, and ReadRequestPacket("a", "octet") gives 00 01, 'a', 00, "octet", 00.
 */
namespace Fenrevel.Networking.Tftp.Packets
{
    static class PacketSerializer
    {
        public static byte[] Serialize(Packet packet)
        {
            var builder = new PacketBuilder();
            builder.WriteUInt16((ushort)packet.Opcode);
            // A plain Packet matches no case and serializes to its two opcode bytes only.
            switch (packet)
            {
                case ReadRequestPacket readRequest:
                    builder.WriteString(readRequest.FileName);
                    builder.WriteString(readRequest.Mode);
                    break;
                case WriteRequestPacket writeRequest:
                    builder.WriteString(writeRequest.FileName);
                    builder.WriteString(writeRequest.Mode);
                    break;
                case DataPacket data:
                    builder.WriteUInt16(data.BlockNumber);
                    builder.WriteData(data.Data);
                    break;
                case AckPacket ack:
                    builder.WriteUInt16(ack.BlockNumber);
                    break;
                case ErrorPacket error:
                    builder.WriteUInt16(error.Code);
                    builder.WriteString(error.Message);
                    break;
            }
            return builder.ToArray();
        }

        public static InboundPacket Deserialize(byte[] data) => new InboundPacket(data);
    }
}
