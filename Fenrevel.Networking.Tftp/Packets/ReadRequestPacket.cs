/*
 * Request to download a file, sent as opcode 1 followed by the file name and mode, each ending in
 * a zero byte.
 */
namespace Fenrevel.Networking.Tftp.Packets
{
    class ReadRequestPacket : Packet
    {
        public ReadRequestPacket(string fileName, string mode) : base(Opcode.ReadRequest)
        {
            FileName = fileName;
            Mode = mode;
        }

        public string FileName { get; }

        public string Mode { get; }
    }
}
