/*
 * Base of the outgoing packet types, carrying only the opcode that starts each serialized packet.
 */
namespace Fenrevel.Networking.Tftp.Packets
{
    class Packet
    {
        public Packet(Opcode opcode)
        {
            Opcode = opcode;
        }

        public Opcode Opcode { get; }
    }
}
