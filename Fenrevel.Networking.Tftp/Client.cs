/*
 * Factory for TFTP download and upload operations; no packet is sent until the returned operation
 * is serviced or executed.
 */
using System.Net.Sockets;

namespace Fenrevel.Networking.Tftp
{
    public static class Client
    {
        public static IOperation CreateGet(string server, string fileName) => new GetOperation(server, fileName);

        public static IOperation CreatePut(string server, string fileName, byte[] data, int interpacketDelay = 0) => new PutOperation(server, fileName, data, interpacketDelay);
    }
}
