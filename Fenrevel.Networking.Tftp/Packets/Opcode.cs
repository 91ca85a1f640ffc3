/*
 * Wire opcodes of TFTP packets; Unknown (0) is also what a too-short datagram reads as.
 */
namespace Fenrevel.Networking.Tftp.Packets
{
    enum Opcode : int
    {
        Unknown = 0x0000,

        ReadRequest = 0x0001,

        WriteRequest = 0x0002,

        Data = 0x0003,

        Acknowledgement = 0x0004,

        Error = 0x0005,
    }
}
