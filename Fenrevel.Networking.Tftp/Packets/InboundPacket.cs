/*
 * Decodes one received datagram: the leading big-endian opcode picks the one typed property to
 * fill, and all the others stay null.
 */
namespace Fenrevel.Networking.Tftp.Packets
{
    class InboundPacket
    {
        public InboundPacket(byte[] data)
        {
            var reader = new PacketReader(data);
            // The cast is unchecked: a value outside the enum, or a datagram too short to hold it
            // (read as 0), matches no case and leaves every typed property null.
            Opcode = (Opcode)reader.ReadUInt16();
            switch (Opcode)
            {
                case Opcode.ReadRequest:
                    string readFileName = reader.ReadString();
                    string readMode = reader.ReadString();
                    ReadRequest = new ReadRequestPacket(readFileName, readMode);
                    break;
                case Opcode.WriteRequest:
                    string writeFileName = reader.ReadString();
                    string writeMode = reader.ReadString();
                    WriteRequest = new WriteRequestPacket(writeFileName, writeMode);
                    break;
                case Opcode.Data:
                    var blockNumber = reader.ReadUInt16();
                    // Everything after the block number is the payload; the packet carries no
                    // length field.
                    var blockData = reader.ReadData();
                    Data = new DataPacket(blockNumber, blockData);
                    break;
                case Opcode.Acknowledgement:
                    var ackBlockNumber = reader.ReadUInt16();
                    Ack = new AckPacket(ackBlockNumber);
                    break;
                case Opcode.Error:
                    var code = reader.ReadUInt16();
                    // A message without a terminating zero byte is read up to the end of the data.
                    var message = reader.ReadString();
                    Error = new ErrorPacket(code, message);
                    break;
            }
        }

        public Opcode Opcode { get; }

        public ReadRequestPacket ReadRequest { get; }

        public WriteRequestPacket WriteRequest { get; }

        public DataPacket Data { get; }

        public AckPacket Ack { get; }

        public ErrorPacket Error { get; }
    }
}
