/*
 * One block of transfer data; a payload under 512 bytes, empty included, makes it the last block.
 */
namespace Fenrevel.Networking.Tftp.Packets
{
    class DataPacket : Packet
    {
        public DataPacket(ushort blockNumber, byte[] data) : base(Opcode.Data)
        {
            BlockNumber = blockNumber;
            Data = data;
        }

        public ushort BlockNumber { get; }

        public byte[] Data { get; }

        public int Length => Data.Length;

        public bool IsLastPacket => Length < Common.DataPacketMaxLength;
    }
}
