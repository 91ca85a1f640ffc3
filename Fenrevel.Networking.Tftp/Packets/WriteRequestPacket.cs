/*
 * Request to upload a file; same layout as a read request but with opcode 2, and answered by an
 * ack of block 0.
 */
namespace Fenrevel.Networking.Tftp.Packets
{
    class WriteRequestPacket : Packet
    {
        public WriteRequestPacket(string fileName, string mode) : base(Opcode.WriteRequest)
        {
            FileName = fileName;
            Mode = mode;
        }

        public string FileName { get; }

        public string Mode { get; }
    }
}
