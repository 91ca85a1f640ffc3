// Stand-in for the maker's native helper library (Fenrevel.Native): address helpers. Ping sends
// real ICMP echoes through System.Net.NetworkInformation.Ping.
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace Fenrevel.Native
{
    public static class IPEndPoint
    {
        /// <summary>
        /// Sends the given number of echo requests one after another and returns how many were
        /// answered within the timeout (milliseconds).
        /// </summary>
        public static int Ping(string ipAddress, int retries, int timeout)
        {
            var answers = 0;
            using (var ping = new System.Net.NetworkInformation.Ping())
            {
                for (var i = 0; i < retries; i++)
                {
                    if (ping.Send(ipAddress, timeout).Status == IPStatus.Success)
                        answers++;
                }
            }

            return answers;
        }

        /// <summary>
        /// True for a loopback address or an address held by one of this machine's interfaces.
        /// </summary>
        public static bool IsLocalAddress(string ipAddress)
        {
            var address = IPAddress.Parse(ipAddress);
            return IPAddress.IsLoopback(address) || NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Any(u => u.Address.Equals(address));
        }
    }
}
