/*
 * Acknowledges one data block, or a write request when the block number is 0.
 */
namespace Fenrevel.Networking.Tftp.Packets
{
    class AckPacket : Packet
    {
        public AckPacket(ushort blockNumber) : base(Opcode.Acknowledgement)
        {
            BlockNumber = blockNumber;
        }

        public ushort BlockNumber { get; }
    }
}
