/*
 * TFTP error reply with a numeric code and message; the transfers read only the message.
 */
namespace Fenrevel.Networking.Tftp.Packets
{
    class ErrorPacket : Packet
    {
        public ErrorPacket(ushort code, string message) : base(Opcode.Error)
        {
            Code = code;
            Message = message;
        }

        public ushort Code { get; }

        public string Message { get; }
    }
}
