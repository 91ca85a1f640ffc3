/*
 * Protocol constants shared by the transfers: receive timeout in milliseconds, retry count,
 * transfer mode and packet size limits.
 */
namespace Fenrevel.Networking.Tftp
{
    static class Common
    {
        public const int DefaultTftpPort = 69;
        public const int Timeout = 500;
        public const int Retries = 3;
        public const string Mode = "octet";
        public const int PacketMaxLength = 516;
        public const int DataPacketMaxLength = 512;
    }
}
